/*
 * Reads and writes rows of the prefixed AttributeValues table through SQLHelper, building each SQL
 * string once from DBConfig.Tb_Prefix when the object is created. Insert joins a caller-supplied
 * SqlTransaction. Delete, Update, ExistsByID and GetEntity each open their own connection from
 * DBConfig.ConnectionString, while the paged list and the count use the inherited
 * ConnectionString. The three list methods take a raw filter fragment without WHERE and reject one
 * that starts with WHERE or AND. Every public method rethrows failures as a plain Exception whose
 * message starts with CODE_PATH and the method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.Commodity;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Commodity
{
	/// <summary>
	/// 属性值
	/// </summary>
	public class AttributeValue : DAOBase
	{
		/// <summary>
		/// Prefix for rethrown error messages; Insert failing with "timeout" reports
		/// "DAL.AttributeValue.AttributeValue.Insert(...):timeout".
		/// </summary>
		private const string CODE_PATH = "DAL.AttributeValue.";		//用于Log的code的路径

		#region SQL语句
		/// <summary>
		/// Static so the instance field initializers below may read it, since C# does not let those
		/// initializers use other instance fields.
		/// </summary>
		private static string Tb_Prefix=DBConfig.Tb_Prefix;	    //数据库表名的前缀
		
		private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "AttributeValues"
		+ "(Attribute_ID,Value_Text,Value_Image,Order_Index)VALUES"
		+ "(@Attribute_ID,@Value_Text,@Value_Image,@Order_Index)";

		private string SQL_DELETE  = "DELETE FROM " + Tb_Prefix + "AttributeValues WHERE Value_ID=@Value_ID";

		private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "AttributeValues "
		+ "SET Attribute_ID=@Attribute_ID,Value_Text=@Value_Text,Value_Image=@Value_Image,Order_Index=@Order_Index "
		+ "WHERE Value_ID=@Value_ID";

		private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "AttributeValues"
		+ " WHERE Value_ID=@Value_ID";

		private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "AttributeValues"
		+ " WHERE Value_ID=@Value_ID";

		private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "AttributeValues"
		+ " WHERE ";

		private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "AttributeValues";

		private string SQL_GETLIST_CNT="SELECT COUNT(*) FROM " + Tb_Prefix + "AttributeValues";

		/// <summary>
		/// Name of the stored procedure run by the paged GetDataList, which passes it the table,
		/// filter, key column, order, page number and page size.
		/// </summary>
		private string PRO_GETLIST = "va_Pager201301";
		#endregion
		
		/// <summary>
		/// Shared by Insert and Update, which overwrite it on each call; the other methods declare
		/// local arrays of the same name instead.
		/// </summary>
		private SqlParameter[] parms;

		#region 创建 ----------------------------------------------------
		/// <summary>
		/// 新增一个属性值
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="trans"></param>
		/// <returns></returns>
		public bool Insert(AttributeValueInfo entity,SqlTransaction trans)
		{
			try
			{
				parms=GetParameters(entity);
				// Runs on the caller's transaction, so the row is kept only if the caller commits
				// it.
				int rowCount = SQLHelper.ExecuteNonQuery(trans,CommandType.Text,SQL_INSERT ,parms);
				return rowCount > 0;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "AttributeValue.Insert(...):" + ex.Message);
			}
		}
		#endregion

		#region 删除 ----------------------------------------------------
		/// <summary>
		/// 删除一个属性值
		/// </summary>
		public bool Delete(int value_ID)
		{
			try
			{
				SqlParameter[] keyParms=GetKeyParameter(value_ID);
				// Uses its own connection instead of a transaction; returns false when no row had
				// this Value_ID.
				int rowCount = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, keyParms);
				return rowCount > 0;
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "AttributeValue.Delete(...):" + ex.Message);
			}
		}
		#endregion

		#region 修改 ----------------------------------------------------
		/// <summary>
		/// 更新属性值信息
		/// </summary>
		/// <param name="entity"></param>
		/// <returns></returns>
		public bool Update(AttributeValueInfo entity)
		{
			try
			{
				parms = GetParameters(entity);
				// Every column, Attribute_ID included, is overwritten from entity on the row with
				// entity.Value_ID; a missing row gives false rather than an error.
				int rowCount = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
				return rowCount > 0;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "AttributeValue.Update(...):" + ex.Message);
			}
		}
		#endregion

		#region 共用方法 ----------------------------------------------------
		/// <summary>
		/// 是否存在该属性值ID
		/// </summary>
		/// <param name="value_ID"></param>
		/// <returns></returns>
		public bool ExistsByID(int value_ID)
		{
			bool bResult = false;
			try
			{
				SqlParameter[] parms = GetKeyParameter(value_ID);
				SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
				// Any returned row counts as existing; all columns are selected, though only the
				// presence of a row is checked.
				if(reader.Read())
				{
					bResult=true;
				}
				reader.Close();
				return bResult;
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "AttributeValue.ExistsByID(...):" + ex.Message);
			}
		}

		/// <summary>
		/// 获取一个属性值实体
		/// </summary>
		/// <param name="value_ID"></param>
		/// <returns></returns>
		public AttributeValueInfo GetEntity(int value_ID)
		{
			// Created before the query so that when no row matches, this freshly constructed
			// entity is returned instead of null.
			AttributeValueInfo entity = new AttributeValueInfo();
			try
			{
				SqlParameter[] parms = GetKeyParameter(value_ID);
				SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
				if(reader.Read())
				{
					// Convert.ToInt32 throws on a database NULL, while the ToString calls below
					// turn a NULL into an empty string.
					entity.Value_ID=Convert.ToInt32(reader["Value_ID"]);
					entity.Attribute_ID=Convert.ToInt32(reader["Attribute_ID"]);
					entity.Value_Text=reader["Value_Text"].ToString();
					entity.Value_Image=reader["Value_Image"].ToString();
					entity.Order_Index=Convert.ToInt32(reader["Order_Index"]);
				}
				reader.Close();
				return entity;
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "AttributeValue.GetEntity(...):" + ex.Message);
			}
		}

		/// <summary>
		/// 获取属性值列表
		/// </summary>
		/// <param name="sqlFilter">条件，不带where</param>
		/// <param name="orderBy">order by</param>
		/// <returns></returns>
		public DataTable GetDataList(string sqlFilter, string orderBy)
		{
            #region 参数过滤
            // A null filter is treated as empty, which adds no WHERE clause.
            sqlFilter = (sqlFilter == null ? String.Empty : sqlFilter);
            // Trimming and upper-casing make the prefix check ignore case and leading spaces, so "
            // and x=1" is rejected, as is any filter whose first word merely begins with WHERE or
            // AND, such as "ANDROID=1".
            string sFilter = sqlFilter.ToUpper().Trim();
            if (sFilter.StartsWith("WHERE"))
            { throw (new Exception("参数[sqlFilter]的值不能以\"where\"开头！")); }
            if (sFilter.StartsWith("AND"))
            { throw (new Exception("参数[sqlFilter]的值不能以\"and\"开头！")); }
            #endregion

			string sql=SQL_GETLIST;
			if(!String.IsNullOrEmpty(sqlFilter))
			{
				// Example: filter "Attribute_ID=3" and orderBy "Order_Index" give "SELECT * FROM
				// <prefix>AttributeValues WHERE 1=1 AND Attribute_ID=3 ORDER BY Order_Index", with
				// the filter text inserted exactly as written.
				sql+=" WHERE 1=1 AND "+sqlFilter;
			}
			if(!String.IsNullOrEmpty(orderBy))
			{
				sql+=" ORDER BY "+orderBy;
			}
			try
			{
				DataSet ds=SQLHelper.ExecuteDataset(DBConfig.ConnectionString,CommandType.Text,sql);
				// Only the first table of the result set is returned.
				return ds.Tables[0];
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "AttributeValue.GetDataList(...):" + ex.Message);
			}
		}

		/// <summary>
		/// 获取属性值列表(抛开SQL语句)
		/// </summary>
		/// <param name="currPage">页号</param>
		/// <param name="pageSize">每页记录数</param>
		/// <param name="sqlFilter">条件，不带where </param>
		/// <param name="orderBy">order </param>
		/// <returns></returns>
		public DataTable GetDataList(int currPage, int pageSize, string sqlFilter,string orderBy)
		{
            #region 参数过滤
            sqlFilter = (sqlFilter == null ? String.Empty : sqlFilter);
            string sFilter = sqlFilter.ToUpper().Trim();
            if (sFilter.StartsWith("WHERE"))
            { throw (new Exception("参数[sqlFilter]的值不能以\"where\"开头！")); }
            if (sFilter.StartsWith("AND"))
            { throw (new Exception("参数[sqlFilter]的值不能以\"and\"开头！")); }
            #endregion
			
			// The filter and order are handed to the procedure as values for it to apply, with
			// Value_ID named as the key column.
			SqlParameter[] parms=
			{
                SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix + "AttributeValues"),
				SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
				SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"Value_ID"),
				SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),				
				SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage),
				SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)
			};
			try
			{
				// Uses the inherited ConnectionString rather than the DBConfig.ConnectionString
				// used by the other queries.
				DataSet ds=SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure,PRO_GETLIST,parms);
				return ds.Tables[0];
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "AttributeValue.GetDataList(...):" + ex.Message);
			}
		}

		/// <summary>
		/// 仅分页时获取总记录数
		/// </summary>
		/// <param name="sqlFilter">查询条件，不带where</param>
		/// <returns></returns>
		public int GetDataListCnt(string sqlFilter)
		{
			// Unlike the list methods, the filter checks sit inside the try, so their errors are
			// rethrown with the CODE_PATH prefix.
			try
			{
	            #region 参数过滤
	            sqlFilter = (sqlFilter == null ? String.Empty : sqlFilter);
	            string sFilter = sqlFilter.ToUpper().Trim();
	            if (sFilter.StartsWith("WHERE"))
	            { throw (new Exception("参数[sqlFilter]的值不能以\"where\"开头！")); }
	            if (sFilter.StartsWith("AND"))
	            { throw (new Exception("参数[sqlFilter]的值不能以\"and\"开头！")); }
	            #endregion

				if(!String.IsNullOrEmpty(sqlFilter))
				{
					sqlFilter  = "WHERE " + sqlFilter;
				}

				// Filter "Attribute_ID=3" gives "SELECT COUNT(*) FROM <prefix>AttributeValues
				// WHERE Attribute_ID=3"; an empty filter only adds a trailing space and counts all
				// rows.
				string sqlCnt=this.SQL_GETLIST_CNT + " " + sqlFilter;
				// The scalar is turned into text and parsed back, so a non-numeric result throws
				// and is wrapped by the catch.
				return Int32.Parse(SQLHelper.ExecuteScalar(ConnectionString,CommandType.Text,sqlCnt).ToString());
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "AttributeValue.GetDataListCnt(...):" + ex.Message);
			}
		}
		#endregion

		#region 参数 ----------------------------------------------------
		/// <summary>
		/// 所有参数
		/// </summary>
		/// <param name="entity"></param>
		/// <returns></returns>
		private SqlParameter[] GetParameters(AttributeValueInfo entity)
		{
			// Builds one parameter per column for both SQL_INSERT and SQL_UPDATE; @Value_ID is
			// read only by the WHERE clause of SQL_UPDATE.
			SqlParameter[] parms=
			{
				SQLHelper.MakeInParam("@Value_ID",SqlDbType.Int,entity.Value_ID),
				SQLHelper.MakeInParam("@Attribute_ID",SqlDbType.Int,entity.Attribute_ID),
				SQLHelper.MakeInParam("@Value_Text",SqlDbType.VarChar,entity.Value_Text),
				SQLHelper.MakeInParam("@Value_Image",SqlDbType.VarChar,entity.Value_Image),
				SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,entity.Order_Index)
			};
			return parms;
		}


		/// <summary>
		/// 部分参数，用于除创建后的操作
		/// </summary>
		/// <param name="value_ID"></param>
		/// <returns></returns>
		private SqlParameter[] GetKeyParameter(int value_ID)
		{
			// A new single-parameter array on each call, used by Delete, ExistsByID and GetEntity.
			SqlParameter[] parms=
			{
				SQLHelper.MakeInParam("@Value_ID",SqlDbType.Int,value_ID)
			};
			return parms;
		}
		#endregion
	}
}
