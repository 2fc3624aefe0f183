/*
 * Reads and writes rows of the friendly-link category table, whose name carries the configured
 * table prefix, and runs every query as text SQL through SQLHelper except the paged list. Insert
 * and Update share one three-field parameter list from GetParameters, while Delete and GetEntity
 * bind only the key. The list and count methods take a filter and sort clause written by the
 * caller, refuse filters that open with WHERE or AND, and either splice them into SELECT text or
 * pass them to the shared paging procedure. Failures are rethrown as a new Exception carrying
 * CODE_PATH, the method name and the original message.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Modules.Portal.Core.Models.CM;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.Core.DataAccess.CM
{
    /// <summary>
    /// 友情链接分类表(FriendLinkCategories)数据访问类
    /// </summary>
    public class FriendlinkCategory : DAOBase
    {
        /// <summary>
        /// Prefix for every error message thrown from the catch blocks below.
        /// </summary>
        private const string CODE_PATH = "DAL.FriendlinkCategory.";
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        #region SQL语句定义
        private string SQL_INSERT = string.Concat("INSERT INTO ", Tb_Prefix, "FriendLinkCategories(Category_ID,Category_Name,LinkType)VALUES(@Category_ID,@Category_Name,@LinkType)");
        private string SQL_DELETE = string.Concat("DELETE FROM ", Tb_Prefix, "FriendLinkCategories WHERE Category_ID=@Category_ID");
        /// <summary>
        /// Sets Category_ID to its own value along with the other fields, so Update can bind the
        /// same three parameters that Insert does.
        /// </summary>
        private string SQL_UPDATE = string.Concat("UPDATE ", Tb_Prefix, "FriendLinkCategories SET Category_ID=@Category_ID,Category_Name=@Category_Name,LinkType=@LinkType WHERE Category_ID=@Category_ID");
        private string SQL_GETENTITY = string.Concat("SELECT * FROM ", Tb_Prefix, "FriendLinkCategories WHERE Category_ID=@Category_ID");
        private string SQL_EXISTS_BY_NAME = string.Concat("SELECT * FROM ", Tb_Prefix, "FriendLinkCategories WHERE Category_Name=@Category_Name");
        private string SQL_GETLIST = string.Concat("SELECT * FROM ", Tb_Prefix, "FriendLinkCategories");
        private string SQL_GETLIST_CNT = string.Concat("SELECT COUNT(*) FROM ", Tb_Prefix, "FriendLinkCategories");
        /// <summary>
        /// Same paging procedure name as in the article category class, with no configured prefix.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";
        #endregion

        /// <summary>
        /// Written by Insert and Update; each call replaces the previous array.
        /// </summary>
        SqlParameter[] parms;

        /// <summary>
        /// 插入业务对象
        /// </summary>
        /// <param name="entity"></param>
        public bool Insert(FriendlinkCategoryInfo entity)
        {
            try
            {
                parms = GetParameters(entity);
                // SQL_INSERT names Category_ID among its columns, so the caller's entity must
                // carry the id to store.
                int RID = SQLHelper.ExecuteNonQuery(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                // True when at least one row was affected.
                return (RID > 0) ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据指定项删除
        /// </summary>
        /// <returns></returns>
        public bool Delete(int category_ID)
        {
            try
            {
                SqlParameter[] parms = GetKeyParameter(category_ID);
                // Returns false when no row has the given id.
                int RID = SQLHelper.ExecuteNonQuery(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                return (RID > 0) ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新业务对象
        /// </summary>
        /// <param name="entity"></param>
        public bool Update(FriendlinkCategoryInfo entity)
        {
            try
            {
                parms = GetParameters(entity);
                // The WHERE clause matches the entity's own Category_ID, so the id itself cannot
                // be changed through this method.
                int RID = SQLHelper.ExecuteNonQuery(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                return (RID > 0) ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 判断是否存在指定名称的记录
        /// </summary>
        /// <param name="category_Name"></param>
        /// <returns></returns>
        public bool ExistsByName(string category_Name)
        {
            bool result = false;
            try
            {
                SqlParameter[] parms = new SqlParameter[] { SQLHelper.MakeInParam("@Category_Name", SqlDbType.VarChar, category_Name) };
                SqlDataReader dr = SQLHelper.ExecuteReader(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);
                // The first matching row settles the result; further rows with the same name
                // change nothing.
                if (dr.Read())
                {
                    result = true;
                }
                dr.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取业务信息实体类(根据业务ID)
        /// </summary>
        /// <param name="category_ID"></param>
        /// <returns></returns>
        public FriendlinkCategoryInfo GetEntity(int category_ID)
        {
            // Returned with default fields when no row matches, never null.
            FriendlinkCategoryInfo entity = new FriendlinkCategoryInfo();
            try
            {
                SqlParameter[] parms = GetKeyParameter(category_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
                if (dr.Read())
                {
                    // Read without DBNull checks: a null Category_ID makes Convert.ToInt32 throw,
                    // while null text becomes an empty string.
                    entity.Category_ID = Convert.ToInt32(dr["Category_ID"]);
                    entity.Category_Name = dr["Category_Name"].ToString();
                    entity.LinkType = dr["LinkType"].ToString();
                }
                dr.Close();
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据过滤条件串sqlFilter获取业务信息列表
        /// 返回DataTable
        /// </summary>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            // Upper-cased, trimmed copy used only for the prefix checks, which run outside the
            // try, so their messages reach the caller unwrapped.
            string _sql = sqlFilter.ToUpper().Trim();
            if (_sql.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (_sql.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            string sql = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // For example, filter "Category_ID>2" with no orderBy gives SELECT * FROM the
                // prefixed FriendLinkCategories table WHERE 1=1 AND Category_ID>2.
                sql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                sql += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, sql);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.GetDataList(...):" + ex.Message);
            }

        }

        /// <summary>
        ///  获取分页业务信息列表
        ///  返回DataTable
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            string _sql = sqlFilter.ToUpper().Trim();
            if (_sql.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (_sql.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // Same parameter set as the article category pager, with FriendLinkCategories as the
            // table and Category_ID as the key column.
            SqlParameter[] parms = new SqlParameter[] { 
            SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix+"FriendLinkCategories"),
            SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
            SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"Category_ID"),
            SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy ),
            SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int, currPage),
            SQLHelper.MakeInParam("@PageSize",SqlDbType.Int, pageSize)};
            try
            {
                // Unqualified ConnectionString here, unlike DBConfig.ConnectionString in the other
                // methods.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据过滤条件串sqlFilter获取业务信息总数
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
                string _sql = sqlFilter.ToUpper().Trim();
                // Inside the try, so a refused filter is rethrown with the CODE_PATH prefix and
                // the method name.
                if (_sql.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (_sql.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // Only "WHERE " is prepended here, without the 1=1 used by GetDataList; both
                    // forms select the same rows.
                    sqlFilter = "WHERE " + sqlFilter;
                }
                string sql = SQL_GETLIST_CNT + " " + sqlFilter;
                // The COUNT(*) scalar is unboxed straight to int.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.GetDataListCnt(...):" + ex.Message);
            }
        }

        #region 私有方法

        /// <summary>
        /// 参数数组
        /// </summary>
        /// <returns></returns>
        private SqlParameter[] GetParameters(FriendlinkCategoryInfo entity)
        {
            // Bound by name, so these three parameters serve both SQL_INSERT and SQL_UPDATE.
            SqlParameter[] parms = new SqlParameter[]{
			SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int,entity.Category_ID),
			SQLHelper.MakeInParam("@Category_Name",SqlDbType.VarChar,entity.Category_Name),
			SQLHelper.MakeInParam("@LinkType",SqlDbType.VarChar,entity.LinkType)};
            return parms;
        }

        /// <summary>
        /// Single key parameter used by Delete and GetEntity.
        /// </summary>
        private SqlParameter[] GetKeyParameter(int category_ID)
        {
            SqlParameter[] parms = new SqlParameter[]{
			SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int,category_ID)        
            };
            return parms;
        }

        #endregion

    }
}
