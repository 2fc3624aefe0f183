/*
 * Reads and writes rows of the prefixed AttributeValues table through SQLHelper, and maps them to
 * and from AttributeValueInfo. The write methods bind named parameters from GetParameters or
 * GetKeyParameter and count success as at least one affected row. Single-row reads step a data
 * reader; list reads fill a DataSet and return its first table. Insert runs on a SqlTransaction
 * that the caller supplies, while every other method opens its own connection from a connection
 * string. Every failure is rethrown as a plain Exception whose message starts with CODE_PATH and
 * the method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using PRINENOR.Utils;

using PRINENOR.Modules.Portal.Core.Models.Commodity;
using PRINENOR.Modules.Portal.Core.Config;
namespace PRINENOR.Modules.Portal.Core.DataAccess.Commodity
{
    /// <summary>
    /// 数据访问类:属性值操作类
    /// </summary>
    public class AttributeValue : DAOBase
    {
        //设置类编码
        private const string CODE_PATH = "DAL.AttributeValue.";
        /// <summary>
        /// Scratch array that Insert and Update overwrite on each call; no method reads a value
        /// left over from an earlier call.
        /// </summary>
        private SqlParameter[] parms;
        #region SQL Build...
        //数据表
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "AttributeValues(Attribute_ID,Value_Text,Value_Image,Order_Index)VALUES(@Attribute_ID,@Value_Text,@Value_Image,@Order_Index)";
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "AttributeValues WHERE Value_ID=@Value_ID";
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "AttributeValues SET Attribute_ID=@Attribute_ID,Value_Text=@Value_Text,Value_Image=@Value_Image,Order_Index=@Order_Index WHERE Value_ID=@Value_ID";
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "AttributeValues WHERE Value_ID=@Value_ID";
        /// <summary>
        /// Same query as SQL_GETENTITY; ExistsByID only checks whether any row comes back, not its
        /// columns.
        /// </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "AttributeValues WHERE Value_ID=@Value_ID";
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "AttributeValues WHERE ";
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "AttributeValues";
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "AttributeValues";
        //存储过程
        private string PRO_GETLIST = "va_Pager201301";
        /// <summary>
        /// Being static, this is assigned before the instance field initializers above run, so each
        /// SQL string embeds the configured prefix; a prefix "p_" gives "INSERT INTO
        /// p_AttributeValues(...)".
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        #endregion
        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Insert(AttributeValueInfo entity,SqlTransaction trans)
        {
            try
            {
                
                // Value_ID is not in the INSERT column list, so the @Value_ID parameter built here
                // is passed but not referenced by the statement.
                parms= GetParameters(entity);
                // Runs inside the caller's transaction, so the row only persists if the caller
                // commits it.
                int rows = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_INSERT, parms);
                return (rows > 0) ? true : false;
            }
            catch(System.Exception ex)
            {
                // Only the message carries over: a failure reads
                // "DAL.AttributeValue.AttributeValue.Insert(...):" followed by the original text.
                throw new System.Exception(CODE_PATH+"AttributeValue.Insert(...):"+ex.Message);
            }
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        /// <param name="value_ID"></param>
        /// <returns></returns>
        public bool Delete(int value_ID)
        {
            try
            {
                SqlParameter[] keyParms = GetKeyParameter(value_ID);
                int rows = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, keyParms);
                // When no row has that Value_ID, zero rows are affected and false is returned
                // rather than an exception.
                return (rows > 0) ? true : false;
            }
            catch(System.Exception ex)
            {
                throw new System.Exception(CODE_PATH+"AttributeValue.Delete(...):"+ ex.Message);
            }
        }
        /// <summary>
        /// 更新表
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Update(AttributeValueInfo entity)
        {
            try
            {
                // The WHERE clause matches on entity.Value_ID, so the entity must already carry
                // the key of the row to change; the four other columns are all overwritten from
                // the entity.
                parms=GetParameters(entity);
                int rows = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_UPDATE, parms);
                // False when no row has entity.Value_ID.
                return (rows > 0) ? true : false;
            }
            catch(System.Exception ex)
            {
                throw new System.Exception(CODE_PATH+"AttributeValue.Update(...):"+ ex.Message);
            }
        }
        /// <summary>
        /// 判断某一主键是否存在
        /// </summary>
        /// <param name="value_ID"></param>
        /// <returns></returns>
        public bool ExistsByID(int value_ID)
        {
            bool flag = false;
            try
            {
                SqlParameter[] keyWhere = GetKeyParameter(value_ID);
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, keyWhere);
                // Reading one row is enough to prove the key exists.
                if (reader.Read())
                {
                    flag = true;
                }
               // Closed on the success path before the flag is returned.
               reader.Close();
                return flag;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(CODE_PATH + "AttributeValue.ExistsByID(...):" + ex.Message);
            }
        }
        //获取实体
        public AttributeValueInfo GetEntity(int value_ID)
        {
            // Created up front and returned even when no row matches, so a missing Value_ID yields
            // an entity with unset fields rather than null.
            AttributeValueInfo entity = new AttributeValueInfo();
            try
            {
                SqlParameter[] keyWhere = GetKeyParameter(value_ID);
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, keyWhere);
                if (reader.Read())
                {	
                    // Convert.ToInt32 throws on a DBNull column, while ToString on DBNull gives
                    // "", so null text or image columns come back empty but a null integer column
                    // fails the call.
                    entity.Value_ID = Convert.ToInt32(reader["Value_ID"]);
		            entity.Attribute_ID = Convert.ToInt32(reader["Attribute_ID"]);
		            entity.Value_Text = reader["Value_Text"].ToString();
		            entity.Value_Image = reader["Value_Image"].ToString();
		            entity.Order_Index = Convert.ToInt32(reader["Order_Index"]);
                }
                reader.Close();
                return entity;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(CODE_PATH + "AttributeValue.GetEntity(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 获取数据列表，参数：排序
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            // Trimmed and upper-cased only for the check; the untouched text is what goes into the
            // SQL. Example: " where Attribute_ID=3" becomes "WHERE ATTRIBUTE_ID=3" and is
            // rejected, because the method adds its own WHERE.
            string tag_Filter = sqlFilter.ToUpper().Trim();
            if (tag_Filter.StartsWith("WHERE"))
            {
                throw new System.Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tag_Filter.StartsWith("AND"))
            {
                throw new System.Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            string cmdText = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // "1=1 AND" lets the caller's condition be appended as it stands. Example: filter
                // "Attribute_ID=3" with orderBy "Order_Index" gives "SELECT * FROM
                // <prefix>AttributeValues WHERE 1=1 AND Attribute_ID=3 ORDER BY Order_Index"; a
                // null or empty filter adds no WHERE at all.
                cmdText += " WHERE 1=1 AND " + sqlFilter;
            }
            // orderBy is appended unchanged, so it must already be valid ORDER BY text such as
            // "Order_Index DESC".
            if (!string.IsNullOrEmpty(orderBy))
            {
                cmdText = cmdText + " ORDER BY " + orderBy;
            }
            // The prefix checks above throw outside this try, so their messages reach the caller
            // without the CODE_PATH prefix.
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText);
                return ds.Tables[0];
            }
            catch (System.Exception ex)
            {
                throw new System.Exception( CODE_PATH+"AttributeValue.GetDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 获取数据列表，分页
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序方式</param>
        /// <returns></returns>
        public DataTable GetDataList( int currPage, int pageSize,string sqlFilter, string orderBy)
        {
            // Same checks as the unpaged overload; here the filter is passed on bare, with no
            // WHERE added.
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            string tag_Filter = sqlFilter.ToUpper().Trim();
            if (tag_Filter.StartsWith("WHERE"))
            {
                throw new System.Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tag_Filter.StartsWith("AND"))
            {
                throw new System.Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // Paging is left to the PRO_GETLIST stored procedure. It receives the prefixed table
            // name, the filter, Value_ID as the key column, the sort text, and the page index and
            // size.
            SqlParameter[] parameters = new SqlParameter[]
			{
				SQLHelper.MakeInParam("@TableName",		SqlDbType.VarChar,	Tb_Prefix+"AttributeValues"),//表名
				SQLHelper.MakeInParam("@SqlFilter",	SqlDbType.VarChar,	sqlFilter	),//筛选条件
				SQLHelper.MakeInParam("@KeyFieldName",	SqlDbType.VarChar,  "Value_ID"),
                SQLHelper.MakeInParam("@OrderBy",		SqlDbType.VarChar,	orderBy),
				SQLHelper.MakeInParam("@PageIndex",		SqlDbType.Int,		currPage),
				SQLHelper.MakeInParam("@PageSize",		SqlDbType.Int,		pageSize)
            };
            try
            {
                // Uses the ConnectionString inherited from DAOBase rather than
                // DBConfig.ConnectionString as the other methods do.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST,parameters);
                // Only the procedure's first result set is returned as the page.
                return ds.Tables[0];
            }
            catch (System.Exception ex)
            {
                throw new System.Exception( CODE_PATH+"AttributeValue.GetDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 获取数据列表数
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            // Unlike in the list methods, the prefix checks here run inside the try, so a rejected
            // filter comes back prefixed with CODE_PATH and the method name.
            try
            {
                sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
                string tag_Filter = sqlFilter.ToUpper().Trim();
                if (tag_Filter.StartsWith("WHERE"))
                {
                    throw new System.Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (tag_Filter.StartsWith("AND"))
                {
                    throw new System.Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    sqlFilter = "WHERE " + sqlFilter;
                }
                // Example: filter "Attribute_ID=3" gives "SELECT COUNT(*) FROM
                // <prefix>AttributeValues WHERE Attribute_ID=3"; an empty filter leaves only a
                // trailing space and counts the whole table.
                string cmdText = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) yields a SQL int, which arrives as a boxed Int32, so the direct cast
                // holds.
                int result = (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, cmdText);
                return result;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception( CODE_PATH+"AttributeValue.GetDataListCnt(...):" + ex.Message);
            }
        }
       
        #region ORM映射
        /// <summary>
        /// 根据值获取参数集合
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private SqlParameter[] GetParameters(AttributeValueInfo entity)
        {
            // Parameter names match the placeholders in SQL_INSERT and SQL_UPDATE; Value_Text and
            // Value_Image go as VarChar and the rest as Int.
            SqlParameter[] parameters = new SqlParameter[]
			{
				SQLHelper.MakeInParam("@Value_ID",	SqlDbType.Int,	entity.Value_ID	),
				SQLHelper.MakeInParam("@Attribute_ID",	SqlDbType.Int,	entity.Attribute_ID	),
				SQLHelper.MakeInParam("@Value_Text",	SqlDbType.VarChar,	entity.Value_Text	),
				SQLHelper.MakeInParam("@Value_Image",	SqlDbType.VarChar,	entity.Value_Image	),
				SQLHelper.MakeInParam("@Order_Index",	SqlDbType.Int,	entity.Order_Index	)
            };
            return parameters;
        }
        /// <summary>
        /// 根据相应的主键设置相应的查询条件
        /// </summary>  
        /// <param name="value_ID"></param>
        /// <returns></returns>
        private SqlParameter[] GetKeyParameter(int value_ID)
        {
            // A single @Value_ID parameter, shared by Delete, ExistsByID and GetEntity, whose
            // statements all filter on Value_ID.
            SqlParameter[] parameters = new SqlParameter[]
			{
				SQLHelper.MakeInParam("@Value_ID",	SqlDbType.Int,	value_ID)	
			};
            return parameters;
        }
        #endregion        
    }
}
