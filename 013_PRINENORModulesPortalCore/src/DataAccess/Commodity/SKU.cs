/*
 * Reads and writes rows of the prefixed SKUs table, keyed by a string SKU_ID, and keeps the child
 * item rows handled by SKUItem in step on insert and delete. Insert and Delete run on a
 * caller-supplied SqlTransaction and write the SKU row before its items, so committing or rolling
 * back belongs to whoever owns that transaction. Update and the read methods open their own
 * connection from a connection string instead. The query, paging and count methods build SQL from
 * caller filter and order text under the same rules as ProductType. Every failure is rethrown as
 * an Exception prefixed with CODE_PATH and the method name.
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
    /// SKU 
    /// </summary>
    public class SKU : DAOBase
    {
        //日志路径
        private const string CODE_PATH = "DAL.SKU.";
               
        //数据表前缀
        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        //插入SQL语句定义
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "SKUs(SKU_ID,Product_ID,SKU,SKU_Content,Weight,Stock,Cost_Price,Sale_Price)VALUES(@SKU_ID,@Product_ID,@SKU,@SKU_Content,@Weight,@Stock,@Cost_Price,@Sale_Price)";
        //删除SQL语句定义
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "SKUs WHERE SKU_ID=@SKU_ID";
        //更新SQL语句定义
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "SKUs SET SKU_ID=@SKU_ID,Product_ID=@Product_ID,SKU=@SKU,SKU_Content=@SKU_Content,Weight=@Weight,Stock=@Stock,Cost_Price=@Cost_Price,Sale_Price=@Sale_Price WHERE SKU_ID=@SKU_ID";
        //查询获取实体对象SQL语句定义
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "SKUs WHERE SKU_ID=@SKU_ID";
        //查询是否存在记录（根据ID）SQL语句定义
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "SKUs WHERE SKU_ID=@SKU_ID";
        //查询是否存在记录（根据Name）SQL语句定义
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "SKUs WHERE ";
        //获取数据表列表查询定义SQL语句
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "SKUs";
        //获取记录数量SQL语句
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "SKUs";
        //分页存储过程
        private string PRO_GETLIST = "va_Pager201301";
        //SQL参数
        private SqlParameter[] parms;

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="entity">操作实体</param>
        /// <param name="trans">事务</param>
        /// <returns>是否成功，true：成功，false：失败</returns>
        public bool Insert(SKUInfo entity,System.Data.SqlClient.SqlTransaction trans)
        {
            // Inserts the SKU row first and then each entry of entity.Items, all on trans. Any
            // failing step throws, so the method either returns true or throws and never returns
            // false.
            try
            {
                //定义基本语句（关键语句在SQL常量里面定义）
                //获取参数
                parms = GetParameters(entity);
                //执行NonQuery
                int iResNum = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_INSERT, parms);
                //根据返回值分析是否执行成功
                if (iResNum == 0)
                {
                    // A zero row count is turned into an exception rather than a false result, so
                    // the item loop never runs for a SKU row that was not written.
                    throw new Exception("插入SKU失败！");                
                }

                //插入SKU明细项
                SKUItem skuItem = new SKUItem();
                // An empty Items list inserts only the SKU row. A null Items makes foreach raise a
                // NullReferenceException, which is rewrapped below.
                foreach (SKUItemInfo item in entity.Items) 
                {
                    // Each item is stamped with the parent's SKU_ID before its insert, replacing
                    // any SKU_ID it already carried. For example, SKU_ID "A1" with two items gives
                    // two SKUItem inserts, both with SKU_ID "A1".
                    item.SKU_ID = entity.SKU_ID;
                    if (!skuItem.Insert(item, trans))
                    {
                        throw new Exception("插入SKU明细项失败！");
                    }
                }

                return true;
            }
            catch (Exception exp)
            {
                // The throws inside the try above are caught here as well, so their texts arrive
                // prefixed. A failed item, for example, gives
                // "DAL.SKU.SKU.Insert(...):插入SKU明细项失败！".
                throw new Exception(CODE_PATH+"SKU.Insert(...):" + exp.Message);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sKU_ID">主键</param>
        /// <param name="trans">事务</param>
        public void Delete(string sKU_ID, System.Data.SqlClient.SqlTransaction trans)
        {
            // Deletes the SKU row and then its items by SKU_ID on the same transaction. Affected
            // row counts are ignored, so an unknown SKU_ID still completes without error and still
            // runs the item delete.
            try
            {
                SqlParameter[] parms = GetKeyParameter(sKU_ID);
                //执行NonQuery
                SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_DELETE, parms);
                //删除子项
                SKUItem skuItem = new SKUItem();
                skuItem.DeleteBySKUID(sKU_ID, trans);
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + "SKU.Delete(...):" + exp.Message);
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="entity">操作实体</param>
        /// <returns>是否成功，true：成功，false：失败</returns>
        public bool Update(SKUInfo entity)
        {
            // Runs outside any transaction on DBConfig.ConnectionString and rewrites only the SKUs
            // row; the rows in entity.Items are not touched. SKU_ID is set to its own value, so
            // the key cannot change here, and false means no row had that SKU_ID.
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
                throw new Exception(CODE_PATH + "SKU.Update(...):" + exp.Message);
            }
        }

        /// <summary>
        /// 判断表中是否包含某记录
        /// </summary>
        /// <param name="sKU_ID">键值</param>
        /// <returns>是否存在 true:存在，false:不存在</returns>
        public bool ExistsByID(string sKU_ID)
        {
            // Any row returned for the key counts as existing. The reader is closed before the
            // result is returned.
            bool IsExits = false;
            try
            {
                //定义SQL参数
                SqlParameter[] parms = GetKeyParameter(sKU_ID);
                //执行Reader
                SqlDataReader dbReader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
                if (dbReader.Read())
                {
                    IsExits = true;
                }
                dbReader.Close();
                return IsExits;
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + "SKU.ExistsByID(...):" + exp.Message);
            }
        }

        /// <summary>
        /// 获取实体对象
        /// </summary>
        /// <param name="sKU_ID">与数据库匹配的唯一的识别值</param>
        /// <returns>实体对象</returns>
        public SKUInfo GetEntity(string sKU_ID)
        {
            // An unknown SKU_ID returns this new SKUInfo with unset fields rather than null. Items
            // is not loaded here; only the SKUs columns are mapped.
            SKUInfo entity = new SKUInfo();
            try
            {
                //定义SQL参数
                SqlParameter[] parms = GetKeyParameter(sKU_ID);
                //执行Reader
                SqlDataReader dbReader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
                if (dbReader.Read())
                {
                    // SKU_ID and the text columns go through ToString, which gives an empty string
                    // for a database NULL. Product_ID, Weight and Stock use Convert.ToInt32 and
                    // the prices use Convert.ToDecimal, and these throw on NULL.
                    entity.SKU_ID = dbReader["SKU_ID"].ToString();
                    entity.Product_ID = Convert.ToInt32(dbReader["Product_ID"]);
                    entity.SKU = dbReader["SKU"].ToString();
                    entity.SKU_Content = dbReader["SKU_Content"].ToString();
                    entity.Weight = Convert.ToInt32(dbReader["Weight"]);
                    entity.Stock = Convert.ToInt32(dbReader["Stock"]);
                    entity.Cost_Price = Convert.ToDecimal(dbReader["Cost_Price"]);
                    entity.Sale_Price = Convert.ToDecimal(dbReader["Sale_Price"]);
                }
                dbReader.Close();
                return entity;
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + "SKU.GetEntity(...):" + exp.Message);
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
            // Null becomes empty. The trimmed upper-case copy is used only to reject filters
            // starting with WHERE or AND, because the filter text is appended after WHERE 1=1 AND.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string upFilter = sqlFilter.ToUpper().Trim();

            //如果以where开头出错提示
            if (upFilter.StartsWith("WHERE"))
            {
                // These checks sit outside the try, so they reach the caller without the CODE_PATH
                // prefix.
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
                // For example, filter Product_ID=5 with orderBy Sale_Price DESC gives SELECT *
                // FROM [Tb_Prefix]SKUs WHERE 1=1 AND Product_ID=5 ORDER BY Sale_Price DESC. A null
                // or empty orderBy adds no ORDER BY.
                sql = sql + " WHERE 1=1 AND " + sqlFilter;
            }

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
                throw new Exception(CODE_PATH + "SKU.GetDataList(...):" + exp.Message);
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

            // The paging procedure gets the table name, the filter without WHERE, SKU_ID as the
            // key column, the order text, and currPage and pageSize as given. No range check is
            // done here.
            SqlParameter[] parms ={
								 SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix+"SKUs"),
                                 SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
                                 SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar,"SKU_ID"),
                                 SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),
                                 SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                                 SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
                                 };
            try
            {
                // Uses the ConnectionString member rather than DBConfig.ConnectionString and runs
                // PRO_GETLIST as a stored procedure.
                DataSet dbSet = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return dbSet.Tables[0];
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + "SKU.GetDataList(...):" + exp.Message);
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
                // The filter checks sit inside the try here, so their messages come back prefixed
                // with CODE_PATH and the method name.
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
                    // For example, Stock>0 becomes SELECT COUNT(*) FROM [Tb_Prefix]SKUs WHERE
                    // Stock>0. An empty filter leaves the bare COUNT with a trailing space, which
                    // counts every row.
                    sqlFilter = "WHERE " + sqlFilter;
                }
                string sql = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) returns an int, so the boxed scalar unboxes directly. The count covers
                // all matching rows, with no paging applied.
                int iCnt = (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
                return iCnt;
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + "SKU.GetDataListCnt(...):" + exp.Message);
            }
        }

        #region 帮助方法
        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="entity">操作实体</param>
        /// <returns>SqlParameter[]</returns>
        private SqlParameter[] GetParameters(SKUInfo entity)
        {
            // These names match the placeholders in SQL_INSERT and SQL_UPDATE, so both statements
            // use this builder. SKU_ID is bound as VarChar because the key is a string,
            // Product_ID, Weight and Stock as Int, and the two prices as Decimal.
            SqlParameter[] parms = {
                                    	SQLHelper.MakeInParam("@SKU_ID", SqlDbType.VarChar, entity.SKU_ID),
                                        SQLHelper.MakeInParam("@Product_ID", SqlDbType.Int, entity.Product_ID),
                                        SQLHelper.MakeInParam("@SKU", SqlDbType.VarChar, entity.SKU),
                                        SQLHelper.MakeInParam("@SKU_Content", SqlDbType.VarChar, entity.SKU_Content),
                                        SQLHelper.MakeInParam("@Weight", SqlDbType.Int, entity.Weight),
                                        SQLHelper.MakeInParam("@Stock", SqlDbType.Int, entity.Stock),
                                        SQLHelper.MakeInParam("@Cost_Price", SqlDbType.Decimal, entity.Cost_Price),
                                        SQLHelper.MakeInParam("@Sale_Price", SqlDbType.Decimal, entity.Sale_Price)
                                         };
            return parms;
        }

        /// <summary>
        /// 获取主键参数
        /// </summary>
        /// <param name="sKU_ID">主键</param>
        /// <returns>SqlParameter[]</returns>
        private SqlParameter[] GetKeyParameter(string sKU_ID)
        {
            // Shared by Delete, ExistsByID and GetEntity, whose SQL all filter on @SKU_ID. Delete
            // also passes the same string to SKUItem.DeleteBySKUID.
            SqlParameter[] parms ={
  	                                 SQLHelper.MakeInParam("@SKU_ID", SqlDbType.VarChar,sKU_ID)
                                 };
            return parms;
        }
        #endregion
    }
}
