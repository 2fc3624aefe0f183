/*
 * Pages a shop's employee list for an admin screen, driven by query-string filters and by paging
 * actions handled in the overridden Act. On the first request, Page_Load builds SqlCondition from
 * the shop, the visibility rule and the status or keyword filters, syncs the status drop-down, and
 * stores the total row count in RdCnt. Act then loads one page through LoadMainData, which binds
 * the repeater, and puts the repeater's rendered HTML in result. Searching does not filter on
 * postback. btnSearch_Click and the status drop-down redirect back to this page with the filters
 * in the query string, so the first-request branch rebuilds the condition.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using PRINENOR.Utils;
using PRINENOR.BizComponents.SystemBasic.Entities.Enums;
using PRINENOR.BizComponents.SystemBasic.DataInterface;

namespace PRINENOR.BizComponents.SystemBasic.WebDataSrc.datasrc
{
    public class get_employee_list : PRINENOR.FX.WebBase.BasePage_Admin_EditList_Pager_NoFresh
    {
        protected HtmlForm Form1;
        protected ScriptManager ScriptManager1;
        protected UpdatePanel UpdatePanel1;
        protected DropDownList ddlEmployeeStatus;
        protected TextBox txtKeyWords;
        protected Button btnSearch;
        protected Repeater myRepeater;
        protected HiddenField hfCurrPage;
        protected HiddenField hfShopCode;

        /// <summary>
        /// Placeholder text of the keyword box. btnSearch_Click treats a box that still holds
        /// exactly this text as having no keyword.
        /// </summary>
        public string keywords_ToolTip = "在此输入姓名关键词";

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.LoadEmployeeStatusItems();

                this.SaveCurrentPageIndex(hfCurrPage);

                this.IfSearch = false;

                // Every list excludes rows whose Is_Show is not 1 and the employee code 0000, and
                // keeps only the base page's ShopCode.
                this.SqlCondition = "Is_Show='1' AND Employee_Code<>'0000' AND Shop_Code='" + this.ShopCode + "'";

                // Without issearch, the page shows working employees by default. With issearch,
                // which btnSearch_Click's redirect always adds, the keywords and status parameters
                // decide the filter.
                if (Request.QueryString["issearch"] == null)
                {
                    // ToString("d") gives the enum's numeric value, so Status is compared against
                    // that number written as text.
                    string status = EmployeeStatus.Work.ToString("d");
                    this.SqlCondition += " AND Status='" + status + "'";
                    this.IfSearch = true;

                    // FindByValue returns null when no item has the value. The resulting exception
                    // is swallowed, so a missing option just leaves nothing selected.
                    try
                    {
                        ddlEmployeeStatus.ClearSelection();
                        ddlEmployeeStatus.Items.FindByValue(status).Selected = true;
                    }
                    catch
                    { }
                }
                else
                {
                    string keywords = SecurityHelper.FiltrateSqlInjectionCharacters(Request.QueryString["keywords"]);
                    if (!string.IsNullOrEmpty(keywords))
                    {
                        this.txtKeyWords.Text = keywords;
                        // A keyword matches the name or the input code anywhere in the text.
                        this.SqlCondition = this.SqlCondition + " AND (Employee_Name LIKE '%" + keywords + "%' OR Input_Code LIKE '%" + keywords + "%')";
                        this.IfSearch = true;
                    }

                    // A value of -1 from GetIntFromQueryString means no status filter is added.
                    int status = context.GetIntFromQueryString("status");
                    if(status != -1)
                    {
                        this.SqlCondition = this.SqlCondition + " AND Status='" + status + "'";
                        this.IfSearch = true;

                        try
                        {
                            ddlEmployeeStatus.ClearSelection();
                            ddlEmployeeStatus.Items.FindByValue(status.ToString()).Selected = true;
                        }
                        catch
                        { }
                    }
                }

                // RdCnt is computed only on the first request. Later requests keep it unless Act
                // receives CompletePageTo.
                this.RdCnt = Employee.GetDataListCnt(this.SqlCondition);
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private bool LoadMainData(int currPage)
        {
            try
            {
                // Employee_Code is cast to int for ordering, so code 10 sorts after 9 rather than
                // after 1. A code that is not numeric makes the cast fail in the database, which
                // lands in the catch below.
                string orderFld = "cast(Employee_Code as int) ASC";

                DataTable dtData = Employee.GetDataList(currPage, this.PageSize, this.SqlCondition, orderFld);
                this.BindDataAndPager(currPage, dtData);

                return true;
            }
            catch (Exception ex)
            {
                // The message goes into result, the same field Act fills with rendered HTML, so
                // the caller receives this text instead of rows.
                result = "绑定数据时发生异常：" + ex.Message;
                return false;
            }
        }

        #region 基本事件处理
        protected override void Act(string actName, string customArg, string pageIndex)
        {
            // PageTo reuses the stored RdCnt. CompletePageTo recounts the rows first, using the
            // same SqlCondition.
            if (actName == "PageTo" || actName == "CompletePageTo")
            {
                if (actName == "CompletePageTo")
                {
                    this.RdCnt = Employee.GetDataListCnt(this.SqlCondition);
                }

                // pageIndex must be an integer string, or int.Parse throws FormatException.
                int currPage = int.Parse(pageIndex);

                if (!LoadMainData(currPage))
                {
                    return;
                }

                PRINENOR.Utils.Control c = new PRINENOR.Utils.Control();

                // The response body is the repeater rendered to HTML after BindDataAndPager has
                // filled it.
                result = c.RenderControl(myRepeater);
            }
            else
            {
                // Any other action expects customArg in the form ids$shop. Example: "3,5$0101"
                // gives recordIDs "3,5" and forShop "0101". Without a $, index 1 throws
                // IndexOutOfRangeException.
                string forShop = customArg.Split('$')[1];

                string recordIDs = customArg.Split('$')[0];

                if (recordIDs.Length == 0)
                {
                    // An empty id part, as in customArg "$0101", is reported with an ERROR|
                    // prefixed message.
                    result = "ERROR|参数[ids]的长度为0!";
                    return;
                }
            }
        }
        #endregion

        #region 控件事件
        public void btnSearch_Click(object sender, EventArgs e)
        {
            string forShop = this.hfShopCode.Value;
            string keyword = this.txtKeyWords.Text.Trim() == keywords_ToolTip ? "" : this.txtKeyWords.Text.Trim();
            string status = ddlEmployeeStatus.SelectedValue;
            string jsCallback = Request.QueryString["callback"];
            // Only the keyword is URL-encoded. The shop code, status and callback are appended
            // unchanged, and issearch=1 makes the next load take the search branch.
            string queryString = "shopcode=" + forShop + "&keywords=" + Server.UrlEncode(keyword) + "&status=" + status + "&issearch=1&callback=" + jsCallback;

            // pagesize is carried into the redirect only when the current request has it.
            if (!string.IsNullOrEmpty(Request.QueryString["pagesize"]))
            {
                queryString = queryString + "&pagesize=" + Request.QueryString["pagesize"];
            }

            // Redirect with endResponse true ends this request, so nothing after it runs.
            Response.Redirect(Request.CurrentExecutionFilePath + "?" + queryString, true);
        }

        protected void ddlEmployeeStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A status change goes through the same redirect, so the keyword and status filters
            // are applied together.
            this.btnSearch_Click(sender, e);
        }
        #endregion

        /// <summary>
        /// 装载员工状态项目列表
        /// </summary>
        public void LoadEmployeeStatusItems()
        {
            // The first item has an empty value and stands for no status choice.
            ddlEmployeeStatus.Items.Add(new ListItem("员工状态", ""));

            Array arrType = Enum.GetValues(typeof(PRINENOR.BizComponents.SystemBasic.Entities.Enums.EmployeeStatus));

            // Each enum value is read as an int, so item values are the numbers as text, which is
            // what FindByValue looks for in Page_Load.
            foreach (int value in arrType)
            {
                ListItem li = new ListItem(PRINENOR.BizComponents.SystemBasic.Entities.Enums.EmployeeStatusConverter.Convert_Value_ToText(value.ToString()), value.ToString());
                ddlEmployeeStatus.Items.Add(li);
            }
        }

        /// <summary>
        /// Exposes myRepeater as the base page's main data repeater.
        /// </summary>
        protected override Repeater RpMainData
        {
            get { return myRepeater; }
        }
    }
}
