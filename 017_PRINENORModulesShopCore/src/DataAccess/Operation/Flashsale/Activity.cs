/*
 * Reads and writes flash-sale activity rows in the prefixed FlashsaleActivities table through the
 * SQLHelper utility. Single-row operations bind values from an ActivityInfo or an ID as typed
 * parameters and report success as "more than zero rows affected". Lookups read through a
 * SqlDataReader and map columns with FillEntity. The list queries join activities to Products and
 * append a caller-supplied SQL condition and ORDER BY, run directly, counted, paged through a
 * stored procedure, or as a TOP-n query on the activity table alone, and ConvertDataRowToEntity
 * turns rows of the resulting DataTables back into entities. Database failures are rethrown as a
 * plain Exception whose message is prefixed with the class path and method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.Operation.Flashsale;
using PRINENOR.Utils;
namespace PRINENOR.Modules.Shop.Core.DataAccess.Operation.Flashsale
{
   	/// <summary>
   	/// Derives from DAOBase, whose ConnectionString member is used by the paged GetDataList and by
   	/// GetDataListCnt, while the other methods pass DBConfig.ConnectionString to SQLHelper.
   	/// </summary>
   	public class Activity : DAOBase
    {
    	#region  Service Message
    	/// <summary>
    	/// Prefix for every wrapped error message, followed by the method name, e.g.
    	/// "DAL.Activity.Insert(...):" plus the message of the caught exception; only that message
    	/// is carried into the new exception.
    	/// </summary>
    	private const string CODE_PATH = "DAL.Activity.";
    	#endregion

    	#region  Constructors
    	public Activity() { }
        #endregion

        #region  SQL
        private string SQL_INSERT = "INSERT INTO " + DBConfig.Tb_Prefix + "FlashsaleActivities(Activity_Name,Activity_Begin_Date,Activity_End_Date,Product_ID,Total_Quantity,Price,Limit_Quantity,Activity_Desc,Remark,Ordered_Quantity,Last_Ordered_Date,Create_Date,Create_Operator_Code,Create_Operator_Name,Activity_Status)VALUES(@Activity_Name,@Activity_Begin_Date,@Activity_End_Date,@Product_ID,@Total_Quantity,@Price,@Limit_Quantity,@Activity_Desc,@Remark,@Ordered_Quantity,@Last_Ordered_Date,@Create_Date,@Create_Operator_Code,@Create_Operator_Name,@Activity_Status)";

        private string SQL_DELETE = "DELETE FROM " + DBConfig.Tb_Prefix + "FlashsaleActivities WHERE Activity_ID=@Activity_ID";

        /// <summary>
        /// The SET list holds only the editable fields, so Ordered_Quantity, Last_Ordered_Date and
        /// the Create_* columns are never changed by Update.
        /// </summary>
        private string SQL_UPDATE = "UPDATE " + DBConfig.Tb_Prefix + "FlashsaleActivities SET Activity_Name=@Activity_Name,Activity_Begin_Date=@Activity_Begin_Date,Activity_End_Date=@Activity_End_Date,Product_ID=@Product_ID,Total_Quantity=@Total_Quantity,Price=@Price,Limit_Quantity=@Limit_Quantity,Activity_Desc=@Activity_Desc,Remark=@Remark,Activity_Status=@Activity_Status WHERE Activity_ID=@Activity_ID";

        private string SQL_UPDATE_STATUS = "UPDATE " + DBConfig.Tb_Prefix + "FlashsaleActivities SET Activity_Status=@Activity_Status WHERE Activity_ID=@Activity_ID";

        private string SQL_GETENTITY = "SELECT * FROM " + DBConfig.Tb_Prefix + "FlashsaleActivities WHERE Activity_ID=@Activity_ID";

        /// <summary>
        /// Same query text as SQL_GETENTITY; ExistsByID only checks whether it yields a row.
        /// </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + DBConfig.Tb_Prefix + "FlashsaleActivities WHERE Activity_ID=@Activity_ID";

        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + DBConfig.Tb_Prefix + "FlashsaleActivities WHERE Activity_Name=@Activity_Name";

        /// <summary>
        /// LEFT JOIN keeps activities whose Product_ID has no product row, with NULL product
        /// columns; the product price is aliased Product_Price so it does not clash with the
        /// activity's own Price. Wrapping the join in "SELECT * FROM (...) AS T" lets appended
        /// filters and sort clauses name joined columns such as Product_Name or Product_Price
        /// directly.
        /// </summary>
        private string SQL_GETLIST = "SELECT * FROM (SELECT a.*,p.Product_Name,p.Product_Code,p.Input_Code,p.Price as Product_Price,p.Product_Image1 FROM " + DBConfig.Tb_Prefix + "FlashsaleActivities a LEFT JOIN " + DBConfig.Tb_Prefix + "Products p ON a.Product_ID=p.Product_ID) AS T";

        /// <summary>
        /// {0} receives a derived table in GetDataListCnt, giving "SELECT COUNT(*) FROM
        /// (SQL_GETLIST) as t" followed by the optional WHERE clause.
        /// </summary>
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM {0}";

        /// <summary>
        /// {0} is the row count, e.g. topNum 5 gives "SELECT TOP 5 * FROM
        /// &lt;prefix&gt;FlashsaleActivities"; unlike SQL_GETLIST there is no join with Products.
        /// </summary>
        private string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + DBConfig.Tb_Prefix + "FlashsaleActivities";

        /// <summary>
        /// Paging stored procedure called by the four-argument GetDataList.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";
        #endregion

        #region  Public Members
        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        /// <summary>
        /// Insert, Update and UpdateStatus store their parameter array in this instance field; the
        /// other methods build local arrays.
        /// </summary>
        private SqlParameter[] parms;
        /// <summary>
        /// Returns true when at least one row was inserted; the values come from GetParameters.
        /// </summary>
        public bool Insert(ActivityInfo entity)
        {
       		try
       		{
       			parms = this.GetParameters(entity);
       			int result = PRINENOR.Utils.SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
       			return result > 0 ? true : false;
       		}
       		catch (Exception ex)
       		{
       			throw new Exception(CODE_PATH + "Insert(...):" + ex.Message);
       		}
        }
        /// <summary>
        /// Returns true only when a row with that ID existed and was removed; a missing ID gives
        /// false without an exception.
        /// </summary>
        public bool Delete(int activity_ID)
        {
       		try
       		{
       			SqlParameter[] parms = this.GetKeyParameter(activity_ID);
       			int result = PRINENOR.Utils.SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
       			return result > 0 ? true : false;
       		}
       		catch (Exception ex)
       		{
       			throw new Exception(CODE_PATH + "Delete(...):" + ex.Message);
       		}
        }
        public bool Update(ActivityInfo entity)
        {
			try
       		{
                // Eleven parameters matching SQL_UPDATE, built here instead of through
                // GetParameters so the untouched columns are not bound; Activity_ID picks the row,
                // so an ID with no row makes the method return false.
                parms = new SqlParameter[11]{
                        SQLHelper.MakeInParam("@Activity_ID", SqlDbType.Int,(int)entity.Activity_ID),
                        SQLHelper.MakeInParam("@Activity_Name", SqlDbType.VarChar,(string)entity.Activity_Name),
                        SQLHelper.MakeInParam("@Activity_Begin_Date", SqlDbType.DateTime,(DateTime)entity.Activity_Begin_Date),
                        SQLHelper.MakeInParam("@Activity_End_Date", SqlDbType.DateTime,(DateTime)entity.Activity_End_Date),
                        SQLHelper.MakeInParam("@Product_ID", SqlDbType.Int,(int)entity.Product_ID),
                        SQLHelper.MakeInParam("@Total_Quantity", SqlDbType.Int,(int)entity.Total_Quantity),
                        SQLHelper.MakeInParam("@Price", SqlDbType.Decimal,(decimal)entity.Price),
                        SQLHelper.MakeInParam("@Limit_Quantity", SqlDbType.Int,(int)entity.Limit_Quantity),
                        SQLHelper.MakeInParam("@Activity_Desc", SqlDbType.VarChar,(string)entity.Activity_Desc),
                        SQLHelper.MakeInParam("@Remark", SqlDbType.VarChar,(string)entity.Remark),
                        SQLHelper.MakeInParam("@Activity_Status", SqlDbType.VarChar,(string)entity.Activity_Status)
                    };

                int result = PRINENOR.Utils.SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
       			return result > 0 ? true : false;
       		}
       		catch (Exception ex)
       		{
       			throw new Exception(CODE_PATH + "Update(...):" + ex.Message);
       		}
        }

        /// <summary>
        /// key is the activity ID as text, e.g. "42"; int.Parse throws on a null or non-numeric
        /// key, and that exception is rethrown with the UpdateStatus prefix. value is written
        /// unchanged into Activity_Status.
        /// </summary>
        public bool UpdateStatus(string key, string value)
        {
            try
            {
                parms = new SqlParameter[2]{
                        SQLHelper.MakeInParam("@Activity_Status", SqlDbType.VarChar,(string)value),
                        SQLHelper.MakeInParam("@Activity_ID", SqlDbType.Int,int.Parse(key))
                    };

                int result = PRINENOR.Utils.SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_STATUS, parms);
                return result > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "UpdateStatus(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Returns true as soon as the reader yields a first row; the row's contents are not
        /// examined, and the reader is closed before returning.
        /// </summary>
        public bool ExistsByID(int activity_ID)
        {
            bool returnValue = false;
            try
            {
                SqlParameter[] parms = this.GetKeyParameter(activity_ID);
                SqlDataReader dr = PRINENOR.Utils.SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
                if (dr.Read())
                {
                    returnValue = true;
                }
                dr.Close();
                return returnValue;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByID(...):" + ex.Message);
            }
        }
        /// <summary>
        /// Returns true when any row has exactly this Activity_Name as the database compares it;
        /// the reader is closed before returning.
        /// </summary>
        public bool ExistsByName(string activity_Name)
        {
            bool returnValue = false;
            try
            {
                SqlParameter[] parms = new SqlParameter[1]{
                        SQLHelper.MakeInParam("@Activity_Name", SqlDbType.VarChar,(string)activity_Name)
                    };

                SqlDataReader dr = PRINENOR.Utils.SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);
                if (dr.Read())
                {
                    returnValue = true;
                }
                dr.Close();
                return returnValue;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByName(...):" + ex.Message);
            }
        }

        #endregion

        #region  Supported Methods

        /// <summary>
        /// When no row matches, the newly constructed ActivityInfo is returned without being
        /// filled, so "not found" can only be told apart by its unset fields rather than by null or
        /// an exception.
        /// </summary>
        public ActivityInfo GetEntity(int activity_ID)
        {
        	ActivityInfo entity = new ActivityInfo();
        	try
        	{
        		SqlParameter[] parms = this.GetKeyParameter(activity_ID);
        		SqlDataReader dr = PRINENOR.Utils.SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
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
		/// Reads columns by name. Convert on a DBNull numeric or date column throws, which
		/// GetEntity wraps, while NULL text columns become empty strings through DBNull.ToString();
		/// ConvertDataRowToEntity instead skips NULL columns.
		/// </summary>
		private void FillEntity(ActivityInfo entity,SqlDataReader dr)
		{
 			entity.Activity_ID = Convert.ToInt32(dr["Activity_ID"]);
			entity.Activity_Name = dr["Activity_Name"].ToString();
			entity.Activity_Begin_Date = Convert.ToDateTime(dr["Activity_Begin_Date"]);
			entity.Activity_End_Date = Convert.ToDateTime(dr["Activity_End_Date"]);
			entity.Product_ID = Convert.ToInt32(dr["Product_ID"]);
			entity.Total_Quantity = Convert.ToInt32(dr["Total_Quantity"]);
			entity.Price = Convert.ToDecimal(dr["Price"]);
			entity.Limit_Quantity = Convert.ToInt32(dr["Limit_Quantity"]);
			entity.Activity_Desc = dr["Activity_Desc"].ToString();
			entity.Ordered_Quantity = Convert.ToInt32(dr["Ordered_Quantity"]);
			entity.Remark = dr["Remark"].ToString();
			entity.Last_Ordered_Date = Convert.ToDateTime(dr["Last_Ordered_Date"]);
			entity.Create_Date = Convert.ToDateTime(dr["Create_Date"]);
			entity.Create_Operator_Code = dr["Create_Operator_Code"].ToString();
			entity.Create_Operator_Name = dr["Create_Operator_Name"].ToString();
			entity.Activity_Status = dr["Activity_Status"].ToString();
		}

		/// <summary>
		/// sqlFilter is a raw SQL condition without a leading WHERE or AND, because the method adds
		/// " WHERE 1=1 AND " itself; e.g. "Product_ID=3" becomes "... AS T WHERE 1=1 AND
		/// Product_ID=3". orderBy is a raw sort list such as "Activity_Begin_Date DESC".
		/// </summary>
		public DataTable GetDataList(string sqlFilter, string orderBy)
		{
			
			sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
			// Trim and ToUpper make the prefix check ignore leading spaces and letter case, so "
			// where Product_ID=3" is rejected as well.
			string tempFilter = sqlFilter.ToUpper().Trim();
			
			if (tempFilter.StartsWith("WHERE")) {
				throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
			}
			
			if(tempFilter.StartsWith("AND")) {
				throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
			}
			
			string sql = SQL_GETLIST;
			
			// A null or empty filter adds no WHERE clause, so every joined row is returned; a null
			// or empty orderBy leaves the order to the database.
			if (!string.IsNullOrEmpty(sqlFilter)) {
				sql = sql + " WHERE 1=1 AND " + sqlFilter;
			}
			
			if (!string.IsNullOrEmpty(orderBy)) {
				sql = sql + " ORDER BY " + orderBy;
			}

			try
			{
				DataSet ds = PRINENOR.Utils.SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);	
				// Only the first table of the returned DataSet is used.
				return ds.Tables[0];
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
			}
		}

		/// <summary>
		/// Unlike the other list overload, the filter is passed to the stored procedure as is,
		/// without the "WHERE 1=1 AND" prefix, while the same WHERE/AND check still applies.
		/// </summary>
		public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
		{
			
			sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
			string tempFilter = sqlFilter.ToUpper().Trim();
			
			if (tempFilter.StartsWith("WHERE")) {
				throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
			}
			
			if(tempFilter.StartsWith("AND")) {
				throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
			}
			
			// The list query is wrapped in parentheses and sent as text in @TableName, with
			// Activity_ID named as the key field; currPage and pageSize go unchanged into
			// @PageIndex and @PageSize.
			string sql = "(" + SQL_GETLIST + ")";

			SqlParameter[] parms = new SqlParameter[]
				{
					SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,sql),
					SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
					SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"Activity_ID"),
					SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),
					SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage),
					SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)
				};
			try
			{
    			DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
    			return ds.Tables[0];
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
			}
		}

		/// <summary>
		/// Counts rows of the same joined query GetDataList returns, so the same filter can be used
		/// for a list and its total; e.g. "Product_ID=3" gives "SELECT COUNT(*) FROM (...) as t
		/// WHERE Product_ID=3".
		/// </summary>
		public int GetDataListCnt(string sqlFilter)
		{
			try
			{
				sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
				string tempFilter = sqlFilter.ToUpper().Trim();
				// These checks run inside the try, so their messages reach the caller with the
				// GetDataListCnt prefix added, unlike in the other list methods.
				if (tempFilter.StartsWith("WHERE")) {
					throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
				}
				
				if(tempFilter.StartsWith("AND")) {
					throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
				}
				
				if (!string.IsNullOrEmpty(sqlFilter)) {
					// Here only "WHERE " is prefixed, because nothing else is appended after the
					// derived table.
					sqlFilter = "WHERE " + sqlFilter;
				}
				
				string sql = string.Format(SQL_GETLIST_CNT,"("+SQL_GETLIST+") as t")+" "+sqlFilter;

				// ExecuteScalar returns the COUNT(*) value, which SQL Server types as int, so the
				// unboxing cast matches.
				return (int) PRINENOR.Utils.SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "GetDataListCnt(...):" + ex.Message);
			}
		}

        /// <summary>
        /// Queries the activity table alone, so sqlFilter and orderBy can only name its own
        /// columns, not the product columns the other list methods expose; the filter rules are the
        /// same as in GetDataList.
        /// </summary>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tempFilter = sqlFilter.ToUpper().Trim();

            if (tempFilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }


            if (tempFilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // topNum is inserted as text; 0 gives an empty table, and a negative value makes the
            // statement fail, which is rethrown with the GetTopXDataList prefix.
            string sql = String.Format(SQL_GET_TOPX_LIST, topNum.ToString());

            if (!string.IsNullOrEmpty(sqlFilter))
            {
                sql = sql + " WHERE 1=1 AND " + sqlFilter;
            }

            if (!string.IsNullOrEmpty(orderBy))
            {
                sql = sql + " ORDER BY " + orderBy;
            }

            try
            {
                DataSet ds = PRINENOR.Utils.SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }
		/// <summary>
		/// Binds sixteen values from the entity, one per column of the activity row including
		/// Activity_ID, with SQL types matching the column kinds; Insert is the caller.
		/// </summary>
		private SqlParameter[] GetParameters(ActivityInfo entity)
		{
			SqlParameter[] parms = new SqlParameter[]
				{
					SQLHelper.MakeInParam("@Activity_ID", SqlDbType.Int,(int)entity.Activity_ID),
					SQLHelper.MakeInParam("@Activity_Name", SqlDbType.VarChar,(string)entity.Activity_Name),
					SQLHelper.MakeInParam("@Activity_Begin_Date", SqlDbType.DateTime,(DateTime)entity.Activity_Begin_Date),
					SQLHelper.MakeInParam("@Activity_End_Date", SqlDbType.DateTime,(DateTime)entity.Activity_End_Date),
					SQLHelper.MakeInParam("@Product_ID", SqlDbType.Int,(int)entity.Product_ID),
					SQLHelper.MakeInParam("@Total_Quantity", SqlDbType.Int,(int)entity.Total_Quantity),
					SQLHelper.MakeInParam("@Price", SqlDbType.Decimal,(decimal)entity.Price),
					SQLHelper.MakeInParam("@Limit_Quantity", SqlDbType.Int,(int)entity.Limit_Quantity),
					SQLHelper.MakeInParam("@Activity_Desc", SqlDbType.VarChar,(string)entity.Activity_Desc),
					SQLHelper.MakeInParam("@Remark", SqlDbType.VarChar,(string)entity.Remark),
					SQLHelper.MakeInParam("@Ordered_Quantity", SqlDbType.Int,(int)entity.Ordered_Quantity),
					SQLHelper.MakeInParam("@Last_Ordered_Date", SqlDbType.DateTime,(DateTime)entity.Last_Ordered_Date),
					SQLHelper.MakeInParam("@Create_Date", SqlDbType.DateTime,(DateTime)entity.Create_Date),
					SQLHelper.MakeInParam("@Create_Operator_Code", SqlDbType.VarChar,(string)entity.Create_Operator_Code),
					SQLHelper.MakeInParam("@Create_Operator_Name", SqlDbType.VarChar,(string)entity.Create_Operator_Name),
					SQLHelper.MakeInParam("@Activity_Status", SqlDbType.VarChar,(string)entity.Activity_Status)
				};
			return parms;
		}

		private SqlParameter[] GetKeyParameter(int activity_ID)
		{
			SqlParameter[] parms = new SqlParameter[]
				{
					SQLHelper.MakeInParam("@Activity_ID", SqlDbType.Int,(int)activity_ID)
				};
			return parms;
		}
		/// <summary>
		/// Maps a row from the DataTables returned by the list methods; each column is copied only
		/// when not DBNull, so NULL columns keep the defaults of a new ActivityInfo instead of
		/// throwing as in FillEntity. The row must contain every column named here, since the
		/// DataRow indexer throws for an unknown column name; the joined product columns are not
		/// mapped.
		/// </summary>
		public ActivityInfo ConvertDataRowToEntity(DataRow row)
		{
			ActivityInfo entity = new ActivityInfo();
			if (row["Activity_ID"] != DBNull.Value) {
				entity.Activity_ID = Convert.ToInt32(row["Activity_ID"]);
			}
            if (row["Activity_Name"] != DBNull.Value)
            {
				entity.Activity_Name = row["Activity_Name"].ToString();
			}
			if (row["Activity_Begin_Date"] != DBNull.Value) {
				entity.Activity_Begin_Date = Convert.ToDateTime(row["Activity_Begin_Date"]);
			}
			if (row["Activity_End_Date"] != DBNull.Value) {
				entity.Activity_End_Date = Convert.ToDateTime(row["Activity_End_Date"]);
			}
			if (row["Product_ID"] != DBNull.Value) {
				entity.Product_ID = Convert.ToInt32(row["Product_ID"]);
			}
			if (row["Total_Quantity"] != DBNull.Value) {
				entity.Total_Quantity = Convert.ToInt32(row["Total_Quantity"]);
			}
			if (row["Price"] != DBNull.Value) {
				entity.Price = Convert.ToDecimal(row["Price"]);
			}
			if (row["Limit_Quantity"] != DBNull.Value) {
				entity.Limit_Quantity = Convert.ToInt32(row["Limit_Quantity"]);
			}
            if (row["Activity_Desc"] != DBNull.Value)
            {
				entity.Activity_Desc = row["Activity_Desc"].ToString();
			}
			if (row["Ordered_Quantity"] != DBNull.Value) {
				entity.Ordered_Quantity = Convert.ToInt32(row["Ordered_Quantity"]);
			}
			if (row["Last_Ordered_Date"] != DBNull.Value) {
				entity.Last_Ordered_Date = Convert.ToDateTime(row["Last_Ordered_Date"]);
			}
            if (row["Remark"] != DBNull.Value)
            {
				entity.Remark = row["Remark"].ToString();
			}
			if (row["Create_Date"] != DBNull.Value) {
				entity.Create_Date = Convert.ToDateTime(row["Create_Date"]);
			}
            if (row["Create_Operator_Code"] != DBNull.Value)
            {
				entity.Create_Operator_Code = row["Create_Operator_Code"].ToString();
			}
            if (row["Create_Operator_Name"] != DBNull.Value)
            {
				entity.Create_Operator_Name = row["Create_Operator_Name"].ToString();
			}
            if (row["Activity_Status"] != DBNull.Value)
            {
				entity.Activity_Status = row["Activity_Status"].ToString();
			}
			return entity;
		}
       #endregion

   }
}
