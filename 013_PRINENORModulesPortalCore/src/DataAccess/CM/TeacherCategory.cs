/*
 * Reads and writes rows of a TeacherCategories table, whose name is prefixed with
 * DBConfig.Tb_Prefix, and maps them to TeacherCategoryInfo objects. Each public method builds SQL
 * text or a parameter array, runs it through SQLHelper, and turns any failure into a new Exception
 * whose message starts with CODE_PATH and the method name. The one exception is
 * ConvertDataRowToEntity. Single-row reads go through FillEntity, while rows taken from the
 * DataTables returned by the list methods can be converted with ConvertDataRowToEntity. Insert and
 * Update keep their parameters in the instance field parms; the other methods declare locals of
 * the same name instead.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Resources;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Models;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Modules.Portal.Core.Models.CM;

namespace PRINENOR.Modules.Portal.Core.DataAccess.CM
{/// <summary>
    /// 数据操作类.
    /// 注意：
    /// 1.方法名称要规范
    /// 2.异常信息要规范
    /// </summary>
    public class TeacherCategory : DAOBase
    {
        #region 私有变量
        // -- 代码路径常量
        private const string CODE_PATH = "DAL.TeacherCategory.";

        //-- 表名
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        //-- 插入
        private string SQL_INSERT = string.Concat(@"INSERT INTO ", Tb_Prefix, "TeacherCategories(Category_ID,Category_Name,Order_Index,Category_Image)VALUES(@Category_ID,@Category_Name,@Order_Index,@Category_Image)");

        //-- 删除
        private string SQL_DELETE = string.Concat(@"DELETE FROM ", Tb_Prefix, "TeacherCategories WHERE Category_ID=@Category_ID");

        //-- 修改
        private string SQL_UPDATE = string.Concat(@"UPDATE ", Tb_Prefix, "TeacherCategories SET Category_ID=@Category_ID,Category_Name=@Category_Name,Order_Index=@Order_Index,Category_Image=@Category_Image WHERE Category_ID=@Category_ID");

        //-- 返回一个具体的实体
        private string SQL_GETENTITY = string.Concat(@"SELECT * FROM ", Tb_Prefix, "TeacherCategories WHERE Category_ID=@Category_ID");

        //-- 判断此对象是否在数据库中已经存在
        private string SQL_EXISTS_BY_ID = string.Concat(@"SELECT * FROM ", Tb_Prefix, "TeacherCategories WHERE Category_ID=@Category_ID");

        //-- 判断此名字在数据库中是否已存在
        private string SQL_EXISTS_BY_NAME = string.Concat(@"SELECT * FROM ", Tb_Prefix, "TeacherCategories WHERE Category_Name=@Category_Name");

        //-- 查询
        private string SQL_GETLIST = string.Concat(@"SELECT * FROM ", Tb_Prefix, "TeacherCategories");

        //-- 得到总记录数
        private string SQL_GETLIST_CNT = string.Concat(@"SELECT COUNT(*) FROM ", Tb_Prefix, "TeacherCategories");

        //-- 前N位的结果集
        private string SQL_GET_TOPX_LIST = string.Concat(@"SELECT TOP {0} * FROM ", Tb_Prefix, "TeacherCategories");

        //-- 存储过程
        private string PRO_GETLIST = "va_Pager201301";

        //-- 参数缓存
        private SqlParameter[] parms = null;
        #endregion

        #region DML
        /// <summary>
        /// 把一个实体对象插入到数据库
        /// </summary>
        /// <param name="entity">要插入的实体</param>
        /// <returns>成功返回true，失败返回false</returns>
        public bool Insert(TeacherCategoryInfo entity)
        {
            // GetParameters binds all four columns, including Category_ID, so the caller supplies
            // the key and the database is not asked to generate one.
            try
            {
                parms = GetParameters(entity);
                int cnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                // The count returned by ExecuteNonQuery decides the result: 1 gives true and 0
                // gives false, so a statement that runs but touches no row is reported as false
                // rather than thrown.
                return cnt > 0 ? true : false;
            }
            catch (Exception ex)
            {
                // Only the inner message is carried over, so callers see text such as
                // "DAL.TeacherCategory.Insert(...):" followed by the database error.
                throw new Exception(CODE_PATH + "Insert(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 把一个实体对象从数据库删除
        /// </summary>
        /// <param name="category_ID">要删除的实体的ID</param>
        /// <returns>成功返回true，失败返回false</returns>
        public bool Delete(int category_ID)
        {
            try
            {
                // This local array hides the parms field, so Delete leaves the field unchanged.
                SqlParameter[] parms = GetKeyParameter(category_ID);
                int cnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                // Deleting an ID that has no row returns false and does not throw.
                return cnt > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Delete(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 更新数据库中某个实体对象
        /// </summary>
        /// <param name="entity">要更新的实体</param>
        /// <returns>成功返回true，失败返回false</returns>
        public bool Update(TeacherCategoryInfo entity)
        {
            try
            {
                // The WHERE clause matches on the same @Category_ID that SET writes, so this
                // method cannot move a row to a new key. It only rewrites name, order and image
                // for the row whose ID is already in the entity.
                parms = GetParameters(entity);
                int cnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                // The result is false when no row carries the entity's ID.
                return cnt > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Update(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 判断此对象是否在数据库中已经存在
        /// </summary>
        /// <param name="category_ID">对象的ID</param>
        /// <returns>存在返回true，不存在返回false</returns>
        public bool ExistsByID(int category_ID)
        {
            bool isExist = false;
            try
            {
                SqlParameter[] parms = GetKeyParameter(category_ID);
                // The query selects whole rows, but only whether a first row exists is used.
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
                if (dr.Read())
                {
                    isExist = true;
                }
                // The reader is closed before returning on the normal path. The flag holds the
                // answer, so nothing is read after this.
                dr.Close();
                return isExist;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByID(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 判断此名字在数据库中是否已存在
        /// </summary>
        /// <param name="category_Name">对象的名字</param>
        /// <returns>存在返回true，不存在返回false</returns>
        public bool ExistsByName(string category_Name)
        {
            bool isExist = false;
            try
            {
                // The name is bound as VarChar and compared with an equals sign, so only a
                // whole-name match counts.
                SqlParameter[] parms = { 
                                        SQLHelper.MakeInParam("@Category_Name", SqlDbType.VarChar, category_Name) 
                                     };
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);
                if (dr.Read())
                {
                    isExist = true;
                }
                dr.Close();
                return isExist;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByName(...):" + ex.Message);
            }
        }
        #endregion

        #region 外围方法
        /// <summary>
        /// 获取一个实体的详细信息
        /// </summary>
        /// <returns>返回该实体</returns>
        public TeacherCategoryInfo GetEntity(int category_ID)
        {
            // The entity is created before the query, so callers never get null. When no row
            // matches, they receive the object exactly as its constructor left it.
            TeacherCategoryInfo entity = new TeacherCategoryInfo();
            try
            {
                SqlParameter[] parms = GetKeyParameter(category_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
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
        /// 从dataReader里面把相关字段值赋给实体
        /// </summary>
        /// <param name="entity">实体作为方法的出参</param>
        /// <param name="dr">dataReader对象</param>
        private void FillEntity(TeacherCategoryInfo entity, SqlDataReader dr)
        {
            // Convert.ToInt32 throws InvalidCastException on a DBNull value. ToString on DBNull
            // gives an empty string, so null name or image columns come back as "".
            // ConvertDataRowToEntity handles nulls by skipping them instead.
            entity.Category_ID = Convert.ToInt32(dr["Category_ID"]);
            entity.Category_Name = dr["Category_Name"].ToString();
            entity.Order_Index = Convert.ToInt32(dr["Order_Index"]);
            entity.Category_Image = dr["Category_Image"].ToString();
        }

        /// <summary>
        /// 得到数据的DataTable
        /// </summary>
        /// <param name="sqlFilter">格式如title like '123' and addtime<getdate()</param>
        /// <param name="orderBy">排序</param>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // -- 判断输入的参数
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // The check trims and upper-cases a copy, so "  where Order_Index>2" is rejected while
            // the original sqlFilter is used unchanged. These throws happen outside the try, so
            // they reach the caller without the CODE_PATH prefix.
            string tmp = sqlFilter.ToUpper().Trim();
            if (tmp.StartsWith("WHERE")) { throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！"); }
            if (tmp.StartsWith("AND")) { throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！"); }

            // -- 拼装SQL
            string sql = SQL_GETLIST;
            // A filter of "Order_Index>2" with orderBy "Order_Index DESC" produces "SELECT * FROM
            // <prefix>TeacherCategories WHERE 1=1 AND Order_Index>2 ORDER BY Order_Index DESC". An
            // empty filter or empty orderBy simply adds nothing.
            if (!string.IsNullOrEmpty(sqlFilter)) { sql += " WHERE 1=1 AND " + sqlFilter; }
            if (!string.IsNullOrEmpty(orderBy)) { sql += " ORDER BY " + orderBy; }

            // -- 执行SQL
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);
                // Only the first table of the returned DataSet is used.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 获取分页数据
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">每页最大记录数</param>
        /// <param name="sqlFilter">过滤数据的SQL字符串</param>
        /// <param name="orderBy">排序</param>
        /// <returns>分页的数据集</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            //  -- 判断输入的参数
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // The same leading-keyword check runs here, but the filter is then handed to the
            // stored procedure as a parameter rather than appended to SQL text in this method.
            string tmp = sqlFilter.ToUpper().Trim();
            if (tmp.StartsWith("WHERE")) { throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！"); }
            if (tmp.StartsWith("AND")) { throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！"); }

            // -- 拼装参数
            SqlParameter[] parms = {
                                    SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix + "TeacherCategories"),
                                    SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                                    SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "Category_ID"),
                                    SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
			                        SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
			                        SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
            };

            // -- 执行SQL
            try
            {
                // The procedure receives the prefixed table name, "Category_ID" as its key field,
                // and the raw filter, order, page index and page size. It runs on the
                // ConnectionString member rather than on DBConfig.ConnectionString.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 获取符合条件的总记录数（供分页控件使用）
        /// </summary>
        /// <param name="sqlFilter">格式如title like '123' and addtime<getdate()</param>
        /// <returns>符合条件的总记录数</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // -- 判断输入的参数
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                // Here the checks sit inside the try, so a rejected filter comes back wrapped as
                // "DAL.TeacherCategory.GetDataListCnt(...):" followed by the check's message.
                string tmp = sqlFilter.ToUpper().Trim();
                if (tmp.StartsWith("WHERE")) { throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！"); }
                if (tmp.StartsWith("AND")) { throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！"); }

                // -- 拼装SQL
                if (!string.IsNullOrEmpty(sqlFilter)) { sqlFilter = "WHERE " + sqlFilter; }
                // Unlike the list queries, no "1=1 AND" is added. "Order_Index>2" gives "SELECT
                // COUNT(*) FROM <prefix>TeacherCategories WHERE Order_Index>2", and an empty
                // filter leaves only a trailing space. The scalar is cast straight to int.
                string sql = SQL_GETLIST_CNT + " " + sqlFilter;

                // -- 执行SQL
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                // This also wraps the validation errors raised above, not just database failures.
                throw new Exception(CODE_PATH + "GetDataListCnt(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 得到数据的TopX个数据的DataTable
        /// </summary>
        /// <param name="topNum">记录数</param>
        /// <param name="sqlFilter">过滤条件（不含 where 关键字）</param>
        /// <param name="orderBy">排序条件（不含 order by 关键字）</param>
        /// <returns>符合条件的DataTable</returns>        
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            // -- 判断输入的参数
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // The filter rules match GetDataList: null becomes empty, and a leading WHERE or AND
            // is refused before any SQL is built.
            string tmp = sqlFilter.ToUpper().Trim();
            if (tmp.StartsWith("WHERE")) { throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！"); }
            if (tmp.StartsWith("AND")) { throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！"); }

            // -- 拼装SQL
            string sql = string.Format(SQL_GET_TOPX_LIST, topNum.ToString());
            // The {0} placeholder in SQL_GET_TOPX_LIST has already been replaced by topNum, so
            // topNum 5 with filter "Order_Index>2" gives "SELECT TOP 5 * FROM
            // <prefix>TeacherCategories WHERE 1=1 AND Order_Index>2".
            if (!string.IsNullOrEmpty(sqlFilter)) { sql += " WHERE 1=1 AND " + sqlFilter; }
            if (!string.IsNullOrEmpty(orderBy)) { sql += " ORDER BY " + orderBy; }

            // -- 执行SQL
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);
                // As in GetDataList, the first table of the DataSet is the result.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 根据实体的值转换为参数数组
        /// </summary>
        /// <param name="entity">实体</param>
        /// <returns>参数数组</returns>
        private SqlParameter[] GetParameters(TeacherCategoryInfo entity)
        {
            // The parameter names must match the @ placeholders shared by SQL_INSERT and
            // SQL_UPDATE. A new array is built on each call, so Insert and Update each get fresh
            // parameter objects.
            SqlParameter[] parms = {
 		                SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int,entity.Category_ID),
		                SQLHelper.MakeInParam("@Category_Name",SqlDbType.VarChar,entity.Category_Name),
		                SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,entity.Order_Index),
		                SQLHelper.MakeInParam("@Category_Image",SqlDbType.VarChar,entity.Category_Image)
            };
            // The order of the array does not affect binding, because the SQL text refers to the
            // parameters by name.
            return parms;
        }
        /// <summary>
        /// 得到关键字参数
        /// </summary>
        /// <param name="category_ID">对象的ID</param>
        /// <returns>参数数组</returns>
        private SqlParameter[] GetKeyParameter(int category_ID)
        {
            // This single @Category_ID parameter is what Delete, ExistsByID and GetEntity bind
            // against their WHERE Category_ID clauses.
            SqlParameter[] parms = {
 		                SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int,category_ID)
            };
            // A fresh array is returned on every call, so no parameter object is shared between
            // these methods.
            return parms;
        }
        /// <summary>
        /// 将 DataRow 转换为 TeacherCategoryInfo实体对象
        /// </summary>
        /// <param name="row">DataRow 对象</param>
        /// <returns>TeacherCategoryInfo 实体对象</returns>
        public TeacherCategoryInfo ConvertDataRowToEntity(DataRow row)
        {
            // A new entity is built for each row. Any column holding DBNull is skipped, so its
            // property keeps the value the constructor gave it instead of throwing as FillEntity
            // would. The row must still contain all four columns, because DataRow's indexer throws
            // ArgumentException for an unknown column name.
            TeacherCategoryInfo entity = new TeacherCategoryInfo();

            if (row["Category_ID"] != DBNull.Value)
            {
                entity.Category_ID = Convert.ToInt32(row["Category_ID"]);
            }
            if (row["Category_Name"] != DBNull.Value)
            {
                entity.Category_Name = row["Category_Name"].ToString();
            }
            if (row["Order_Index"] != DBNull.Value)
            {
                entity.Order_Index = Convert.ToInt32(row["Order_Index"]);
            }
            if (row["Category_Image"] != DBNull.Value)
            {
                entity.Category_Image = row["Category_Image"].ToString();
            }
            // Rows from GetDataList, GetTopXDataList or the paged query can be passed here, as
            // long as their result sets include these four columns.
            return entity;
        }
        #endregion
    }
}
