namespace PRINENOR.FX.Core.Config
{
    /// <summary>
    /// 网站属性（缓存于“WebSiteConfig”，由页面基类按Cookie“ThemeName”设置当前主题）
    /// </summary>
    public class WebSiteProperties
    {
        /// <summary>
        /// 当前主题名称
        /// </summary>
        public string ThemeName { get; set; }

        /// <summary>
        /// 本次请求使用的副本（缓存对象为所有请求共用）
        /// </summary>
        public WebSiteProperties Clone()
        {
            return (WebSiteProperties)this.MemberwiseClone();
        }
    }
}
