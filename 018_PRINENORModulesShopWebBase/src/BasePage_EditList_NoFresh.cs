/*
 * Base for admin list pages that act on rows through ASP.NET client callbacks instead of full
 * postbacks. OnInit resets the list state kept in ViewState and registers a client function
 * doCallBack that sends a string to RaiseCallbackEvent. RaiseCallbackEvent splits that string into
 * action, argument and page index and hands them to Act, and whatever text ends up in result is
 * returned by GetCallbackResult. Subclasses supply the Repeater through RpMainData and call
 * BindData with the table. ShowNoRecordInfo then uses the stored row count and search flag to pick
 * the empty-list message.
 */
using System;
using System.Data;

using System.Web.UI;
using System.Web.UI.WebControls;
using PRINENOR.FX.WebBase;

namespace PRINENOR.Modules.Shop.WebBase
{
    /* 编辑并无需刷新页面的数据列表页面基类 */
    public class BasePage_EditList_NoFresh : BasePage_Admin, ICallbackEventHandler
    {
        /**********************************************************************/
        #region 页面必须引用的js

        public string keywords_ToolTip = "在此输入关键词";

        #endregion

        #region 查询所返回行数并且供页面分页判断的属性
        /// <summary>
        /// These getters cast ViewState values directly, so reading one before it is stored throws.
        /// OnInit stores all four first.
        /// </summary>
        public int RdCnt
        {
            get { return (int)ViewState["RdCnt"]; }
            set { ViewState["RdCnt"] = value; }
        }
        public string SqlCondition
        {
            get { return ViewState["SqlCondition"].ToString(); }
            set { ViewState["SqlCondition"] = value; }
        }
        public bool IfSearch
        {
            get { return (bool)ViewState["IfSearch"]; }
            set { ViewState["IfSearch"] = value; }
        }
        public string OrderBy
        {
            get { return ViewState["OrderBy"].ToString(); }
            set { ViewState["OrderBy"] = value; }
        }
        #endregion

        #region 初始化参数清空数据

        /// <summary>
        /// 页面加载时清零、注册必要脚本
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Defaults are search mode on, the always-true condition "1>0", zero rows and no
            // ordering.
            IfSearch = true;
            SqlCondition = "1>0";
            RdCnt = 0;
            OrderBy = "";
            // The reference calls back to this page asynchronously, passing arg_clientSendToServer
            // and handing the reply to the client function receiveServerResult. The page must
            // define that client function.
            string callBackScript = Page.ClientScript.GetCallbackEventReference(this, "arg_clientSendToServer", "receiveServerResult", null, true);
            string doCallBackfunction = "function doCallBack(arg_clientSendToServer)" + "{" + callBackScript + ";};";
            Page.ClientScript.RegisterStartupScript(base.GetType(), "", doCallBackfunction, true);//注册客户端函数Function doCallBack()

        }
        #endregion

        #region 局部刷新调用函数参数和方法以及子类基本要实现的方法

        public int chkNum;
        public string act;
        /// <summary>
        /// GetCallbackResult returns this field as is. The base Act never sets it, so overrides
        /// must assign it.
        /// </summary>
        public string result;
        public virtual string GetCallbackResult()
        {
            return result;
        }
        public virtual void RaiseCallbackEvent(string eventArgument)
        {
            //客户端调用字符串形式eventArgument="actName + "|" + customArg,actName 为客户自定义动作名称,customArgument 为 自定义参数
            //判断传入参数中是否包含了"|"并且正确
            if (eventArgument.IndexOf("|") > 0)
            {
                // For example, "Del|3,7$x|2" gives actName "Del", customArg "3,7$x" and pageIndex
                // "2". An argument with fewer than three pipe-separated parts fails at the
                // indexing. One with no pipe, or a pipe only at position 0, throws the 参数错误
                // exception.
                string actName, customArg, pageIndex;
                actName = eventArgument.Split('|')[0];
                customArg = eventArgument.Split('|')[1];
                pageIndex = eventArgument.Split('|')[2];
                Act(actName, customArg, pageIndex);
                return;
            }
            throw new Exception("参数错误！");
        }

        //以参数actName( ID号:other)的前部形式传到具体执行操作的方法 
        protected virtual void Act(string actName, string customArg, string pageIndex)
        {
            // PageTo returns before customArg is parsed, so its argument needs no '$'.
            if (actName == "PageTo")
            {
                return;
            }

            //取得传递过来的字符串(unitRegionID:other)其中other表示其他参数
            string other = customArg.Split('$')[1];

            // customArg must contain a '$', or the indexing above throws. The part before it is a
            // comma-separated id list: "3,7$x" gives ids "3,7" and arr_Ids {"3","7"}.
            string ids = customArg.Split('$')[0];
            if (ids.Length == 0)
            {
                // An empty id list gets an "ERROR|" prefixed message and the response ends.
                Response.Write("ERROR|参数[ids]的长度为0!");
                Response.End();
            }
            string[] arr_Ids = ids.Split(',');
            string errorIds = string.Empty;

            // Del and Enable only return here. Derived pages override Act to carry them out and
            // set result.
            if (actName == "Del")
            {
                return;
            }

            if (actName == "Enable")
            {
                return;
            }
        }

        #endregion

        #region 给子类用来绑定数据的方法
        /// <summary>
        /// 绑定数据
        /// </summary>
        protected virtual void BindData(DataTable dtbMain)
        {
            // RdCnt is set to the bound row count, which is the value ShowNoRecordInfo tests.
            int count = dtbMain.Rows.Count;
            chkNum = count;
            RdCnt = count;
            RpMainData.DataSource = dtbMain;
            RpMainData.DataBind();
        }

        /// <summary>
        /// 绑定repeater控件，子类必须重载，为了在通用页面中调用
        /// </summary>
        protected virtual Repeater RpMainData
        {
            // Returns null here, so BindData works only when a subclass overrides this to return
            // the page's Repeater.
            get { return null; }
        }

        /// <summary>
        /// 无记录时显示：“暂无记录.”；查询无记录时显示：“没有找到符合查询条件的记录”。
        /// </summary>
        /// <returns>字符串</returns>
        public virtual string ShowNoRecordInfo()
        {
            // With RdCnt 0, IfSearch false gives "暂无记录." and IfSearch true gives the no-match
            // message. Because OnInit sets IfSearch to true, the no-match text shows unless a
            // subclass clears the flag. Any nonzero count returns an empty string.
            if (RdCnt == 0)
            {
                if (!this.IfSearch)
                {
                    return "<div class='noRecord'>暂无记录.</div>";
                }
                return "<div class='noRecord'>没有找到符合查询条件的记录.</div>";
            }
            return "";
        }

        #endregion

        #region 响应方法

        /// <summary>
        /// 响应"ok"并结束响应
        /// </summary>
        protected virtual void ResponseOk()
        {
            Response.Write("ok");
            Response.End();
        }

        /// <summary>
        /// 响应<paramref name="errorInfo"/>并结束响应
        /// </summary>
        /// <param name="errorInfo">出错提示信息</param>
        protected virtual void ResponseError(string errorInfo)
        {
            Response.Write(errorInfo);
            Response.End();
        } 
        #endregion


    }
}
