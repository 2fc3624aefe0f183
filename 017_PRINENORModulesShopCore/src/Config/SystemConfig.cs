/*
 * Loads the shop's settings into one SystemConfig object. Load fills the business settings from
 * every row of the prefixed Params table, then two settings groups that are filled in code, and
 * throws if any group fails. BizConfig reads the whole table once into a DataTable and copies each
 * known key's value into a private field, which it exposes through a read-only property. Its
 * static helpers also read or update a single key directly in the database. BizConfig2 follows the
 * same pattern on the Params2 table for the member agreement, but SystemConfig.Load does not call
 * it, so callers load it themselves.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;

using PRINENOR.Utils;


namespace PRINENOR.Modules.Shop.Core.Config
{
    /// <summary>
    /// 系统配置信息
    /// </summary>
    public class SystemConfig
    {
        /// <summary>
        /// Set by Load from BizConfig.Load; it stays null on an instance created with new until a
        /// caller assigns it.
        /// </summary>
        public SystemConfig.BizConfig BizConfigInfo { get; set; }
        /// <summary>
        /// Set by Load from AppConfig.Load, which fills its value in code rather than from the
        /// database.
        /// </summary>
        public SystemConfig.AppConfig AppConfigInfo { get; set; }
        /// <summary>
        /// Set by Load from LocalConfig.Load, the last of the three groups to load.
        /// </summary>
        public SystemConfig.LocalConfig LocalConfigInfo { get; set; }

        /// <summary>
        /// 加载配置数据
        /// </summary>
        public static void Load(out SystemConfig configInfo)
        {
            // The instance is created before any group loads, and an out parameter writes to the
            // caller's variable, so that variable is assigned even when a later step throws.
            configInfo = new SystemConfig();

            // Shared by the three group loads; each group's Load resets it to null first, so after
            // a failure it holds only that group's message.
            string errorMsg = null;

            //加载业务参数
            BizConfig configBiz;
            // Business settings load first; a false result becomes a thrown Exception, so callers
            // of SystemConfig.Load never get a false return, only an exception whose message is
            // the Chinese prefix plus errorMsg.
            if (BizConfig.Load(out configBiz, out errorMsg))
            {
                configInfo.BizConfigInfo = configBiz;
            }
            else
            {
                throw new Exception("加载SystemConfig.BizConfig失败：" + errorMsg);
            }

            //加载应用参数
            AppConfig configApp;
            // Reached only when the business settings loaded; a failure here throws before
            // LocalConfigInfo is set, leaving it null.
            if (AppConfig.Load(out configApp, out errorMsg))
            {
                configInfo.AppConfigInfo = configApp;
            }
            else
            {
                throw new Exception("加载SystemConfig.AppConfig失败：" + errorMsg);
            }

            //加载本地参数
            LocalConfig configLocal;
            // Last group; once this branch succeeds, all three properties are non-null.
            if (LocalConfig.Load(out configLocal, out errorMsg))
            {
                configInfo.LocalConfigInfo = configLocal;
            }
            else
            {
                throw new Exception("加载SystemConfig.LocalConfig失败：" + errorMsg);
            }
        }

        /// <summary>
        /// 业务参数（与业务逻辑有关的参数，存于“业务参数数据表”）
        /// </summary>
        public class BizConfig
        {
            #region "ConfigKey" class

            /// <summary>
            /// 参数Key
            /// </summary>
            public class ConfigKey
            {
                //网店基本信息
                public const string SHOP_NAME = "SHOP_NAME";
                /// <summary>
                /// Each key's text equals its constant name and must match a ConfigKey value in the
                /// Params table exactly, because BizConfig.Load looks up every key and fails the
                /// whole load if any one is absent.
                /// </summary>
                public const string SHOP_SEO_TITLE = "SHOP_SEO_TITLE";
                public const string SHOP_SEO_KEYWORDS = "SHOP_SEO_KEYWORDS";
                public const string SHOP_SEO_DESCRIPTION = "SHOP_SEO_DESCRIPTION";
                public const string SHOP_LOGO = "SHOP_LOGO";
                public const string SHOP_PHONE = "SHOP_PHONE";
                public const string CURRENT_TEMPLATE = "CURRENT_TEMPLATE";
                public const string SHOP_ICP_NO = "SHOP_ICP_NO";
                public const string SHOP_STATSCRIPTS = "SHOP_STATSCRIPTS";
                public const string SHOP_COPYRIGHT = "SHOP_COPYRIGHT";
                public const string SHOP_CUSTOM_INFO = "SHOP_CUSTOM_INFO";
                public const string MICROSHOP_QRCODE_IMAGE = "MICROSHOP_QRCODE_IMAGE";
                public const string SYSTEM_AUTH_CODE = "SYSTEM_AUTH_CODE";
                public const string CUSTOMER_SERVICE_HOTLINE = "CUSTOMER_SERVICE_HOTLINE";
                public const string CUSTOMER_SERVICE_WORKINGHOURS = "CUSTOMER_SERVICE_WORKINGHOURS";
                //产品图片尺寸
                public const string PRODUCT_IMAGE_S_SIZE = "PRODUCT_IMAGE_S_SIZE";
                public const string PRODUCT_IMAGE_M_SIZE = "PRODUCT_IMAGE_M_SIZE";
                public const string PRODUCT_IMAGE_L_SIZE = "PRODUCT_IMAGE_L_SIZE";
                //产品图片水印
                public const string PRODUCT_IMAGE_WATERMARK_ENABLED = "PRODUCT_IMAGE_WATERMARK_ENABLED";
                public const string PRODUCT_IMAGE_WATERMARK_TYPE = "PRODUCT_IMAGE_WATERMARK_TYPE";
                public const string PRODUCT_IMAGE_WATERMARK_TEXT = "PRODUCT_IMAGE_WATERMARK_TEXT";
                public const string PRODUCT_IMAGE_WATERMARK_SRCIMAGE = "PRODUCT_IMAGE_WATERMARK_SRCIMAGE";
                public const string PRODUCT_IMAGE_WATERMARK_TEXTSIZE = "PRODUCT_IMAGE_WATERMARK_TEXTSIZE";
                public const string PRODUCT_IMAGE_WATERMARK_TEXTCOLOR = "PRODUCT_IMAGE_WATERMARK_TEXTCOLOR";
                public const string PRODUCT_IMAGE_WATERMARK_FONTFAMILY = "PRODUCT_IMAGE_WATERMARK_FONTFAMILY";
                public const string PRODUCT_IMAGE_WATERMARK_POSITION = "PRODUCT_IMAGE_WATERMARK_POSITION";
                public const string PRODUCT_IMAGE_WATERMARK_OPACITY = "PRODUCT_IMAGE_WATERMARK_OPACITY";

                //系统Logo文件
                public const string SYSTEM_LOGO_FILE = "SYSTEM_LOGO_FILE";
                
                //文章图片尺寸
                public const string ARTICLE_IMAGE_S_SIZE = "ARTICLE_IMAGE_S_SIZE";
                public const string ARTICLE_IMAGE_M_SIZE = "ARTICLE_IMAGE_M_SIZE";
                public const string ARTICLE_IMAGE_L_SIZE = "ARTICLE_IMAGE_L_SIZE";
                //文章图片水印
                public const string ARTICLE_IMAGE_WATERMARK_ENABLED = "ARTICLE_IMAGE_WATERMARK_ENABLED";
                public const string ARTICLE_IMAGE_WATERMARK_TYPE = "ARTICLE_IMAGE_WATERMARK_TYPE";
                public const string ARTICLE_IMAGE_WATERMARK_TEXT = "ARTICLE_IMAGE_WATERMARK_TEXT";
                public const string ARTICLE_IMAGE_WATERMARK_SRCIMAGE = "ARTICLE_IMAGE_WATERMARK_SRCIMAGE";
                public const string ARTICLE_IMAGE_WATERMARK_TEXTSIZE = "ARTICLE_IMAGE_WATERMARK_TEXTSIZE";
                public const string ARTICLE_IMAGE_WATERMARK_TEXTCOLOR = "ARTICLE_IMAGE_WATERMARK_TEXTCOLOR";
                public const string ARTICLE_IMAGE_WATERMARK_FONTFAMILY = "ARTICLE_IMAGE_WATERMARK_FONTFAMILY";
                public const string ARTICLE_IMAGE_WATERMARK_POSITION = "ARTICLE_IMAGE_WATERMARK_POSITION";
                public const string ARTICLE_IMAGE_WATERMARK_OPACITY = "ARTICLE_IMAGE_WATERMARK_OPACITY";
            }

            #endregion

            #region "Properties" Class

            // 网店基本信息
            #region Properties: Shop_Name, Shop_SEO_Title, Shop_SEO_Keywords, Shop_SEO_Description, Shop_Logo, Shop_Phone
            private string _Shop_Name = string.Empty;
            /// <summary>
            /// Initialised to string.Empty, but Load overwrites each of these with the table's
            /// value; a database NULL arrives as an empty string because DBNull.ToString returns
            /// one.
            /// </summary>
            private string _Shop_SEO_Title = string.Empty;
            private string _Shop_SEO_Keywords = string.Empty;
            private string _Shop_SEO_Description = string.Empty;
            private string _Shop_Logo = string.Empty;
            private string _Shop_Phone = string.Empty;

            /// <summary>
            /// Read-only from outside; only code inside BizConfig, such as Load, can write the
            /// backing field, so values change only by loading a new instance.
            /// </summary>
            public string Shop_Name
            {
                get { return this._Shop_Name; }
            }

            public string Shop_SEO_Title
            {
                get { return this._Shop_SEO_Title; }
            }

            public string Shop_SEO_Keywords
            {
                get { return this._Shop_SEO_Keywords; }
            }

            public string Shop_SEO_Description
            {
                get { return this._Shop_SEO_Description; }
            }

            public string Shop_Logo
            {
                get { return this._Shop_Logo; }
            }

            public string Shop_Phone
            {
                get { return this._Shop_Phone; }
            }
            #endregion

            /// <summary>
            /// No initialiser, so this is null on an instance that has not been through Load; after
            /// Load it holds the stored string.
            /// </summary>
            private string _Current_Template;
            public string Current_Template
            {
                get { return this._Current_Template; }
            }

            private string _Shop_ICP_No;
            public string Shop_ICP_No
            {
                get { return this._Shop_ICP_No; }
            }

            private string _Shop_StatScripts;
            public string Shop_StatScripts
            {
                get { return this._Shop_StatScripts; }
            }

            private string _Shop_Copyright;
            public string Shop_Copyright
            {
                get { return this._Shop_Copyright; }
            }

            private string _Shop_Custom_Info;
            public string Shop_Custom_Info
            {
                get { return this._Shop_Custom_Info; }
            }

            private string _MicroShop_QRCode_Image;
            public string MicroShop_QRCode_Image
            {
                get { return this._MicroShop_QRCode_Image; }
            }

            private string _Customer_Service_Hotline;
            public string Customer_Service_Hotline
            {
                get { return this._Customer_Service_Hotline; }
            }

            private string _Customer_Service_WorkingHours;
            public string Customer_Service_WorkingHours
            {
                get { return this._Customer_Service_WorkingHours; }
            }

            private string _System_Auth_Code;
            public string System_Auth_Code
            {
                get { return this._System_Auth_Code; }
            }


            // 产品图片
            #region Properties: Product_Image_S_Size

            /// <summary>
            /// 小图（缩图）最大宽度，为“宽度*高度”格式
            /// </summary>
            /// <remarks>
            /// 例如："100*60"。若该属性的值为空，则表示不自动生成缩图。
            /// 自动生成的缩图文件名格式为：“XS_文件名”。
            /// 例如，如果原图的文件名为“Zs_Product_1122334455.jpg”，
            /// 那么缩图的文件名为“YS_Product_1122334455.jpg”。
            /// </remarks>
            private string _Product_Image_S_Size = string.Empty;
            /// <summary>
            /// The size text is kept as stored, for example "100*60"; nothing in this class splits
            /// or checks the width and height, so the text passes through unchanged to whatever
            /// reads it.
            /// </summary>
            public string Product_Image_S_Size
            {
                get { return this._Product_Image_S_Size; }
            }
            #endregion

            #region Properties: Product_Image_M_Size

            /// <summary>
            /// 中图（中缩图）最大宽度，为“宽度*高度”格式
            /// </summary>
            /// <remarks>
            /// 例如："600*400"。若该属性的值为空，则表示不自动生成**中**缩图。
            /// 自动生成的**中**缩图文件名格式为：“ZS_文件名”。
            /// 例如，如果原图的文件名为“Zs_Product_1122334455.jpg”，
            /// 那么缩图的文件名为“ZS_Product_1122334455.jpg”。
            /// </remarks>
            private string _Product_Image_M_Size = string.Empty;
            public string Product_Image_M_Size
            {
                get { return this._Product_Image_M_Size; }
            }
            #endregion

            #region Properties: Product_Image_L_Size

            /// <summary>
            /// 大图（大缩图）最大宽度，为“宽度*高度”格式
            /// </summary>
            /// <remarks>
            /// 例如："600*400"。若该属性的值为空，则表示不自动生成**大**缩图。
            /// 自动生成的**大**缩图文件名格式为：“DS_文件名”。
            /// 例如，如果原图的文件名为“Zs_Product_1122334455.jpg”，
            /// 那么缩图的文件名为“DS_Product_1122334455.jpg”。
            /// </remarks>
            private string _Product_Image_L_Size = string.Empty;
            public string Product_Image_L_Size
            {
                get { return this._Product_Image_L_Size; }
            }
            #endregion

            #region Properties: Product_Image_Watermark_Enabled

            /// <summary>
            /// 是否在原图、以及中图和大图上加上水印
            /// </summary>
            /// <remarks>
            /// 原图、中图和大图的水印统一管理，没有分别定义参数
            /// </remarks>
            private bool _Product_Image_Watermark_Enabled ;
            /// <summary>
            /// As a bool field this defaults to false; Load sets it to true only when the stored
            /// text is exactly "1".
            /// </summary>
            public bool Product_Image_Watermark_Enabled
            {
                get { return this._Product_Image_Watermark_Enabled; }
            }
            #endregion

            #region Properties: Product_Image_Watermark_Type
            /// <summary>
            /// 原图、中图和大图水印类型（文字或图片水印）
            /// </summary>
            private string _Product_Image_Watermark_Type = string.Empty;
            /// <summary>
            /// Free text from the table; this class does not restrict it to particular type names.
            /// </summary>
            public string Product_Image_Watermark_Type
            {
                get { return this._Product_Image_Watermark_Type; }
            }
            #endregion
            #region Properties: Product_Image_Watermark_Text 
            /// <summary>
            /// 原图、中图和大图文字水印的内容
            /// </summary>
            private string _Product_Image_Watermark_Text = string.Empty;
            public string Product_Image_Watermark_Text
            {
                get { return this._Product_Image_Watermark_Text; }
            }
            #endregion
            #region Properties: Product_Image_Watermark_SrcImage 
            /// <summary>
            /// 原图、中图和大图图片水印文件URL
            /// </summary>
            private string _Product_Image_Watermark_SrcImage = string.Empty;
            /// <summary>
            /// Holds a file location as text; nothing here checks that the file exists.
            /// </summary>
            public string Product_Image_Watermark_SrcImage
            {
                get { return this._Product_Image_Watermark_SrcImage; }
            }
            #endregion
            #region Properties: Product_Image_Watermark_TextSize
            /// <summary>
            /// 原图、中图和大图文字水印的字体大小
            /// </summary>
            private string _Product_Image_Watermark_TextSize = string.Empty;
            /// <summary>
            /// Stored and returned as a string, not a number, so any parsing into a font size
            /// happens where the value is used.
            /// </summary>
            public string Product_Image_Watermark_TextSize
            {
                get { return this._Product_Image_Watermark_TextSize; }
            }
            #endregion
            #region Properties: Product_Image_Watermark_TextColor

            /// <summary>
            /// 原图、中图和大图文字水印的颜色（16进制RGB颜色值，例如：“FF0000”为红色）
            /// </summary>
            private string _Product_Image_Watermark_TextColor = string.Empty;
            /// <summary>
            /// Kept as the raw stored text; nothing here checks that it is six hex digits.
            /// </summary>
            public string Product_Image_Watermark_TextColor
            {
                get { return this._Product_Image_Watermark_TextColor; }
            }
            #endregion
            #region Properties: Product_Image_Watermark_FontFamily
            /// <summary>
            /// 原图、中图和大图文字水印的字体（例如：微软雅黑）
            /// </summary>
            private string _Product_Image_Watermark_FontFamily = string.Empty;
            public string Product_Image_Watermark_FontFamily
            {
                get { return this._Product_Image_Watermark_FontFamily; }
            }
            #endregion

            #region Properties: Product_Image_Watermark_Position

            /// <summary>
            /// 原图、中图和大图水印位置
            /// </summary>
            /// <remarks>
            /// 原图、中图和大图的水印统一管理，没有分别定义参数
            /// </remarks>
            private string _Product_Image_Watermark_Position = string.Empty;
            public string Product_Image_Watermark_Position
            {
                get { return this._Product_Image_Watermark_Position; }
            } 
            #endregion

            #region Properties: Product_Image_Watermark_Opacity
            /// <summary>
            /// 原图、中图和大图水印透明度
            /// </summary>
            private string _Product_Image_Watermark_Opacity = string.Empty;
            /// <summary>
            /// Also raw text; no numeric range is applied here.
            /// </summary>
            public string Product_Image_Watermark_Opacity
            {
                get { return this._Product_Image_Watermark_Opacity; }
            } 
            #endregion


            // 系统Logo文件
            #region Properties: System_Logo_File
            private string _System_Logo_File;
            /// <summary>
            /// 系统Logo文件
            /// </summary>
            public string System_Logo_File
            {
                // Load assigns this field without calling ToString, unlike the fields above; the
                // result is the same because GetConfigValue already returns a string.
                get { return this._System_Logo_File; }
            } 
            #endregion


            // 文章图片
            #region Properties: Article_Image_S_Size

            /// <summary>
            /// 小图（缩图）最大宽度，为“宽度*高度”格式
            /// </summary>
            /// <remarks>
            /// 例如："100*60"。若该属性的值为空，则表示不自动生成缩图。
            /// 自动生成的缩图文件名格式为：“XS_文件名”。
            /// 例如，如果原图的文件名为“Zs_Article_1122334455.jpg”，
            /// 那么缩图的文件名为“YS_Article_1122334455.jpg”。
            /// </remarks>
            private string _Article_Image_S_Size = string.Empty;
            /// <summary>
            /// Same format and handling as Product_Image_S_Size, but read from the ARTICLE_ keys,
            /// so articles and products can use different sizes.
            /// </summary>
            public string Article_Image_S_Size
            {
                get { return this._Article_Image_S_Size; }
            }
            #endregion

            #region Properties: Article_Image_M_Size

            /// <summary>
            /// 中图（中缩图）最大宽度，为“宽度*高度”格式
            /// </summary>
            /// <remarks>
            /// 例如："600*400"。若该属性的值为空，则表示不自动生成**中**缩图。
            /// 自动生成的**中**缩图文件名格式为：“ZS_文件名”。
            /// 例如，如果原图的文件名为“Zs_Article_1122334455.jpg”，
            /// 那么缩图的文件名为“ZS_Article_1122334455.jpg”。
            /// </remarks>
            private string _Article_Image_M_Size = string.Empty;
            public string Article_Image_M_Size
            {
                get { return this._Article_Image_M_Size; }
            }
            #endregion

            #region Properties: Article_Image_L_Size

            /// <summary>
            /// 大图（大缩图）最大宽度，为“宽度*高度”格式
            /// </summary>
            /// <remarks>
            /// 例如："600*400"。若该属性的值为空，则表示不自动生成**大**缩图。
            /// 自动生成的**大**缩图文件名格式为：“DS_文件名”。
            /// 例如，如果原图的文件名为“Zs_Article_1122334455.jpg”，
            /// 那么缩图的文件名为“DS_Article_1122334455.jpg”。
            /// </remarks>
            private string _Article_Image_L_Size = string.Empty;
            public string Article_Image_L_Size
            {
                get { return this._Article_Image_L_Size; }
            }
            #endregion

            #region Properties:  Article_Image_Watermark_Enabled

            /// <summary>
            /// 是否在原图、以及中图和大图上加上水印
            /// </summary>
            /// <remarks>
            /// 原图、中图和大图的水印统一管理，没有分别定义参数
            /// </remarks>
            private bool _Article_Image_Watermark_Enabled = false;
            /// <summary>
            /// The explicit false matches the bool default; Load replaces it with the result of the
            /// "1" test on the ARTICLE key.
            /// </summary>
            public bool Article_Image_Watermark_Enabled
            {
                get { return this._Article_Image_Watermark_Enabled; }
            }
            #endregion


            #region Properties: Article_Image_Watermark_Type
            /// <summary>
            /// 原图、中图和大图水印类型（文字或图片水印）
            /// </summary>
            private string _Article_Image_Watermark_Type = string.Empty;
            public string Article_Image_Watermark_Type
            {
                get { return this._Article_Image_Watermark_Type; }
            }
            #endregion
            #region Properties: Article_Image_Watermark_Text 
            /// <summary>
            /// 原图、中图和大图文字水印的内容
            /// </summary>
            private string _Article_Image_Watermark_Text = string.Empty;
            public string Article_Image_Watermark_Text
            {
                get { return this._Article_Image_Watermark_Text; }
            }
            #endregion
            #region Properties: Article_Image_Watermark_SrcImage 
            /// <summary>
            /// 原图、中图和大图图片水印文件URL
            /// </summary>
            private string _Article_Image_Watermark_SrcImage = string.Empty;
            public string Article_Image_Watermark_SrcImage
            {
                get { return this._Article_Image_Watermark_SrcImage; }
            }
            #endregion
            #region Properties: Article_Image_Watermark_TextSize
            /// <summary>
            /// 原图、中图和大图文字水印的字体大小
            /// </summary>
            private string _Article_Image_Watermark_TextSize = string.Empty;
            /// <summary>
            /// Like the product text size, this is kept as a string, not a number.
            /// </summary>
            public string Article_Image_Watermark_TextSize
            {
                get { return this._Article_Image_Watermark_TextSize; }
            }
            #endregion
            #region Properties: Article_Image_Watermark_TextColor

            /// <summary>
            /// 原图、中图和大图文字水印的颜色（16进制RGB颜色值，例如：“FF0000”为红色）
            /// </summary>
            private string _Article_Image_Watermark_TextColor = string.Empty;
            public string Article_Image_Watermark_TextColor
            {
                get { return this._Article_Image_Watermark_TextColor; }
            }
            #endregion
            #region Properties: Article_Image_Watermark_FontFamily
            /// <summary>
            /// 原图、中图和大图文字水印的字体（例如：微软雅黑）
            /// </summary>
            private string _Article_Image_Watermark_FontFamily = string.Empty;
            public string Article_Image_Watermark_FontFamily
            {
                get { return this._Article_Image_Watermark_FontFamily; }
            }
            #endregion

            #region Properties: Article_Image_Watermark_Position

            /// <summary>
            /// 原图、中图和大图水印位置
            /// </summary>
            /// <remarks>
            /// 原图、中图和大图的水印统一管理，没有分别定义参数
            /// </remarks>
            private string _Article_Image_Watermark_Position = string.Empty;
            public string Article_Image_Watermark_Position
            {
                get { return this._Article_Image_Watermark_Position; }
            }
            #endregion
		
            #region Properties: Article_Image_Watermark_Opacity
            /// <summary>
            /// 原图、中图和大图水印透明度
            /// </summary>
            private string _Article_Image_Watermark_Opacity = string.Empty;
            public string Article_Image_Watermark_Opacity
            {
                get { return this._Article_Image_Watermark_Opacity; }
            }
            #endregion 
            #endregion

            #region "Instance Method" - "Load"
            /// <summary>
            /// 加载配置数据
            /// </summary>
            public static bool Load(out SystemConfig.BizConfig config, out string errorMsg)
            {
                // Both out parameters must be assigned on every path; setting them to null first
                // covers an exception raised before the object exists.
                config = null;
                errorMsg = null;

                try
                {
                    // Created before any lookup, so on failure the method returns false while
                    // config points at a partly filled object, not null; callers should check the
                    // return value rather than test config for null.
                    config = new SystemConfig.BizConfig();
                    // One query fetches every row of the Params table; each lookup below then
                    // filters this in-memory table instead of going back to the database.
                    DataTable dtbConfigData = BizConfig.GetConfigItemDataList();

                    //网店基本信息
                    config._Shop_Name = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.SHOP_NAME).ToString();
                    // Each lookup throws if its key has no row, which jumps to the catch and skips
                    // the remaining assignments; the order of these lines therefore decides which
                    // fields are already set when a failure happens.
                    config._Shop_SEO_Title = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.SHOP_SEO_TITLE).ToString();
                    config._Shop_SEO_Keywords = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.SHOP_SEO_KEYWORDS).ToString();
                    config._Shop_SEO_Description = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.SHOP_SEO_DESCRIPTION).ToString();
                    config._Shop_Logo = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.SHOP_LOGO).ToString();
                    config._Shop_Phone = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.SHOP_PHONE).ToString();
                    config._Current_Template = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.CURRENT_TEMPLATE).ToString();
                    config._Shop_ICP_No = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.SHOP_ICP_NO).ToString();
                    config._Shop_StatScripts = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.SHOP_STATSCRIPTS).ToString();
                    config._Shop_Copyright = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.SHOP_COPYRIGHT).ToString();
                    config._Shop_Custom_Info = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.SHOP_CUSTOM_INFO).ToString();
                    config._MicroShop_QRCode_Image = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.MICROSHOP_QRCODE_IMAGE).ToString();
                    config._Customer_Service_Hotline = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.CUSTOMER_SERVICE_HOTLINE).ToString();
                    config._Customer_Service_WorkingHours = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.CUSTOMER_SERVICE_WORKINGHOURS).ToString();
                    config._System_Auth_Code = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.SYSTEM_AUTH_CODE).ToString();

                    //产品图片尺寸
                    config._Product_Image_S_Size = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.PRODUCT_IMAGE_S_SIZE).ToString();
                    config._Product_Image_M_Size = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.PRODUCT_IMAGE_M_SIZE).ToString();
                    config._Product_Image_L_Size = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.PRODUCT_IMAGE_L_SIZE).ToString();
                    //产品图片水印
                    config._Product_Image_Watermark_Enabled = (GetConfigValue(dtbConfigData, BizConfig.ConfigKey.PRODUCT_IMAGE_WATERMARK_ENABLED).ToString() == "1") ? true : false;
                    config._Product_Image_Watermark_Type = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.PRODUCT_IMAGE_WATERMARK_TYPE).ToString();
                    config._Product_Image_Watermark_Text = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.PRODUCT_IMAGE_WATERMARK_TEXT).ToString();
                    config._Product_Image_Watermark_SrcImage = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.PRODUCT_IMAGE_WATERMARK_SRCIMAGE).ToString();
                    config._Product_Image_Watermark_TextSize = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.PRODUCT_IMAGE_WATERMARK_TEXTSIZE).ToString();
                    config._Product_Image_Watermark_TextColor = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.PRODUCT_IMAGE_WATERMARK_TEXTCOLOR).ToString();
                    config._Product_Image_Watermark_FontFamily = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.PRODUCT_IMAGE_WATERMARK_FONTFAMILY).ToString();
                    config._Product_Image_Watermark_Position = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.PRODUCT_IMAGE_WATERMARK_POSITION).ToString();
                    config._Product_Image_Watermark_Opacity = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.PRODUCT_IMAGE_WATERMARK_OPACITY).ToString();

                    //文章图片尺寸
                    config._Article_Image_S_Size = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.ARTICLE_IMAGE_S_SIZE).ToString();
                    config._Article_Image_M_Size = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.ARTICLE_IMAGE_M_SIZE).ToString();
                    config._Article_Image_L_Size = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.ARTICLE_IMAGE_L_SIZE).ToString();
                    //文章图片水印
                    config._Article_Image_Watermark_Enabled = (GetConfigValue(dtbConfigData, BizConfig.ConfigKey.ARTICLE_IMAGE_WATERMARK_ENABLED).ToString() == "1") ? true : false;
                    config._Article_Image_Watermark_Type = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.ARTICLE_IMAGE_WATERMARK_TYPE).ToString();
                    config._Article_Image_Watermark_Text = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.ARTICLE_IMAGE_WATERMARK_TEXT).ToString();
                    config._Article_Image_Watermark_SrcImage = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.ARTICLE_IMAGE_WATERMARK_SRCIMAGE).ToString();
                    config._Article_Image_Watermark_TextSize = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.ARTICLE_IMAGE_WATERMARK_TEXTSIZE).ToString();
                    config._Article_Image_Watermark_TextColor = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.ARTICLE_IMAGE_WATERMARK_TEXTCOLOR).ToString();
                    config._Article_Image_Watermark_FontFamily = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.ARTICLE_IMAGE_WATERMARK_FONTFAMILY).ToString();
                    config._Article_Image_Watermark_Position = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.ARTICLE_IMAGE_WATERMARK_POSITION).ToString();
                    config._Article_Image_Watermark_Opacity = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.ARTICLE_IMAGE_WATERMARK_OPACITY).ToString();

                    //系统Logo文件
                    config._System_Logo_File = GetConfigValue(dtbConfigData, BizConfig.ConfigKey.SYSTEM_LOGO_FILE);

                    // Reaching here means every key in ConfigKey was found; table rows with other
                    // keys are ignored.
                    return true;
                }
                catch (Exception exp)
                {
                    // Only the message is kept, not the exception type or stack trace;
                    // SystemConfig.Load later wraps this text in a new Exception.
                    errorMsg = exp.Message;
                    return false;
                }
            }

            /// <summary>
            /// 从DataTable对象中返回参数的值
            /// </summary>
            /// <param name="dtbConfigData">存储着所有参数的DataTable对象</param>
            /// <param name="key">参数的Key</param>
            private static string GetConfigValue(DataTable dtbConfigData, string key)
            {
                // Builds a DataTable filter such as "ConfigKey='SHOP_NAME'". If no row matches,
                // Select returns an empty array and indexing [0] throws IndexOutOfRangeException.
                // If several rows share the key, the first one returned is used.
                DataRow row = dtbConfigData.Select("ConfigKey='" + key + "'")[0];

                // A NULL in ConfigValue comes back as DBNull, whose ToString gives an empty
                // string, so callers see "" rather than null.
                string configValue = row["ConfigValue"].ToString();

                return configValue;
            } 
            #endregion

            #region "Public Method" - "UpdateConfigItemToDB", "GetConfigItemValueFromDB" and "GetConfigItemDataList"
            /// <summary>
            /// 更新指定的配置项到数据库中
            /// </summary>
            ///<param name="configKey">配置Key</param>
            ///<param name="configValue">配置值</param>
            public static bool UpdateConfigItemToDB(string configKey, string configValue)
            {
                try
                {
                    // The table name is DBConfig.Tb_Prefix followed by "Params"; with a prefix of
                    // "T_" the statement targets T_Params. The key and value are passed as
                    // parameters, not placed in the SQL text.
                    string strSQL = "UPDATE " + DBConfig.Tb_Prefix + "Params SET ConfigValue=@ConfigValue WHERE ConfigKey=@ConfigKey";
                    // Both values are sent as VarChar, whereas BizConfig2 sends the value as Text.
                    SqlParameter[] prams = { 
                                             SQLHelper.MakeInParam("@ConfigValue", SqlDbType.VarChar, configValue), 
                                             SQLHelper.MakeInParam("@ConfigKey", SqlDbType.VarChar, configKey) 
                                           };
                    int LineAffected = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, strSQL, prams);

                    // No row is inserted for an unknown key: the UPDATE matches nothing,
                    // LineAffected is 0, and the method returns false. If duplicate keys exist,
                    // every matching row changes and the result is still true.
                    return (LineAffected >0);
                }
                catch (Exception exp)
                {
                    // Any database error is rethrown as a plain Exception that carries the prefix
                    // and the original message; the original exception is not attached as
                    // InnerException.
                    throw new Exception("Config.SystemConfig.UpdateConfigItem(...):" + exp.Message);
                }
            }

            /// <summary>
            /// 获取指定配置项的值
            /// </summary>
            ///<param name="configKey">配置Key</param>
            public static string GetConfigItemValueFromDB(string configKey)
            {
                // Starts empty so that a key with no row reaches the same empty-value check as a
                // key whose stored value is empty.
                string configValue = "";
                try
                {
                    SqlParameter[] prams = { 
                                             SQLHelper.MakeInParam("@ConfigKey", SqlDbType.VarChar, configKey) 
                                           };
                    string strSQL = "SELECT ConfigValue from " + DBConfig.Tb_Prefix + "Params WHERE ConfigKey=@ConfigKey";
                    // The using block disposes the reader; only the first row is read, so with
                    // duplicate keys the first row returned is used.
                    using (SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, strSQL, prams))
                    {
                        // If Read returns false, there is no row for the key and configValue stays
                        // empty.
                        if (dr.Read())
                        {
                            configValue = dr["ConfigValue"].ToString();
                        }
                        dr.Close();
                    }

                    // A missing row and an empty or NULL stored value both throw here, so this
                    // method never returns an empty string; for example, a key stored as "" raises
                    // the same not-found error as an unknown key.
                    if (string.IsNullOrEmpty(configValue))
                    {
                        throw new Exception("未能找到参数“" + configKey + "”的值！");
                    }

                    return configValue;
                }
                catch (Exception exp)
                {
                    // This catch also receives the not-found exception thrown just above, so that
                    // message is rethrown with "Config.SystemConfig.GetConfigItemValue(...):" in
                    // front of it.
                    throw new Exception("Config.SystemConfig.GetConfigItemValue(...):" + exp.Message);
                }
            }

            /// <summary>
            /// 取得所有参数
            /// </summary>
            public static DataTable GetConfigItemDataList()
            {
                try
                {
                    // Reads every column of every row; BizConfig.Load needs the ConfigKey and
                    // ConfigValue columns to be present.
                    string strSQL = "SELECT * from " + DBConfig.Tb_Prefix + "Params";
                    // Only the first table of the DataSet is used, which holds the result of this
                    // single SELECT.
                    DataTable dtbConfig = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, strSQL).Tables[0];

                    return dtbConfig;
                }
                catch (Exception exp)
                {
                    // Inside BizConfig.Load, this rethrown exception is caught again and its
                    // message, prefix included, becomes errorMsg.
                    throw new Exception("Config.SystemConfig.GetConfigItemDataList(...):" + exp.Message);
                }
            } 
            #endregion
        }


        /// <summary>
        /// 业务参数（与业务逻辑有关的参数，存于“业务参数2数据表”）
        /// </summary>
        public class BizConfig2
        {
            #region "ConfigKey" class
            /// <summary>
            /// 参数Key
            /// </summary>
            public class ConfigKey
            {
                //会员协议
                public const string MEMBER_AGREEMENT = "MEMBER_AGREEMENT";
            }

            #endregion

            #region "Properties" Class
            /// <summary>
            /// 会员协议                    
            /// </summary>
            private string _Member_Agreement;

            /// <summary>
            /// Read-only like the BizConfig properties; only BizConfig2.Load sets it.
            /// </summary>
            public string Member_Agreement
            {
                get { return this._Member_Agreement; }
            }

            #endregion

            #region "Instance Method" - "Load"
            /// <summary>
            /// 加载配置数据
            /// </summary>
            public static bool Load(out SystemConfig.BizConfig2 config, out string errorMsg)
            {
                config = null;
                errorMsg = null;

                try
                {
                    config = new SystemConfig.BizConfig2();
                    // Reads every row of the Params2 table, the same way BizConfig reads Params;
                    // only the member agreement key is used.
                    DataTable dtbConfigData = BizConfig2.GetConfigItemDataList();

                    //会员协议
                    config._Member_Agreement = GetConfigValue(dtbConfigData, BizConfig2.ConfigKey.MEMBER_AGREEMENT).ToString();

                    // True only if the MEMBER_AGREEMENT row exists; a missing row makes
                    // GetConfigValue throw, and the method then returns false with the exception's
                    // message.
                    return true;
                }
                catch (Exception exp)
                {
                    errorMsg = exp.Message;
                    return false;
                }
            }

            /// <summary>
            /// 从DataTable对象中返回参数的值
            /// </summary>
            /// <param name="dtbConfigData">存储着所有参数的DataTable对象</param>
            /// <param name="key">参数的Key</param>
            private static string GetConfigValue(DataTable dtbConfigData, string key)
            {
                // Same lookup as BizConfig.GetConfigValue, repeated here because that method is
                // private to BizConfig; missing and duplicate keys are handled the same way.
                DataRow row = dtbConfigData.Select("ConfigKey='" + key + "'")[0];

                string configValue = row["ConfigValue"].ToString();

                return configValue;
            }
            #endregion

            #region "Public Method" - "UpdateConfigItemToDB", "GetConfigItemValueFromDB" and "GetConfigItemDataList"
            /// <summary>
            /// 更新指定的配置项到数据库中
            /// </summary>
            ///<param name="configKey">配置Key</param>
            ///<param name="configValue">配置值</param>
            public static bool UpdateConfigItemToDB(string configKey, string configValue)
            {
                try
                {
                    // Targets the prefixed Params2 table; otherwise the statement, and the rule
                    // that zero rows means false, match BizConfig.UpdateConfigItemToDB.
                    string strSQL = "UPDATE " + DBConfig.Tb_Prefix + "Params2 SET ConfigValue=@ConfigValue WHERE ConfigKey=@ConfigKey";
                    // The value is sent as SqlDbType.Text, while the key stays VarChar.
                    SqlParameter[] prams = { 
                                             SQLHelper.MakeInParam("@ConfigValue", SqlDbType.Text, configValue), 
                                             SQLHelper.MakeInParam("@ConfigKey", SqlDbType.VarChar, configKey) 
                                           };
                    int LineAffected = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, strSQL, prams);

                    return (LineAffected > 0);
                }
                catch (Exception exp)
                {
                    throw new Exception("Config.SystemConfig.UpdateConfigItem(...):" + exp.Message);
                }
            }

            /// <summary>
            /// 获取指定配置项的值
            /// </summary>
            ///<param name="configKey">配置Key</param>
            public static string GetConfigItemValueFromDB(string configKey)
            {
                string configValue = "";
                try
                {
                    SqlParameter[] prams = { 
                                             SQLHelper.MakeInParam("@ConfigKey", SqlDbType.VarChar, configKey) 
                                           };
                    // Reads from Params2; a missing or empty value throws the same not-found error
                    // as in BizConfig.
                    string strSQL = "SELECT ConfigValue from " + DBConfig.Tb_Prefix + "Params2 WHERE ConfigKey=@ConfigKey";
                    using (SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, strSQL, prams))
                    {
                        if (dr.Read())
                        {
                            configValue = dr["ConfigValue"].ToString();
                        }
                        dr.Close();
                    }

                    if (string.IsNullOrEmpty(configValue))
                    {
                        throw new Exception("未能找到参数“" + configKey + "”的值！");
                    }

                    return configValue;
                }
                catch (Exception exp)
                {
                    throw new Exception("Config.SystemConfig.GetConfigItemValue(...):" + exp.Message);
                }
            }

            /// <summary>
            /// 取得所有参数
            /// </summary>
            public static DataTable GetConfigItemDataList()
            {
                try
                {
                    // Same whole-table read as BizConfig.GetConfigItemDataList, but from the
                    // Params2 table.
                    string strSQL = "SELECT * from " + DBConfig.Tb_Prefix + "Params2";
                    DataTable dtbConfig = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, strSQL).Tables[0];
                    return dtbConfig;
                }
                catch (Exception exp)
                {
                    throw new Exception("Config.SystemConfig.GetConfigItemDataList(...):" + exp.Message);
                }
            } 

            #endregion
        }


        /// <summary>
        /// 应用参数
        /// </summary>
        public class AppConfig
        {
            /// <summary>
            /// Public get and set, so code outside this class can change the value after loading.
            /// </summary>
            public string Prop1 { get; set; }

            /// <summary>
            /// Uses the same bool result plus errorMsg pattern as BizConfig.Load, so
            /// SystemConfig.Load can handle all groups the same way.
            /// </summary>
            public static bool Load(out SystemConfig.AppConfig config, out string errorMsg)
            {
                config = null;
                errorMsg = null;

                try
                {
                    config = new SystemConfig.AppConfig();
                    // A fixed value "1" is assigned; nothing here reads from the database or a
                    // file.
                    config.Prop1 = "1";

                    return true;
                }
                catch (Exception exp)
                {
                    errorMsg = exp.Message;
                    return false;
                }
            }
        }


        /// <summary>
        /// 本地参数
        /// </summary>
        public class LocalConfig
        {
            /// <summary>
            /// Same shape as AppConfig: one settable string property.
            /// </summary>
            public string Prop1 { get; set; }

            public static bool Load(out SystemConfig.LocalConfig config, out string errorMsg)
            {
                config = null;
                errorMsg = null;

                try
                {
                    config = new SystemConfig.LocalConfig();
                    // Also set to the fixed "1" with no outside source; the catch branch mirrors
                    // the other groups.
                    config.Prop1 = "1";
                    
                    return true;
                }
                catch (Exception exp)
                {
                    errorMsg = exp.Message;
                    return false;
                }
            }
        }
    }
}
