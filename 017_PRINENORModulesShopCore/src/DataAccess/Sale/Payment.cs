/*
 * Reads and writes rows of a payment-type table through SQLHelper. The SQL text is built from the
 * configured table prefix, and values are bound as SqlParameter arrays from GetParameters or
 * GetKeyParameter. Insert, Update, Delete and UpdateOrderIndex run non-query commands and report
 * success when at least one row changed. The Exists methods and GetEntity look only at the first
 * row a reader returns. The list methods share one joined query text, which is extended with a
 * filter and ORDER BY, wrapped for a paging stored procedure, or wrapped for a COUNT. Caught
 * exceptions are rethrown as a new Exception carrying CODE_PATH, the method name and the original
 * message, without the original exception object attached.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Sale
{
	public class Payment : DAOBase
	{
        //文件代码页路径
        private const String CODE_PATH = "DAL.Payment.";        
        
        /// <summary>
        /// Insert, Update and UpdateOrderIndex store their parameter array here; the other methods
        /// declare a local of the same name instead.
        /// </summary>
        private SqlParameter[] parms;
        //精简字符串
        static String Tb_Prefix = Config.DBConfig.Tb_Prefix;
        //SQL脚本
        private String SQL_INSERT        = "INSERT INTO " + Tb_Prefix + "Payments(PayType_Code,PayType_Name,Transaction_Type,Order_Index,Status)VALUES(@PayType_Code,@PayType_Name,@Transaction_Type,@Order_Index,@Status)";
        /// <summary>
        /// PayType_Code is the row identity for delete, update and single-row lookup alike.
        /// </summary>
        private String SQL_DELETE        = "DELETE FROM " + Tb_Prefix + "Payments WHERE PayType_Code=@PayType_Code";
        /// <summary>
        /// PayType_Code is both assigned and matched from the same parameter, so Update can never
        /// change a row's code, only its other columns.
        /// </summary>
        private String SQL_UPDATE        = "UPDATE " + Tb_Prefix + "Payments SET PayType_Code=@PayType_Code,PayType_Name=@PayType_Name,Transaction_Type=@Transaction_Type,Order_Index=@Order_Index,Status=@Status WHERE PayType_Code=@PayType_Code";
        /// <summary>
        /// Changes only Order_Index, so a row can be reordered without sending a full entity.
        /// </summary>
        private String SQL_UPDATE_ORDERINDEX = "Update " + Tb_Prefix + "Payments SET Order_Index=@Order_Index WHERE PayType_Code=@PayType_Code";
        private String SQL_GETENTITY     = "SELECT * FROM " + Tb_Prefix + "Payments WHERE PayType_Code=@PayType_Code";
        /// <summary>
        /// Same text as SQL_GETENTITY; ExistsByID only checks whether any row comes back.
        /// </summary>
        private String SQL_EXISTS_BY_ID  = "SELECT * FROM " + Tb_Prefix + "Payments WHERE PayType_Code=@PayType_Code";
        private String SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "Payments WHERE PayType_Name=@PayType_Name";
        /// <summary>
        /// Joins the shop-level rows to the payment rows on PayType_Code and exposes the result as
        /// derived table T. The shop-side Status and PayType_Name are aliased to
        /// Shop_Payment_Status and Shop_PayType_Name so they sit beside the p.* columns. These two
        /// table names are written literally rather than built from Tb_Prefix.
        /// </summary>
        private String SQL_GETLIST       = "SELECT * "
                                              + "FROM (SELECT sp.Order_Index,sp.Status as Shop_Payment_Status,sp.Transaction_Type,sp.PayType_Name as Shop_PayType_Name,p.* FROM va_Shop_Payments sp"
                                              + " INNER JOIN va_Payments p ON sp.PayType_Code=p.PayType_Code) AS T";
        /// <summary>
        /// GetDataListCnt fills {0} with the parenthesized list query, its alias and an optional
        /// WHERE clause.
        /// </summary>
        private String SQL_GETLIST_CNT   = "SELECT COUNT(*) FROM {0}";
        /// <summary>
        /// GetTopXDataList fills {0} with the row count; this reads the Payments table directly,
        /// not the joined list, so its column names differ from those of GetDataList.
        /// </summary>
        private String SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + Tb_Prefix + "Payments";
        /// <summary>
        /// Name of the stored procedure used by the paged GetDataList overload, which builds its
        /// parameters.
        /// </summary>
        private String PRO_GETLIST       = "va_Pager201301";

		#region 构造函数
		public Payment(){}
		#endregion

        #region 增、删、改

        /// <summary>
        /// 增加一条记录
        /// </summary>
        public bool Insert(PaymentInfo entity)
        {
            // Returns true when the INSERT affected at least one row; database errors such as
            // constraint violations arrive as the wrapped exception instead.
            try
            {
                // Five parameters, one for each placeholder in SQL_INSERT.
                parms = GetParameters(entity);
                int result = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, this.SQL_INSERT, parms);
                return result > 0;
            }
            catch (Exception ex)
            {
                // For example, a failure message "X" becomes "DAL.Payment.Payment.Insert(...):X".
                throw new Exception(CODE_PATH + "Payment.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除一条记录
        /// </summary>
        public bool Delete(String payType_Code)
        {
            try
            {
                // Returns false when no row has the given code, rather than throwing.
                SqlParameter[] parms = GetKeyParameter(payType_Code);
                int result = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, this.SQL_DELETE, parms);
                return result > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新一条记录
        /// </summary>
        public bool Update(PaymentInfo entity)
        {
            try
            {
                // Reuses the same five parameters as Insert; the result is false when no row
                // matches PayType_Code.
                parms = GetParameters(entity);
                int result = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, this.SQL_UPDATE, parms);
                return result > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新排序号
        /// </summary>
        public bool UpdateOrderIndex(string payTypeCode, int orderIndex)
        {
            try
            {
                // The parameters are bound by name, so their order here need not match the order
                // in SQL_UPDATE_ORDERINDEX.
                this.parms = new SqlParameter[]{
 SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,orderIndex),
 SQLHelper.MakeInParam("@PayType_Code",SqlDbType.VarChar,payTypeCode)};
                int result = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_ORDERINDEX, parms);
                return result > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.UpdateOrderIndex(...):" + ex.Message);
            }
        }

        #endregion

        #region 查询方法

        /// <summary>
        /// 记录是否已经存在
        /// ID
        /// </summary>
        public bool ExistsByID(String payType_Code)
        {
            // Stays false unless the reader yields at least one row.
            Boolean flag = false;
            try
            {
                SqlParameter[] parms = GetKeyParameter(payType_Code);
                // Only the first Read matters; any matching row at all means the code exists.
                SqlDataReader dr = SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, this.SQL_EXISTS_BY_ID, parms);
                if (dr.Read())
                {
                    flag = true;
                }
                dr.Close();
                return flag;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 记录是否已经存在
        /// Name
        /// </summary>
        public bool ExistsByName(String payType_Name)
        {
            Boolean flag = false;
            try
            {
                SqlParameter[] parms = new SqlParameter[]{
                 SQLHelper.MakeInParam("@PayType_Name", SqlDbType.VarChar, payType_Name) };
                // Same pattern as ExistsByID, matching on the name column instead.
                SqlDataReader dr = SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, this.SQL_EXISTS_BY_NAME, parms);
                if (dr.Read())
                {
                    flag = true;
                }
                dr.Close();
                return flag;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取实体对象
        /// </summary>
        public PaymentInfo GetEntity(String payType_Code)
        {
            // Created before the query, so an unknown code returns a PaymentInfo with default
            // field values rather than null; callers must inspect its fields to tell.
            PaymentInfo entity = new PaymentInfo();
            try
            {
                SqlParameter[] parms = GetKeyParameter(payType_Code);
                // The using block disposes the reader even when FillEntity throws partway through.
                using (SqlDataReader dr = SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, this.SQL_GETENTITY, parms))
                {
                    if (dr.Read())
                    {
                        this.FillEntity(entity, dr);
                    }
                    dr.Close();
                }
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Reads five columns by name from the current reader row. ToString turns a DBNull text
        /// column into an empty string, but Convert.ToInt32 throws on a DBNull Order_Index, and
        /// GetEntity then wraps that error; ConvertDataRowToEntity instead skips null columns.
        /// </summary>
        private void FillEntity(PaymentInfo entity, SqlDataReader dr)
        {
            entity.PayType_Code = dr["PayType_Code"].ToString();
            entity.PayType_Name = dr["PayType_Name"].ToString();
            entity.Transaction_Type = dr["Transaction_Type"].ToString();
            entity.Order_Index = Convert.ToInt32(dr["Order_Index"]);
            entity.Status = dr["Status"].ToString();
        }
        
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // A null filter is treated as no filter.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // The check is case-insensitive after trimming. For example, " where Status='1'"
            // becomes "WHERE STATUS='1'" and is rejected, because this method supplies the WHERE
            // itself.
            string str = sqlFilter.ToUpper().Trim();
            if (str.StartsWith("WHERE"))
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            if (str.StartsWith("AND"))
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");

            // With filter "Status='1'" and orderBy "Order_Index", the text becomes SQL_GETLIST + "
            // WHERE 1=1 AND Status='1' ORDER BY Order_Index". Both strings are appended verbatim,
            // not bound as parameters, so they must use column names exposed by T.
            string sql = this.SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
                sql += " WHERE 1=1 AND " + sqlFilter;
            if (!string.IsNullOrEmpty(orderBy))
                sql += " ORDER BY " + orderBy;
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(Config.DBConfig.ConnectionString, CommandType.Text, sql);
                // Only the first result table is returned.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            // The same filter validation as the unpaged overload runs before the call is built.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string str = sqlFilter.ToUpper().Trim();
            if (str.StartsWith("WHERE"))
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            if (str.StartsWith("AND"))
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");

            // Parentheses let the procedure use the joined query as a table source.
            string tname = "(" + this.SQL_GETLIST + ")";

            // Order_Index is passed as the key field. PageIndex and PageSize are passed unchanged,
            // and the procedure decides which rows make up a page.
            SqlParameter[] parms = new SqlParameter[]{
			SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, tname),
   			SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
			SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "Order_Index"),
			SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
			SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
			SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
            };
            try
            {
                // Uses the ConnectionString inherited from DAOBase rather than
                // Config.DBConfig.ConnectionString.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, this.PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取数据列表记录数
        /// </summary>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Unlike GetDataList, the validation runs inside the try, so a rejected filter
                // also gets the CODE_PATH prefix added to its message.
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string str = sqlFilter.ToUpper().Trim();
                if (str.StartsWith("WHERE"))
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                if (str.StartsWith("AND"))
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");

                // Here the filter follows a bare WHERE with no "1=1 AND" before it.
                if (!string.IsNullOrEmpty(sqlFilter))
                    sqlFilter = "WHERE " + sqlFilter;

                // With filter "Status='1'", the SQL becomes "SELECT COUNT(*) FROM (" + SQL_GETLIST
                // + ") as t WHERE Status='1'".
                string tname = "(" + this.SQL_GETLIST + ") as t " + sqlFilter;
                string sql = string.Format(this.SQL_GETLIST_CNT, tname);
                // SQL Server's COUNT(*) returns int, so the unboxing cast matches the scalar's
                // type.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取数据列表
        /// </summary>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string str = sqlFilter.ToUpper().Trim();
            if (str.StartsWith("WHERE"))
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            if (str.StartsWith("AND"))
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");

            // For example, topNum 5 gives "SELECT TOP 5 * FROM " + Tb_Prefix + "Payments", and the
            // filter and ORDER BY are appended as in GetDataList.
            string sql = string.Format(this.SQL_GET_TOPX_LIST, topNum.ToString());
            if (!string.IsNullOrEmpty(sqlFilter))
                sql += " WHERE 1=1 AND " + sqlFilter;
            if (!string.IsNullOrEmpty(orderBy))
                sql += " ORDER BY " + orderBy;
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(Config.DBConfig.ConnectionString, CommandType.Text, sql, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.GetTopXDataList(...):" + ex.Message);
            }
        }

        #endregion

        #region 数据转化

        /// <summary>
        /// Builds one parameter for each column, and both Insert and Update consume all five.
        /// </summary>
        private SqlParameter[] GetParameters(PaymentInfo entity)
        {
            SqlParameter[] parms = new SqlParameter[]{
                 	SQLHelper.MakeInParam("@PayType_Code", SqlDbType.VarChar, entity.PayType_Code),
	 	SQLHelper.MakeInParam("@PayType_Name", SqlDbType.VarChar, entity.PayType_Name),
	 	SQLHelper.MakeInParam("@Transaction_Type", SqlDbType.VarChar, entity.Transaction_Type),
	 	SQLHelper.MakeInParam("@Order_Index", SqlDbType.Int, entity.Order_Index),
	 	SQLHelper.MakeInParam("@Status", SqlDbType.VarChar, entity.Status)};
            return parms;
        }

        /// <summary>
        /// Builds the single key parameter used by Delete, ExistsByID and GetEntity.
        /// </summary>
        private SqlParameter[] GetKeyParameter(string payType_Code)
        {
            SqlParameter[] parms = new SqlParameter[]{
                 	SQLHelper.MakeInParam("@PayType_Code", SqlDbType.VarChar, payType_Code)};
            return parms;
        }

        /// <summary>
        /// 将DataRow转化为实体
        /// </summary>
        public PaymentInfo ConvertDataRowToEntity(DataRow row)
        {
            // Fields whose column is DBNull keep their defaults, so null columns do not throw here
            // as they do in FillEntity. The row must still contain all five columns, or the
            // DataRow indexer throws.
            PaymentInfo entity = new PaymentInfo();
            if (row["PayType_Code"] != System.DBNull.Value)
                entity.PayType_Code = row["PayType_Code"].ToString();
            if (row["PayType_Name"] != System.DBNull.Value)
                entity.PayType_Name = row["PayType_Name"].ToString();
            if (row["Transaction_Type"] != System.DBNull.Value)
                entity.Transaction_Type = row["Transaction_Type"].ToString();
            if (row["Order_Index"] != System.DBNull.Value)
                entity.Order_Index = Convert.ToInt32(row["Order_Index"]);
            if (row["Status"] != System.DBNull.Value)
                entity.Status = row["Status"].ToString();

            return entity;        
        }
        #endregion

    }
}
