-- 商城（017 PRINENOR.Modules.Shop.Core）的表、存储过程与参数

CREATE TABLE va_Shop_NavMenuItems (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Item_Name varchar(200),
    Item_Link varchar(200),
    Order_Index int NOT NULL DEFAULT 0,
    Item_Type varchar(200),
    Open_Type varchar(200),
    Status varchar(200)
)
GO

CREATE TABLE va_Shop_SiteTemplates (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Template_Code varchar(200),
    Template_Name varchar(200),
    Category_ID int NOT NULL DEFAULT 0,
    Template_Image varchar(200),
    Template_Author varchar(200),
    Template_Intro text,
    Add_Date datetime
)
GO

CREATE TABLE va_Shop_Ads (
    Ad_ID int NOT NULL PRIMARY KEY,
    Zone_ID int NOT NULL DEFAULT 0,
    Ad_Name varchar(200),
    Ad_Link varchar(200),
    Ad_Target varchar(200),
    Ad_Text varchar(2000),
    Ad_FilePath varchar(200),
    Ad_BgImage varchar(200),
    Ad_BgColor varchar(200),
    Ad_Type varchar(200),
    Ad_Height varchar(200),
    Ad_Width varchar(200),
    Ad_BeginTime datetime,
    Ad_EndTime datetime,
    Ad_MaxHits int NOT NULL DEFAULT 0,
    Ad_Hits int NOT NULL DEFAULT 0,
    Ad_State varchar(200),
    Add_Time datetime,
    Order_Index int NOT NULL DEFAULT 0
)
GO

CREATE TABLE va_Shop_AdZones (
    Zone_ID int NOT NULL PRIMARY KEY,
    Category_ID int NOT NULL DEFAULT 0,
    Zone_Name varchar(200),
    Zone_Desc varchar(2000),
    Order_Index int NOT NULL DEFAULT 0,
    AdCount int NOT NULL DEFAULT 0,
    DefaultAd varchar(200),
    DefaultAdLink varchar(200)
)
GO

CREATE TABLE va_Shop_AdZoneCategories (
    Category_ID int NOT NULL PRIMARY KEY,
    Category_Name varchar(200),
    Order_Index int NOT NULL DEFAULT 0,
    AdPositionCount int NOT NULL DEFAULT 0,
    AdCount int NOT NULL DEFAULT 0
)
GO

CREATE TABLE va_Shop_CM_Articles (
    Article_ID int IDENTITY(1,1) PRIMARY KEY,
    Category_ID int NOT NULL DEFAULT 0,
    Title varchar(200),
    Title_LinkURL varchar(200),
    Content text,
    Summary varchar(2000),
    Article_Image varchar(200),
    Article_Image_Is_ShowInView varchar(200),
    Hits int NOT NULL DEFAULT 0,
    Is_Highlight varchar(200),
    Is_SetTop varchar(200),
    Is_Headline varchar(200),
    Article_Author varchar(200),
    Article_From varchar(200),
    Attachment varchar(200),
    SEO_Title varchar(200),
    SEO_Keywords varchar(2000),
    SEO_Description varchar(2000),
    Create_Date datetime,
    Create_Operator_Code varchar(200),
    Create_Operator_Name varchar(200),
    Status varchar(200),
    Is_Locked varchar(200)
)
GO

CREATE TABLE va_Shop_CM_ArticleCategories (
    Category_ID int NOT NULL PRIMARY KEY,
    Parent_ID int NOT NULL DEFAULT 0,
    Category_Path varchar(2000),
    Category_Level int NOT NULL DEFAULT 0,
    IsLastNode tinyint NOT NULL DEFAULT 0,
    Category_Name varchar(200),
    Category_ENName varchar(200),
    Order_Index int NOT NULL DEFAULT 0,
    Category_Image varchar(200)
)
GO

CREATE TABLE va_Shop_FriendLinkCategories (
    Category_ID int NOT NULL PRIMARY KEY,
    Category_Name varchar(200),
    LinkType varchar(200)
)
GO

CREATE TABLE va_Shop_FriendLinkItems (
    LinkItem_ID int IDENTITY(1,1) PRIMARY KEY,
    Category_ID int NOT NULL DEFAULT 0,
    LinkItem_Name varchar(200),
    LinkItem_Url varchar(200),
    LinkItem_Image varchar(200),
    Order_Index int NOT NULL DEFAULT 0,
    Create_Date datetime,
    Create_Operator_Code varchar(200),
    Create_Operator_Name varchar(200),
    Status varchar(200)
)
GO

