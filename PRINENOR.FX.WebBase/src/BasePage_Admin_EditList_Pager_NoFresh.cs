/*
 * Base page for paged admin lists that refresh through ASP.NET client callbacks. OnInit registers
 * a client function doCallBack and reads an optional page size. A callback string
 * "action|argument|page" goes to RaiseCallbackEvent, which splits it and calls Act. A subclass's
 * Act queries data, sets RdCnt, IfSearch and SqlCondition, calls BindDataAndPager and puts the
 * HTML to return into result, which GetCallbackResult hands back. ViewState carries the count,
 * search flag and condition between requests.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRINENOR.Controls.Pager;

namespace PRINENOR.FX.WebBase
{
    /// <summary>
    /// 无需刷新页面的分页列表管理页面基类：客户端doCallBack("动作|参数|页码")回调Act，
    /// 子类在Act中绑定数据并把要返回的HTML放入result（客户端receiveServerResult接收）
    /// </summary>
    public class BasePage_Admin_EditList_Pager_NoFresh : BasePage_Admin, ICallbackEventHandler
    {
        #region 页面参数

        /// <summary>
        /// url中约定pagesize参数若不存在则默认为50
        /// </summary>
        private int _PageSize = 50;

        /// <summary>
        /// 查询所返回的总行数（子类赋值后读取）
        /// </summary>
        public int RdCnt
        {
            // The unboxing cast throws if RdCnt was never assigned, so it must be set before
            // BindDataAndPager or ShowNoRecordInfo reads it.
            get { return (int)ViewState["RdCnt"]; }
            set { ViewState["RdCnt"] = value; }
        }

        /// <summary>
        /// 查询条件（子类赋值后读取）
        /// </summary>
        public string SqlCondition
        {
            // Throws if the value was never assigned, because ViewState returns null for an
            // unknown key.
            get { return ViewState["SqlCondition"].ToString(); }
            set { ViewState["SqlCondition"] = value; }
        }

        /// <summary>
        /// 是否查询（子类赋值后读取）
        /// </summary>
        public bool IfSearch
        {
            // Like RdCnt, this must be assigned before it is read, or the cast throws.
            get { return (bool)ViewState["IfSearch"]; }
            set { ViewState["IfSearch"] = value; }
        }

        /// <summary>
        /// 每页行数
        /// </summary>
        protected virtual int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        #endregion

        /// <summary>
        /// 页面加载时注册客户端函数doCallBack，读取url中的pagesize
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // The final true makes the callback asynchronous. The client function passes its
            // argument through and receives the result in receiveServerResult.
            string callBackScript = Page.ClientScript.GetCallbackEventReference(this, "arg_clientSendToServer", "receiveServerResult", null, true);
            string doCallBackfunction = "function doCallBack(arg_clientSendToServer)" + "{" + callBackScript + ";};";
            Page.ClientScript.RegisterStartupScript(base.GetType(), "", doCallBackfunction, true);

            // A result of -1 is treated as absent, which keeps the default of 50. For example,
            // ?pagesize=20 sets the page size to 20.
            int tmp_pagesize = context.GetIntFromQueryString("pagesize");
            if (tmp_pagesize != -1)
            {
                _PageSize = tmp_pagesize;
            }
        }

        #region 局部刷新调用函数参数和方法以及子类基本要实现的方法

        /// <summary>
        /// Callback output fields: pageInfo holds the pager HTML, currPage the page last bound, and
        /// result the string returned to the client.
        /// </summary>
        public string pageInfo;
        public int currPage;
        public string result;

        /// <summary>
        /// 为当前隐含页码控件HiddenField赋值（url中的page，缺省为1）
        /// </summary>
        protected virtual void SaveCurrentPageIndex(HiddenField hfCurrPage)
        {
            // A missing page parameter, which reads as -1, becomes page 1.
            int pageIndex = context.GetIntFromQueryString("page");
            if (pageIndex == -1)
            {
                pageIndex = 1;
            }
            hfCurrPage.Value = pageIndex.ToString();
        }

        /// <summary>
        /// 绑定数据，有数据时生成分页条（pageInfo）
        /// </summary>
        /// <param name="currPage">当前页数</param>
        /// <param name="dtbMain">数据表格</param>
        protected virtual void BindDataAndPager(int currPage, DataTable dtbMain)
        {
            this.currPage = currPage;
            // Uses the RpMainData property, which returns null unless a subclass overrides it, so
            // subclasses must override it before calling this.
            this.RpMainData.DataSource = dtbMain;
            this.RpMainData.DataBind();
            // With no rows, pageInfo is left unchanged, so it keeps any earlier value or stays
            // null.
            if (dtbMain.Rows.Count > 0)
            {
                int pageCount;
                // The page count returned here is not used, and the total comes from RdCnt, not
                // from dtbMain.
                this.pageInfo = new AjaxCreator().ShowPageNavigation(currPage, this.RdCnt, PageSize, 5, string.Empty, out pageCount);
            }
        }

        public virtual string GetCallbackResult()
        {
            return result;
        }

        public virtual void RaiseCallbackEvent(string eventArgument)
        {
            //客户端调用字符串形式eventArgument="actName|customArg|pageIndex"
            if (eventArgument.IndexOf("|") > 0)
            {
                string[] args = eventArgument.Split('|');
                // Fields are taken by position. For example, "del|15|3" calls Act("del", "15",
                // "3"), so the argument needs at least two separators and the custom part cannot
                // contain '|'.
                Act(args[0], args[1], args[2]);
                return;
            }
            // This is reached when there is no '|', or when it is only the first character.
            throw new Exception("参数错误！");
        }

        /// <summary>
        /// 执行客户端请求的动作，子类重载
        /// </summary>
        protected virtual void Act(string actName, string customArg, string pageIndex)
        {
        }

        #endregion

        /// <summary>
        /// 无记录时显示：“暂无记录.”；查询无记录时显示：“没有找到符合查询条件的记录”。
        /// </summary>
        public virtual string ShowNoRecordInfo()
        {
            // Both messages depend on RdCnt being zero. IfSearch only selects which one is shown,
            // and any other count returns an empty string.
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

        /// <summary>
        /// 绑定repeater控件，子类必须重载
        /// </summary>
        protected virtual Repeater RpMainData
        {
            get { return null; }
        }
    }
}
