/*
 * Page with an empty Page_Load; it only declares the head and literal controls and takes
 * everything else from BasePage.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalrora.UPMS.WebComponents;
namespace Dalrora.UPMS.Web
{
	public class SortContainer : BasePage
{
		protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
		protected global::System.Web.UI.WebControls.Literal Literal1;
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

	}
}