CREATE TABLE va_Shop_Attributes (
    Attribute_ID int NOT NULL PRIMARY KEY,
    ProductType_ID int NOT NULL DEFAULT 0,
    Attribute_Name varchar(200),
    Order_Index int NOT NULL DEFAULT 0,
    UsageMode varchar(200),
    Value_Type varchar(200)
)
GO

CREATE TABLE va_Shop_AttributeValues (
    Value_ID int IDENTITY(1,1) PRIMARY KEY,
    Attribute_ID int NOT NULL DEFAULT 0,
    Value_Text varchar(200),
    Value_Image varchar(200),
    Order_Index int NOT NULL DEFAULT 0
)
GO

CREATE TABLE va_Shop_Brands (
    Brand_ID int NOT NULL PRIMARY KEY,
    Brand_Name varchar(200),
    Input_Code varchar(200),
    Brand_Logo varchar(200),
    Company_URL varchar(200),
    Brand_Desc text,
    Order_Index int NOT NULL DEFAULT 0,
    SEO_Title varchar(200),
    SEO_Keywords varchar(2000),
    SEO_Description varchar(2000),
    Status varchar(200)
)
GO

CREATE TABLE va_Shop_Brands_VS_ProductTypes (
    Brand_ID int NOT NULL DEFAULT 0,
    ProductType_ID int NOT NULL DEFAULT 0
)
GO

CREATE TABLE va_Shop_Products (
    Product_ID int IDENTITY(1,1) PRIMARY KEY,
    ProductType_ID int NOT NULL DEFAULT 0,
    ProductCategory_ID int NOT NULL DEFAULT 0,
    Brand_ID int NOT NULL DEFAULT 0,
    Product_Code varchar(200),
    GoodsNo varchar(200),
    Product_Name varchar(200),
    Input_Code varchar(200),
    Unit varchar(200),
    Price decimal(18,2) NOT NULL DEFAULT 0,
    Market_Price decimal(18,2) NOT NULL DEFAULT 0,
    Order_Index int NOT NULL DEFAULT 0,
    Promotion_Image varchar(200),
    Product_ShortDesc varchar(2000),
    Product_Desc text,
    SaleSupport_Desc text,
    Parameters_Desc text,
    PackingList_Desc text,
    AdditionalInfo text,
    Attributes text,
    Stars tinyint NOT NULL DEFAULT 0,
    Min_Order_Count int NOT NULL DEFAULT 0,
    Stock_Count int NOT NULL DEFAULT 0,
    Weight int NOT NULL DEFAULT 0,
    Is_New varchar(200),
    Is_Commend varchar(200),
    Is_Hot varchar(200),
    Is_Promotional varchar(200),
    Is_Has_SKU varchar(200),
    Hit_Count int NOT NULL DEFAULT 0,
    Take_Count int NOT NULL DEFAULT 0,
    Order_Count int NOT NULL DEFAULT 0,
    Is_Support_Comment varchar(200),
    Comment_Count int NOT NULL DEFAULT 0,
    Haoping_Count int NOT NULL DEFAULT 0,
    Zhongping_Count int NOT NULL DEFAULT 0,
    Chaping_Count int NOT NULL DEFAULT 0,
    Share_Count int NOT NULL DEFAULT 0,
    Product_Image1 varchar(200),
    Product_Leaflet varchar(200),
    SEO_Title varchar(200),
    SEO_Keywords varchar(2000),
    SEO_Description varchar(2000),
    Create_Date datetime,
    Operator_Code varchar(200),
    Operator_Name varchar(200),
    Status varchar(200)
)
GO

CREATE TABLE va_Shop_Products_Attributes (
    Product_ID int NOT NULL DEFAULT 0,
    Attribute_ID int NOT NULL DEFAULT 0,
    Value_ID int NOT NULL DEFAULT 0,
    Attribute_Name varchar(200),
    Value_Text varchar(200)
)
GO

CREATE TABLE va_Shop_Products_VS_Tags (
    Product_ID int NOT NULL DEFAULT 0,
    Tag_ID int NOT NULL DEFAULT 0
)
GO

CREATE TABLE va_Shop_RelatedProducts (
    Product_ID int NOT NULL DEFAULT 0,
    Related_Product_ID int NOT NULL DEFAULT 0
)
GO

CREATE TABLE va_Shop_ProductCategories (
    Category_ID int NOT NULL PRIMARY KEY,
    Parent_ID int NOT NULL DEFAULT 0,
    Category_Path varchar(2000),
    Category_Level int NOT NULL DEFAULT 0,
    IsLastNode tinyint NOT NULL DEFAULT 0,
    Category_Name varchar(200),
    Category_ENName varchar(200),
    Order_Index int NOT NULL DEFAULT 0,
    Category_Image varchar(200),
    ProductType_ID int NOT NULL DEFAULT 0,
    SEO_Title varchar(200),
    SEO_Keywords varchar(2000),
    SEO_Description varchar(2000),
    Is_ShowInHomepage varchar(200)
)
GO

