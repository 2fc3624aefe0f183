/*
 * Reads and writes rows of the article category table, whose name carries the configured table
 * prefix, through SQLHelper. Insert, Delete and Update call stored procedures named with
 * DBConfig.Sp_Prefix. Order-index updates, existence checks, single-row fetches and list queries
 * send text SQL instead. The list methods take a filter fragment and a sort clause written by the
 * caller, refuse filters that open with WHERE or AND, and either splice them into SELECT text or
 * pass them to a shared paging procedure. Rows come back as filled ArticleCategoryInfo objects or
 * as DataTables, and ConvertDataRowToEntity turns DataTable rows into entities one at a time.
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
    /// 系统模块->文章分类表(CM_ArticleCategories)数据访问类
    /// Create date: 2014/11/05 20:24:45
    /// </summary>
    public class ArticleCategory : DAOBase
    {
        /// <summary>
        /// Prefix for error messages: each catch block puts it before the method name and the
        /// caught message, e.g. "DAL.ArticleCategory.ArticleCategory.Insert(...):" followed by the
        /// database error text.
        /// </summary>
        private const string CODE_PATH = "DAL.ArticleCategory.";
        /// <summary>
        /// Read from DBConfig once, when the class is first used, and placed in front of every
        /// table name below, so all SQL strings follow the configured prefix.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        #region SQL语句定义
        private string SQL_INSERT = string.Concat("INSERT INTO ", Tb_Prefix, "CM_ArticleCategories(Category_ID,Parent_ID,Category_Path,Category_Level,IsLastNode,Category_Name,Category_ENName,Order_Index,Category_Image)VALUES(@Category_ID,@Parent_ID,@Category_Path,@Category_Level,@IsLastNode,@Category_Name,@Category_ENName,@Order_Index,@Category_Image)");
        private string SQL_DELETE = string.Concat("DELETE FROM ", Tb_Prefix, "CM_ArticleCategories WHERE Category_ID=@Category_ID");
        private string SQL_UPDATE = string.Concat("UPDATE ", Tb_Prefix, "CM_ArticleCategories SET Category_ID=@Category_ID,Parent_ID=@Parent_ID,Category_Path=@Category_Path,Category_Level=@Category_Level,IsLastNode=@IsLastNode,Category_Name=@Category_Name,Category_ENName=@Category_ENName,Order_Index=@Order_Index,Category_Image=@Category_Image WHERE Category_ID=@Category_ID");
        /// <summary>
        /// Used by UpdateOrderIndex; it changes only Order_Index, so reordering leaves every other
        /// column as it was.
        /// </summary>
        private string SQL_UPDATE_ORDERINDEX = string.Concat("Update ", Tb_Prefix, "CM_ArticleCategories SET Order_Index=@Order_Index WHERE Category_ID=@Category_ID");
        private string SQL_GETENTITY = string.Concat("SELECT * FROM ", Tb_Prefix, "CM_ArticleCategories WHERE Category_ID=@Category_ID");
        private string SQL_EXISTS_BY_ID = string.Concat("SELECT * FROM ", Tb_Prefix, "CM_ArticleCategories WHERE Category_ID=@Category_ID");
        private string SQL_EXISTS_BY_NAME = string.Concat("SELECT * FROM ", Tb_Prefix, "CM_ArticleCategories WHERE Category_Name=@Category_Name");
        private string SQL_GETLIST = string.Concat("SELECT * FROM ", Tb_Prefix, "CM_ArticleCategories");
        private string SQL_GETLIST_CNT = string.Concat("SELECT COUNT(*) FROM ", Tb_Prefix, "CM_ArticleCategories");
        /// <summary>
        /// The {0} placeholder is filled with the row count by GetTopXDataList through
        /// String.Format.
        /// </summary>
        private string SQL_GET_TOPX_LIST = string.Concat("SELECT TOP {0} * FROM ", Tb_Prefix, "CM_ArticleCategories");
        /// <summary>
        /// Paging procedure called by the paged GetDataList; unlike the three names below it gets
        /// no configured prefix.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";
        /// <summary>
        /// Insert, Delete and Update call these procedures instead of running the SQL text above.
        /// </summary>
        private string PRO_INSERT = string.Concat(DBConfig.Sp_Prefix,"CM_ArticleCategory_Add");
        private string PRO_DELETE = string.Concat(DBConfig.Sp_Prefix, "CM_ArticleCategory_DELETE");
        private string PRO_UPDATE = string.Concat(DBConfig.Sp_Prefix, "CM_ArticleCategory_UPDATE");
        #endregion

        /// <summary>
        /// Instance field written by Insert, Update and UpdateOrderIndex, where each call replaces
        /// the array left by an earlier call; the other methods declare a local array of the same
        /// name.
        /// </summary>
        SqlParameter[] parms;

        /// <summary>
        /// 插入业务对象
        /// </summary>
        /// <param name="entity"></param>
        public bool Insert(ArticleCategoryInfo entity)
        {
            try
            {
                // All nine entity columns go to the insert procedure, including Category_ID,
                // Category_Path and Category_Level, so the caller fills them before calling.
                parms = GetParameters(entity);

                int RID = SQLHelper.ExecuteNonQuery(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.StoredProcedure, PRO_INSERT, parms);
                // True when the reported affected-row count is above zero; a zero count returns
                // false rather than throwing.
                return (RID > 0) ? true : false;
            }
            catch (Exception ex)
            {
                // Only the message text of the caught exception is carried into the new one.
                throw new Exception(CODE_PATH + "ArticleCategory.Insert(...):" + ex.Message);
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
                // The delete procedure receives Category_ID and nothing else.
                SqlParameter[] parms = GetKeyParameter(category_ID);
                int RID = SQLHelper.ExecuteNonQuery(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.StoredProcedure, PRO_DELETE, parms);
                return (RID > 0) ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新业务对象
        /// </summary>
        /// <param name="entity"></param>
        public bool Update(ArticleCategoryInfo entity,int oldParentID)
        {
            try
            {
                // Update builds its own list rather than calling GetParameters. Category_Path,
                // Category_Level and IsLastNode are left out, and the caller's previous parent id
                // is added as @Old_Parent_ID, so the procedure gets both the old and the new
                // Parent_ID.
                parms = new SqlParameter[]{
                SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int,entity.Category_ID),
                SQLHelper.MakeInParam("@Parent_ID",SqlDbType.Int,entity.Parent_ID),
                SQLHelper.MakeInParam("@Category_Name",SqlDbType.VarChar,entity.Category_Name),
                SQLHelper.MakeInParam("@Category_ENName",SqlDbType.VarChar,entity.Category_ENName),
                SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,entity.Order_Index),
                SQLHelper.MakeInParam("@Category_Image",SqlDbType.VarChar,entity.Category_Image),
                SQLHelper.MakeInParam("@Old_Parent_ID",SqlDbType.Int,oldParentID)
                };
                int RID = SQLHelper.ExecuteNonQuery(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.StoredProcedure, PRO_UPDATE, parms);
                if (RID > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新文章分类的序号
        /// 创建日期：2006-11-22
        /// </summary>
        /// <param name="RID"></param>
        /// <param name="orderIndex"></param>
        /// <returns></returns>
        public bool UpdateOrderIndex(int RID, int orderIndex)
        {
            try
            {
                // Here RID is the Category_ID of the row to change. For example,
                // UpdateOrderIndex(7, 3) sets Order_Index to 3 on the category whose id is 7.
                parms = new SqlParameter[]{
				SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,orderIndex),
				SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int,RID)
				};
                // Sent as a text command, so SQL_UPDATE_ORDERINDEX runs as written rather than
                // through a procedure.
                int rows = SQLHelper.ExecuteNonQuery(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_ORDERINDEX, parms);
                if (rows > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.UpdateOrderIndex(...):" + ex.Message);
            }

        }


        /// <summary>
        /// 判断是否存在指定编号的记录
        /// </summary>
        /// <param name="category_ID"></param>
        /// <returns></returns>
        public bool ExistsByID(int category_ID)
        {
            bool result = false;
            try
            {
                SqlParameter[] parms = GetKeyParameter(category_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
                // Any first row counts as a match; the rest of the result is never read before the
                // reader is closed.
                if (dr.Read())
                {
                    result = true;
                }
                dr.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.ExistsByID(...):" + ex.Message);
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
                // Category_Name is compared as the database compares VarChar values; any row with
                // that name makes the result true.
                SqlParameter[] parms = new SqlParameter[] { SQLHelper.MakeInParam("@Category_Name", SqlDbType.VarChar, category_Name) };
                SqlDataReader dr = SQLHelper.ExecuteReader(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);
                if (dr.Read())
                {
                    result = true;
                }
                dr.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取业务信息实体类(根据业务ID)
        /// </summary>
        /// <param name="category_ID"></param>
        /// <returns></returns>
        public ArticleCategoryInfo GetEntity(int category_ID)
        {
            // Created before the query, so an id that matches no row still returns an object with
            // default field values instead of null.
            ArticleCategoryInfo model = new ArticleCategoryInfo();
            try
            {
                SqlParameter[] parms = GetKeyParameter(category_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
                if (dr.Read())
                {
                    // Only the first row returned is mapped.
                    FillEntity(model, dr);
                }
                dr.Close();
                return model;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Maps one reader row without DBNull checks. A null in a numeric column makes Convert
        /// throw, while a null text column becomes an empty string through ToString.
        /// </summary>
        private void FillEntity(ArticleCategoryInfo entity, SqlDataReader dr)
        {
            entity.Category_ID = Convert.ToInt32(dr["Category_ID"]);
            entity.Parent_ID = Convert.ToInt32(dr["Parent_ID"]);
            entity.Category_Path = dr["Category_Path"].ToString();
            entity.Category_Level = Convert.ToInt32(dr["Category_Level"]);
            entity.IsLastNode = Convert.ToByte(dr["IsLastNode"]);
            entity.Category_Name = dr["Category_Name"].ToString();
            entity.Category_ENName = dr["Category_ENName"].ToString();
            entity.Order_Index = Convert.ToInt32(dr["Order_Index"]);
            entity.Category_Image = dr["Category_Image"].ToString();
        }

        /// <summary>
        /// 根据过滤条件串sqlFilter获取业务信息列表
        /// 返回DataTable
        /// </summary>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // A null filter is treated as empty so that ToUpper and Trim can be called below.
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            // The checks test a trimmed, upper-cased copy, so "  where x=1" is refused too, but
            // the untrimmed original is what gets appended. They are plain prefix tests, so any
            // filter whose text begins with those letters is refused.
            string _sql = sqlFilter.ToUpper().Trim();
            if (_sql.StartsWith("WHERE"))
            {
                // These checks run before the try block, so their messages reach the caller
                // without the CODE_PATH prefix.
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (_sql.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            string sql = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // The filter follows "WHERE 1=1 AND ". For example, "Parent_ID=0" with orderBy
                // "Order_Index" gives SELECT * FROM the prefixed CM_ArticleCategories table WHERE
                // 1=1 AND Parent_ID=0 ORDER BY Order_Index.
                sql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                sql += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, sql);
                // The rows are in the first table of the returned set.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.GetDataList(...):" + ex.Message);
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
            // The paging procedure receives the prefixed table name, the bare filter, Category_ID
            // as the key column, the sort text, the page number and the page size; paging itself
            // happens inside the procedure.
            SqlParameter[] parms = new SqlParameter[] { 
            SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,(Tb_Prefix+"CM_ArticleCategories")),
            SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
            SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"Category_ID"),
            SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy ),
            SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int, currPage),
            SQLHelper.MakeInParam("@PageSize",SqlDbType.Int, pageSize)};
            try
            {
                // Uses the unqualified ConnectionString rather than DBConfig.ConnectionString,
                // which the other methods use.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.GetDataList(...):" + ex.Message);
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
                // Unlike the list methods, the filter checks here sit inside the try block, so a
                // refused filter comes back wrapped with the CODE_PATH prefix.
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
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // Only a bare "WHERE " is prepended here. An empty filter leaves SELECT
                    // COUNT(*) FROM the prefixed table followed by one space, which counts every
                    // row.
                    sqlFilter = "WHERE " + sqlFilter;
                }
                string sql = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) comes back as an int scalar, which the cast unboxes.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据过滤条件串sqlFilter获取指定项的业务信息列表
        /// 返回DataTable
        /// </summary>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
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
            // topNum is written into the TOP clause before the filter and sort are added; for
            // example, 5 gives SELECT TOP 5 * FROM the prefixed table.
            string sql = String.Format(SQL_GET_TOPX_LIST, topNum.ToString());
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
                DataSet ds = SQLHelper.ExecuteDataset(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, sql);
                return ds.Tables[0];

            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }

        #region 私有方法

        /// <summary>
        /// 参数数组
        /// </summary>
        /// <returns></returns>
        private SqlParameter[] GetParameters(ArticleCategoryInfo entity)
        {
            // Names match the columns of SQL_INSERT and the insert procedure's parameters;
            // IsLastNode goes as TinyInt to match the byte property.
            SqlParameter[] parms = new SqlParameter[]{
			SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int,entity.Category_ID),
			SQLHelper.MakeInParam("@Parent_ID",SqlDbType.Int,entity.Parent_ID),
			SQLHelper.MakeInParam("@Category_Path",SqlDbType.VarChar,entity.Category_Path),
			SQLHelper.MakeInParam("@Category_Level",SqlDbType.Int,entity.Category_Level),
			SQLHelper.MakeInParam("@IsLastNode",SqlDbType.TinyInt,entity.IsLastNode),
			SQLHelper.MakeInParam("@Category_Name",SqlDbType.VarChar,entity.Category_Name),
			SQLHelper.MakeInParam("@Category_ENName",SqlDbType.VarChar,entity.Category_ENName),
			SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,entity.Order_Index),
			SQLHelper.MakeInParam("@Category_Image",SqlDbType.VarChar,entity.Category_Image)};
            return parms;
        }

        private SqlParameter[] GetKeyParameter(int category_ID)
        {
            SqlParameter[] parms = new SqlParameter[]{
			SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int,category_ID)        
            };
            return parms;
        }

        #endregion

        /// <summary>
        /// 把一条记录(DataRow)转成一个业务实体类
        /// </summary>
        /// <returns></returns>
        public ArticleCategoryInfo ConvertDataRowToEntity(DataRow row)
        {
            ArticleCategoryInfo entity = new ArticleCategoryInfo();
            // Each column is copied only when it is not DBNull, so a null leaves that property at
            // its default rather than throwing as FillEntity would. Every column named here must
            // exist in the row's table, or the indexer throws.
            if (row["Category_ID"] != DBNull.Value)
            {
                entity.Category_ID = Convert.ToInt32(row["Category_ID"]);
            }
            if (row["Parent_ID"] != DBNull.Value)
            {
                entity.Parent_ID = Convert.ToInt32(row["Parent_ID"]);
            }
            if (row["Category_Path"] != DBNull.Value)
            {
                entity.Category_Path = row["Category_Path"].ToString();
            }
            if (row["Category_Level"] != DBNull.Value)
            {
                entity.Category_Level = Convert.ToInt32(row["Category_Level"]);
            }
            if (row["IsLastNode"] != DBNull.Value)
            {
                entity.IsLastNode = Convert.ToByte(row["IsLastNode"]);
            }
            if (row["Category_Name"] != DBNull.Value)
            {
                entity.Category_Name = row["Category_Name"].ToString();
            }
            if (row["Category_ENName"] != DBNull.Value)
            {
                entity.Category_ENName = row["Category_ENName"].ToString();
            }
            if (row["Order_Index"] != DBNull.Value)
            {
                entity.Order_Index = Convert.ToInt32(row["Order_Index"]);
            }
            if (row["Category_Image"] != DBNull.Value)
            {
                entity.Category_Image = row["Category_Image"].ToString();
            }
            return entity;
        }
    }
}
