-- 会员（PRINENOR.BizComponents.Member）的表

CREATE TABLE va_Members (
    MemberID varchar(50) NOT NULL PRIMARY KEY,
    MemberName varchar(200),
    Account_Balance decimal(18,2) NOT NULL DEFAULT 0,
    Sex varchar(50),
    IDCardNo varchar(50),
    Photo varchar(500),
    MobileNo varchar(50),
    WeixinNo varchar(50),
    Email varchar(50),
    Province_Code varchar(50),
    Province_Name varchar(50),
    City_Code varchar(50),
    City_Name varchar(50),
    District_Code varchar(50),
    District_Name varchar(50),
    Contact_Address varchar(500),
    Postal_Code varchar(50),
    Level_Code varchar(50),
    CardNo varchar(50),
    Password varchar(50),
    Introducer_ID varchar(50),
    Introducer_Name varchar(50),
    Operator_Code varchar(50),
    Operator_Name varchar(50),
    Salesman_Code varchar(50),
    Salesman_Name varchar(50),
    Shop_Code varchar(50),
    Shop_Name varchar(50),
    Create_Type varchar(50),
    Got_MemberCard_Flag varchar(50),
    ReleaseCard_Operator_Code varchar(50),
    ReleaseCard_Operator_Name varchar(50),
    Last_Cosume_ShopID varchar(50),
    Remark varchar(500),
    AccountBalance_Verification_Code varchar(50),
    AccountPoints_Verification_Code varchar(50),
    Status varchar(50),
    BirthDate datetime,
    Create_Date datetime,
    Operate_Date datetime,
    Got_MemberCard_Date datetime,
    Last_Charge_Date datetime,
    Last_Login_Date datetime,
    Membership_ExpirationDate datetime,
    Account_Points decimal(18,2) NOT NULL DEFAULT 0,
    Total_Order_Amount decimal(18,2) NOT NULL DEFAULT 0,
    Total_Order_Count int NOT NULL DEFAULT 0,
    Last_Consume_Date datetime
)
GO

-- 会员账户流水账
CREATE TABLE va_Member_AccountBooks (
    RID int IDENTITY(1,1) PRIMARY KEY,
    MemberID varchar(50),
    Operate_Amount decimal(18,2) NOT NULL DEFAULT 0,
    Balance decimal(18,2) NOT NULL DEFAULT 0,
    Operate_Date datetime,
    Operator_Code varchar(50),
    Operator_Name varchar(200),
    Shop_Code varchar(50),
    Shop_Name varchar(200),
    Summary varchar(2000)
)
GO

-- 会员收货地址簿（Is_Default：1 默认地址，0 否）
CREATE TABLE va_Member_ShippingAddresses (
    RID int IDENTITY(1,1) PRIMARY KEY,
    MemberID varchar(50),
    Customer_Name varchar(50),
    Customer_Phone varchar(50),
    Customer_Mobile varchar(50),
    Customer_Email varchar(50),
    Province_Code varchar(50),
    Province_Name varchar(50),
    City_Code varchar(50),
    City_Name varchar(50),
    District_Code varchar(50),
    District_Name varchar(50),
    Address varchar(500),
    Address_Name varchar(50),
    Is_Default varchar(1) NOT NULL DEFAULT '0',
    Create_Date datetime
)
GO

-- 示例会员（会员登录 /mycenter/login.aspx：M0001 / member123，密码存其MD5）
INSERT INTO va_Members(MemberID,MemberName,MobileNo,Password,Status,Create_Date,Account_Points) VALUES('M0001','示例会员','13800000000','A510166163833C79AA703646F59C04BB','1','2026-01-01',1000)
GO

-- 会员登录日志
CREATE TABLE va_Member_LoginLogs (
    RID int IDENTITY(1,1) PRIMARY KEY,
    MemberID varchar(50),
    Member_Name varchar(200),
    Login_System varchar(50),
    Login_IP varchar(50),
    Login_DateTime datetime
)
GO