CREATE TABLE va_Shop_Product_Images (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Product_ID int NOT NULL DEFAULT 0,
    Product_Image varchar(200),
    Is_Cover varchar(200),
    Upload_Date datetime,
    Operator_Code varchar(200),
    Operator_Name varchar(200)
)
GO

CREATE TABLE va_Shop_ProductTags (
    Tag_ID int NOT NULL PRIMARY KEY,
    Tag_Name varchar(200),
    Tag_Image varchar(200)
)
GO

CREATE TABLE va_Shop_ProductTypes (
    Type_ID int NOT NULL PRIMARY KEY,
    Type_Name varchar(200),
    Input_Code varchar(200),
    Order_Index int NOT NULL DEFAULT 0,
    Status varchar(200)
)
GO

CREATE TABLE va_Shop_SKUs (
    SKU_ID varchar(50) NOT NULL PRIMARY KEY,
    Product_ID int NOT NULL DEFAULT 0,
    SKU varchar(200),
    SKU_Content varchar(2000),
    Weight int NOT NULL DEFAULT 0,
    Stock int NOT NULL DEFAULT 0,
    Cost_Price decimal(18,2) NOT NULL DEFAULT 0,
    Sale_Price decimal(18,2) NOT NULL DEFAULT 0
)
GO

CREATE TABLE va_Shop_SKU_Items (
    SKU_ID varchar(200),
    Spec_ID int NOT NULL DEFAULT 0,
    Value_ID int NOT NULL DEFAULT 0,
    Spec_Name varchar(200),
    Value_Text varchar(200)
)
GO

CREATE TABLE va_Shop_FlashsaleActivities (
    Activity_ID int IDENTITY(1,1) PRIMARY KEY,
    Activity_Name varchar(200),
    Activity_Begin_Date datetime,
    Activity_End_Date datetime,
    Product_ID int NOT NULL DEFAULT 0,
    Total_Quantity int NOT NULL DEFAULT 0,
    Price decimal(18,2) NOT NULL DEFAULT 0,
    Limit_Quantity int NOT NULL DEFAULT 0,
    Activity_Desc varchar(2000),
    Remark varchar(2000),
    Ordered_Quantity int NOT NULL DEFAULT 0,
    Last_Ordered_Date datetime,
    Create_Date datetime,
    Create_Operator_Code varchar(200),
    Create_Operator_Name varchar(200),
    Activity_Status varchar(200)
)
GO

CREATE TABLE va_Shop_FlashsaleActivity_Participants (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Activity_ID int NOT NULL DEFAULT 0,
    MemberID varchar(200),
    Order_No varchar(200),
    Ordered_Quantity int NOT NULL DEFAULT 0,
    Ordered_Date datetime
)
GO

CREATE TABLE va_Shop_HotKeywords (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Keywords_Type varchar(200),
    Keywords_Content varchar(200),
    Keywords_SearchCnt int NOT NULL DEFAULT 0,
    Keywords_Link varchar(200),
    Link_OpenType varchar(200),
    Order_Index int NOT NULL DEFAULT 0
)
GO

CREATE TABLE va_Shop_PromotionalActivities (
    Activity_ID int IDENTITY(1,1) PRIMARY KEY,
    Activity_Name varchar(200),
    Activity_Type varchar(200),
    Activity_Begin_Date datetime,
    Activity_End_Date datetime,
    Limit_Min_Order_Amount decimal(18,2) NOT NULL DEFAULT 0,
    BeDonate_Coupon_No varchar(200),
    BeDonate_Coupon_Name varchar(200),
    BeDonate_Gift_ID int NOT NULL DEFAULT 0,
    BeDonate_Gift_Name varchar(200),
    Activity_Desc varchar(2000),
    Remark varchar(2000),
    Create_Date datetime,
    Create_Operator_Code varchar(200),
    Create_Operator_Name varchar(200),
    Activity_Status varchar(200)
)
GO

CREATE TABLE va_Shop_PromotionalActivity_MEDZ_Rules (
    Rule_ID int IDENTITY(1,1) PRIMARY KEY,
    Activity_ID int NOT NULL DEFAULT 0,
    Order_Amount decimal(18,2) NOT NULL DEFAULT 0,
    Discount_Rate decimal(18,2) NOT NULL DEFAULT 0
)
GO

