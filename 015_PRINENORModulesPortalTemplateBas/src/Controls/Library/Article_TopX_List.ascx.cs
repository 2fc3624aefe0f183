/*
 * Lists up to TopNum articles with Status '2', optionally only from one category, and binds them
 * to rpMain. ArticleData exposes the same table. When AutoShowFirstArticle is on and the request
 * has no articleID, the control redirects to the same URL with the first listed article's id
 * added. On the next request, code that reads articleID from the query string then finds a value.
 * The list is queried and bound before the redirect check, on every load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.Modules.Portal.Core.Business;
using PRINENOR.Modules.Portal.Core.Business.Basic;
using PRINENOR.Modules.Portal.Core.Business.CM;
using PRINENOR.Modules.Portal.Core.Business.Commodity;
using PRINENOR.Modules.Portal.Core.Models.CM;
using PRINENOR.Modules.Portal.Core.Models.Commodity;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.TemplateBase.Controls.Library
{
    public class Article_TopX_List : UserControlBase
    {
        #region 公共成员
        /// <summary>
        /// Public, so the markup can call into the same Article instance that runs the query.
        /// </summary>
        public Article article = new Article();
      #endregion

        #region 参数定义
        /// <summary>
        /// 0 means no category filter; any other value adds a Category_ID condition.
        /// </summary>
        public int _CategoryID = 0; // 负数表示为有效值
        public int _MaxLength = 18; // 格式化字符串的最大长度
        public int _TopNum = 10; // 抽取最新记录的条数
      
        public string _DetailPage = "article_view.aspx"; // 详细页面的相对路径
        public string _Target = "_blank"; // 详细页面打开方式
        /// <summary>
        /// Rows with a higher Is_SetTop come first, and within them the highest Article_ID comes
        /// first.
        /// </summary>
        public string _OrderBy = "Is_SetTop DESC,Article_ID DESC";
        private DataTable _ArticleData;

        /// <summary>
        /// Defaults to false; only when it is true can Page_Load redirect.
        /// </summary>
        public bool _AutoShowFirstArticle = false;//如果当前条列表没有ArticleID那么自动显示第一条文章


        public int CategoryID
        {
            get { return _CategoryID; }
            set { _CategoryID = value; }
        }

        public int MaxLength
        {
            get { return _MaxLength; }
            set { _MaxLength = value; }
        }

        public int TopNum
        {
            get { return _TopNum; }
            set { _TopNum = value; }
        }

        public string DetailPage
        {
            get { return _DetailPage; }
            set { _DetailPage = value; }
        }

        public string Target
        {
            get { return _Target; }
            set { _Target = value; }
        }

        public string OrderBy
        {
            get { return _OrderBy; }
            set { _OrderBy = value; }
        }



        public bool AutoShowFirstArticle
        {
            get { return _AutoShowFirstArticle; }
            set { _AutoShowFirstArticle = value; }
        }

        /// <summary>
        /// Read-only; it is null until Page_Load has run, and afterwards holds whatever the query
        /// returned.
        /// </summary>
        public DataTable ArticleData
        {
            get { return _ArticleData; }
        }


       
        #endregion

        #region 页面方法
        protected void Page_Load(object sender, EventArgs e)
        {
            string where = "Status='2'"; // 第一个查询条件后后面加上“and”
            string orderBy = OrderBy;

            // Example: CategoryID 7 gives "Status='2' AND Category_ID=7".
            if (CategoryID != 0)
            {
                where += " AND Category_ID=" + CategoryID;
            }

          
            DataTable dtbData = article.GetTopXDataList(TopNum, where, OrderBy);
            _ArticleData = dtbData;

            Repeater rpMain = this.FindControl("rpMain") as Repeater;
            if (rpMain != null)
            {
                rpMain.DataSource = dtbData;
                rpMain.DataBind();
            }

            if (_AutoShowFirstArticle)
            {
                int _articleID = context.GetIntFromQueryString("articleID");

                // -1 means the query string had no usable articleID; any other value leaves the
                // URL as it is.
                if (_articleID == -1)
                {
                    // An empty or null list causes no redirect, and the page renders without a
                    // chosen article.
                    if (dtbData != null && dtbData.Rows.Count > 0)
                    {
                        // Reads the id of the first row, which is the top row under the current
                        // OrderBy.
                        _articleID = int.Parse(dtbData.Rows[0]["Article_ID"].ToString());
                        string url = Request.Url.ToString();
                        // If the URL already has a query, the id is added with "&", otherwise with
                        // "?". For example "list.aspx?categoryID=3" becomes
                        // "list.aspx?categoryID=3&articleID=42".
                        if (url.IndexOf("?") != -1)
                        {
                            url = url + "&articleID=" + _articleID;
                        }
                        else
                        {
                            url = url + "?articleID=" + _articleID;
                        }
                        // With endResponse true the current response ends here. Because the new
                        // URL carries articleID, the next request skips this branch, so the
                        // redirect does not repeat.
                        Response.Redirect(url ,true);
                    }
                    
                }
            }
        }
        #endregion
    }
}
