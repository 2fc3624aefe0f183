/*
 * Reads and writes rows of the prefixed AdZones table, mapping each row to and from an AdZoneInfo,
 * and lists zones joined with their category name from the AdZoneCategories table. The single-row
 * methods build named parameters through GetParameters or GetKeyParameter and pass a fixed SQL
 * string to SQLHelper. The list and count methods append caller-supplied filter and sort text to a
 * base query. The paged list instead passes the joined query as a table name to a stored
 * procedure. Errors are rethrown as a plain Exception whose message starts with the class and
 * method name, except for the filter checks in the two GetDataList overloads.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.CM;
using AdZoneInfo = PRINENOR.Modules.Portal.Core.Models.CM.AdZoneInfo;

namespace PRINENOR.Modules.Shop.Core.DataAccess.CM
{
    /// <summary>
    /// AdZone数据访问类。
    /// </summary>
    public class AdZone : DAOBase
    {
        #region < Constructor and Fields > -------

        private const string CODE_PATH = "DAL.AdZone.";

        public AdZone() { }

        //写在这里的主要目的是：
        //1为便于对该对象进行修改，如增加前缀Cia_，可以直接在这部分实现
        //2便于后面的函数使用(代码见SQL_INSERT)
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        #endregion

        #region < SqlString and StoredProcedures Define > ------------

        /// <summary>
        /// This is an instance field, so it is built for each new AdZone. The static Tb_Prefix is
        /// initialized before any instance field, so the prefix is already set here; with prefix
        /// "Cia_" the target table is Cia_AdZones. Zone_ID is listed explicitly, so an inserted row
        /// takes its key from the entity.
        /// </summary>
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "AdZones(Zone_ID,Category_ID,Zone_Name,Zone_Desc,Order_Index,AdCount,DefaultAd,DefaultAdLink)"
                                                   + "VALUES(@Zone_ID,@Category_ID,@Zone_Name,@Zone_Desc,@Order_Index,@AdCount,@DefaultAd,@DefaultAdLink)";

        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "AdZones WHERE Zone_ID=@Zone_ID";

        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "AdZones SET "
                                                   + "Zone_ID=@Zone_ID,"
                                                   + "Category_ID=@Category_ID,"
                                                   + "Zone_Name=@Zone_Name,"
                                                   + "Zone_Desc=@Zone_Desc,"
                                                   + "Order_Index=@Order_Index,"
                                                   + "AdCount=@AdCount,"
                                                   + "DefaultAd=@DefaultAd,"
                                                   + "DefaultAdLink=@DefaultAdLink "
                                                   + "WHERE Zone_ID=@Zone_ID";

        /// <summary>
        /// Only DefaultAd is changed; the other columns of the zone keep their values.
        /// </summary>
        private string SQL_UPDATE_IMAGE = "UPDATE " + Tb_Prefix + "AdZones SET DefaultAd=@DefaultAd WHERE Zone_ID=@Zone_ID";

        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "AdZones WHERE Zone_ID=@Zone_ID";

        /// <summary>
        /// The text is the same as SQL_GETENTITY; ExistsByID only checks whether the reader yields
        /// a row.
        /// </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "AdZones WHERE Zone_ID=@Zone_ID";

        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "AdZones WHERE Zone_Name=@Zone_Name";

        /// <summary>
        /// The join is wrapped as derived table T so that filter and sort text appended after it
        /// can name any AdZones column or Category_Name without a table alias. The INNER JOIN
        /// leaves out zones whose Category_ID has no row in AdZoneCategories.
        /// </summary>
        private string SQL_GETLIST = "SELECT * FROM ("
                                                + "SELECT zone.*,cat.Category_Name FROM " + Tb_Prefix + "AdZones zone "
                                                + "INNER JOIN " + Tb_Prefix + "AdZoneCategories cat ON zone.Category_ID=cat.Category_ID) AS T";                          

        /// <summary>
        /// This counts over the same derived table as SQL_GETLIST, so a filter that works for the
        /// list gives a matching count here.
        /// </summary>
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM ("
                                                + "SELECT zone.*,cat.Category_Name FROM " + Tb_Prefix + "AdZones zone "
                                                + "INNER JOIN " + Tb_Prefix + "AdZoneCategories cat ON zone.Category_ID=cat.Category_ID) AS T";
        
        /// <summary>
        /// This is the stored procedure called by the paged GetDataList; AdZoneCategory calls the
        /// same name with the same parameter names.
        /// </summary>
        private string PRO_GETLIST="va_Pager201301";
        #endregion

        #region < Methods of Instance > --------------

        /// <summary>
        /// Insert, Update and UpdateImage store their parameter arrays in this field. Delete, the
        /// Exists checks and GetEntity declare a local of the same name that hides it.
        /// </summary>
        private SqlParameter[] parms;

        /// <summary>
        /// 向数据库中增加一个 entity实体。
        /// </summary>
        /// <param name="entity">entity实体</param>
        /// <returns>增加成功返回true，否则返回false。</returns>
        public bool Insert(AdZoneInfo entity)
        {
            try
            { 
                parms = this.GetParameters(entity);
                int rows = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                // ExecuteNonQuery returns the affected row count, so one inserted row gives true.
                // A database error thrown during the call goes to the catch block instead of
                // producing false.
                return (rows > 0 ) ? true : false;
            }
            catch(Exception ex)
            {
                // Only the message text is carried into the new exception; the original exception
                // is not attached as an inner exception. Callers see only the
                // "DAL.AdZone.AdZone.Insert(...):" prefix followed by that text.
                throw new Exception("DAL.AdZone.AdZone.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除 Zone_ID=zone_ID 的一条记录
        /// </summary>
        /// <param name="zone_ID">zone_ID字段的取值</param>
        /// <returns>删除成功返回true，否则返回false。</returns>
        public bool Delete(int zone_ID)
        {
            try
            {
                SqlParameter[] parms = this.GetKeyParameter( zone_ID);
                int rows = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                // If no row has this zone_ID, 0 rows are affected and false is returned without an
                // error.
                return (rows > 0) ? true : false;
            }
            catch(Exception ex)
            {
                throw new Exception("DAL.AdZone.AdZone.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新一个 entity实体。
        /// </summary>
        /// <param name="entity">entity实体</param>
        /// <returns>更新成功返回true，否则返回false。</returns>
        public bool Update(AdZoneInfo entity)
        {
            try
            { 
                parms = this.GetParameters(entity);
                int rows = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                // With an entity whose Zone_ID is 42 and no such row, 0 rows are updated and the
                // result is false; no row is created.
                return (rows > 0) ? true : false;
            }
            catch(Exception ex)
            {
                throw new Exception("DAL.AdZone.AdZone.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新一个 图片区域。
        /// </summary>
        /// <param name="key">相关的Key</param>
        /// <param name="value">Value</param>
        /// <returns>更新成功返回true，否则返回false。</returns>
        public bool UpdateImage(string key,string value)
        {
            try
            { 
                // The key arrives as a string and is parsed as an int for @Zone_ID, so a
                // non-numeric key such as "abc" throws FormatException, which the catch rewraps.
                // The value is stored in DefaultAd as given.
                parms = new SqlParameter[2] { 
	                SQLHelper.MakeInParam("@DefaultAd",    SqlDbType.VarChar, value), 
	                SQLHelper.MakeInParam("@Zone_ID", SqlDbType.Int,          int.Parse(key)), 
		            };
                int rows = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_IMAGE, parms);
                return (rows > 0) ? true : false;
            }
            catch(Exception ex)
            {
                throw new Exception("DAL.AdZone.AdZone.UpdateImage(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 判断是否已存在 Zone_ID=zone_ID 的一条记录？
        /// 存在返回true；否则返回false。
        /// </summary>
        /// <param name="zone_ID">zone_ID字段的取值</param>
        /// <returns>存在返回true；否则返回false。</returns>
        public bool ExistsByID(int zone_ID)
        {
            bool result = false;
            try
            {
                SqlParameter[] parms = this.GetKeyParameter( zone_ID);
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
                // Only one Read is made, so any match gives true, even when several rows share the
                // key.
                if (reader.Read())
                {
                    result = true;
                }
                reader.Close();
                return result;
            }
            catch(Exception ex)
            {
                throw new Exception("DAL.AdZone.AdZone.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 判断是否已存在 Zone_Name=zone_Name 的一条记录？
        /// 存在返回true；否则返回false。
        /// </summary>
        /// <param name="zone_Name">zone_Name字段的取值</param>
        /// <returns>存在返回true；否则返回false。</returns>
        public bool ExistsByName(string zone_Name)
        {
            bool result = false;
            try
            {
                // The name is compared with plain SQL equality, so whether case is ignored depends
                // on the column's collation, not on this code.
                SqlParameter[] parms = new SqlParameter[1]{SQLHelper.MakeInParam("@Zone_Name", SqlDbType.VarChar, zone_Name)};
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);
                if (reader.Read())
                {
                    result = true;
                }
                reader.Close();
                return result;
            }
            catch(Exception ex)
            {
                throw new Exception("DAL.AdZone.AdZone.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获得 Zone_ID=zone_ID 的一个 entity实体。
        /// </summary>
        /// <param name="zone_ID">zone_ID字段的取值</param>
        /// <returns>entity实体</returns>
        public AdZoneInfo GetEntity(int zone_ID)
        {
            // The object is created before the query, so a missing zone returns an object whose
            // fields keep their default values rather than null.
            AdZoneInfo myEntityInfo = new AdZoneInfo();
            try
            {
                SqlParameter[] parms = this.GetKeyParameter( zone_ID);
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
                // Only the first row returned is mapped.
                if (reader.Read())
                {
                    // Convert.ToInt32 throws on a DBNull column, while Convert.ToString turns
                    // DBNull into an empty string. A null integer column therefore fails the whole
                    // call, but a null text column comes back as "".
                    myEntityInfo.Zone_ID = Convert.ToInt32(reader["Zone_ID"]);
                    myEntityInfo.Category_ID = Convert.ToInt32(reader["Category_ID"]);
                    myEntityInfo.Zone_Name =Convert.ToString(reader["Zone_Name"]);
                    myEntityInfo.Zone_Desc =Convert.ToString(reader["Zone_Desc"]);
                    myEntityInfo.Order_Index = Convert.ToInt32(reader["Order_Index"]);
                    myEntityInfo.AdCount = Convert.ToInt32(reader["AdCount"]);
                    myEntityInfo.DefaultAd =Convert.ToString(reader["DefaultAd"]);
                    myEntityInfo.DefaultAdLink =Convert.ToString(reader["DefaultAdLink"]);
                }
                reader.Close();
                return myEntityInfo;
            }
            catch(Exception ex)
            {
                throw new Exception("DAL.AdZone.AdZone.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 依据筛选条件sqlFilter获得排序后的数据表
        /// </summary>
        /// <param name="sqlFilter">Sql的筛选条件（注：不能以"where"和"and"开头）</param>
        /// <param name="orderBy">排序</param>
        /// <returns>返回DataTable</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // A null filter is treated like an empty one.
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            // The check uses the upper-cased, trimmed text, so " where x=1" and "And x=1" are both
            // rejected. The method prepends its own WHERE 1=1 AND.
            string testStr = sqlFilter.ToUpper().Trim();
            if (testStr.StartsWith("WHERE"))
            {
                // This is thrown before the try block, so the message does not get the method-name
                // prefix used for other errors.
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (testStr.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            string sql = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // With sqlFilter "Category_ID=3", the SQL ends in "AS T WHERE 1=1 AND
                // Category_ID=3".
                sql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                // This is added only when orderBy is non-empty; otherwise row order is left to the
                // database. For example, "Order_Index" gives "... ORDER BY Order_Index".
                sql += " ORDER BY " + orderBy;
            }
            try
            {
                // No parameters are passed; the filter and sort text are part of the SQL string
                // itself.
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.AdZone.AdZone.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Fetches one page of the joined zone list through the stored procedure. This method only
        /// checks the filter and packs the arguments, so page numbering and how the filter and
        /// order are applied are decided by the procedure.
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            string testStr = sqlFilter.ToUpper().Trim();
            if (testStr.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (testStr.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // The joined query is wrapped in parentheses so the procedure receives it as a
            // derived-table expression in the table-name slot.
            string tableName = "(" + SQL_GETLIST + ")";

            // Unlike the unpaged overload, the filter is passed bare, without WHERE 1=1 AND, and
            // Zone_ID is named as the key column.
            SqlParameter[] parms = {
                                   SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, tableName),
                                   SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                                   SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "Zone_ID"),
                                   SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
                                   SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                                   SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
                                   };


            try
            {
                // This uses the inherited ConnectionString member, not the
                // DBConfig.ConnectionString used by the single-row methods.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.AdZone.AdZone.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 依据筛选条件sqlFilter获得记录数
        /// </summary>
        /// <param name="sqlFilter">Sql的筛选条件（注：不能以"where"和"and"开头）</param>
        /// <returns>返回记录数</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Here the checks sit inside the try, so a rejected filter's message gets the
                // GetDataListCnt prefix from the catch.
                sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
                string testStr = sqlFilter.ToUpper().Trim();
                if (testStr.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (testStr.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // The filter "Category_ID=3" gives "SELECT COUNT(*) FROM (...) AS T WHERE
                    // Category_ID=3". An empty filter leaves only a trailing space and counts
                    // every joined row.
                    sqlFilter = "WHERE " + sqlFilter;
                }
                string sql = SQL_GETLIST_CNT + " " + sqlFilter;
                // ExecuteScalar returns the single COUNT value, which is converted to int.
                return Convert.ToInt32(SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql));
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.AdZone.AdZone.GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 传入一个 entity实体,返回parameters数组
        /// </summary>
        /// <param name="entity">entity实体</param>
        /// <returns>返回paras数组</returns>
        private SqlParameter[] GetParameters(AdZoneInfo entity)
        {
            // Insert and Update both use this array. The names match the @ placeholders in both
            // statements, so the array order does not affect binding. All eight columns are always
            // sent, Zone_ID included.
            SqlParameter[] parms = {
                                      SQLHelper.MakeInParam("@Zone_ID", SqlDbType.Int, entity.Zone_ID),
                                      SQLHelper.MakeInParam("@Category_ID", SqlDbType.Int, entity.Category_ID),
                                      SQLHelper.MakeInParam("@Zone_Name", SqlDbType.VarChar, entity.Zone_Name),
                                      SQLHelper.MakeInParam("@Zone_Desc", SqlDbType.VarChar, entity.Zone_Desc),
                                      SQLHelper.MakeInParam("@Order_Index", SqlDbType.Int, entity.Order_Index),
                                      SQLHelper.MakeInParam("@AdCount", SqlDbType.Int, entity.AdCount),
                                      SQLHelper.MakeInParam("@DefaultAd", SqlDbType.VarChar, entity.DefaultAd),
                                      SQLHelper.MakeInParam("@DefaultAdLink", SqlDbType.VarChar, entity.DefaultAdLink)
                                      };
            return parms;
        }

        /// <summary>
        /// 传入主键值,返回parameters数组
        /// </summary>
        /// <param name="zone_ID">zone_ID字段的取值</param>
        /// <returns>返回paras数组</returns>
        private SqlParameter[] GetKeyParameter(int zone_ID)
        {
            // This is the single @Zone_ID parameter used by Delete, ExistsByID and GetEntity,
            // whose SQL all filter on Zone_ID.
            SqlParameter[] parms = {
                                 SQLHelper.MakeInParam("@Zone_ID", SqlDbType.Int, zone_ID),
                                 };
            return parms;
        }

        #endregion
    }
}
