using System.Web.UI;

namespace PRINENOR.Utils
{
    /// <summary>
    /// 客户端脚本助手
    /// </summary>
    public class JsHelper2013
    {
        /// <summary>
        /// 页面加载后显示消息提示对话框
        /// </summary>
        /// <param name="clientScript">页面的客户端脚本管理器</param>
        /// <param name="page">当前页面</param>
        /// <param name="msg">提示信息</param>
        public static void Alert(ClientScriptManager clientScript, Page page, string msg)
        {
            msg = msg.Replace("\\", "\\\\").Replace("\"", "\\\"");
            clientScript.RegisterStartupScript(page.GetType(), "JsHelper2013_Alert", "alert(\"" + msg + "\");", true);
        }
    }
}
