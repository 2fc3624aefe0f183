/*
 * Base for paged admin list pages. It uses the same callback plumbing as the non-paged list and
 * adds page size, current page and pager HTML. OnInit registers doCallBack and takes the page size
 * from the pagesize query value. A subclass stores the page number with SaveCurrentPageIndex, sets
 * RdCnt to the total record count and calls BindDataAndPager. That method binds the Repeater from
 * RpMainData and, when rows exist, builds pageInfo and PageCnt through AjaxCreator. OnInit here
 * stores nothing in ViewState, so RdCnt, SqlCondition, IfSearch and OrderBy must be set before
 * they are read.
 */
using System;
using System.Data;

using System.Web.UI;
using System.Web.UI.WebControls;

using PRINENOR.Controls.Pager;
using PRINENOR.FX.WebBase;

namespace PRINENOR.Modules.Shop.WebBase
{
    /// <summary>
    /// 编辑并无需局部刷新的简单分页列表页面基类
    /// </summary>
    public class BasePage_EditList_Pager_NoFresh : BasePage_Admin, ICallbackEventHandler
    {
        /**********************************************************************/
        #region 页面必须引用的js

        public string keywords_ToolTip = "在此输入关键词";

        #endregion

        #region 页面参数

        /// <summary>
        /// url中约定pagesize参数若不存在则默认为50
        /// </summary>
        private int _PageSize = 50;
        /// <summary>
        /// 分页后的总页数
        /// </summary>
        public int PageCnt;

        /// <summary>
        /// RdCnt holds the total record count across all pages and feeds BindPager and
        /// ShowNoRecordInfo. BindData in this class does not change it.
        /// </summary>
        public int RdCnt
        {
            get { return (int)ViewState["RdCnt"]; }
            set { ViewState["RdCnt"] = value; }
        }

        /// <summary>
        /// Reading SqlCondition or OrderBy before they are assigned fails, because ToString is
        /// called on a missing ViewState entry.
        /// </summary>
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

        public string dayAccountID_ToolTip = "结账ID";

        #endregion

        #region 初始化参数清空数据

        /// <summary>
        /// 页面加载时清零、注册必要脚本
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            string callBackScript = Page.ClientScript.GetCallbackEventReference(this, "arg_clientSendToServer", "receiveServerResult", null, true);
            string doCallBackfunction = "function doCallBack(arg_clientSendToServer)" + "{" + callBackScript + ";};";
            Page.ClientScript.RegisterStartupScript(base.GetType(), "", doCallBackfunction, true);//注册客户端函数Function doCallBack()

            // A result of -1 is treated as no value and the default stays. For example,
            // ?pagesize=20 gives 20, while no pagesize leaves 50.
            int tmp_pagesize = context.GetIntFromQueryString("pagesize");
            if (tmp_pagesize != -1)
            {
                _PageSize = tmp_pagesize;
            }
        }
        #endregion

        #region 局部刷新调用函数参数和方法以及子类基本要实现的方法

        public int chkNum;
        /// <summary>
        /// pageInfo holds the pager HTML built by BindPager. currPage is the page most recently
        /// bound.
        /// </summary>
        public string pageInfo;
        public int currPage;
        public string act;
        public string result;

        /// <summary>
        /// 为当前隐含页码控件HiddenField，赋值
        /// </summary>
        /// <param name="hfCurrPage"></param>
        protected virtual void SaveCurrentPageIndex(HiddenField hfCurrPage)
        {
            // A -1 result is treated as a missing page number and becomes page 1. For example,
            // ?page=3 stores "3", while no page stores "1".
            int pageIndex = context.GetIntFromQueryString("page");
            if (pageIndex == -1)
            {
                pageIndex = 1;
            }
            hfCurrPage.Value = pageIndex.ToString();
        }

        /// <summary>
        /// 数据绑定显示数据
        /// </summary>
        /// <param name="currPage">当前页数</param>
        /// <param name="dtbMain">数据表格</param>
        protected virtual void BindDataAndPager(int currPage, DataTable dtbMain)
        {
            // The pager is built only when the table has rows. An empty table leaves pageInfo and
            // PageCnt unchanged, and ShowNoRecordInfo can then supply the message.
            this.currPage = currPage;
            BindData(currPage, dtbMain);
            if (dtbMain != null)
            {
                if (dtbMain.Rows.Count > 0)
                {
                    BindPager(currPage);
                }
            }
        }


