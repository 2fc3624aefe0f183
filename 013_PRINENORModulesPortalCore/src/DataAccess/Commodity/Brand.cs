/*
 * Maintains rows of the prefixed Brands table and maps them to and from BrandInfo through
 * SQLHelper. Insert, Update and Delete bind named parameters, GetParameters for the whole entity
 * and GetKeyParameter for the key, and count success as at least one affected row; UpdateImage
 * changes only the logo column. ExistsByID and ExistsByName probe with a data reader, and
 * GetEntity fills a BrandInfo from the first row. The list methods either build plain SQL from a
 * caller filter or pass paging to a stored procedure. Each public method reports failure as a new
 * Exception whose message starts with CODE_PATH.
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
    /// 数据访问类:品牌操作类
    /// </summary>
    public class Brand : DAOBase
    {
        //设置类编码
        private const string CODE_PATH = "DAL.Brand.";
        /// <summary>
        /// Instance-level array that Insert, Update and UpdateImage reassign before each use;
        /// ExistsByName declares its own local of the same name instead.
        /// </summary>
        private SqlParameter[] parms;
        #region SQL Build...
        //数据表
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "Brands(Brand_ID,Brand_Name,Input_Code,Brand_Logo,Company_URL,Brand_Desc,Order_Index,SEO_Title,SEO_Keywords,SEO_Description,Status)VALUES(@Brand_ID,@Brand_Name,@Input_Code,@Brand_Logo,@Company_URL,@Brand_Desc,@Order_Index,@SEO_Title,@SEO_Keywords,@SEO_Description,@Status)";
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "Brands WHERE Brand_ID=@Brand_ID";
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "Brands SET Brand_ID=@Brand_ID,Brand_Name=@Brand_Name,Input_Code=@Input_Code,Brand_Logo=@Brand_Logo,Company_URL=@Company_URL,Brand_Desc=@Brand_Desc,Order_Index=@Order_Index,SEO_Title=@SEO_Title,SEO_Keywords=@SEO_Keywords,SEO_Description=@SEO_Description,Status=@Status WHERE Brand_ID=@Brand_ID";
        private string SQL_UPDATE_IMAGE = "UPDATE " + Tb_Prefix + "Brands SET Brand_Logo=@Brand_Logo WHERE Brand_ID=@Brand_ID";
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "Brands WHERE Brand_ID=@Brand_ID";
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "Brands WHERE Brand_ID=@Brand_ID";
        /// <summary>
        /// Exact match on Brand_Name, with letter case and trailing spaces decided by the column's
        /// collation in SQL Server.
        /// </summary>
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "Brands WHERE Brand_Name=@Brand_Name";
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "Brands";
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "Brands";
        //存储过程
        private string PRO_GETLIST = "va_Pager201301";
        /// <summary>
        /// Being static, this is set before the instance SQL strings above are built from it, so
        /// they contain the configured prefix.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        #endregion
        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Insert(BrandInfo entity)
        {
            try
            {
                
                // Brand_ID is listed in SQL_INSERT, so the caller supplies the key in
                // entity.Brand_ID instead of getting one back.
                parms= GetParameters(entity);
                // Runs on its own connection from DBConfig.ConnectionString, outside any
                // transaction.
                int rows = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                return (rows > 0) ? true : false;
            }
            catch(System.Exception ex)
            {
                // The original exception type and stack are not kept; the message reads
                // "DAL.Brand.Brand.Insert(...):" plus the original text.
                throw new System.Exception(CODE_PATH+"Brand.Insert(...):"+ex.Message);
            }
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        /// <param name="brand_ID"></param>
        /// <returns></returns>
        public bool Delete(int brand_ID)
        {
            try
            {
                // Binds the @Brand_ID placeholder used in SQL_DELETE.
                SqlParameter[] keyParms = GetKeyParameter(brand_ID);
                int rows = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, keyParms);
                // False, not an exception, when no brand has that ID.
                return (rows > 0) ? true : false;
            }
            catch(System.Exception ex)
            {
                throw new System.Exception(CODE_PATH+"Brand.Delete(...):"+ ex.Message);
            }
        }
        /// <summary>
        /// 更新表
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Update(BrandInfo entity)
        {
            try
            {
                // The full parameter set is reused; SET Brand_ID=@Brand_ID writes the same value
                // the WHERE clause matched, so the key itself does not change.
                parms=GetParameters(entity);
                int rows = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_UPDATE, parms);
                // Zero rows when no brand has entity.Brand_ID.
                return (rows > 0) ? true : false;
            }
            catch(System.Exception ex)
            {
                throw new System.Exception(CODE_PATH+"Brand.Update(...):"+ ex.Message);
            }
        }
        /// <summary>
        /// 更新[品牌][Brand_Logo]字段
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                // The key arrives as a string and is converted with int.Parse, so a non-numeric or
                // empty key throws FormatException, which the catch below rewraps. Example: key
                // "12" and value "logo.png" set Brand_Logo of brand 12.
                parms = new SqlParameter[]
                {
                    SQLHelper.MakeInParam("@Brand_Logo",		SqlDbType.VarChar,  value),
                    SQLHelper.MakeInParam("@Brand_ID",		SqlDbType.Int,	int.Parse(key))
                    
                };
                // Only Brand_Logo is written; every other column keeps its stored value.
                int rows = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_UPDATE_IMAGE, parms);
                return (rows > 0) ? true : false;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(CODE_PATH + "Ad.UpdateImage(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 判断某一主键是否存在
        /// </summary>
        /// <param name="brand_ID"></param>
        /// <returns></returns>
        public bool ExistsByID(int brand_ID)
        {
            bool flag = false;
            try
            {
                // Uses the same key parameter as Delete and GetEntity.
                SqlParameter[] keyWhere = GetKeyParameter(brand_ID);
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, keyWhere);
                // Any first row is enough; its columns are never read.
                if (reader.Read())
                {
                    flag = true;
                }
               reader.Close();
                return flag;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(CODE_PATH + "Brand.ExistsByID(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 判断品牌名称是否重复
        /// </summary>
        /// <param name="brand_Name"></param>
        /// <returns></returns>
        public bool ExistsByName(string brand_Name)
        {
            bool flag = false;
            try
            {
                // Local array that shadows the parms field, so this check leaves the field
                // untouched.
                SqlParameter[] parms = new SqlParameter[] { 
					SQLHelper.MakeInParam("@Brand_Name",		SqlDbType.VarChar,	brand_Name	)
				};
             
                // True when any brand already has exactly this name.
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);
                if (reader.Read())
                {
                    flag = true;
                }
               reader.Close();
                return flag;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(CODE_PATH + "Brand.ExistsByName(...):" + ex.Message);
            }
        }
        //获取实体
        public BrandInfo GetEntity(int brand_ID)
        {
            // Returned unchanged when no row matches, so a missing Brand_ID gives a BrandInfo
            // holding only its constructor defaults rather than null.
            BrandInfo entity = new BrandInfo();
            try
            {
                SqlParameter[] keyWhere = GetKeyParameter(brand_ID);
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, keyWhere);
                if (reader.Read())
                {	
                    // Integer columns go through Convert.ToInt32, which throws on DBNull; text
                    // columns use ToString, which turns DBNull into "".
                    entity.Brand_ID = Convert.ToInt32(reader["Brand_ID"]);
		            entity.Brand_Name = reader["Brand_Name"].ToString();
		            entity.Input_Code = reader["Input_Code"].ToString();
		            entity.Brand_Logo = reader["Brand_Logo"].ToString();
		            entity.Company_URL = reader["Company_URL"].ToString();
		            entity.Brand_Desc = reader["Brand_Desc"].ToString();
		            entity.Order_Index = Convert.ToInt32(reader["Order_Index"]);
		            entity.SEO_Title = reader["SEO_Title"].ToString();
		            entity.SEO_Keywords = reader["SEO_Keywords"].ToString();
		            entity.SEO_Description = reader["SEO_Description"].ToString();
		            // Status is read as text, matching the VarChar type it is written with in
		            // GetParameters.
		            entity.Status = reader["Status"].ToString();
                }
                // Closed on the success path before the entity is returned.
                reader.Close();
                return entity;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(CODE_PATH + "Brand.GetEntity(...):" + ex.Message);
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
            // The check ignores leading spaces and letter case: " And Status='1'" becomes "AND
            // STATUS='1'" and is rejected, since a WHERE is added below.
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
                // Example: filter "Status='1'" with orderBy "Order_Index" yields "SELECT * FROM
                // <prefix>Brands WHERE 1=1 AND Status='1' ORDER BY Order_Index".
                cmdText += " WHERE 1=1 AND " + sqlFilter;
            }
            // Without orderBy, no ORDER BY is added and row order is left to the database.
            if (!string.IsNullOrEmpty(orderBy))
            {
                cmdText = cmdText + " ORDER BY " + orderBy;
            }
            // Only the query runs inside the try; the filter checks above throw without the
            // CODE_PATH prefix.
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText);
                return ds.Tables[0];
            }
            catch (System.Exception ex)
            {
                throw new System.Exception( CODE_PATH+"Brand.GetDataList(...):" + ex.Message);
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
            // The procedure receives the prefixed table name, the filter without WHERE, Brand_ID
            // as the key field, the sort text and the page index and size; the paging itself
            // happens in PRO_GETLIST.
            SqlParameter[] parameters = new SqlParameter[]
			{
				SQLHelper.MakeInParam("@TableName",		SqlDbType.VarChar,	Tb_Prefix+"Brands"),//表名
				SQLHelper.MakeInParam("@SqlFilter",	SqlDbType.VarChar,	sqlFilter	),//筛选条件
				SQLHelper.MakeInParam("@KeyFieldName",	SqlDbType.VarChar,  "Brand_ID"),
                SQLHelper.MakeInParam("@OrderBy",		SqlDbType.VarChar,	orderBy),
				SQLHelper.MakeInParam("@PageIndex",		SqlDbType.Int,		currPage),
				SQLHelper.MakeInParam("@PageSize",		SqlDbType.Int,		pageSize)
            };
            try
            {
                // ConnectionString here is the one inherited from DAOBase, not
                // DBConfig.ConnectionString.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST,parameters);
                // The procedure's first result set is taken as the page.
                return ds.Tables[0];
            }
            catch (System.Exception ex)
            {
                throw new System.Exception( CODE_PATH+"Brand.GetDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 获取数据列表数
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // These checks sit inside the try, so a rejected filter comes back prefixed with
                // "DAL.Brand.Brand.GetDataListCnt(...):".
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
                    // The count query has no "1=1 AND", so the filter is joined directly:
                    // "Status='1'" becomes "WHERE Status='1'".
                    sqlFilter = "WHERE " + sqlFilter;
                }
                string cmdText = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) comes back as a boxed Int32, which the cast unboxes; an empty filter
                // counts all brands.
                int result = (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, cmdText);
                return result;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception( CODE_PATH+"Brand.GetDataListCnt(...):" + ex.Message);
            }
        }
       
        #region ORM映射
        /// <summary>
        /// 根据值获取参数集合
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private SqlParameter[] GetParameters(BrandInfo entity)
        {
            // Binds by name every placeholder used by SQL_INSERT and SQL_UPDATE; Brand_Desc is
            // sent as Text, the other strings as VarChar, and Brand_ID and Order_Index as Int.
            SqlParameter[] parameters = new SqlParameter[]
			{
				SQLHelper.MakeInParam("@Brand_ID",	SqlDbType.Int,	entity.Brand_ID	),
				SQLHelper.MakeInParam("@Brand_Name",	SqlDbType.VarChar,	entity.Brand_Name	),
				SQLHelper.MakeInParam("@Input_Code",	SqlDbType.VarChar,	entity.Input_Code	),
				SQLHelper.MakeInParam("@Brand_Logo",	SqlDbType.VarChar,	entity.Brand_Logo	),
				SQLHelper.MakeInParam("@Company_URL",	SqlDbType.VarChar,	entity.Company_URL	),
				SQLHelper.MakeInParam("@Brand_Desc",	SqlDbType.Text,	        entity.Brand_Desc	),
				SQLHelper.MakeInParam("@Order_Index",	SqlDbType.Int,	entity.Order_Index	),
				SQLHelper.MakeInParam("@SEO_Title",	SqlDbType.VarChar,	entity.SEO_Title	),
				SQLHelper.MakeInParam("@SEO_Keywords",	SqlDbType.VarChar,	entity.SEO_Keywords	),
				SQLHelper.MakeInParam("@SEO_Description",	SqlDbType.VarChar,	entity.SEO_Description	),
				SQLHelper.MakeInParam("@Status",	SqlDbType.VarChar,	entity.Status	)
            };
            return parameters;
        }
        /// <summary>
        /// 根据相应的主键设置相应的查询条件
        /// </summary>  
        /// <param name="brand_ID"></param>
        /// <returns></returns>
        private SqlParameter[] GetKeyParameter(int brand_ID)
        {
            // One @Brand_ID Int parameter, the key that SQL_DELETE, SQL_GETENTITY and
            // SQL_EXISTS_BY_ID filter on.
            SqlParameter[] parameters = new SqlParameter[]
			{
				SQLHelper.MakeInParam("@Brand_ID",	SqlDbType.Int,	brand_ID)	
			};
            return parameters;
        }
        #endregion        
    }
}
