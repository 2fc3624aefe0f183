/*
 * Reads and writes rows of the prefixed AdZoneCategories table, whose Category_ID is the value
 * that zone rows join on. Insert and Update map an AdZoneCategoryInfo onto five named parameters
 * through GetParameters, and Delete, ExistsByID and GetEntity share the single key parameter from
 * GetKeyParameter. The unpaged list and the count build plain SQL text over this table alone. The
 * paged list instead passes the bare table name to the va_Pager201301 stored procedure. Errors
 * raised inside the try blocks are rethrown as plain Exceptions whose message starts with
 * CODE_PATH and the method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Modules.Portal.Core.Models.CM;

namespace PRINENOR.Modules.Portal.Core.DataAccess.CM
{
    /// <summary>
    /// 广告版位分类数据访问类
    /// </summary>
    public class AdZoneCategory : DAOBase
    {
        /// <summary>
        /// Joined with "AdZoneCategory.&lt;method&gt;(...):" at the head of every wrapped error
        /// message.
        /// </summary>
        private const string CODE_PATH = "DAL.AdZoneCategory.";
        /// <summary>
        /// Overwritten by Insert and Update on each call; the paged GetDataList hides it with a
        /// local array of the same name.
        /// </summary>
        private SqlParameter[] parms;
        /// <summary>
        /// Read once at type initialisation, before the instance SQL strings below are built from
        /// it.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        #region SQL详情

        /// <summary>
        /// Category_ID comes from the entity, so the caller sets the key. AdPositionCount and
        /// AdCount are stored exactly as given; nothing here recomputes them from zone rows.
        /// </summary>
        string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "AdZoneCategories(Category_ID,Category_Name,Order_Index,AdPositionCount,AdCount)" +
                           "VALUES(@Category_ID,@Category_Name,@Order_Index,@AdPositionCount,@AdCount)";

        string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "AdZoneCategories WHERE Category_ID=@Category_ID";

        /// <summary>
        /// The key is set to its own matched value, so an update cannot move a category to another
        /// Category_ID.
        /// </summary>
        string SQL_UPDATE = "UPDATE " + Tb_Prefix + "AdZoneCategories SET Category_ID=@Category_ID,Category_Name=@Category_Name,Order_Index=@Order_Index,AdPositionCount=@AdPositionCount,AdCount=@AdCount WHERE Category_ID=@Category_ID";

        string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "AdZoneCategories WHERE Category_ID=@Category_ID";

        string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "AdZoneCategories WHERE Category_ID=@Category_ID";

        /// <summary>
        /// Only the first row is read, so duplicate names still yield true.
        /// </summary>
        string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "AdZoneCategories WHERE Category_Name=@Category_Name";

        /// <summary>
        /// Filters and ORDER BY are appended straight to this text, so they name this table's
        /// columns directly; unlike the zone list, there is no join here.
        /// </summary>
        string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "AdZoneCategories";

        /// <summary>
        /// Must use the same FROM clause as SQL_GETLIST so that GetDataListCnt agrees with the
        /// unpaged list.
        /// </summary>
        string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "AdZoneCategories";

        string PRO_GETLIST = "va_Pager201301";

        #endregion

        #region 新增

        /// <summary>
        /// 新增
        /// </summary>
        public bool Insert(AdZoneCategoryInfo entity)
        {
            try
            {
                parms = GetParameters(entity);
                int val = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                // True only when the helper reports at least one affected row.
                return val > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.Insert(...):" + ex.Message);
            }
        }

        #endregion

        #region 删除

        /// <summary>
        /// 删除
        /// </summary>
        public bool Delete(int category_ID)
        {
            try
            {
                SqlParameter[] param = GetKeyParameter(category_ID);
                int val = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, param);
                // Returns false without an exception when no category has this ID.
                return val > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.Delete(...):" + ex.Message);
            }
        }

        #endregion

        #region 修改

        /// <summary>
        /// 修改
        /// </summary>
        public bool Update(AdZoneCategoryInfo entity)
        {
            try
            {
                parms = GetParameters(entity);
                int val = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                // False when the entity's Category_ID matches no row.
                return val > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.Update(...):" + ex.Message);
            }
        }
        #endregion

        #region 判断是否存在

        /// <summary>
        /// 按ID判断是否存在
        /// </summary>
        public bool ExistsByID(int category_ID)
        {
            bool flag = false;
            try
            {
                SqlParameter[] param = GetKeyParameter(category_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, param);
                // Only the presence of a first row counts; the selected columns are never read.
                if (dr.Read())
                {
                    flag = true;
                }
                dr.Close();
                return flag;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 按名称判断是否存在
        /// </summary>
        public bool ExistsByName(string category_Name)
        {
            bool flag = false;
            try
            {
                SqlParameter[] param = { SQLHelper.MakeInParam("@Category_Name", SqlDbType.VarChar, category_Name) };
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
                throw new Exception(CODE_PATH + "AdZoneCategory.ExistsByName(...):" + ex.Message);
            }
        }

        #endregion

        #region 获取实体

        /// <summary>
        /// 获取实体
        /// </summary>
        public AdZoneCategoryInfo GetEntity(int category_ID)
        {
            // Returned blank instead of null when no row matches, so callers must inspect its
            // fields to tell a miss from a hit.
            AdZoneCategoryInfo entity = new AdZoneCategoryInfo();
            try
            {
                SqlParameter[] param = GetKeyParameter(category_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, param);
                if (dr.Read())
                {
                    // Convert.ToInt32 throws on a DBNull value and the failure is rewrapped below,
                    // whereas a null Category_Name simply becomes an empty string.
                    entity.Category_ID = Convert.ToInt32(dr["Category_ID"]);
                    entity.Category_Name = dr["Category_Name"].ToString();
                    entity.Order_Index = Convert.ToInt32(dr["Order_Index"]);
                    entity.AdPositionCount = Convert.ToInt32(dr["AdPositionCount"]);
                    entity.AdCount = Convert.ToInt32(dr["AdCount"]);
                }
                dr.Close();
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.GetEntity(...):" + ex.Message);
            }
        }
        #endregion

        #region 获取列表

        /// <summary>
        /// 获取列表
        /// </summary>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // Null becomes empty, which means no filter. A trimmed, upper-cased filter that starts
            // with WHERE or AND is rejected before the try, so these messages reach the caller
            // unwrapped.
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
                // For example, "Order_Index>0" with orderBy "Order_Index" yields "SELECT * FROM
                // <prefix>AdZoneCategories WHERE 1=1 AND Order_Index>0 ORDER BY Order_Index".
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
                throw new Exception(CODE_PATH + "AdZoneCategory.GetDataList(...):" + ex.Message);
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
            SqlParameter[] parms = {
                SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix+"AdZoneCategories"),
                SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "Category_ID"),
                SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
                SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
            };
            try
            {
                // The procedure receives the bare prefixed table name, with Category_ID as the key
                // field. This call uses the inherited ConnectionString member instead of
                // DBConfig.ConnectionString.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.GetDataList(...):" + ex.Message);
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
                // Same checks as GetDataList, but inside the try, so their messages come back
                // wrapped with the CODE_PATH prefix.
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
                    sqlFilter = "WHERE " + sqlFilter;
                }
                // For example, "Order_Index>0" gives "SELECT COUNT(*) FROM
                // <prefix>AdZoneCategories WHERE Order_Index>0". An empty filter just leaves a
                // trailing space.
                string sql = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) returns an int, so the cast unboxes the scalar directly.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.GetDataListCnt(...):" + ex.Message);
            }
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 获取参数结构
        /// </summary>
        private SqlParameter[] GetParameters(AdZoneCategoryInfo entity)
        {
            // The parameters bind by name with CommandType.Text, so each name must match the
            // placeholders in SQL_INSERT and SQL_UPDATE exactly.
            SqlParameter[] parms = {
                SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int,entity.Category_ID),
                SQLHelper.MakeInParam("@Category_Name",SqlDbType.VarChar,entity.Category_Name),
                SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,entity.Order_Index),
                SQLHelper.MakeInParam("@AdPositionCount",SqlDbType.Int,entity.AdPositionCount),
                SQLHelper.MakeInParam("@AdCount",SqlDbType.Int,entity.AdCount)
            };
            return parms;
        }

        /// <summary>
        /// Builds a fresh one-element array on every call for the statements that filter only on
        /// Category_ID.
        /// </summary>
        private SqlParameter[] GetKeyParameter(int category_ID)
        {
            SqlParameter[] parms = 
            {
                 SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int,category_ID)
            };
            return parms;
        }

        #endregion
    }
}
