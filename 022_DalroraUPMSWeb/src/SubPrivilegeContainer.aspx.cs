/*
 * Code-behind for a page with a head and a literal whose Page_Load does nothing, so it runs no
 * code of its own on load.
 */
namespace Dalrora.UPMS.Web
{
	using System;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		SubPrivilegeContainer 的摘要说明。
	/// </summary>
	public class SubPrivilegeContainer : Dalrora.UPMS.WebComponents.BasePage
	{
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected System.Web.UI.WebControls.Literal Literal1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		}
	}
}
