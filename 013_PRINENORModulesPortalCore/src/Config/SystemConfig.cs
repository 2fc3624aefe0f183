/*
 * Assembles the portal's configuration in three fixed stages: business settings read from the
 * prefixed Params table, then application and local settings that are filled in memory with a
 * constant. SystemConfig.Load calls each nested Load in turn, and each nested Load reports failure
 * by returning false with a message instead of throwing. The outer Load turns any such false into
 * an exception, so a normal return means all three sections are set. BizConfig.Load reads the
 * whole Params table once through GetConfigItemDataList and then looks up every key it needs with
 * GetConfigValue, so each of those keys must exist as a row. BizConfig also offers single-key read
 * and write helpers that go straight to the database and do not touch an already loaded instance.
 */
using System;
using System.Linq;

namespace PRINENOR.Modules.Portal.Core.Config
{
    /// <summary>
    /// Container for the three configuration sections; the static Load is the path that fills all
    /// three properties, and it stops at the first section that fails, so the sections after a
    /// failing one are never attempted.
    /// </summary>
    public class SystemConfig
    {
        /// <summary>
        /// 加载配置参数
        /// </summary>
        /// <param name="configInfo"></param>
        public static void Load(out SystemConfig configInfo)
        {
            // The instance is created before any section is loaded so that each successful section
            // can be attached to it as soon as it is read.
            configInfo = new SystemConfig();

            // One message variable is shared by all three section loads; each nested Load resets
            // it to null first, so after a failed call it holds only that section's message.
            string errMsg = null;

            //加载 BizConfig
            BizConfig bizConfig = null;
            // Business settings are loaded first and are the only section that touches the
            // database; a false return here throws at once, so AppConfig and LocalConfig are not
            // loaded at all.
            if (BizConfig.Load(out bizConfig, out errMsg))
            {
                configInfo.BizConfigInfo = bizConfig;
            }
            else
            {
                // The section's own text is appended, so a missing Params row shows up here as the
                // index error raised by the lookup, and a failed table query shows up with the
                // GetConfigItemDataList prefix.
                throw new Exception("加载SystemConfig.BizConfig失败：" + errMsg);
            }

            //加载 AppConfig
            AppConfig appConfig = null;
            // Reached only after the business section succeeded; the same pattern of
            // false-then-throw applies.
            if (AppConfig.Load(out appConfig, out errMsg))
            {
                configInfo.AppConfigInfo = appConfig;
            }
            else
            {
                throw new Exception("加载SystemConfig.AppConfig失败：" + errMsg);
            }

            //加载 LocalConfig
            LocalConfig localConfig = null;
            // Local settings are loaded last; once this succeeds, all three properties of the new
            // instance are set.
            if (LocalConfig.Load(out localConfig, out errMsg))
            {
                configInfo.LocalConfigInfo = localConfig;
            }
            else
            {
                throw new Exception("加载SystemConfig.LocalConfig失败：" + errMsg);
            }

        }

        /// <summary>
        /// 业务配置参数
        /// </summary>
        public BizConfig BizConfigInfo { get; set; }

        /// <summary>
        /// 应用配置参数
        /// </summary>
        public AppConfig AppConfigInfo { get; set; }

        /// <summary>
        /// 本地配置参数
        /// </summary>
        public LocalConfig LocalConfigInfo { get; set; }


        /// <summary>
        /// 业务配置参数
        /// </summary>
        public class BizConfig
        {
            /// <summary>
            /// Every backing field in BizConfig is written only by Load inside this class, so the
            /// public read-only properties are a snapshot of the Params table taken when Load ran;
            /// an instance built with the public constructor instead keeps these initial values.
            /// </summary>
            private string _Portal_Name = string.Empty;
            public string Portal_Name { get { return _Portal_Name; } }

            private string _Portal_SEO_Title = string.Empty;
            public string Portal_SEO_Title { get { return _Portal_SEO_Title; } }

            private string _Portal_SEO_Keywords = string.Empty;
            public string Portal_SEO_Keywords { get { return _Portal_SEO_Keywords; } }

            private string _Portal_SEO_Description = string.Empty;
            public string Portal_SEO_Description { get { return _Portal_SEO_Description; } }

            private string _Portal_Logo = string.Empty;
            public string Portal_Logo { get { return _Portal_Logo; } }

            private string _Portal_Phone = string.Empty;
            public string Portal_Phone { get { return _Portal_Phone; } }

            /// <summary>
            /// Unlike the string.Empty fields above, this field and several that follow start as
            /// null, so on an instance that never went through Load their properties return null
            /// rather than an empty string.
            /// </summary>
            private string _Current_Template;
            public string Current_Template { get { return _Current_Template; } }

            private string _Portal_ICP_No;
            public string Portal_ICP_No { get { return _Portal_ICP_No; } }

            /// <summary>
            /// 公共网站统计脚本（百度统计或GOOGLE统计或者第三方统计代码）
            /// </summary>
            private string _Portal_StatScripts;
            /// <summary>
            /// Returned exactly as stored in the Params row; Load does not change the text in any
            /// way.
            /// </summary>
            public string Portal_StatScripts { get { return _Portal_StatScripts; } }

            private string _Portal_Copyright;
            public string Portal_Copyright { get { return _Portal_Copyright; } }


            private string _Portal_Custom_Info;
            public string Portal_Custom_Info { get { return _Portal_Custom_Info; } }

