/*
 * Lists roles one page at a time in a Repeater, with First/Prev/Next/Last links. Paging state
 * lives in ViewState properties that are set up on the first request. BindData fetches the current
 * page from Role.GetRoleDataList, computes the page count from Role.GetRoleDataListCnt and enables
 * only the links that lead somewhere. PageChanged moves CurrPage within 1..PageCount and rebinds,
 * and each role's link leads to GrantPrivileges.aspx with its RoleID.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Drawing.Imaging;
using Dalrora.UPMS.Components;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Dalrora.UPMS.WebComponents;

namespace Dalrora.UPMS.Web
{
    public class RoleEditList : BasePage
    {
        public int chkNum = 0;
        protected HtmlForm form1;
        protected Dalrora.UPMS.Components.Controls.CurrLocation CurrLocation1;
        protected Repeater rpRoles;
        protected Label lblHidden;
        protected HtmlTable pagerBar;
        protected Label lblPageInfo;
        protected LinkButton lbnFirst;
        protected LinkButton lbnPrev;
        protected LinkButton lbnNext;
        protected LinkButton lbnLast;

        #region * 定义分页属性 *
        /// <summary>
        /// The int getters unbox ViewState entries, so each entry must be assigned before it is
        /// read; Page_Load and BindData do this on the first request.
        /// </summary>
        public int PageSize
        {
            get { return (int)(this.ViewState["PageSize"]); }
            set { this.ViewState["PageSize"] = value; }
        }
        public int CurrPage
        {
            get { return (int)(this.ViewState["CurrPage"]); }
            set { this.ViewState["CurrPage"] = value; }
        }
        public int PageCount
        {
            get { return (int)(this.ViewState["PageCount"]); }
            set { this.ViewState["PageCount"] = value; }
        }
        public int RecordCount
        {
            get { return (int)(this.ViewState["RecordCount"]); }
            set { this.ViewState["RecordCount"] = value; }
        }
        public string SqlCondition
        {
            get { return this.ViewState["SqlCondition"].ToString(); }
            set { this.ViewState["SqlCondition"] = value; }
        }
        #endregion

        private void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // AppSettings "PageSize" must hold a non-zero integer: int.Parse throws on a
                // missing or non-numeric value, and zero would divide by zero in BindData.
                this.PageSize = int.Parse(ConfigurationManager.AppSettings["PageSize"]);
                this.CurrPage = 1;
                this.SqlCondition = string.Empty;

                this.BindData();
            }
        }
        private void BindData()
        {
            DataTable dt = Dalrora.UPMS.Components.Role.GetRoleDataList(this.CurrPage, this.PageSize);
            int rows = dt.Rows.Count;
            if (rows > 0)
            {
                this.rpRoles.DataSource = dt;
                this.rpRoles.DataBind();
            }
            else
            {
                lblHidden.Text = "<div class='noRecord'>没有角色，<em><a href='RoleEdit.aspx'>[添加角色]</a></em></div>";
                pagerBar.Visible = false;
            }
            chkNum = dt.Rows.Count;
            //-------------处理分页----------------------------
            RecordCount = Role.GetRoleDataListCnt();
            // This is ceiling division. 23 records at 10 per page gives 23 / 10 = 2, plus 1 for
            // the remainder, so 3 pages; 20 records gives exactly 2.
            if ((RecordCount % PageSize) == 0)
                PageCount = (RecordCount / PageSize);
            else
                PageCount = (RecordCount / PageSize) + 1;
            // With no records the count is 0, so it is raised to 1. The info then reads page 1 of
            // 1, and Last never sets CurrPage to 0.
            if (PageCount <= 0)
            {
                PageCount = 1;
            }
            // All four links start disabled and are re-enabled below: on page 1 of 3 only Next and
            // Last are active, and on page 3 of 3 only First and Prev.
            this.lbnFirst.Enabled = false;
            this.lbnNext.Enabled = false;
            this.lbnPrev.Enabled = false;
            this.lbnLast.Enabled = false;
            lblPageInfo.Text = "共 <b>" + RecordCount.ToString() + "</b> 条记录，分 <b>" + PageCount.ToString() + "</b> 页显示，当前是第 <b>" + CurrPage.ToString() + "</b> 页";
            if (CurrPage < PageCount)
            {
                this.lbnLast.Enabled = true;
                this.lbnNext.Enabled = true;
            }
            if (CurrPage > 1)
            {
                this.lbnFirst.Enabled = true;
                this.lbnPrev.Enabled = true;
            }
        }
        //处理翻页请求
        public void PageChanged(Object sender, EventArgs e)
        {
            // Dispatch is on CommandName. A name other than First, Last, Next or Prev leaves
            // CurrPage as it was and just rebinds.
            String s = ((LinkButton)sender).CommandName;
            if (s == "First")
            {
                CurrPage = 1;
            }
            if (s == "Last")
            {
                // PageCount is the value saved by the last BindData, so Last lands on the final
                // page as it was counted then.
                CurrPage = PageCount;
            }
            if (s == "Next")
            {
                CurrPage = CurrPage + 1;
                if (CurrPage > PageCount) CurrPage = PageCount;
            }
            if (s == "Prev")
            {
                CurrPage = CurrPage - 1;
                if (CurrPage <= 0) CurrPage = 1;
            }
            this.BindData();
        }


        protected void grvRole_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows are touched. When a row's second cell reads "administrators" in any
            // letter case, its checkbox and privilege link are disabled. CheckBox1 must sit in
            // cell 0 and lBtnRole in cell 3, or setting Enabled fails on null.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Cells[0].Style.Add("text-align", "center");
                e.Row.Cells[0].Style.Add("padding", "0px");
                string role = e.Row.Cells[1].Text;
                if (role.ToLower() == "administrators")
                {
                    CheckBox chk = (CheckBox)e.Row.Cells[0].FindControl("CheckBox1");
                    chk.Enabled = false ;
                    LinkButton lbn = (LinkButton)e.Row.Cells[3].FindControl("lBtnRole");
                    lbn.Enabled = false;
                    lbn.Text = "不允许编辑该角色的权限";
                }
            }
        }

        protected void lBtnRole_Command(object sender, CommandEventArgs e)
        {
            // int.Parse throws a FormatException on a non-numeric CommandArgument before any
            // redirect, so only a numeric RoleID reaches the query string.
            Response.Redirect("GrantPrivileges.aspx?RoleID=" + int.Parse(e.CommandArgument.ToString()));
        }
    }
}
