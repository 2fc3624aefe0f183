/*
 * Deletes the privilege named by the PrivilegeID query value as soon as the page loads. On success
 * it redirects to ReturnURL when that passes IsLocalUrl, and on failure it alerts and goes back.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalrora.UPMS.Components.Action;
using Dalrora.UPMS.Components.Utils;
using Dalrora.UPMS.WebComponents;
namespace Dalrora.UPMS.Web
{
	public class DelPrivilege : BasePage
{
		private int privilegeID;		
		private void Page_Load(object sender,System.EventArgs e)
		{		
			try
			{
				privilegeID=int.Parse(Request.QueryString["PrivilegeID"]);
			}
			catch
			{
				// A missing or non-numeric PrivilegeID becomes -1, which is still passed to
				// DeletePrivilege.
				privilegeID=-1;
			}
		
			// 执行删除
			try
			{
				if(!Dalrora.UPMS.Components.Privilege.DeletePrivilege(privilegeID))
				{
					JsHelper.Alert_Back("删除失败！");
					return;
				}
			}
			catch
			{
				JsHelper.Alert_Back("删除失败！");
				return;
			}

			// 返回到原始页面
			string returnUrl=Request.QueryString["ReturnURL"];
			if(returnUrl!=null)
			{
				// ReturnURL carries '|' in place of '&' so its own query does not split the outer
				// one; 'List.aspx?A=1|B=2' becomes 'List.aspx?A=1&B=2'.
				returnUrl=returnUrl.Replace("|","&");
				if(IsLocalUrl(returnUrl))
				{
					Response.Redirect(returnUrl,true);
				}
			}
		}

		private static bool IsLocalUrl(string url)
		{
			// Rejects empty values, '//' prefixes, backslashes, control and whitespace characters,
			// then requires Uri.TryCreate to accept the text as a relative URI.
			if(string.IsNullOrEmpty(url) || url.StartsWith("//") || url.IndexOf('\\')>=0)
				return false;
			foreach(char c in url)
			{
				if(char.IsControl(c) || char.IsWhiteSpace(c))
					return false;
			}
			Uri uri;
			return Uri.TryCreate(url,UriKind.Relative,out uri);
		}
	}
}