            private string _Product_DataFrom;
            public string Product_DataFrom { get { return _Product_DataFrom; } }

            private string _MicroSite_QRCode_Image;
            public string MicroSite_QRCode_Image { get { return _MicroSite_QRCode_Image; } }

            /// <summary>
            /// 是否启用会员
            /// </summary>
            private bool _Member_Enabled = false;
            /// <summary>
            /// Load sets this to true only when the stored text is exactly "1"; every other value
            /// ends up false.
            /// </summary>
            public bool Member_Enabled { get { return _Member_Enabled; } }

            /// <summary>
            /// The three product sizes are kept as the stored text and are not parsed here, so
            /// their format is whatever the Params rows hold, and a consumer that needs numbers
            /// must parse them itself.
            /// </summary>
            private string _Product_Image_S_Size = string.Empty;
            /// <summary>
            /// 产品图片缩略图小图尺寸
            /// </summary>
            public string Product_Image_S_Size { get { return _Product_Image_S_Size; } }

            private string _Product_Image_M_Size = string.Empty;
            /// <summary>
            /// 产品图片缩略图中图尺寸
            /// </summary>
            public string Product_Image_M_Size { get { return _Product_Image_M_Size; } }

            private string _Product_Image_L_Size = string.Empty;
            /// <summary>
            /// 产品图片缩略图大图尺寸
            /// </summary>
            public string Product_Image_L_Size { get { return _Product_Image_L_Size; } }


            /// <summary>
            /// Filled by the same exact comparison with "1" as Member_Enabled, so a stored "true"
            /// or "1 " gives false.
            /// </summary>
            private bool _Product_Image_Watermark_Enabled = false;
            /// <summary>
            /// 产品图片加水印 是否启用（1 启用 0 不启用）
            /// </summary>
            public bool Product_Image_Watermark_Enabled { get { return _Product_Image_Watermark_Enabled; } }

            /// <summary>
            /// The type is kept as text, so comparisons against the codes described below are left
            /// to consumers, and a code not in that list is stored exactly like a listed one.
            /// </summary>
            private string _Product_Image_Watermark_Type = string.Empty;
            /// <summary>
            /// 产品图片加水印类型 0 文字（如果在THumbnailer配置文件里设置了字体[type.font]即可软合成） 1 图片（ 图片必须jgp格式 1、设置了水印摆放位置[type.silhouette.Mode=LeftUP 左上角 RightUP 右上角 LeftDown 左下角 RightDown 右下角 1.1、依据原图放置在左上角，则无需设置其偏移，可赋值0 2.2、依原图放置在右上角，则设置水平偏移 type.silhouette.moveX=水印图宽度与源图尺寸的差值 如：100 2.3、依原图放置在左下角，则设置垂直偏移 type.silhouette.moveY= 源图高度与水印图高度的差值，如：100 2.4、依原图放置在右下角，则设置垂直偏移及水平偏移 type.silhouette.moveX=水印图宽度与源图尺寸的差值 ，如：100 type.silhouette.moveY= 源图高度与水印图高度的差值，如：100 ） 注意：你的水印图片（图片格式.jpg[PNG格式不支持][不能过高或者过宽]）需要事先放置在某个指定的位置（需配置另外的THumbnailer.config配置文件，参见THumbnailerPlus使用手册） 2 其它未知模式
            /// </summary>
            public string Product_Image_Watermark_Type { get { return _Product_Image_Watermark_Type; } }

            /// <summary>
            /// Load reads this text and the image path below whatever the watermark type is, so
            /// both are filled even when the type makes one of them irrelevant.
            /// </summary>
            private string _Product_Image_Watermark_Text = string.Empty;
            /// <summary>
            /// 产品图片加水印 文本内容（Product_Image_Watermark_Type=0才有效）
            /// </summary>
            public string Product_Image_Watermark_Text { get { return _Product_Image_Watermark_Text; } }

            private string _Product_Image_Watermark_SrcImage = string.Empty;
            /// <summary>
            /// 产品图片加水印 水印图片致命地址（Product_Image_Watermark_Type=1才有效）
            /// </summary>
            public string Product_Image_Watermark_SrcImage { get { return _Product_Image_Watermark_SrcImage; } }

            /// <summary>
            /// Size, colour and font are passed through as stored text; this class neither checks
            /// nor converts them.
            /// </summary>
            private string _Product_Image_Watermark_TextSize = string.Empty;
            /// <summary>
            /// 产品图片加水印 水印文字大小设置值，具体规则参见发行版下的THumbnailer.config文件中对于类型值[type.font]定义
            /// </summary>
            public string Product_Image_Watermark_TextSize { get { return _Product_Image_Watermark_TextSize; } }

            private string _Product_Image_Watermark_TextColor = string.Empty;
            /// <summary>
            /// 产品图片加水印 水印文字颜色
            /// </summary>
            public string Product_Image_Watermark_TextColor { get { return _Product_Image_Watermark_TextColor; } }

            private string _Product_Image_Watermark_FontFamily = string.Empty;
            /// <summary>
            /// 产品图片加水印 水印字体
            /// </summary>
            public string Product_Image_Watermark_FontFamily { get { return _Product_Image_Watermark_FontFamily; } }

            private string _Product_Image_Watermark_Position = string.Empty;
            /// <summary>
            /// 产品图片加水印 水印摆放位置,LeftUP左上角 RightUP右上角 LeftDown左下角 RightDown右下角
            /// </summary>
            public string Product_Image_Watermark_Position { get { return _Product_Image_Watermark_Position; } }

