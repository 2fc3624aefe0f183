/*
 * Lists up to TopNum article categories, sorted by OrderBy, and binds them to the rpMain repeater
 * when the markup has one. It can be limited to the children of one parent category. The query
 * runs on every load, postbacks included. MaxLength, DetailPage and Target are only stored here,
 * for the markup to read while it renders each row.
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
    public class ArticleCategory_TopX_List : UserControlBase
    {
        #region 参数定义
        /// <summary>
        /// 0 means no parent filter; any other value, negative ones included, adds a Parent_ID
        /// condition.
        /// </summary>
        public int _ParentID = 0; // 负数表示为有效值
        public int _MaxLength = 18; // 格式化字符串的最大长度
        public int _TopNum = 10; // 抽取最新记录的条数
        public string _DetailPage = "article_list.aspx"; // 详细页面的相对路径
        public string _Target = "_blank"; // 详细页面打开方式
        /// <summary>
        /// Passed to the data layer as it is. The default orders by Order_Index and breaks ties by
        /// Category_ID, so rows with equal Order_Index keep a fixed order.
        /// </summary>
        public string _OrderBy = "Order_Index ASC,Category_ID ASC";

        public int ParentID
        {
            get { return _ParentID; }
            set { _ParentID = value; }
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

        #endregion

        #region 页面方法
        protected void Page_Load(object sender, EventArgs e)
        {
            // "1>0" holds for every row. With ParentID 0 every category qualifies and only TopNum
            // limits the list.
            string where = "1>0"; // 第一个查询条件后后面加上“and”
            string orderBy = OrderBy;

            // Example: ParentID 5 turns the condition into "1>0 AND Parent_ID=5".
            if (_ParentID != 0)
            {
                where += " AND Parent_ID=" + ParentID; 
            }

           

            ArticleCategory category = new ArticleCategory();
            // Sorting follows the OrderBy property, so a host that sets OrderBy changes the order
            // of the rows.
            DataTable dtbData = category.GetTopXDataList(TopNum, where, OrderBy);

            // Without an rpMain in the markup the query still runs, but its result is not shown
            // anywhere.
            Repeater rpMain = this.FindControl("rpMain") as Repeater;
            if (rpMain != null)
            {
                rpMain.DataSource = dtbData;
                rpMain.DataBind();
            }
        }
        #endregion
    }
}
