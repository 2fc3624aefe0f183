/*
 * Lists operators page by page in a Repeater, filtered by the shop code chosen in ddlShops. Paging
 * state lives in ViewState properties that are set on the first request. BindData passes the
 * selected shop code both to User.GetUserDataList_2015 for the page rows and to
 * User.GetUserDataListCnt for the total, so the page count matches the filter. Changing the shop
 * or clicking a paging link updates CurrPage and rebinds.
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
    public class UserEditList : BasePage
    {
        public int chkNum = 0;
        protected HtmlForm form1;
        protected Dalrora.UPMS.Components.Controls.CurrLocation CurrLocation1;
        protected DropDownList ddlShops;
        protected Repeater rpUsers;
        protected Label lblHidden;
        protected HtmlTable pagerBar;
        protected Label lblPageInfo;
        protected LinkButton lbnFirst;
        protected LinkButton lbnPrev;
        protected LinkButton lbnNext;
        protected LinkButton lbnLast;

        #region * 定义分页属性 *
        /// <summary>
        /// The int getters unbox ViewState entries, so each entry must be set before it is read;
        /// Page_Load and BindData do this on the first request.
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
                // AppSettings "PageSize" must be a non-zero integer: int.Parse throws otherwise,
                // and zero would divide by zero in BindData.
                this.PageSize = int.Parse(ConfigurationManager.AppSettings["PageSize"]);
                this.CurrPage = 1;
                this.SqlCondition = string.Empty;
                
                // Shops load before BindData because BindData reads ddlShops.SelectedValue. On the
                // first request that value is the empty first item.
                this.LoadShops();
                this.BindData();
            }
        }
        private void LoadShops()
        {
            ddlShops.Items.Add(new ListItem("==门店==", ""));
            DataTable dtShops = Shop.GetShopDataList("Shop_Code<>'000'", "Shop_Code ASC");
            foreach (DataRow drItem in dtShops.Rows)
            {
                string shopCode = drItem["Shop_Code"].ToString();
                string shopName = drItem["Shop_Name"].ToString();
                this.ddlShops.Items.Add(new ListItem(shopName, shopCode));
            }
        }

        private void BindData()
        {
            string shopCode = this.ddlShops.SelectedValue;
            DataTable dt = Dalrora.UPMS.Components.User.GetUserDataList_2015(shopCode, this.CurrPage, this.PageSize);
            int rows = dt.Rows.Count;
            // Both the no-record message and the pager are switched on every bind, so the pager
            // reappears when a later filter returns rows.
            if (rows > 0)
            {
                rpUsers.DataSource = dt;
                rpUsers.DataBind();
                lblHidden.Visible = false;
                pagerBar.Visible = true;
            }
            else
            {
                lblHidden.Visible = true;
                lblHidden.Text = "<div class='noRecord'>没有操作员，<em><a href='UserEdit.aspx'>[添加操作员]</a></em></div>";
                pagerBar.Visible = false;
            }
            //-------------处理分页----------------------------
            RecordCount = Dalrora.UPMS.Components.User.GetUserDataListCnt(shopCode);
            // This is ceiling division. 45 users at 20 per page gives 45 / 20 = 2, plus 1 for the
            // remainder, so 3 pages; zero users gives 0, which is raised to 1 below.
            if ((RecordCount % PageSize) == 0)
                PageCount = (RecordCount / PageSize);
            else
                PageCount = (RecordCount / PageSize) + 1;
            if (PageCount <= 0)
            {
                PageCount = 1;
            }
            // Links start disabled: page 2 of 3 enables all four, and page 1 of 1 enables none.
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
        /// <summary>
        /// Changing the shop returns to the first page.
        /// </summary>
        public void ddlShops_OnSelectedIndexChanged(Object sender, EventArgs e)
        {
            // Without this reset, a page past the new count would be requested. For example, from
            // page 4, a shop with 12 users at 10 per page has only 2 pages.
            this.CurrPage = 1;
            this.BindData();
        }
        //处理翻页请求
        public void PageChanged(Object sender, EventArgs e)
        {
            // A CommandName other than the four leaves CurrPage unchanged before rebinding, and
            // Next and Prev are clamped to 1..PageCount.
            String s = ((LinkButton)sender).CommandName;
            if (s == "First")
            {
                CurrPage = 1;
            }
            if (s == "Last")
            {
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
    }
}
