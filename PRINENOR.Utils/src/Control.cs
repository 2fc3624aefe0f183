/*
 * Renders one control into a string by pointing an HtmlTextWriter at a StringWriter. The parameter
 * type is written in full because this class's own name, Control, would otherwise hide
 * System.Web.UI.Control.
 */
using System.IO;
using System.Web.UI;

namespace PRINENOR.Utils
{
    /// <summary>
    /// 控件助手
    /// </summary>
    public class Control
    {
        /// <summary>
        /// 输出控件的HTML（用于无刷新回调时返回控件内容）
        /// </summary>
        /// <param name="ctrl">要输出的控件</param>
        public string RenderControl(System.Web.UI.Control ctrl)
        {
            using (StringWriter sw = new StringWriter())
            using (HtmlTextWriter htw = new HtmlTextWriter(sw))
            {
                ctrl.RenderControl(htw);
                htw.Flush();
                return sw.ToString();
            }
        }
    }
}
