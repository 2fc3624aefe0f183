/*
 * Provides the base page and code-behind classes for a portal's article, charge item, teacher and
 * shop pages, plus an ad click handler and two pages that only forward to other pages. Every page
 * class except BasePage itself derives from BasePage, whose OnInit runs before any Page_Load,
 * stops the request when the portal is disabled and loads the shared portal configuration from the
 * application cache. On the first request, each list page builds a SQL filter, a sort string and a
 * pager base URL from the query string, and keeps them in ViewState. It then counts the matching
 * rows, builds navigation HTML, and binds one page of rows to a Repeater named rpMain or writes a
 * no-data message into lblHidden. Error exits write a plain message and call Response.End, which
 * aborts the request, so code after those calls does not run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;

using PRINENOR.Utils;
using PRINENOR.FX.WebBase;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;
using PRINENOR.BizComponents.SystemBasic.Entities.Enums;
using PRINENOR.BizComponents.CommonEntities.Enums;
using PRINENOR.Modules.MobileVerify;

using PRINENOR.Modules.Portal.Core;
using PRINENOR.Modules.Portal.Core.Models.CM;
using PRINENOR.Modules.Portal.Core.Business.CM;

using PRINENOR.BizComponents.Member.Entities;
using PRINENOR.BizComponents.Member.API;
using PRINENOR.BizComponents.CommonEntities;
using PRINENOR.BizComponents.Biz.Entities;

namespace PRINENOR.Modules.Portal.TemplateBase.Pages
{
    /// <summary>
    /// 基类
    /// </summary>
    public class BasePage : PRINENOR.FX.WebBase.BasePage
    {
        #region 属性

        /// <summary>
        /// 物理根目录
        /// </summary>
        public string PortalRoot
        {
            get
            {
                // Holds the same value as Config.PortalRoot; PortalRoot_Mobile appends to it,
                // giving "/portal/mobile".
                return "/portal";
            }
        }

        /// <summary>
        /// 物理根目录_手机门户
        /// </summary>
        public string PortalRoot_Mobile
        {
            get
            {
                return PortalRoot + "/mobile";
            }
        }

        /// <summary>
        /// Assigned only in OnInit, so PortalConfig is null until base.OnInit has run; Page_Load
        /// handlers such as Items rely on that order.
        /// </summary>
        private Core.Config.SystemConfig _PortalConfig;
        /// <summary>
        /// 门户参数配置
        /// </summary>
        public Core.Config.SystemConfig PortalConfig
        {
            get
            {
                return _PortalConfig;
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// Runs for every derived page before its Page_Load: it checks that the portal is enabled,
        /// then makes sure _PortalConfig is loaded.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Response.End aborts the request here, so a closed portal never reaches the config
            // loading or any page logic.
            if (!SystemConfig.BizConfigInfo.Portal_Enabled)
            {
                Response.Write("网站已关闭！");
                Response.End();
            }

            string sPageConfig = "var pageName='" + Request.CurrentExecutionFilePath + "';"
                           + "portalRoot='" + PortalRoot + "';"
                           + "portalRoot_Mobile='" + PortalRoot_Mobile + "'";

            // The application cache is shared by all requests, so the configuration is loaded once
            // and reused until the entry expires; a miss returns null and triggers a fresh load.
            _PortalConfig = (Core.Config.SystemConfig)Cache["PORTAL_BIZCONFIG"];
            if (_PortalConfig == null)
            {
                Core.Config.SystemConfig.Load(out _PortalConfig);

                // The last argument is a sliding expiration, so every read within 20 minutes keeps
                // the entry alive; it is reloaded only after 20 minutes without use.
                Cache.Insert("PORTAL_BIZCONFIG", _PortalConfig, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(20));
            }
        }

        /// <summary>
        /// Writes a bare "ok" body for script callers; Response.End stops the request, so callers
        /// get no control back.
        /// </summary>
        protected void ResponseOk()
        {
            Response.Write("ok");
            Response.End();
        }

        /// <summary>
        /// Writes the given text as the whole response body and ends the request, like ResponseOk.
        /// </summary>
        protected void ResponseError(string errorInfo)
        {
            Response.Write(errorInfo);
            Response.End();
        }

        /// <summary>
        /// Writes a fixed "error" body and ends the request.
        /// </summary>
        protected void ResponseError()
        {
            Response.Write("error");
            Response.End();
        }
        #endregion
    }

    /// <summary>
    /// 文章列表
    /// </summary>
    public class Article_List : BasePage
    {
        #region 属性

        /// <summary>
        /// These ViewState-backed properties are written on the first request and restored from
        /// ViewState on postback. Reading one before it is set throws, because of the cast or the
        /// ToString call on a missing entry.
        /// </summary>
        public int RdCnt
        {
            get
            {
                return (int)ViewState["RdCnt"];
            }
            set
            {
                ViewState["RdCnt"] = value;
            }
        }

        public string PageInfo
        {
            get
            {
                return ViewState["PageInfo"].ToString();
            }
            set
            {
                ViewState["PageInfo"] = value;
            }
        }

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
        #endregion

        #region 业务对象
        public ArticleCategory category = new ArticleCategory();
        Article article = new Article();
        #endregion

        /// <summary>
        /// Filled only on the first request; on postback it stays null, because Page_Load skips the
        /// lookup.
        /// </summary>
        public ArticleCategoryInfo categoryInfo;

        /// <summary>
        /// Defaults to 30 rows per page; a valid pageSize query value replaces it.
        /// </summary>
        public int pageSize = 30;
        public int currPage = 1;

        int categoryID;

        #region 方法

        /// <summary>
        /// Validates the CategoryID and Page query values. On the first request, it composes
        /// SqlCondition, OrderBy and PageName step by step, asks the pager for the record count and
        /// navigation, and binds the current page.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A value of -1 marks a missing or invalid CategoryID; the request ends here with a
            // message.
            categoryID = context.GetIntFromQueryString("CategoryID");
            if (categoryID == -1)
            {
                Response.Write("参数[CategoryID]的值无效！");
                Response.End();
            }

            // A missing or invalid Page value falls back to the first page.
            currPage = context.GetIntFromQueryString("Page");
            if (currPage == -1)
            {
                currPage = 1;
            }

            // Everything below runs only on the first request; on postback the ViewState values
            // persist and nothing is rebound here.
            if (!Page.IsPostBack)
            {
                IfSearch = false;
                SqlCondition = "Status='2'";
                OrderBy = "Is_SetTop DESC,Article_ID DESC";

                PageName = Request.CurrentExecutionFilePath + "?";

                categoryInfo = category.GetEntity(categoryID);
                // A Category_ID of 0 on the returned entity is treated the same as no entity, and
                // the request ends.
                if (categoryInfo == null || categoryInfo.Category_ID == 0)
                {
                    Response.Write("该分类不存在或已经删除！");
                    Response.End();
                }

                // A leaf category filters on its own ID; any other category also takes in the
                // categories whose path contains it.
                if (categoryInfo.IsLastNode == 1)
                {
                    SqlCondition += " AND Category_ID=" + categoryID;

                    PageName += "&categoryID=" + categoryID;
                    IfSearch = true;
                }
                else
                {
                    // Matches categories whose Category_Path contains the ID framed by pipes. For
                    // categoryID 5 the pattern is '%|5|%', which matches a path with "|5|" inside
                    // it but not one containing "|15|".
                    List<ArticleCategoryInfo> subcategoryList = category.GetList("Category_Path LIKE '%|" + categoryID.ToString() + "|%'", "Order_Index ASC");
                    List<string> subcategoryIDList = new List<string>();
                    foreach (ArticleCategoryInfo categoryInfo1 in subcategoryList)
                    {
                        subcategoryIDList.Add(categoryInfo1.Category_ID.ToString());
                    }
                    // For categoryID 5 with subcategories 7 and 9, this appends " AND (
                    // Category_ID=5 OR Category_ID IN(7,9))".
                    string condition1 = " AND ( Category_ID=" + categoryID.ToString() + " OR Category_ID IN(" + string.Join(",", subcategoryIDList.ToArray()) + "))";
                    SqlCondition += condition1;

                    PageName += "&categoryID=" + categoryID;
                    IfSearch = true;
                }

                // The keyword goes into a LIKE pattern with single quotes doubled, and is
                // URL-encoded in PageName so later page links keep the same search.
                string keyWords = SecurityHelper.FiltrateSqlInjectionCharacters(Request.QueryString["keywords"]);
                if (!String.IsNullOrEmpty(keyWords))
                {
                    SqlCondition += " AND Title LIKE '%" + keyWords.Replace("'", "''") + "%'";
                    PageName += "&keywords=" + Server.UrlEncode(keyWords);
                    IfSearch = true;
                }

                string orderBy = SecurityHelper.FiltrateSqlInjectionCharacters(Request.QueryString["orderBy"]);
                // Only letters, digits, underscores, whitespace, commas and pipes pass. Pipes
                // stand for spaces, so "Article_ID|DESC" becomes the sort "Article_ID DESC".
                if (!String.IsNullOrEmpty(orderBy) && Regex.IsMatch(orderBy, @"^[\w\s,|]+$"))
                {
                    orderBy = orderBy.Replace("|", " ");
                    OrderBy = orderBy;
                    IfSearch = true;
                    PageName += "&orderBy=" + orderBy;
                }

                // Any value other than -1 replaces the default page size and is carried in
                // PageName.
                int pageSizeParam = context.GetIntFromQueryString("pageSize");
                if (pageSizeParam != -1)
                {
                    this.pageSize = pageSizeParam;
                    IfSearch = true;
                    PageName += "&pageSize=" + pageSizeParam;
                }

                // In this class the category branch above always sets IfSearch, so PageName always
                // ends with "&", for example "/portal/article_list.aspx?&categoryID=5&".
                if (IfSearch)
                {
                    PageName += "&";
                }

                int maxPageCount = 10;

                HiddenField hfDeviceType = FindControl("hfDeviceType") as HiddenField;
                if (hfDeviceType != null)
                {
                    // A device type of "2" shows at most 5 page links instead of 10; the page size
                    // is left as it is here.
                    if (hfDeviceType.Value == "2")
                    {
                        maxPageCount = 5;
                    }
                }

                PRINENOR.Controls.Pager.Creator pagerCreator = new PRINENOR.Controls.Pager.Creator();
                // The count uses the same SqlCondition as the data query, so the totals match the
                // listed rows. currPage is passed by ref, so ShowPageNavigation can change it
                // before BindData reads it.
                RdCnt = pagerCreator.GetRdCnt(article.GetDataListCnt(SqlCondition));
                PageInfo = pagerCreator.ShowPageNavigation(ref currPage, RdCnt, pageSize, maxPageCount, PageName, "");

                BindData(currPage);
            }
        }

        /// <summary>
        /// Fetches the page number held in the currPage field, which ShowPageNavigation may have
        /// adjusted, using the filter and sort stored in ViewState.
        /// </summary>
        private void BindData(int currPage)
        {
            DataTable dt = article.GetDataList(this.currPage, pageSize, SqlCondition, OrderBy);

            Repeater rp = FindControl("rpMain") as Repeater;
            if (rp != null)
            {
                // An empty or null result leaves the Repeater unbound and shows a no-data block in
                // lblHidden, if the template has that label.
                if (dt != null && dt.Rows.Count > 0)
                {
                    rp.DataSource = dt;
                    rp.DataBind();
                }
                else
                {
                    Label lblHidden = FindControl("lblHidden") as Label;
                    if (lblHidden != null)
                    {
                        lblHidden.Text = "<div class='nodata'>暂无数据.</div>";
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// 基类_会员权限
    /// </summary>
    public class BasePage_Member : BasePage
    {
        # region 属性
        /// <summary>
        /// Starts empty and is replaced by the out value of MemberIsLogon in OnInit.
        /// </summary>
        private string memberID = "";
        protected string MemberID
        {
            get
            {
                return memberID;
            }
        }

        private string memberName = "";
        protected string MemberName
        {
            get
            {
                return memberName;
            }
        }

        #endregion

        /// <summary>
        /// Runs the BasePage checks and config loading first, then requires a logged-in member
        /// before any Page_Load of a derived page.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            if (!SystemConfig.BizConfigInfo.Portal_Enabled)
            {
                Response.Write("网站已关闭！");
                Response.End();
            }

            // The out parameters fill memberID and memberName. When no member is logged in, the
            // redirect with endResponse true stops the request.
            if (!Core.Membership.MemberIsLogon(out memberID, out memberName))
            {
                Response.Redirect("/shop/member/login.aspx", true);
            }
        }
    }
}
namespace PRINENOR.Modules.Portal.TemplateBase
{
    /// <summary>
    /// 网站配置参数
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Same value as BasePage.PortalRoot, available without a page instance.
        /// </summary>
        public const string PortalRoot = "/portal";
    }
}
namespace PRINENOR.Modules.Portal.TemplateBase.Pages
{
    /// <summary>
    /// 文章内容2
    /// </summary>
    public class Article_View : BasePage
    {
        #region 业务对象

        protected ArticleInfo articleInfo = new ArticleInfo();
        Article article = new Article();

        #endregion

        private int articleID;

        #region 方法

        /// <summary>
        /// Requires a valid articleID. On the first request it loads the article and counts a hit
        /// only when the article exists.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            articleID = context.GetIntFromQueryString("articleID");
            if (articleID == -1)
            {
                Response.Write("参数[articleID]的值无效！");
                Response.End();
            }

            if (!Page.IsPostBack)
            {
                articleInfo = article.GetEntity(articleID);
                // An Article_ID of 0 marks a missing article, so no hit is recorded for it.
                if (articleInfo != null && articleInfo.Article_ID != 0)
                {
                    article.UpdateHits(articleID);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// 项目列表
    /// </summary>
    public class Item_List_FromShop : BasePage
    {
        #region 属性

        /// <summary>
        /// pageSize starts at 30, but the query string or the device type check can change it;
        /// currPage defaults to 1.
        /// </summary>
        public int pageSize = 30;
        public int currPage = 1;

        public int RdCnt
        {
            get
            {
                return (int)ViewState["RdCnt"];
            }
            set
            {
                ViewState["RdCnt"] = value;
            }
        }

        public string PageInfo
        {
            get
            {
                return ViewState["PageInfo"].ToString();
            }
            set
            {
                ViewState["PageInfo"] = value;
            }
        }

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
        #endregion

        public ChargeItemCategoryInfo categoryInfo;

        string categoryID;

        #region 方法

        /// <summary>
        /// Builds the item list like Article_List, but filters by a string category code and adds
        /// fixed status, release and item filters.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The category code is a string and is not required; an empty or unknown code simply
            // leaves out the category filter.
            categoryID = PRINENOR.Utils.SecurityHelper.FiltrateSqlInjectionCharacters(context.GetStringFromQueryString("categoryID"));
            currPage = context.GetIntFromQueryString("Page");
            if (currPage == -1)
            {
                currPage = 1;
            }

            if (!Page.IsPostBack)
            {
                IfSearch = false;
                // Casting the enum to int and formatting with "d" yields its numeric value as
                // text, so the condition compares against a quoted number.
                SqlCondition = "Status='" + ((int)DictDataStatus.Active).ToString("d") + "'";
                SqlCondition += " AND Is_ReleasedToPortal='" + ((int)YesNo.Yes).ToString("d") + "'";
                // 强行排除特定的隐藏项目
                SqlCondition += " AND Item_Code<>'00000'";
                SqlCondition += " AND Item_Code<>'00001'";
                SqlCondition += " AND Item_Code<>'00002'";
                // 强行排除1类特定项目
                SqlCondition += " AND Item_Type<>'" + ((int)ChargeItem.ItemType.SystemUse).ToString("d") + "'";

                OrderBy = "RID ASC";

                PageName = Request.CurrentExecutionFilePath + "?";

                categoryInfo = PRINENOR.BizComponents.SystemBasic.DataInterface.ChargeItemCategory.GetEntity(categoryID);
                // Only a category with a non-empty Category_Code adds a filter; otherwise every
                // released item is listed and PageName carries no categoryID.
                if (categoryInfo != null && !String.IsNullOrEmpty(categoryInfo.Category_Code))
                {
                    // IsLastNode is text here and is compared with the numeric string form of
                    // YesNo.Yes.
                    if (categoryInfo.IsLastNode == YesNo.Yes.ToString("d"))
                    {
                        SqlCondition += " AND Category_Code='" + categoryID.Replace("'", "''") + "'";
                        IfSearch = true;
                        PageName += "&categoryID=" + categoryID;
                    }
                    else
                    {
                        List<string> subcategoryList = new List<string>();
                        // Quotes in the code are doubled before it goes into the path pattern and
                        // into each quoted IN list entry.
                        DataTable dt = PRINENOR.BizComponents.SystemBasic.DataInterface.ChargeItemCategory.GetDataList("Category_Path LIKE '%|" + categoryID.Replace("'", "''") + "|%'", "Order_Index ASC");
                        foreach (DataRow dr in dt.Rows)
                        {
                            string strSubcate = dr["Category_Code"].ToString();
                            subcategoryList.Add("'" + strSubcate.Replace("'", "''") + "'");
                        }
                        // With no matching subcategories, no category filter is added, yet
                        // categoryID still goes into PageName.
                        if (subcategoryList.Count > 0)
                        {
                            SqlCondition += " AND (Category_Code='" + categoryID.Replace("'", "''") + "' OR Category_Code IN(" + string.Join(",", subcategoryList.ToArray()) + "))";
                            IfSearch = true;
                        }
                        PageName += "&categoryID=" + categoryID;
                    }
                }

                string keyWords = SecurityHelper.FiltrateSqlInjectionCharacters(Request.QueryString["keywords"]);
                if (!String.IsNullOrEmpty(keyWords))
                {
                    // Unlike in Article_List, a keyword alone does not set IfSearch, so it does
                    // not force the trailing "&".
                    SqlCondition += " AND Item_Name LIKE '%" + keyWords.Replace("'", "''") + "%'";
                    PageName += "&keywords=" + Server.UrlEncode(keyWords);
                }

                string orderBy = SecurityHelper.FiltrateSqlInjectionCharacters(Request.QueryString["orderBy"]);
                if (!String.IsNullOrEmpty(orderBy) && Regex.IsMatch(orderBy, @"^[\w\s,|]+$"))
                {
                    orderBy = orderBy.Replace("|", " ");
                    OrderBy = orderBy;
                    IfSearch = true;
                    PageName += "&orderBy=" + orderBy;
                }

                int pageSizeParam = context.GetIntFromQueryString("pageSize");
                if (pageSizeParam != -1)
                {
                    this.pageSize = pageSizeParam;
                    IfSearch = true;
                    PageName += "&pageSize=" + pageSizeParam;
                }

                if (IfSearch)
                {
                    PageName += "&";
                }

                int maxPageCount = 10;

                HiddenField hfDeviceType = FindControl("hfDeviceType") as HiddenField;
                if (hfDeviceType != null)
                {
                    // On device type "2", the page size of 18 overrides any pageSize query value,
                    // because this runs after it.
                    if (hfDeviceType.Value == "2")
                    {
                        maxPageCount = 5;
                        pageSize = 18;
                    }
                }

                PRINENOR.Controls.Pager.Creator pagerCreator = new PRINENOR.Controls.Pager.Creator();
                // Counts with the same filter used by LoadItems, and lets the pager adjust
                // currPage by ref.
                RdCnt = pagerCreator.GetRdCnt(PRINENOR.BizComponents.SystemBasic.DataInterface.ChargeItem.GetDataListCnt(SqlCondition));
                PageInfo = pagerCreator.ShowPageNavigation(ref currPage, RdCnt, pageSize, maxPageCount, PageName, "");

                LoadItems(currPage);
            }
        }

        /// <summary>
        /// Reads the page number from the currPage field and binds one page of charge items, or
        /// shows the no-data label.
        /// </summary>
        private void LoadItems(int currPage)
        {
            DataTable dt = PRINENOR.BizComponents.SystemBasic.DataInterface.ChargeItem.GetDataList(this.currPage, pageSize, SqlCondition, OrderBy);

            Repeater rp = FindControl("rpMain") as Repeater;
            if (rp != null)
            {
                if (dt != null && dt.Rows.Count > 0)
                {
                    rp.DataSource = dt;
                    rp.DataBind();
                }
                else
                {
                    Label lblHidden = FindControl("lblHidden") as Label;
                    if (lblHidden != null)
                    {
                        lblHidden.Text = "<div class='nodata'>暂无数据.</div>";
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// 项目信息
    /// </summary>
    public class Item_View_FromShop : BasePage
    {
        public ChargeItemInfo itemInfo = new ChargeItemInfo();

        private int itemID;

        #region 方法

        protected void Page_Load(object sender, EventArgs e)
        {
            // Any act value ends Page_Load at once: no itemID check and no lookup run, and
            // itemInfo stays a new empty instance.
            string act = Request.QueryString["act"];
            if (!string.IsNullOrEmpty(act))
            {
                return;
            }

            itemID = context.GetIntFromQueryString("itemID");
            if (itemID == -1)
            {
                Response.Write("参数[itemID]的值无效！");
                Response.End();
            }

            if (!Page.IsPostBack)
            {
                itemInfo = PRINENOR.BizComponents.SystemBasic.DataInterface.ChargeItem.GetEntity(itemID);
                // An RID of 0 marks a missing item, and the request ends with a message.
                if (itemInfo == null || itemInfo.RID == 0)
                {
                    Response.Write("该项目不存在或已删除！");
                    Response.End();
                }
            }
        }
        #endregion
    }
}
namespace PRINENOR.Modules.Portal.TemplateBase.Pages
{
    /// <summary>
    /// 项目列表
    /// </summary>
    public class Items : BasePage
    {
        #region 方法

        protected void Page_Load(object sender, EventArgs e)
        {
            // Picks the list page from the cached portal config: "1" and "2" transfer with form
            // and query string kept. Any other value leaves this page to render itself.
            switch (PortalConfig.BizConfigInfo.Product_DataFrom)
            {
                case "1":
                    Server.Transfer("item_list_fromLocal.aspx", true);
                    break;
                case "2":
                    Server.Transfer("item_list_fromShop.aspx", true);
                    break;
            }
        }
        #endregion
    }

    /// <summary>
    /// 教师列表
    /// </summary>
    public class Teacher_List : BasePage
    {
        #region 属性

        public int RdCnt
        {
            get
            {
                return (int)ViewState["RdCnt"];
            }
            set
            {
                ViewState["RdCnt"] = value;
            }
        }

        public string PageInfo
        {
            get
            {
                return ViewState["PageInfo"].ToString();
            }
            set
            {
                ViewState["PageInfo"] = value;
            }
        }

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
        #endregion

        #region 业务对象

        public TeacherCategory category = new TeacherCategory();
        Teacher product = new Teacher();
        #endregion

        public TeacherCategoryInfo categoryInfo;

        public int pageSize = 30;
        public int currPage = 1;

        int categoryID;

        #region 方法

        protected void Page_Load(object sender, EventArgs e)
        {
            // Unlike the other list pages, -1 is allowed here and means no category filter.
            categoryID = context.GetIntFromQueryString("CategoryID");

            currPage = context.GetIntFromQueryString("Page");
            if (currPage == -1)
            {
                currPage = 1;
            }

            if (!Page.IsPostBack)
            {
                IfSearch = false;
                SqlCondition = "Status='2'";  //查询已经审核的项目
                OrderBy = "RID ASC";

                PageName = Request.CurrentExecutionFilePath + "?";

                categoryInfo = category.GetEntity(categoryID);

                // The category filter and PageName entry are added only when the ID is valid and
                // the lookup returns a real category.
                if (categoryID != -1 && categoryInfo != null && categoryInfo.Category_ID != 0)
                {
                    SqlCondition += " AND Category_ID=" + categoryID;
                    PageName += "&categoryID=" + categoryID;
                }

                string keyWords = SecurityHelper.FiltrateSqlInjectionCharacters(Request.QueryString["keywords"]);
                if (!String.IsNullOrEmpty(keyWords))
                {
                    // The keyword filter goes into SqlCondition and PageName but does not set
                    // IfSearch.
                    SqlCondition += " AND Teacher_Name LIKE '%" + keyWords.Replace("'", "''") + "%'";
                    PageName += "&keywords=" + Server.UrlEncode(keyWords);
                }

                string orderBy = SecurityHelper.FiltrateSqlInjectionCharacters(Request.QueryString["orderBy"]);
                if (!String.IsNullOrEmpty(orderBy) && Regex.IsMatch(orderBy, @"^[\w\s,|]+$"))
                {
                    orderBy = orderBy.Replace("|", " ");
                    OrderBy = orderBy;
                    IfSearch = true;
                    PageName += "&orderBy=" + orderBy;
                }

                int pageSizeParam = context.GetIntFromQueryString("pageSize");
                if (pageSizeParam != -1)
                {
                    this.pageSize = pageSizeParam;
                    IfSearch = true;
                    PageName += "&pageSize=" + pageSizeParam;
                }

                // Only orderBy and pageSize set IfSearch here. For example, "?keywords=x" alone
                // gives PageName "/path?&keywords=x" with no trailing "&".
                if (IfSearch)
                {
                    PageName += "&";
                }

                int maxPageCount = 10;

                HiddenField hfDeviceType = FindControl("hfDeviceType") as HiddenField;
                if (hfDeviceType != null)
                {
                    // On device type "2", 5 page links and 18 rows per page are used, overriding
                    // any pageSize query value.
                    if (hfDeviceType.Value == "2")
                    {
                        maxPageCount = 5;
                        pageSize = 18;
                    }
                }

                PRINENOR.Controls.Pager.Creator pagerCreator = new PRINENOR.Controls.Pager.Creator();
                RdCnt = pagerCreator.GetRdCnt(product.GetDataListCnt(SqlCondition));
                PageInfo = pagerCreator.ShowPageNavigation(ref currPage, RdCnt, pageSize, maxPageCount, PageName, "");

                LoadTeachers(currPage);
            }
        }

        /// <summary>
        /// Reads the page number from the currPage field, which the pager may have adjusted, and
        /// binds one page of teachers or shows the no-data label.
        /// </summary>
        private void LoadTeachers(int currPage)
        {
            DataTable dt = product.GetDataList(this.currPage, pageSize, SqlCondition, OrderBy);

            Repeater rp = FindControl("rpMain") as Repeater;
            if (rp != null)
            {
                if (dt != null && dt.Rows.Count > 0)
                {
                    rp.DataSource = dt;
                    rp.DataBind();
                }
                else
                {
                    Label lblHidden = FindControl("lblHidden") as Label;
                    if (lblHidden != null)
                    {
                        lblHidden.Text = "<div class='nodata'>暂无数据.</div>";
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// 教师信息2
    /// </summary>
    public class Teacher_View : BasePage
    {
        #region 业务对象

        public TeacherInfo teacherInfo = new TeacherInfo();
        public Teacher teacher = new Teacher();

        #endregion

        private int teacherID;

        #region 方法

        /// <summary>
        /// Requires a valid teacherID and, on the first request, ends the request with a message
        /// when no record with a non-zero RID is found.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            teacherID = context.GetIntFromQueryString("teacherID");
            if (teacherID == -1)
            {
                Response.Write("参数[teacherID]的值无效！");
                Response.End();
            }

            if (!Page.IsPostBack)
            {
                teacherInfo = teacher.GetEntity(teacherID);
                if (teacherInfo == null || teacherInfo.RID == 0)
                {
                    Response.Write("该记录不存在或已删除！");
                    Response.End();
                }
            }
        }
        #endregion
    }


    /// <summary>
    /// 教师列表
    /// </summary>
    public class Teachers : BasePage
    {
        #region 方法

        protected void Page_Load(object sender, EventArgs e)
        {
            // Always transfers to the teacher list page, keeping form and query string.
            Server.Transfer("teacher_list.aspx", true);
        }
        #endregion
    }

    /// <summary>
    /// 广告点击
    /// </summary>
    public class Ad_Click : BasePage
    {
        #region 方法

        /// <summary>
        /// Validates the ad ID, checks that the ad exists, increments its hit count, then redirects
        /// to its link when one is set.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            int adID = context.GetIntFromQueryString("adID");
            if (adID == -1)
            {
                Response.Write("参数[adID]的值无效！");
                Response.End();
            }

            Ad bp = new Ad();
            AdInfo info = bp.GetEntity(adID);
            // Response.End throws ThreadAbortException; the when filter lets that exception pass
            // through, so only other failures are reported as load errors.
            try
            {
                if (info == null || info.Ad_ID == 0)
                {
                    Response.Write("该广告不存在或已经删除!");
                    Response.End();
                }
            }
            catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
            {
                Response.Write("加载广告信息失败：" + ex.Message);
                Response.End();
            }

            // This catch has no filter, so any failure in UpdateHits ends the request with a
            // message before the redirect.
            try
            {
                bp.UpdateHits(adID);
            }
            catch (Exception ex)
            {
                Response.Write("更新广告统计信息失败：" + ex.Message);
                Response.End();
            }

            // An ad with an empty link gets its hit counted but no redirect, and the page renders
            // normally.
            if (!string.IsNullOrEmpty(info.Ad_Link))
            {
                Response.Redirect(info.Ad_Link, true);
            }
        }
        #endregion
    }
}
namespace PRINENOR.Modules.Portal.TemplateBase.Pages
{
    /// <summary>
    /// 连锁机构列表
    /// </summary>
    public class Shops : BasePage
    {
        /// <summary>
        /// Set on the first request from the first active shop by Shop_Code, for use in the page
        /// output.
        /// </summary>
        public string firstShopAddress;
        public string firstShopProvince;
        public int shopCount = 0;

        #region 方法

        protected void Page_Load(object sender, EventArgs e)
        {
            // Any act value is handled as a script request that returns a fragment or message
            // instead of the full page.
            string act = Request.QueryString["act"];
            if (!string.IsNullOrEmpty(act))
            {
                bool hasResult = false;
                string strReturn = null;
                switch (act)
                {
                    case "loadShops":
                        {
                            // Doubles single quotes in the province value, and uses an empty
                            // string when it is null, so a missing province matches every active
                            // shop.
                            string sql_con = PRINENOR.Utils.SecurityHelper.FiltrateSqlInjectionCharacters(Request["province"]);
                            sql_con = (sql_con ?? string.Empty).Replace("'", "''");
                            DataTable dt = PRINENOR.BizComponents.SystemBasic.DataInterface.Shop.GetDataList("Status='" + ((int)DictDataStatus.Active).ToString("d") + "' AND Province_Name LIKE '%" + sql_con + "%'", "Shop_Code ASC");
                            Repeater rp = FindControl("rpMain") as Repeater;
                            if (rp != null)
                            {
                                rp.DataSource = dt;
                                rp.DataBind();
                            }
                            if (dt == null || dt.Rows.Count == 0)
                            {
                                Response.Write("<div class='noData'>该地区暂无连锁机构！</div>");
                            }
                            else
                            {
                                // The bound Repeater is rendered to an HTML string and written as
                                // the whole response, instead of the page being rendered.
                                Response.Write(new Utils.Control().RenderControl(rp));
                            }
                            Response.End();
                            return;
                        }
                }

                // Reached only for act values that the switch does not handle; ResponseError then
                // returns a message naming the unknown act.
                if (hasResult)
                {
                    ResponseOk();
                }
                else
                {
                    if (!String.IsNullOrEmpty(act))
                    {
                        strReturn = "未知的参数值：act=" + act;
                    }
                    ResponseError(strReturn);
                }
                return;
            }
            if (!Page.IsPostBack)
            {
                // Loads all active shops sorted by Shop_Code; the first row supplies the address
                // fields.
                DataTable firstShopDt = PRINENOR.BizComponents.SystemBasic.DataInterface.Shop.GetDataList("Status='" + ((int)DictDataStatus.Active).ToString("d") + "'", "Shop_Code ASC");
                if (firstShopDt != null && firstShopDt.Rows.Count > 0)
                {
                    // Joins city, district and street address without separators into a single
                    // display string.
                    firstShopAddress = firstShopDt.Rows[0]["City_Name"].ToString() + firstShopDt.Rows[0]["District_Name"] + firstShopDt.Rows[0]["Shop_Address"];
                    firstShopProvince = firstShopDt.Rows[0]["Province_Name"].ToString();
                }
                shopCount = firstShopDt.Rows.Count;
                // With exactly one active shop, the list is skipped and the visitor is redirected
                // to that shop's detail page.
                if (shopCount == 1)
                {
                    Response.Redirect("shop_view.aspx?shopcode=" + firstShopDt.Rows[0]["Shop_Code"], true);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// 机构信息
    /// </summary>
    public class Shop_View : BasePage
    {
        public PRINENOR.BizComponents.SystemBasic.Entities.Models.ShopInfo shopInfo;

        #region 方法

        /// <summary>
        /// Requires a non-empty shopcode and, on the first request, ends with a message when the
        /// lookup returns nothing or a blank Shop_Code.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string code = context.GetStringFromQueryString("shopcode");
            if (String.IsNullOrEmpty(code))
            {
                Response.Write("参数[shopcode]的值无效！");
                Response.End();
            }

            if (!Page.IsPostBack)
            {
                shopInfo = PRINENOR.BizComponents.SystemBasic.DataInterface.Shop.GetEntity(code);
                if (shopInfo == null || String.IsNullOrEmpty(shopInfo.Shop_Code))
                {
                    Response.Write("该门店不存在或已经删除！");
                    Response.End();
                }
            }
        }
        #endregion
    }
}