CREATE TABLE va_Shop_PromotionalActivity_PFDZ_Rules (
    Rule_ID int IDENTITY(1,1) PRIMARY KEY,
    Activity_ID int NOT NULL DEFAULT 0,
    Buy_Quantity int NOT NULL DEFAULT 0,
    Discount_Rate decimal(18,2) NOT NULL DEFAULT 0
)
GO

CREATE TABLE va_Shop_PromotionalActivity_Participants (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Activity_ID int NOT NULL DEFAULT 0,
    MemberID varchar(200),
    Participate_Date datetime
)
GO

CREATE TABLE va_Shop_PromotionalActivity_Products (
    Activity_ID int NOT NULL DEFAULT 0,
    Product_ID int NOT NULL DEFAULT 0
)
GO

CREATE TABLE va_Shop_Orders (
    Order_ID int IDENTITY(1,1) PRIMARY KEY,
    Order_No varchar(200),
    Order_Type varchar(200),
    MemberID varchar(200),
    Member_Name varchar(200),
    Order_Charges decimal(18,2) NOT NULL DEFAULT 0,
    Product_Costs decimal(18,2) NOT NULL DEFAULT 0,
    Shipping_Costs decimal(18,2) NOT NULL DEFAULT 0,
    Payment_Costs decimal(18,2) NOT NULL DEFAULT 0,
    Other_Costs decimal(18,2) NOT NULL DEFAULT 0,
    Coupon_Discounts decimal(18,2) NOT NULL DEFAULT 0,
    Activity_Discounts decimal(18,2) NOT NULL DEFAULT 0,
    OrderTransaction_Type varchar(200),
    PayType_Code varchar(200),
    PayType_Name varchar(200),
    Payment_Interface_ID varchar(200),
    Is_Payed varchar(200),
    Payed_Date datetime,
    PaymentPlat_Trade_No varchar(200),
    ShippingWay_ID varchar(200),
    ShippingWay_Name varchar(200),
    Weight int NOT NULL DEFAULT 0,
    ShippingChargeTemplate_ID int NOT NULL DEFAULT 0,
    ShipTo_Customer_Name varchar(200),
    ShipTo_Customer_Mobile varchar(200),
    ShipTo_Customer_Phone varchar(200),
    ShipTo_Customer_Email varchar(200),
    ShipTo_Region_ID int NOT NULL DEFAULT 0,
    ShipTo_Province_Code varchar(200),
    ShipTo_Province_Name varchar(200),
    ShipTo_City_Code varchar(200),
    ShipTo_City_Name varchar(200),
    ShipTo_District_Code varchar(200),
    ShipTo_District_Name varchar(200),
    ShipTo_Address varchar(200),
    Express_Company_Code varchar(200),
    Express_Company_Name varchar(200),
    Express_TrackingNo varchar(200),
    Is_Shipped varchar(200),
    Shipped_Date datetime,
    Activity_ID int NOT NULL DEFAULT 0,
    Activity_Name varchar(200),
    Coupon_No varchar(200),
    Coupon_Face_Value decimal(18,2) NOT NULL DEFAULT 0,
    Is_Need_Invoice varchar(200),
    Invoice_Info varchar(2000),
    Customer_Msg varchar(2000),
    Print_Count int NOT NULL DEFAULT 0,
    Order_Status varchar(200),
    Close_Reason varchar(2000),
    Is_Reviewed varchar(200),
    Is_Refund_Post varchar(200),
    Refund_Post_Date datetime,
    Refund_No varchar(200),
    Refund_Type varchar(200),
    Is_Refund_Approved varchar(200),
    Is_Refunded varchar(200),
    Refund_Date datetime,
    Refund_Amount decimal(18,2) NOT NULL DEFAULT 0,
    Create_Date datetime
)
GO

CREATE TABLE va_Shop_Order_Items (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Order_ID int NOT NULL DEFAULT 0,
    SKU_ID varchar(200),
    SKU varchar(200),
    SKU_Content varchar(2000),
    Product_Category varchar(200),
    Brand_ID int NOT NULL DEFAULT 0,
    Product_ID int NOT NULL DEFAULT 0,
    Product_Code varchar(200),
    Product_Name varchar(200),
    Unit varchar(200),
    Price decimal(18,2) NOT NULL DEFAULT 0,
    Quantity decimal(18,2) NOT NULL DEFAULT 0,
    Costs decimal(18,2) NOT NULL DEFAULT 0,
    Discounts decimal(18,2) NOT NULL DEFAULT 0,
    Charges decimal(18,2) NOT NULL DEFAULT 0,
    Discount_Desc varchar(200),
    Weight int NOT NULL DEFAULT 0,
    Product_Image varchar(200),
    Activity_ID int NOT NULL DEFAULT 0,
    Activity_Type varchar(200),
    Is_Reviewed varchar(200)
)
GO