            /// <summary>
            /// Kept as text, so a value such as "80%" keeps its percent sign; no numeric conversion
            /// takes place here.
            /// </summary>
            private string _Product_Image_Watermark_Opacity = string.Empty;
            /// <summary>
            /// 产品图片加水印 水印的透明度，如：80%，
            /// </summary>
            public string Product_Image_Watermark_Opacity { get { return _Product_Image_Watermark_Opacity; } }


            /// <summary>
            /// The article image settings mirror the product image settings field for field but are
            /// read from their own ARTICLE_ keys, so the two image kinds can be set up
            /// independently.
            /// </summary>
            private string _Article_Image_S_Size = string.Empty;
            /// <summary>
            /// 新闻图片缩略图小图尺寸
            /// </summary>
            public string Article_Image_S_Size { get { return _Article_Image_S_Size; } }

            private string _Article_Image_M_Size = string.Empty;
            /// <summary>
            /// 新闻图片缩略图中图尺寸
            /// </summary>
            public string Article_Image_M_Size { get { return _Article_Image_M_Size; } }

            private string _Article_Image_L_Size = string.Empty;
            /// <summary>
            /// 新闻图片缩略图大图尺寸
            /// </summary>
            public string Article_Image_L_Size { get { return _Article_Image_L_Size; } }


            /// <summary>
            /// Filled by the same exact "1" comparison used for the product watermark flag.
            /// </summary>
            private bool _Article_Image_Watermark_Enabled = false;
            /// <summary>
            /// 新闻图片加水印 是否启用（1 启用 0 不启用）
            /// </summary>
            public bool Article_Image_Watermark_Enabled { get { return _Article_Image_Watermark_Enabled; } }

            private string _Article_Image_Watermark_Type = string.Empty;
            /// <summary>
            /// 新闻图片加水印类型 0 文字（如果在THumbnailer配置文件里设置了字体[type.font]即可软合成） 1 图片（ 图片必须jgp格式 1、设置了水印摆放位置[type.silhouette.Mode=LeftUP 左上角 RightUP 右上角 LeftDown 左下角 RightDown 右下角 1.1、依据原图放置在左上角，则无需设置其偏移，可赋值0 2.2、依原图放置在右上角，则设置水平偏移 type.silhouette.moveX=水印图宽度与源图尺寸的差值 如：100 2.3、依原图放置在左下角，则设置垂直偏移 type.silhouette.moveY= 源图高度与水印图高度的差值，如：100 2.4、依原图放置在右下角，则设置垂直偏移及水平偏移 type.silhouette.moveX=水印图宽度与源图尺寸的差值 ，如：100 type.silhouette.moveY= 源图高度与水印图高度的差值，如：100 ） 注意：你的水印图片（图片格式.jpg[PNG格式不支持][不能过高或者过宽]）需要事先放置在某个指定的位置（需配置另外的THumbnailer.config配置文件，参见THumbnailerPlus使用手册） 2 其它未知模式
            /// </summary>
            public string Article_Image_Watermark_Type { get { return _Article_Image_Watermark_Type; } }

            private string _Article_Image_Watermark_Text = string.Empty;
            /// <summary>
            /// 新闻图片加水印 文本内容（Product_Image_Watermark_Type=0才有效）
            /// </summary>
            public string Article_Image_Watermark_Text { get { return _Article_Image_Watermark_Text; } }

            private string _Article_Image_Watermark_SrcImage = string.Empty;
            /// <summary>
            /// 新闻图片加水印 水印图片致命地址（Product_Image_Watermark_Type=1才有效）
            /// </summary>
            public string Article_Image_Watermark_SrcImage { get { return _Article_Image_Watermark_SrcImage; } }

            private string _Article_Image_Watermark_TextSize = string.Empty;
            /// <summary>
            /// 新闻图片加水印 水印文字大小设置值，具体规则参见发行版下的THumbnailer.config文件中对于类型值[type.font]定义
            /// </summary>
            public string Article_Image_Watermark_TextSize { get { return _Article_Image_Watermark_TextSize; } }

            private string _Article_Image_Watermark_TextColor = string.Empty;
            /// <summary>
            /// 新闻图片加水印 水印文字颜色
            /// </summary>
            public string Article_Image_Watermark_TextColor { get { return _Article_Image_Watermark_TextColor; } }

            private string _Article_Image_Watermark_FontFamily = string.Empty;
            /// <summary>
            /// 新闻图片加水印 水印字体
            /// </summary>
            public string Article_Image_Watermark_FontFamily { get { return _Article_Image_Watermark_FontFamily; } }

            private string _Article_Image_Watermark_Position = string.Empty;
            /// <summary>
            /// 新闻图片加水印 水印摆放位置,LeftUP左上角 RightUP右上角 LeftDown左下角 RightDown右下角
            /// </summary>
            public string Article_Image_Watermark_Position { get { return _Article_Image_Watermark_Position; } }

            private string _Article_Image_Watermark_Opacity = string.Empty;
            /// <summary>
            /// 新闻图片加水印 水印的透明度，如：80%，
            /// </summary>
            public string Article_Image_Watermark_Opacity { get { return _Article_Image_Watermark_Opacity; } }

            /// <summary>
            /// Filled by Load like the others, and it starts as null, so it is null only on an
            /// instance that never went through Load.
            /// </summary>
            private string _System_Logo_File;
            public string System_Logo_File { get { return _System_Logo_File; } }

