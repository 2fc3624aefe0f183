/*
 * Renders a breadcrumb box wrapped in a currLocation div. Content comes from the first non-empty
 * source, in this order: InnerHTML, written as-is; InnerText, prefixed with the label 当前位置
 * (current location); then the control's own children, which ParseChildren(false) builds from
 * markup nested inside the tag. When Height is set, the InnerText and child branches add an inline
 * height.
 */
using System;

using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Dalrora.UPMS.Components.Config;

namespace Dalrora.UPMS.Components.Controls {
	[
	DefaultProperty("InnerHTML"),
	ToolboxData("<{0}:CurrLocation runat=server />"),
	ParseChildren(false),
	PersistChildren(true),
	Designer("System.Web.UI.Design.WebControls.PreviewControlDesigner, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")
	]//注册控件
	public class CurrLocation : System.Web.UI.Control {
        protected override void Render(HtmlTextWriter output)
        {
            // InnerHTML wins even if InnerText or child controls are also present.
            if (InnerHTML != string.Empty)
            {
                output.WriteLine("<div class=\"currLocation\">");
                output.Write(this.InnerHTML);
                output.WriteLine("</div>");
            }
            else if (InnerText != string.Empty)
            {
                if (this.Height == string.Empty)
                {
                    output.WriteLine("<div class=\"currLocation\">");
                    output.WriteLine("<p>");
                    // Used when Height is empty: a plain paragraph inside the wrapper. With a
                    // height, the text goes into a padded bold div instead.
                    output.WriteLine("    当前位置：" + this.InnerText);
                    output.WriteLine("</p>");
                    output.WriteLine("</div>");
                }
                else
                {
                    output.WriteLine("<div class=\"currLocation\">");
                    output.WriteLine("<div style='padding:5px;padding-top:7px;height:" + Height + ";font-weight:bold;color:;'>");
                    output.WriteLine("    当前位置：" + this.InnerText);
                    output.WriteLine("</div>");
                    output.WriteLine("</div>");
                }

            }
            else
            {
                if (this.Height == string.Empty)
                {
                    output.WriteLine("<div class=\"currLocation\">");
                    // Renders the nested child controls inside the wrapper.
                    base.Render(output);
                    output.WriteLine("</div>");
                }
                else
                {
                    output.WriteLine("<div class=\"currLocation\" style='height:" + Height + ";'>");
                    base.Render(output);
                    output.WriteLine("</div>");
                }
            }
        }


        /// <summary>
        /// Returns empty only when no value is stored. Any stored value not ending in px (checked
        /// case-insensitively) gets px appended: 30 becomes 30px, 30PX stays as is, and a stored
        /// empty string becomes px.
        /// </summary>
        public string Height
        {
            get
            {
                object height = ViewState["Height"];
                if (height == null)
                    return "";

                if (!height.ToString().ToLower().EndsWith("px")) {
                    return (height.ToString() + "px");
                }
                return height.ToString();
            }
            set
            {
                ViewState["Height"] = value;
            }
        }

        public string InnerHTML
        {
            get
            {
                // Unset reads as an empty string, which Render treats as absent.
                object obj2 = this.ViewState["InnerHTML"];
                if (obj2 != null)
                {
                    return obj2.ToString();
                }
                return "";
            }
            set
            {
                this.ViewState["InnerHTML"] = value;
            }
        }

        public string InnerText
        {
            get
            {
                object obj2 = this.ViewState["InnerText"];
                if (obj2 != null)
                {
                    return obj2.ToString();
                }
                return "";
            }
            set
            {
                this.ViewState["InnerText"] = value;
            }
        }
    }
}