CREATE TABLE va_Shop_Order_OprLogs (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Order_ID int NOT NULL DEFAULT 0,
    Operator_Type varchar(200),
    Operator_Code varchar(200),
    Operator_Name varchar(200),
    Opr_Desc varchar(2000),
    Opr_IP varchar(200),
    Opr_Date datetime
)
GO

CREATE TABLE va_Shop_Order_PayLogs (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Order_ID int NOT NULL DEFAULT 0,
    MemberID varchar(200),
    Pay_Amount decimal(18,2) NOT NULL DEFAULT 0,
    Remark varchar(2000),
    Pay_IP varchar(200),
    Pay_Date datetime,
    PayType_Code varchar(200),
    PayType_Name varchar(200),
    Pay_Item varchar(200)
)
GO

CREATE TABLE va_Shop_Order_VS_Stock (
    Order_ID int NOT NULL DEFAULT 0,
    ChargeItem_Out_Bill_No varchar(200)
)
GO

CREATE TABLE va_Shop_OrderRefund (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Refund_No varchar(200),
    Order_ID int NOT NULL DEFAULT 0,
    Order_No varchar(200),
    Refund_Type varchar(200),
    Refund_Quantity varchar(200),
    Refund_Reason varchar(2000),
    Refund_Status varchar(200),
    Refund_Post_Date datetime,
    Expect_Refund_Amount decimal(18,2) NOT NULL DEFAULT 0,
    Process_Desc varchar(2000),
    Express_Company_Name varchar(200),
    Express_TrackingNo varchar(200),
    Express_Company_Code varchar(200),
    Is_Shipped varchar(200),
    Shipped_Date datetime,
    Refund_Finish_Date datetime,
    Actual_Refund_Amount decimal(18,2) NOT NULL DEFAULT 0,
    Refund_Path varchar(200),
    Refund_Remark varchar(2000)
)
GO

CREATE TABLE va_Shop_OrderRefund_Images (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Refund_ID int NOT NULL DEFAULT 0,
    Image_URL varchar(200),
    Is_Cover varchar(200),
    Upload_Date datetime,
    Operator_Code varchar(200),
    Operator_Name varchar(200)
)
GO

CREATE TABLE va_Shop_OrderRefund_Items (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Refund_ID int NOT NULL DEFAULT 0,
    SKU_ID varchar(200),
    SKU varchar(200),
    SKU_Content varchar(2000),
    Product_Category varchar(200),
    Product_ID int NOT NULL DEFAULT 0,
    Product_Code varchar(200),
    Product_Name varchar(200),
    Unit varchar(200),
    Price decimal(18,2) NOT NULL DEFAULT 0,
    Quantity decimal(18,2) NOT NULL DEFAULT 0,
    Product_Image varchar(200)
)
GO

CREATE TABLE va_Shop_OrderRefund_OprLogs (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Refund_ID int NOT NULL DEFAULT 0,
    Operator_Type varchar(200),
    Operator_Code varchar(200),
    Operator_Name varchar(200),
    Opr_Desc varchar(2000),
    Opr_IP varchar(200),
    Opr_Date datetime
)
GO

CREATE TABLE va_Shop_Payments (
    PayType_Code varchar(50) NOT NULL PRIMARY KEY,
    PayType_Name varchar(200),
    Transaction_Type varchar(200),
    Order_Index int NOT NULL DEFAULT 0,
    Status varchar(200)
)
GO

CREATE TABLE va_Shop_Product_Reviews (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Order_ID int NOT NULL DEFAULT 0,
    Product_ID int NOT NULL DEFAULT 0,
    MemberID varchar(200),
    Member_Name varchar(200),
    Product_Image varchar(200),
    SKU_Content varchar(2000),
    Product_Stars int NOT NULL DEFAULT 0,
    Reviewed_Content varchar(2000),
    Reviewed_Date datetime,
    Status varchar(200),
    Checker_Code varchar(200),
    Checker_Name varchar(200),
    Check_Date datetime
)
GO

CREATE TABLE va_Shop_ShippingFeeRegions (
    Template_ID int NOT NULL DEFAULT 0,
    Region_ID int NOT NULL DEFAULT 0,
    AddWight int NOT NULL DEFAULT 0,
    AddPrice decimal(18,2) NOT NULL DEFAULT 0
)
GO

