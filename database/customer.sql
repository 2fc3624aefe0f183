-- 客户中心（019）与产品统计（020）：客户及客户门店表
-- 020 采集写入 va_ValnonorMember_*；019 读写的 va_ZenraLix_* 是它们的同义词（同一份数据）

CREATE TABLE va_ValnonorMember_Customers (
    RID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Product_Type NVARCHAR(50) NULL,
    Customer_Name NVARCHAR(100) NULL,
    Customer_Phone NVARCHAR(50) NULL,
    Customer_SiteUrl NVARCHAR(200) NULL,
    Register_Date DATETIME NULL,
    Last_Update_Date DATETIME NULL
)
GO

CREATE TABLE va_ValnonorMember_Customers_Shops (
    RID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Customer_ID INT NOT NULL,
    Shop_Name NVARCHAR(100) NULL,
    Shop_Phone NVARCHAR(50) NULL,
    Shop_Address NVARCHAR(200) NULL
)
GO

CREATE SYNONYM va_ZenraLix_Customers FOR va_ValnonorMember_Customers
GO

CREATE SYNONYM va_ZenraLix_CustomerShops FOR va_ValnonorMember_Customers_Shops
GO
