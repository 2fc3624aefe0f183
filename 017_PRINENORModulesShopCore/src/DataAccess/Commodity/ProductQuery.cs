/*
 * Runs product list queries over the prefixed Products table: GetProductDataListByCategory fetches
 * rows through the stored procedure named in PRO_GETLIST, passing page index and size, while
 * GetProductDataListCntByCategory counts matching rows with a plain SELECT COUNT(*). Both take a
 * bare condition, turn null into an empty string and reject a filter that begins with WHERE or
 * AND, and both start from the same SELECT over SELECT_LIST_FIELDS. Database errors from either
 * surface as a new Exception whose message begins with CODE_PATH.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.Commodity;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Commodity
{
    /// <summary>
    /// 复杂查询
    /// </summary>
    public class ProductQuery : DAOBase
    {
        private const string CODE_PATH = "DAL.Product.";

        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        /// <summary>
        /// In the count query the filter sits outside the derived table built from this list, so it
        /// can only name columns listed here.
        /// </summary>
        private static string SELECT_LIST_FIELDS = "Product_ID,ProductType_ID,ProductCategory_ID,Brand_ID,Product_Code,GoodsNo,Product_Name,Input_Code,Unit,Price,Market_Price,Order_Index,Promotion_Image,Product_ShortDesc,Attributes,Stars,Min_Order_Count,Stock_Count,Weight,Is_New,Is_Commend,Is_Hot,Is_Promotional,Is_Has_SKU,Hit_Count,Take_Count,Order_Count,Is_Support_Comment,Comment_Count,Haoping_Count,Zhongping_Count,Chaping_Count,Share_Count,Product_Image1,Product_Leaflet,SEO_Title,SEO_Keywords,SEO_Description,Create_Date,Operator_Code,Operator_Name,Status";
        private SqlParameter[] parms = null;

        #region SQL语句属性

        /// <summary>
        /// Built when an instance is created, after the static Tb_Prefix and SELECT_LIST_FIELDS are
        /// set, so the table name takes the prefix read once from DBConfig.
        /// </summary>
        private string SQL_GET_PRODUCT_LIST_BYCATEGORY = @"SELECT " + SELECT_LIST_FIELDS + " FROM " + Tb_Prefix + @"Products";

        /// <summary>
        /// 商品分类查询统计SQL
        /// </summary>
        private string SQL_GET_PRODUCT_LIST_BYCATEGORY_CNT = @"SELECT COUNT(*) FROM {0}";

        private string PRO_GETLIST = "va_Pager201301";//存储过程名称

        #endregion
        /// <summary>
        /// 获取商品列表数据集(根据商品分类)
        /// </summary>
        public DataTable GetProductDataListByCategory(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;

            // The check is case-insensitive and ignores surrounding spaces: " and Status=1"
            // becomes "AND STATUS=1" and is rejected.
            string flag = sqlFilter.ToUpper().Trim();
            if (flag.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (flag.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            string subSql = SQL_GET_PRODUCT_LIST_BYCATEGORY;

            // The parentheses let the whole SELECT travel as one derived-table expression under
            // @TableName, where SKUItem passes a bare table name.
            subSql = "(" + subSql + ")";

            // Filter and order go to the procedure unchanged; unlike the count method, no WHERE is
            // added here.
            SqlParameter[] parms = new SqlParameter[]{
                SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, subSql),
                SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "Product_ID"),
                SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
                SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
            };

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                // Only the inner message is carried into the new exception's text.
                throw new Exception(CODE_PATH + "Product.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取查询商品列表的数据量(根据商品分类)
        /// </summary>
        public int GetProductDataListCntByCategory(string sqlFilter)
        {
            // The validation exceptions thrown below are caught here too, so their messages also
            // gain the CODE_PATH prefix.
            try
            {
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;

                string flag = sqlFilter.ToUpper().Trim();
                if (flag.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (flag.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }

                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    sqlFilter = " WHERE " + sqlFilter;
                }
                // With filter "Status=1" this gives "SELECT COUNT(*) FROM (SELECT <fields> FROM
                // <prefix>Products) as t  WHERE Status=1"; an empty filter leaves only a trailing
                // space.
                string cmdText = string.Format(SQL_GET_PRODUCT_LIST_BYCATEGORY_CNT, "(" + SQL_GET_PRODUCT_LIST_BYCATEGORY + ") as t") + " " + sqlFilter;
                object result = SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, cmdText);

                // COUNT(*) yields an SQL int, which unboxes directly to int.
                return (int)result;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.GetProductDataListCntByCategory(...):" + ex.Message);
            }
        }
    }
}
