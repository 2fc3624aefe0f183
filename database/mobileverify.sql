-- 手机验证码（PRINENOR.Modules.MobileVerify）：BizType 1 会员注册，3 服务预约
CREATE TABLE va_MobileVerificationCodes (
    RID int IDENTITY(1,1) PRIMARY KEY,
    BizType varchar(10) NOT NULL,
    MobileNo varchar(50) NOT NULL,
    VerificationCode varchar(20) NOT NULL,
    Create_Date datetime NOT NULL
)
GO
