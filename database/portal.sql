-- 门户（013 PRINENOR.Modules.Portal.Core）的表、存储过程与参数；服务预约（005 PRINENOR.Modules.Membershop.API）的表

CREATE TABLE va_Portal_NavMenuItems (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Site_Type varchar(200),
    Item_Name varchar(200),
    Item_Link varchar(200),
    Item_Icon varchar(200),
    Order_Index int NOT NULL DEFAULT 0,
    Item_Type varchar(200),
    Open_Type varchar(200),
    Status varchar(200)
)
GO

CREATE TABLE va_Portal_SiteTemplates (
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

CREATE TABLE va_Portal_Ads (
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

CREATE TABLE va_Portal_AdZones (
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

CREATE TABLE va_Portal_AdZoneCategories (
    Category_ID int NOT NULL PRIMARY KEY,
    Category_Name varchar(200),
    Order_Index int NOT NULL DEFAULT 0,
    AdPositionCount int NOT NULL DEFAULT 0,
    AdCount int NOT NULL DEFAULT 0
)
GO

CREATE TABLE va_Portal_CM_Articles (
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
    Attachment_Download_Cnt int NOT NULL DEFAULT 0,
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

CREATE TABLE va_Portal_CM_ArticleCategories (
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

CREATE TABLE va_Portal_FriendLinkCategories (
    Category_ID int NOT NULL PRIMARY KEY,
    Category_Name varchar(200),
    LinkType varchar(200)
)
GO

CREATE TABLE va_Portal_FriendLinkItems (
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

CREATE TABLE va_Portal_Teachers (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Category_ID int NOT NULL DEFAULT 0,
    Teacher_Name varchar(200),
    Teacher_Sex varchar(200),
    Teacher_Age varchar(200),
    Teacher_Photo varchar(200),
    BeGoodAt varchar(2000),
    Teacher_Intro text,
    Add_Date datetime,
    Add_Operator_Code varchar(200),
    Add_Operator_Name varchar(200),
    Status varchar(200)
)
GO

CREATE TABLE va_Portal_TeacherCategories (
    Category_ID int NOT NULL PRIMARY KEY,
    Category_Name varchar(200),
    Order_Index int NOT NULL DEFAULT 0,
    Category_Image varchar(200)
)
GO

CREATE TABLE va_Portal_Attributes (
    Attribute_ID int NOT NULL PRIMARY KEY,
    ProductType_ID int NOT NULL DEFAULT 0,
    Attribute_Name varchar(200),
    Order_Index int NOT NULL DEFAULT 0,
    UsageMode varchar(200),
    Value_Type varchar(200)
)
GO

CREATE TABLE va_Portal_AttributeValues (
    Value_ID int IDENTITY(1,1) PRIMARY KEY,
    Attribute_ID int NOT NULL DEFAULT 0,
    Value_Text varchar(200),
    Value_Image varchar(200),
    Order_Index int NOT NULL DEFAULT 0
)
GO

CREATE TABLE va_Portal_Brands (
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

CREATE TABLE va_Portal_Brands_VS_ProductTypes (
    Brand_ID int NOT NULL DEFAULT 0,
    ProductType_ID int NOT NULL DEFAULT 0
)
GO

CREATE TABLE va_Portal_Products (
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
    Attributes text,
    Stars tinyint NOT NULL DEFAULT 0,
    Min_Order_Count int NOT NULL DEFAULT 0,
    Stock_Count int NOT NULL DEFAULT 0,
    Weight int NOT NULL DEFAULT 0,
    Is_New varchar(200),
    Is_Commend varchar(200),
    Is_Hot varchar(200),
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
    Product_Image_Is_ShowInView varchar(200),
    SEO_Title varchar(200),
    SEO_Keywords varchar(2000),
    SEO_Description varchar(2000),
    Create_Date datetime,
    Operator_Code varchar(200),
    Operator_Name varchar(200),
    Status varchar(200)
)
GO

CREATE TABLE va_Portal_Products_Attributes (
    Product_ID int NOT NULL DEFAULT 0,
    Attribute_ID int NOT NULL DEFAULT 0,
    Value_ID int NOT NULL DEFAULT 0,
    Attribute_Name varchar(200),
    Value_Text varchar(200)
)
GO

CREATE TABLE va_Portal_Products_VS_Tags (
    Product_ID int NOT NULL DEFAULT 0,
    Tag_ID int NOT NULL DEFAULT 0
)
GO

CREATE TABLE va_Portal_RelatedProducts (
    Product_ID int NOT NULL DEFAULT 0,
    Related_Product_ID int NOT NULL DEFAULT 0
)
GO

CREATE TABLE va_Portal_ProductCategories (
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
    SEO_Description varchar(2000)
)
GO

CREATE TABLE va_Portal_Product_Images (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Product_ID int NOT NULL DEFAULT 0,
    Product_Image varchar(200),
    Is_Cover varchar(200),
    Upload_Date datetime,
    Operator_Code varchar(200),
    Operator_Name varchar(200)
)
GO

CREATE TABLE va_Portal_ProductTags (
    Tag_ID int NOT NULL PRIMARY KEY,
    Tag_Name varchar(200),
    Tag_Image varchar(200)
)
GO

CREATE TABLE va_Portal_ProductTypes (
    Type_ID int NOT NULL PRIMARY KEY,
    Type_Name varchar(200),
    Input_Code varchar(200),
    Order_Index int NOT NULL DEFAULT 0,
    Status varchar(200)
)
GO

CREATE TABLE va_Portal_SKUs (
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

CREATE TABLE va_Portal_SKU_Items (
    SKU_ID varchar(200),
    Spec_ID int NOT NULL DEFAULT 0,
    Value_ID int NOT NULL DEFAULT 0,
    Spec_Name varchar(200),
    Value_Text varchar(200)
)
GO

CREATE TABLE va_Portal_Params (
    ConfigKey varchar(100) NOT NULL PRIMARY KEY,
    ConfigValue varchar(2000)
)
GO

-- 添加分类：路径、级别由父分类推出，新分类为末级分类，父分类不再是末级分类
CREATE PROCEDURE va_Portal_CM_ArticleCategory_Add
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
        SELECT @ParentPath = Category_Path, @ParentLevel = Category_Level FROM va_Portal_CM_ArticleCategories WHERE Category_ID = @Parent_ID
        UPDATE va_Portal_CM_ArticleCategories SET IsLastNode = 0 WHERE Category_ID = @Parent_ID
    END
    INSERT INTO va_Portal_CM_ArticleCategories(Category_ID,Parent_ID,Category_Path,Category_Level,IsLastNode,Category_Name,Category_ENName,Order_Index,Category_Image)
    VALUES(@Category_ID,@Parent_ID,@ParentPath + CAST(@Category_ID AS varchar(20)) + '|',@ParentLevel + 1,1,@Category_Name,@Category_ENName,@Order_Index,@Category_Image)
END
GO

-- 删除分类：父分类没有其他子分类时重新成为末级分类
CREATE PROCEDURE va_Portal_CM_ArticleCategory_DELETE
    @Category_ID int
AS
BEGIN
    DECLARE @Parent_ID int
    SET @Parent_ID = 0
    SELECT @Parent_ID = Parent_ID FROM va_Portal_CM_ArticleCategories WHERE Category_ID = @Category_ID
    DELETE FROM va_Portal_CM_ArticleCategories WHERE Category_ID = @Category_ID
    DECLARE @ChildCount int
    SELECT @ChildCount = COUNT(*) FROM va_Portal_CM_ArticleCategories WHERE Parent_ID = @Parent_ID
    IF @Parent_ID <> 0 AND @ChildCount = 0
        UPDATE va_Portal_CM_ArticleCategories SET IsLastNode = 1 WHERE Category_ID = @Parent_ID
END
GO

-- 修改分类：移到新的父分类下时重算路径和级别，并更新新旧父分类的末级标志
CREATE PROCEDURE va_Portal_CM_ArticleCategory_UPDATE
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
            SELECT @ParentPath = Category_Path, @ParentLevel = Category_Level FROM va_Portal_CM_ArticleCategories WHERE Category_ID = @Parent_ID
            UPDATE va_Portal_CM_ArticleCategories SET IsLastNode = 0 WHERE Category_ID = @Parent_ID
        END
        UPDATE va_Portal_CM_ArticleCategories SET Parent_ID = @Parent_ID, Category_Path = @ParentPath + CAST(@Category_ID AS varchar(20)) + '|', Category_Level = @ParentLevel + 1 WHERE Category_ID = @Category_ID
        DECLARE @ChildCount int
        SELECT @ChildCount = COUNT(*) FROM va_Portal_CM_ArticleCategories WHERE Parent_ID = @Old_Parent_ID
        IF @Old_Parent_ID <> 0 AND @ChildCount = 0
            UPDATE va_Portal_CM_ArticleCategories SET IsLastNode = 1 WHERE Category_ID = @Old_Parent_ID
    END
    UPDATE va_Portal_CM_ArticleCategories SET Category_Name = @Category_Name, Category_ENName = @Category_ENName, Order_Index = @Order_Index, Category_Image = @Category_Image WHERE Category_ID = @Category_ID
END
GO

-- 添加分类：路径、级别由父分类推出，新分类为末级分类，父分类不再是末级分类
CREATE PROCEDURE va_Portal_ProductCategory_Add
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
    @SEO_Description varchar(2000)
AS
BEGIN
    DECLARE @ParentPath varchar(2000)
    DECLARE @ParentLevel int
    SET @ParentPath = '|'
    SET @ParentLevel = 0
    IF @Parent_ID <> 0
    BEGIN
        SELECT @ParentPath = Category_Path, @ParentLevel = Category_Level FROM va_Portal_ProductCategories WHERE Category_ID = @Parent_ID
        UPDATE va_Portal_ProductCategories SET IsLastNode = 0 WHERE Category_ID = @Parent_ID
    END
    INSERT INTO va_Portal_ProductCategories(Category_ID,Parent_ID,Category_Path,Category_Level,IsLastNode,Category_Name,Category_ENName,Order_Index,Category_Image,ProductType_ID,SEO_Title,SEO_Keywords,SEO_Description)
    VALUES(@Category_ID,@Parent_ID,@ParentPath + CAST(@Category_ID AS varchar(20)) + '|',@ParentLevel + 1,1,@Category_Name,@Category_ENName,@Order_Index,@Category_Image,@ProductType_ID,@SEO_Title,@SEO_Keywords,@SEO_Description)
END
GO

-- 删除分类：父分类没有其他子分类时重新成为末级分类
CREATE PROCEDURE va_Portal_ProductCategory_DELETE
    @Category_ID int
AS
BEGIN
    DECLARE @Parent_ID int
    SET @Parent_ID = 0
    SELECT @Parent_ID = Parent_ID FROM va_Portal_ProductCategories WHERE Category_ID = @Category_ID
    DELETE FROM va_Portal_ProductCategories WHERE Category_ID = @Category_ID
    DECLARE @ChildCount int
    SELECT @ChildCount = COUNT(*) FROM va_Portal_ProductCategories WHERE Parent_ID = @Parent_ID
    IF @Parent_ID <> 0 AND @ChildCount = 0
        UPDATE va_Portal_ProductCategories SET IsLastNode = 1 WHERE Category_ID = @Parent_ID
END
GO

-- 修改分类：移到新的父分类下时重算路径和级别，并更新新旧父分类的末级标志
CREATE PROCEDURE va_Portal_ProductCategory_UPDATE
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
            SELECT @ParentPath = Category_Path, @ParentLevel = Category_Level FROM va_Portal_ProductCategories WHERE Category_ID = @Parent_ID
            UPDATE va_Portal_ProductCategories SET IsLastNode = 0 WHERE Category_ID = @Parent_ID
        END
        UPDATE va_Portal_ProductCategories SET Parent_ID = @Parent_ID, Category_Path = @ParentPath + CAST(@Category_ID AS varchar(20)) + '|', Category_Level = @ParentLevel + 1 WHERE Category_ID = @Category_ID
        DECLARE @ChildCount int
        SELECT @ChildCount = COUNT(*) FROM va_Portal_ProductCategories WHERE Parent_ID = @Old_Parent_ID
        IF @Old_Parent_ID <> 0 AND @ChildCount = 0
            UPDATE va_Portal_ProductCategories SET IsLastNode = 1 WHERE Category_ID = @Old_Parent_ID
    END
    UPDATE va_Portal_ProductCategories SET Category_Name = @Category_Name, Category_ENName = @Category_ENName, Order_Index = @Order_Index, Category_Image = @Category_Image,ProductType_ID=@ProductType_ID,SEO_Title=@SEO_Title,SEO_Keywords=@SEO_Keywords,SEO_Description=@SEO_Description WHERE Category_ID = @Category_ID
END
GO

-- 门户参数（BizConfig 读取的每一项；PRODUCT_DATAFROM：1 本地产品，2 门店收费项目）
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PORTAL_NAME','门户网站')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PORTAL_SEO_TITLE','门户网站')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PORTAL_SEO_KEYWORDS','')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PORTAL_SEO_DESCRIPTION','')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PORTAL_LOGO','')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PORTAL_PHONE','')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('CURRENT_TEMPLATE','_default')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PORTAL_ICP_NO','')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PORTAL_STATSCRIPTS','')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PORTAL_COPYRIGHT','')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PORTAL_CUSTOM_INFO','')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_DATAFROM','1')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('MICROSITE_QRCODE_IMAGE','')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('MEMBER_ENABLED','1')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_S_SIZE','100*100')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_M_SIZE','300*300')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_L_SIZE','800*800')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_WATERMARK_ENABLED','0')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_WATERMARK_TYPE','1')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_WATERMARK_TEXT','')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_WATERMARK_SRCIMAGE','')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_WATERMARK_TEXTSIZE','14')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_WATERMARK_TEXTCOLOR','#FFFFFF')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_WATERMARK_FONTFAMILY','宋体')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_WATERMARK_POSITION','9')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('PRODUCT_IMAGE_WATERMARK_OPACITY','50')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_S_SIZE','100*100')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_M_SIZE','300*300')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_L_SIZE','800*800')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_WATERMARK_ENABLED','0')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_WATERMARK_TYPE','1')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_WATERMARK_TEXT','')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_WATERMARK_SRCIMAGE','')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_WATERMARK_TEXTSIZE','14')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_WATERMARK_TEXTCOLOR','#FFFFFF')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_WATERMARK_FONTFAMILY','宋体')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_WATERMARK_POSITION','9')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('ARTICLE_IMAGE_WATERMARK_OPACITY','50')
INSERT INTO va_Portal_Params(ConfigKey,ConfigValue) VALUES('SYSTEM_LOGO_FILE','')
GO

