-- 系统基础数据（PRINENOR.BizComponents.SystemBasic）的表

-- 支付方式（PayType_Code 与枚举 PayType 的值一致）
CREATE TABLE va_Payments (
    PayType_Code varchar(50) NOT NULL PRIMARY KEY,
    PayType_Name varchar(200),
    Status varchar(10)
)
GO

INSERT INTO va_Payments(PayType_Code,PayType_Name,Status) VALUES('1','账户余额支付','1')
INSERT INTO va_Payments(PayType_Code,PayType_Name,Status) VALUES('2','在线支付','1')
GO
