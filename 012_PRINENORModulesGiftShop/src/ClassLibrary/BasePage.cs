/*
 * Shared base for the gift shop pages. On init it emits a client script variable holding the
 * current file path. Its helpers write a plain-text reply (ok, a given message, or error) and then
 * end the request, so nothing after a call to them runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace PRINENOR.Modules.GiftShop.ClassLibrary
{
    public class BasePage : PRINENOR.FX.WebBase.BasePage
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            string script = string.Format("var pageName='{0}'", Request.CurrentExecutionFilePath);
            // A fresh GUID key on each call keeps the registration from being dropped as a
            // duplicate key, and true wraps the text in script tags.
            Page.ClientScript.RegisterStartupScript(this.GetType(), Guid.NewGuid().ToString(), script, true);
        }

        /// <summary>
        /// 响应示OK字符后结束请求
        /// </summary>
        protected void ResponseOk()
        {
            Response.Write("ok");
            Response.End();
        }

        /// <summary>
        /// 响应示错误及错误信息后结束请求
        /// </summary>
        protected void ResponseError(string errorInfo)
        {
            Response.Write(errorInfo);
            Response.End();
        }

        /// <summary>
        /// 响应示错误后结束请求
        /// </summary>
        protected void ResponseError()
        {
            Response.Write("error");
            Response.End();
        }
    }
}
