/*
 * Reads and writes rule rows of the PromotionalActivity_MEDZ_Rules table, each tying an
 * Activity_ID to an Order_Amount and a Discount_Rate, using SQLHelper against SQL Server. The
 * table name in every statement is built from DBConfig.Tb_Prefix when an instance is created.
 * Insert and DeleteByActivityID run inside a SqlTransaction the caller owns, so the rules of one
 * activity can be replaced together with other writes. Delete, Update and all reads open their own
 * connection. The list methods join a caller-written filter and ordering onto fixed SQL, and every
 * database failure comes back as a new Exception whose message begins with CODE_PATH and the
 * method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.Operation.Promotion;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Operation.Promotion
{
    /// <summary>
    /// 满额打折-规则表
    /// </summary>
    public class ActivityMEDZRule : DAOBase
    {
        #region 各种SQL语句定义

        /// <summary>
        /// Static, so it is read from DBConfig once, before any instance string below is built; a
        /// later change to DBConfig.Tb_Prefix is not seen here, even by new instances.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "PromotionalActivity_MEDZ_Rules(Activity_ID,Order_Amount,Discount_Rate)" +
		    "VALUES(@Activity_ID,@Order_Amount,@Discount_Rate)";

        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "PromotionalActivity_MEDZ_Rules WHERE Rule_ID=@Rule_ID";

        private string SQL_DELETE_BY_ACTIVITYID = "DELETE FROM " + Tb_Prefix + "PromotionalActivity_MEDZ_Rules WHERE Activity_ID=@Activity_ID";

        /// <summary>
        /// Overwrites every column except Rule_ID, which only picks the row, so any entity value
        /// left unset is written as it stands.
        /// </summary>
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "PromotionalActivity_MEDZ_Rules SET " +
		    "Activity_ID=@Activity_ID," +
		    "Order_Amount=@Order_Amount," +
		    "Discount_Rate=@Discount_Rate " +
		    "WHERE Rule_ID=@Rule_ID";

        /// <summary>
        /// The same text as SQL_EXISTS_BY_ID; GetEntity reads the row's values, while ExistsByID
        /// only checks that a row comes back.
        /// </summary>
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "PromotionalActivity_MEDZ_Rules WHERE Rule_ID=@Rule_ID";

        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "PromotionalActivity_MEDZ_Rules WHERE Rule_ID=@Rule_ID";

        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "PromotionalActivity_MEDZ_Rules WHERE ";

        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "PromotionalActivity_MEDZ_Rules";

        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "PromotionalActivity_MEDZ_Rules";

        /// <summary>
        /// The {0} placeholder is filled with the row count by string.Format in GetTopXDataList.
        /// </summary>
        private string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + Tb_Prefix + "PromotionalActivity_MEDZ_Rules";

        /// <summary>
        /// Stored procedure used by the paged GetDataList; this class fixes only the parameter
        /// names sent to it.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";

        #endregion

        #region 构造、析构函数
        #endregion

        #region 私有字段值定义

        /// <summary>
        /// Holds the array built by the most recent Insert or Update call.
        /// </summary>
        private SqlParameter[] parms;

        #endregion

        #region 常量定义

        /// <summary>
        /// Prefix for wrapped error messages, e.g. "DAL.ActivityMEDZRule.Insert(...):" followed by
        /// the original message.
        /// </summary>
        private const string CODE_PATH = "DAL.ActivityMEDZRule.";

        #endregion

        #region 基本增删改查
        #region 插入新记录
        /// <summary>
        /// 插入新记录
        /// </summary>
        public bool Insert(ActivityMEDZRuleInfo entity, SqlTransaction trans)
        {
            try
            {
                // All four entity values are bound, but the INSERT text uses only the three
                // non-key ones.
                parms = this.GetParameters(entity);
                // Runs on the transaction's connection, so the row is kept only if the caller
                // commits trans; true means at least one row was written.
                int r = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_INSERT, parms);
                return r > 0;
            }
            catch (Exception e)
            {
                // Only the message is carried over; no inner exception is passed, so the original
                // exception type and stack trace are dropped.
                throw new Exception(CODE_PATH + "Insert(...):" + e.Message);
            }
        }
        #endregion

        #region 删除指定记录
        /// <summary>
        /// 删除指定记录
        /// </summary>
        public bool Delete(int rule_ID)
        {
            try
            {
                SqlParameter[] aParms = GetKeyParameter(rule_ID);
                // Uses its own connection, not a transaction; returns false when no row has this
                // Rule_ID.
                int r = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, aParms);
                return r > 0;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "Delete(...):" + e.Message);
            }
        }

        /// <summary>
        /// 删除指定记录
        /// </summary>
        public bool DeleteByActivityID(int activityID, SqlTransaction trans)
        {
            try
            {
                SqlParameter[] aParms = new SqlParameter[] 
				{ 
					SQLHelper.MakeInParam("@Activity_ID",SqlDbType.Int,activityID) 
				};						  
                // Removes every rule of the activity inside the caller's transaction; an activity
                // with no rules affects 0 rows and returns false, so false here can simply mean
                // there was nothing to remove.
                int r = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_DELETE_BY_ACTIVITYID, aParms);
                return r > 0;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "DeleteByActivityID(...):" + e.Message);
            }
        }
        #endregion

        #region 更新指定记录
        /// <summary>
        /// 更新指定记录
        /// </summary>
        public bool Update(ActivityMEDZRuleInfo entity)
        {
            try
            {
                // The entity's Rule_ID selects the row; false when none matches, e.g. Rule_ID 0 on
                // an entity that was never loaded.
                parms = this.GetParameters(entity);
                int r = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                return r > 0;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "Update(...):" + e.Message);
            }
        }
        #endregion

        #region 判断指定编号的记录是否存在
        /// <summary>
        /// 判断指定编号的记录是否存在
        /// </summary>
        public bool ExistsByID(int rule_ID)
        {
            bool r = false;
            try
            {
                SqlParameter[] aParms = GetKeyParameter(rule_ID);
                // The reader is closed explicitly below, once the first row has been tried.
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, aParms);
                // One row is enough; its values are not read.
                if (dr.Read())
                {
                    r = true;
                }
                dr.Close();
                return r;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "ExistsByID(...):" + e.Message);
            }
        }
        #endregion

        #region GetEntity
        /// <summary>
        /// 得到指定记录的实体对象
        /// </summary>
        public ActivityMEDZRuleInfo GetEntity(int rule_ID)
        {
            // Created before the query, so a missing Rule_ID returns this blank entity, not null;
            // callers can tell only because its Rule_ID keeps its default value.
            ActivityMEDZRuleInfo entity = new ActivityMEDZRuleInfo();
            try
            {
                SqlParameter[] aParms = GetKeyParameter(rule_ID);
                SqlDataReader dr =
                    SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, aParms);
                if (dr.Read())
                {
                    this.FillEntity(entity, dr);
                }
                dr.Close();
                return entity;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "GetEntity(...):" + e.Message);
            }
        }

        /// <summary>
        /// Copies the reader's current row; Convert.ToInt32 and Convert.ToDecimal throw on DBNull,
        /// so a NULL column makes GetEntity fail, while ConvertDataRowToEntity skips NULLs.
        /// </summary>
        private void FillEntity(ActivityMEDZRuleInfo entity, SqlDataReader dr)
        {
            #region 填充实体类代码
            entity.Rule_ID = Convert.ToInt32(dr["Rule_ID"]);
            entity.Activity_ID = Convert.ToInt32(dr["Activity_ID"]);
            entity.Order_Amount = Convert.ToDecimal(dr["Order_Amount"]);
            entity.Discount_Rate = Convert.ToDecimal(dr["Discount_Rate"]);
		    #endregion
        }
        #endregion
        #endregion

        #region 扩展方法
        #region GetDataList
        /// <summary>
        /// 获取记录集
        /// </summary>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序</param>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // Null becomes empty so the upper-casing below cannot throw.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // Checked upper-cased and trimmed, so " where x=1" and "And x=1" are both rejected;
            // the test looks only at the leading letters, so a filter whose first word merely
            // starts with AND is rejected too.
            string tsqlFilter = sqlFilter.ToUpper().Trim();
            if (tsqlFilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tsqlFilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            string strSql = SQL_GETLIST;
            // The filter is pasted in as SQL text. Example: filter "Activity_ID=3" and orderBy
            // "Order_Amount DESC" give "SELECT * FROM <prefix>PromotionalActivity_MEDZ_Rules WHERE
            // 1=1 AND Activity_ID=3 ORDER BY Order_Amount DESC".
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                strSql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                strSql += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, strSql);
                // Returns the first table of the dataset, holding every matching row with no
                // paging.
                return ds.Tables[0];
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + e.Message);
            }
        }
        #endregion

        #region GetDataList 分页
        /// <summary>
        /// 获取记录集
        /// </summary>
        /// <param name="currPage">当前页码</param>
        /// <param name="pageSize">每页显示记录数</param>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序</param>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            // The filter is validated the same way, but it is passed to the procedure without any
            // WHERE keyword added.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tsqlFilter = sqlFilter.ToUpper().Trim();
            if (tsqlFilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tsqlFilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // This local array hides the parms field. The procedure gets the table name, Rule_ID
            // as key column, the filter, the ordering and the page values; currPage and pageSize
            // are not checked here.
            SqlParameter[] parms = new SqlParameter[]{
	            SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix+"PromotionalActivity_MEDZ_Rules"),
	            SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
	            SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"Rule_ID"),
	            SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),
	            SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage),
	            SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)
	        };
            try
            {
                // Uses ConnectionString inherited from DAOBase, where the other methods use
                // DBConfig.ConnectionString.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + e.Message);
            }
        }

        #region GetDataListCnt
        /// <summary>
        /// 得到记录总数，一般用在分页
        /// </summary>
        /// <param name="sqlFilter">过滤条件</param>
        public int GetDataListCnt(string sqlFilter)
        {
            // The checks below sit inside the try, so a filter starting with WHERE or AND comes
            // out wrapped with the CODE_PATH prefix here, unlike in the other list methods.
            try
            {
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string tsqlFilter = sqlFilter.ToUpper().Trim();
                if (tsqlFilter.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (tsqlFilter.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // No "1=1 AND" is added here: "Activity_ID=3" gives "SELECT COUNT(*) FROM
                    // <prefix>PromotionalActivity_MEDZ_Rules WHERE Activity_ID=3", and an empty
                    // filter only leaves a trailing space.
                    sqlFilter = "WHERE " + sqlFilter;
                }
                string strSql = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) returns an int, so the boxed scalar unboxes straight to int.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, strSql);
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "GetDataListCnt(...):" + e.Message);
            }
        }
        #endregion
        #endregion

        #region GetTopXDataList
        /// <summary>
        /// 获得TOP记录集
        /// </summary>
        /// <param name="topNum">TopN</param>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序</param>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            // Same null handling and WHERE/AND checks as GetDataList.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tsqlFilter = sqlFilter.ToUpper().Trim();
            if (tsqlFilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tsqlFilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // topNum goes straight into TOP: 10 gives "SELECT TOP 10 * FROM ...", and 0 returns an
            // empty table.
            string strSql = string.Format(SQL_GET_TOPX_LIST, topNum.ToString());
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                strSql += " WHERE 1=1 AND " + sqlFilter;
            }
            // ORDER BY decides which rows make the top; without it SQL Server may return any
            // topNum matching rows.
            if (!string.IsNullOrEmpty(orderBy))
            {
                strSql += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, strSql);
                return ds.Tables[0];
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + e.Message);
            }
        }
        #endregion
        #endregion

        #region 私有方法
        /// <summary>
        /// Shared by Insert and Update; parameters are matched by name, so their order here does
        /// not matter.
        /// </summary>
        private SqlParameter[] GetParameters(ActivityMEDZRuleInfo entity)
        {
            SqlParameter[] parms = new SqlParameter[]
				{
					SQLHelper.MakeInParam("@Rule_ID",SqlDbType.Int,entity.Rule_ID), 
					SQLHelper.MakeInParam("@Activity_ID",SqlDbType.Int,entity.Activity_ID), 
					SQLHelper.MakeInParam("@Order_Amount",SqlDbType.Decimal,entity.Order_Amount), 
					SQLHelper.MakeInParam("@Discount_Rate",SqlDbType.Decimal,entity.Discount_Rate) 
					}; 				  
            return parms;
        }


        private SqlParameter[] GetKeyParameter(int rule_ID)
        {
            SqlParameter[] aParms =
					{
						SQLHelper.MakeInParam("@Rule_ID",SqlDbType.Int,rule_ID)
									  }; 				  
            return aParms;
        }

        #endregion

        #region 其它公共方法
        /// <summary>
        /// Builds an entity from a DataRow, such as one from the list methods; NULL columns are
        /// skipped and keep the new entity's defaults, but the row must contain all four columns,
        /// since the indexer throws on a missing name.
        /// </summary>
        public ActivityMEDZRuleInfo ConvertDataRowToEntity(DataRow row)
        {
            ActivityMEDZRuleInfo entity = new ActivityMEDZRuleInfo();
            if (row["Rule_ID"] != System.DBNull.Value)
            {
                entity.Rule_ID = Convert.ToInt32(row["Rule_ID"]);
            }
            if (row["Activity_ID"] != System.DBNull.Value)
            {
                entity.Activity_ID = Convert.ToInt32(row["Activity_ID"]);
            }
            if (row["Order_Amount"] != System.DBNull.Value)
            {
                entity.Order_Amount = Convert.ToDecimal(row["Order_Amount"]);
            }
            if (row["Discount_Rate"] != System.DBNull.Value)
            {
                entity.Discount_Rate = Convert.ToDecimal(row["Discount_Rate"]);
            }
            return entity;
        }

        #endregion
    }
}
