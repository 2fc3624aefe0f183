/*
 * Builds a paged product list from the local product store. On the first request it turns the
 * query-string values categoryID, keywords, orderBy, pageSize and Page into a SQL filter, a sort
 * clause and a base URL for page links, and keeps them in ViewState through the properties. A
 * pager then counts the matching rows and renders the navigation, and LoadProducts binds the
 * current page of rows to the rpMain repeater. A category filter takes in the category itself plus
 * every category whose path contains it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRINENOR.Modules.Portal.Core.Business.Commodity;
using PRINENOR.Modules.Portal.Core.Models.Commodity;

namespace PRINENOR.Modules.Portal.TemplateBase.Pages
{
    /// <summary>
    /// 显示商品列表的页面
    /// </summary>
    public class Item_List_FromLocal : BasePage
    {
        public ProductCategory category = new ProductCategory();
        private Product product = new Product();
        public ProductCategoryInfo categoryInfo;

        /// <summary>
        /// 每页显示的记录数
        /// </summary>
        public int pageSize = 30;
        /// <summary>
        /// 当前页
        /// </summary>
        public int currPage = 1;
        /// <summary>
        /// 记录总数
        /// </summary>
        public int RdCnt
        {
            // The cast from ViewState throws if nothing has been stored yet. Page_Load sets this
            // on the first request, and ViewState carries it across postbacks.
            get
            {
                return (int)ViewState["RdCnt"];
            }
            set
            {
                ViewState["RdCnt"] = value;
            }
        }
        /// <summary>
        /// 页码信息
        /// </summary>
        public string PageInfo
        {
            get
            {
                // Calling ToString on the ViewState entry fails while it is still null, so this
                // must be set before it is read.
                return ViewState["PageInfo"].ToString();
            }
            set
            {
                ViewState["PageInfo"] = value;
            }
        }
        /// <summary>
        /// 页面名字
        /// </summary>
        public string PageName
        {
            get
            {
                return ViewState["PageName"].ToString();
            }
            set
            {
                ViewState["PageName"] = value;
            }
        }
        /// <summary>
        /// A WHERE fragment that starts as Status='2' and gets " AND ..." clauses appended. The
        /// same text feeds both the row count and the page query, so the navigation matches the
        /// rows shown.
        /// </summary>
        public string SqlCondition
        {
            get
            {
                return ViewState["SqlCondition"].ToString();
            }
            set
            {
                ViewState["SqlCondition"] = value;
            }
        }
        public string KeyWords
        {
            get
            {
                return ViewState["KeyWords"].ToString();
            }
            set
            {
                ViewState["KeyWords"] = value;
            }
        }
        /// <summary>
        /// Set to true only by an accepted orderBy or pageSize, not by keywords; when true,
        /// PageName gets a trailing "&amp;".
        /// </summary>
        public bool IfSearch
        {
            get
            {
                return (bool)ViewState["IfSearch"];
            }
            set
            {
                ViewState["IfSearch"] = value;
            }
        }
        /// <summary>
        /// 排序
        /// </summary>
        public string OrderBy
        {
            get
            {
                return ViewState["OrderBy"].ToString();
            }
            set
            {
                ViewState["OrderBy"] = value;
            }
        }
        /// <summary>
        /// Holds -1 when the query string gives no usable categoryID, which means no category
        /// filter.
        /// </summary>
        private int categoryID;

        protected void Page_Load(object sender, EventArgs e)
        {
            categoryID = context.GetIntFromQueryString("categoryID");
            // A missing or invalid Page value falls back to the first page.
            currPage = context.GetIntFromQueryString("Page");
            if (currPage == -1)
            {
                currPage = 1;
            }
            if (!Page.IsPostBack)
            {
                IfSearch = false;
                SqlCondition = "Status='2'";
                OrderBy = "Product_ID ASC";
                // The base URL for page links starts as the page path plus "?", and each filter
                // appends "&name=value", giving for example "?&categoryID=5&keywords=pen".
                PageName = Request.CurrentExecutionFilePath + "?";
                Literal literalLocation = this.FindControl("literalLocation") as Literal;
                //根据分类ID后去分类的信息，同时判断传过来的分类ID是否正确
                //如果存在则根据分类的级别来获取商品
                if (categoryID != -1)
                {
                    categoryInfo = category.GetEntity(categoryID);
                    if (categoryInfo == null || categoryInfo.Category_ID == 0)
                    {
                        Response.Write("该分类不存在或已经删除！");
                        Response.End();
                    }
                    if (literalLocation != null)
                    {
                        literalLocation.Text = categoryInfo.Category_Name;
                    }
                    // A leaf category only needs to match its own ID.
                    if (categoryInfo.IsLastNode == 1)//如果是最后节点
                    {
                        SqlCondition += " AND ProductCategory_ID=" + categoryID;
                        PageName += "&categoryID=" + categoryID;
                    }
                    else//如果不是最后节点,加上该节点下所有最后节点的ID列表
                    {
                        // For a non-leaf category, every category whose Category_Path contains
                        // "|ID|" is gathered. For ID 5, the pattern '%|5|%' matches a path such as
                        // "|1|5|12|", and the IDs found are joined into the IN list next to 5
                        // itself.
                        List<ProductCategoryInfo> nodeList = category.GetList("Category_Path LIKE '%|" + categoryID + "|%'", "Order_Index ASC");
                        List<string> nodeIDList = new List<string>();
                        foreach (ProductCategoryInfo node in nodeList)
                        {
                            nodeIDList.Add(node.Category_ID.ToString());
                        }
                        SqlCondition += " AND (ProductCategory_ID=" + categoryID + " OR ProductCategory_ID IN(" + string.Join(",", nodeIDList.ToArray()) + "))";
                        PageName += "&categoryID=" + categoryID;
                    }
                }
                else
                {
                    if (literalLocation != null)
                    {
                        literalLocation.Text = "全部";
                    }
                }
                //根据关键词检索
                string keywords = PRINENOR.Utils.SecurityHelper.FiltrateSqlInjectionCharacters(Request.QueryString["keywords"]);

                if (!String.IsNullOrEmpty(keywords))
                {
                    SqlCondition += " AND Product_Name LIKE '%" + keywords.Replace("'", "''") + "%'";
                    // The encoded keywords are added to PageName so that page links repeat the
                    // same search.
                    PageName += "&keywords=" + Server.UrlEncode(keywords);
                }
                string orderBy = PRINENOR.Utils.SecurityHelper.FiltrateSqlInjectionCharacters(Request.QueryString["orderBy"]);
                // A sort is taken only if it passes IsSafeOrderBy. A '|' stands for a space, so
                // "Price|DESC,Product_ID" becomes "Price DESC,Product_ID".
                if (!String.IsNullOrEmpty(orderBy) && IsSafeOrderBy(orderBy))
                {
                    orderBy = orderBy.Replace("|", " ");
                    OrderBy = orderBy;
                    IfSearch = true;
                    PageName += "&orderBy=" + orderBy;
                }

                //根据站点是否是手机站进行调整各个数据
                int newPageSize = context.GetIntFromQueryString("pageSize");
                if (newPageSize != -1)
                {
                    pageSize = newPageSize;
                    IfSearch = true;
                    PageName += "&pageSize=" + newPageSize;
                }
                if (IfSearch == true)
                {
                    PageName += "&";
                }
                //首页显示的页码总数，手机站调整显示的页码总数
                int showPages = 10;
                //由HiddenField 加载每页显示记录数
                HiddenField hfDevice = this.FindControl("hfDeviceType") as HiddenField;
                // This check runs after the query-string pageSize, so a device type of "2" wins:
                // pages of 18 rows with 5 page links.
                if (hfDevice != null && hfDevice.Value == "2")
                {
                    showPages = 5;
                    pageSize = 18;
                }
                //分页导航
                PRINENOR.Controls.Pager.Creator pager = new PRINENOR.Controls.Pager.Creator();
                RdCnt = pager.GetRdCnt(product.GetDataListCnt(SqlCondition));
                // currPage is passed by ref, so whatever value the pager leaves in it is the page
                // that LoadProducts fetches.
                PageInfo = pager.ShowPageNavigation(ref currPage, RdCnt, pageSize, showPages, PageName, "");
                LoadProducts(currPage);
            }

        }

        /// <summary>
        /// Accepts a comma-separated list of word-character column names, each optionally followed
        /// by a space or '|' and ASC or DESC, in any letter case. "Price|desc,Product_ID" matches,
        /// while "Price-1" or a trailing comma does not.
        /// </summary>
        private static bool IsSafeOrderBy(string orderBy)
        {
            return Regex.IsMatch(orderBy, @"^\w+([ |](ASC|DESC))?(,\w+([ |](ASC|DESC))?)*$", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// The query uses the field this.currPage rather than the parameter; Page_Load passes the
        /// same value to both.
        /// </summary>
        private void LoadProducts(int currPage)
        {
            DataTable dt = product.GetDataList(this.currPage, pageSize, SqlCondition, OrderBy);
            Repeater rpMain = this.FindControl("rpMain") as Repeater;
            if (rpMain != null)
            {
                // A null or empty result leaves the repeater unbound and puts a no-data message
                // into lblHidden instead.
                if (dt != null && dt.Rows.Count > 0)
                {
                    rpMain.DataSource = dt;
                    rpMain.DataBind();
                }
                else
                {
                    Label lbl = this.FindControl("lblHidden") as Label;
                    if (lbl != null)
                    {
                        lbl.Text = "<div class='nodata'>暂无数据.</div>";
                    }
                }
            }
        }
    }
}
