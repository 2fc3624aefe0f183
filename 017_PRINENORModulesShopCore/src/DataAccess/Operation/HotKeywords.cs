/*
 * Stores and reads hot search keywords, each with a type, text, search count, link, link open type
 * and order index, in the table named by the configured prefix plus HotKeywords. Every method
 * builds a command from one of the SQL text fields or from caller-supplied filter and order
 * strings, runs it through SQLHelper on its own connection, and rethrows any failure as an
 * Exception prefixed with CODE_PATH and the method name. Insert and Update share GetParameters,
 * the key-based calls share GetKeyParameter, and UpdateSearchCnt bumps a count by keyword text
 * instead of by RID. Single-row reads fill an entity from a SqlDataReader, and list rows can be
 * converted with ConvertDataRowToEntity.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Models;
using PRINENOR.Modules.Shop.Core.Models.Operation;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Operation
{
    /// <summary>
    ///HotKeywords
    /// </summary>
	public class HotKeywords : DAOBase
    {
        //Configuration
        private static readonly string Tb_Prefix = PRINENOR.Modules.Shop.Core.Config.DBConfig.Tb_Prefix;


        /// <summary>
        /// Prefix for rethrown messages, for example "DAL.HotKeywords.Update(...):" followed by the
        /// original message. The caught exception is not attached as an inner exception.
        /// </summary>
        private const string CODE_PATH = "DAL.HotKeywords.";

        /// <summary>
        /// Holds the parameter array from the most recent Insert, Update or UpdateSearchCnt call;
        /// the key-based and list methods use local arrays.
        /// </summary>
        private SqlParameter[] parms;

        private string SQL_INSERT = @"INSERT INTO " + Tb_Prefix + @"HotKeywords(Keywords_Type,Keywords_Content,Keywords_SearchCnt,Keywords_Link,Link_OpenType,Order_Index)VALUES(@Keywords_Type,@Keywords_Content,@Keywords_SearchCnt,@Keywords_Link,@Link_OpenType,@Order_Index)";

        private string SQL_DELETE = @"DELETE FROM " + Tb_Prefix + @"HotKeywords WHERE RID=@RID";

        /// <summary>
        /// Overwrites all six data columns of the row whose RID matches, Keywords_SearchCnt
        /// included. Updating from an entity read earlier therefore sets the count back to that
        /// entity's value, replacing any increments made by UpdateSearchCnt since the read.
        /// </summary>
        private string SQL_UPDATE = @"UPDATE " + Tb_Prefix + @"HotKeywords SET Keywords_Type=@Keywords_Type,Keywords_Content=@Keywords_Content,Keywords_SearchCnt=@Keywords_SearchCnt,Keywords_Link=@Keywords_Link,Link_OpenType=@Link_OpenType,Order_Index=@Order_Index WHERE RID=@RID";
        /// <summary>
        /// The increment is computed inside the UPDATE statement, so no prior read of the count is
        /// needed. Every row whose type and content both match is incremented, not just one.
        /// </summary>
        private string SQL_UPDATE_SEARCHCNT = @"UPDATE " + Tb_Prefix + @"HotKeywords SET Keywords_SearchCnt=Keywords_SearchCnt+1 WHERE Keywords_Type=@Keywords_Type AND Keywords_Content=@Keywords_Content";

        private string SQL_GETENTITY = @"SELECT * FROM " + Tb_Prefix + @"HotKeywords WHERE RID=@RID";

        /// <summary>
        /// Same text as SQL_GETENTITY; only the presence of a row matters for an existence check.
        /// </summary>
        private string SQL_EXISTS_BY_ID = @"SELECT * FROM " + Tb_Prefix + @"HotKeywords WHERE RID=@RID";

        private string SQL_EXISTS_BY_NAME = @"SELECT * FROM " + Tb_Prefix + @"HotKeywords WHERE ";

        private string SQL_GETLIST = @"SELECT * FROM " + Tb_Prefix + @"HotKeywords";

        private string SQL_GETLIST_CNT = @"SELECT COUNT(*) FROM " + Tb_Prefix + @"HotKeywords";

        /// <summary>
        /// {0} is replaced with topNum by string.Format, for example 10 gives "SELECT TOP 10 * FROM
        /// &lt;prefix&gt;HotKeywords".
        /// </summary>
        private string SQL_GET_TOPX_LIST = @"SELECT TOP {0} * FROM " + Tb_Prefix + @"HotKeywords";

        /// <summary>
        /// Stored procedure called by the paged GetDataList; it receives the table name, the bare
        /// filter, the key field RID, the order clause, the page index and the page size.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";

        #region Constructor
	 	// The default constructor.
        public HotKeywords()
        {
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 插入记录
        /// </summary>
        /// <param name="entity">HotKeywords实体对象</param>
        public bool Insert(HotKeywordsInfo entity)
        {
            try
            {
                this.parms = this.GetParameters(entity);
                int ret = SQLHelper.ExecuteNonQuery(
                    PRINENOR.Modules.Shop.Core.Config.DBConfig.ConnectionString,
                    CommandType.Text,
                    this.SQL_INSERT,
                    this.parms);
                // True when at least one row was inserted.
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
                SqlParameter[] parms = this.GetKeyParameter(rID);
                int ret = SQLHelper.ExecuteNonQuery(
                    PRINENOR.Modules.Shop.Core.Config.DBConfig.ConnectionString,
                    CommandType.Text,
                    this.SQL_DELETE,
                    parms);
                // An RID with no matching row affects nothing and yields false, not an exception.
                return ret > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新记录
        /// </summary>
		///<param name="entity"> 实体类 </param>
        public bool Update(HotKeywordsInfo entity)
        {
            try
            {
                // Uses the same parameter set as Insert, and here @RID selects which row is
                // changed. An entity whose RID matches no row returns false.
                this.parms = this.GetParameters(entity);
                int ret = SQLHelper.ExecuteNonQuery(
                    PRINENOR.Modules.Shop.Core.Config.DBConfig.ConnectionString,
                    CommandType.Text,
                    this.SQL_UPDATE,
                    this.parms);
                return ret > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Takes the keyword text first and its type second, while the SQL matches on both. When no
        /// row has that exact pair, nothing is inserted and the method returns false, so new
        /// keywords must be added with Insert first.
        /// </summary>
        public bool UpdateSearchCnt(string keywords, string keywordsType)
        {
            try
            {
                // The parameters are named, so the array listing the type before the content does
                // not affect the binding.
                this.parms = new SqlParameter[] { SQLHelper.MakeInParam("@Keywords_Type", SqlDbType.VarChar, keywordsType),
                                                  SQLHelper.MakeInParam("@Keywords_Content",SqlDbType.VarChar,keywords)};
                int ret = SQLHelper.ExecuteNonQuery(
                    PRINENOR.Modules.Shop.Core.Config.DBConfig.ConnectionString,
                    CommandType.Text,
                    this.SQL_UPDATE_SEARCHCNT,
                    this.parms);
                return ret > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "UpdateSearchCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据ID获取一个HotKeywords实体对象信息
        /// </summary>
        /// <param name="rID"></param>
        /// <returns></returns>
        public HotKeywordsInfo GetEntity(int rID)
        {
            // Created before the query, so an unknown RID returns an entity with default field
            // values instead of null.
            HotKeywordsInfo entity = new HotKeywordsInfo();
            try
            {
                SqlParameter[] parms = this.GetKeyParameter(rID);
                SqlDataReader dr = SQLHelper.ExecuteReader(
                    PRINENOR.Modules.Shop.Core.Config.DBConfig.ConnectionString,
                    CommandType.Text, 
                    this.SQL_GETENTITY, 
                    parms);
                // Only the first row is read; RID is used as the lookup key, so at most one row is
                // expected.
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
        private void FillEntity(HotKeywordsInfo entity, SqlDataReader dr)
        {
			// Reads every column without a DBNull check. A NULL in RID, Keywords_SearchCnt or
			// Order_Index makes Convert.ToInt32 throw InvalidCastException, while NULL text
			// columns become empty strings.
			entity.RID = Convert.ToInt32(dr["RID"]);
			entity.Keywords_Type = dr["Keywords_Type"].ToString();
			entity.Keywords_Content = dr["Keywords_Content"].ToString();
			entity.Keywords_SearchCnt = Convert.ToInt32(dr["Keywords_SearchCnt"]);
			entity.Keywords_Link = dr["Keywords_Link"].ToString();
			entity.Link_OpenType = dr["Link_OpenType"].ToString();
			entity.Order_Index = Convert.ToInt32(dr["Order_Index"]);
        }

        /// <summary>
        /// 根据输入参数获取数据集
        /// </summary>
        /// <param name="sqlFilter">输入可附加的SQL条件，如 filed1=xx and field2=yy等</param>
        /// <param name="orderBy">输入排序字段，如SortOrder</param>
        /// <returns>返回数据集，一般是直接绑定到DataGrid了</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // Null is treated as no filter, which returns the whole table.
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            string temp = sqlFilter.ToUpper().Trim();
            // The upper-cased, trimmed copy is used only for the check; the original filter text
            // is what gets appended.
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
                // For example, filter "Keywords_Type='A'" with orderBy "Order_Index" gives "SELECT
                // * FROM <prefix>HotKeywords WHERE 1=1 AND Keywords_Type='A' ORDER BY
                // Order_Index". Both strings become part of the SQL text, so they must be valid
                // SQL fragments.
                strSqlHeader += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                strSqlHeader += " ORDER BY " + orderBy;
            }

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(
                    PRINENOR.Modules.Shop.Core.Config.DBConfig.ConnectionString,
                    CommandType.Text, 
                    strSqlHeader);
                // The caller gets only the first table of the returned DataSet.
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

			// The filter is passed bare, because the procedure adds its own clause joining, and
			// RID is the key column used for paging.
			SqlParameter[] parms = new SqlParameter[] { 
			                        SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix + "HotKeywords"),
			                        SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
			                        SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "RID"),
			                        SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
			                        SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
			                        SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)   
			                        };

            try
            {
                // Connects through the inherited ConnectionString, unlike the other methods, which
                // use DBConfig.ConnectionString.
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
			// The prefix checks run inside the try, so their messages come back wrapped with
			// "DAL.HotKeywords.GetDataListCnt(...):".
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
                // Filter "Keywords_Type='A'" gives "SELECT COUNT(*) FROM <prefix>HotKeywords WHERE
                // Keywords_Type='A'"; an empty filter counts every row.
                string strSqlHeader = this.SQL_GETLIST_CNT + " " + sqlFilter;
				// SQL Server returns COUNT(*) as a boxed int, which this cast unboxes.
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

            // topNum 0 yields an empty table, and a negative value is rejected by the server and
            // rethrown with the CODE_PATH prefix.
            string sqlExec = string.Format(this.SQL_GET_TOPX_LIST, topNum.ToString());
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // The filter is appended after "1=1 AND", and the optional ORDER BY is added after
                // it, so the chosen order decides which rows fall inside the TOP limit.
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
        private SqlParameter[] GetParameters(HotKeywordsInfo entity)
        {
			// Includes @RID so that the same array serves SQL_UPDATE, which needs it in its WHERE
			// clause, and SQL_INSERT, which does not use it.
			SqlParameter[] parms = new SqlParameter[] { 
			                        SQLHelper.MakeInParam("@RID", SqlDbType.Int, entity.RID),
			                        SQLHelper.MakeInParam("@Keywords_Type", SqlDbType.VarChar, entity.Keywords_Type),
			                        SQLHelper.MakeInParam("@Keywords_Content", SqlDbType.VarChar, entity.Keywords_Content),
			                        SQLHelper.MakeInParam("@Keywords_SearchCnt", SqlDbType.Int, entity.Keywords_SearchCnt),
			                        SQLHelper.MakeInParam("@Keywords_Link", SqlDbType.VarChar, entity.Keywords_Link),
			                        SQLHelper.MakeInParam("@Link_OpenType", SqlDbType.VarChar, entity.Link_OpenType),
			                        SQLHelper.MakeInParam("@Order_Index", SqlDbType.Int, entity.Order_Index)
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
			// One @RID parameter, used by Delete and GetEntity.
			SqlParameter[] parms = new SqlParameter[] { 
									SQLHelper.MakeInParam("@RID", SqlDbType.Int, rID)
									   };
			return parms;
		}
		

        /// <summary>
        /// Unlike FillEntity, each column is checked for DBNull, and a NULL leaves the entity's
        /// default value. The row must still have every listed column, or the DataRow indexer
        /// throws ArgumentException; rows from GetDataList or GetTopXDataList, which select *,
        /// qualify.
        /// </summary>
        public HotKeywordsInfo ConvertDataRowToEntity(DataRow row)
        {
            HotKeywordsInfo entity = new HotKeywordsInfo();

            if (row["RID"] != DBNull.Value) entity.RID = Convert.ToInt32(row["RID"]);
            if (row["Keywords_Type"] != DBNull.Value) entity.Keywords_Type = row["Keywords_Type"].ToString();
            if (row["Keywords_Content"] != DBNull.Value) entity.Keywords_Content = row["Keywords_Content"].ToString();
            if (row["Keywords_SearchCnt"] != DBNull.Value) entity.Keywords_SearchCnt = Convert.ToInt32(row["Keywords_SearchCnt"]);
            if (row["Keywords_Link"] != DBNull.Value) entity.Keywords_Link = row["Keywords_Link"].ToString();
            if (row["Link_OpenType"] != DBNull.Value) entity.Link_OpenType = row["Link_OpenType"].ToString();
            if (row["Order_Index"] != DBNull.Value) entity.Order_Index = Convert.ToInt32(row["Order_Index"]);

            return entity;
        }
        #endregion
    }
}
