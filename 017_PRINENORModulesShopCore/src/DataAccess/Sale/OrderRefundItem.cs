/*
 * Reads and writes rows of the refund item table, whose name is the configured table prefix joined
 * to "OrderRefund_Items", through SQLHelper calls. Insert binds an OrderRefundItemInfo through
 * GetParameters and runs inside a caller's transaction, while Delete removes one row by RID on its
 * own connection. The list methods share one filter rule: the caller's sqlFilter must not start
 * with WHERE or AND, because each method writes its own WHERE clause. The paged list passes the
 * filter to a stored procedure instead of building the SQL here. ConvertDataRowToEntity turns a
 * returned row back into an OrderRefundItemInfo.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;


namespace PRINENOR.Modules.Shop.Core.DataAccess.Sale
{
    /// <summary>
    /// Each SQL text below is built per instance from the static prefix when the object is created.
    /// </summary>
    public class OrderRefundItem : DAOBase
    {
        #region 构造函数

        /// <summary>
        /// Read from DBConfig once, when the class is first used, so a prefix changed later at run
        /// time does not reach these queries.
        /// </summary>
        static string Tb_Prefix = PRINENOR.Modules.Shop.Core.Config.DBConfig.Tb_Prefix;
        /// <summary>
        /// Names twelve columns, and RID is not among them.
        /// </summary>
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "OrderRefund_Items(Refund_ID,SKU_ID,SKU,SKU_Content,Product_Category,Product_ID,Product_Code,Product_Name,Unit,Price,Quantity,Product_Image)VALUES(@Refund_ID,@SKU_ID,@SKU,@SKU_Content,@Product_Category,@Product_ID,@Product_Code,@Product_Name,@Unit,@Price,@Quantity,@Product_Image)";

        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "OrderRefund_Items WHERE RID=@RID";

        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "OrderRefund_Items";

        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "OrderRefund_Items";
        /// <summary>
        /// {0} is filled with the row count in GetTopXDataList.
        /// </summary>
        private string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + Tb_Prefix + "OrderRefund_Items";

        /// <summary>
        /// Stored procedure used only by the paged GetDataList.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";

        #endregion


        /// <summary>
        /// Prefixed to every wrapped error message, giving for example
        /// "DAL.RefundOrderItem.RefundOrderItem.Insert(...):" followed by the inner message.
        /// </summary>
        const string CODE_PATH = "DAL.RefundOrderItem.";         //代码路径
        /// <summary>
        /// Set by Insert and also passed by GetTopXDataList, so it holds whatever the last Insert
        /// on this instance built, or null before any Insert.
        /// </summary>
        SqlParameter[] parms;


        #region 添加

        /// <summary>
        /// Runs on the caller's transaction, so commit or rollback is left to the caller. Returns
        /// true when at least one row was inserted. Any failure is rethrown as a plain Exception
        /// that carries only CODE_PATH, the method name and the original message.
        /// </summary>
        public bool Insert(OrderRefundItemInfo entity, SqlTransaction trans)
        {
            try
            {
                parms = GetParameters(entity);
                int result = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_INSERT, parms);
                return result > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrderItem.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Deletes by key on its own connection from DBConfig, outside any transaction, and returns
        /// false when no row had that RID.
        /// </summary>
        public bool Delete(Int32 rID)
        {
            try
            {
                SqlParameter[] parms = GetKeyParameter(rID);
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                return result > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrderItem.Delete(...):" + ex.Message);
            }
        }

        #endregion

        #region 取列表

        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            // The check runs on an upper-cased, trimmed copy, so " where x=1" is refused too,
            // while the original text is what gets appended.
            string sqlFilter_U = sqlFilter.ToUpper().Trim();
            // Both refusals happen before the try, so these messages reach the caller without the
            // CODE_PATH prefix.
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
                // The method supplies "WHERE 1=1 AND" itself, which is why a filter starting with
                // WHERE or AND is refused. For example, "Refund_ID=5" gives "SELECT * FROM
                // <prefix>OrderRefund_Items WHERE 1=1 AND Refund_ID=5".
                sql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                // orderBy is appended as given, for example "RID DESC". A null or empty value adds
                // no ORDER BY.
                sql += " ORDER BY " + orderBy;
            }

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);
                // Only the first result table is returned.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrderItem.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Keeps the same filter rules as the unpaged list, but the filter, ordering and paging go
        /// to va_Pager201301 as parameters, with RID named as the key field.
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
                    SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix + "OrderRefund_Items"),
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
                ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                dt = ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrderItem.GetDataList(...):" + ex.Message);
            }
            return dt;
        }

        /// <summary>
        /// Here the filter checks sit inside the try, so a refused filter comes back wrapped with
        /// the CODE_PATH prefix.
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
                    // Counting adds a bare "WHERE " with no "1=1 AND", so "Refund_ID=5" gives
                    // "SELECT COUNT(*) FROM <prefix>OrderRefund_Items WHERE Refund_ID=5". With no
                    // filter, the query ends in a single space.
                    sqlFilter = "WHERE " + sqlFilter;
                }
                string sql = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) comes back as an SQL int, which unboxes directly to Int32.
                return (Int32)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrderItem.GetDataListCnt(...):" + ex.Message);
            }
        }




        /// <summary>
        /// Uses the same filter and ordering rules as GetDataList, but returns only the first
        /// topNum rows after ordering.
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
            // A topNum of 10 gives "SELECT TOP 10 * FROM ...". The number is written into the text
            // rather than bound as a parameter.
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
                // Passes the instance parms field along with the text query.
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrderItem.GetTopXDataList(...):" + ex.Message);
            }
        }

        #endregion

        #region 参数

        private SqlParameter[] GetParameters(OrderRefundItemInfo entity)
        {
            SqlParameter[] parms = new SqlParameter[]
			    {			          					       
					       SQLHelper.MakeInParam("@RID",SqlDbType.Int,entity.RID),
                           SQLHelper.MakeInParam("@Refund_ID",SqlDbType.Int,entity.Refund_ID),
                           SQLHelper.MakeInParam("@SKU_ID",SqlDbType.VarChar,entity.SKU_ID),
                           SQLHelper.MakeInParam("@SKU",SqlDbType.VarChar,entity.SKU),
                           SQLHelper.MakeInParam("@SKU_Content",SqlDbType.VarChar,entity.SKU_Content),
                           SQLHelper.MakeInParam("@Product_Category",SqlDbType.VarChar,entity.Product_Category),
                           SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,entity.Product_ID),
                           SQLHelper.MakeInParam("@Product_Code",SqlDbType.VarChar,entity.Product_Code),
                           SQLHelper.MakeInParam("@Product_Name",SqlDbType.VarChar,entity.Product_Name),
                           SQLHelper.MakeInParam("@Unit",SqlDbType.VarChar,entity.Unit),
                           SQLHelper.MakeInParam("@Price",SqlDbType.Decimal,entity.Price),
                           SQLHelper.MakeInParam("@Quantity",SqlDbType.Decimal,entity.Quantity),
                           SQLHelper.MakeInParam("@Product_Image",SqlDbType.VarChar,entity.Product_Image)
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
        /// Columns holding DBNull are skipped, leaving that property at the default set by
        /// OrderRefundItemInfo. The row must still contain every named column, because the DataRow
        /// indexer throws for an unknown name.
        /// </summary>
        public OrderRefundItemInfo ConvertDataRowToEntity(DataRow row)
        {
            OrderRefundItemInfo info = new OrderRefundItemInfo();
            if (row["RID"] != DBNull.Value)
                info.RID = System.Convert.ToInt32(row["RID"]);
            if (row["Refund_ID"] != DBNull.Value)
                info.Refund_ID = System.Convert.ToInt32(row["Refund_ID"]);
            if (row["SKU_ID"] != DBNull.Value)
                info.SKU_ID = row["SKU_ID"].ToString();
            if (row["SKU"] != DBNull.Value)
                info.SKU = row["SKU"].ToString();
            if (row["SKU_Content"] != DBNull.Value)
                info.SKU_Content = row["SKU_Content"].ToString();
            if (row["Product_Category"] != DBNull.Value)
                info.Product_Category = row["Product_Category"].ToString();
            if (row["Product_ID"] != DBNull.Value)
                info.Product_ID = System.Convert.ToInt32(row["Product_ID"]);
            if (row["Product_Code"] != DBNull.Value)
                info.Product_Code = row["Product_Code"].ToString();
            if (row["Product_Name"] != DBNull.Value)
                info.Product_Name = row["Product_Name"].ToString();
            if (row["Unit"] != DBNull.Value)
                info.Unit = row["Unit"].ToString();
            // Convert.ToDecimal accepts any convertible numeric column type, not only a decimal.
            if (row["Price"] != DBNull.Value)
                info.Price = System.Convert.ToDecimal(row["Price"]);
            if (row["Quantity"] != DBNull.Value)
                info.Quantity = System.Convert.ToDecimal(row["Quantity"]);
            if (row["Product_Image"] != DBNull.Value)
                info.Product_Image = row["Product_Image"].ToString();

            return info;
        }

        #endregion
    }
}
