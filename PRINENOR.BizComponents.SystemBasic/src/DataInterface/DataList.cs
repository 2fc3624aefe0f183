/*
 * Builds and runs the SQL shared by every data interface here. The text queries add " WHERE " and
 * " ORDER BY " only when the given filter or order string is non-empty, run it on
 * DBConfig.ConnectionString, and return the first result table. Paged reads go through the named
 * stored procedure instead, and single rows come from GetRow, which binds the lookup value as a
 * parameter but joins the table and column names into the SQL text.
 */
using System.Data;
using PRINENOR.Utils;
using PRINENOR.FX.Core.Config;

namespace PRINENOR.BizComponents.SystemBasic.DataInterface
{
    /// <summary>
    /// 数据列表查询（各数据接口共用）：条件与排序不含WHERE、ORDER BY关键词
    /// </summary>
    public static class DataList
    {
        /// <summary>
        /// 分页存储过程名称
        /// </summary>
        private const string PRO_GETLIST = "va_Pager201301";

        /// <summary>
        /// 获取数据列表
        /// </summary>
        /// <param name="tableName">表名（可带别名，如“va_Employees e”）</param>
        /// <param name="sqlFilter">条件</param>
        /// <param name="orderBy">排序</param>
        public static DataTable GetDataList(string tableName, string sqlFilter, string orderBy)
        {
            // The alias in tableName is kept because the whole string is placed after FROM, e.g.
            // "va_Employees e" lets the filter use e.Shop_Code.
            return Select("* FROM " + tableName, sqlFilter, orderBy);
        }

        //SELECT 之后的部分（列与表），加上条件与排序后执行
        private static DataTable Select(string selectFrom, string sqlFilter, string orderBy)
        {
            // Example: selectFrom "* FROM va_ChargeItems", filter "Status='1'", order "RID DESC"
            // give "SELECT * FROM va_ChargeItems WHERE Status='1' ORDER BY RID DESC".
            string strSQL = "SELECT " + selectFrom;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                strSQL += " WHERE " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                strSQL += " ORDER BY " + orderBy;
            }
            // Only the first result table is returned.
            return SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, strSQL).Tables[0];
        }

        /// <summary>
        /// 获取前若干行数据
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="topNum">行数</param>
        /// <param name="sqlFilter">条件</param>
        /// <param name="orderBy">排序</param>
        public static DataTable GetTopXDataList(string tableName, int topNum, string sqlFilter, string orderBy)
        {
            // TOP goes right after SELECT, e.g. topNum 5 gives "SELECT TOP 5 * FROM ...", and the
            // ordering picks which 5 rows come back.
            return Select("TOP " + topNum + " * FROM " + tableName, sqlFilter, orderBy);
        }

        /// <summary>
        /// 获取一页数据
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="keyFieldName">主键列名</param>
        /// <param name="currPage">页码（从1开始）</param>
        /// <param name="pageSize">每页行数</param>
        /// <param name="sqlFilter">条件</param>
        /// <param name="orderBy">排序</param>
        public static DataTable GetDataList(string tableName, string keyFieldName, int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            // Null filter and order are sent as "", because the procedure gets them as VarChar
            // parameters; the page index starts at 1.
            return SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.StoredProcedure, PRO_GETLIST,
                SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, tableName),
                SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter ?? string.Empty),
                SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, keyFieldName),
                SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy ?? string.Empty),
                SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)).Tables[0];
        }

        /// <summary>
        /// 获取记录数
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="sqlFilter">条件</param>
        public static int GetDataListCnt(string tableName, string sqlFilter)
        {
            // Ordering is left out here, since it does not change a count.
            string strSQL = "SELECT COUNT(*) FROM " + tableName;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                strSQL += " WHERE " + sqlFilter;
            }
            // COUNT(*) comes back as an object and is turned into an int; with no matches the
            // count is 0.
            return System.Convert.ToInt32(SQLHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, strSQL));
        }

        /// <summary>
        /// 按一列的值取一行（无此行时返回null）
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="columnName">列名</param>
        /// <param name="value">列值</param>
        public static DataRow GetRow(string tableName, string columnName, string value)
        {
            // The value goes in as @Value, while the table and column names become part of the SQL
            // text.
            string strSQL = "SELECT * FROM " + tableName + " WHERE " + columnName + "=@Value";
            DataTable dt = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, strSQL, SQLHelper.MakeInParam("@Value", SqlDbType.VarChar, value ?? string.Empty)).Tables[0];
            // An empty result gives null, and with several matches only the first row is returned.
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }
    }
}
