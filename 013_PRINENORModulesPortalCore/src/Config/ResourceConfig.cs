/*
 * Supplies the virtual folders for portal uploads and resources, along with their physical
 * counterparts. Each resource has a pair of static methods. One returns a fixed virtual path, and
 * the other maps that path through HttpContext.Current.Server.MapPath, so the physical folder
 * follows wherever the site root lies on the server. The physical methods need an active HTTP
 * request, because HttpContext.Current is null outside one and the call would then throw. MapPath
 * only maps the string, so the returned folder may not exist yet.
 */
using System.Web;

namespace PRINENOR.Modules.Portal.Core.Config
{
    /// <summary>
    /// 资源设置
    /// </summary>
    public class ResourceConfig
    {
         /// <summary>
        ///获取友情链接图片虚拟目录
        /// </summary>
        /// <returns></returns>
        public static string GetFriendlinkRootFolder()
        {
            // The leading slash makes this path relative to the site root. With a site root of
            // D:\web, the physical method returns D:\web\resources\portal\cm\friendlink.
            return "/resources/portal/cm/friendlink";
        }

        /// <summary>
        /// 获取友情链接图片存放目录
        /// </summary>
        /// <returns></returns>
        public static string GetFriendlinkPhyRootFolder()
        {
            // Built from GetFriendlinkRootFolder, so changing the virtual path also moves the
            // physical one.
            return HttpContext.Current.Server.MapPath(GetFriendlinkRootFolder());
        }

        /// <summary>
        ///获取广告位图片虚拟目录
        /// </summary>
        /// <returns></returns>
        public static string GetAdZoneRootFolder()
        {
            return "/resources/portal/cm/adzone";
        }

        /// <summary>
        /// 获取广告位图片存放目录
        /// </summary>
        /// <returns></returns>
        public static string GetAdZonePhyRootFolder()
        {
            return HttpContext.Current.Server.MapPath(GetAdZoneRootFolder());
        }

        /// <summary>
        ///获取广告图片虚拟目录
        /// </summary>
        /// <returns></returns>
        public static string GetAdRootFolder()
        {
            return "/resources/portal/cm/ad";
        }

        /// <summary>
        /// 获取广告图片存放目录
        /// </summary>
        /// <returns></returns>
        public static string GetAdPhyRootFolder()
        {
            return HttpContext.Current.Server.MapPath(GetAdRootFolder());
        }

        /// <summary>
        ///获取浮动层广告图片虚拟目录
        /// </summary>
        /// <returns></returns>
        public static string GetAdBgImageRootFolder()
        {
            // This background-image folder sits inside the ad image folder, so its files also lie
            // under GetAdRootFolder's tree.
            return "/resources/portal/cm/ad/bgimages";
        }

        /// <summary>
        /// 获取浮动层广告图片存放目录
        /// </summary>
        /// <returns></returns>
        public static string GetAdBgImagePhyRootFolder()
        {
            return HttpContext.Current.Server.MapPath(GetAdBgImageRootFolder());
        }

        /// <summary>
        ///获取新闻文章内图片虚拟目录
        /// </summary>
        /// <returns></returns>
        public static string GetArticleImagesRootFolder()
        {
            // Article images and attachments are sibling subfolders under the same article folder.
            return "/resources/portal/cm/article/images";
        }

        /// <summary>
        /// 获取新闻文章内图片存放目录
        /// </summary>
        /// <returns></returns>
        public static string GetArticleImagesPhyRootFolder()
        {
            return HttpContext.Current.Server.MapPath(GetArticleImagesRootFolder());
        }

        /// <summary>
        ///获取新闻文章内嵌媒体文件虚拟目录
        /// </summary>
        /// <returns></returns>
        public static string GetArticleAttachmentsRootFolder()
        {
            return "/resources/portal/cm/article/attachments";
        }

        /// <summary>
        /// 获取新闻文章内嵌媒体文件存放目录
        /// </summary>
        /// <returns></returns>
        public static string GetArticleAttachmetsPhyRootFolder()
        {
            return HttpContext.Current.Server.MapPath(GetArticleAttachmentsRootFolder());
        }

        /// <summary>
        /// 新闻相关附件的虚拟目录
        /// </summary>
        /// <returns></returns>
        public static string GetArticleContentResourceRootFolder()
        {
            // Article content resources live under a separate contentResources tree, not beside
            // the article images and attachments.
            return "/resources/portal/contentResources/cm/article";
        }

        /// <summary>
        /// 新闻相关附件存放目录
        /// </summary>
        /// <returns></returns>
        public static string GetArticleContentResourcePhyRootFolder()
        {
            return HttpContext.Current.Server.MapPath(GetArticleContentResourceRootFolder());
        }

        /// <summary>
        ///获取商品临时图片虚拟目录
        /// </summary>
        /// <returns></returns>
        public static string GetProductTempRootFolder()
        {
            // Temporary product images live under the temp tree, apart from the permanent product
            // folder; the data-import uploads share that temp root.
            return "/resources/temp/portal/product";
        }

