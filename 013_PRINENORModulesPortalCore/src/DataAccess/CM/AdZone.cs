/*
 * Reads and writes rows of the prefixed AdZones table through SQLHelper calls, each of which is
 * given the statement, the command type and its parameters. Insert and Update map an AdZoneInfo
 * onto eight named parameters through GetParameters, while Delete, ExistsByID and GetEntity share
 * the single key parameter built by GetKeyParameter. Listing joins each zone to its
 * AdZoneCategories row so results carry Category_Name. The unpaged list and the count run that
 * join as inline text, and the paged list passes it as a parenthesised table to the va_Pager201301
 * stored procedure. Errors raised inside the try blocks are rethrown as plain Exceptions whose
 * message starts with CODE_PATH and the method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using PRINENOR.Utils;
using PRINENOR.FX.Core;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Modules.Portal.Core.Models.CM;

namespace PRINENOR.Modules.Portal.Core.DataAccess.CM
{
    /// <summary>
    /// 广告版位数据访问类
    /// </summary>
    public class AdZone : DAOBase
    {
        /// <summary>
        /// Joined with "AdZone.&lt;method&gt;(...):" in front of the original message, so a failed
        /// insert reports "DAL.AdZone.AdZone.Insert(...):" followed by the database text.
        /// </summary>
        private const string CODE_PATH = "DAL.AdZone.";
        /// <summary>
        /// Overwritten by Insert, Update and UpdateImage on every call; the paged GetDataList
        /// declares a local array of the same name that hides this field.
        /// </summary>
        private SqlParameter[] parms;
        /// <summary>
        /// Copied once when the type initialises, before any instance field below is built, so
        /// every SQL string embeds the prefix that was current at that moment.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        #region SQL详情

        /// <summary>
        /// Zone_ID is written from the entity like every other column, so the caller must set the
        /// key before calling Insert.
        /// </summary>
        string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "AdZones(Zone_ID,Category_ID,Zone_Name,Zone_Desc,Order_Index,AdCount,DefaultAd,DefaultAdLink)" +
                           "VALUES(@Zone_ID,@Category_ID,@Zone_Name,@Zone_Desc,@Order_Index,@AdCount,@DefaultAd,@DefaultAdLink)";

        string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "AdZones WHERE Zone_ID=@Zone_ID";

        /// <summary>
        /// Zone_ID is both set and matched by the same parameter, so an update cannot move a row to
        /// a new key; changing Zone_ID on the entity only changes which row is targeted.
        /// </summary>
        string SQL_UPDATE = "UPDATE " + Tb_Prefix + "AdZones SET Zone_ID=@Zone_ID,Category_ID=@Category_ID,Zone_Name=@Zone_Name,Zone_Desc=@Zone_Desc,Order_Index=@Order_Index,AdCount=@AdCount,DefaultAd=@DefaultAd,DefaultAdLink=@DefaultAdLink WHERE Zone_ID=@Zone_ID";

        string SQL_UPDATE_IMAGE = "UPDATE " + Tb_Prefix + "AdZones SET DefaultAd=@DefaultAd WHERE Zone_ID=@Zone_ID";

        string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "AdZones WHERE Zone_ID=@Zone_ID";

        /// <summary>
        /// Same text as SQL_GETENTITY; ExistsByID only checks whether a first row comes back and
        /// never reads its columns.
        /// </summary>
        string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "AdZones WHERE Zone_ID=@Zone_ID";

        string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "AdZones WHERE Zone_Name=@Zone_Name";

        /// <summary>
        /// Because this is an inner join, a zone whose Category_ID has no category row is left out
        /// of lists and counts. Wrapping the join as T lets filters and ORDER BY name Category_Name
        /// and any zone column without an alias.
        /// </summary>
        string SQL_GETLIST = "SELECT * FROM (SELECT zone.*,cat.Category_Name FROM " + Tb_Prefix + "AdZones zone "
                            + "INNER JOIN " + Tb_Prefix + "AdZoneCategories cat ON zone.Category_ID=cat.Category_ID"
                            + ") AS T";

        /// <summary>
        /// Must keep the same join as SQL_GETLIST, or GetDataListCnt would count a different set of
        /// rows than the lists return.
        /// </summary>
        string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM (SELECT zone.*,cat.Category_Name FROM " + Tb_Prefix + "AdZones zone "
                            + "INNER JOIN " + Tb_Prefix + "AdZoneCategories cat ON zone.Category_ID=cat.Category_ID"
                            + ") AS T";

        string PRO_GETLIST = "va_Pager201301";

        #endregion

        #region 新增

        /// <summary>
        /// 新增
        /// </summary>
        public bool Insert(AdZoneInfo entity)
        {
            try
            {
                // The parameter names built here must match the placeholders in SQL_INSERT one for
                // one.
                parms = GetParameters(entity);
                int val = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                // True only when the helper reports at least one affected row.
                return val > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.Insert(...):" + ex.Message);
            }
        }

        #endregion

        #region 删除

        /// <summary>
        /// 删除
        /// </summary>
        public bool Delete(int zone_ID)
        {
            try
            {
                SqlParameter[] param = GetKeyParameter(zone_ID);
                int val = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, param);
                // Returns false without an exception when no row has this Zone_ID.
                return val > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.Delete(...):" + ex.Message);
            }
        }

        #endregion

        #region 修改

        /// <summary>
        /// 修改
        /// </summary>
        public bool Update(AdZoneInfo entity)
        {
            try
            {
                parms = GetParameters(entity);
                int val = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                // False when no row matches entity.Zone_ID, since the WHERE clause uses the
                // entity's own key.
                return val > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Rewrites only the DefaultAd column of the zone whose ID arrives as text in key. A key
        /// that int.Parse rejects, such as "abc" or an empty string, throws inside the try and
        /// comes back wrapped just like a database error.
        /// </summary>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                this.parms = new SqlParameter[] { SQLHelper.MakeInParam("@DefaultAd", SqlDbType.VarChar, (value)), SQLHelper.MakeInParam("@Zone_ID", SqlDbType.Int, int.Parse(key)) };
                int num = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_IMAGE, this.parms);
                return (num > 0);
            }
            catch (Exception exception)
            {
                throw new Exception("DAL.AdZone.AdZone.UpdateImage(...):" + exception.Message);
            }
        }

        #endregion

        #region 判断是否存在

        /// <summary>
        /// 按ID判断是否存在
        /// </summary>
        public bool ExistsByID(int zone_ID)
        {
            bool flag = false;
            try
            {
                SqlParameter[] param = GetKeyParameter(zone_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, param);
                // One row is enough; only the presence of a first row decides the result.
                if (dr.Read())
                {
                    flag = true;
                }
                dr.Close();
                return flag;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 按名称判断是否存在
        /// </summary>
        public bool ExistsByName(string zone_Name)
        {
            bool flag = false;
            try
            {
                // Matching follows the column's collation in the database, so whether "Top" equals
                // "top" is decided there, not here.
                SqlParameter[] param = { SQLHelper.MakeInParam("@Zone_Name", SqlDbType.VarChar, zone_Name) };
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, param);
                if (dr.Read())
                {
                    flag = true;
                }
                dr.Close();
                return flag;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.ExistsByName(...):" + ex.Message);
            }
        }

        #endregion

        #region 获取实体

        /// <summary>
        /// 获取实体
        /// </summary>
        public AdZoneInfo GetEntity(int zone_ID)
        {
            // Created before the query, so when no row matches, the method returns this blank
            // entity instead of null; callers must inspect its fields to tell a miss from a hit.
            AdZoneInfo entity = new AdZoneInfo();
            try
            {
                SqlParameter[] param = GetKeyParameter(zone_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, param);
                if (dr.Read())
                {
                    // Convert.ToInt32 throws on a DBNull value, while the ToString calls below
                    // turn DBNull into an empty string. A null integer column therefore fails the
                    // whole read, but a null text column does not.
                    entity.Zone_ID = Convert.ToInt32(dr["Zone_ID"]);
                    entity.Category_ID = Convert.ToInt32(dr["Category_ID"]);
                    entity.Zone_Name = dr["Zone_Name"].ToString();
                    entity.Zone_Desc = dr["Zone_Desc"].ToString();
                    entity.Order_Index = Convert.ToInt32(dr["Order_Index"]);
                    entity.AdCount = Convert.ToInt32(dr["AdCount"]);
                    entity.DefaultAd = dr["DefaultAd"].ToString();
                    entity.DefaultAdLink = dr["DefaultAdLink"].ToString();
                }
                dr.Close();
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.GetEntity(...):" + ex.Message);
            }
        }

        #endregion

        #region 获取列表

        /// <summary>
        /// 获取列表
        /// </summary>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // Null and empty both mean no filter. The prefix check runs on the trimmed upper-case
            // text and outside the try, so these two messages reach the caller unwrapped. Only the
            // leading letters are tested, so "and Zone_ID=1" is rejected, and so is any filter
            // whose text begins with AND.
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            string sql_trim = sqlFilter.ToUpper().Trim();
            if (sql_trim.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (sql_trim.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            string sql = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // The filter lands after the derived table T. For example, "Category_ID=2" with
                // orderBy "Order_Index" gives "...) AS T WHERE 1=1 AND Category_ID=2 ORDER BY
                // Order_Index".
                sql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                sql += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);
                // Only the first result table is returned.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            string sql_trim = sqlFilter.ToUpper().Trim();
            if (sql_trim.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (sql_trim.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            //注意:在TableName中请务必将SelectFields必需字段添加完整
            string tableName = "(" + SQL_GETLIST + ")";

            // The whole join is passed in parentheses as the table name, with Zone_ID as the key
            // field. The filter and the sort order travel as separate procedure parameters instead
            // of being appended to the SQL text.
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
                // Uses the inherited ConnectionString member, not DBConfig.ConnectionString as the
                // text queries do.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.GetDataList(...):" + ex.Message);
            }
        }

        #endregion

        #region 获取列表记录数

        /// <summary>
        /// 获取列表记录数
        /// </summary>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Same prefix checks as GetDataList, but here they run inside the try, so their
                // messages come back wrapped with the CODE_PATH prefix.
                sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
                string sql_trim = sqlFilter.ToUpper().Trim();
                if (sql_trim.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                else if (sql_trim.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // For example, "Category_ID=2" yields "SELECT COUNT(*) FROM (...) AS T WHERE
                    // Category_ID=2". With no filter, the statement just ends in a trailing space.
                    sqlFilter = "WHERE " + sqlFilter;
                }
                string sql = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) returns an int, so the cast unboxes the scalar directly; like the paged
                // list, this uses the inherited ConnectionString.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.GetDataListCnt(...):" + ex.Message);
            }
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 获取参数结构
        /// </summary>
        private SqlParameter[] GetParameters(AdZoneInfo entity)
        {
            // With CommandType.Text the parameters bind by name, so their order here does not
            // matter, but each name must match SQL_INSERT and SQL_UPDATE exactly.
            SqlParameter[] parms = {
                SQLHelper.MakeInParam("@Zone_ID",SqlDbType.Int,entity.Zone_ID),
                SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int,entity.Category_ID),
                SQLHelper.MakeInParam("@Zone_Name",SqlDbType.VarChar,entity.Zone_Name),
                SQLHelper.MakeInParam("@Zone_Desc",SqlDbType.VarChar,entity.Zone_Desc),
                SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,entity.Order_Index),
                SQLHelper.MakeInParam("@AdCount",SqlDbType.Int,entity.AdCount),
                SQLHelper.MakeInParam("@DefaultAd",SqlDbType.VarChar,entity.DefaultAd),
                SQLHelper.MakeInParam("@DefaultAdLink",SqlDbType.VarChar,entity.DefaultAdLink)
            };
            return parms;
        }

        /// <summary>
        /// Each call builds a new one-element array, so Delete, ExistsByID and GetEntity never
        /// share parameter objects.
        /// </summary>
        private SqlParameter[] GetKeyParameter(int zone_ID)
        {
            SqlParameter[] parms = 
            {
                 SQLHelper.MakeInParam("@Zone_ID",SqlDbType.Int,zone_ID)
            };
            return parms;
        }

        #endregion
    }
}
