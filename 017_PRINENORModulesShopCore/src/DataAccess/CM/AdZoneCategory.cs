/*
 * Reads and writes rows of the prefixed AdZoneCategories table, mapping each row to and from an
 * AdZoneCategoryInfo. The single-row methods build named parameters through GetParameters or
 * GetKeyParameter and pass a fixed SQL string to SQLHelper. GetDataList and GetDataListCnt append
 * caller filter and sort text to a plain table query, and the paged GetDataList hands the table
 * name to the same stored procedure AdZone uses. The methods follow the same pattern as AdZone but
 * without a join.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Models.CM;
using AdZoneCategoryInfo = PRINENOR.Modules.Portal.Core.Models.CM.AdZoneCategoryInfo;

namespace PRINENOR.Modules.Shop.Core.DataAccess.CM
{
    /// <summary>
    /// AdZoneCategory数据访问类。
    /// 该数据表用于对广告区域的分类
    /// </summary>
    public class AdZoneCategory : DAOBase
    {
        #region < Constructor and Fields > -------

        private const string CODE_PATH = "DAL.AdZoneCategory.";

        public AdZoneCategory() { }

        //写在这里的主要目的是：
        //1为便于对该对象进行修改，如增加前缀Cia_，可以直接在这部分实现
        //2便于后面的函数使用(代码见SQL_INSERT)
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        #endregion

        #region < SqlString and StoredProcedures Define > ------------

        /// <summary>
        /// The static Tb_Prefix is set before this instance field is built, so the prefix is in
        /// place. Category_ID is listed explicitly, so a new row takes its key from the entity.
        /// </summary>
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "AdZoneCategories(Category_ID,Category_Name,Order_Index,AdPositionCount,AdCount)"
                                                   + "VALUES(@Category_ID,@Category_Name,@Order_Index,@AdPositionCount,@AdCount)";

        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "AdZoneCategories WHERE Category_ID=@Category_ID";

        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "AdZoneCategories SET "
                                                   + "Category_ID=@Category_ID,"
                                                   + "Category_Name=@Category_Name,"
                                                   + "Order_Index=@Order_Index,"
                                                   + "AdPositionCount=@AdPositionCount,"
                                                   + "AdCount=@AdCount "
                                                   + "WHERE Category_ID=@Category_ID";

        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "AdZoneCategories WHERE Category_ID=@Category_ID";

        /// <summary>
        /// The text is the same as SQL_GETENTITY; ExistsByID only checks whether a row comes back.
        /// </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "AdZoneCategories WHERE Category_ID=@Category_ID";

        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "AdZoneCategories WHERE Category_Name=@Category_Name";

        /// <summary>
        /// There is no join here, so filter and sort text may name only AdZoneCategories columns.
        /// </summary>
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "AdZoneCategories";

        /// <summary>
        /// This counts over the same table as SQL_GETLIST, so the same filter gives a matching
        /// count.
        /// </summary>
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "AdZoneCategories";
        
        private string PRO_GETLIST="va_Pager201301";
        #endregion

        #region < Methods of Instance > --------------

        /// <summary>
        /// Insert and Update store their arrays here; the other methods declare a local of the same
        /// name that hides this field.
        /// </summary>
        private SqlParameter[] parms;

        /// <summary>
        /// 向数据库中增加一个 entity实体。
        /// </summary>
        /// <param name="entity">entity实体</param>
        /// <returns>增加成功返回true，否则返回false。</returns>
        public bool Insert(AdZoneCategoryInfo entity)
        {
            try
            { 
                parms = this.GetParameters(entity);
                int rows = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                // One inserted row gives true. A database error thrown during the call goes to the
                // catch and is rethrown rather than returned as false.
                return (rows > 0 ) ? true : false;
            }
            catch(Exception ex)
            {
                // Only the message text survives, after the
                // "DAL.AdZoneCategory.AdZoneCategory.Insert(...):" prefix; no inner exception is
                // attached.
                throw new Exception("DAL.AdZoneCategory.AdZoneCategory.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除 Category_ID=category_ID 的一条记录
        /// </summary>
        /// <param name="category_ID">category_ID字段的取值</param>
        /// <returns>删除成功返回true，否则返回false。</returns>
        public bool Delete(int category_ID)
        {
            try
            {
                SqlParameter[] parms = this.GetKeyParameter( category_ID);
                int rows = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                // If no category has this ID, 0 rows are affected and the result is false without
                // an error.
                return (rows > 0) ? true : false;
            }
            catch(Exception ex)
            {
                throw new Exception("DAL.AdZoneCategory.AdZoneCategory.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新一个 entity实体。
        /// </summary>
        /// <param name="entity">entity实体</param>
        /// <returns>更新成功返回true，否则返回false。</returns>
        public bool Update(AdZoneCategoryInfo entity)
        {
            try
            { 
                parms = this.GetParameters(entity);
                int rows = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                // If no row has the entity's Category_ID, 0 rows are updated and the result is
                // false; nothing is inserted.
                return (rows > 0) ? true : false;
            }
            catch(Exception ex)
            {
                throw new Exception("DAL.AdZoneCategory.AdZoneCategory.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 判断是否已存在 Category_ID=category_ID 的一条记录？
        /// 存在返回true；否则返回false。
        /// </summary>
        /// <param name="category_ID">category_ID字段的取值</param>
        /// <returns>存在返回true；否则返回false。</returns>
        public bool ExistsByID(int category_ID)
        {
            bool result = false;
            try
            {
                SqlParameter[] parms = this.GetKeyParameter( category_ID);
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
                // One Read is enough: any matching row gives true.
                if (reader.Read())
                {
                    result = true;
                }
                reader.Close();
                return result;
            }
            catch(Exception ex)
            {
                throw new Exception("DAL.AdZoneCategory.AdZoneCategory.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 判断是否已存在 Category_Name=category_Name 的一条记录？
        /// 存在返回true；否则返回false。
        /// </summary>
        /// <param name="category_Name">category_Name字段的取值</param>
        /// <returns>存在返回true；否则返回false。</returns>
        public bool ExistsByName(string category_Name)
        {
            bool result = false;
            try
            {
                // Whether this match ignores case depends on the column's collation in SQL, not on
                // this code.
                SqlParameter[] parms = new SqlParameter[1]{SQLHelper.MakeInParam("@Category_Name", SqlDbType.VarChar, category_Name)};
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
                throw new Exception("DAL.AdZoneCategory.AdZoneCategory.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获得 Category_ID=category_ID 的一个 entity实体。
        /// </summary>
        /// <param name="category_ID">category_ID字段的取值</param>
        /// <returns>entity实体</returns>
        public AdZoneCategoryInfo GetEntity(int category_ID)
        {
            // The object is created up front, so an unknown ID returns an object with default
            // field values instead of null.
            AdZoneCategoryInfo myEntityInfo = new AdZoneCategoryInfo();
            try
            {
                SqlParameter[] parms = this.GetKeyParameter( category_ID);
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
                if (reader.Read())
                {
                    // Convert.ToInt32 throws on DBNull, while Convert.ToString returns "" for it.
                    // A null count or index column fails the call, but a null name comes back
                    // empty.
                    myEntityInfo.Category_ID = Convert.ToInt32(reader["Category_ID"]);
                    myEntityInfo.Category_Name =Convert.ToString(reader["Category_Name"]);
                    myEntityInfo.Order_Index = Convert.ToInt32(reader["Order_Index"]);
                    myEntityInfo.AdPositionCount = Convert.ToInt32(reader["AdPositionCount"]);
                    myEntityInfo.AdCount = Convert.ToInt32(reader["AdCount"]);
                }
                reader.Close();
                return myEntityInfo;
            }
            catch(Exception ex)
            {
                throw new Exception("DAL.AdZoneCategory.AdZoneCategory.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 依据筛选条件sqlFilter获得排序后的数据表
        /// </summary>
        /// <param name="sqlFilter">Sql的筛选条件（注：不能以"where"和"and"开头）</param>
        /// <param name="orderBy">排序</param>
        /// <returns>返回DataTable</returns>
        public DataTable GetDataList(string sqlFilter,string orderBy)
        {
            // A null filter is handled like an empty one.
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            // The upper-cased, trimmed text is tested, so "  Where" and "and" prefixes are
            // rejected in any letter case, because WHERE 1=1 AND is added below.
            string testStr = sqlFilter.ToUpper().Trim();
            if (testStr.StartsWith("WHERE"))
            {
                // This is thrown outside the try, so the message reaches the caller without the
                // method-name prefix.
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (testStr.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            string sql = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // The filter "Order_Index>0" produces "SELECT * FROM AdZoneCategories WHERE 1=1
                // AND Order_Index>0", with the prefix before the table name.
                sql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                // This is added only when orderBy is non-empty; otherwise the database chooses the
                // row order.
                sql += " ORDER BY " + orderBy;
            }
            try
            {
                // No parameters are passed: the filter and sort are inside the SQL text.
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.AdZoneCategory.AdZoneCategory.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Fetches one page of categories through the stored procedure. This method checks the
        /// filter and packs the arguments; page numbering and how the filter is applied are decided
        /// by the procedure.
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
            
            // A plain prefixed table name is passed here, unlike the parenthesized query in
            // AdZone. Category_ID is the key column, and the filter goes without any WHERE prefix.
            SqlParameter[] parms = {
                                   SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix + "AdZoneCategories"),
                                   SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                                   SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "Category_ID"),
                                   SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
                                   SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                                   SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
                                   };
           

            try
            {
                // This uses the inherited ConnectionString member rather than
                // DBConfig.ConnectionString.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString,CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.AdZoneCategory.AdZoneCategory.GetDataList(...):" + ex.Message);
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
                // These checks sit inside the try, so a rejected filter comes back with the
                // GetDataListCnt prefix added by the catch.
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
                    // "Order_Index>0" becomes "SELECT COUNT(*) FROM AdZoneCategories WHERE
                    // Order_Index>0". An empty filter counts all rows.
                    sqlFilter = "WHERE " + sqlFilter;
                }
                string sql = SQL_GETLIST_CNT + " " + sqlFilter;
                // ExecuteScalar's single COUNT value is converted to int.
                return Convert.ToInt32(SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql));
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.AdZoneCategory.AdZoneCategory.GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 传入一个 entity实体,返回parameters数组
        /// </summary>
        /// <param name="entity">entity实体</param>
        /// <returns>返回paras数组</returns>
        private SqlParameter[] GetParameters(AdZoneCategoryInfo entity)
        {
            // Insert and Update both use this array. Binding is by the @ names, so the order here
            // does not matter, and all five columns are always sent.
            SqlParameter[] parms = {
                                      SQLHelper.MakeInParam("@Category_ID", SqlDbType.Int, entity.Category_ID),
                                      SQLHelper.MakeInParam("@Category_Name", SqlDbType.VarChar, entity.Category_Name),
                                      SQLHelper.MakeInParam("@Order_Index", SqlDbType.Int, entity.Order_Index),
                                      SQLHelper.MakeInParam("@AdPositionCount", SqlDbType.Int, entity.AdPositionCount),
                                      SQLHelper.MakeInParam("@AdCount", SqlDbType.Int, entity.AdCount)
                                      };
            return parms;
        }

        /// <summary>
        /// 传入主键值,返回parameters数组
        /// </summary>
        /// <param name="category_ID">category_ID字段的取值</param>
        /// <returns>返回paras数组</returns>
        private SqlParameter[] GetKeyParameter(int category_ID)
        {
            // This is the single @Category_ID parameter shared by Delete, ExistsByID and
            // GetEntity.
            SqlParameter[] parms = {
                                 SQLHelper.MakeInParam("@Category_ID", SqlDbType.Int, category_ID),
                                 };
            return parms;
        }

        #endregion
    }
}
