/*
 * Runs the same query as the shop category list: up to TopNum charge-item categories whose Status
 * matches Approved, ordered by OrderBy, bound to rpMain. It runs on every load. Only the defaults
 * differ: DetailPage points at item_list.aspx, and Target opens the link in a new window, which
 * the markup reads for each row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.BizComponents.CommonEntities.Enums;
using PRINENOR.BizComponents.SystemBasic.DataInterface;
using PRINENOR.Modules.Portal.Core.Business.Basic;
using PRINENOR.Modules.Portal.Core.Business.Commodity;
using PRINENOR.Modules.Portal.Core.Models.Commodity;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Business;

namespace PRINENOR.Modules.Portal.TemplateBase.Controls.Library
{
    public class ItemCategory_TopX_List : UserControlBase
    {
        #region 参数定义
        public int _MaxLength = 18; // 格式化字符串的最大长度
        public int _TopNum = 10; // 抽取最新记录的条数
        public string _DetailPage = "item_list.aspx"; // 详细页面的相对路径
        /// <summary>
        /// "_blank" is the HTML target that opens the link in a new window or tab.
        /// </summary>
        public string _Target = "_blank"; // 详细页面打开方式
        public string _OrderBy = "Category_Code ASC";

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
            // The "d" format turns Approved into its numeric value as text, which is then quoted
            // as the Status value to match.
            string where = "Status='" + DictDataStatus.Approved.ToString("d") + "'"; // 第一个查询条件后后面加上“and”
            string orderBy = OrderBy;

            // The rows come through the static ChargeItemCategory method, limited by TopNum and
            // sorted by the OrderBy property.
            DataTable dtbData = ChargeItemCategory.GetTopXDataList(TopNum, where, OrderBy);
            // Without an rpMain in the markup the query result is not shown.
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
