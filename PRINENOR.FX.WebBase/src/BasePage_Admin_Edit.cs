namespace PRINENOR.FX.WebBase
{
    /// <summary>
    /// 管理编辑页面基类
    /// </summary>
    public class BasePage_Admin_Edit : BasePage_Admin
    {
        /// <summary>
        /// 响应"ok"并结束响应
        /// </summary>
        protected void ResponseOk()
        {
            Response.Write("ok");
            Response.End();
        }

        /// <summary>
        /// 响应<paramref name="errorInfo"/>并结束响应
        /// </summary>
        /// <param name="errorInfo">出错提示信息</param>
        protected void ResponseError(string errorInfo)
        {
            Response.Write(errorInfo);
            Response.End();
        }
    }
}