CREATE TABLE va_Shop_ShippingFeeTemplates (
    Template_ID int NOT NULL PRIMARY KEY,
    Template_Name varchar(200),
    Weight int NOT NULL DEFAULT 0,
    Price decimal(18,2) NOT NULL DEFAULT 0,
    AddWeight int NOT NULL DEFAULT 0,
    AddPrice decimal(18,2) NOT NULL DEFAULT 0,
    Order_Index int NOT NULL DEFAULT 0
)
GO

CREATE TABLE va_Shop_ShippingWays (
    Way_ID int NOT NULL PRIMARY KEY,
    Way_Name varchar(200),
    Order_Index int NOT NULL DEFAULT 0,
    Template_ID int NOT NULL DEFAULT 0,
    ExpressCompany_Code varchar(200),
    Way_Remark varchar(2000),
    Status varchar(200)
)
GO

CREATE TABLE va_Shop_ShoppingCarts (
    RID int IDENTITY(1,1) PRIMARY KEY,
    MemberID varchar(200),
    Customer_Type varchar(200),
    Create_Date datetime
)
GO

CREATE TABLE va_Shop_ShoppingCartItems (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Cart_ID int NOT NULL DEFAULT 0,
    SKU_ID varchar(200),
    SKU varchar(200),
    SKU_Content varchar(2000),
    Product_Category varchar(200),
    Brand_ID int NOT NULL DEFAULT 0,
    Product_ID int NOT NULL DEFAULT 0,
    Product_Code varchar(200),
    Product_Name varchar(200),
    Unit varchar(200),
    Price decimal(18,2) NOT NULL DEFAULT 0,
    Quantity decimal(18,2) NOT NULL DEFAULT 0,
    Costs decimal(18,2) NOT NULL DEFAULT 0,
    Discounts decimal(18,2) NOT NULL DEFAULT 0,
    Charges decimal(18,2) NOT NULL DEFAULT 0,
    Discount_Desc varchar(200),
    Weight int NOT NULL DEFAULT 0,
    Product_Image varchar(200),
    Activity_ID int NOT NULL DEFAULT 0,
    Activity_Type varchar(200),
    Add_Date datetime
)
GO

CREATE TABLE va_Shop_Params (
    ConfigKey varchar(100) NOT NULL PRIMARY KEY,
    ConfigValue varchar(2000)
)
GO

CREATE TABLE va_Shop_Params2 (
    ConfigKey varchar(100) NOT NULL PRIMARY KEY,
    ConfigValue text
)
GO

-- 添加分类：路径、级别由父分类推出，新分类为末级分类，父分类不再是末级分类
CREATE PROCEDURE va_Shop_CM_ArticleCategory_Add
    @Category_ID int,
    @Parent_ID int,
    @Category_Path varchar(2000),
    @Category_Level int,
    @IsLastNode tinyint,
    @Category_Name varchar(200),
    @Category_ENName varchar(200),
    @Order_Index int,
    @Category_Image varchar(200)
AS
BEGIN
    DECLARE @ParentPath varchar(2000)
    DECLARE @ParentLevel int
    SET @ParentPath = '|'
    SET @ParentLevel = 0
    IF @Parent_ID <> 0
    BEGIN
        SELECT @ParentPath = Category_Path, @ParentLevel = Category_Level FROM va_Shop_CM_ArticleCategories WHERE Category_ID = @Parent_ID
        UPDATE va_Shop_CM_ArticleCategories SET IsLastNode = 0 WHERE Category_ID = @Parent_ID
    END
    INSERT INTO va_Shop_CM_ArticleCategories(Category_ID,Parent_ID,Category_Path,Category_Level,IsLastNode,Category_Name,Category_ENName,Order_Index,Category_Image)
    VALUES(@Category_ID,@Parent_ID,@ParentPath + CAST(@Category_ID AS varchar(20)) + '|',@ParentLevel + 1,1,@Category_Name,@Category_ENName,@Order_Index,@Category_Image)
END
GO

-- 删除分类：父分类没有其他子分类时重新成为末级分类
CREATE PROCEDURE va_Shop_CM_ArticleCategory_DELETE
    @Category_ID int
AS
BEGIN
    DECLARE @Parent_ID int
    SET @Parent_ID = 0
    SELECT @Parent_ID = Parent_ID FROM va_Shop_CM_ArticleCategories WHERE Category_ID = @Category_ID
    DELETE FROM va_Shop_CM_ArticleCategories WHERE Category_ID = @Category_ID
    DECLARE @ChildCount int
    SELECT @ChildCount = COUNT(*) FROM va_Shop_CM_ArticleCategories WHERE Parent_ID = @Parent_ID
    IF @Parent_ID <> 0 AND @ChildCount = 0
        UPDATE va_Shop_CM_ArticleCategories SET IsLastNode = 1 WHERE Category_ID = @Parent_ID
