namespace PRINENOR.FX.Core.Config
{
    /// <summary>
    /// 资源存放路径配置
    /// </summary>
    public class ResourceConfig
    {
        /// <summary>
        /// 礼品图片存放根目录（其下 m 目录存放中图）
        /// </summary>
        public static string GetGiftRootFolder()
        {
            return "/resources/gift";
        }
    }
}