            /// <summary>
            /// 配置参数的键（应与数据库中的键一致）
            /// </summary>
            public class ConfigKey
            {
                /// <summary>
                /// 门户名称(SEO优化使用，请使用与logo图片alt一样的名称)
                /// </summary>
                public const string PORTAL_NAME = "PORTAL_NAME";

                /// <summary>
                /// 门户标题(SEO优化使用)
                /// </summary>
                public const string PORTAL_SEO_TITLE = "PORTAL_SEO_TITLE";

                /// <summary>
                /// 门户关键字
                /// </summary>
                public const string PORTAL_SEO_KEYWORDS = "PORTAL_SEO_KEYWORDS";

                /// <summary>
                /// 门户实述(门户描述)
                /// </summary>
                public const string PORTAL_SEO_DESCRIPTION = "PORTAL_SEO_DESCRIPTION";

                /// <summary>
                /// 门户IOGO
                /// </summary>
                public const string PORTAL_LOGO = "PORTAL_LOGO";

                /// <summary>
                /// 门户电话
                /// </summary>
                public const string PORTAL_PHONE = "PORTAL_PHONE";

                /// <summary>
                /// 门户当前模板
                /// </summary>
                public const string CURRENT_TEMPLATE = "CURRENT_TEMPLATE";

                /// <summary>
                /// 门户ICP备案
                /// </summary>
                public const string PORTAL_ICP_NO = "PORTAL_ICP_NO";

                /// <summary>
                /// 公共网站统计脚本（百度统计或GOOGLE统计或者第三方统计代码）
                /// </summary>
                public const string PORTAL_STATSCRIPTS = "PORTAL_STATSCRIPTS";


                /// <summary>
                /// 门户版权信息
                /// </summary>
                public const string PORTAL_COPYRIGHT = "PORTAL_COPYRIGHT";

                /// <summary>
                /// 门户自定义信息
                /// </summary>
                public const string PORTAL_CUSTOM_INFO = "PORTAL_CUSTOM_INFO";

               /// <summary>
                /// 产品数据来源（SITE CLOUD）
               /// </summary>
                public const string PRODUCT_DATAFROM = "PRODUCT_DATAFROM";

                /// <summary>
                /// 微站二维码
                /// </summary>
                public const string MICROSITE_QRCODE_IMAGE = "MICROSITE_QRCODE_IMAGE";

                /// <summary>
                /// 是否启用会员
                /// </summary>
                public const string MEMBER_ENABLED = "MEMBER_ENABLED";

                /// <summary>
                /// 产品图片缩略图小图尺寸
                /// </summary>
                public const string PRODUCT_IMAGE_S_SIZE = "PRODUCT_IMAGE_S_SIZE";

                /// <summary>
                /// 产品图片缩略图中图尺寸
                /// </summary>
                public const string PRODUCT_IMAGE_M_SIZE = "PRODUCT_IMAGE_M_SIZE";

                /// <summary>
                /// 产品图片缩略图大图尺寸
                /// </summary>
                public const string PRODUCT_IMAGE_L_SIZE = "PRODUCT_IMAGE_L_SIZE";


                /// <summary>
                /// 产品图片加水印 是否启用（1 启用 0 不启用）
                /// </summary>
                public const string PRODUCT_IMAGE_WATERMARK_ENABLED = "PRODUCT_IMAGE_WATERMARK_ENABLED";

                /// <summary>
                /// 产品图片加水印类型 0 文字（如果在THumbnailer配置文件里设置了字体[type.font]即可软合成） 1 图片（ 图片必须jgp格式 1、设置了水印摆放位置[type.silhouette.Mode=LeftUP 左上角 RightUP 右上角 LeftDown 左下角 RightDown 右下角 1.1、依据原图放置在左上角，则无需设置其偏移，可赋值0 2.2、依原图放置在右上角，则设置水平偏移 type.silhouette.moveX=水印图宽度与源图尺寸的差值 如：100 2.3、依原图放置在左下角，则设置垂直偏移 type.silhouette.moveY= 源图高度与水印图高度的差值，如：100 2.4、依原图放置在右下角，则设置垂直偏移及水平偏移 type.silhouette.moveX=水印图宽度与源图尺寸的差值 ，如：100 type.silhouette.moveY= 源图高度与水印图高度的差值，如：100 ） 注意：你的水印图片（图片格式.jpg[PNG格式不支持][不能过高或者过宽]）需要事先放置在某个指定的位置（需配置另外的THumbnailer.config配置文件，参见THumbnailerPlus使用手册） 2 其它未知模式
                /// </summary>
                public const string PRODUCT_IMAGE_WATERMARK_TYPE = "PRODUCT_IMAGE_WATERMARK_TYPE";

                /// <summary>
                /// 产品图片加水印 文本内容（Product_Image_Watermark_Type=0才有效）
                /// </summary>
                public const string PRODUCT_IMAGE_WATERMARK_TEXT = "PRODUCT_IMAGE_WATERMARK_TEXT";

                /// <summary>
                /// 产品图片加水印 水印图片致命地址（Product_Image_Watermark_Type=1才有效）
                /// </summary>
                public const string PRODUCT_IMAGE_WATERMARK_SRCIMAGE = "PRODUCT_IMAGE_WATERMARK_SRCIMAGE";

