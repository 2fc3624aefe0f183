// Stand-in for the web file manager's start page (fs/Default.aspx under the maintenance console, where
// 009 fsmanage.aspx redirects): shows what API.Prepare handed over; no file management.
using System;

namespace FSManager.Components.Web
{
    /// <summary>
    /// 文件管理器首页（替身）
    /// </summary>
    public class Default : System.Web.UI.Page
    {
        /// <summary>
        /// 交接信息（未经交接时为null）
        /// </summary>
        public PrepareInfo Info;

        protected void Page_Load(object sender, EventArgs e)
        {
            Info = Session[API.SessionKey] as PrepareInfo;
            if (Info == null)
            {
                Response.Write("文件管理器尚未准备就绪！");
                Response.End();
            }
        }
    }
}
