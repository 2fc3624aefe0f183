/*
 * Lets the signed-in user change their own password. On first load Page_Load takes the user ID
 * from BasePage and looks the user up. It then shows the ID read-only, or alerts and ends the
 * response when the lookup has no UserID. On submit, btnSubmit_Click checks that the two
 * new-password boxes match and passes the ID and both passwords to User.ChangeSelfPassword,
 * alerting its result. Both image-button handlers redirect to the user list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalrora.UPMS.Components;
using Dalrora.UPMS.Components.Action;
using Dalrora.UPMS.Components.Utils;
using UserInfo= Dalrora.UPMS.Components.Model.UserInfo;
using Dalrora.UPMS.WebComponents;
namespace Dalrora.UPMS.Web
{
	public class ChangeSelfPassword : BasePage
{
		/// <summary>
		/// Copied from the BasePage userID on every request, postbacks included, so btnSubmit_Click
		/// has it without reloading.
		/// </summary>
		private string userID;

		protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
		protected global::System.Web.UI.WebControls.Literal Literal1;

		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Dalrora.UPMS.Components.Controls.CurrLocation CurrLocation1;
		protected System.Web.UI.WebControls.TextBox txtUserID;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvRoleName;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtNewPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.TextBox txtReNewPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.Button btnSubmit;
		protected System.Web.UI.WebControls.Label lblResult;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary2;

		private void Page_Load(object sender, System.EventArgs e)
		{
			userID=base.userID;
			if(!Page.IsPostBack)
			{
				UserInfo userInfo=Dalrora.UPMS.Components.User.GetUserInfo(userID);
				// An empty UserID is treated as an unknown or deleted user, and Response.End stops
				// the page before the text box is filled.
				if(string.IsNullOrEmpty(userInfo.UserID))
				{
					JsHelper.Alert_Back("该用户不存在或已经删除!");
					Response.End();
				}
				txtUserID.Text=userID;
				txtUserID.ReadOnly=true;
			}
		}


		// 确定
		public void btnSubmit_Click(Object sender, EventArgs e)
		{
			string oldPwd=txtPassword.Text.Trim();
			string newPwd=txtNewPassword.Text.Trim();
			string reNewPwd=txtReNewPassword.Text.Trim();

			// The mismatch check runs only when a new password was typed; an empty new password
			// skips it and goes to ChangeSelfPassword as an empty string.
			if(newPwd.Length>0)
			{
				if(newPwd!=reNewPwd)
				{
					JsHelper.Alert(Page,"两次输入的密码不一致!");
					return;
				}
			}

			try
			{
				string msg=string.Empty;
				// msg is passed by ref so the component can hand back the reason for a refusal,
				// which the else branch shows.
				if(Dalrora.UPMS.Components.User.ChangeSelfPassword(userID,oldPwd,newPwd,ref msg))
				{
					JsHelper.Alert(Page,"密码已修改！");
				}
				else
				{
					JsHelper.Alert(Page,msg);
				}
			}
			catch
			{
				JsHelper.Alert(Page,"密码修改失败！");
			}
		}

		protected void imgBtnCancel_Click(object sender,System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("User/UserEditList.aspx");
		}

		protected void imgBtnBack_Click(object sender,System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("User/UserEditList.aspx");
		}
	}
}