                /// <summary>
                /// 产品图片加水印 水印文字大小设置值，具体规则参见发行版下的THumbnailer.config文件中对于类型值[type.font]定义
                /// </summary>
                public const string PRODUCT_IMAGE_WATERMARK_TEXTSIZE = "PRODUCT_IMAGE_WATERMARK_TEXTSIZE";

                /// <summary>
                /// 产品图片加水印 水印文字颜色
                /// </summary>
                public const string PRODUCT_IMAGE_WATERMARK_TEXTCOLOR = "PRODUCT_IMAGE_WATERMARK_TEXTCOLOR";

                /// <summary>
                /// 产品图片加水印 水印字体
                /// </summary>
                public const string PRODUCT_IMAGE_WATERMARK_FONTFAMILY = "PRODUCT_IMAGE_WATERMARK_FONTFAMILY";

                /// <summary>
                /// 产品图片加水印 水印摆放位置,LeftUP左上角 RightUP右上角 LeftDown左下角 RightDown右下角
                /// </summary>
                public const string PRODUCT_IMAGE_WATERMARK_POSITION = "PRODUCT_IMAGE_WATERMARK_POSITION";

                /// <summary>
                /// 产品图片加水印 水印的透明度，如：80%，
                /// </summary>
                public const string PRODUCT_IMAGE_WATERMARK_OPACITY = "PRODUCT_IMAGE_WATERMARK_OPACITY";


                /// <summary>
                /// 新闻图片缩略图小图尺寸
                /// </summary>
                public const string ARTICLE_IMAGE_S_SIZE = "ARTICLE_IMAGE_S_SIZE";

                /// <summary>
                /// 新闻图片缩略图中图尺寸
                /// </summary>
                public const string ARTICLE_IMAGE_M_SIZE = "ARTICLE_IMAGE_M_SIZE";

                /// <summary>
                /// 新闻图片缩略图大图尺寸
                /// </summary>
                public const string ARTICLE_IMAGE_L_SIZE = "ARTICLE_IMAGE_L_SIZE";


                /// <summary>
                /// 新闻图片加水印 是否启用（1 启用 0 不启用）
                /// </summary>
                public const string ARTICLE_IMAGE_WATERMARK_ENABLED = "ARTICLE_IMAGE_WATERMARK_ENABLED";

                /// <summary>
                /// 新闻图片加水印类型 0 文字（如果在THumbnailer配置文件里设置了字体[type.font]即可软合成） 1 图片（ 图片必须jgp格式 1、设置了水印摆放位置[type.silhouette.Mode=LeftUP 左上角 RightUP 右上角 LeftDown 左下角 RightDown 右下角 1.1、依据原图放置在左上角，则无需设置其偏移，可赋值0 2.2、依原图放置在右上角，则设置水平偏移 type.silhouette.moveX=水印图宽度与源图尺寸的差值 如：100 2.3、依原图放置在左下角，则设置垂直偏移 type.silhouette.moveY= 源图高度与水印图高度的差值，如：100 2.4、依原图放置在右下角，则设置垂直偏移及水平偏移 type.silhouette.moveX=水印图宽度与源图尺寸的差值 ，如：100 type.silhouette.moveY= 源图高度与水印图高度的差值，如：100 ） 注意：你的水印图片（图片格式.jpg[PNG格式不支持][不能过高或者过宽]）需要事先放置在某个指定的位置（需配置另外的THumbnailer.config配置文件，参见THumbnailerPlus使用手册） 2 其它未知模式
                /// </summary>
                public const string ARTICLE_IMAGE_WATERMARK_TYPE = "ARTICLE_IMAGE_WATERMARK_TYPE";

                /// <summary>
                /// 新闻图片加水印 文本内容（Product_Image_Watermark_Type=0才有效）
                /// </summary>
                public const string ARTICLE_IMAGE_WATERMARK_TEXT = "ARTICLE_IMAGE_WATERMARK_TEXT";

                /// <summary>
                /// 新闻图片加水印 水印图片致命地址（Product_Image_Watermark_Type=1才有效）
                /// </summary>
                public const string ARTICLE_IMAGE_WATERMARK_SRCIMAGE = "ARTICLE_IMAGE_WATERMARK_SRCIMAGE";

                /// <summary>
                /// 新闻图片加水印 水印文字大小设置值，具体规则参见发行版下的THumbnailer.config文件中对于类型值[type.font]定义
                /// </summary>
                public const string ARTICLE_IMAGE_WATERMARK_TEXTSIZE = "ARTICLE_IMAGE_WATERMARK_TEXTSIZE";

                /// <summary>
                /// 新闻图片加水印 水印文字颜色
                /// </summary>
                public const string ARTICLE_IMAGE_WATERMARK_TEXTCOLOR = "ARTICLE_IMAGE_WATERMARK_TEXTCOLOR";

                /// <summary>
                /// 新闻图片加水印 水印字体
                /// </summary>
                public const string ARTICLE_IMAGE_WATERMARK_FONTFAMILY = "ARTICLE_IMAGE_WATERMARK_FONTFAMILY";

                /// <summary>
                /// 新闻图片加水印 水印摆放位置,LeftUP左上角 RightUP右上角 LeftDown左下角 RightDown右下角
                /// </summary>
                public const string ARTICLE_IMAGE_WATERMARK_POSITION = "ARTICLE_IMAGE_WATERMARK_POSITION";

                /// <summary>
                /// 新闻图片加水印 水印的透明度，如：80%，
                /// </summary>
                public const string ARTICLE_IMAGE_WATERMARK_OPACITY = "ARTICLE_IMAGE_WATERMARK_OPACITY";


