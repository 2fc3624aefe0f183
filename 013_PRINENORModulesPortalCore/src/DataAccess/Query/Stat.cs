/*
 * Produces sales statistics from va_Shop_Orders and its items: order counts and order totals per
 * day or per month, plus top lists of products, brands and members by amount. Every method follows
 * the same path. It normalises and checks a caller filter that must not begin with WHERE or AND,
 * prefixes it with " AND ", puts it in place of {SQLFilter} in a fixed query, and returns the
 * first table of the result. Each query counts only orders whose Order_Status is one of four
 * listed codes. Database errors are rethrown as plain Exceptions prefixed with CODE_PATH and the
 * method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.Core.DataAccess.Query
{
    public class Stat : DAOBase
    {
        #region "成员变量定义"

        //方法、属性名称前缀
        private const string CODE_PATH = "DAL.Query.Stat.";
        //SQL参数数组
        private SqlParameter[] parms;

        #endregion

        #region "构造方法"
        #endregion

        #region "核心方法"

        /// <summary>
        /// 得到按日统计的订单数
        /// </summary>
        public DataTable Get_OrderCount_ByDay_DataList(string sqlFilter)
        {
            // Null becomes empty so the checks below need no null test. The checks match only the
            // start of the trimmed, upper-cased text and run outside the try block, so their
            // messages are not prefixed with CODE_PATH.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string temp = sqlFilter.ToUpper().Trim();
            if (temp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (temp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            if (!string.IsNullOrEmpty(sqlFilter))//SQL条件过滤
            {
                // The template's WHERE begins with the always-true 1>0, so the filter joins as "
                // AND filter" ahead of the status condition and may use the alias m for
                // va_Shop_Orders. Because AND binds tighter than OR, a filter with a top-level OR
                // needs its own parentheses to stay inside the status condition.
                sqlFilter = " AND "+ sqlFilter;
            }

            string sqlCmd = SQL_GET_ORDERCOUNT_BY_DAY;
            // An empty filter replaces the placeholder with nothing, so every order in the listed
            // statuses is counted.
            sqlCmd = sqlCmd.Replace("{SQLFilter}", sqlFilter);

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.Text, sqlCmd);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                // The wrapped text reads "DAL.Query.Stat.Get_OrderCount_ByDay_DataList(...):"
                // followed by the server's message, and no inner exception is attached.
                throw new Exception(CODE_PATH + "Get_OrderCount_ByDay_DataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 得到按月统计的订单数
        /// </summary>
        public DataTable Get_OrderCount_ByMonth_DataList(string sqlFilter)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string temp = sqlFilter.ToUpper().Trim();
            if (temp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (temp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            if (!string.IsNullOrEmpty(sqlFilter))//SQL条件过滤
            {
                sqlFilter = " AND "+ sqlFilter;
            }

            string sqlCmd = SQL_GET_ORDERCOUNT_BY_MONTH;
            // Same steps as the daily count; only the template differs, in how it groups
            // Create_Date.
            sqlCmd = sqlCmd.Replace("{SQLFilter}", sqlFilter);

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.Text, sqlCmd);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_OrderCount_ByMonth_DataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 得到按日统计的订单销售额
        /// </summary>
        public DataTable Get_OrderCharges_ByDay_DataList(string sqlFilter)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string temp = sqlFilter.ToUpper().Trim();
            if (temp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (temp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            if (!string.IsNullOrEmpty(sqlFilter))//SQL条件过滤
            {
                sqlFilter = " AND "+ sqlFilter;
            }

            // The daily totals query has no ORDER BY, so unlike the count queries its row order is
            // left to the server.
            string sqlCmd = SQL_GET_ORDERCHARGES_BY_DAY;
            sqlCmd = sqlCmd.Replace("{SQLFilter}", sqlFilter);

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.Text, sqlCmd);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_OrderCharges_ByDay_DataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 得到按月统计的订单销售额
        /// </summary>
        public DataTable Get_OrderCharges_ByMonth_DataList(string sqlFilter)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string temp = sqlFilter.ToUpper().Trim();
            if (temp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (temp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            if (!string.IsNullOrEmpty(sqlFilter))//SQL条件过滤
            {
                sqlFilter = " AND "+ sqlFilter;
            }

            // Like the daily totals, the monthly totals come back without a defined row order.
            string sqlCmd = SQL_GET_ORDERCHARGES_BY_MONTH;
            sqlCmd = sqlCmd.Replace("{SQLFilter}", sqlFilter);

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.Text, sqlCmd);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_OrderCharges_ByMonth_DataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 得到商品销售排行
        /// </summary>
        public DataTable Get_Product_SaleRank_DataList(string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string temp = sqlFilter.ToUpper().Trim();
            if (temp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (temp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            if (!string.IsNullOrEmpty(sqlFilter))//SQL条件过滤
            {
                // In the rank queries the filter may also refer to the alias i for
                // va_Shop_Order_Items, since orders and items are joined before the filter
                // applies.
                sqlFilter = " AND " + sqlFilter;
            }

            string sqlCmd = SQL_GET_PRODUCT_SALE_RANK;
            sqlCmd = sqlCmd.Replace("{SQLFilter}", sqlFilter);
            // orderBy is substituted as raw text and is required: a null or empty value removes
            // the placeholder and leaves a bare ORDER BY, which fails on the server and surfaces
            // as the wrapped exception.
            sqlCmd = sqlCmd.Replace("{OrderBy}", orderBy);

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.Text, sqlCmd);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_Product_SaleRank_DataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 得到品牌销售排行
        /// </summary>
        public DataTable Get_Brand_SaleRank_DataList(string sqlFilter)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string temp = sqlFilter.ToUpper().Trim();
            if (temp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (temp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            if (!string.IsNullOrEmpty(sqlFilter))//SQL条件过滤
            {
                sqlFilter = " AND " + sqlFilter;
            }

            // Brands come from an inner join with the summed items, so a brand with no qualifying
            // sales is absent. There is no row limit, and rows are sorted by TotalCharges
            // descending.
            string sqlCmd = SQL_GET_BRAND_SALE_RANK;
            sqlCmd = sqlCmd.Replace("{SQLFilter}", sqlFilter);

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.Text, sqlCmd);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_Brand_SaleRank_DataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 得到会员消费排行
        /// </summary>
        public DataTable Get_Member_ConsumeRank_DataList(string sqlFilter)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string temp = sqlFilter.ToUpper().Trim();
            if (temp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (temp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            if (!string.IsNullOrEmpty(sqlFilter))//SQL条件过滤
            {
                sqlFilter = " AND " + sqlFilter;
            }

            // Grouped by MemberID and Member_Name and limited to the 500 largest TotalConsumes;
            // ISNULL turns a NULL sum into 0.
            string sqlCmd = SQL_GET_MEMBERCONSUME_SALE_RANK;
            sqlCmd = sqlCmd.Replace("{SQLFilter}", sqlFilter);

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.Text, sqlCmd);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_Member_ConsumeRank_DataList(...):" + ex.Message);
            }
        }

        #endregion
        #region "SQL语句"

        /// <summary>
        /// Style 102 formats Create_Date as yyyy.mm.dd, and SUBSTRING from position 6 for 5
        /// characters keeps mm.dd, which becomes the key for grouping and ascending sort.
        /// </summary>
        private string SQL_GET_ORDERCOUNT_BY_DAY = "SELECT Create_Date,COUNT(*) as TotalCount FROM \r\n(\r\nSELECT Order_ID,SUBSTRING(convert(varchar(10),Create_Date,102),6,5) as Create_Date FROM  va_Shop_Orders m WHERE 1>0 {SQLFilter} AND m.Order_Status IN('107','110','113','116')\r\n) AS T GROUP BY Create_Date ORDER BY Create_Date ASC";

        /// <summary>
        /// Converting to varchar(7) with style 102 cuts the date to yyyy.mm, giving one row per
        /// month.
        /// </summary>
        private string SQL_GET_ORDERCOUNT_BY_MONTH = "SELECT Create_Date,COUNT(*) as TotalCount FROM \r\n(\r\nSELECT Order_ID,convert(varchar(7),Create_Date,102) as Create_Date FROM  va_Shop_Orders m WHERE 1>0 {SQLFilter} AND m.Order_Status IN('107','110','113','116')\r\n) AS T GROUP BY Create_Date ORDER BY Create_Date ASC";

        private string SQL_GET_ORDERCHARGES_BY_DAY = "SELECT Create_Date,SUM(Order_Charges) as TotalCharges FROM \r\n(\r\nSELECT Order_Charges,SUBSTRING(convert(varchar(10),Create_Date,102),6,5) as Create_Date  FROM  va_Shop_Orders m WHERE 1>0 {SQLFilter} AND m.Order_Status IN('107','110','113','116')\r\n) AS T GROUP BY Create_Date ";

        private string SQL_GET_ORDERCHARGES_BY_MONTH = "SELECT Create_Date,SUM(Order_Charges) as TotalCharges FROM \r\n(\r\nSELECT Order_Charges,convert(varchar(7),Create_Date,102) as Create_Date  FROM  va_Shop_Orders m WHERE 1>0 {SQLFilter} AND m.Order_Status IN('107','110','113','116')\r\n) AS T GROUP BY Create_Date ";

        /// <summary>
        /// Sums Charges and Quantity per product over the joined order items and returns at most
        /// 500 rows in the caller's order; ISNULL maps NULL sums to 0.
        /// </summary>
        private string SQL_GET_PRODUCT_SALE_RANK = "SELECT TOP 500\r\nProduct_ID,\r\nProduct_Code,\r\nProduct_Name,\r\nUnit,         \r\nISNULL(TotalCharges, 0) AS TotalCharges,\r\nISNULL(TotalQuantity, 0) AS TotalQuantity\r\nFROM  (\r\n\tSELECT Product_ID,Product_Code,Product_Name,Unit,SUM(i.Charges) AS TotalCharges,SUM(i.Quantity) as TotalQuantity FROM va_Shop_Orders m INNER JOIN va_Shop_Order_Items i ON m.Order_ID=i.Order_ID WHERE 1>0 {SQLFilter} AND m.Order_Status IN('107','110','113','116') GROUP BY Product_ID,Product_Code,Product_Name,Unit\r\n) as t\r\nORDER BY {OrderBy}";

        private string SQL_GET_BRAND_SALE_RANK = "SELECT \r\nb.Brand_ID,\r\nb.Brand_Name,\t\r\nt.TotalCharges\r\nFROM va_Shop_Brands b\r\nINNER JOIN (\r\n\tSELECT Brand_ID,SUM(i.Charges) AS TotalCharges FROM va_Shop_Orders m INNER JOIN va_Shop_Order_Items i ON m.Order_ID=i.Order_ID WHERE 1>0 {SQLFilter} AND m.Order_Status IN('107','110','113','116') GROUP BY Brand_ID\r\n) AS t ON b.Brand_ID=t.Brand_ID ORDER BY TotalCharges DESC";

        private string SQL_GET_MEMBERCONSUME_SALE_RANK = "SELECT TOP 500\r\nMemberID,\r\nMember_Name,\r\nISNULL(TotalConsumes, 0) AS TotalConsumes\r\nFROM  (\r\n\tSELECT MemberID,Member_Name,SUM(Order_Charges) AS TotalConsumes FROM va_Shop_Orders m WHERE 1>0 {SQLFilter} AND m.Order_Status IN('107','110','113','116') GROUP BY MemberID,Member_Name\r\n) as t\r\nORDER BY TotalConsumes DESC";
        #endregion
    }
}
