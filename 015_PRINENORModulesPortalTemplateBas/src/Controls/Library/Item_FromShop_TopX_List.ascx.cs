/*
 * Lists up to TopNum charge items that are approved and released to the portal, excluding three
 * fixed item codes and the Activity item type. The list can be narrowed to one category code. A
 * leaf category matches exactly. A non-leaf category matches itself plus every category whose
 * Category_Path contains its code as a pipe-delimited segment. Queries go through static
 * ChargeItem and ChargeItemCategory methods, and the result is bound to rpMain on every load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.BizComponents.CommonEntities.Enums;
using PRINENOR.BizComponents.SystemBasic.DataInterface;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;
using PRINENOR.Modules.Portal.Core.Business.Commodity;
using PRINENOR.Modules.Portal.Core.Models.Commodity;
using PRINENOR.Utils;
using System.Linq;
using PRINENOR.Modules.Portal.Core.Business;
using PRINENOR.Modules.Portal.Core.Business.Basic;

namespace PRINENOR.Modules.Portal.TemplateBase.Controls.Library
{
    public class Item_FromShop_TopX_List : UserControlBase
    {
        #region 公共成员
        #endregion

        #region 参数定义
        /// <summary>
        /// A category code, used as text and never parsed. Null or empty means no category filter.
        /// </summary>
        public string _CategoryID;
        public int _MaxLength = 18; // 格式化字符串的最大长度
        public int _TopNum = 10; // 抽取最新记录的条数
        public string _DetailPage = "item_view.aspx"; // 详细页面的相对路径
        public string _Target = "_blank"; // 详细页面打开方式
        /// <summary>
        /// Defaults to RID ascending.
        /// </summary>
        public string _OrderBy = "RID ASC";

        public string CategoryID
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

        #endregion

        #region 页面方法
        protected void Page_Load(object sender, EventArgs e)
        {
            // Each enum is written with "d", so Status, Is_ReleasedToPortal and Item_Type are
            // compared with the numeric values of Approved, Yes and Activity as text. The three
            // listed item codes are excluded whatever their category.
            string where = "Status='" + DictDataStatus.Approved.ToString("d") + "'"; // 第一个查询条件后后面加上“and”
            where += " AND Is_ReleasedToPortal='" + YesNo.Yes.ToString("d") + "'";
            where += " AND Item_Code<>'00000'";
            where += " AND Item_Code<>'00001'";
            where += " AND Item_Code<>'00002'";
            where += " AND Item_Type<>'" + PRINENOR.BizComponents.SystemBasic.Entities.Enums.ChargeItem.ItemType.Activity.ToString("d") + "'";
            // Here the local copy is what reaches the query; it holds the same value as OrderBy.
            string orderBy = OrderBy;
            if (!string.IsNullOrEmpty(CategoryID))
            {
              // The category is looked up by its code, to decide between an exact match and a
              // subtree match.
              ChargeItemCategoryInfo categoryInfo= ChargeItemCategory.GetEntity(CategoryID);
                // Doubling each single quote keeps the code inside the quoted SQL literal; for
                // example A'B becomes A''B.
                string safeCategoryID = CategoryID.Replace("'", "''");
                // IsLastNode is text here and is compared with the numeric text of YesNo.Yes; a
                // match means a leaf category.
                if (categoryInfo.IsLastNode == YesNo.Yes.ToString("d"))
                {
                    where += " AND Category_Code='" + safeCategoryID + "'";
                }
                else
                {
                    List<string> list = new List<string>();
                    // The pattern "%|C01|%" matches every path that holds C01 as a whole segment,
                    // because of the pipes on both sides.
                    DataTable dtbData = ChargeItemCategory.GetDataList("Category_Path LIKE '%|" + safeCategoryID + "|%'", "Order_Index ASC");
                    foreach (DataRow dataRow in dtbData.Rows)
                    {
                       string cateId= dataRow["Category_Code"].ToString();
                        // Each code is quoted and has its quotes doubled, so the list joins into
                        // something like 'C0101','C0102'.
                        list.Add("'" + cateId.Replace("'", "''") + "'");
                    }
                    // If no category matches the path pattern, no category condition is added at
                    // all, and items of every category qualify.
                    if (list.Count > 0)
                    {
                        where += " AND (Category_Code='" + safeCategoryID + "' OR Category_Code IN(" + string.Join(",", list.ToArray()) + "))";
                    }
                }
            }

            // Example: code C01 with matches C0101 and C0102 adds "AND (Category_Code='C01' OR
            // Category_Code IN('C0101','C0102'))" before this call.
            DataTable ds = ChargeItem.GetTopXDataList(TopNum, where, orderBy);

            // Without rpMain in the markup the query result is not shown.
            Repeater rpMain = this.FindControl("rpMain") as Repeater;
            if (rpMain != null)
            {
                rpMain.DataSource = ds;
                rpMain.DataBind();
            }
        }
        #endregion
    }
}