END
GO

-- 修改分类：移到新的父分类下时重算路径和级别，并更新新旧父分类的末级标志
CREATE PROCEDURE va_Shop_CM_ArticleCategory_UPDATE
    @Category_ID int,
    @Parent_ID int,
    @Category_Name varchar(200),
    @Category_ENName varchar(200),
    @Order_Index int,
    @Category_Image varchar(200),
    @Old_Parent_ID int
AS
BEGIN
    DECLARE @ParentPath varchar(2000)
    DECLARE @ParentLevel int
    IF @Parent_ID <> @Old_Parent_ID
    BEGIN
        SET @ParentPath = '|'
        SET @ParentLevel = 0
        IF @Parent_ID <> 0
        BEGIN
            SELECT @ParentPath = Category_Path, @ParentLevel = Category_Level FROM va_Shop_CM_ArticleCategories WHERE Category_ID = @Parent_ID
            UPDATE va_Shop_CM_ArticleCategories SET IsLastNode = 0 WHERE Category_ID = @Parent_ID
        END
        UPDATE va_Shop_CM_ArticleCategories SET Parent_ID = @Parent_ID, Category_Path = @ParentPath + CAST(@Category_ID AS varchar(20)) + '|', Category_Level = @ParentLevel + 1 WHERE Category_ID = @Category_ID
        DECLARE @ChildCount int
        SELECT @ChildCount = COUNT(*) FROM va_Shop_CM_ArticleCategories WHERE Parent_ID = @Old_Parent_ID
        IF @Old_Parent_ID <> 0 AND @ChildCount = 0
            UPDATE va_Shop_CM_ArticleCategories SET IsLastNode = 1 WHERE Category_ID = @Old_Parent_ID
    END
    UPDATE va_Shop_CM_ArticleCategories SET Category_Name = @Category_Name, Category_ENName = @Category_ENName, Order_Index = @Order_Index, Category_Image = @Category_Image WHERE Category_ID = @Category_ID
END
GO

-- 添加分类：路径、级别由父分类推出，新分类为末级分类，父分类不再是末级分类
CREATE PROCEDURE va_Shop_ProductCategory_Add
    @Category_ID int,
    @Parent_ID int,
    @Category_Path varchar(2000),
    @Category_Level int,
    @IsLastNode tinyint,
    @Category_Name varchar(200),
    @Category_ENName varchar(200),
    @Order_Index int,
    @Category_Image varchar(200),
    @ProductType_ID int,
    @SEO_Title varchar(200),
    @SEO_Keywords varchar(2000),
    @SEO_Description varchar(2000),
    @Is_ShowInHomepage varchar(200)
AS
BEGIN
    DECLARE @ParentPath varchar(2000)
    DECLARE @ParentLevel int
    SET @ParentPath = '|'
    SET @ParentLevel = 0
    IF @Parent_ID <> 0
    BEGIN
        SELECT @ParentPath = Category_Path, @ParentLevel = Category_Level FROM va_Shop_ProductCategories WHERE Category_ID = @Parent_ID
        UPDATE va_Shop_ProductCategories SET IsLastNode = 0 WHERE Category_ID = @Parent_ID
    END
    INSERT INTO va_Shop_ProductCategories(Category_ID,Parent_ID,Category_Path,Category_Level,IsLastNode,Category_Name,Category_ENName,Order_Index,Category_Image,ProductType_ID,SEO_Title,SEO_Keywords,SEO_Description,Is_ShowInHomepage)
    VALUES(@Category_ID,@Parent_ID,@ParentPath + CAST(@Category_ID AS varchar(20)) + '|',@ParentLevel + 1,1,@Category_Name,@Category_ENName,@Order_Index,@Category_Image,@ProductType_ID,@SEO_Title,@SEO_Keywords,@SEO_Description,@Is_ShowInHomepage)
END
GO

-- 删除分类：父分类没有其他子分类时重新成为末级分类
CREATE PROCEDURE va_Shop_ProductCategory_DELETE
    @Category_ID int
AS
BEGIN
    DECLARE @Parent_ID int
    SET @Parent_ID = 0
    SELECT @Parent_ID = Parent_ID FROM va_Shop_ProductCategories WHERE Category_ID = @Category_ID
    DELETE FROM va_Shop_ProductCategories WHERE Category_ID = @Category_ID
    DECLARE @ChildCount int
    SELECT @ChildCount = COUNT(*) FROM va_Shop_ProductCategories WHERE Parent_ID = @Parent_ID
    IF @Parent_ID <> 0 AND @ChildCount = 0
        UPDATE va_Shop_ProductCategories SET IsLastNode = 1 WHERE Category_ID = @Parent_ID
