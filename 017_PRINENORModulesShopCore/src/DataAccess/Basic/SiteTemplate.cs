/*
 * Maps the SiteTemplates table, whose name carries the configured table prefix, to
 * SiteTemplateInfo objects through SQLHelper calls. Single-row writes and lookups pass their
 * values as parameters built by GetParameters or GetKeyParameter. The list and count queries
 * instead append the caller's filter and sort text to a fixed SELECT. Results come back either as
 * a SiteTemplateInfo filled by FillEntity or as a DataTable, whose rows ConvertDataRowToEntity
 * turns into entities. Each method that runs SQL catches exceptions inside its try block and
 * rethrows them as a new Exception whose message starts with the class and method name.
 */
using PRINENOR.Modules.Shop.Core.Models.Basic;

using System;
using System.Data;
using System.Data.SqlClient;

using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Basic
{
	/// <summary>
    /// 站点模板表(SiteTemplates)
	/// </summary>
	public class SiteTemplate : DAOBase
	{
		/// <summary>
		/// 基类构造函数
		/// </summary>
        public SiteTemplate()
		{
		}
		/// <summary>
		/// These SQL strings are instance fields built when an object is constructed. Tb_Prefix is
		/// static, so it is already read from DBConfig by then. RID is not in the insert column
		/// list, and Add_Date is taken from the entity.
		/// </summary>
		private string SQL_INSERT = @"INSERT INTO " + Tb_Prefix + "SiteTemplates(Template_Code,Template_Name,Category_ID,Template_Image,Template_Author,Template_Intro,Add_Date)VALUES(@Template_Code,@Template_Name,@Category_ID,@Template_Image,@Template_Author,@Template_Intro,@Add_Date)";
		private string SQL_DELETE = @"DELETE FROM " + Tb_Prefix + "SiteTemplates WHERE RID=@RID";
		private string SQL_UPDATE = @"UPDATE " + Tb_Prefix + "SiteTemplates SET Template_Code=@Template_Code,Template_Name=@Template_Name,Category_ID=@Category_ID,Template_Image=@Template_Image,Template_Author=@Template_Author,Template_Intro=@Template_Intro,Add_Date=@Add_Date WHERE RID=@RID";
		private string SQL_GETENTITY = @"SELECT * FROM " + Tb_Prefix + "SiteTemplates WHERE RID=@RID";
		/// <summary>
		/// Matches on Template_Code, so ExistsByID binds a template code here, not an RID.
		/// </summary>
		private string SQL_EXISTS_BY_ID = @"SELECT * FROM " + Tb_Prefix + "SiteTemplates WHERE Template_Code=@Template_Code";
		private string SQL_EXISTS_BY_NAME = @"SELECT * FROM " + Tb_Prefix + "SiteTemplates WHERE Template_Name=@Template_Name";
		private string SQL_GETLIST = @"SELECT * FROM " + Tb_Prefix + "SiteTemplates";
		private string SQL_GETLIST_CNT	= @"SELECT COUNT(*) FROM " + Tb_Prefix + "SiteTemplates";
		/// <summary>
		/// The {0} placeholder is filled with the row count by string.Format in GetTopXDataList.
		/// </summary>
		private string SQL_GET_TOPX_LIST = @"SELECT TOP {0} * FROM " + Tb_Prefix + "SiteTemplates";

		private string PRO_GETLIST = @"va_Pager201301"; //分页存储过程

		/// <summary>
		/// 表前缀
		/// </summary>
		private static string Tb_Prefix = DBConfig.Tb_Prefix;
		private const string CODE_PATH = "DAL.SiteTemplate.";
		/// <summary>
		/// Insert and Update store their parameter arrays in this field, while Delete and GetEntity
		/// declare a local array of the same name.
		/// </summary>
		private SqlParameter[] parms;

		/// <summary>
		/// 增加一条数据
		/// </summary>
        public bool Insert(SiteTemplateInfo entity)
		{            
			try
			{
				#region 参数赋值
				parms = GetParameters(entity);
				#endregion
				
				// The success flag is rows>0, so an insert that affects no row returns false
				// instead of throwing.
				int rows = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString,CommandType.Text,SQL_INSERT,parms);

				return  rows>0;
			}
			catch(Exception err)
			{
                // Only the message is kept: callers get a plain Exception, the original exception
                // type is replaced, and the original is not attached as the inner exception.
                throw new Exception("DAL.SiteTemplate.Insert(...):" + err.Message);
			}
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int rID)
		{
			try
			{ 
				SqlParameter[] parms = GetKeyParameter(rID);

				// Returns false when no row has this RID, for example one that was already
				// deleted.
				int rows = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString,CommandType.Text,SQL_DELETE,parms);

				return  rows>0;
			}
			catch(Exception err)
			{
                throw new Exception("DAL.SiteTemplate.Delete(...):" + err.Message);
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
        public bool Update(SiteTemplateInfo entity)
		{
			try
			{                 
				#region 参数赋值
				parms = GetParameters(entity);					
				#endregion
				
				// Every column, Add_Date included, is overwritten with the entity's values.
				// Properties the caller left unset are therefore written as their defaults, so a
				// fully loaded entity such as one from GetEntity should be passed.
				int rows = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString,CommandType.Text,SQL_UPDATE,parms);

				return  rows>0;
			}
			catch(Exception err)
			{
                throw new Exception("DAL.SiteTemplate.Update(...):" + err.Message);
			} 
		}
        
		/// <summary>
		/// 是否已存在该记录
		/// </summary>
        public bool ExistsByID(string templateCode)
        {
            bool result = false; 

            try
            {
                SqlParameter[] param_ = { SQLHelper.MakeInParam("@Template_Code", SqlDbType.VarChar, templateCode) };

                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, param_);

                // Any matching row makes Read return true, so several rows with the same code
                // still give true.
                if (dr.Read())
                {
                    result = true;
                }
                dr.Close();

                return result;
            }
            catch (Exception err)
            {
                throw new Exception("DAL.SiteTemplate.ExistsByID(...):" + err.Message);
            }
        }
        public bool ExistsByName(string template_Name)
        {
            bool result = false;

            try
            {
                SqlParameter[] param_ = { SQLHelper.MakeInParam("@Template_Name", SqlDbType.VarChar, template_Name) };

                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, param_);

                // Like ExistsByID, this needs only the first row; the columns themselves are never
                // read.
                if (dr.Read())
                {
                    result = true;
                }
                dr.Close();

                return result;
            }
            catch (Exception err)
            {
                throw new Exception("DAL.SiteTemplate.ExistsByName(...):" + err.Message);
            }
        }

		/// <summary>
		/// 根据ID 获取模板实体
		/// </summary>
		/// <param name="rID">模板的ID</param>
		/// <returns>模板</returns>
        public SiteTemplateInfo GetEntity(int rID)
		{
            // The entity is created before the query, so an RID with no row returns an entity
            // holding default values instead of null. Callers must inspect its fields to tell the
            // two cases apart.
            SiteTemplateInfo entity = new SiteTemplateInfo();

			try
			{
				SqlParameter[] parms = GetKeyParameter(rID);

				SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY,parms);

				if(dr.Read())
				{                    
					FillEntity(entity, dr);                    
				}
				dr.Close();
 
				return entity;
			}
			catch(Exception err) 
			{
                throw new Exception("DAL.SiteTemplate.GetEntity(...):" + err.Message);
			}			
		}

        /// <summary>
        /// Unlike ConvertDataRowToEntity, this does no DBNull check. A NULL in RID, Category_ID or
        /// Add_Date makes the Convert call throw, and GetEntity rewraps that exception.
        /// </summary>
        private void FillEntity(SiteTemplateInfo entity, SqlDataReader dr)
		{
            entity.RID = Convert.ToInt32(dr["RID"]);
            entity.Template_Code = dr["Template_Code"].ToString();
            entity.Template_Name = dr["Template_Name"].ToString();
            entity.Category_ID = Convert.ToInt32(dr["Category_ID"]);
            entity.Template_Image = dr["Template_Image"].ToString();
            entity.Template_Author = dr["Template_Author"].ToString();
            entity.Template_Intro = dr["Template_Intro"].ToString();
            entity.Add_Date = Convert.ToDateTime(dr["Add_Date"]);

		}

		/// <summary>
        /// 根据条件获取数据列表
		/// </summary>
		/// <param name="sqlFilter">筛选条件</param>
		/// <param name="orderBy">排序方式</param>
		/// <returns>DataTable</returns>
		public DataTable GetDataList(string sqlFilter,string orderBy)
		{
			sqlFilter=(sqlFilter==null)?string.Empty:sqlFilter;
			
			// Trimming and upper-casing apply only to this check, so " where x=1" is rejected as
			// "WHERE X=1". These checks sit outside the try block, so their messages reach the
			// caller unwrapped.
			string s=sqlFilter.ToUpper().Trim();

			if(s.StartsWith("WHERE"))
			{
				throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
			}
			if(s.StartsWith("AND"))
			{
				throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
			}
			#region 组合sql语句
			string sql=SQL_GETLIST;
			if(!string.IsNullOrEmpty(sqlFilter))
			{
				// For example, sqlFilter "Category_ID=3" with orderBy "RID DESC" gives "SELECT *
				// FROM <prefix>SiteTemplates WHERE 1=1 AND Category_ID=3 ORDER BY RID DESC". The
				// 1=1 lets the filter always follow an AND.
				sql+=" WHERE 1=1 AND "+sqlFilter;
			}
			if(!string.IsNullOrEmpty(orderBy))
			{
				sql+=" ORDER BY "+orderBy;
			}
			#endregion

			try
			{
				// This query carries no parameters: the filter and order text run exactly as the
				// caller wrote them.
				DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);
				return ds.Tables[0];
			}
			catch(Exception err)
			{
                throw new Exception("DAL.SiteTemplate.GetDataList(...):" + err.Message);
			}
		}
		/// <summary>
        /// 根据条件获取数据列表
		/// </summary>
		/// <param name="currPage">页索引</param>
		/// <param name="pageSize">页面大小</param>        
        /// <param name="sqlFilter">筛选条件</param>
        /// <param name="orderBy">排序方式</param>
		/// <returns>DataTable</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
		{
			sqlFilter=(sqlFilter==null)?string.Empty:sqlFilter;
			
			string s=sqlFilter.ToUpper().Trim();

			if(s.StartsWith("WHERE"))
			{
				throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
			}
			if(s.StartsWith("AND"))
			{
				throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
			}
			#region 组合sql语句
			// The stored procedure receives the prefixed table name, RID as key field and the raw
			// filter and sort text. The filter is an empty string when the caller passed null. How
			// pages are counted and sorted is decided inside the procedure.
			SqlParameter[] parms = {
                                    SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar,Tb_Prefix+"SiteTemplates"),
									SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter), 
									SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar,"RID"),									
									SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar,orderBy),																	 
									SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int,currPage),
									SQLHelper.MakeInParam("@PageSize", SqlDbType.Int,pageSize)									
								   };
			#endregion

			try
			{
				DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure,PRO_GETLIST,parms);
				return ds.Tables[0];
			}
			catch(Exception err)
			{
                throw new Exception("DAL.SiteTemplate.GetDataList(...):" + err.Message);
			}
		}
		/// <summary>
        /// 取得数据的总条数
		/// </summary>
		/// <param name="sqlFilter">条件</param>
		/// <returns>总条数</returns>
		public int GetDataListCnt(string sqlFilter)
		{            
			try
			{
                // Here the validation sits inside the try block, so a filter beginning with WHERE
                // or AND surfaces with the GetDataListCnt prefix added to its message.
                sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;

                string s = sqlFilter.ToUpper().Trim();

                if (s.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (s.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }

                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // No 1=1 is used here, so the filter follows WHERE directly.
                    sqlFilter = "WHERE " + sqlFilter;
                }
                // For example, "Category_ID=3" gives "SELECT COUNT(*) FROM <prefix>SiteTemplates
                // WHERE Category_ID=3". An empty filter adds only a trailing space.
                string sql = SQL_GETLIST_CNT + " " + sqlFilter;

                // COUNT(*) returns an int in SQL Server, so the unboxing cast works, and an empty
                // table yields 0.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
			}
			catch(Exception err)
			{
                throw new Exception("DAL.SiteTemplate.GetDataListCnt(...):" + err.Message);
			}
		}

        /// <summary>
        /// 取得指定数目的数据
        /// </summary>
        /// <param name="topNum">数据的数目</param>
        /// <param name="sqlFilter">筛选条件</param>
        /// <param name="orderBy">排序方式</param>
        /// <returns>DataTable</returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter,string orderBy)   
        {
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;

            string s = sqlFilter.ToUpper().Trim();

            if (s.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (s.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // Formatting happens before the filter and order text are appended, so braces in them
            // are not treated as placeholders. For example, topNum 5 gives "SELECT TOP 5 * FROM
            // <prefix>SiteTemplates".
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
            catch (Exception err)
            {
                throw new Exception("DAL.SiteTemplate.GetTopXDataList(...):" + err.Message);
            }
        }

        private SqlParameter[] GetParameters(SiteTemplateInfo entity)
        {
            // Shared by Insert and Update; only Update's SQL uses @RID. Template_Intro is sent as
            // Text, and the other strings as VarChar.
            SqlParameter[] parms = {
								SQLHelper.MakeInParam("@RID",SqlDbType.Int,entity.RID),
                    SQLHelper.MakeInParam("@Template_Code",SqlDbType.VarChar,entity.Template_Code),
                    SQLHelper.MakeInParam("@Template_Name",SqlDbType.VarChar,entity.Template_Name),
                    SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int,entity.Category_ID),
                    SQLHelper.MakeInParam("@Template_Image",SqlDbType.VarChar,entity.Template_Image),
                    SQLHelper.MakeInParam("@Template_Author",SqlDbType.VarChar,entity.Template_Author),
                    SQLHelper.MakeInParam("@Template_Intro",SqlDbType.Text,entity.Template_Intro),
                    SQLHelper.MakeInParam("@Add_Date",SqlDbType.DateTime,entity.Add_Date)
								};
            return parms;
        }
		 
        private SqlParameter[] GetKeyParameter(int rID)
        {
            // Delete and GetEntity both bind RID through this single-element array.
            SqlParameter[] parms ={								              
								SQLHelper.MakeInParam("@RID",SqlDbType.Int,rID)
                                   };
            return parms;

        }

        /// <summary>
        /// A column is copied only when it is not DBNull, so NULL columns leave the entity's
        /// default values. The row must still contain every column name, or the DataRow indexer
        /// throws.
        /// </summary>
        public SiteTemplateInfo ConvertDataRowToEntity(DataRow row)
        {
            SiteTemplateInfo entity = new SiteTemplateInfo();
			
			if(row["RID"] != DBNull.Value) entity.RID=Convert.ToInt32(row["RID"]);
			if(row["Template_Code"] != DBNull.Value) entity.Template_Code=row["Template_Code"].ToString();
			if(row["Template_Name"] != DBNull.Value) entity.Template_Name=row["Template_Name"].ToString();
			if(row["Category_ID"] != DBNull.Value) entity.Category_ID=Convert.ToInt32(row["Category_ID"]);
			if(row["Template_Image"] != DBNull.Value) entity.Template_Image=row["Template_Image"].ToString();
			if(row["Template_Author"] != DBNull.Value) entity.Template_Author=row["Template_Author"].ToString();
			if(row["Template_Intro"] != DBNull.Value) entity.Template_Intro=row["Template_Intro"].ToString();
			if(row["Add_Date"] != DBNull.Value) entity.Add_Date=Convert.ToDateTime(row["Add_Date"]);
			return entity;
        }
	}
}
