/*
 * Writes and lists rows of the refund operation log table, named from the configured prefix plus
 * "OrderRefund_OprLogs", through SQLHelper. Entries are inserted either on a connection of their
 * own or inside a caller's transaction, and both overloads bind the entity through GetParameters.
 * The class has no update or delete. The list methods refuse a filter that begins with WHERE or
 * AND, because they add the WHERE themselves, and the paged variant passes the filter to a stored
 * procedure. ConvertDataRowToEntity rebuilds an OrderRefundOprLogInfo from a returned row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;


namespace PRINENOR.Modules.Shop.Core.DataAccess.Sale
{
    public class OrderRefundOprLog:DAOBase
    {
        #region 构造函数

        /// <summary>
        /// Read from DBConfig once, when the class is first used, and joined into each query text
        /// per instance.
        /// </summary>
        static string Tb_Prefix = PRINENOR.Modules.Shop.Core.Config.DBConfig.Tb_Prefix;

        /// <summary>
        /// Names seven columns, and RID is not among them. Opr_Date is taken from the entity, not
        /// from the database clock.
        /// </summary>
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "OrderRefund_OprLogs(Refund_ID,Operator_Type,Operator_Code,Operator_Name,Opr_Desc,Opr_IP,Opr_Date)VALUES(@Refund_ID,@Operator_Type,@Operator_Code,@Operator_Name,@Opr_Desc,@Opr_IP,@Opr_Date)";

        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "OrderRefund_OprLogs";

        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "OrderRefund_OprLogs";
        private string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + Tb_Prefix + "OrderRefund_OprLogs";

        /// <summary>
        /// Stored procedure used only by the paged GetDataList.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";

        #endregion


        /// <summary>
        /// Prefixed to wrapped errors, giving for example
        /// "DAL.RefundOrderOprLog.RefundOrderOprLog.Insert(...):" followed by the inner message.
        /// </summary>
        const string CODE_PATH = "DAL.RefundOrderOprLog.";         //代码路径
        /// <summary>
        /// Written by both Insert overloads. The list methods here use their own locals or no
        /// parameters, so they do not read it.
        /// </summary>
        SqlParameter[] parms;


        #region 添加

        /// <summary>
        /// Inserts on DBConfig.ConnectionString, so the row commits on its own. Returns true when a
        /// row was written.
        /// </summary>
        public bool Insert(OrderRefundOprLogInfo entity)
        {
            try
            {
                parms = GetParameters(entity);
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                return result > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrderOprLog.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Inserts on the caller's transaction, so the log row commits or rolls back with the
        /// caller's other work on that transaction. The caller must finish the transaction.
        /// </summary>
        public bool Insert(OrderRefundOprLogInfo entity, SqlTransaction trans)
        {
            try
            {
                parms = GetParameters(entity);
                int result = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_INSERT, parms);
                return result > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrderOprLog.Insert(...):" + ex.Message);
            }
        }


        #endregion

        #region 取列表

        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            // The check runs on an upper-cased, trimmed copy, so leading spaces or lower case do
            // not get past it.
            string sqlFilter_U = sqlFilter.ToUpper().Trim();
            // These refusals are thrown outside the try, so they arrive without the CODE_PATH
            // prefix.
            if (sqlFilter_U.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (sqlFilter_U.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            string sql = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // For example, "Refund_ID=5" yields "SELECT * FROM <prefix>OrderRefund_OprLogs
                // WHERE 1=1 AND Refund_ID=5". A filter starting with WHERE or AND would repeat the
                // keyword.
                sql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                // orderBy is appended as given, and null or empty leaves it out.
                sql += " ORDER BY " + orderBy;
            }

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrderOprLog.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Keeps the same filter rules, but paging is done by va_Pager201301. It receives the table
        /// name, the filter, RID as key field, the ordering, the page index and the page size.
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;

            string sqlFilter_U = sqlFilter.ToUpper().Trim();

            if (sqlFilter_U.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (sqlFilter_U.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            SqlParameter[] parms = new SqlParameter[]
                {
                    SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix + "OrderRefund_OprLogs"),
                    SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter) ,
                    SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"RID"),
                    SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy) ,
                    SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage),
                    SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)
                };

            DataSet ds;
            DataTable dt;
            try
            {
                // Uses the inherited ConnectionString, whereas the text queries read
                // DBConfig.ConnectionString.
                ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                dt = ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrderOprLog.GetDataList(...):" + ex.Message);
            }
            return dt;
        }

        /// <summary>
        /// The checks sit inside the try here, so a refused filter is rethrown with the CODE_PATH
        /// prefix.
        /// </summary>
        public Int32 GetDataListCnt(string sqlFilter)
        {
            try
            {
                sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;

                string sqlFilter_U = sqlFilter.ToUpper().Trim();
                if (sqlFilter_U.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                else if (sqlFilter_U.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }

                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // Counting prefixes a bare "WHERE " without "1=1 AND", so "Refund_ID=5"
                    // becomes "SELECT COUNT(*) FROM <prefix>OrderRefund_OprLogs WHERE
                    // Refund_ID=5".
                    sqlFilter = "WHERE " + sqlFilter;
                }
                string sql = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) returns an SQL int, which unboxes to Int32.
                return (Int32)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrderOprLog.GetDataListCnt(...):" + ex.Message);
            }
        }




        /// <summary>
        /// Returns at most topNum rows, after the same filter and ordering handling as GetDataList.
        /// </summary>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            string sqlFilter_U = sqlFilter.ToUpper().Trim();
            if (sqlFilter_U.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (sqlFilter_U.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // The count is formatted into the text, so 5 gives "SELECT TOP 5 * FROM
            // <prefix>OrderRefund_OprLogs".
            string sql = string.Format(SQL_GET_TOPX_LIST, topNum.ToString());
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                sql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                sql += " ORDER BY " + orderBy;
            }

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrderOprLog.GetTopXDataList(...):" + ex.Message);
            }
        }

        #endregion

        #region 参数

        private SqlParameter[] GetParameters(OrderRefundOprLogInfo entity)
        {
            SqlParameter[] parms = new SqlParameter[]
			    {			          					       
					       SQLHelper.MakeInParam("@RID",SqlDbType.Int,entity.RID),
                           SQLHelper.MakeInParam("@Refund_ID",SqlDbType.Int,entity.Refund_ID),
                           SQLHelper.MakeInParam("@Operator_Type",SqlDbType.VarChar,entity.Operator_Type),
                           SQLHelper.MakeInParam("@Operator_Code",SqlDbType.VarChar,entity.Operator_Code),
                           SQLHelper.MakeInParam("@Operator_Name",SqlDbType.VarChar,entity.Operator_Name),
                           SQLHelper.MakeInParam("@Opr_Desc",SqlDbType.VarChar,entity.Opr_Desc),
                           SQLHelper.MakeInParam("@Opr_IP",SqlDbType.VarChar,entity.Opr_IP),
                           SQLHelper.MakeInParam("@Opr_Date",SqlDbType.DateTime,entity.Opr_Date)
			    };
            return parms;
        }

        private SqlParameter[] GetKeyParameter(Int32 rID)
        {
            SqlParameter[] parms = new SqlParameter[]
			    {			          					       
					       SQLHelper.MakeInParam("@RID",SqlDbType.Int,rID)
			    };
            return parms;
        }

        #endregion

        #region ConvertDataRowToEntity

        /// <summary>
        /// DBNull columns are skipped, leaving that property at the default set by
        /// OrderRefundOprLogInfo. Every named column must exist in the row, or the indexer throws.
        /// </summary>
        public OrderRefundOprLogInfo ConvertDataRowToEntity(DataRow row)
        {
            OrderRefundOprLogInfo info = new OrderRefundOprLogInfo();
            if (row["RID"] != DBNull.Value)
                info.RID = System.Convert.ToInt32(row["RID"]);
            if (row["Refund_ID"] != DBNull.Value)
                info.Refund_ID = System.Convert.ToInt32(row["Refund_ID"]);
            if (row["Operator_Type"] != DBNull.Value)
                info.Operator_Type = row["Operator_Type"].ToString();
            if (row["Operator_Code"] != DBNull.Value)
                info.Operator_Code = row["Operator_Code"].ToString();
            if (row["Operator_Name"] != DBNull.Value)
                info.Operator_Name = row["Operator_Name"].ToString();
            if (row["Opr_Desc"] != DBNull.Value)
                info.Opr_Desc = row["Opr_Desc"].ToString();
            if (row["Opr_IP"] != DBNull.Value)
                info.Opr_IP = row["Opr_IP"].ToString();
            // Convert.ToDateTime also accepts a string value that it can parse, not only a date
            // column.
            if (row["Opr_Date"] != DBNull.Value)
                info.Opr_Date = System.Convert.ToDateTime(row["Opr_Date"]);

            return info;
        }

        #endregion
    }
}
