/*
 * Reads product listings from the prefixed Products table, either one page at a time or as a total
 * count used for paging. Both methods wrap the same SELECT of the fixed field list in parentheses
 * and use it as the data source, so filters and sort expressions can only name columns from that
 * list. The page comes from the shared paging stored procedure, and the count comes from a text
 * COUNT(*) over the same derived table. Filters must be bare predicates that do not start with
 * WHERE or AND.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.Core.DataAccess.Commodity
{
    /// <summary>
    /// 用于操作[Products]表的数据访问类。
    /// </summary>
    public class ProductQuery : DAOBase
    {
        //  所在层(用于捕捉异常)
        private const string CODE_PATH = "DAL.Product.";
        //  表名
        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        /// <summary>
        /// 字段列表(去除商品内容字段)
        /// </summary>
        private static string SELECT_LIST_FIELDS = "Product_ID,ProductType_ID,ProductCategory_ID,Brand_ID,Product_Code,GoodsNo,Product_Name,Input_Code,Unit,Price,Market_Price,Order_Index,Promotion_Image,Product_ShortDesc,"
                                            + "Attributes,Stars,Min_Order_Count,Stock_Count,Weight,Is_New,Is_Commend,Is_Hot,Is_Has_SKU,Hit_Count,Take_Count,Order_Count,"
                                            + "Is_Support_Comment,Comment_Count,Haoping_Count,Zhongping_Count,Chaping_Count,Share_Count,"
                                            + "Product_Image1,SEO_Title,SEO_Keywords,SEO_Description,Create_Date,Operator_Code,Operator_Name,Status";
        //  查询列表
        private string SQL_GET_PRODUCT_LIST_BYCATEGORY = "SELECT " + SELECT_LIST_FIELDS + " FROM " + Tb_Prefix + "Products";

        /// <summary>
        /// {0} receives the parenthesized, aliased product SELECT, built by
        /// GetProductDataListCntByCategory.
        /// </summary>
        private string SQL_GET_PRODUCT_LIST_BYCATEGORY_CNT = "SELECT COUNT(*) FROM {0}";
        //  执行查询的参数
        private SqlParameter[] parms;
        //  存储过程：分页
        private string PRO_GETLIST = "va_Pager201301";

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProductQuery() { }

        /// <summary>
        /// 通过输入条件获取商品列表(用于显示商品列表)
        /// <para>使用存储过程方式分页</para>
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="sqlFilter">sql过滤条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns>返回datatable</returns>
        public DataTable GetProductDataListByCategory(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            // A null filter counts as no filter; the keyword checks below run outside the try, so
            // their messages are not prefixed.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string strFilterTmp = sqlFilter.ToUpper().Trim();
            if (strFilterTmp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (strFilterTmp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            string str = this.SQL_GET_PRODUCT_LIST_BYCATEGORY;
            // The parenthesized SELECT is passed in @TableName in place of a table name, so the
            // procedure pages over the reduced column set with Product_ID as the key column.
            string sql = "(" + str + ")";
            SqlParameter[] parms ={
                 SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, sql)
                , SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter)
                , SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "Product_ID")
                , SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy)
                , SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage)
                , SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
                };
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                DataTable dtb = ds.Tables[0];
                return dtb;
            }
            catch (Exception ex)
            {
                // Only the message survives, prefixed with the layer path and a method label.
                throw new Exception(ProductQuery.CODE_PATH + "Product.GetDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 通过过滤条件获取商品记录条数(用于分页)
        /// </summary>
        /// <param name="sqlFilter">sql的where过滤条件</param>
        /// <returns>记录条数</returns>
        public int GetProductDataListCntByCategory(string sqlFilter)
        {
            try
            {
                // Here the checks sit inside the try, so a rejected filter comes back wrapped with
                // the layer path.
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string strFilterTmp = sqlFilter.ToUpper().Trim();
                if (strFilterTmp.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (strFilterTmp.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    sqlFilter = " WHERE " + sqlFilter;
                }
                // For filter Brand_ID=2 the text becomes SELECT COUNT(*) FROM (SELECT
                // Product_ID,... FROM <prefix>Products) as t WHERE Brand_ID=2. The alias t is
                // required because SQL Server rejects a derived table without one.
                string strSQLTmp = string.Format(this.SQL_GET_PRODUCT_LIST_BYCATEGORY_CNT
                    , "(" + this.SQL_GET_PRODUCT_LIST_BYCATEGORY + ") as t") + " " + sqlFilter;
                // COUNT(*) returns an int, so the cast holds, and the result is 0 when no product
                // matches.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, strSQLTmp);
            }
            catch (Exception ex)
            {
                throw new Exception(ProductQuery.CODE_PATH + "Product.GetProductDataListCntByCategory(...):" + ex.Message);
            }
        }

    }
}
