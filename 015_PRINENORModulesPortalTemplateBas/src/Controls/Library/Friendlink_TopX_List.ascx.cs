/*
 * Lists up to TopNum friend-link items with Status '2', optionally only from one category, ordered
 * by OrderBy. It binds them to the rpMain repeater when the markup has one. The query runs on
 * every load, postbacks included. MaxLength is only stored here, for the markup to use when it
 * formats each row.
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
    public class Friendlink_TopX_List : UserControlBase
    {
        #region 公共成员
        /// <summary>
        /// Public, so the markup can reach the same FriendlinkItem instance that runs the query.
        /// </summary>
        public FriendlinkItem friendlink = new FriendlinkItem();
        #endregion

        #region 参数定义
        /// <summary>
        /// 0 means no category filter; any other value, negative ones included, limits the list to
        /// that category.
        /// </summary>
        public int _CategoryID = 0; // 负数表示为有效值
        public int _MaxLength = 18; // 格式化字符串的最大长度
        public int _TopNum = 10; // 抽取最新记录的条数
        /// <summary>
        /// The default orders by Order_Index and breaks ties by LinkItem_ID, which gives equal
        /// Order_Index values a fixed order.
        /// </summary>
        public string _OrderBy = "Order_Index ASC,LinkItem_ID ASC";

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

        public string OrderBy
        {
            get { return _OrderBy; }
            set { _OrderBy = value; }
        }
        #endregion

        #region 页面方法
        protected void Page_Load(object sender, EventArgs e)
        {
            string where = "Status='2'"; // 第一个查询条件后后面加上“and”
            string orderBy = OrderBy;

            // Example: CategoryID 4 gives "Status='2' AND Category_ID=4".
            if (CategoryID != 0)
            {
                where += " AND Category_ID=" + CategoryID;
            }

            // TopNum limits the row count, so the default of 10 returns at most ten links.
            DataTable dtbData = friendlink.GetTopXDataList(TopNum, where, OrderBy);

            // Without rpMain in the markup the query result is not shown.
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