END
GO

-- 修改分类：移到新的父分类下时重算路径和级别，并更新新旧父分类的末级标志
CREATE PROCEDURE va_Shop_ProductCategory_UPDATE
    @Category_ID int,
    @Parent_ID int,
    @Category_Name varchar(200),
    @Category_ENName varchar(200),
    @Order_Index int,
    @Category_Image varchar(200),
    @ProductType_ID int,
    @SEO_Title varchar(200),
    @SEO_Keywords varchar(2000),
    @SEO_Description varchar(2000),
    @Is_ShowInHomepage varchar(200),
    @Old_Parent_ID int
AS
BEGIN
    DECLARE @ParentPath varchar(2000)
    DECLARE @ParentLevel int
    IF @Parent_ID <> @Old_Parent_ID
    BEGIN
        SET @ParentPath = '|'
        SET @ParentLevel = 0
        IF @Parent_ID <> 0
        BEGIN
            SELECT @ParentPath = Category_Path, @ParentLevel = Category_Level FROM va_Shop_ProductCategories WHERE Category_ID = @Parent_ID
            UPDATE va_Shop_ProductCategories SET IsLastNode = 0 WHERE Category_ID = @Parent_ID
        END
        UPDATE va_Shop_ProductCategories SET Parent_ID = @Parent_ID, Category_Path = @ParentPath + CAST(@Category_ID AS varchar(20)) + '|', Category_Level = @ParentLevel + 1 WHERE Category_ID = @Category_ID
        DECLARE @ChildCount int
        SELECT @ChildCount = COUNT(*) FROM va_Shop_ProductCategories WHERE Parent_ID = @Old_Parent_ID
        IF @Old_Parent_ID <> 0 AND @ChildCount = 0
            UPDATE va_Shop_ProductCategories SET IsLastNode = 1 WHERE Category_ID = @Old_Parent_ID
    END
    UPDATE va_Shop_ProductCategories SET Category_Name = @Category_Name, Category_ENName = @Category_ENName, Order_Index = @Order_Index, Category_Image = @Category_Image,ProductType_ID=@ProductType_ID,SEO_Title=@SEO_Title,SEO_Keywords=@SEO_Keywords,SEO_Description=@SEO_Description,Is_ShowInHomepage=@Is_ShowInHomepage WHERE Category_ID = @Category_ID
END
GO

-- 商城参数（BizConfig 读取的每一项）
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('SHOP_NAME','网上商城')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('SHOP_SEO_TITLE','网上商城')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('SHOP_SEO_KEYWORDS','')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('SHOP_SEO_DESCRIPTION','')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('SHOP_LOGO','')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('SHOP_PHONE','')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('CURRENT_TEMPLATE','default')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('SHOP_ICP_NO','')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('SHOP_STATSCRIPTS','')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('SHOP_COPYRIGHT','')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('SHOP_CUSTOM_INFO','')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('MICROSHOP_QRCODE_IMAGE','')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('SYSTEM_AUTH_CODE','')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('CUSTOMER_SERVICE_HOTLINE','')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('CUSTOMER_SERVICE_WORKINGHOURS','')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_S_SIZE','100*100')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_M_SIZE','300*300')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_L_SIZE','800*800')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_WATERMARK_ENABLED','0')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_WATERMARK_TYPE','1')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_WATERMARK_TEXT','')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_WATERMARK_SRCIMAGE','')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_WATERMARK_TEXTSIZE','14')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_WATERMARK_TEXTCOLOR','#FFFFFF')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_WATERMARK_FONTFAMILY','宋体')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_WATERMARK_POSITION','9')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_WATERMARK_OPACITY','50')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('SYSTEM_LOGO_FILE','')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_S_SIZE','100*100')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_M_SIZE','300*300')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_L_SIZE','800*800')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_WATERMARK_ENABLED','0')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_WATERMARK_TYPE','1')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_WATERMARK_TEXT','')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_WATERMARK_SRCIMAGE','')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_WATERMARK_TEXTSIZE','14')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_WATERMARK_TEXTCOLOR','#FFFFFF')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_WATERMARK_FONTFAMILY','宋体')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_WATERMARK_POSITION','9')
INSERT INTO va_Shop_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_WATERMARK_OPACITY','50')
GO

-- 商城参数2（BizConfig2）
INSERT INTO va_Shop_Params2(ConfigKey,ConfigValue) VALUES('MEMBER_AGREEMENT','会员注册协议')
GO
