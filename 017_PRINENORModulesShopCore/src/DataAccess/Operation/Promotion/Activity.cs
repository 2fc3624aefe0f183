/*
 * Maps promotional activity rows in the prefixed PromotionalActivities table to ActivityInfo
 * objects and back, running every statement through SQLHelper. Insert and Update run inside a
 * SqlTransaction the caller supplies; the other queries run without one, on
 * DBConfig.ConnectionString, except the paged list and the count, which use the inherited
 * ConnectionString. GetParameters and GetKeyParameter build the parameter arrays for writes and
 * key lookups, while FillEntity and ConvertDataRowToEntity turn a reader row or a DataRow into an
 * entity. Failures inside each method's try block are rethrown as a new Exception whose message
 * starts with CODE_PATH and the method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.Operation.Promotion;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Operation.Promotion
{

    public class Activity : DAOBase
    {

		/// <summary>
		/// Prefix for rethrown error messages, so a failed insert reads "DAL.Activity.Insert(...):"
		/// followed by the inner message.
		/// </summary>
		private const string CODE_PATH = "DAL.Activity.";
        /// <summary>
        /// Static, so it is read from DBConfig once when the type initializes; each instance then
        /// builds its SQL strings from this copy.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        /// <summary>
        /// Shared by Insert, Update and UpdateStatus, which overwrite it on every call; the other
        /// methods declare a local of the same name that hides it.
        /// </summary>
        private SqlParameter[] parms;
        #region  sql语句

        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "PromotionalActivities(Activity_Name,Activity_Type,Activity_Begin_Date,Activity_End_Date,Limit_Min_Order_Amount,BeDonate_Coupon_No,BeDonate_Coupon_Name,BeDonate_Gift_ID,BeDonate_Gift_Name,Activity_Desc,Remark,Create_Date,Create_Operator_Code,Create_Operator_Name,Activity_Status)VALUES(@Activity_Name,@Activity_Type,@Activity_Begin_Date,@Activity_End_Date,@Limit_Min_Order_Amount,@BeDonate_Coupon_No,@BeDonate_Coupon_Name,@BeDonate_Gift_ID,@BeDonate_Gift_Name,@Activity_Desc,@Remark,@Create_Date,@Create_Operator_Code,@Create_Operator_Name,@Activity_Status);SELECT SCOPE_IDENTITY() AS ID";
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "PromotionalActivities WHERE Activity_ID=@Activity_ID";
        /// <summary>
        /// Every column is rewritten, including Create_Date and the creator fields, so the entity
        /// passed in must carry the original creation values or they are replaced.
        /// </summary>
        private string SQL_UPDATE = "UPDATE "+ Tb_Prefix+ @"PromotionalActivities SET Activity_Name=@Activity_Name,Activity_Type=@Activity_Type,Activity_Begin_Date=@Activity_Begin_Date,Activity_End_Date=@Activity_End_Date,Limit_Min_Order_Amount=@Limit_Min_Order_Amount,BeDonate_Coupon_No=@BeDonate_Coupon_No,BeDonate_Coupon_Name=@BeDonate_Coupon_Name,BeDonate_Gift_ID=@BeDonate_Gift_ID,BeDonate_Gift_Name=@BeDonate_Gift_Name,Activity_Desc=@Activity_Desc,Remark=@Remark,Create_Date=@Create_Date,Create_Operator_Code=@Create_Operator_Code,Create_Operator_Name=@Create_Operator_Name,Activity_Status=@Activity_Status WHERE Activity_ID=@Activity_ID";
		private string SQL_UPDATE_STATUS = "UPDATE "+ Tb_Prefix+ @"PromotionalActivities SET Activity_Status=@Activity_Status WHERE Activity_ID=@Activity_ID";
		private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "PromotionalActivities WHERE Activity_ID=@Activity_ID";
        /// <summary>
        /// Same query as SQL_GETENTITY; the existence checks only look at whether the reader
        /// returns a row.
        /// </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "PromotionalActivities WHERE Activity_ID=@Activity_ID";
		private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "PromotionalActivities WHERE Activity_Name=@Activity_Name";
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "PromotionalActivities";
		private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix +"PromotionalActivities";
		/// <summary>
		/// The {0} placeholder receives the row count through string.Format in GetTopXDataList.
		/// </summary>
		private string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + Tb_Prefix +"PromotionalActivities";
        /// <summary>
        /// Name of the stored procedure that the paged GetDataList overload calls.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";

        #endregion

        #region Add数据方法

        /// <summary>
        /// 插入一条数据
        /// </summary>
        public bool Insert(ActivityInfo entity, SqlTransaction trans, out int keyID)
        {
            // Assigned before the try block so the out parameter has a value even when no identity
            // comes back.
            keyID = 0;
            try
            {
                parms = this.GetParameters(entity);
                // The insert joins the caller's transaction; committing or rolling it back is left
                // to the caller.
                object recID = SQLHelper.ExecuteScalar(trans, CommandType.Text, SQL_INSERT, parms);

                // The method returns true whenever nothing throws, so a caller confirms a new row
                // by checking that keyID is greater than 0.
                if (recID != null && Convert.ToInt32(recID) > 0)
                {
                    keyID = int.Parse(recID.ToString());
                }
                return true;
            }
            catch (Exception ex)
            {
                // Only the inner message is carried over; the original exception is not attached
                // as InnerException, so its type and stack trace are lost.
                throw new Exception(CODE_PATH + "Insert(...):" + ex.Message);
            }
        }
        #endregion

        #region Delete数据方法

        /// <summary>
        /// 删除数据
        /// </summary>
        public bool Delete(int activity_ID)
        {
            try
            {
                SqlParameter[] parms = this.GetKeyParameter(activity_ID);
				// Runs on its own connection, outside any transaction.
				int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                // A missing id deletes nothing and yields false rather than an exception.
                return result > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Delete(...):" + ex.Message);
            }
        }

        #endregion

        #region Update数据方法

        /// <summary>
        /// 更新数据
        /// </summary>
        public bool Update(ActivityInfo entity, SqlTransaction trans)
        {
            try
            {
                // The WHERE clause matches @Activity_ID from the entity, so entity.Activity_ID
                // must hold an existing row's key; otherwise 0 rows change and false is returned.
                parms = this.GetParameters(entity);
                int result = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_UPDATE, parms);
                return result > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Update(...):" + ex.Message);
            }
        }
		
        /// <summary>
        /// 更新活动状态
        /// </summary>
        public bool UpdateStatus(string key, string value)
        {
            try
            {
                // The key is parsed with int.Parse, so a non-numeric key such as "abc" throws a
                // FormatException, which the catch below rewraps.
                parms = new SqlParameter[]{
                    SQLHelper.MakeInParam("@Activity_Status", SqlDbType.VarChar, value),
                    SQLHelper.MakeInParam("@Activity_ID", SqlDbType.Int, int.Parse(key))
                };
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_STATUS, parms);
                return result > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "UpdateStatus(...):" + ex.Message);
            }
        }
        #endregion
		
        #region 查询数据方法
        /// <summary>
        /// 判断数据是否存在
        /// </summary>
        public bool ExistsByID(int activity_ID)
        {
            bool result = false;
            try
            {
                SqlParameter[] parms = this.GetKeyParameter(activity_ID);
                // Only the first row is read; any row at all makes the id count as existing.
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
                if (dr.Read())
                {
                    result = true;
                }
                // Reached only when Read succeeds, which is why the reader is closed before the
                // result is returned.
                dr.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByID(...):" + ex.Message);
            }
        }

		/// <summary>
        /// 判断数据是否存在
        /// </summary>
        public bool ExistsByName(string activity_Name)
        {
            bool result = false;
            try
            {
                SqlParameter[] parms = new SqlParameter[]{
                    SQLHelper.MakeInParam("@Activity_Name", SqlDbType.VarChar, activity_Name)
                };
                // The name is matched exactly as the column comparison treats it; a single
                // matching row is enough to return true.
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);
                if (dr.Read())
                {
                    result = true;
                }
                dr.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByName(...):" + ex.Message);
            }
        }

		/// <summary>
        /// 获取一条数据
		/// </summary>
        public ActivityInfo GetEntity(int activity_ID)
        {
            // Created before the query, so an unknown id returns an ActivityInfo with default
            // values rather than null.
            ActivityInfo entity = new ActivityInfo();
            try
            {
                SqlParameter[] parms = this.GetKeyParameter(activity_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
                if (dr.Read())
                {
                    FillEntity(entity, dr);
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
		/// Reads columns by name with no DBNull check: a NULL in a number or date column makes
		/// Convert throw, and GetEntity wraps that error, while NULL text columns become empty
		/// strings through ToString.
		/// </summary>
		private void FillEntity(ActivityInfo entity, SqlDataReader dr)
        {
			entity.Activity_ID	=	Convert.ToInt32(dr["Activity_ID"]);
			entity.Activity_Name	=	dr["Activity_Name"].ToString();
			entity.Activity_Type	=	dr["Activity_Type"].ToString();
			entity.Activity_Begin_Date	=	Convert.ToDateTime(dr["Activity_Begin_Date"]);
			entity.Activity_End_Date	=	Convert.ToDateTime(dr["Activity_End_Date"]);
			entity.Limit_Min_Order_Amount	=	Convert.ToDecimal(dr["Limit_Min_Order_Amount"]);
			entity.BeDonate_Coupon_No	=	dr["BeDonate_Coupon_No"].ToString();
			entity.BeDonate_Coupon_Name	=	dr["BeDonate_Coupon_Name"].ToString();
			entity.BeDonate_Gift_ID	=	Convert.ToInt32(dr["BeDonate_Gift_ID"]);
			entity.BeDonate_Gift_Name	=	dr["BeDonate_Gift_Name"].ToString();
			entity.Activity_Desc	=	dr["Activity_Desc"].ToString();
			entity.Remark	=	dr["Remark"].ToString();
			entity.Create_Date	=	Convert.ToDateTime(dr["Create_Date"]);
			entity.Create_Operator_Code	=	dr["Create_Operator_Code"].ToString();
			entity.Create_Operator_Name	=	dr["Create_Operator_Name"].ToString();
			entity.Activity_Status	=	dr["Activity_Status"].ToString();
        }
		
        /// <summary>
        /// 获得数据列表
		/// </summary>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // A null filter is treated the same as an empty one.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // The check runs on a trimmed, upper-cased copy while the original text is appended,
            // so "  where x=1" is rejected and "Activity_Status='1'" passes unchanged.
            string tempSql = sqlFilter.ToUpper().Trim();
            if (tempSql.StartsWith("WHERE"))
            {
                // Thrown outside the try block, so this message does not get the CODE_PATH prefix.
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tempSql.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            string prefixSql = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // The code supplies "WHERE 1=1 AND " itself, which is why the filter may not begin
                // with WHERE or AND; filter "Activity_Type='A'" gives "SELECT * FROM
                // ...PromotionalActivities WHERE 1=1 AND Activity_Type='A'".
                prefixSql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                // orderBy is appended as written, so a value like "Create_Date DESC" must be a
                // valid ORDER BY body.
                prefixSql += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, prefixSql);
                // Only the first result table is returned.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }

		/// <summary>
        /// 分页获取活动数据列表
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            // Same filter rules as the unpaged overload, but the filter is passed to the stored
            // procedure as a parameter rather than appended to SQL here.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tempSql = sqlFilter.ToUpper().Trim();
            if (tempSql.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tempSql.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // Table name and key field are fixed to this table, and currPage and pageSize are
            // passed without any range check; how they select rows is decided inside the
            // procedure.
            SqlParameter[] parms = new SqlParameter[]
            { 
				SQLHelper.MakeInParam("@TableName",          SqlDbType.VarChar,Tb_Prefix+"PromotionalActivities"),
                SQLHelper.MakeInParam("@SqlFilter",          SqlDbType.VarChar,sqlFilter),
                SQLHelper.MakeInParam("@KeyFieldName",       SqlDbType.VarChar,"Activity_ID"),
                SQLHelper.MakeInParam("@OrderBy",            SqlDbType.VarChar,orderBy),
                SQLHelper.MakeInParam("@PageIndex",          SqlDbType.Int,    currPage),
                SQLHelper.MakeInParam("@PageSize",           SqlDbType.Int,    pageSize) 
            };
            try
            {
                // Uses the inherited ConnectionString member rather than DBConfig.ConnectionString
                // as the unpaged overload does.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }

		/// <summary>
        /// 获得数据列表数量
        /// </summary>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Unlike the list methods, the filter checks sit inside the try block, so their
                // messages are rewrapped with the CODE_PATH prefix.
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string tempSql = sqlFilter.ToUpper().Trim();
                if (tempSql.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (tempSql.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }

                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // The count uses a plain "WHERE " with no 1=1, so filter "Activity_Status='1'"
                    // gives "SELECT COUNT(*) FROM ...PromotionalActivities WHERE
                    // Activity_Status='1'"; an empty filter leaves only a trailing space.
                    sqlFilter = "WHERE " + sqlFilter;
                }

                string prefixSql = SQL_GETLIST_CNT + " " + sqlFilter;
                // The direct (int) unboxing works because COUNT(*) returns an int value.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, prefixSql);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataListCnt(...):" + ex.Message);
            }
        }
		
		/// <summary>
        /// 获得前几行数据
        /// </summary>
		public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tempSql = sqlFilter.ToUpper().Trim();
            if (tempSql.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tempSql.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // topNum is written into the SQL text, so 5 gives "SELECT TOP 5 * FROM
            // ...PromotionalActivities" before any filter or ordering is added.
            string prefixSql = string.Format(SQL_GET_TOPX_LIST, topNum.ToString());
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // Same filter and ordering composition as the unpaged GetDataList.
                prefixSql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                prefixSql += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, prefixSql);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }
        #endregion

        #region 私有方法

        /// <summary>
        /// 获得参数数组
        /// </summary>
        private SqlParameter[] GetParameters(ActivityInfo entity)
        {
            // Builds all 16 parameters for Insert and Update; each name must match a placeholder
            // in SQL_INSERT or SQL_UPDATE, and since parameters bind by name, their order here
            // does not matter.
            SqlParameter[] parms = new SqlParameter[]{
				SQLHelper.MakeInParam("@Activity_ID", SqlDbType.Int, entity.Activity_ID),
				SQLHelper.MakeInParam("@Activity_Name", SqlDbType.VarChar, entity.Activity_Name),
				SQLHelper.MakeInParam("@Activity_Type", SqlDbType.VarChar, entity.Activity_Type),
				SQLHelper.MakeInParam("@Activity_Begin_Date", SqlDbType.DateTime, entity.Activity_Begin_Date),
				SQLHelper.MakeInParam("@Activity_End_Date", SqlDbType.DateTime, entity.Activity_End_Date),
				SQLHelper.MakeInParam("@Limit_Min_Order_Amount", SqlDbType.Decimal, entity.Limit_Min_Order_Amount),
				SQLHelper.MakeInParam("@BeDonate_Coupon_No", SqlDbType.VarChar, entity.BeDonate_Coupon_No),
				SQLHelper.MakeInParam("@BeDonate_Coupon_Name", SqlDbType.VarChar, entity.BeDonate_Coupon_Name),
				SQLHelper.MakeInParam("@BeDonate_Gift_ID", SqlDbType.Int, entity.BeDonate_Gift_ID),
				SQLHelper.MakeInParam("@BeDonate_Gift_Name", SqlDbType.VarChar, entity.BeDonate_Gift_Name),
				SQLHelper.MakeInParam("@Activity_Desc", SqlDbType.VarChar, entity.Activity_Desc),
				SQLHelper.MakeInParam("@Remark", SqlDbType.VarChar, entity.Remark),
				SQLHelper.MakeInParam("@Create_Date", SqlDbType.DateTime, entity.Create_Date),
				SQLHelper.MakeInParam("@Create_Operator_Code", SqlDbType.VarChar, entity.Create_Operator_Code),
				SQLHelper.MakeInParam("@Create_Operator_Name", SqlDbType.VarChar, entity.Create_Operator_Name),
				SQLHelper.MakeInParam("@Activity_Status", SqlDbType.VarChar, entity.Activity_Status)
            };
            return parms;
        }

        /// <summary>
        /// 获得参数数组
        /// </summary>
        private SqlParameter[] GetKeyParameter(int activity_ID)
        {
            // Single key parameter shared by Delete, ExistsByID and GetEntity so all three bind
            // the id the same way.
            SqlParameter[] parms = new SqlParameter[]{
                SQLHelper.MakeInParam("@Activity_ID", SqlDbType.Int, activity_ID)
            };
            return parms;
        }

        #endregion

		/// <summary>
		/// 将DataRow转换为实体
		/// </summary>
        public ActivityInfo ConvertDataRowToEntity(DataRow row)
        {
			// Columns holding DBNull are skipped, so those properties keep the defaults of a new
			// ActivityInfo; the row must still contain every named column, or the DataRow indexer
			// throws, and that error is not wrapped.
			ActivityInfo entity = new ActivityInfo();
			if (row["Activity_ID"] != DBNull.Value)
			{
				entity.Activity_ID	=	Convert.ToInt32(row["Activity_ID"]);
			}
			if (row["Activity_Name"] != DBNull.Value)
			{
				entity.Activity_Name	=	row["Activity_Name"].ToString();
			}
			if (row["Activity_Type"] != DBNull.Value)
			{
				entity.Activity_Type	=	row["Activity_Type"].ToString();
			}
			if (row["Activity_Begin_Date"] != DBNull.Value)
			{
				entity.Activity_Begin_Date	=	Convert.ToDateTime(row["Activity_Begin_Date"]);
			}
			if (row["Activity_End_Date"] != DBNull.Value)
			{
				entity.Activity_End_Date	=	Convert.ToDateTime(row["Activity_End_Date"]);
			}
			if (row["Limit_Min_Order_Amount"] != DBNull.Value)
			{
				entity.Limit_Min_Order_Amount	=	Convert.ToDecimal(row["Limit_Min_Order_Amount"]);
			}
			if (row["BeDonate_Coupon_No"] != DBNull.Value)
			{
				entity.BeDonate_Coupon_No	=	row["BeDonate_Coupon_No"].ToString();
			}
			if (row["BeDonate_Coupon_Name"] != DBNull.Value)
			{
				entity.BeDonate_Coupon_Name	=	row["BeDonate_Coupon_Name"].ToString();
			}
			if (row["BeDonate_Gift_ID"] != DBNull.Value)
			{
				entity.BeDonate_Gift_ID	=	Convert.ToInt32(row["BeDonate_Gift_ID"]);
			}
			if (row["BeDonate_Gift_Name"] != DBNull.Value)
			{
				entity.BeDonate_Gift_Name	=	row["BeDonate_Gift_Name"].ToString();
			}
			if (row["Activity_Desc"] != DBNull.Value)
			{
				entity.Activity_Desc	=	row["Activity_Desc"].ToString();
			}
			if (row["Remark"] != DBNull.Value)
			{
				entity.Remark	=	row["Remark"].ToString();
			}
			if (row["Create_Date"] != DBNull.Value)
			{
				entity.Create_Date	=	Convert.ToDateTime(row["Create_Date"]);
			}
			if (row["Create_Operator_Code"] != DBNull.Value)
			{
				entity.Create_Operator_Code	=	row["Create_Operator_Code"].ToString();
			}
			if (row["Create_Operator_Name"] != DBNull.Value)
			{
				entity.Create_Operator_Name	=	row["Create_Operator_Name"].ToString();
			}
			// Status is copied as text, matching the VarChar type that UpdateStatus and
			// GetParameters use when writing it.
			if (row["Activity_Status"] != DBNull.Value)
			{
				entity.Activity_Status	=	row["Activity_Status"].ToString();
			}
            return entity;
        }

	}
}
