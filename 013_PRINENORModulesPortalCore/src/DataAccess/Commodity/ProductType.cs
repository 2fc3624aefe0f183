/*
 * Reads and writes rows of the prefixed ProductTypes table in SQL Server through SQLHelper, with
 * one ProductTypeInfo per row keyed by an integer Type_ID. Tb_Prefix is a static copy of
 * DBConfig.Tb_Prefix, and every SQL string is built from it when an instance is created. Writes
 * bind values from the entity through GetParameters, and key-based calls bind Type_ID through
 * GetKeyParameter. Lookups open a reader, test or map the first row, and close it. The list
 * methods either append caller-written filter and order text to the base SELECT or COUNT, or pass
 * them to the paging stored procedure. Every database failure is rethrown as a plain Exception
 * whose message starts with CODE_PATH and the method name.
 */
using System;
using System.Data;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Modules.Portal.Core.Models.Commodity;
using System.Data.SqlClient;
namespace PRINENOR.Modules.Portal.Core.DataAccess.Commodity
{
    /// <summary>
    /// ProductType 
    /// </summary>
    public class ProductType : DAOBase
    {
        //日志路径
        private const string CODE_PATH = "DAL.ProductType.";
               
        //数据表前缀
        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        //插入SQL语句定义
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "ProductTypes(Type_ID,Type_Name,Input_Code,Order_Index,Status)VALUES(@Type_ID,@Type_Name,@Input_Code,@Order_Index,@Status)";
        //删除SQL语句定义
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "ProductTypes WHERE Type_ID=@Type_ID";
        //更新SQL语句定义
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "ProductTypes SET Type_ID=@Type_ID,Type_Name=@Type_Name,Input_Code=@Input_Code,Order_Index=@Order_Index,Status=@Status WHERE Type_ID=@Type_ID";
        //查询获取实体对象SQL语句定义
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "ProductTypes WHERE Type_ID=@Type_ID";
        //查询是否存在记录（根据ID）SQL语句定义
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "ProductTypes WHERE Type_ID=@Type_ID";
         //查询是否存在记录（根据Name）SQL语句定义
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "ProductTypes WHERE Type_Name=@Type_Name";
        //获取数据表列表查询定义SQL语句
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "ProductTypes";
        //获取记录数量SQL语句
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "ProductTypes";
        //分页存储过程
        private string PRO_GETLIST = "va_Pager201301";
        //SQL参数
        private SqlParameter[] parms;

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="entity">操作实体</param>
        /// <returns>是否成功，true：成功，false：失败</returns>
        public bool Insert(ProductTypeInfo entity)
        {
            // Binds all five columns from the entity and runs the INSERT. Type_ID comes from the
            // entity, so the caller chooses the key. The result is true when SQLHelper reports
            // more than zero affected rows and false when it reports zero.
            try
            {
                //定义基本语句（关键语句在SQL常量里面定义）
                //获取参数
                parms = GetParameters(entity);
                //执行NonQuery
                int iResNum = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                //根据返回值分析是否执行成功
                if (iResNum > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exp)
            {
                // Only the caught exception's message is kept, after a prefix, giving for example
                // "DAL.ProductType.ProductType.Insert(...):" followed by the database error text.
                // The original exception object is not attached.
                throw new Exception(CODE_PATH+"ProductType.Insert(...):" + exp.Message);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="type_ID">主键</param>
        /// <returns>是否成功，true：成功，false：失败</returns>
        public bool Delete(int type_ID)
        {
            // Deletes by key alone. A Type_ID with no row gives a count of 0, so the method
            // returns false instead of throwing.
            try
            {
                SqlParameter[] parms = GetKeyParameter(type_ID);
                //执行NonQuery
                int iResNum = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                //根据返回值分析是否执行成功
                if (iResNum > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + "ProductType.Delete(...):" + exp.Message);
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="entity">操作实体</param>
        /// <returns>是否成功，true：成功，false：失败</returns>
        public bool Update(ProductTypeInfo entity)
        {
            // The UPDATE finds the row by entity.Type_ID and writes that same value back into
            // Type_ID, so this method never changes a key and only rewrites the other four
            // columns. False means no row had that Type_ID.
            try
            {
                //SQL参数
                parms = GetParameters(entity);
                //执行NonQuery
                int iResNum = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                //根据返回值分析是否执行成功
                if (iResNum > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + "ProductType.Update(...):" + exp.Message);
            }
        }

        /// <summary>
        /// 判断表中是否包含某记录
        /// </summary>
        /// <param name="type_ID">键值</param>
        /// <returns>是否存在 true:存在，false:不存在</returns>
        public bool ExistsByID(int type_ID)
        {
            bool IsExits = false;
            try
            {
                //定义SQL参数
                SqlParameter[] parms = GetKeyParameter(type_ID);
                //执行Reader
                SqlDataReader dbReader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
                // Any row returned by the SELECT counts as a match. Only whether Read() advanced
                // matters; no column is read.
                if (dbReader.Read())
                {
                    IsExits = true;
                }
                // The result is already held in IsExits, so the reader can be closed before
                // returning.
                dbReader.Close();
                return IsExits;
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + "ProductType.ExistsByID(...):" + exp.Message);
            }
        }

        /// <summary>
        /// 判断表中是否包含某记录
        /// </summary>
        /// <param name="type_Name">名称</param>
        /// <returns>是否存在 true:存在，false:不存在</returns>
        public bool ExistsByName(string type_Name)
        {
            // Tests for a row whose Type_Name equals the argument, bound as VarChar and compared
            // the way the database compares strings. Any matching row makes the result true, and
            // the matching ID is not returned.
            bool IsExits = false;
            try
            {
                //定义SQL参数
                SqlParameter[] parms ={
  	                                 SQLHelper.MakeInParam("@Type_Name", SqlDbType.VarChar,type_Name)
                                 };
                //执行Reader
                SqlDataReader dbReader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);
                if (dbReader.Read())
                {
                    IsExits = true;
                }
                dbReader.Close();
                return IsExits;
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + "ProductType.ExistsByName(...):" + exp.Message);
            }
        }

        /// <summary>
        /// 获取实体对象
        /// </summary>
        /// <param name="type_ID">与数据库匹配的唯一的识别值</param>
        /// <returns>实体对象</returns>
        public ProductTypeInfo GetEntity(int type_ID)
        {
            // The entity is created before the query, so an unknown Type_ID returns this unfilled
            // instance rather than null. Callers must look at its fields to tell a miss from a
            // hit.
            ProductTypeInfo entity = new ProductTypeInfo();
            try
            {
                //定义SQL参数
                SqlParameter[] parms = GetKeyParameter(type_ID);
                //执行Reader
                SqlDataReader dbReader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
                if (dbReader.Read())
                {
                                            // Columns are read by name. Convert.ToInt32 throws on
                                            // a database NULL in Type_ID or Order_Index, while
                                            // ToString on a NULL Type_Name, Input_Code or Status
                                            // gives an empty string.
                                            entity.Type_ID = Convert.ToInt32(dbReader["Type_ID"]);
                            entity.Type_Name = dbReader["Type_Name"].ToString();
                            entity.Input_Code = dbReader["Input_Code"].ToString();
                            entity.Order_Index = Convert.ToInt32(dbReader["Order_Index"]);
                            entity.Status = dbReader["Status"].ToString();
                                            }
                dbReader.Close();
                return entity;
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + "ProductType.GetEntity(...):" + exp.Message);
            }
        }


        /// <summary>
        /// 获取列表数据
        /// </summary>
        /// <param name="sqlFilter">SQL过滤语句</param>
        /// <param name="orderBy">排序</param>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // A null filter becomes empty, so the prefix checks and the IsNullOrEmpty test below
            // need no null handling.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // The trimmed upper-case copy is used only for the checks, and the original text is
            // what gets appended. For example, " where x=1" is still rejected despite its leading
            // space.
            string upFilter = sqlFilter.ToUpper().Trim();

            //如果以where开头出错提示
            if (upFilter.StartsWith("WHERE"))
            {
                // These checks run before the try, so their messages reach the caller without the
                // CODE_PATH prefix.
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }

            //如果以and开头出错提示
            if (upFilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            string sql = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // The filter is placed after WHERE 1=1 AND, which is why it must not start with
                // WHERE or AND. For example, filter Status='1' with orderBy Order_Index gives
                // SELECT * FROM [Tb_Prefix]ProductTypes WHERE 1=1 AND Status='1' ORDER BY
                // Order_Index.
                sql = sql + " WHERE 1=1 AND " + sqlFilter;
            }

            // orderBy is used as written, with no check. A null or empty value leaves the rows in
            // whatever order the database returns them.
            if (!string.IsNullOrEmpty(orderBy))
            {
                sql = sql + " ORDER BY " + orderBy;
            }

            try
            {
                DataSet dbSet = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);
                // Only the first table of the returned DataSet is used.
                return dbSet.Tables[0];
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + "ProductType.GetDataList(...):" + exp.Message);
            }
        }

        /// <summary>
        /// 获取列表数据
        /// </summary>
        /// <param name="currPage">当前页码</param>
        /// <param name="pageSize">每页条数</param>
        /// <param name="sqlFilter">SQL过滤语句</param>
        /// <param name="orderBy">排序</param>
        /// <returns></returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string upFilter = sqlFilter.ToUpper().Trim();

            //如果以where开头出错提示
            if (upFilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }

            //如果以and开头出错提示
            if (upFilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // Unlike the other overload, the filter goes to the paging procedure without any WHERE
            // in front. The procedure also receives the table name, the key column Type_ID, the
            // order text, and currPage and pageSize as given; no range check is done here.
            SqlParameter[] parms ={
								 SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix+"ProductTypes"),
                                 SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
                                 SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar,"Type_ID"),
                                 SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),
                                 SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                                 SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
                                 };
            try
            {
                // This call uses the ConnectionString member instead of DBConfig.ConnectionString
                // and runs PRO_GETLIST as a stored procedure.
                DataSet dbSet = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return dbSet.Tables[0];
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + "ProductType.GetDataList(...):" + exp.Message);
            }
        }

        /// <summary>
        /// 获取记录数量
        /// </summary>
        /// <param name="sqlFilter">SQL过滤语句</param>
        /// <returns>记录数</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Here the filter checks are inside the try, so their messages come back with the
                // CODE_PATH prefix, unlike in the GetDataList overloads.
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string upFilter = sqlFilter.ToUpper().Trim();

                //如果以where开头出错提示
                if (upFilter.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }

                //如果以and开头出错提示
                if (upFilter.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }

                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // Only WHERE is prefixed here, not WHERE 1=1 AND. For example, Status='1'
                    // gives SELECT COUNT(*) FROM [Tb_Prefix]ProductTypes WHERE Status='1', while
                    // an empty filter leaves the bare COUNT with a trailing space and counts every
                    // row.
                    sqlFilter = "WHERE " + sqlFilter;
                }
                string sql = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) comes back as a boxed int, so the direct cast unboxes it. The count
                // covers every matching row, with no paging applied.
                int iCnt = (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
                return iCnt;
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + "ProductType.GetDataListCnt(...):" + exp.Message);
            }
        }

        #region 帮助方法
        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="entity">操作实体</param>
        /// <returns>SqlParameter[]</returns>
        private SqlParameter[] GetParameters(ProductTypeInfo entity)
        {
            // These parameter names match the placeholders in both SQL_INSERT and SQL_UPDATE, so
            // the two statements share this builder. Type_ID and Order_Index are bound as Int and
            // the text columns as VarChar.
            SqlParameter[] parms = {
                                    	SQLHelper.MakeInParam("@Type_ID", SqlDbType.Int, entity.Type_ID),
                                        SQLHelper.MakeInParam("@Type_Name", SqlDbType.VarChar, entity.Type_Name),
                                        SQLHelper.MakeInParam("@Input_Code", SqlDbType.VarChar, entity.Input_Code),
                                        SQLHelper.MakeInParam("@Order_Index", SqlDbType.Int, entity.Order_Index),
                                        SQLHelper.MakeInParam("@Status", SqlDbType.VarChar, entity.Status)
                                         };
            return parms;
        }

        /// <summary>
        /// 获取主键参数
        /// </summary>
        /// <param name="type_ID">主键</param>
        /// <returns>SqlParameter[]</returns>
        private SqlParameter[] GetKeyParameter(int type_ID)
        {
            // Used by Delete, ExistsByID and GetEntity, whose SQL all filter on @Type_ID.
            SqlParameter[] parms ={
  	                                 SQLHelper.MakeInParam("@Type_ID", SqlDbType.Int,type_ID)
                                 };
            return parms;
        }
        #endregion
    }

    
}
