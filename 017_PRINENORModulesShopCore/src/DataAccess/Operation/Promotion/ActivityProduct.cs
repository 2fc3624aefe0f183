/*
 * Manages the prefixed PromotionalActivity_Products table, which links activities to products
 * through an Activity_ID and Product_ID pair that serves as the row key. Single-row operations
 * bind both IDs through GetKeyParameter or GetParameters, and DeleteByActivityID removes every
 * product of one activity. The list, paged and count queries read from an inner join with the
 * Products table that adds name, code and price, while GetTopXDataList reads the link table alone.
 * Caller filter text is checked not to start with WHERE or AND before it is appended. Failures
 * inside try blocks are rethrown with CODE_PATH and the method name prefixed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.Operation.Promotion;

using PRINENOR.Utils;
 
namespace PRINENOR.Modules.Shop.Core.DataAccess.Operation.Promotion
{
    /// <summary>
    /// 数据访问类:ActivityProduct.cs
    /// </summary>
    public class ActivityProduct : DAOBase
    {
        #region 构造函数与初始化信息
        /// <summary>
        /// Prefix for wrapped exception messages; for example, a failed bulk removal surfaces as
        /// "DAL.ActivityProduct.DeleteByActivityID(...):" followed by the inner message.
        /// </summary>
        private const string CODE_PATH="DAL.ActivityProduct.";
        /// <summary>
        /// 获取数据库表名前缀
        /// </summary>
        static string Tb_Prefix = DBConfig.Tb_Prefix;
        /// <summary>
        /// 插入方法的SQL语句
        /// </summary>
        string SQL_INSERT = "INSERT INTO "+Tb_Prefix+"PromotionalActivity_Products(Activity_ID,Product_ID)VALUES(@Activity_ID,@Product_ID)";
        /// <summary>
        /// 删除方法的SQL语句
        /// </summary>
        string SQL_DELETE = "DELETE FROM "+Tb_Prefix+"PromotionalActivity_Products WHERE Activity_ID=@Activity_ID AND Product_ID=@Product_ID";
        /// <summary>
        /// Matches on Activity_ID alone, so it removes every link of that activity whatever the
        /// product.
        /// </summary>
        string SQL_DELETE_BY_ACTIVITYID = "DELETE FROM "+Tb_Prefix+"PromotionalActivity_Products WHERE Activity_ID=@Activity_ID";
        /// <summary>
        /// 更新方法的SQL语句
        /// </summary>
        string SQL_UPDATE = "UPDATE "+Tb_Prefix+"PromotionalActivity_Products SET Activity_ID=@Activity_ID,Product_ID=@Product_ID WHERE Activity_ID=@Activity_ID AND Product_ID=@Product_ID";
        /// <summary>
        /// 获取实体对象的SQL语句
        /// </summary>
        string SQL_GETENTITY = "SELECT * FROM "+Tb_Prefix+"PromotionalActivity_Products WHERE Activity_ID=@Activity_ID AND Product_ID=@Product_ID";
        /// <summary>
        /// 判断记录是否存在的SQL语句(根据ID)
        /// </summary>
        string SQL_EXISTS_BY_ID = "SELECT * FROM "+Tb_Prefix+"PromotionalActivity_Products WHERE Activity_ID=@Activity_ID AND Product_ID=@Product_ID";
        /// <summary>
        /// 获取列表的SQL语句(返回DataTable,请先用字符串儿filter数据)
        /// </summary>
        string SQL_GETLIST = "SELECT * FROM (SELECT ap.Activity_ID,p.Product_ID,p.Product_Name,p.Product_Code,p.Price FROM "+Tb_Prefix+"PromotionalActivity_Products ap INNER JOIN "+Tb_Prefix+ "Products p ON ap.Product_ID=p.Product_ID) AS T";
        /// <summary>
        /// 获取列表的SQL语句(返回记录数,请先用字符串儿filter数据)
        /// </summary>
        string SQL_GETLIST_CNT =  "SELECT COUNT(*) FROM {0}";
        /// <summary>
        /// 获取topX列表的SQL语句(适合于大量数据时的查询速度,须传Top的行数,请先用字符串儿filter数据)
        /// </summary>
        string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM "+Tb_Prefix+"PromotionalActivity_Products";
        /// <summary>
        /// 用于分页获取数据列表的存储过程名称
        /// </summary>
        string PRO_GETLIST = "va_Pager201301";
        #endregion

        /// <summary>
        /// Shared by Insert and Update, which overwrite it on every call; the other methods use
        /// local arrays instead.
        /// </summary>
        private SqlParameter[] parms;


        #region 增加 插入方法
        /// <summary>
        /// 向数据库中插入一条新记录
        /// </summary>
        /// <param name="entity">传入ActivityProductInfo对象</param>
        /// <returns></returns>
        public bool Insert(ActivityProductInfo entity)
        {
            try
            {
                // Opens its own connection rather than joining a caller transaction; both key
                // values come from the entity.
                parms=GetParameters(entity);
                int result= SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                return result > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH+"Insert(...):"+ex.Message);
            }
        }
        #endregion

        #region 删除 Delete
        /// <summary>
        /// 根据实体中的关键字删除一条记录
        /// </summary>
        /// <param name="activity_ID"></param>
        /// <param name="product_ID"></param>
        /// <returns></returns>
        public bool Delete(int activity_ID,int product_ID)
        {
            try
            {
                // Both IDs must match, so only the single linking row is targeted, and the result
                // is false when that pair is absent.
                SqlParameter[] arParms = GetKeyParameter(activity_ID,product_ID);
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, arParms);
                return result > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH+"Delete(...):" + ex.Message);
            }
        }
        /// <summary>
        /// Builds its one parameter inline because GetKeyParameter always supplies both IDs. It
        /// returns true when at least one link was removed, and false when the activity had none,
        /// which is not treated as an error.
        /// </summary>
        public bool DeleteByActivityID(int activity_ID)
        {
            try
            {
                SqlParameter[] arParms ={ 
                                SQLHelper.MakeInParam("@Activity_ID",SqlDbType.Int,activity_ID)
                };
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE_BY_ACTIVITYID, arParms);
                return result > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH+"DeleteByActivityID(...):" + ex.Message);
            }
        }
        #endregion

        #region 修改 更新方法
        /// <summary>
        /// 更新一条记录
        /// </summary>
        /// <param name="entity">唯一标识实体的实例</param>
        /// <returns>bool</returns>
        public bool Update(ActivityProductInfo entity)
        {
            try
            {
                 // Both parameters feed the SET and WHERE clauses alike; the result is true only
                 // when a row with the entity's Activity_ID and Product_ID pair was found.
                 parms =GetParameters(entity);
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE ,parms);
                return result > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH+"Update(...):" + ex.Message);
            }
        }
        #endregion

        #region 是否存在
        /// <summary>
        /// 判断一个记录是否存在
        /// </summary>
        /// <param name="activity_ID"></param>
        /// <param name="product_ID"></param>
        /// <returns></returns>
        public bool ExistsByID(int activity_ID,int product_ID)
        {
            bool result = false;
            try
            {
                SqlParameter[] parms = GetKeyParameter(activity_ID,product_ID);
                // Any returned row means the pair exists; only the first row is read before the
                // reader is closed.
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
                if (dr.Read())
                {
                    result = true;
                }
                dr.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH+"ExistsByID(...):" + ex.Message);
            }
        }
        #endregion

        #region 获取实体对象
        /// <summary>
        /// 获取一个表的实例类
        /// </summary>
        /// <param name="activity_ID"></param>
        /// <param name="product_ID"></param>
        /// <returns>ActivityProductInfo</returns>
        public ActivityProductInfo GetEntity(int activity_ID,int product_ID)
        {
            // Created before the query, so a missing pair yields this default-valued entity rather
            // than null.
            ActivityProductInfo entity = new ActivityProductInfo();
            try
            {
                SqlParameter[] parms = GetKeyParameter(activity_ID,product_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
                if (dr.Read())
                {
                    //填充实体
                    FillEntity(entity, dr);
                }
                dr.Close();
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH+"GetEntity(...):" + ex.Message);
            }
        }
        //填充实体
        private void FillEntity(ActivityProductInfo entity, SqlDataReader dr)
        {
            // Only the two key columns are mapped; a DBNull in either makes Convert throw
            // InvalidCastException.
            entity.Activity_ID = Convert.ToInt32(dr["Activity_ID"]);
			entity.Product_ID = Convert.ToInt32(dr["Product_ID"]);
        }
        #endregion

        #region 获取 非分页DataTable
        /// <summary>
        /// 获取数据表中的记录,返回DataTable
        /// </summary>
        /// <param name="sqlFilter">查询参数(sql文的where后面的部份)</param>
        /// <param name="orderBy">排序规则(sql文的order by后面的部份)</param>
        /// <returns></returns>
        public System.Data.DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // A null filter becomes empty, and the prefix test runs on an upper-cased, trimmed
            // copy, so " where ..." and "and ..." are both rejected, as is any filter whose first
            // word merely begins with those letters.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string sqlFilterUpper = sqlFilter.ToUpper().Trim();
            if (sqlFilterUpper.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (sqlFilterUpper.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            string selectSQL = SQL_GETLIST; 
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // Filter and order apply to the joined columns of T. Example: filter
                // "Activity_ID=3" with orderBy "Price DESC" gives "SELECT * FROM (...join...) AS T
                // WHERE 1=1 AND Activity_ID=3 ORDER BY Price DESC".
                selectSQL += " WHERE 1=1 AND " + sqlFilter ;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                selectSQL += " ORDER BY " + orderBy;
            }
            System.Data.DataTable result;
            try
            {
                DataSet dataSet = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, selectSQL);
                // The statement yields a single result set, so the first table holds the whole
                // result.
                result = dataSet.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH+"GetDataList(...):" + ex.Message);
            }
            return result;
        }
        #endregion

        #region 获取 分页DataTable
        /// <summary>
        /// 分页获取数据列表,返回DataTable
        /// </summary>
        /// <param name="currPage">当前第几页(从上个页面中传过来,且currPage>0)</param>
        /// <param name="pageSize">每页有几条记录(int类型)</param>
        /// <param name="sqlFilter">查询参数(sql文的where后面的部份)</param>
        /// <param name="orderBy">排序规则(sql文的order by后面的部份)</param>
        /// <returns></returns>
        public System.Data.DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string sqlFilterUpper = sqlFilter.ToUpper().Trim();
            if (sqlFilterUpper.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (sqlFilterUpper.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // The joined query is wrapped in parentheses and passed as @TableName, so the
            // procedure pages over the join's columns, with Product_ID passed as the key field.
            string tableName="("+SQL_GETLIST+")";

            SqlParameter[] parms = 
            {
					SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, tableName),
					SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
					SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar,"Product_ID"),
					SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
					SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
					SQLHelper.MakeInParam("@PageSize", SqlDbType.Int,pageSize)
			};
            System.Data.DataTable result;
            try
            {
                // Uses the inherited ConnectionString, not DBConfig.ConnectionString as the
                // non-paged queries do.
                DataSet dataSet = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                result = dataSet.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH+"GetDataList(...):" + ex.Message);
            }
            return result;
        }
        #endregion

        #region 获取 数据条数(int类型)
        /// <summary>
        /// 获取数据表中的记录条数
        /// </summary>
        /// <param name="sqlFilter">查询参数(sql文的where后面的部份)</param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Validation runs inside the try here, so a rejected filter is rethrown with the
                // "DAL.ActivityProduct.GetDataListCnt(...):" prefix, unlike in the other list
                // methods.
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string sqlFilterUpper = sqlFilter.ToUpper().Trim();
                if (sqlFilterUpper.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (sqlFilterUpper.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter))//当传进来的过滤条件有效时
                {
                    sqlFilter = "WHERE " + sqlFilter;
                }
                // With filter "Activity_ID=3" this gives "SELECT COUNT(*) FROM (SELECT * FROM
                // (...join...) AS T) as t WHERE Activity_ID=3". The count therefore covers joined
                // rows only, so links whose product has no matching row in Products are not
                // counted.
                string selectSQL = String.Format(SQL_GETLIST_CNT,"("+SQL_GETLIST+") as t")+" " + sqlFilter ;

                object result = SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, selectSQL);
                // COUNT(*) comes back as a boxed int, so the direct unboxing cast matches its
                // type.
                return (int)result;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH+"GetDataListCnt(...):" + ex.Message);
            }
        }
        #endregion

        #region 获取 TOP X
        /// <summary>
        /// 获取topX DataTable(现主要用于系统前台中)
        /// </summary>
        /// <param name="topNum">topX中的X值</param>
        /// <param name="sqlFilter">查询参数(sql文的where后面的部份)</param>
        /// <returns></returns>
        public System.Data.DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string sqlFilterUpper = sqlFilter.ToUpper().Trim();
            if (sqlFilterUpper.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (sqlFilterUpper.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // Reads the link table without the join to Products used by GetDataList and
            // GetDataListCnt, so filter and order can only name the link table's own columns; 5
            // gives "SELECT TOP 5 * FROM <prefix>PromotionalActivity_Products".
            string selectSQL = String.Format(SQL_GET_TOPX_LIST,topNum.ToString());
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                selectSQL += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                selectSQL += " ORDER BY " + orderBy;
            }

            System.Data.DataTable result;
            try
            {
                DataSet dataSet = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, selectSQL);
                // The statement yields a single result set, so the first table holds the whole
                // result.
                result = dataSet.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH+"GetTopXDataList(...):" + ex.Message);
            }
            return result;
        }
        #endregion

        #region 共有方法 GetParameters(...),GetKeyParameter(...),ConvertDataRowToEntity(...)
        /// <summary>
        /// Both IDs serve Insert and Update; the names must match the placeholders in SQL_INSERT
        /// and SQL_UPDATE.
        /// </summary>
        private SqlParameter[] GetParameters(ActivityProductInfo entity)
        {
             SqlParameter[] parms = new SqlParameter[]{
                SQLHelper.MakeInParam("@Activity_ID",SqlDbType.Int,entity.Activity_ID),
                SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,entity.Product_ID)
				};
            return parms;
        }
        /// <summary>
        /// Supplies both IDs, matching the two-column WHERE clause of the delete, entity and exists
        /// statements.
        /// </summary>
        private SqlParameter[] GetKeyParameter(int activity_ID,int product_ID)
        {
            SqlParameter[] parms = new SqlParameter[]{
                SQLHelper.MakeInParam("@Activity_ID",SqlDbType.Int,activity_ID),
                SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,product_ID)
				};
            return parms;
        }
        /// <summary>
        /// 将一个DataRow转换为一个实体
        /// </summary>
        /// <param name="row">要转换的DataRow</param>
        /// <returns></returns>
        public ActivityProductInfo ConvertDataRowToEntity(DataRow row)
        {
            // Works on rows from either list query, since both carry Activity_ID and Product_ID;
            // joined columns such as Product_Name are ignored, and a null column keeps the
            // entity's default value.
            ActivityProductInfo entity = new ActivityProductInfo();
            if (row["Activity_ID"] != System.DBNull.Value)
            {
                entity.Activity_ID = Convert.ToInt32(row["Activity_ID"]);
            }
            
            if (row["Product_ID"] != System.DBNull.Value)
            {
                entity.Product_ID = Convert.ToInt32(row["Product_ID"]);
            }
            return entity;
        }
        #endregion
    }
}
