/*
 * Maps each kind of shop upload or resource to a folder. One method of each pair returns a fixed
 * site-root-relative virtual path, and its Phy counterpart passes that path to
 * HttpContext.Current.Server.MapPath to get the physical disk folder. The Phy methods therefore
 * work only while an HTTP request is being handled; outside one, HttpContext.Current is null and
 * the call throws. Temporary upload folders sit under /resources/temp, kept ones under
 * /resources/shop, and watermark images under /shop/images.
 */
using System.Web;

using PRINENOR.Modules.Shop.Core.Models;


namespace PRINENOR.Modules.Shop.Core.Config
{
    /// <summary>
    /// 资源存放路径配置
    /// </summary>
    public class ResourceConfig
    {
        #region 友情链接资源配置
        /// <summary>
        /// 友情链接资源根目录
        /// </summary>
        /// <returns></returns>
        public static string GetFriendlinkRootFolder()
        {
            // The leading slash makes the path relative to the site root rather than to the
            // current page, so MapPath resolves it the same way from any request.
            return "/resources/shop/cm/friendlink";
        }
        /// <summary>
        /// 友情链接资源根物理目录
        /// </summary>
        /// <returns></returns>
        public static string GetFriendlinkPhyRootFolder()
        {
            // MapPath only converts the path; it neither checks that the folder exists nor creates
            // it, so callers writing files must handle a missing folder.
            return System.Web.HttpContext.Current.Server.MapPath(GetFriendlinkRootFolder());
        }
        #endregion

        #region 广告位资源和广告资源配置
        /// <summary>
        /// 广告位资源根目录
        /// </summary>
        /// <returns></returns>
        public static string GetAdZoneRootFolder()
        {
            // Ad zone resources and ad resources are kept in separate sibling folders under
            // /resources/shop/cm.
            return "/resources/shop/cm/adzone";
        }
        /// <summary>
        /// 广告位资源根物理目录
        /// </summary>
        /// <returns></returns>
        public static string GetAdZonePhyRootFolder()
        {
            return System.Web.HttpContext.Current.Server.MapPath(GetAdZoneRootFolder());
        }
        /// <summary>
        /// 广告资源根目录
        /// </summary>
        /// <returns></returns>
        public static string GetAdRootFolder()
        {
            return "/resources/shop/cm/ad";
        }
        /// <summary>
        /// 广告资源根物理目录
        /// </summary>
        /// <returns></returns>
        public static string GetAdPhyRootFolder()
        {
            return System.Web.HttpContext.Current.Server.MapPath(GetAdRootFolder());
        }
        /// <summary>
        /// 广告背景资源根目录
        /// </summary>
        /// <returns></returns>
        public static string GetAdBgImageRootFolder()
        {
            // Built from the ad root rather than written out, giving
            // /resources/shop/cm/ad/bgimages, so moving the ad root moves background images with
            // it.
            return GetAdRootFolder() + "/bgimages";
        }
        /// <summary>
        /// 广告背景资源根物理目录
        /// </summary>
        /// <returns></returns>
        public static string GetAdBgImagePhyRootFolder()
        {
            // Maps the derived bgimages path, so it also follows any change to GetAdRootFolder.
            return System.Web.HttpContext.Current.Server.MapPath(GetAdBgImageRootFolder());
        }
        #endregion

        #region Cm文章资源配置
        /// <summary>
        /// 文章图片资源根目录
        /// </summary>
        /// <returns></returns>
        public static string GetArticleImagesRootFolder()
        {
            // Article images and attachments are split into sibling folders under
            // /resources/shop/cm/article.
            return "/resources/shop/cm/article/images";
        }

        /// <summary>
        /// 文章图片资源根物理目录
        /// </summary>
        /// <returns></returns>
        public static string GetArticleImagesPhyRootFolder()
        {
            return System.Web.HttpContext.Current.Server.MapPath(GetArticleImagesRootFolder());
        }

        /// <summary>
        /// 文章附件资源根目录
        /// </summary>
        /// <returns></returns>
        public static string GetArticleAttachmentsRootFolder()
        {
            return "/resources/shop/cm/article/attachments";
        }

        /// <summary>
        /// 文章附件资源根物理目录
        /// </summary>
        /// <returns></returns>
        public static string GetArticleAttachmetsPhyRootFolder()
        {
            return System.Web.HttpContext.Current.Server.MapPath(GetArticleAttachmentsRootFolder());
        }

        /// <summary>
        /// 文章内容详情页面内容对应的资源文件根目录
        /// </summary>
        /// <returns></returns>
        public static string GetArticleContentResourceRootFolder()
        {
            // Editor content resources live in a separate contentResources tree, apart from the
            // article images and attachments above.
            return "/resources/shop/contentResources/cm/article";
        }
        /// <summary>
        /// 文章内容详情页面内容对应的资源文件根物理目录
        /// </summary>
        /// <returns></returns>
        public static string GetArticleContentResourcePhyRootFolder()
        {
            return System.Web.HttpContext.Current.Server.MapPath(GetArticleContentResourceRootFolder());
        }
        #endregion

