/*
 * Reads and writes rows of the prefixed FriendLinkItems table through SQLHelper and maps them to
 * FriendlinkItemInfo objects. Besides the full CRUD calls, it offers single-column updates of
 * status, image and order index, and a top-N listing. SQL texts are assembled per instance from
 * the static DBConfig prefix. Writes bind SqlParameters, while the list, count and top-N queries
 * paste the caller's filter and order text into the statement. Insert, Update and the three
 * single-column updates overwrite the shared parms field, and the other methods build local
 * arrays. GetEntity maps through a SqlDataReader, while ConvertDataRowToEntity maps DataTable rows
 * and skips DBNull columns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Models.CM;
using PRINENOR.Modules.Shop.Core.Config;
using FriendlinkItemInfo = PRINENOR.Modules.Portal.Core.Models.CM.FriendlinkItemInfo;

namespace PRINENOR.Modules.Shop.Core.DataAccess.CM
{
	/// <summary>
	/// “友情链接条目”数据操作类
	/// 包括插入、更新、删除、查询等操作。
	/// </summary>
	public class FriendlinkItem:DAOBase
	{
		#region 每个DAL中都有的字段

        /// <summary>
        /// 表名前缀
        /// </summary>
        static string Tb_Prefix = DBConfig.Tb_Prefix;

        /// <summary>
        /// 当前类的代码路径，主要用于异常信息的调试
        /// </summary>
        private const string CODE_PATH = "DAL.FriendlinkItem.";

        /// <summary>
        /// 参数
        /// </summary>
        private SqlParameter[] parms = null;

		#endregion

		#region 针对sql语句，每个表都不同的字段或变量

		/// <summary>
		/// 插入语句
		/// </summary>
		private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "FriendLinkItems(Category_ID,LinkItem_Name,LinkItem_Url,LinkItem_Image,Order_Index,Create_Date,Create_Operator_Code,Create_Operator_Name,Status)"
			+ "VALUES(@Category_ID,@LinkItem_Name,@LinkItem_Url,@LinkItem_Image,@Order_Index,@Create_Date,@Create_Operator_Code,@Create_Operator_Name,@Status)";

		/// <summary>
		/// 删除语句
		/// </summary>
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "FriendLinkItems WHERE LinkItem_ID=@LinkItem_ID";

		/// <summary>
		/// 更新语句
		/// </summary>
		private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "FriendLinkItems SET Category_ID=@Category_ID,LinkItem_Name=@LinkItem_Name,LinkItem_Url=@LinkItem_Url,LinkItem_Image=@LinkItem_Image,Order_Index=@Order_Index,Create_Date=@Create_Date,Create_Operator_Code=@Create_Operator_Code,Create_Operator_Name=@Create_Operator_Name,Status=@Status WHERE LinkItem_ID=@LinkItem_ID";
		
		/// <summary>
		/// 更新“审核状态”字段
		/// </summary>
        private string SQL_UPDATE_STATUS = "UPDATE " + Tb_Prefix + "FriendLinkItems SET Status=@Status WHERE LinkItem_ID=@LinkItem_ID";

		/// <summary>
		/// 更新“Image图片”字段
		/// </summary>
        private string SQL_UPDATE_IMAGE = "UPDATE " + Tb_Prefix + "FriendLinkItems SET LinkItem_Image=@LinkItem_Image WHERE LinkItem_ID=@LinkItem_ID";

		/// <summary>
		/// 更新“排序”字段
		/// </summary>
        private string SQL_UPDATE_ORDERINDEX = "Update " + Tb_Prefix + "FriendLinkItems SET Order_Index=@Order_Index WHERE LinkItem_ID=@LinkItem_ID";
		
		/// <summary>
		/// 获取单个实体对象信息的语句
		/// </summary>
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "FriendLinkItems WHERE LinkItem_ID=@LinkItem_ID";

		/// <summary>
		/// 判断是否存在指定名称的记录
		/// </summary>
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "FriendLinkItems WHERE LinkItem_Name=@LinkItem_Name";
		
		/// <summary>
		/// 获取列表
		/// </summary>
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "FriendLinkItems";
		
		/// <summary>
		/// 获取记录总数
		/// </summary>
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "FriendLinkItems";
		
		/// <summary>
		/// 获取记录TopX
		/// </summary>
        private string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + Tb_Prefix + "FriendLinkItems";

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
		public bool Insert(FriendlinkItemInfo entity)
		{
			try
			{
				// GetParameters also binds @LinkItem_ID, but the INSERT names neither that column
				// nor that parameter, so the entity's LinkItem_ID is not written. Create_Date and
				// Status are stored exactly as the entity holds them.
				parms = GetParameters(entity);
				int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_INSERT, parms);
				return (result > 0);
			}
			catch (Exception ex) {  throw new Exception(CODE_PATH + "FriendlinkItem.Insert(...):" + ex.Message); }
		}
		
		/// <summary>
		/// 删除记录
		/// </summary>
		/// <param name="linkItem_ID">主键</param>
		/// <returns>成功时返回true,否则返回false</returns>
		public bool Delete(int linkItem_ID)
		{
			try
			{
				// This local parms hides the field. An unknown LinkItem_ID deletes nothing and
				// returns false.
				SqlParameter[] parms = GetKeyParameter(linkItem_ID);
				int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_DELETE, parms);
				return (result > 0);
			}
			catch (Exception ex) { throw new Exception(CODE_PATH + "FriendlinkItem.Delete(...):" + ex.Message); }
		}
		
		/// <summary>
		/// 更新实体对象的信息
		/// </summary>
		/// <param name="entity">要更新的实体对象</param>
		/// <returns>成功时返回true,否则返回false</returns>
		public bool Update(FriendlinkItemInfo entity)
		{
			try
			{
				// All nine non-key columns are overwritten, Create_Date and both creator fields
				// included. The entity must therefore carry their current values, such as those
				// loaded by GetEntity. The row is matched by entity.LinkItem_ID.
				parms = GetParameters(entity);
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_UPDATE, parms);
				return (result > 0);
			}
			catch (Exception ex) { throw new Exception(CODE_PATH + "FriendlinkItem.Update(...):" + ex.Message); }
		}

		/// <summary>
		/// 更改状态信息
		/// </summary>
		/// <param name="key">主键值</param>
		/// <param name="value">值</param>
		/// <returns>成功时返回true,否则返回false</returns>
		public bool UpdateStatus(string key, string value)
		{
			try
			{
                // key must parse as an int: "12" updates LinkItem_ID 12, while "abc" makes
                // int.Parse throw, and the catch wraps that error. value is written to Status
                // unchanged.
                this.parms = new SqlParameter[2]{                    
                    SQLHelper.MakeInParam("@Status"      , SqlDbType.VarChar         , value)                   
                    ,SQLHelper.MakeInParam("@LinkItem_ID", SqlDbType.Int, int.Parse(key))};
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_UPDATE_STATUS, parms);
				return (result > 0);
			}
            catch (Exception ex) { throw new Exception(CODE_PATH + "FriendlinkItem.UpdateStatus(...):" + ex.Message); }
		}

		/// <summary>
		/// 更改"Image图片"字段
		/// </summary>
		/// <param name="key">主键值</param>
		/// <param name="value">值</param>
		/// <returns>成功时返回true,否则返回false</returns>
		public bool UpdateImage(string key, string value)
		{
			try
			{
                // Only LinkItem_Image changes, and key follows the same int.Parse rule as
                // UpdateStatus. The new image text replaces the old one without any check.
                this.parms = new SqlParameter[2]{                    
                    SQLHelper.MakeInParam("@LinkItem_Image"      , SqlDbType.VarChar         , value)                   
                    ,SQLHelper.MakeInParam("@LinkItem_ID", SqlDbType.Int, int.Parse(key))};
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_UPDATE_IMAGE, parms);
				return (result > 0);
			}
            catch (Exception ex) { throw new Exception(CODE_PATH + "FriendlinkItem.UpdateImage(...):" + ex.Message); }
		}

		/// <summary>
		/// 更改“排序”字段
		/// </summary>
		/// <param name="RID">主键值</param>
		/// <param name="orderIndex">值</param>
		/// <returns>成功时返回true,否则返回false</returns>
		public bool UpdateOrderIndex(int RID, int orderIndex)
		{
			try
			{
                // The key already arrives as an int here, so no parsing can fail. RID maps to
                // @LinkItem_ID and orderIndex to @Order_Index. An unknown RID affects 0 rows and
                // returns false.
                this.parms = new SqlParameter[2]{                    
                    SQLHelper.MakeInParam("@Order_Index"      , SqlDbType.Int         , orderIndex)                   
                    ,SQLHelper.MakeInParam("@LinkItem_ID", SqlDbType.Int, RID)};
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_UPDATE_ORDERINDEX, this.parms);
				return (result > 0);
			}
            catch (Exception ex) { throw new Exception(CODE_PATH + "FriendlinkItem.UpdateOrderIndex(...):" + ex.Message); }
		}
		
		/// <summary>
		/// 判断是否存在指定名称的记录
		/// </summary>
		/// <param name="linkItem_Name">名称</param>
		/// <returns>存在返回true，否则返回false</returns>
		public bool ExistsByName(string linkItem_Name)
		{
			bool exists = false;
			try
			{
				// The name is matched by exact equality across all categories, since the WHERE
				// clause has no Category_ID. One matching row is enough to return true.
				SqlParameter[] parms = new SqlParameter[]{
					SQLHelper.MakeInParam("@LinkItem_Name", SqlDbType.VarChar, linkItem_Name),
										};
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, this.SQL_EXISTS_BY_NAME, parms);
				if (reader.Read())
				{
					exists = true;
				}
				reader.Close();
				return exists;
			}
            catch (Exception ex) { throw new Exception(CODE_PATH + "FriendlinkItem.ExistsByName(...):" + ex.Message); }
		}
		
		/// <summary>
		/// 根据主键获取实体对象
		/// </summary>
		/// <param name="linkItem_ID">主键值</param>
		/// <returns>FriendlinkItemInfo</returns>
		public FriendlinkItemInfo GetEntity(int linkItem_ID)
		{
			// Because the entity is created first, a miss yields an object with the class's
			// initial field values rather than null.
			FriendlinkItemInfo entity = new FriendlinkItemInfo();
			try
			{
				SqlParameter[] parms = GetKeyParameter(linkItem_ID);
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, this.SQL_GETENTITY, parms);
				if (reader.Read())
				{
					// Unlike ConvertDataRowToEntity, this mapping has no DBNull checks. A null in
					// LinkItem_ID, Category_ID, Order_Index or Create_Date makes the Convert call
					// throw, and the catch wraps that error. Null text columns become empty
					// strings.
					entity.LinkItem_ID = Convert.ToInt32(reader["LinkItem_ID"]);
					entity.Category_ID = Convert.ToInt32(reader["Category_ID"]);
					entity.LinkItem_Name = reader["LinkItem_Name"].ToString();
					entity.LinkItem_Url = reader["LinkItem_Url"].ToString();
					entity.LinkItem_Image = reader["LinkItem_Image"].ToString();
					entity.Order_Index = Convert.ToInt32(reader["Order_Index"]);
					entity.Create_Date = Convert.ToDateTime(reader["Create_Date"]);
					entity.Create_Operator_Code = reader["Create_Operator_Code"].ToString();
					entity.Create_Operator_Name = reader["Create_Operator_Name"].ToString();
					entity.Status = reader["Status"].ToString();
				}
				reader.Close();
				return entity;
			}
            catch (Exception ex) { throw new Exception(CODE_PATH + "FriendlinkItem.GetEntity(...):" + ex.Message); }
		}
		
		/// <summary>
		/// 根据指定的条件获取不分页的数据列表
		/// </summary>
		/// <param name="sqlFilter">不含“where”的SQL查询条件语句。如：ROLE_ID!=1</param>
		/// <param name="orderBy">排序字段。如：UserName ASC</param>
		/// <returns>数据列表</returns>
		public DataTable GetDataList(string sqlFilter, string orderBy)
		{
			// Null becomes empty. The trimmed, upper-cased copy rejects filters that begin with
			// WHERE or AND; the test is on letters only, so AndFlag=1 fails too. These throws come
			// before the try, so CODE_PATH is not prefixed.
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
				// For example, filter Status='1' with orderBy Order_Index ASC gives SELECT * FROM
				// the prefixed FriendLinkItems WHERE 1=1 AND Status='1' ORDER BY Order_Index ASC.
				// The text is inserted as written.
				sql += " WHERE 1=1 AND " + sqlFilter;
			}
			if (!string.IsNullOrEmpty(orderBy))
			{
				sql += " ORDER BY " + orderBy;
			}

			try
			{
                // The dataset's first table is returned, and its rows can be mapped with
                // ConvertDataRowToEntity.
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);
				return ds.Tables[0];
			}
            catch (Exception ex) { throw new Exception(CODE_PATH + "FriendlinkItem.GetDataList(...):" + ex.Message); }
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
			// The filter is validated the same way, then handed to the paging procedure bare.
			// LinkItem_ID is the key field, and currPage and pageSize pass through unchanged.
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
				SQLHelper.MakeInParam("@TableName"   			, SqlDbType.VarChar 	, Tb_Prefix + "FriendLinkItems"),
				SQLHelper.MakeInParam("@SqlFilter"         		, SqlDbType.VarChar 	, sqlFilter),
				SQLHelper.MakeInParam("@KeyFieldName"       	, SqlDbType.VarChar 	, "LinkItem_ID"),
				SQLHelper.MakeInParam("@OrderBy"				, SqlDbType.VarChar 	, orderBy),
				SQLHelper.MakeInParam("@PageIndex"				, SqlDbType.Int  		, currPage),
				SQLHelper.MakeInParam("@PageSize"				, SqlDbType.Int  		, pageSize)
			};
			try
			{
				// This call uses the inherited ConnectionString rather than
				// DBConfig.ConnectionString, as GetDataListCnt does.
				DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, this.PRO_GETLIST, parms);
				return ds.Tables[0];
			}
            catch (Exception ex) { throw new Exception(CODE_PATH + "FriendlinkItem.GetDataList(...):" + ex.Message); }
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
				// The validation throws sit inside the try here, so they come back wrapped. For
				// example, filter Category_ID=3 gives SELECT COUNT(*) FROM the prefixed
				// FriendLinkItems WHERE Category_ID=3, and an empty filter counts every row.
				// Convert.ToInt32 turns the scalar into the result.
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
            catch (Exception ex) { throw new Exception(CODE_PATH + "FriendlinkItem.GetDataListCnt(...):" + ex.Message); }
		}
		
		/// <summary>
		/// 根据指定的条件获取不分页的Top数据列表
		/// </summary>
		/// <param name="sqlFilter">不含“where”的SQL查询条件语句。如：ROLE_ID!=1</param>
		/// <param name="orderBy">排序字段。如：UserName DESC</param>
		/// <returns>数据列表</returns>
		public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
		{
			// The filter rules match GetDataList. topNum fills the {0} slot, so 5 gives SELECT TOP
			// 5 *, and 0 gives TOP 0, which returns an empty table.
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
			string sql = string.Format(this.SQL_GET_TOPX_LIST, topNum.ToString());
			if (!string.IsNullOrEmpty(sqlFilter))
			{
				// WHERE and ORDER BY follow the TOP clause, so TOP takes the first topNum filtered
				// rows in orderBy order. Without orderBy, the server chooses which rows come back.
				sql += " WHERE 1=1 AND " + sqlFilter;
			}
			if (!string.IsNullOrEmpty(orderBy))
			{
				sql += " ORDER BY " + orderBy;
			}

			try
			{
                // The wrapped message here reads DAL.FriendlinkItem.GetTopXDataList(...), without
                // the repeated class name that the other methods add.
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);
				return ds.Tables[0];
			}
            catch (Exception ex) { throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message); }
		}
		
		/// <summary>
		/// 组装参数列表
		/// </summary>
		/// <param name="entity">实体对象</param>
		/// <returns>参数列表</returns>
		private SqlParameter[] GetParameters(FriendlinkItemInfo entity)
		{
			// The text commands bind these parameters by name, so their order here does not
			// matter. Insert ignores @LinkItem_ID, while Update uses it in its WHERE clause.
			SqlParameter[] parms = new SqlParameter[]
			{                                        
				SQLHelper.MakeInParam("@LinkItem_ID"                	, SqlDbType.Int   				, entity.LinkItem_ID),
				SQLHelper.MakeInParam("@Category_ID"                 	, SqlDbType.Int   				, entity.Category_ID),
				SQLHelper.MakeInParam("@LinkItem_Name"               	, SqlDbType.VarChar          	, entity.LinkItem_Name),
				SQLHelper.MakeInParam("@LinkItem_Url"				  	, SqlDbType.VarChar 			, entity.LinkItem_Url),
				SQLHelper.MakeInParam("@LinkItem_Image"					, SqlDbType.VarChar				, entity.LinkItem_Image),
				SQLHelper.MakeInParam("@Order_Index"				  	, SqlDbType.Int  				, entity.Order_Index),
				SQLHelper.MakeInParam("@Create_Date"					, SqlDbType.DateTime			, entity.Create_Date),
				SQLHelper.MakeInParam("@Create_Operator_Code"			, SqlDbType.VarChar  			, entity.Create_Operator_Code),
				SQLHelper.MakeInParam("@Create_Operator_Name"         	, SqlDbType.VarChar  			, entity.Create_Operator_Name),
				SQLHelper.MakeInParam("@Status"							, SqlDbType.VarChar				, entity.Status)
									};
			return parms;
		}
		
		/// <summary>
		/// 主键操作的参数列表。这种情况只是做为演示，由于主键操作都只有一个参数，因此没必须专门写一个函数
		/// </summary>
		/// <param name="linkItem_ID">主键值</param>
		/// <returns></returns>
        private SqlParameter[] GetKeyParameter(int linkItem_ID)
		{
			// Delete and GetEntity use this one-element array, since both of their SQL texts
			// filter on @LinkItem_ID.
			SqlParameter[] parms = new SqlParameter[]
			{
				SQLHelper.MakeInParam("@LinkItem_ID", SqlDbType.Int, linkItem_ID),
			};
			return parms;
		}
		
		/// <summary>
		/// 将DataRow转换成实体对象
		/// </summary>
		/// <param name="row">要转换的DataRow</param>
		/// <returns>FriendlinkItemInfo</returns>
		public FriendlinkItemInfo ConvertDataRowToEntity(DataRow row)
		{
			// Each column is copied only when it is not DBNull, so a null column leaves the
			// entity's initial value. The row must still contain every named column, because
			// indexing a missing column throws.
			FriendlinkItemInfo entity = new FriendlinkItemInfo();
			if(row["LinkItem_ID"] != DBNull.Value)
			{
				entity.LinkItem_ID = Convert.ToInt32(row["LinkItem_ID"]);
			}
			if(row["Category_ID"] != DBNull.Value)
			{
				entity.Category_ID = Convert.ToInt32(row["Category_ID"]);
			}
			if(row["LinkItem_Name"] != DBNull.Value)
			{
				entity.LinkItem_Name = row["LinkItem_Name"].ToString();
			}
			if(row["LinkItem_Url"] != DBNull.Value)
			{
				entity.LinkItem_Url = row["LinkItem_Url"].ToString();
			}
			if(row["LinkItem_Image"] != DBNull.Value)
			{
				entity.LinkItem_Image = row["LinkItem_Image"].ToString();
			}
			if(row["Order_Index"] != DBNull.Value)
			{
				entity.Order_Index = Convert.ToInt32(row["Order_Index"]);
			}
			if(row["Create_Date"] != DBNull.Value)
			{
				entity.Create_Date = Convert.ToDateTime(row["Create_Date"]);
			}
			if(row["Create_Operator_Code"] != DBNull.Value)
			{
				entity.Create_Operator_Code = row["Create_Operator_Code"].ToString();
			}
			if(row["Create_Operator_Name"] != DBNull.Value)
			{
				entity.Create_Operator_Name = row["Create_Operator_Name"].ToString();
			}
			if(row["Status"] != DBNull.Value)
			{
				entity.Status = row["Status"].ToString();
			}
			return entity;
		}
		#endregion
	}
}
