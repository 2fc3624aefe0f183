/*
 * Lists up to TopNum products with Status '2' and binds them to rpMain on every load. When
 * CategoryID is given, the category is looked up first. A leaf category limits the list to its own
 * products. A non-leaf category also includes products from every category whose Category_Path
 * contains that id as a pipe-delimited segment. If the category cannot be found, or its
 * Category_ID is 0, no category condition is added and every product with the status qualifies.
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
using PRINENOR.Modules.Portal.Core.Business;
using PRINENOR.Modules.Portal.Core.Business.Basic;
using PRINENOR.Modules.Portal.Core.Business.Commodity;
using PRINENOR.Modules.Portal.Core.Models.Commodity;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.TemplateBase.Controls.Library
{
    public class Item_FromLocal_TopX_List : UserControlBase
    {
        #region 公共成员
        #endregion

        #region 参数定义
        /// <summary>
        /// Null or empty means no category filter; any other value is parsed with int.Parse, so
        /// non-numeric text throws.
        /// </summary>
        public string _CategoryID;
        public int _MaxLength = 18; // 格式化字符串的最大长度
        public int _TopNum = 10; // 抽取最新记录的条数
        public string _DetailPage = "item_view.aspx"; // 详细页面的相对路径
        public string _Target = "_blank"; // 详细页面打开方式
        /// <summary>
        /// Defaults to Product_ID ascending.
        /// </summary>
        public string _OrderBy = "Product_ID ASC";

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
            string where = "Status='2'"; // 第一个查询条件后后面加上“and”
                    string orderBy = OrderBy;

                    ProductCategoryInfo categoryInfo=null;
                    ProductCategory productCategory = new ProductCategory();
                    if (!string.IsNullOrEmpty(CategoryID))
                    {
                        // The category is loaded to decide between an exact match and a match on
                        // the whole subtree.
                        categoryInfo = productCategory.GetEntity(int.Parse(CategoryID));
                        // A null result or a Category_ID of 0 is treated as an unknown category,
                        // and the list falls back to all products with the status.
                        if (categoryInfo != null && categoryInfo.Category_ID != 0)
                        {
                            // IsLastNode 1 marks a leaf, which needs only an equality test on
                            // ProductCategory_ID.
                            if (categoryInfo.IsLastNode == 1)
                            {
                                where += " AND ProductCategory_ID=" + CategoryID;
                            }
                            else 
                            {
                             
                            
                                // The pattern "%|12|%" matches every path that holds 12 as a whole
                                // segment, such as "|3|12|40|", but not "|112|", because of the
                                // pipes on both sides.
                                var categorysList = productCategory.GetList("Category_Path LIKE '%|" + CategoryID + "|%'", "Order_Index ASC");
                                List<string> parentCategoryIDList = new List<string>();
                                foreach (ProductCategoryInfo categoryItem in categorysList)
                                {
                                    parentCategoryIDList.Add( categoryItem.Category_ID.ToString());

                                }

                                // Example: CategoryID "12" with matching categories 40 and 41
                                // joins to "40,41" and gives "Status='2' AND
                                // (ProductCategory_ID=12 OR ProductCategory_ID IN(40,41))".
                                var parentCategoryIDs = string.Join(",", parentCategoryIDList.ToArray());


                                where += " AND (ProductCategory_ID=" + CategoryID.ToString() + " OR ProductCategory_ID IN(" + parentCategoryIDs + "))";
                            }
                        }
                    }
                  

                    Product product = new Product();
                    // The products are fetched with TopNum as the limit and the OrderBy property
                    // as the sort.
                    DataTable dtbData = product.GetTopXDataList(TopNum, where, OrderBy);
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
