/*
 * Builds small JavaScript snippets that show an alert and then may go back, close the window, open
 * another window or redirect. Each message first has double quotes swapped for a ‘ character and
 * is then JavaScript-string-encoded, so it can sit inside the double-quoted alert argument. Alert
 * registers its script through the page's ClientScript so it runs at page startup, while the other
 * methods write the script straight into the current HttpContext response.
 */
using System;
using System.Web;
using System.Web.UI;

namespace Dalrora.UPMS.Components.Utils
{
    public class JsHelper
    {
        /// <summary>
        /// 显示消息提示对话框
        /// </summary>
        public static void Alert(Page page, string s)
        {
            s = s.Replace("\"", "‘");
            s = HttpUtility.JavaScriptStringEncode(s);
            // The fixed key "RegMes" together with the page type means a second Alert on the same
            // page in one request is not registered again, so only the first message shows.
            page.ClientScript.RegisterStartupScript(page.GetType(), "RegMes", "<script>alert(\"" + s + "\")</script>");
        }

        /// <summary>
        /// 提示信息后返回上一页
        /// </summary>
        public static void Alert_Back(string s)
        {
            s = s.Replace("\"", "‘");
            s = HttpUtility.JavaScriptStringEncode(s);
            // Response.Write does not end the response, so any later output still follows this
            // script.
            HttpContext.Current.Response.Write("<script language=Javascript>alert(\"" + s + "\");window.history.go(-1);</script>");
        }

        /// <summary>
        /// 提示信息后关闭当前窗口
        /// </summary>
        public static void Alert_Close(string s)
        {
            s = s.Replace("\"", "‘");
            s = HttpUtility.JavaScriptStringEncode(s);
            HttpContext.Current.Response.Write("<script language=Javascript>alert(\"" + s + "\");window.close();</script>");
        }

        /// <summary>
        /// 提示信息后关闭当前窗口, 同时打开另一个窗口
        /// </summary>
        public static void Alert_Close_Open(string s, string newWindowUrl)
        {
            s = s.Replace("\"", "‘");
            s = HttpUtility.JavaScriptStringEncode(s);
            HttpResponse resp = HttpContext.Current.Response;
            // The alert runs first, then close and open in that order.
            resp.Write("<script language=Javascript>alert(\"" + s + "\");window.close();window.open('" + newWindowUrl + "');</script>");
        }

        /// <summary>
        /// 提示信息后重定向至目标Url
        /// </summary>
        public static void Alert_Redirect(string s, string targetUrl)
        {
            s = s.Replace("\"", "‘");
            s = HttpUtility.JavaScriptStringEncode(s);
            HttpResponse resp = HttpContext.Current.Response;
            // Unlike the message, targetUrl is inserted without encoding.
            resp.Write("<script language=Javascript>alert(\"" + s + "\");window.location.href=\"" + targetUrl + "\";</script>");
        }

    }
}
