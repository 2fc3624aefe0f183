/*
 * Writes a single stylesheet link tag. An explicit CssFileFullPath is used verbatim; otherwise
 * CssFile is resolved inside the current theme's Css folder. With neither set, nothing is written.
 */
using System.Web.UI;
using Dalrora.UPMS.Components.Config;

namespace Dalrora.UPMS.Components.Controls {
    [ToolboxData("<{0}:Stylesheet runat=\"server\" id=\"stylesheet1\" ></{0}:Stylesheet>")]
    public class Stylesheet : Control {
        /// <summary>
        /// 样式表文件
        /// </summary>
        public string CssFile
        {
            get
            {
                // Unset reads as an empty string, which Render treats as not given.
                object obj = ViewState["CssFile"];
                if (obj != null)
                {
                    return obj.ToString();
                }
                return "";
            }
            set
            {
                ViewState["CssFile"] = value;
            }
        }

        /// <summary>
        /// 样式表文件路径
        /// </summary>
        public string CssFileFullPath
        {
            get
            {
                object obj = ViewState["CssFileFullPath"];
                if (obj != null)
                {
                    return obj.ToString();
                }
                return "";
            }
            set
            {
                ViewState["CssFileFullPath"] = value;
            }
        }

        /// <summary>
        /// 改写呈现
        /// </summary>
        protected override void Render(HtmlTextWriter output)
        {
            if (CssFileFullPath.Length!=0)
            {
                output.Write("<link href=\"" + CssFileFullPath + "\" type=\"text/css\" rel=\"Stylesheet\" />\n");
            }
            else if(CssFile!=string.Empty)
            {
                
                // The theme comes from the request's ThemeName cookie. For example, cookie orange
                // and CssFile main.css give App_Themes/Orange/Css/main.css, or
                // ../App_Themes/Orange/Css/main.css from a folder without Theme.config.
                output.Write("<link href=\"" + ThemeConfig.CurrentTheme.StylesheetsFolder + "/" + CssFile + "\" type=\"text/css\" rel=\"Stylesheet\" />\n");
            }
        }
    }
}
