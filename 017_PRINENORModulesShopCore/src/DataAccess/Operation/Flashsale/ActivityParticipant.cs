/*
 * Reads and writes rows of the flash-sale participant table, named by the configured table prefix
 * followed by FlashsaleActivity_Participants. Each public method builds its command from one of
 * the SQL text fields below, or from caller-supplied filter and order strings, and runs it through
 * SQLHelper. Any exception is rethrown as a new Exception whose message starts with CODE_PATH and
 * the method name. Single-row reads go through a SqlDataReader and FillEntity, list reads return
 * the first DataTable of a DataSet, and ConvertDataRowToEntity turns one of those rows back into
 * an entity. Insert runs inside the caller's transaction, while Delete opens its own connection
 * from the connection string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Models;
using PRINENOR.Modules.Shop.Core.Models.Operation.Flashsale;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Operation.Flashsale
{
    /// <summary>
    ///限时抢购活动参与记录
    /// </summary>
	public class ActivityParticipant : DAOBase
    {
        //Configuration
        private static readonly string Tb_Prefix = PRINENOR.Modules.Shop.Core.Config.DBConfig.Tb_Prefix;


        /// <summary>
        /// Prefix for rethrown messages: a failing Delete throws
        /// "DAL.ActivityParticipant.Delete(...):" followed by the original message. Only the
        /// message text is carried over; the new exception is created without the caught one as its
        /// inner exception.
        /// </summary>
        private const string CODE_PATH = "DAL.ActivityParticipant.";

        /// <summary>
        /// Holds the parameter array built by the most recent Insert call; every other method
        /// builds a local array instead.
        /// </summary>
        private SqlParameter[] parms;

        private string SQL_INSERT = @"INSERT INTO " + Tb_Prefix + @"FlashsaleActivity_Participants(Activity_ID,MemberID,Order_No,Ordered_Quantity,Ordered_Date)VALUES(@Activity_ID,@MemberID,@Order_No,@Ordered_Quantity,@Ordered_Date)";

        private string SQL_DELETE = @"DELETE FROM " + Tb_Prefix + @"FlashsaleActivity_Participants WHERE RID=@RID";

        private string SQL_GETENTITY = @"SELECT * FROM " + Tb_Prefix + @"FlashsaleActivity_Participants WHERE RID=@RID";

        /// <summary>
        /// Same text as SQL_GETENTITY; ExistsByID only asks whether the reader returns a row and
        /// ignores its columns.
        /// </summary>
        private string SQL_EXISTS_BY_ID = @"SELECT * FROM " + Tb_Prefix + @"FlashsaleActivity_Participants WHERE RID=@RID";

        private string SQL_EXISTS_BY_NAME = @"SELECT * FROM " + Tb_Prefix + @"FlashsaleActivity_Participants WHERE ";

        private string SQL_GETLIST = @"SELECT * FROM " + Tb_Prefix + @"FlashsaleActivity_Participants";

        /// <summary>
        /// Used by GetDataListCnt, which appends "WHERE " plus the filter without the "1=1 AND"
        /// used by the list queries.
        /// </summary>
        private string SQL_GETLIST_CNT = @"SELECT COUNT(*) FROM " + Tb_Prefix + @"FlashsaleActivity_Participants";

        /// <summary>
        /// The {0} placeholder is filled by string.Format in GetTopXDataList; for example, topNum 5
        /// gives "SELECT TOP 5 * FROM &lt;prefix&gt;FlashsaleActivity_Participants".
        /// </summary>
        private string SQL_GET_TOPX_LIST = @"SELECT TOP {0} * FROM " + Tb_Prefix + @"FlashsaleActivity_Participants";

        /// <summary>
        /// Stored procedure called by the paged GetDataList with the table name, the filter without
        /// WHERE, the key field "RID", the order clause, the page index and the page size.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";

        #region Constructor
	 	// The default constructor.
        public ActivityParticipant()
        {
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 插入记录
        /// </summary>
        /// <param name="entity">ActivityParticipant实体对象</param>
        /// <param name="trans">sql transation object</param>     
        public bool Insert(ActivityParticipantInfo entity, SqlTransaction trans)
        {
            // Runs on the connection of trans, so the inserted row is kept only if the caller
            // later commits that transaction. Returns true when at least one row was affected.
            try
            {
                this.parms = this.GetParameters(entity);
                int ret = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, this.SQL_INSERT, this.parms);
                return ret > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="rID"></param>
        /// <returns></returns>
        public bool Delete(int rID)
        {
            try
            {
                // An RID that matches no row affects zero rows, so the method returns false
                // instead of throwing.
                SqlParameter[] parms = this.GetKeyParameter(rID);
                int ret = SQLHelper.ExecuteNonQuery(
                    PRINENOR.Modules.Shop.Core.Config.DBConfig.ConnectionString,
                    CommandType.Text,
                    this.SQL_DELETE,
                    parms);
                return ret > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检测一条记录是否存在，通过ID
        /// </summary>
        /// <param name="rID"></param>
        /// <returns></returns>
        public bool ExistsByID(int rID)
        {
            bool exists = false;
            try
            {          		
                SqlParameter[] parms = this.GetKeyParameter(rID);
                SqlDataReader dr = SQLHelper.ExecuteReader(PRINENOR.Modules.Shop.Core.Config.DBConfig.ConnectionString, 
                    CommandType.Text, this.SQL_EXISTS_BY_ID, parms);
                // True as soon as one row is read; the reader is closed before the result is
                // returned.
                if (dr.Read()) { exists = true; }
                dr.Close();
                return exists;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByID(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 根据ID获取一个ActivityParticipant实体对象信息
        /// </summary>
        /// <param name="rID"></param>
        /// <returns></returns>
        public ActivityParticipantInfo GetEntity(int rID)
        {
            // Created before the query runs, so an RID with no matching row returns a
            // default-constructed entity rather than null. Callers that need to tell a missing row
            // apart must check its fields or call ExistsByID.
            ActivityParticipantInfo entity = new ActivityParticipantInfo();
            try
            {          		
                SqlParameter[] parms = this.GetKeyParameter(rID);

                SqlDataReader dr = SQLHelper.ExecuteReader(PRINENOR.Modules.Shop.Core.Config.DBConfig.ConnectionString, 
                    CommandType.Text, this.SQL_GETENTITY, parms);
                if (dr.Read())
                {
                    this.FillEntity(entity, dr);
                }
                dr.Close();
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 给实体对象赋值
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="dr"></param>
        private void FillEntity(ActivityParticipantInfo entity, SqlDataReader dr)
        {
            // No column is checked for DBNull here, unlike ConvertDataRowToEntity. A NULL in RID,
            // Activity_ID, Ordered_Quantity or Ordered_Date makes Convert throw
            // InvalidCastException, while a NULL string column becomes an empty string.
            entity.RID = Convert.ToInt32(dr["RID"]);
            entity.Activity_ID = Convert.ToInt32(dr["Activity_ID"]);
            entity.MemberID = dr["MemberID"].ToString();
            entity.Order_No = dr["Order_No"].ToString();
            entity.Ordered_Quantity = Convert.ToInt32(dr["Ordered_Quantity"]);

            entity.Ordered_Date = Convert.ToDateTime(dr["Ordered_Date"]);
        }

        /// <summary>
        /// 根据输入参数获取数据集
        /// </summary>
        /// <param name="sqlFilter">输入可附加的SQL条件，如 filed1=xx and field2=yy等</param>
        /// <param name="orderBy">输入排序字段，如SortOrder</param>
        /// <returns>返回数据集，一般是直接绑定到DataGrid了</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // A null filter is treated as empty, which skips the WHERE clause below and returns
            // every row.
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            string temp = sqlFilter.ToUpper().Trim();
            // The check is made on an upper-cased, trimmed copy, so " where Activity_ID=3" and
            // "And RID>0" are both rejected. The filter must be a bare condition because the
            // method adds its own WHERE.
            if (temp.StartsWith("WHERE"))
            {
                throw (new Exception("参数[sqlFilter]的值不能以\"where\"开头！"));
            }
            else if (temp.StartsWith("AND"))
            {
                throw (new Exception("参数[sqlFilter]的值不能以\"and\"开头！"));
            }

            string strSqlHeader = this.SQL_GETLIST;

            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // Prefixing "1=1 AND" lets the filter be appended as given. For example, filter
                // "Activity_ID=3" with orderBy "RID DESC" gives "SELECT * FROM
                // <prefix>FlashsaleActivity_Participants WHERE 1=1 AND Activity_ID=3 ORDER BY RID
                // DESC". Both strings are inserted as SQL text, not as parameters.
                strSqlHeader += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                strSqlHeader += " ORDER BY " + orderBy;
            }

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(PRINENOR.Modules.Shop.Core.Config.DBConfig.ConnectionString, CommandType.Text, strSqlHeader);
                // Only the first result table is returned.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 根据输入参数获取数据集
        /// </summary>
        /// <param name="currPage">当前页码</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="sqlFilter">输入可附加的SQL条件，如 filed1=xx and field2=yy等</param>
        /// <param name="orderBy">输入排序字段，如SortOrder</param>
        /// <returns>返回数据集，一般是直接绑定到DataGrid了</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            string temp = sqlFilter.ToUpper().Trim();
            if (temp.StartsWith("WHERE"))
            {
                throw (new Exception("参数[sqlFilter]的值不能以\"where\"开头！"));
            }
            else if (temp.StartsWith("AND"))
            {
                throw (new Exception("参数[sqlFilter]的值不能以\"and\"开头！"));
            }

            // The filter goes to the procedure without any WHERE or AND prefix, and RID is named
            // as the key column the procedure pages by.
            SqlParameter[] parms = new SqlParameter[] {
                                    SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix + "FlashsaleActivity_Participants"),
                                    SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                                    SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "RID"),
                                    SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
                                    SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                                    SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
                                    };

            try
            {
                // Uses ConnectionString inherited from DAOBase, while the other methods in this
                // class read DBConfig.ConnectionString directly.
                DataSet ds = SQLHelper.ExecuteDataset(this.ConnectionString, CommandType.StoredProcedure, this.PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
		/// 获取数据列表总条数
		/// </summary>
		/// <param name="sqlFilter">输入可附加的SQL条件，如 filed1=xx and field2=yy等</param>
		/// <returns></returns>
		public int GetDataListCnt(string sqlFilter)
		{
			// The prefix checks sit inside the try, so a rejected filter is rethrown with the
			// CODE_PATH prefix, whereas GetDataList throws the same check's message unwrapped.
			try
			{               
                sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
                string temp = sqlFilter.ToUpper().Trim();
                if (temp.StartsWith("WHERE"))
                {
                    throw (new Exception("参数[sqlFilter]的值不能以\"where\"开头！"));
                }
                else if (temp.StartsWith("AND"))
                {
                    throw (new Exception("参数[sqlFilter]的值不能以\"and\"开头！"));
                }

                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    sqlFilter = "WHERE " + sqlFilter;
                }
                // For example, filter "Activity_ID=3" gives "SELECT COUNT(*) FROM
                // <prefix>FlashsaleActivity_Participants WHERE Activity_ID=3". An empty filter
                // leaves only a trailing space and counts all rows.
                string strSqlHeader = this.SQL_GETLIST_CNT + " " + sqlFilter;
				// COUNT(*) comes back from SQL Server as a boxed int, which this cast unboxes
				// directly.
				return (int)SQLHelper.ExecuteScalar(this.ConnectionString, CommandType.Text, strSqlHeader);
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取前X条的记录
        /// </summary>
        /// <param name="topNum"></param>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            string temp = sqlFilter.ToUpper().Trim();
            if (temp.StartsWith("WHERE"))
            {
                throw (new Exception("参数[sqlFilter]的值不能以\"where\"开头！"));
            }
            else if (temp.StartsWith("AND"))
            {
                throw (new Exception("参数[sqlFilter]的值不能以\"and\"开头！"));
            }

            // topNum is written into the SQL text as a number: 0 returns an empty table, and a
            // negative value makes the server reject the statement, which is rethrown with the
            // CODE_PATH prefix.
            string sqlExec = string.Format(this.SQL_GET_TOPX_LIST, topNum.ToString());
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                sqlExec += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                sqlExec += " ORDER BY " + orderBy;
            }

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(
                    PRINENOR.Modules.Shop.Core.Config.DBConfig.ConnectionString,
                    CommandType.Text,
                    sqlExec);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }

        #endregion

        #region 内部辅助方法
        /// <summary>
        /// 构建SqlParameter Array
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private SqlParameter[] GetParameters(ActivityParticipantInfo entity)
        {
            // Builds one named parameter per column, including @RID. Because the parameters are
            // matched by name, their order in the array does not matter.
            SqlParameter[] parms = new SqlParameter[] { 
                                    SQLHelper.MakeInParam("@RID", SqlDbType.Int, entity.RID),
                                    SQLHelper.MakeInParam("@Activity_ID", SqlDbType.Int, entity.Activity_ID),
                                    SQLHelper.MakeInParam("@MemberID", SqlDbType.VarChar, entity.MemberID),
                                    SQLHelper.MakeInParam("@Order_No", SqlDbType.VarChar, entity.Order_No),
                                    SQLHelper.MakeInParam("@Ordered_Quantity", SqlDbType.Int, entity.Ordered_Quantity),
                                    SQLHelper.MakeInParam("@Ordered_Date", SqlDbType.DateTime, entity.Ordered_Date),
                                    };
            return parms;
        }

		/// <summary>
		/// 构建SqlParameter Array
		/// </summary>
		/// <param name="rID"></param>
		/// <returns></returns>
		private SqlParameter[] GetKeyParameter(int rID) 
		{
			// Single @RID parameter shared by Delete, ExistsByID and GetEntity.
			SqlParameter[] parms = new SqlParameter[] { 
									SQLHelper.MakeInParam("@RID", SqlDbType.Int, rID)
									   };
			return parms;
		}
		

        /// <summary>
        /// Each column is checked for DBNull, and a NULL column leaves the entity's default value
        /// in place. The row must still contain every column named here, because the DataRow
        /// indexer throws ArgumentException for a missing column. Rows from GetDataList, which
        /// selects *, meet that requirement.
        /// </summary>
        public ActivityParticipantInfo ConvertDataRowToEntity(DataRow row)
        {
            ActivityParticipantInfo entity = new ActivityParticipantInfo();

            if (row["RID"] != DBNull.Value) entity.RID = Convert.ToInt32(row["RID"]);
            if (row["Activity_ID"] != DBNull.Value) entity.Activity_ID = Convert.ToInt32(row["Activity_ID"]);
            if (row["MemberID"] != DBNull.Value) entity.MemberID = row["MemberID"].ToString();
            if (row["Order_No"] != DBNull.Value) entity.Order_No = row["Order_No"].ToString();
            if (row["Ordered_Quantity"] != DBNull.Value) entity.Ordered_Quantity = Convert.ToInt32(row["Ordered_Quantity"]);

            if (row["Ordered_Date"] != DBNull.Value) entity.Ordered_Date = Convert.ToDateTime(row["Ordered_Date"]);

            return entity;
        }
        #endregion
    }
}
