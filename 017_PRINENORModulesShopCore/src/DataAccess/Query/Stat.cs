/*
 * Builds report tables over the shop's orders: order counts and order totals per day or per month,
 * and rankings of products, brands and members by sales. Every public method takes the same path.
 * It normalizes and checks the caller's filter text, prefixes it with AND, pastes it into a fixed
 * SQL template at the {SQLFilter} marker, runs the text through SQLHelper.ExecuteDataset and
 * returns the first result table. Each template counts only orders whose Order_Status is in one
 * fixed list of codes. Each method rewraps database errors with the class path and its own name.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using PRINENOR.Utils;

using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.Sale;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Query
{
    /// <summary>
    /// 统计报表类
    /// </summary>
    public class Stat : DAOBase
    {
        #region 初始化、声明变量

        /// <summary>
        /// 类代码路径常量
        /// </summary>
        private const string CODE_PATH = "DAL.Query.Stat.";

        /// <summary>
        /// 参数集合
        /// </summary>
        private SqlParameter[] parms;

	    #endregion

        #region 查询

        #region 交易统计

        /// <summary>
        /// 按日统计订单数
        /// </summary>
        private string SQL_GET_ORDERCOUNT_BY_DAY = @"SELECT Create_Date,COUNT(*) as TotalCount FROM 
(
SELECT Order_ID,SUBSTRING(convert(varchar(10),Create_Date,102),6,5) as Create_Date FROM  va_Shop_Orders m WHERE 1>0 {SQLFilter} AND m.Order_Status IN('107','110','113','116')
) AS T GROUP BY Create_Date ORDER BY Create_Date ASC";

        /// <summary>
        /// 按日统计订单数
        /// </summary>
        /// <param name="sqlFilter">查询条件</param>
        /// <returns></returns>
        public DataTable Get_OrderCount_ByDay_DataList(string sqlFilter)
        {
            // A null filter becomes empty so the checks and the Replace below always work on a
            // string. With an empty filter, the template's WHERE 1>0 and the status list are the
            // only conditions.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // The checks read an upper-cased, trimmed copy, so " and x=1" is refused as well. The
            // text later put into the SQL is the caller's original string, with its case and
            // spaces kept.
            string s = sqlFilter.ToUpper().Trim();
            // The template already supplies WHERE and the joining AND, so a filter that starts
            // with either keyword would give a second WHERE or AND AND. Such a filter is refused
            // before any SQL is built.
            if (s.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (s.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // Example: filter "m.MemberID=5" becomes " AND m.MemberID=5", which gives WHERE 1>0
            // AND m.MemberID=5 AND m.Order_Status IN(...). The alias m names va_Shop_Orders in the
            // inner query, so filter columns can be written with it.
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                sqlFilter = " AND " + sqlFilter;
            }

            // The daily template formats Create_Date with style 102 as yyyy.mm.dd in varchar(10)
            // and keeps the five characters from position 6, the mm.dd part. Both parts are
            // zero-padded, so grouping and sorting on that string gives month-then-day order. The
            // year is not part of the key.
            string sqlText = SQL_GET_ORDERCOUNT_BY_DAY;
            // The template holds the marker once, and Replace puts the filter text there exactly
            // as given.
            sqlText = sqlText.Replace("{SQLFilter}", sqlFilter);

            try
            {
                // The single SELECT yields one table with Create_Date and TotalCount. It has one
                // row for each mm.dd key that has at least one matching order, so days without
                // orders do not appear.
                DataSet temp = SQLHelper.ExecuteDataset(ConnectionString, CommandType.Text, sqlText);
                return temp.Tables[0];
            }
            catch (Exception ex)
            {
                // Only the message of the original error is carried into the new exception,
                // prefixed with DAL.Query.Stat. and the method name. The filter checks sit outside
                // the try and reach the caller unwrapped.
                throw new Exception(CODE_PATH + "Get_OrderCount_ByDay_DataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 按月统计订单数
        /// </summary>
        private string SQL_GET_ORDERCOUNT_BY_MONTH = @"SELECT Create_Date,COUNT(*) as TotalCount FROM 
(
SELECT Order_ID,convert(varchar(7),Create_Date,102) as Create_Date FROM  va_Shop_Orders m WHERE 1>0 {SQLFilter} AND m.Order_Status IN('107','110','113','116')
) AS T GROUP BY Create_Date ORDER BY Create_Date ASC";

        /// <summary>
        /// 按月统计订单数
        /// </summary>
        /// <returns></returns>
        public DataTable Get_OrderCount_ByMonth_DataList(string sqlFilter)
        {
            // Same filter rules as the daily count: null becomes empty, a leading WHERE or AND is
            // refused, and a non-empty filter gets an AND prefix.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string s = sqlFilter.ToUpper().Trim();
            if (s.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (s.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                sqlFilter = " AND " + sqlFilter;
            }

            // The monthly template keeps the first seven characters of style 102, yyyy.mm. This
            // key carries the year, so ascending order of the string is chronological order.
            string sqlText = SQL_GET_ORDERCOUNT_BY_MONTH;
            sqlText = sqlText.Replace("{SQLFilter}", sqlFilter);

            try
            {
                // Returns one row per month that has matching orders: Create_Date holds the
                // yyyy.mm text and TotalCount the number of orders.
                DataSet temp = SQLHelper.ExecuteDataset(ConnectionString, CommandType.Text, sqlText);
                return temp.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_OrderCount_ByMonth_DataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 按日统计订单金额
        /// </summary>
        private string SQL_GET_ORDERCHARGES_BY_DAY = @"SELECT Create_Date,SUM(Order_Charges) as TotalCharges FROM 
(
SELECT Order_Charges,SUBSTRING(convert(varchar(10),Create_Date,102),6,5) as Create_Date  FROM  va_Shop_Orders m WHERE 1>0 {SQLFilter} AND m.Order_Status IN('107','110','113','116')
) AS T GROUP BY Create_Date ";

        /// <summary>
        /// 按日统计订单金额
        /// </summary>
        /// <returns></returns>
        public DataTable Get_OrderCharges_ByDay_DataList(string sqlFilter)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string s = sqlFilter.ToUpper().Trim();
            if (s.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (s.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                sqlFilter = " AND " + sqlFilter;
            }

            // Uses the same mm.dd key as the daily count. The inner query selects Order_Charges,
            // and the outer query sums them per key into TotalCharges. This template has no ORDER
            // BY, so row order is whatever the server returns.
            string sqlText = SQL_GET_ORDERCHARGES_BY_DAY;
            sqlText = sqlText.Replace("{SQLFilter}", sqlFilter);

            try
            {
                // No ISNULL is applied here, unlike the product and member rankings, so a key
                // whose summed charges are all NULL yields a NULL TotalCharges.
                DataSet temp = SQLHelper.ExecuteDataset(ConnectionString, CommandType.Text, sqlText);
                return temp.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_OrderCharges_ByDay_DataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 按月统计订单金额
        /// </summary>
        private string SQL_GET_ORDERCHARGES_BY_MONTH = @"SELECT Create_Date,SUM(Order_Charges) as TotalCharges FROM 
(
SELECT Order_Charges,convert(varchar(7),Create_Date,102) as Create_Date  FROM  va_Shop_Orders m WHERE 1>0 {SQLFilter} AND m.Order_Status IN('107','110','113','116')
) AS T GROUP BY Create_Date ";

        /// <summary>
        /// 按月统计订单金额
        /// </summary>
        /// <returns></returns>
        public DataTable Get_OrderCharges_ByMonth_DataList(string sqlFilter)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string s = sqlFilter.ToUpper().Trim();
            if (s.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (s.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                sqlFilter = " AND " + sqlFilter;
            }

            // Sums Order_Charges by the yyyy.mm key. With the same filter it covers the same
            // months as Get_OrderCount_ByMonth_DataList, so the two tables can be matched on
            // Create_Date.
            string sqlText = SQL_GET_ORDERCHARGES_BY_MONTH;
            sqlText = sqlText.Replace("{SQLFilter}", sqlFilter);

            try
            {
                DataSet temp = SQLHelper.ExecuteDataset(ConnectionString, CommandType.Text, sqlText);
                return temp.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_OrderCharges_ByMonth_DataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 统计商品销售排行
        /// </summary>
        private string SQL_GET_PRODUCT_SALE_RANK = @"SELECT TOP 500
Product_ID,
Product_Code,
Product_Name,
Unit,         
ISNULL(TotalCharges, 0) AS TotalCharges,
ISNULL(TotalQuantity, 0) AS TotalQuantity
FROM  (
	SELECT Product_ID,Product_Code,Product_Name,Unit,SUM(i.Charges) AS TotalCharges,SUM(i.Quantity) as TotalQuantity FROM va_Shop_Orders m INNER JOIN va_Shop_Order_Items i ON m.Order_ID=i.Order_ID WHERE 1>0 {SQLFilter} AND m.Order_Status IN('107','110','113','116') GROUP BY Product_ID,Product_Code,Product_Name,Unit
) as t
ORDER BY {OrderBy}";

        /// <summary>
        /// 统计商品销售排行TOP500
        /// </summary>
        /// <returns></returns>
        public DataTable Get_Product_SaleRank_DataList(string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string s = sqlFilter.ToUpper().Trim();
            if (s.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (s.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                sqlFilter = " AND " + sqlFilter;
            }

            // The inner query joins each order m to its items i, so the filter may use either
            // alias. Items are grouped per product, Unit included, with Charges and Quantity
            // summed. The outer ISNULL turns a NULL sum into 0.
            string sqlText = SQL_GET_PRODUCT_SALE_RANK;
            sqlText = sqlText.Replace("{SQLFilter}", sqlFilter);
            // orderBy is pasted after ORDER BY as given, so it must be a non-empty sort list over
            // the outer columns, for example "TotalQuantity DESC". TOP 500 then keeps the first
            // 500 rows in that order.
            sqlText = sqlText.Replace("{OrderBy}", orderBy);

            try
            {
                // Columns: Product_ID, Product_Code, Product_Name, Unit, TotalCharges and
                // TotalQuantity, with at most 500 rows.
                DataSet temp = SQLHelper.ExecuteDataset(ConnectionString, CommandType.Text, sqlText);
                return temp.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_Product_SaleRank_DataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 统计品牌销售排行
        /// </summary>
        private string SQL_GET_BRAND_SALE_RANK = @"SELECT 
b.Brand_ID,
b.Brand_Name,	
t.TotalCharges
FROM va_Shop_Brands b
INNER JOIN (
	SELECT Brand_ID,SUM(i.Charges) AS TotalCharges FROM va_Shop_Orders m INNER JOIN va_Shop_Order_Items i ON m.Order_ID=i.Order_ID WHERE 1>0 {SQLFilter} AND m.Order_Status IN('107','110','113','116') GROUP BY Brand_ID
) AS t ON b.Brand_ID=t.Brand_ID ORDER BY TotalCharges DESC";

        /// <summary>
        /// 统计品牌销售排行
        /// </summary>
        /// <returns></returns>
        public DataTable Get_Brand_SaleRank_DataList(string sqlFilter)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string s = sqlFilter.ToUpper().Trim();
            if (s.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (s.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                sqlFilter = " AND " + sqlFilter;
            }

            // The inner query sums item Charges per Brand_ID over the matching orders and items.
            // The INNER JOIN to va_Shop_Brands then adds Brand_Name. A Brand_ID with no row in
            // va_Shop_Brands is dropped, and brands without sales never appear. Rows are sorted by
            // TotalCharges descending, with no row limit.
            string sqlText = SQL_GET_BRAND_SALE_RANK;
            sqlText = sqlText.Replace("{SQLFilter}", sqlFilter);

            try
            {
                // Columns: Brand_ID, Brand_Name and TotalCharges.
                DataSet temp = SQLHelper.ExecuteDataset(ConnectionString, CommandType.Text, sqlText);
                return temp.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_Brand_SaleRank_DataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 统计会员客户消费排行TOP500
        /// </summary>
        private string SQL_GET_MEMBERCONSUME_SALE_RANK = @"SELECT TOP 500
MemberID,
Member_Name,
ISNULL(TotalConsumes, 0) AS TotalConsumes
FROM  (
	SELECT MemberID,Member_Name,SUM(Order_Charges) AS TotalConsumes FROM va_Shop_Orders m WHERE 1>0 {SQLFilter} AND m.Order_Status IN('107','110','113','116') GROUP BY MemberID,Member_Name
) as t
ORDER BY TotalConsumes DESC";

        /// <summary>
        /// 统计会员客户消费排行TOP500
        /// </summary>
        /// <returns></returns>
        public DataTable Get_Member_ConsumeRank_DataList(string sqlFilter)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string s = sqlFilter.ToUpper().Trim();
            if (s.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (s.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                sqlFilter = " AND " + sqlFilter;
            }

            // Sums Order_Charges per MemberID and Member_Name pair, so a member whose name differs
            // between orders yields one row per name. The 500 largest totals are kept, highest
            // first, and ISNULL turns a NULL total into 0.
            string sqlText = SQL_GET_MEMBERCONSUME_SALE_RANK;
            sqlText = sqlText.Replace("{SQLFilter}", sqlFilter);

            try
            {
                // Columns: MemberID, Member_Name and TotalConsumes.
                DataSet temp = SQLHelper.ExecuteDataset(ConnectionString, CommandType.Text, sqlText);
                return temp.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_Member_ConsumeRank_DataList(...):" + ex.Message);
            }
        }

	    #endregion

        #endregion
    }
}