                /// <summary>
                /// 系统LOGO
                /// </summary>
                public const string SYSTEM_LOGO_FILE = "SYSTEM_LOGO_FILE";
            }

            /// <summary>
            /// 加载配置参数
            /// </summary>
            /// <param name="config"></param>
            public static bool Load(out BizConfig config, out string errorMsg)
            {
                // Both outputs are cleared first; config is then replaced by a new instance inside
                // the try, so if a later step throws, config still refers to that partly filled
                // instance and callers must rely on the return value rather than on a null check.
                config = null;
                errorMsg = null;

                // Every failure inside, whether the table query, a missing key or a failed
                // conversion, is caught below and reported through errorMsg instead of
                // propagating.
                try
                {
                    //加载业务配置参数
                    config = new BizConfig();


                    // The whole Params table is read once and each key below is looked up in
                    // memory, so one load costs a single database round trip however many keys are
                    // read.
                    System.Data.DataTable dtbConfigData = GetConfigItemDataList();

                    // Each lookup needs a matching row: if PORTAL_NAME had no row, Select would
                    // return an empty array, indexing it would throw, and Load would return false
                    // with that exception's message; the fields after the failing key stay at
                    // their initial values.
                    config._Portal_Name = GetConfigValue(dtbConfigData, ConfigKey.PORTAL_NAME).ToString();

                    config._Portal_SEO_Title = GetConfigValue(dtbConfigData, ConfigKey.PORTAL_SEO_TITLE).ToString();

                    config._Portal_SEO_Keywords = GetConfigValue(dtbConfigData, ConfigKey.PORTAL_SEO_KEYWORDS).ToString();

                    config._Portal_SEO_Description = GetConfigValue(dtbConfigData, ConfigKey.PORTAL_SEO_DESCRIPTION).ToString();

                    config._Portal_Logo = GetConfigValue(dtbConfigData, ConfigKey.PORTAL_LOGO).ToString();

                    config._Portal_Phone = GetConfigValue(dtbConfigData, ConfigKey.PORTAL_PHONE).ToString();

                    config._Current_Template = GetConfigValue(dtbConfigData, ConfigKey.CURRENT_TEMPLATE).ToString();

                    config._Portal_ICP_No = GetConfigValue(dtbConfigData, ConfigKey.PORTAL_ICP_NO).ToString();

                    config._Portal_StatScripts = GetConfigValue(dtbConfigData, ConfigKey.PORTAL_STATSCRIPTS).ToString();

                    config._Portal_Copyright = GetConfigValue(dtbConfigData, ConfigKey.PORTAL_COPYRIGHT).ToString();

                    config._Portal_Custom_Info = GetConfigValue(dtbConfigData, ConfigKey.PORTAL_CUSTOM_INFO).ToString();

                    config._Product_DataFrom = GetConfigValue(dtbConfigData, ConfigKey.PRODUCT_DATAFROM).ToString();

                    config._MicroSite_QRCode_Image = GetConfigValue(dtbConfigData, ConfigKey.MICROSITE_QRCODE_IMAGE).ToString();

                    // Example: a stored "1" gives true, while "0", "", "yes" or "1 " all give
                    // false, because the comparison is an exact ordinal match on the whole string.
                    config._Member_Enabled = GetConfigValue(dtbConfigData, ConfigKey.MEMBER_ENABLED).ToString() == "1" ? true : false;

                    config._Product_Image_S_Size = GetConfigValue(dtbConfigData, ConfigKey.PRODUCT_IMAGE_S_SIZE).ToString();

                    config._Product_Image_M_Size = GetConfigValue(dtbConfigData, ConfigKey.PRODUCT_IMAGE_M_SIZE).ToString();

                    config._Product_Image_L_Size = GetConfigValue(dtbConfigData, ConfigKey.PRODUCT_IMAGE_L_SIZE).ToString();

                    // Same rule as Member_Enabled: only an exact "1" switches product watermarking
                    // on.
                    config._Product_Image_Watermark_Enabled = GetConfigValue(dtbConfigData, ConfigKey.PRODUCT_IMAGE_WATERMARK_ENABLED).ToString() == "1" ? true : false;

                    config._Product_Image_Watermark_Type = GetConfigValue(dtbConfigData, ConfigKey.PRODUCT_IMAGE_WATERMARK_TYPE).ToString();

                    config._Product_Image_Watermark_Text = GetConfigValue(dtbConfigData, ConfigKey.PRODUCT_IMAGE_WATERMARK_TEXT).ToString();

                    config._Product_Image_Watermark_SrcImage = GetConfigValue(dtbConfigData, ConfigKey.PRODUCT_IMAGE_WATERMARK_SRCIMAGE).ToString();

                    config._Product_Image_Watermark_TextSize = GetConfigValue(dtbConfigData, ConfigKey.PRODUCT_IMAGE_WATERMARK_TEXTSIZE).ToString();

                    config._Product_Image_Watermark_TextColor = GetConfigValue(dtbConfigData, ConfigKey.PRODUCT_IMAGE_WATERMARK_TEXTCOLOR).ToString();

                    config._Product_Image_Watermark_FontFamily = GetConfigValue(dtbConfigData, ConfigKey.PRODUCT_IMAGE_WATERMARK_FONTFAMILY).ToString();

                    config._Product_Image_Watermark_Position = GetConfigValue(dtbConfigData, ConfigKey.PRODUCT_IMAGE_WATERMARK_POSITION).ToString();

                    config._Product_Image_Watermark_Opacity = GetConfigValue(dtbConfigData, ConfigKey.PRODUCT_IMAGE_WATERMARK_OPACITY).ToString();

                    // The article block repeats the product block with ARTICLE_ keys; a missing
                    // article key fails the whole load just like a missing product key.
                    config._Article_Image_S_Size = GetConfigValue(dtbConfigData, ConfigKey.ARTICLE_IMAGE_S_SIZE).ToString();

                    config._Article_Image_M_Size = GetConfigValue(dtbConfigData, ConfigKey.ARTICLE_IMAGE_M_SIZE).ToString();

                    config._Article_Image_L_Size = GetConfigValue(dtbConfigData, ConfigKey.ARTICLE_IMAGE_L_SIZE).ToString();

                    // Only an exact "1" switches article watermarking on.
                    config._Article_Image_Watermark_Enabled = GetConfigValue(dtbConfigData, ConfigKey.ARTICLE_IMAGE_WATERMARK_ENABLED).ToString() == "1" ? true : false;

                    config._Article_Image_Watermark_Type = GetConfigValue(dtbConfigData, ConfigKey.ARTICLE_IMAGE_WATERMARK_TYPE).ToString();

                    config._Article_Image_Watermark_Text = GetConfigValue(dtbConfigData, ConfigKey.ARTICLE_IMAGE_WATERMARK_TEXT).ToString();

                    config._Article_Image_Watermark_SrcImage = GetConfigValue(dtbConfigData, ConfigKey.ARTICLE_IMAGE_WATERMARK_SRCIMAGE).ToString();

                    config._Article_Image_Watermark_TextSize = GetConfigValue(dtbConfigData, ConfigKey.ARTICLE_IMAGE_WATERMARK_TEXTSIZE).ToString();

                    config._Article_Image_Watermark_TextColor = GetConfigValue(dtbConfigData, ConfigKey.ARTICLE_IMAGE_WATERMARK_TEXTCOLOR).ToString();

                    config._Article_Image_Watermark_FontFamily = GetConfigValue(dtbConfigData, ConfigKey.ARTICLE_IMAGE_WATERMARK_FONTFAMILY).ToString();

                    config._Article_Image_Watermark_Position = GetConfigValue(dtbConfigData, ConfigKey.ARTICLE_IMAGE_WATERMARK_POSITION).ToString();

                    config._Article_Image_Watermark_Opacity = GetConfigValue(dtbConfigData, ConfigKey.ARTICLE_IMAGE_WATERMARK_OPACITY).ToString();


                    // GetConfigValue already returns a string, so the value is stored as is.
                    config._System_Logo_File = GetConfigValue(dtbConfigData, ConfigKey.SYSTEM_LOGO_FILE);


                    // Reached only when every key above was found, so a true return means every
                    // field has been set from the table.
                    return true;
                }
                catch (Exception ex)
                {
                    // Only the message text is kept; the exception type and stack trace are
                    // dropped, so the exception SystemConfig.Load throws afterwards carries this
                    // text alone.
                    errorMsg = ex.Message;
                    return false;
                }
            }