-- 服务预约（005）：Status 1 待确认，2 已确认，3 已取消
CREATE TABLE va_Service_Appointments (
    RID int IDENTITY(1,1) PRIMARY KEY,
    Shop_Code varchar(50),
    Shop_Name varchar(200),
    CardNo varchar(50),
    MemberID varchar(50),
    Member_Name varchar(200),
    Sex varchar(50),
    MobileNo varchar(50),
    Item_Type varchar(50),
    Item_Category varchar(50),
    Item_Code varchar(50),
    Item_Name varchar(200),
    Appointment_Date datetime,
    PayType_Code varchar(50),
    PayType_Name varchar(200),
    PayAmount decimal(18,2) NOT NULL DEFAULT 0,
    Order_Date datetime,
    OrderMan_Code varchar(50),
    OrderMan_Name varchar(200),
    OrderMan_Type varchar(50),
    Customer_Remark varchar(2000),
    Confirm_Operator_Code varchar(50),
    Confirm_Operator_Name varchar(200),
    Is_PromiseKeeped varchar(50),
    Status varchar(50),
    Cx_Date datetime,
    Cx_Operator_Code varchar(50),
    Cx_Operator_Name varchar(200),
    Cx_Operator_Type varchar(50),
    Cx_Reason varchar(2000)
)
GO