        /// <summary>
        /// 绑定数据和分页控件
        /// </summary>
        /// <param name="currPage">当前页码</param>
        /// <param name="dtbMain">数据表</param>
        /// <param name="pagerStyle">分页控件的样式</param>
        protected virtual void BindDataAndPager(int currPage, DataTable dtbMain, Stlye pagerStyle)
        {
            // Same as the overload above, except pagerStyle is passed on to the AjaxCreator that
            // draws the pager.
            this.currPage = currPage;
            BindData(currPage, dtbMain);
            if (dtbMain != null)
            {
                if (dtbMain.Rows.Count > 0)
                {
                    BindPager(currPage, pagerStyle);
                }
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        protected virtual void BindData(int currPage, DataTable dtbMain)
        {
            this.currPage = currPage;
            // chkNum counts only the rows on this page, not RdCnt.
            int count = dtbMain.Rows.Count;
            chkNum = count;
            this.RpMainData.DataSource = dtbMain;
            this.RpMainData.DataBind();
        }

        /// <summary>
        /// 绑定分页控件，初始化分页条(page)信息
        /// </summary>
        protected virtual void BindPager(int currPage)
        {
            int pageCount = 0;
            // ShowPageNavigation receives the current page, the total RdCnt, PageSize, a fixed 5
            // and an empty string. It returns the navigation HTML and gives the page count through
            // the out parameter.
            this.pageInfo = new AjaxCreator().ShowPageNavigation(currPage, this.RdCnt, PageSize, 5, string.Empty, out pageCount);
            this.PageCnt = pageCount;//最后将最大页码赋值给属性PageCnt
        }

        protected virtual void BindPager(int currPage, Stlye pagerStyle)
        {
            int pageCount = 0;
            // Same call as above, built with the supplied style.
            this.pageInfo = new AjaxCreator(pagerStyle).ShowPageNavigation(currPage, this.RdCnt, PageSize, 5, string.Empty, out pageCount);
            this.PageCnt = pageCount;//最后将最大页码赋值给属性PageCnt
        }

        /// <summary>
        /// GetCallbackResult returns result unchanged, so Act overrides must set it for the client
        /// to receive anything.
        /// </summary>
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
                string actName, customArg, pageIndex;
                // The argument splits into action, custom argument and page index. It must have at
                // least three pipe-separated parts, and with no pipe or only a leading pipe the
                // method throws.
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
            // PageTo returns before customArg is parsed. Other actions need "ids$other" with a
            // non-empty comma-separated id list before them.
            if (actName == "PageTo")
            {
                return;
            }

            //取得传递过来的字符串(unitRegionID:other)其中other表示其他参数
            string other = customArg.Split('$')[1];

            string ids = customArg.Split('$')[0];
            if (ids.Length == 0)
            {
                // An empty id list gets an "ERROR|" prefixed message and the response ends.
                Response.Write("ERROR|参数[ids]的长度为0!");
                Response.End();
            }
            string[] arr_Ids = ids.Split(',');
            string errorIds = string.Empty;

            // Del and Enable only return here. Derived pages override Act to do the work.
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
        /// 无记录时显示：“暂无记录.”；查询无记录时显示：“没有找到符合查询条件的记录”。
        /// </summary>
        /// <returns>字符串</returns>
        public virtual string ShowNoRecordInfo()
        {
            // A zero total picks "暂无记录." when IfSearch is false and the no-match text when it is
            // true. Any other count gives an empty string.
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
        /// 输出打票按钮
        /// </summary>
        /// <param name="billType">账单类型</param>
        /// <param name="bizNo">业务之key</param>
        /// <returns></returns>
        protected string ShowPrintBillIcon(string billType, string bizNo)
        {
            // billType and bizNo go inside single-quoted arguments of a client-side printBill
            // call, so the page must define printBill.
            return "<a href=\"#\" onclick=\"javascript:printBill('" + billType + "','" + bizNo + "');\"><img src=\"/admin/icons/print.png\" alt=\"打票\"/></a>";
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

        /// <summary>
        /// 绑定repeater控件，子类必须重载，为了在通用页面中调用
        /// </summary>
        protected virtual Repeater RpMainData
        {
            // Returns null here, so binding works only when a subclass overrides this to return
            // the page's Repeater.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// BindPager reads the size through this virtual property, so an override changes paging
        /// without touching OnInit.
        /// </summary>
        protected virtual int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

    }
}