            /// <summary>
            /// Looks up one key in the table that GetConfigItemDataList returned, without querying
            /// the database again.
            /// </summary>
            private static string GetConfigValue(System.Data.DataTable dtbConfigData, string key)
            {
                // Select filters rows with the expression ConfigKey='key' and the first match's
                // ConfigValue is returned as text. If rows share a key, the first row in Select's
                // result wins; if none match, indexing [0] throws IndexOutOfRangeException; a NULL
                // ConfigValue arrives as DBNull, whose ToString is an empty string.
                return dtbConfigData.Select("ConfigKey='" + key + "'")[0]["ConfigValue"].ToString();
            }

            #region 配置参数

            /// <summary>
            /// 更新配置项值到数据库
            /// </summary>
            /// <param name="configValue"></param>
            /// <returns></returns>
            public static bool UpdateConfigItemToDB(string configKey, string configValue)
            {
                // Writes one key's value with a parameterised UPDATE; a BizConfig that is already
                // loaded keeps its old value until Load runs again.
                try
                {
                    // Targets the same prefixed Params table that GetConfigItemDataList and
                    // GetConfigItemValueFromDB read, so all three helpers stay consistent when
                    // Tb_Prefix changes.
                    string strSql = "UPDATE " + Config.DBConfig.Tb_Prefix + "Params SET ConfigValue=@ConfigValue WHERE ConfigKey=@ConfigKey";

                    // Both the value and the key are sent as VarChar parameters rather than being
                    // pasted into the SQL text.
                    System.Data.SqlClient.SqlParameter[] param = new System.Data.SqlClient.SqlParameter[]{
                                                                                                            PRINENOR.Utils.SQLHelper.MakeInParam("@ConfigValue", System.Data.SqlDbType.VarChar,configValue),
                                                                                                            PRINENOR.Utils.SQLHelper.MakeInParam("@ConfigKey", System.Data.SqlDbType.VarChar,configKey)
                                                                                                          };

                    // ExecuteNonQuery returns the number of affected rows; a key with no existing
                    // row matches nothing, so this method never inserts a new key.
                    int iRow = PRINENOR.Utils.SQLHelper.ExecuteNonQuery(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, System.Data.CommandType.Text, strSql, param);

                    // True when at least one row matched; false means the key is absent. Under SQL
                    // Server, writing the value a row already holds still counts that row as
                    // affected.
                    return iRow > 0 ? true : false;
                }
                catch (Exception ex)
                {
                    // Any failure is rethrown as a plain Exception whose message is this prefix
                    // plus the original message; the original exception is not attached as the
                    // inner exception.
                    throw new Exception("Config.SystemConfig.UpdateConfigItem(...):" + ex.Message);
                }
                finally
                {
                }
            }

