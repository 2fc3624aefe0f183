-- 系统基础数据（PRINENOR.BizComponents.SystemBasic）的表（门店、员工见 shops.sql）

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

-- 收费项目（商品、服务等；Is_ReleasedToPortal 是否发布到门户、Is_Support_Appointment 是否支持预约：1 是，0 否）
CREATE TABLE va_ChargeItems (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Item_Type varchar(20),
    Item_Code varchar(50) NOT NULL UNIQUE,
    Item_Name varchar(200),
    Input_Code varchar(50),
    Unit varchar(20),
    Price decimal(18,2) NOT NULL DEFAULT 0,
    Purchase_Price decimal(18,2) NOT NULL DEFAULT 0,
    Create_Date datetime,
    Operator_Code varchar(50),
    Operator_Name varchar(50),
    Category_Code varchar(50),
    Commision_Type varchar(10),
    Commision_XS decimal(18,2) NOT NULL DEFAULT 0,
    Is_Support_SaleActivity varchar(1),
    Is_SysDefine varchar(1),
    Is_Auto_StockManage varchar(1),
    Min_Level_Number decimal(18,2) NOT NULL DEFAULT 0,
    Max_Level_Number decimal(18,2) NOT NULL DEFAULT 0,
    Is_Spec_Enabled varchar(1),
    Member_Discount decimal(18,2) NOT NULL DEFAULT 0,
    Member_Price decimal(18,2) NOT NULL DEFAULT 0,
    Status varchar(10),
    Stars int NOT NULL DEFAULT 0,
    Order_Count int NOT NULL DEFAULT 0,
    Comment_Count int NOT NULL DEFAULT 0,
    Haoping_Count int NOT NULL DEFAULT 0,
    Chaping_Count int NOT NULL DEFAULT 0,
    Share_Count int NOT NULL DEFAULT 0,
    Is_Support_Comment varchar(1),
    Shop_Code varchar(20),
    Is_ReleasedToPortal varchar(1) NOT NULL DEFAULT '0',
    Is_Support_Appointment varchar(1) NOT NULL DEFAULT '0'
)
GO

-- 礼品
CREATE TABLE va_Gifts (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Item_Type varchar(20),
    Item_Code varchar(50) NOT NULL UNIQUE,
    Item_Name varchar(200),
    Input_Code varchar(50),
    Unit varchar(20),
    Purchase_Price decimal(18,2) NOT NULL DEFAULT 0,
    Create_Date datetime,
    Operator_Code varchar(50),
    Operator_Name varchar(50),
    Category_Code varchar(50),
    Item_Image varchar(200),
    Cost_Points int NOT NULL DEFAULT 0,
    Is_Auto_StockManage varchar(1),
    Status varchar(10),
    Shop_Code varchar(20)
)
GO

-- 支付接口
CREATE TABLE va_PaymentInterfaces (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Interface_ID varchar(50) NOT NULL UNIQUE,
    Interface_Name varchar(200),
    Interface_ConfigPage_URL varchar(500),
    Interface_OrderPay_URL varchar(500),
    Interface_Refund_URL varchar(500)
)
GO

-- 快递公司（Status：1 正常，2 停用）
CREATE TABLE va_ExpressCompanies (
    Company_Code varchar(20) NOT NULL PRIMARY KEY,
    Company_Name varchar(200),
    Status varchar(10) NOT NULL DEFAULT '1'
)
GO

-- 会员级别（Level_Code 为数字文本；Status：1 正常，2 停用；Is_Default：1 默认级别；Level_Value 级别值，排序用）
CREATE TABLE va_MemberLevelDict (
    Level_Code varchar(20) NOT NULL PRIMARY KEY,
    Level_Name varchar(200),
    Status varchar(10) NOT NULL DEFAULT '1',
    Is_Default varchar(1) NOT NULL DEFAULT '0',
    Level_Value int NOT NULL DEFAULT 0
)
GO

-- 计量单位
CREATE TABLE va_Units (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Unit_Name varchar(50) NOT NULL,
    Input_Code varchar(50)
)
GO

-- 收费项目分类（Category_Path 为自根至本分类的代码路径，如“|01|0101|”；IsLastNode：1 末级；Status：1 正常，2 停用）
CREATE TABLE va_ChargeItemCategories (
    Category_Code varchar(50) NOT NULL PRIMARY KEY,
    Category_Name varchar(200),
    Category_Path varchar(500),
    IsLastNode varchar(1) NOT NULL DEFAULT '1',
    Order_Index int NOT NULL DEFAULT 0,
    Status varchar(10) NOT NULL DEFAULT '1'
)
GO

-- 短信接口（验证码发送页面为站内相对地址；stubs/SmsGateway 为短信网关的替身）
CREATE TABLE va_SMSInterfaces (
    Interface_ID varchar(50) NOT NULL PRIMARY KEY,
    Interface_Name varchar(200),
    Interface_VerificationCodeSendPage_URL varchar(500)
)
GO

INSERT INTO va_SMSInterfaces(Interface_ID,Interface_Name,Interface_VerificationCodeSendPage_URL) VALUES('1','短信网关','/stubs/SmsGateway/send.aspx')
UPDATE va_Params SET ConfigValue='1' WHERE ConfigKey='SMS_INTERFACE_ID'
GO
