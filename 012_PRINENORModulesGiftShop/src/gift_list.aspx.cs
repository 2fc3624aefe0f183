/*
 * Paged, filtered listing of released gifts. On the first GET it reads category, keyword and
 * point-range filters from the query string and turns them into a SQL condition and a base URL for
 * pager links. It then counts the matches and binds the current page to the repeater, keeping
 * these values in ViewState. The search button does not filter on postback itself; it redirects
 * back with the price range in the query string, so every filter passes through that first-load
 * path.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRINENOR.Modules.Membershop.Core.Business.GiftShop;
using PRINENOR.Controls.Pager;
using PRINENOR.FX.Core.Config;
using PRINENOR.Utils;
using System.Linq;


namespace PRINENOR.Modules.GiftShop
{
    //礼物列表页
    public class gift_list : ClassLibrary.BasePage
    {
        Gift gift = new Gift();

        #region 变量定义
        /// <summary>
        /// Rows per page; currPage is 1-based and comes from the Page query parameter.
        /// </summary>
        public int pageSize = 20;
        public int currPage = 1;

        private string categoryCode;        

        protected HtmlForm form1;
        protected PRINENOR.Modules.GiftShop.usercontrols.giftcategory_topx_list giftcategory_topx_list1;
        protected TextBox txtMinPrice;
        protected TextBox txtMaxPrice;
        protected Button btnSearch;
        protected Repeater rpMain;
        protected Label lblHidden;

        /// <summary>
        /// These ViewState properties are set only on the first load. Their getters cast or call
        /// ToString on the stored value, so reading one before it is set throws.
        /// </summary>
        public int RdCnt
        {
            set { ViewState["RdCnt"] = value; }
            get { return (int)ViewState["RdCnt"]; }
        }
        public string PageInfo
        {
            set { ViewState["PageInfo"] = value; }
            get { return ViewState["PageInfo"].ToString(); }
        }
        public string PageName
        {
            set { ViewState["PageName"] = value; }
            get { return ViewState["PageName"].ToString(); }
        }
        public string SqlCondition
        {
            set { ViewState["SqlCondition"] = value; }
            get { return ViewState["SqlCondition"].ToString(); }
        }
        public string KeyWords
        {
            set { ViewState["KeyWords"] = value; }
            get { return ViewState["KeyWords"].ToString(); }
        }
        public bool IfSearch
        {
            set { ViewState["IfSearch"] = value; }
            get { return (bool)ViewState["IfSearch"]; }
        }
        public string OrderBy//排序字段
        {
            set { ViewState["OrderBy"] = value; }
            get { return ViewState["OrderBy"].ToString(); }
        }
        #endregion

        #region 事件处理
        protected void Page_Load(object sender, EventArgs e)
        {
            //获取传参数
            categoryCode = SecurityHelper.FiltrateSqlInjectionCharacters(context.GetStringFromQueryString("categoryCode"));
            // A value of -1 is treated as no page given, so the list starts at page 1.
            currPage = context.GetIntFromQueryString("Page");
            if (currPage == -1) currPage = 1;

            // The condition starts as the released status written as a numeric string, Status='n',
            // and each filter below appends an AND clause. For example, category A01 plus minPrice
            // 100 adds AND Category_Code='A01' AND Cost_Points >= 100.
            if (!Page.IsPostBack)
            {
                this.IfSearch = false;

                //表查询条件                
                this.SqlCondition = "Status='" + ((int)PRINENOR.Modules.Membershop.Core.Enums.GiftShop.Gift.ReleaseStatus.Released).ToString("d") + "'";
                OrderBy = "ShopGiftID DESC";//默认排序

                // PageName is the pager's link prefix. With no category but a keyword it becomes
                // path?&keywords=...; with both it becomes path?categoryCode=A01&keywords=....
                this.PageName = Request.CurrentExecutionFilePath + "?";
                if (!string.IsNullOrEmpty(categoryCode))
                {
                    this.SqlCondition += " AND Category_Code='" + categoryCode + "'";
                    PageName += "categoryCode=" + categoryCode;
                }
                string keywords = SecurityHelper.FiltrateSqlInjectionCharacters(Request.QueryString["keywords"]);
                if (!string.IsNullOrEmpty(keywords))
                {
                    this.SqlCondition += " AND Item_Name LIKE '%" + keywords + "%'";
                    PageName += "&keywords=" + Server.UrlEncode(keywords);
                }
                //积分范围
                int minPrice = context.GetIntFromQueryString("minPrice");
                // -1 again means the bound was not given, so a bound of 0 is a real bound and is
                // kept.
                if (minPrice != -1)
                {
                    this.SqlCondition += " AND Cost_Points >= " + minPrice.ToString();
                    PageName += "&minPrice=" + minPrice.ToString();
                }
                int maxPrice = context.GetIntFromQueryString("maxPrice");
                if (maxPrice != -1)
                {
                    this.SqlCondition += " AND Cost_Points <= " + maxPrice.ToString();
                    PageName += "&maxPrice=" + maxPrice.ToString();
                }

                //分页
                Creator p = new Creator();
                // The count uses the same condition as the data query, so the pager and the bound
                // rows agree.
                RdCnt = p.GetRdCnt(gift.GetDataListCnt(SqlCondition));
                // currPage is passed by ref, so the navigation call may change it before BindData
                // reads it.
                PageInfo = p.ShowPageNavigation(ref currPage, RdCnt, pageSize, 10, PageName, "");

                //绑定数据
                this.BindData(currPage);

                
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="currPage"></param>
        private void BindData(int currPage)
        {            
            // This reads the field this.currPage, i.e. its value after the pager call, together
            // with the stored condition and sort order.
            DataTable dt = gift.GetDataList(this.currPage, pageSize, this.SqlCondition, this.OrderBy);
            int dtRowNum = dt.Rows.Count;            
            
            // An empty page hides the repeater and puts an HTML message in lblHidden; IfSearch
            // picks the no-match text over the no-data text.
            if (dtRowNum == 0)
            {
                rpMain.Visible = false;
                if (this.IfSearch)
                {                    
                    lblHidden.Text = "<table width=100% height=200><tr><td align=center style='font-size:14px;'>没有找到符合查询条件的数据</td></tr></table>";
                }
                else
                {

                    lblHidden.Text = "<table width=100% height=200><tr><td align=center style='font-size:14px;'>暂无数据</td></tr></table>";
                }
            }
            else
            {
                rpMain.DataSource = dt;
                rpMain.DataBind();
            }
        }
        #endregion

        #region 检索事件处理
        /// <summary>
        /// Sends the trimmed price boxes as raw query values plus an empty keyword, then ends this
        /// request. The next GET rebuilds the filter from that URL alone, so an earlier category or
        /// keyword is not part of it.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string keywords = "";
            string minPrice = txtMinPrice.Text.Trim();
            string maxPrice = txtMaxPrice.Text.Trim();

            Response.Redirect(Request.CurrentExecutionFilePath + "?minPrice=" + minPrice + "&maxPrice=" + maxPrice + "&keywords=" + Server.UrlEncode(keywords), true);
        }
        #endregion

        /// <summary>
        /// 产品图片
        /// </summary>
        /// <param name="itemImage"></param>
        /// <returns></returns>
        protected string ShowItemImage(string itemImage)
        {
            // Images come from the m subfolder of the gift root folder, e.g. root/m/a.jpg; an
            // empty name falls back to a fixed placeholder image.
            if (!string.IsNullOrEmpty(itemImage))
            {
                string pictureUrl = ResourceConfig.GetGiftRootFolder() + "/m/" + itemImage;
                return "<img class=\"giftImage\" src=\"" + pictureUrl + "\" />";
            }
            else
            {
                return "<img src=\"/app_themes/images/itemimage/noImage.jpg\" />";
            }
        }
    }
}