            /// <summary>
            /// 从数据库读取配置项值
            /// </summary>
            /// <param name="configKey"></param>
            /// <returns></returns>
            public static string GetConfigItemValueFromDB(string configKey)
            {
                // Starts empty so that a missing row leaves it empty and falls through to the
                // not-found check below.
                string sValue = "";

                try
                {
                    System.Data.SqlClient.SqlParameter[] param = new System.Data.SqlClient.SqlParameter[]{                                                                                                           
                                                                                                            PRINENOR.Utils.SQLHelper.MakeInParam("@ConfigKey", System.Data.SqlDbType.VarChar,configKey)
                                                                                                          };

                    // Reads the same prefixed Params table that the update writes, filtered by the
                    // parameterised key.
                    string strSql = "SELECT ConfigValue from " + Config.DBConfig.Tb_Prefix + "Params WHERE ConfigKey=@ConfigKey";

                    System.Data.SqlClient.SqlDataReader reader = PRINENOR.Utils.SQLHelper.ExecuteReader(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, System.Data.CommandType.Text, strSql, param);

                    // Only the first row is read; if several rows share the key, the one the
                    // reader returns first is used.
                    if (reader.Read())
                    {
                        // A NULL column arrives as DBNull and becomes an empty string here, which
                        // the check below then treats as not found.
                        sValue = reader["ConfigValue"].ToString();
                    }

                    // The reader is closed before the empty-value check, so the throw that follows
                    // does not leave it open.
                    reader.Close();


                    // A missing row, a NULL value and an empty string are all treated as not found
                    // and throw, so this method never returns an empty string.
                    if (string.IsNullOrEmpty(sValue)) throw new Exception("未能找到参数“" + configKey + "”的值！");

                    return sValue;
                }
                catch (Exception ex)
                {
                    // The not-found exception thrown above is also caught here, so callers see it
                    // wrapped behind this prefix along with any database error.
                    throw new Exception("Config.SystemConfig.GetConfigItemValue(...):" + ex.Message);
                }
                finally
                {
                }
            }

            /// <summary>
            /// Returns every row and column of the prefixed Params table; BizConfig.Load relies on
            /// it having ConfigKey and ConfigValue columns. An empty table is returned without
            /// error, and the failure then shows up at the first key lookup.
            /// </summary>
            public static System.Data.DataTable GetConfigItemDataList()
            {
                try
                {

                    string strSql = "SELECT * from " + Config.DBConfig.Tb_Prefix + "Params";

                    // The query's dataset holds a single result set, and its first table is handed
                    // back directly.
                    System.Data.DataTable dtbTemp = PRINENOR.Utils.SQLHelper.ExecuteDataset(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, System.Data.CommandType.Text, strSql).Tables[0];

                    return dtbTemp;
                }
                catch (Exception ex)
                {
                    // Wrapped like the other helpers; inside BizConfig.Load this message ends up
                    // in errorMsg and then in SystemConfig.Load's exception.
                    throw new Exception("Config.SystemConfig.GetConfigItemDataList(...):" + ex.Message);
                }
                finally
                {
                }
            }



            #endregion
        }

        /// <summary>
        /// 应用配置参数
        /// </summary>
        public class AppConfig
        {
            /// <summary>
            /// Load always sets this to the constant "1"; no outside source is read for it.
            /// </summary>
            public string Prop1 { get; set; }

            /// <summary>
            /// 加载配置参数
            /// </summary>
            /// <param name="config"></param>
            public static bool Load(out AppConfig config, out string errorMsg)
            {
                // Cleared first and then replaced inside the try, so after a true return config is
                // never null.
                config = null;
                errorMsg = null;

                try
                {
                    //加载综合配置参数
                    config = new AppConfig();
                    // A fixed value is assigned, so this Load returns true unless the allocation
                    // itself fails, and SystemConfig.Load then goes on to LocalConfig.
                    config.Prop1 = "1";
                    return true;
                }
                catch (Exception ex)
                {
                    // Same reporting pattern as BizConfig.Load: the message alone is returned and
                    // the caller turns it into an exception.
                    errorMsg = ex.Message;
                    return false;
                }
            }
        }

        /// <summary>
        /// 本地配置参数
        /// </summary>
        public class LocalConfig
        {
            /// <summary>
            /// Like AppConfig.Prop1, this is set to the constant "1" by Load and is not read from
            /// any store.
            /// </summary>
            public string Prop1 { get; set; }

            /// <summary>
            /// 加载配置参数
            /// </summary>
            /// <param name="config"></param>
            public static bool Load(out LocalConfig config, out string errorMsg)
            {
                config = null;
                errorMsg = null;

                try
                {
                    //加载综合配置参数
                    config = new LocalConfig();
                    // A fixed value is assigned, so once this returns true the outer Load has
                    // finished all three sections.
                    config.Prop1 = "1";
                    return true;
                }
                catch (Exception ex)
                {
                    errorMsg = ex.Message;
                    return false;
                }
            }
        }
    }
}
