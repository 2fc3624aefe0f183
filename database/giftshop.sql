-- 礼品商城（PRINENOR.Modules.Membershop.Core 的 GiftShop 与 Basic.GiftCategory）的表

-- 礼品分类（Status：1 正常，2 停用）
CREATE TABLE va_GiftCategories (
    Category_Code varchar(50) NOT NULL PRIMARY KEY,
    Category_Name varchar(200),
    Status varchar(10) NOT NULL DEFAULT '1'
)
GO

-- 商城上架的礼品（礼品资料见 va_Gifts；Status：1 已上架）
CREATE TABLE va_GiftShop_Gifts (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Item_Code varchar(50) NOT NULL,
    Cost_Points decimal(18,2) NOT NULL DEFAULT 0,
    Stock_Count decimal(18,2) NOT NULL DEFAULT 0,
    Status varchar(10) NOT NULL DEFAULT '1',
    Release_Date datetime
)
GO

-- 礼物车
CREATE TABLE va_GiftShop_ShoppingCarts (
    RID int IDENTITY(1,1) PRIMARY KEY,
    MemberID varchar(50),
    Customer_Type varchar(10),
    Create_Date datetime
)
GO

-- 礼物车中的礼品（Item_ID 为商城礼品ID）
CREATE TABLE va_GiftShop_ShoppingCartItems (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Cart_ID int NOT NULL DEFAULT 0,
    Item_ID int NOT NULL DEFAULT 0,
    Item_Type varchar(20),
    Item_Category varchar(50),
    Item_Code varchar(50),
    Item_Name varchar(200),
    Unit varchar(20),
    Item_Image varchar(200),
    Price decimal(18,2) NOT NULL DEFAULT 0,
    Quantity decimal(18,2) NOT NULL DEFAULT 0,
    Amount decimal(18,2) NOT NULL DEFAULT 0,
    Add_Date datetime
)
GO

-- 积分兑换订单（Order_Costs 为订单积分）
CREATE TABLE va_GiftShop_Orders (
    Order_ID int IDENTITY(1,1) PRIMARY KEY,
    MemberID varchar(50),
    Member_Name varchar(200),
    Order_Costs decimal(18,2) NOT NULL DEFAULT 0,
    Freight decimal(18,2) NOT NULL DEFAULT 0,
    PayType_Code varchar(50),
    PayType_Name varchar(200),
    Order_TransactionType varchar(10),
    Delivery_Code varchar(50),
    Delivery_Name varchar(200),
    Customer_Name varchar(50),
    Customer_Mobile varchar(50),
    Customer_Phone varchar(50),
    Customer_Email varchar(50),
    Province_Code varchar(50),
    Province_Name varchar(50),
    City_Code varchar(50),
    City_Name varchar(50),
    District_Code varchar(50),
    District_Name varchar(50),
    Address varchar(500),
    Order_Status varchar(10),
    Create_Date datetime
)
GO

-- 积分兑换订单明细
CREATE TABLE va_GiftShop_Order_Items (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Order_ID int NOT NULL DEFAULT 0,
    Item_ID int NOT NULL DEFAULT 0,
    Item_Type varchar(20),
    Item_Category varchar(50),
    Item_Code varchar(50),
    Item_Name varchar(200),
    Item_Image varchar(200),
    Unit varchar(20),
    Price decimal(18,2) NOT NULL DEFAULT 0,
    Quantity decimal(18,2) NOT NULL DEFAULT 0,
    Amount decimal(18,2) NOT NULL DEFAULT 0
)
GO

-- 礼品商城公告（业务参数2）
INSERT INTO va_Params2(ConfigKey,ConfigValue) VALUES('GIFTSHOP_NOTICE','礼品兑换所需积分以兑换时为准。')
GO