        #region 商品、品牌、商品类别等资源配置
        /// <summary>
        /// 商品图片临时资源根目录
        /// </summary>
        /// <returns></returns>
        public static string GetProductTempRootFolder()
        {
            // Temporary product image folder, separate from the permanent one below at
            // /resources/shop/commodity/product.
            return "/resources/temp/shop/product";
        }
        /// <summary>
        /// 商品图片临时资源根物理目录
        /// </summary>
        /// <returns></returns>
        public static string GetProductTempPhyRootFolder()
        {
            // Resolves to a different physical folder than GetProductPhyRootFolder because the two
            // virtual paths differ; nothing here moves files between them.
            return System.Web.HttpContext.Current.Server.MapPath(GetProductTempRootFolder());
        }
        /// <summary>
        /// 商品图片存放根目录
        /// </summary>
        /// <returns></returns>
        public static string GetProductRootFolder()
        {
            return "/resources/shop/commodity/product";
        }
        /// <summary>
        /// 商品图片存放根物理目录
        /// </summary>
        /// <returns></returns>
        public static string GetProductPhyRootFolder()
        {
            return System.Web.HttpContext.Current.Server.MapPath(GetProductRootFolder());
        }
        /// <summary>
        /// 商品编辑器中资源根目录
        /// </summary>
        /// <returns></returns>
        public static string GetProductContentResourceRootFolder()
        {
            // Holds resources used inside product editor content, kept apart from the product
            // image folder.
            return "/resources/shop/contentResources/commodity/product";
        }
        /// <summary>
        /// 商品编辑器中资源根
        /// </summary>
        /// <returns></returns>
        public static string GetProductContentResourcePhyRootFolder()
        {
            // Physical folder for the product editor content resources above.
            return System.Web.HttpContext.Current.Server.MapPath(GetProductContentResourceRootFolder());
        }

        /// <summary>
        /// 商品品牌图片存放根目录
        /// </summary>
        /// <returns></returns>
        public static string GetBrandRootFolder()
        {
            return "/resources/shop/commodity/brand";
        }
        /// <summary>
        /// 商品品牌图片存放根物理目录
        /// </summary>
        /// <returns></returns>
        public static string GetBrandPhyRootFolder()
        {
            return System.Web.HttpContext.Current.Server.MapPath(GetBrandRootFolder());
        }
        /// <summary>
        /// 商品类别图片存放根目录Product Category
        /// </summary>
        /// <returns></returns>
        public static string GetProductCategoryRootFolder()
        {
            // Brand and category images sit beside product images under /resources/shop/commodity.
            return "/resources/shop/commodity/category";
        }
        /// <summary>
        /// 商品类别图片存放根物理目录Product Category
        /// </summary>
        /// <returns></returns>
        public static string GetProductCategoryPhyRootFolder()
        {
            return System.Web.HttpContext.Current.Server.MapPath(GetProductCategoryRootFolder());
        }
        #endregion

        #region 图片水印不属于商品图片模块，单独在images中管理
        /// <summary>
        /// 获取商品图片水印资源根目录
        /// </summary>
        /// <returns></returns>
        public static string GetProductWatermarkImageFolder()
        {
            // Not under /resources, and it returns the same folder as
            // GetArticleWatermarkImageFolder, so product and article watermark images share one
            // directory.
            return "/shop/images/sysconfig";
        }
        /// <summary>
        /// 获取商品图片水印资源根物理目录
        /// </summary>
        /// <returns></returns>
        public static string GetProductWatermarkImagePhyFolder()
        {
            return System.Web.HttpContext.Current.Server.MapPath(GetProductWatermarkImageFolder());
        }

        /// <summary>
        /// 获取文章图片水印资源根目录
        /// </summary>
        /// <returns></returns>
        public static string GetArticleWatermarkImageFolder()
        {
            // Same folder as the product watermark; changing one of the two strings splits them
            // into separate folders.
            return "/shop/images/sysconfig";
        }
        /// <summary>
        /// 获取文章图片水印资源根物理目录
        /// </summary>
        /// <returns></returns>
        public static string GetArticleWatermarkImagePhyFolder()
        {
            return System.Web.HttpContext.Current.Server.MapPath(GetArticleWatermarkImageFolder());
        }
        #endregion

        #region Sale模块订单等其他资源配置
        /// <summary>
        /// 订单退货送货凭证图片资源根目录
        /// </summary>
        /// <returns></returns>
        public static string GetOrderRefundImagesRootFolder()
        {
            // Kept order refund images; their temporary counterpart lives under
            // /resources/temp/shop/sale/orderrefund/images.
            return "/resources/shop/sale/orderrefund/images";
        }

        /// <summary>
        /// 订单退货送货凭证图片资源根物理目录
        /// </summary>
        /// <returns></returns>
        public static string GetOrderRefundImagesPhyRootFolder()
        {
            return System.Web.HttpContext.Current.Server.MapPath(GetOrderRefundImagesRootFolder());
        }

        /// <summary>
        /// 订单退货送货凭证图片临时资源根目录
        /// </summary>
        /// <returns></returns>
        public static string GetOrderRefundTempImagesRootFolder()
        {
            return "/resources/temp/shop/sale/orderrefund/images";
        }

        /// <summary>
        /// 订单退货送货凭证图片临时资源根物理目录
        /// </summary>
        /// <returns></returns>
        public static string GetOrderRefundTempImagesPhyRootFolder()
        {
            // Like every Phy method here, this needs a live HttpContext; it fails when called from
            // a background thread or service with no request.
            return System.Web.HttpContext.Current.Server.MapPath(GetOrderRefundTempImagesRootFolder());
        }
        #endregion

        #region 商城导入临时资源配置
        /// <summary>
        /// 商城导入临时资源根目录
        /// </summary>
        /// <returns></returns>
        public static string GetDataImportResourceRootFolder()
        {
            // Temporary folder for shop data import files, in the same /resources/temp tree as the
            // other temporary uploads.
            return "/resources/temp/shop/dataimport";
        }
        /// <summary>
        /// 商城导入临时资源根物理目录
        /// </summary>
        /// <returns></returns>
        public static string GetDataImportResourcePhyRootFolder()
        {
            // Resolved from the current request on each call, so nothing is cached between calls.
            return System.Web.HttpContext.Current.Server.MapPath(GetDataImportResourceRootFolder());
        }
        #endregion
    }
}
