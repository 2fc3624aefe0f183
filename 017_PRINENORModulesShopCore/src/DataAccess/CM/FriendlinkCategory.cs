/*
 * Reads and writes rows of the prefixed FriendLinkCategories table through SQLHelper and maps them
 * to FriendlinkCategoryInfo objects. Every SQL text is built once per instance by joining the
 * static DBConfig prefix into fixed strings. Writes bind their values as SqlParameters from
 * GetParameters or GetKeyParameter, while the list and count methods paste caller-supplied filter
 * and order text straight into the statement. Insert and Update store their parameters in the
 * shared parms field; the other methods use local arrays. Exceptions raised inside a method's try
 * block are rethrown as a plain Exception whose message starts with CODE_PATH and the method name
 * and carries only the original message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Models.CM;
using PRINENOR.Modules.Shop.Core.Config;
using FriendlinkCategoryInfo = PRINENOR.Modules.Portal.Core.Models.CM.FriendlinkCategoryInfo;

namespace PRINENOR.Modules.Shop.Core.DataAccess.CM
{
	/// <summary>
	/// “友情链接栏目”数据操作类
	/// 包括插入、更新、删除、查询等操作。
	/// </summary>
	public class FriendlinkCategory : DAOBase
	{
		#region 每个DAL中都有的字段

        /// <summary>
        /// 表名前缀
        /// </summary>
        static string Tb_Prefix = DBConfig.Tb_Prefix;

        /// <summary>
        /// 当前类的代码路径，主要用于异常信息的调试
        /// </summary>
        private const string CODE_PATH = "DAL.FriendlinkCategory.";

        /// <summary>
        /// 参数
        /// </summary>
        private SqlParameter[] parms = null;

		#endregion

		#region 针对sql语句，每个表都不同的字段或变量

		/// <summary>
		/// 插入语句
		/// </summary>
		private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "FriendLinkCategories(Category_ID,Category_Name,LinkType)"
			+ "VALUES(@Category_ID,@Category_Name,@LinkType)";

		/// <summary>
		/// 删除语句
		/// </summary>
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "FriendLinkCategories WHERE Category_ID=@Category_ID";

		/// <summary>
		/// 更新语句
		/// </summary>
		private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "FriendLinkCategories SET Category_ID=@Category_ID,Category_Name=@Category_Name,LinkType=@LinkType WHERE Category_ID=@Category_ID";

		/// <summary>
		/// 获取单个实体对象信息的语句
		/// </summary>
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "FriendLinkCategories WHERE Category_ID=@Category_ID";

		/// <summary>
		/// 判断是否存在指定名称的记录
		/// </summary>
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "FriendLinkCategories WHERE Category_Name=@Category_Name";
		
		/// <summary>
		/// 获取列表
		/// </summary>
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "FriendLinkCategories";

		/// <summary>
		/// 获取记录总数
		/// </summary>
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "FriendLinkCategories";

		/// <summary>
		/// 分页存储过程的名称
		/// </summary>
        private string PRO_GETLIST = "va_Pager201301";

		#endregion

		#region IDAO成员

		/// <summary>
		/// 添加实体对象的信息
		/// </summary>
		/// <param name="entity">要添加的实体对象</param>
		/// <returns>成功时返回true,否则返回false</returns>
		public bool Insert(FriendlinkCategoryInfo entity)
		{
			try
			{
				// GetParameters binds all three columns, Category_ID included, so the caller
				// supplies the key value. ExecuteNonQuery's row count becomes true when at least
				// one row was inserted.
				parms = GetParameters(entity);
				int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_INSERT, parms);
				return (result > 0);
			}
			catch (Exception ex) { throw new Exception(CODE_PATH + "FriendlinkCategory.Insert(...):" + ex.Message); }
		}

		/// <summary>
		/// 删除记录
		/// </summary>
		/// <param name="category_ID">主键</param>
		/// <returns>成功时返回true,否则返回false</returns>
		public bool Delete(int category_ID)
		{
			try
			{
				// This local parms hides the field, so Delete leaves the shared array untouched.
				// An ID that matches no row gives a count of 0 and returns false rather than
				// throwing.
				SqlParameter[] parms = GetKeyParameter(category_ID);
				int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_DELETE, parms);
				return (result > 0);
			}
			catch (Exception ex) { throw new Exception(CODE_PATH + "FriendlinkCategory.Delete(...):" + ex.Message); }
		}

		/// <summary>
		/// 更新实体对象的信息
		/// </summary>
		/// <param name="entity">要更新的实体对象</param>
		/// <returns>成功时返回true,否则返回false</returns>
		public bool Update(FriendlinkCategoryInfo entity)
		{
			try
			{
				// The WHERE clause uses the same @Category_ID that SET assigns, so the key keeps
				// its value and only Category_Name and LinkType change. An unknown ID affects 0
				// rows and returns false.
				parms = GetParameters(entity);
				int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_UPDATE, parms);
				return (result > 0);
			}
			catch (Exception ex) { throw new Exception(CODE_PATH + "FriendlinkCategory.Update(...):" + ex.Message); }
		}

		/// <summary>
		/// 判断是否存在指定名称的记录
		/// </summary>
		/// <param name="category_Name">名称</param>
		/// <returns>存在返回true，否则返回false</returns>
		public bool ExistsByName(string category_Name)
		{
			bool exists = false;
			try
			{
				// The name is matched by exact equality through a VarChar parameter.
				SqlParameter[] parms = new SqlParameter[]{
					SQLHelper.MakeInParam("@Category_Name", SqlDbType.VarChar, category_Name),
										};
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, this.SQL_EXISTS_BY_NAME, parms);
				// Only the first Read is checked, so one matching row or many both count as
				// existing.
				if (reader.Read())
				{
					exists = true;
				}
				reader.Close();
				return exists;
			}
			catch (Exception ex) { throw new Exception(CODE_PATH + "FriendlinkCategory.ExistsByName(...):" + ex.Message); }
		}

		/// <summary>
		/// 根据主键获取实体对象
		/// </summary>
		/// <param name="category_ID">主键值</param>
		/// <returns>FriendlinkCategoryInfo</returns>
		public FriendlinkCategoryInfo GetEntity(int category_ID)
		{
			// The entity is created before the query, so an ID with no matching row returns this
			// default object instead of null.
			FriendlinkCategoryInfo entity = new FriendlinkCategoryInfo();
			try
			{
				SqlParameter[] parms = GetKeyParameter(category_ID);
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, this.SQL_GETENTITY, parms);
				if (reader.Read())
				{
					// A DBNull in Category_ID makes Convert.ToInt32 throw, and the catch wraps
					// that error. DBNull in the text columns becomes an empty string through
					// ToString.
					entity.Category_ID = Convert.ToInt32(reader["Category_ID"]);
					entity.Category_Name = reader["Category_Name"].ToString();
					entity.LinkType = reader["LinkType"].ToString();
				}
				reader.Close();
				return entity;
			}
			catch (Exception ex) { throw new Exception(CODE_PATH + "FriendlinkCategory.GetEntity(...):" + ex.Message); }
		}

		/// <summary>
		/// 根据指定的条件获取不分页的数据列表
		/// </summary>
		/// <param name="sqlFilter">不含“where”的SQL查询条件语句。如：ROLE_ID!=1</param>
		/// <param name="orderBy">排序字段。如：UserName ASC</param>
		/// <returns>数据列表</returns>
		public DataTable GetDataList(string sqlFilter, string orderBy)
		{
			// Null becomes empty. The check runs on a trimmed, upper-cased copy, so " where X=1"
			// is rejected. It tests leading letters, so a filter that starts with a column name
			// such as AndFlag=1 is rejected too. These throws come before the try and keep their
			// own message without CODE_PATH.
			sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
			string str = sqlFilter.ToUpper().Trim();
			if (str.StartsWith("WHERE"))
			{
				throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
			}
			if (str.StartsWith("AND"))
			{
				throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
			}
			string sql = this.SQL_GETLIST;
			if (!string.IsNullOrEmpty(sqlFilter))
			{
				// 1=1 lets the filter follow as an AND term. For example, filter LinkType='1' with
				// orderBy Category_Name ASC yields SELECT * FROM the prefixed FriendLinkCategories
				// WHERE 1=1 AND LinkType='1' ORDER BY Category_Name ASC. Filter and order text are
				// inserted as written.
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
			catch (Exception ex) { throw new Exception(CODE_PATH + "FriendlinkCategory.GetDataList(...):" + ex.Message); }
		}

		/// <summary>
		/// 根据指定的条件获取分页的数据列表
		/// </summary>
		/// <param name="currPage">当前页码</param>
		/// <param name="pageSize">每页显示的记录数</param>
		/// <param name="sqlFilter">不含“where”的SQL查询条件语句。如：ROLE_ID!=1</param>
		/// <param name="orderBy">排序字段，如为多个字段时用逗号进行分割。如：Name ASC，GoodsID DESC</param>
		/// <returns>数据列表</returns>
		public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
		{
			// The filter rules match the unpaged overload. Here the filter goes to the paging
			// procedure without WHERE or 1=1, together with the table name, Category_ID as the key
			// field, orderBy and the two page values.
			sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
			string str = sqlFilter.ToUpper().Trim();
			if (str.StartsWith("WHERE"))
			{
				throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
			}
			if (str.StartsWith("AND"))
			{
				throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
			}
			SqlParameter[] parms = new SqlParameter[]
			{
				SQLHelper.MakeInParam("@TableName"   			, SqlDbType.VarChar 	, Tb_Prefix + "FriendLinkCategories"),
				SQLHelper.MakeInParam("@SqlFilter"         		, SqlDbType.VarChar 	, sqlFilter),
				SQLHelper.MakeInParam("@KeyFieldName"       	, SqlDbType.VarChar 	, "Category_ID"),
				SQLHelper.MakeInParam("@OrderBy"				, SqlDbType.VarChar 	, orderBy),
				SQLHelper.MakeInParam("@PageIndex"				, SqlDbType.Int  		, currPage),
				SQLHelper.MakeInParam("@PageSize"				, SqlDbType.Int  		, pageSize)
			};
			try
			{
				// This call uses the inherited ConnectionString rather than
				// DBConfig.ConnectionString, as GetDataListCnt does. Only the first result table
				// is returned.
				DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, this.PRO_GETLIST, parms);
				return ds.Tables[0];
			}
            catch (Exception ex) { throw new Exception(CODE_PATH + "FriendlinkCategory.GetDataList(...):" + ex.Message); }
		}

		/// <summary>
		/// 获取记录总数
		/// </summary>
		/// <param name="sqlFilter">不含“where”的SQL查询条件语句。如：ROLE_ID!=1</param>
		/// <returns>记录数</returns>
		public int GetDataListCnt(string sqlFilter)
		{
			try
			{
				// Here the validation throws sit inside the try, so their message comes back
				// wrapped with CODE_PATH. A non-empty filter gets a plain WHERE without 1=1. An
				// empty one leaves SELECT COUNT(*) FROM the prefixed table plus a trailing space,
				// which counts all rows.
				sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
				string str = sqlFilter.ToUpper().Trim();
				if (str.StartsWith("WHERE"))
				{
					throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
				}
				if (str.StartsWith("AND"))
				{
					throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
				}
				if (!string.IsNullOrEmpty(sqlFilter))
				{
					sqlFilter = "WHERE " + sqlFilter;
				}
				string sql = this.SQL_GETLIST_CNT + " " + sqlFilter;
                return Convert.ToInt32(SQLHelper.ExecuteScalar(this.ConnectionString, CommandType.Text, sql));
			}
			catch (Exception ex) { throw new Exception(CODE_PATH + "FriendlinkCategory.GetDataListCnt(...):" + ex.Message); }
		}

		/// <summary>
		/// 组装参数列表
		/// </summary>
		/// <param name="entity">实体对象</param>
		/// <returns>参数列表</returns>
		private SqlParameter[] GetParameters(FriendlinkCategoryInfo entity)
		{
			// Insert writes @Category_ID as the key column, and Update uses it in both SET and
			// WHERE.
			SqlParameter[] parms = new SqlParameter[]
			{                                        
				SQLHelper.MakeInParam("@Category_ID"                	, SqlDbType.Int   				, entity.Category_ID),
				SQLHelper.MakeInParam("@Category_Name"                 	, SqlDbType.VarChar   			, entity.Category_Name),
				SQLHelper.MakeInParam("@LinkType"               		, SqlDbType.VarChar          	, entity.LinkType),
									};
			return parms;
		}

		/// <summary>
		/// 主键操作的参数列表。这种情况只是做为演示，由于主键操作都只有一个参数，因此没必须专门写一个函数
		/// </summary>
		/// <param name="category_ID">主键值</param>
		/// <returns></returns>
        private SqlParameter[] GetKeyParameter(int category_ID)
		{
			// Delete and GetEntity use this array, since both of their SQL texts filter on
			// @Category_ID.
			SqlParameter[] parms = new SqlParameter[]
			{
				SQLHelper.MakeInParam("@Category_ID", SqlDbType.Int, category_ID),
			};
			return parms;
		}

		#endregion
	}
}