        /// <summary>
        /// 获取商品临时图片存放目录
        /// </summary>
        /// <returns></returns>
        public static string GetProductTempPhyRootFolder()
        {
            return HttpContext.Current.Server.MapPath(GetProductTempRootFolder());
        }

        /// <summary>
        ///获取商品图片虚拟目录
        /// </summary>
        /// <returns></returns>
        public static string GetProductRootFolder()
        {
            // Permanent product images, kept apart from the temp folder above.
            return "/resources/portal/commodity/product";
        }

        /// <summary>
        /// 获取商品图片存放目录
        /// </summary>
        /// <returns></returns>
        public static string GetProductPhyRootFolder()
        {
            return HttpContext.Current.Server.MapPath(GetProductRootFolder());
        }

        /// <summary>
        /// 获取商品相关资源文件虚拟目录
        /// </summary>
        /// <returns></returns>
        public static string GetProductContentResourceRootFolder()
        {
            // Product content resources follow the same contentResources layout as articles and
            // teachers.
            return "/resources/portal/contentResources/commodity/product";
        }

        /// <summary>
        /// 获取商品相关资源文件存放目录
        /// </summary>
        /// <returns></returns>
        public static string GetProductContentResourcePhyRootFolder()
        {
            return HttpContext.Current.Server.MapPath(GetProductContentResourceRootFolder());
        }

        /// <summary>
        ///获取商品品牌图片虚拟目录
        /// </summary>
        /// <returns></returns>
        public static string GetBrandRootFolder()
        {
            return "/resources/portal/commodity/brand";
        }

        /// <summary>
        /// 获取商品品牌图片存放目录
        /// </summary>
        /// <returns></returns>
        public static string GetBrandPhyRootFolder()
        {
            return HttpContext.Current.Server.MapPath(GetBrandRootFolder());
        }

        /// <summary>
        ///获取商品分类图片虚拟目录
        /// </summary>
        /// <returns></returns>
        public static string GetProductCategoryRootFolder()
        {
            return "/resources/portal/commodity/category";
        }

        /// <summary>
        /// 获取商品分类图片存放目录
        /// </summary>
        /// <returns></returns>
        public static string GetProductCategoryPhyRootFolder()
        {
            return HttpContext.Current.Server.MapPath(GetProductCategoryRootFolder());
        }

        /// <summary>
        ///获取讲师图片虚拟目录
        /// </summary>
        /// <returns></returns>
        public static string GetTeacherRootFolder()
        {
            return "/resources/portal/cm/teacher";
        }

        /// <summary>
        /// 获取讲师图片存放目录
        /// </summary>
        /// <returns></returns>
        public static string GetTeacherPhyRootFolder()
        {
            return HttpContext.Current.Server.MapPath(GetTeacherRootFolder());
        }

        /// <summary>
        /// 讲师详细介绍相关资源虚拟目录
        /// </summary>
        /// <returns></returns>
        public static string GetTeacherIntroResourceRootFolder()
        {
            // Teacher introduction resources also sit under contentResources, apart from the
            // teacher photo folder.
            return "/resources/portal/contentResources/cm/teacher";
        }

        /// <summary>
        /// 讲师详细介绍相关资源存放目录
        /// </summary>
        /// <returns></returns>
        public static string GetTeacherIntroResourcePhyRootFolder()
        {
            return HttpContext.Current.Server.MapPath(GetTeacherIntroResourceRootFolder());
        }

        /// <summary>
        ///获取商品水印图片虚拟目录
        /// </summary>
        /// <returns></returns>
        public static string GetProductWatermarkImageFolder()
        {
            // Product and article watermark images use this same folder, which lies outside the
            // resources tree, so a file placed here is visible to both.
            return "/portal/images/sysconfig";
        }

        /// <summary>
        /// 获取商品水印图片实体目录
        /// </summary>
        /// <returns></returns>
        public static string GetProductWatermarkImagePhyFolder()
        {
            return HttpContext.Current.Server.MapPath(GetProductWatermarkImageFolder());
        }

        /// <summary>
        ///获取文章水印图片虚拟目录
        /// </summary>
        /// <returns></returns>
        public static string GetArticleWatermarkImageFolder()
        {
            // Same value as GetProductWatermarkImageFolder; changing one does not change the
            // other.
            return "/portal/images/sysconfig";
        }

        /// <summary>
        /// 获取文章水印图片实体目录
        /// </summary>
        /// <returns></returns>
        public static string GetArticleWatermarkImagePhyFolder()
        {
            return HttpContext.Current.Server.MapPath(GetArticleWatermarkImageFolder());
        }

        /// <summary>
        /// 供数据导入而进行的文件上传的虚拟目录
        /// </summary>
        /// <returns></returns>
        public static string GetDataImportResourceRootFolder()
        {
            // Uploaded files for data import go under the same temp root as the temporary product
            // images.
            return "/resources/temp/portal/dataimport";
        }

        /// <summary>
        /// 供数据导入而进行的文件上传时的存放目录
        /// </summary>
        /// <returns></returns>
        public static string GetDataImportResourcePhyRootFolder()
        {
            return HttpContext.Current.Server.MapPath(GetDataImportResourceRootFolder());
        }
    }
}
