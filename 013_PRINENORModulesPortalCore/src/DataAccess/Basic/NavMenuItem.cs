/*
 * Reads and writes rows of the prefixed NavMenuItems table through SQLHelper and maps them to
 * NavMenuItemInfo objects. The SQL text is built once per instance from the static table prefix.
 * Insert, update, status and order changes run as parameterized non-queries and report success
 * when at least one row changed. Single-row reads and existence checks use a SqlDataReader, while
 * list reads return the first table of a DataSet built from a caller-supplied filter and sort,
 * either by string concatenation or through a paging stored procedure. Database errors are
 * rethrown as a plain Exception whose message starts with CODE_PATH and the method name.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Models.Basic;

namespace PRINENOR.Modules.Portal.Core.DataAccess.Basic
{
    /// <summary>
    /// ToCreate:NavMenuItem数据提供类
    /// </summary>
    public class NavMenuItem : DAOBase
    {
        /// <summary>
        /// Static, so it is set at type initialization, before the instance field initializers
        /// below concatenate it into each statement; a prefix of "pt_" yields the table name
        /// "pt_NavMenuItems".
        /// </summary>
        private static string Tb_Prefix = Config.DBConfig.Tb_Prefix;
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "NavMenuItems(" + "Site_Type,Item_Name,Item_Link,Item_Icon,Order_Index,Item_Type,Open_Type,Status" + ")" + "VALUES(" + "@Site_Type,@Item_Name,@Item_Link,@Item_Icon,@Order_Index,@Item_Type,@Open_Type,@Status" + ")";
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "NavMenuItems WHERE RID=@RID";
        /// <summary>
        /// Updates every editable column of the row matched by RID, so the entity passed to Update
        /// must carry its RID and all other fields, not just the changed ones.
        /// </summary>
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "NavMenuItems SET " + "Site_Type=@Site_Type," +
            "Item_Name=@Item_Name," +
            "Item_Link=@Item_Link," +
            "Item_Icon=@Item_Icon," +
            "Order_Index=@Order_Index," +
            "Item_Type=@Item_Type," +
            "Open_Type=@Open_Type," +
            "Status=@Status" +
            " WHERE RID=@RID";
        private string SQL_UPDATE_STATUS = "UPDATE " + Tb_Prefix + "NavMenuItems SET " +
            "Status=@Status" +
            " WHERE RID=@RID";
        /// <summary>
        /// Lets callers reorder a single item without rewriting its other columns.
        /// </summary>
        private string SQL_UPDATE_ORDERINDEX = "Update " + Tb_Prefix + "NavMenuItems SET Order_Index=@Order_Index WHERE RID=@RID";
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "NavMenuItems WHERE RID=@RID";
        /// <summary>
        /// Both existence queries select whole rows; the callers only test whether a first row can
        /// be read.
        /// </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "NavMenuItems WHERE RID=@RID";
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "NavMenuItems WHERE Item_Name=@Item_Name";
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "NavMenuItems";
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "NavMenuItems";
        /// <summary>
        /// The {0} slot is filled by string.Format in GetTopXDataList, so TOP 5 is spliced into the
        /// text rather than passed as a parameter.
        /// </summary>
        private string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + Tb_Prefix + "NavMenuItems";
        /// <summary>
        /// Name of the paging stored procedure called by the four-argument GetDataList overload.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";
        /// <summary>
        /// Prefix for wrapped exception messages, for example "DAL.NavMenuItem.Insert(...):"
        /// followed by the original message.
        /// </summary>
        private const string CODE_PATH = "DAL.NavMenuItem.";
        /// <summary>
        /// Instance field assigned by Insert, Update, UpdateStatus and UpdateOrderIndex; the other
        /// methods declare a local array of the same name instead.
        /// </summary>
        private SqlParameter[] parms;
        /// <summary>
        /// 插入一个NavMenuItem类的实例对象
        /// </summary>
        /// <param name="entity"></param>
        /// <returns>布尔型</returns>
        public bool Insert(NavMenuItemInfo entity)
        {
            try
            {
                // GetParameters builds all nine parameters, including @RID, from the entity's
                // current property values.
                parms = GetParameters(entity);
                int val = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                // ExecuteNonQuery returns the affected row count, so a successful single-row
                // insert gives 1 and true.
                return val > 0 ? true : false;
            }
            catch (Exception ex)
            {
                // The caller receives a plain Exception carrying only the prefixed message, for
                // example "DAL.NavMenuItem.Insert(...):" plus the SQL error text.
                throw new Exception(CODE_PATH + "Insert(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 删除一个NavMenuItem 类的实例对象
        /// </summary>
        /// <param name="rID">NavMenuItemR_ID</param>
        /// <returns>布尔型</returns>
        public bool Delete(int rID)
        {
            try
            {
                // Local array holding only @RID, which shadows the parms field within this method.
                SqlParameter[] parms = GetKeyParameter(rID);
                int val = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                // Returns false rather than throwing when no row has the given RID.
                return val > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Delete(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 更新一个NavMenuItem类的实例对象
        /// </summary>
        /// <param name="entity"></param>
        /// <returns>布尔类型</returns>
        public bool Update(NavMenuItemInfo entity)
        {
            try
            {
                // The whole entity is sent; the WHERE clause picks the row by entity.RID.
                parms = GetParameters(entity);
                int val = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                // False when no row matches entity.RID, for example when the entity was never
                // loaded from the database.
                return val > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Update(...):" + ex.Message);
            }
        }
        
        /// <summary>
        /// 更新数据的状态
        /// </summary>
        /// <param name="RID"></param>
        /// <param name="newStatus"></param>
        /// <returns>布尔类型</returns>
        public bool UpdateStatus(int RID, string newStatus)
        {
            try
            {
                // Only @Status and @RID are bound; the status is sent as VarChar, so its meaning
                // is set by whatever values callers store.
                parms = new SqlParameter[]{
							SQLHelper.MakeInParam("@Status",SqlDbType.VarChar,newStatus)
							,SQLHelper.MakeInParam("@RID",SqlDbType.Int,RID)
						};
                int val = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_STATUS, parms);
                return val > 0 ? true : false;
            }
            catch (Exception ex)
            {
                // This prefix produces "DAL.NavMenuItem.NavMenuItem.UpdateStatus(...):" because
                // CODE_PATH already ends with the class name.
                throw new Exception(CODE_PATH + "NavMenuItem.UpdateStatus(...):" + ex.Message);
            }
        }
        public bool UpdateOrderIndex(int RID, int orderIndex)
        {
            try
            {
                // The parameter order does not matter here, because SqlClient binds named
                // parameters by name in text commands.
                parms = new SqlParameter[]{
							SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,orderIndex),
                            SQLHelper.MakeInParam("@RID",SqlDbType.Int,RID)
						};
                int val = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_ORDERINDEX, parms);
                return val > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "NavMenuItem.UpdateOrderIndex(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 判断NavMenuItem 是否存在？
        /// </summary>
        /// <param name="rID">NavMenuItemR_ID</param>
        /// <returns>布尔型</returns>
        public bool ExistsByID(int rID)
        {
            // Stays false when the reader returns no row; any row read sets it to true.
            bool isExists = false;
            try
            {
                SqlParameter[] parms = GetKeyParameter(rID);
                SqlDataReader dr = SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
                if (dr.Read())
                {
                    isExists = true;
                }
                // Close is reached only on the success path after Read, releasing the reader
                // before the result is returned.
                dr.Close();
                return isExists;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByID(...):" + ex.Message);
            }
        }
        public bool ExistsByName(string item_Name)
        {
            // Same pattern as ExistsByID, keyed on Item_Name instead of RID.
            bool isExists = false;
            try
            {
                // The name is matched with the SQL equality operator, so the result depends on the
                // column's collation; duplicate names still give true.
                SqlParameter[] parms = new SqlParameter[]{
							SQLHelper.MakeInParam("@Item_Name",SqlDbType.VarChar,item_Name)
						};
                SqlDataReader dr = SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);
                if (dr.Read())
                {
                    isExists = true;
                }
                dr.Close();
                return isExists;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByName(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 获取一个NavMenuItem类的实例对象
        /// </summary>
        /// <param name="rID">NavMenuItemR_ID</param>
        /// <returns></returns>
        public NavMenuItemInfo GetEntity(int rID)
        {
            // Created before the query, so when no row matches RID the caller gets this unfilled
            // entity rather than null.
            NavMenuItemInfo entity = new NavMenuItemInfo();
            try
            {
                SqlParameter[] parms = GetKeyParameter(rID);
                SqlDataReader dr = SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
                // Only the first row is used; RID selects at most one row when it is the table's
                // key.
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
        /// 从DataReader中填充Entity
        /// </summary>
        /// <param name="entity">要操作的Entity</param>
        /// <param name="dr">DataReader对象</param>
        private void FillEntity(NavMenuItemInfo entity, SqlDataReader dr)
        {
            // Convert.ToInt32 throws on a DBNull value, so RID and Order_Index must be non-null
            // here, unlike in ConvertDataRowToEntity.
            entity.RID = Convert.ToInt32(dr["RID"]);
            // ToString on DBNull gives an empty string, so null text columns become "" instead of
            // null.
            entity.Site_Type = dr["Site_Type"].ToString();
            entity.Item_Name = dr["Item_Name"].ToString();
            entity.Item_Link = dr["Item_Link"].ToString();
            entity.Item_Icon = dr["Item_Icon"].ToString();
            entity.Order_Index = Convert.ToInt32(dr["Order_Index"]);
            entity.Item_Type = dr["Item_Type"].ToString();
            entity.Open_Type = dr["Open_Type"].ToString();
            entity.Status = dr["Status"].ToString();
        }
        /// <summary>
        /// 返回NavMenuItem 实例对象的集合
        /// </summary>
        /// <param name="sqlFilter">表达式Where条件,例如“ Where KeyFieldName1=value1 and Where KeyFieldName2=value2”。
        /// (首先是空格,不要写关键字Where);</param>
        /// <param name="orderBy">表示排序的字符串,(请不要写关键字“Order By” );例如“KeyFieldName [Desc|Asc] ”。</param>
        /// <returns>实体(Entity)的集合</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // A null filter is treated as empty, so no WHERE clause is added.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // Upper-casing and trimming make the prefix checks below ignore case and leading
            // spaces; the original sqlFilter is still the text that gets appended.
            string filter = sqlFilter.ToUpper().Trim();
            // These checks reject filters that start with WHERE or AND, because the code itself
            // adds "WHERE 1=1 AND" in front of the filter.
            if (filter.StartsWith("WHERE"))
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            if (filter.StartsWith("AND"))
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            string sqlList = SQL_GETLIST;
            // With the filter "Status='1'" and the sort "Order_Index ASC", the text becomes
            // "SELECT * FROM pt_NavMenuItems WHERE 1=1 AND Status='1' ORDER BY Order_Index ASC".
            if (!string.IsNullOrEmpty(sqlFilter))
                sqlList += " WHERE 1=1 AND " + sqlFilter;
            // The sort text is appended as given; an empty or null orderBy leaves the row order to
            // the database.
            if (!string.IsNullOrEmpty(orderBy))
                sqlList += " ORDER BY " + orderBy;
            try
            {
                // No parameters are passed, so the filter and the sort reach the server only as
                // part of the command text.
                DataSet ds = SQLHelper.ExecuteDataset(Config.DBConfig.ConnectionString, CommandType.Text, sqlList);
                // Only the first result table is returned; callers can map its rows with
                // ConvertDataRowToEntity.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 返回NavMenuItem 实例对象的集合
        /// </summary>
        /// <param name="sqlFilter">表达式Where条件,例如“ Where KeyFieldName1=value1 and Where KeyFieldName2=value2”。
        /// (首先是空格,不要写关键字Where);</param>
        /// <param name="orderBy">表示排序的字符串,(请不要写关键字“Order By” );例如“KeyFieldName [Desc|Asc] ”。</param>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">每页显示记录的条数</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            // Same null handling and prefix checks as the other GetDataList overload, done before
            // any parameters are built.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string filter = sqlFilter.ToUpper().Trim();
            if (filter.StartsWith("WHERE"))
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            if (filter.StartsWith("AND"))
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            // Paging is delegated to the stored procedure, which receives the table name, the raw
            // filter, RID as the key column, the sort, the page number and the page size.
            SqlParameter[] parms = new SqlParameter[]{
				SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix+"NavMenuItems"),
				SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
				SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar,"RID"),
				SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar,orderBy),
				SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage),
				SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)
			};
            try
            {
                // Uses ConnectionString rather than the Config.DBConfig.ConnectionString used by
                // most other methods in this class.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 返回记录条数
        /// </summary>
        /// <param name="sqlFilter">表达式Where条件,例如“ Where KeyFieldName1=value1 and Where KeyFieldName2=value2”。
        /// (首先是空格,不要写关键字Where);</param>
        /// <returns>记录条数</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Unlike the list methods, the checks here run inside the try, so a rejected
                // filter reaches the caller with the "DAL.NavMenuItem.GetDataListCnt(...):" prefix
                // added.
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string filter = sqlFilter.ToUpper().Trim();
                if (filter.StartsWith("WHERE"))
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                if (filter.StartsWith("AND"))
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                // Here the filter is prefixed with "WHERE " only, without "1=1 AND".
                if (!string.IsNullOrEmpty(sqlFilter))
                    sqlFilter = "WHERE " + sqlFilter;
                // The filter "Status='1'" gives "SELECT COUNT(*) FROM pt_NavMenuItems WHERE
                // Status='1'"; an empty filter leaves just a trailing space.
                string sqlList = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) returns a SQL int, so ExecuteScalar yields a boxed Int32 and the cast
                // unboxes it directly.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sqlList);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataListCnt(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 返回前TopN个NavMenuItem 实例对象的集合
        /// </summary>
        /// <param name="sqlFilter">表达式Where条件,例如“ Where KeyFieldName1=value1 and Where KeyFieldName2=value2”。
        /// (首先是空格,不要写关键字Where);</param>
        /// <param name="orderBy">表示排序的字符串,(请不要写关键字“Order By” );例如“KeyFieldName [Desc|Asc] ”。</param>
        /// <param name="topNum">表示需要获取的前N条记录</param>
        /// <returns>实体(Entity)的集合</returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            // Same filter handling as GetDataList, so filter and sort strings work the same way in
            // both methods.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string filter = sqlFilter.ToUpper().Trim();
            if (filter.StartsWith("WHERE"))
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            if (filter.StartsWith("AND"))
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            // topNum 10 gives "SELECT TOP 10 * FROM pt_NavMenuItems"; topNum 0 gives a query that
            // returns no rows.
            string sqlList = string.Format(SQL_GET_TOPX_LIST, topNum.ToString());
            // The WHERE and ORDER BY clauses are appended after the TOP clause, so TOP applies to
            // the filtered and sorted rows.
            if (!string.IsNullOrEmpty(sqlFilter))
                sqlList += " WHERE 1=1 AND " + sqlFilter;
            if (!string.IsNullOrEmpty(orderBy))
                sqlList += " ORDER BY " + orderBy;
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(Config.DBConfig.ConnectionString, CommandType.Text, sqlList);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 返回参数对象数组
        /// </summary>
        /// <param name="entity"></param>
        /// <returns>SqlParameter[]</returns>
        private SqlParameter[] GetParameters(NavMenuItemInfo entity)
        {
            // Parameter names match the @ placeholders in SQL_INSERT and SQL_UPDATE; string
            // properties are sent as VarChar and the two integers as Int.
            SqlParameter[] parms = new SqlParameter[]{
				SQLHelper.MakeInParam("@RID",SqlDbType.Int,entity.RID),
				SQLHelper.MakeInParam("@Site_Type",SqlDbType.VarChar,entity.Site_Type),
				SQLHelper.MakeInParam("@Item_Name",SqlDbType.VarChar,entity.Item_Name),
				SQLHelper.MakeInParam("@Item_Link",SqlDbType.VarChar,entity.Item_Link),
				SQLHelper.MakeInParam("@Item_Icon",SqlDbType.VarChar,entity.Item_Icon),
				SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,entity.Order_Index),
				SQLHelper.MakeInParam("@Item_Type",SqlDbType.VarChar,entity.Item_Type),
				SQLHelper.MakeInParam("@Open_Type",SqlDbType.VarChar,entity.Open_Type),
				SQLHelper.MakeInParam("@Status",SqlDbType.VarChar,entity.Status),
						};
            return parms;
        }
        /// <summary>
        /// 返回主键参数对象数组 
        /// </summary>
        /// <param name="rID">NavMenuItemR_ID</param>
        /// <returns></returns>
        private SqlParameter[] GetKeyParameter(int rID)
        {
            // Used by Delete, ExistsByID and GetEntity, which only need the key.
            SqlParameter[] parms = new SqlParameter[]{
					SQLHelper.MakeInParam("@RID",SqlDbType.Int,rID),
						};
            return parms;
        }
        /// <summary>
        /// 将数据行(<see cref="DataRow"/>)转换为实体(<see cref="NavMenuItemInfo"/>)
        /// 使用<see cref="DataRow"/>中和实体中都具有的属性
        /// </summary>
        /// <param name="row">使用<see cref="DataRow"/>中和实体中都具有属性</param>
        /// <returns>转换后的实体(<see cref="NavMenuItemInfo"/>)</returns>
        public NavMenuItemInfo ConvertDataRowToEntity(DataRow row)
        {
            NavMenuItemInfo entity = new NavMenuItemInfo();
            // Each column is copied only when not DBNull, so null columns keep the defaults of a
            // new NavMenuItemInfo instead of throwing as in FillEntity.
            if (row["RID"] != DBNull.Value)
            {
                entity.RID = Convert.ToInt32(row["RID"]);
            }
            if (row["Site_Type"] != DBNull.Value)
            {
                entity.Site_Type = row["Site_Type"].ToString();
            }
            if (row["Item_Name"] != DBNull.Value)
            {
                entity.Item_Name = row["Item_Name"].ToString();
            }
            if (row["Item_Link"] != DBNull.Value)
            {
                entity.Item_Link = row["Item_Link"].ToString();
            }
            if (row["Item_Icon"] != DBNull.Value)
            {
                entity.Item_Icon = row["Item_Icon"].ToString();
            }
            // Order_Index is converted with Convert.ToInt32, so a numeric type other than int in
            // the row is still accepted.
            if (row["Order_Index"] != DBNull.Value)
            {
                entity.Order_Index = Convert.ToInt32(row["Order_Index"]);
            }
            if (row["Item_Type"] != DBNull.Value)
            {
                entity.Item_Type = row["Item_Type"].ToString();
            }
            if (row["Open_Type"] != DBNull.Value)
            {
                entity.Open_Type = row["Open_Type"].ToString();
            }
            if (row["Status"] != DBNull.Value)
            {
                entity.Status = row["Status"].ToString();
            }
            return entity;
        }
    }
}
