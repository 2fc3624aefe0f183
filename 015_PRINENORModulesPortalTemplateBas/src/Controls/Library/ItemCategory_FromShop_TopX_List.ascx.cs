/*
 * Lists up to TopNum charge-item categories whose Status matches the Approved value of
 * DictDataStatus, ordered by OrderBy, and binds them to rpMain. The query goes through a static
 * ChargeItemCategory method, so this control creates no data object of its own. It runs on every
 * load. DetailPage defaults to the shop item list and Target to the same window, both read only by
 * the markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.Modules.Portal.Core.Business.Basic;
using PRINENOR.Modules.Portal.Core.Business.Commodity;
using PRINENOR.Modules.Portal.Core.Models.Commodity;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Business;
using PRINENOR.BizComponents.SystemBasic.DataInterface;
using PRINENOR.BizComponents.CommonEntities.Enums;
using PRINENOR.BizComponents.SystemBasic.Entities.Enums;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;

namespace PRINENOR.Modules.Portal.TemplateBase.Controls.Library
{
    public class ItemCategory_FromShop_TopX_List : UserControlBase
    {
        #region 参数定义
        public int _MaxLength = 18; // 格式化字符串的最大长度
        public int _TopNum = 10; // 抽取最新记录的条数
        public string _DetailPage = "item_list_fromShop.aspx"; // 详细页面的相对路径
        public string _Target = "_self"; // 详细页面打开方式
        /// <summary>
        /// By default the categories are ordered by their code text, ascending.
        /// </summary>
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
            // ToString("d") writes the enum as its underlying integer in decimal, so Status is
            // compared with that number written as text.
            string where = "Status='" + DictDataStatus.Approved.ToString("d") + "'"; // 第一个查询条件后后面加上“and”
            string orderBy = OrderBy;

  
            // A static call with TopNum as the row limit and the OrderBy property as the sort.
            DataTable dtbData = ChargeItemCategory.GetTopXDataList(TopNum, where, OrderBy);
            // If the markup has no rpMain, the query result is not shown.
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
