/*
 * Reads and writes rows of the product category table (the configured table prefix followed by
 * ProductCategories) and maps them to and from ProductCategoryInfo objects. Insert, Delete and
 * Update go through stored procedures named with DBConfig.Sp_Prefix. Image and sort-order updates,
 * existence checks, single-row reads and the unpaged list and count queries run as text SQL built
 * from the strings at the top; the paged list calls its own paging procedure. Every method hands
 * its command to SQLHelper and none relies on another having run first. Failures inside the try
 * blocks are rethrown as a plain Exception whose message starts with CODE_PATH.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Models.Commodity;
using PRINENOR.Modules.Shop.Core.Config;
using ProductCategoryInfo = PRINENOR.Modules.Portal.Core.Models.Commodity.ProductCategoryInfo;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Commodity
{
    /// <summary>
    /// 商品分类 数据访问类ProductCategory。
    /// </summary>
    public class ProductCategory : DAOBase
    {
        #region Sql语句和参数相关
        /// <summary>
        /// Prefix for the messages of rethrown exceptions; each catch appends the method name and
        /// the original text, e.g. "DAL.ProductCategory.ProductCategory.Insert(...):" followed by
        /// the database error message.
        /// </summary>
        private const string CODE_PATH = "DAL.ProductCategory.";

        /// <summary>
        /// Static readonly, so it is read from DBConfig once when the type is first used; every SQL
        /// string below and the paged query's table name are built from it.
        /// </summary>
        private readonly static string Tb_Prefix = DBConfig.Tb_Prefix;

        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + @"ProductCategories(Category_ID,Parent_ID,Category_Path,Category_Level,IsLastNode,Category_Name,Category_ENName,Order_Index,Category_Image,ProductType_ID,SEO_Title,SEO_Keywords,SEO_Description,Is_ShowInHomepage)VALUES(@Category_ID,@Parent_ID,@Category_Path,@Category_Level,@IsLastNode,@Category_Name,@Category_ENName,@Order_Index,@Category_Image,@ProductType_ID,@SEO_Title,@SEO_Keywords,@SEO_Description,@Is_ShowInHomepage)";

        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + @"ProductCategories WHERE Category_ID=@Category_ID";

        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + @"ProductCategories SET Category_ID=@Category_ID,Parent_ID=@Parent_ID,Category_Path=@Category_Path,Category_Level=@Category_Level,IsLastNode=@IsLastNode,Category_Name=@Category_Name,Category_ENName=@Category_ENName,Order_Index=@Order_Index,Category_Image=@Category_Image,ProductType_ID=@ProductType_ID,SEO_Title=@SEO_Title,SEO_Keywords=@SEO_Keywords,SEO_Description=@SEO_Description,Is_ShowInHomepage=@Is_ShowInHomepage WHERE Category_ID=@Category_ID";

        /// <summary>
        /// Single-column updates keyed by Category_ID, run as text by UpdateImage and
        /// UpdateOrderIndex; the parameter names here must match the ones those methods build.
        /// </summary>
        private string SQL_UPDATE_IMAGE = "UPDATE " + Tb_Prefix + @"ProductCategories SET Category_Image=@Category_Image WHERE Category_ID=@Category_ID";
        private string SQL_UPDATE_ORDERINDEX = "Update " + Tb_Prefix + @"ProductCategories SET Order_Index=@Order_Index WHERE Category_ID=@Category_ID";

        /// <summary>
        /// This and SQL_EXISTS_BY_ID select whole rows by key; GetEntity maps the first row
        /// returned, while ExistsByID only checks whether any row came back.
        /// </summary>
        private string SQL_GETENTITY = @"SELECT * FROM " + Tb_Prefix + @"ProductCategories WHERE Category_ID=@Category_ID";

        private string SQL_EXISTS_BY_ID = @"SELECT * FROM " + Tb_Prefix + @"ProductCategories WHERE Category_ID=@Category_ID";
        /// <summary>
        /// ExistsByName reports true when at least one row has this exact name, so duplicate names
        /// also give true.
        /// </summary>
        private string SQL_EXISTS_BY_NAME = @"SELECT * FROM " + Tb_Prefix + @"ProductCategories WHERE Category_Name=@Category_Name";

        private string SQL_GETLIST = @"SELECT * FROM " + Tb_Prefix + @"ProductCategories";
        private string SQL_GETLIST_CNT = @"SELECT COUNT(*) FROM " + Tb_Prefix + @"ProductCategories";


        /// <summary>
        /// {0} is filled with the row count by GetTopXDataList through string.Format before any
        /// filter or ORDER BY is appended.
        /// </summary>
        private string SQL_GET_TOPX_LIST = @"SELECT TOP {0} * FROM " + Tb_Prefix + @"ProductCategories";

        /// <summary>
        /// Paging procedure for the four-argument GetDataList; unlike the three procedure names
        /// below, it does not take DBConfig.Sp_Prefix.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";
        private string PRO_INSERT = DBConfig.Sp_Prefix + @"ProductCategory_Add";
        private string PRO_DELETE = DBConfig.Sp_Prefix + @"ProductCategory_DELETE";
        private string PRO_UPDATE = DBConfig.Sp_Prefix + @"ProductCategory_UPDATE";

        /// <summary>
        /// Holds the parameter array of the latest Insert, Update, UpdateImage or UpdateOrderIndex
        /// call on this instance; Delete, the existence checks and GetEntity do not touch it.
        /// </summary>
        private SqlParameter[] parms = null;
        #endregion

        #region "命令(Command)方法"

        /// <summary>
        /// 根据实体增加一条数据库记录。
        /// </summary>
        /// <param name="entity">实体。</param>
        /// <returns>添加成功返回True,否则返回False。</returns>
        public Boolean Insert(ProductCategoryInfo entity)
        {
            try
            {
                // Builds all fourteen column values from the entity, including Category_ID, so the
                // key is sent along with the data.
                parms = GetParameters(entity);
                int state = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.StoredProcedure, this.PRO_INSERT
                    , parms);
                // ExecuteNonQuery reports the rows affected by the procedure; if the procedure
                // turns counts off with SET NOCOUNT ON it returns -1, and this method then returns
                // false even though the insert ran.
                return (state > 0);
            }
            catch (Exception ex)
            {
                // The new exception carries only the CODE_PATH prefix and the original message
                // text, so callers cannot catch SqlException by type here.
                throw new Exception(CODE_PATH + "ProductCategory.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据给定的主键值删除数据库记录。
        /// </summary>
        /// <param name="category_ID">category_ID。</param>
        /// <returns>删除成功返回True,否则返回False。</returns>
        public Boolean Delete(Int32 category_ID)
        {
            try
            {
                // Sends only @Category_ID to the delete procedure; a reported count of zero, or -1
                // as described in Insert, gives false.
                SqlParameter[] KeyParams = this.GetKeyParameter(category_ID);
                int state = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.StoredProcedure, this.PRO_DELETE
                    , KeyParams);
                return (state > 0);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据实体修改一条数据库记录。
        /// </summary>
        /// <param name="entity">实体。</param>
        /// <returns>修改成功返回True,否则返回False。</returns>
        public Boolean Update(ProductCategoryInfo entity, Int32 oldParentID)
        {
            try
            {
                // Unlike GetParameters, this list leaves out Category_Path, Category_Level and
                // IsLastNode and adds @Old_Parent_ID, so the procedure receives both the new
                // Parent_ID and the parent the caller says the category had before.
                SqlParameter[] parms = new SqlParameter[]{					
					SQLHelper.MakeInParam("@Category_ID", SqlDbType.Int, entity.Category_ID),
					SQLHelper.MakeInParam("@Parent_ID", SqlDbType.Int, entity.Parent_ID),
					SQLHelper.MakeInParam("@Category_Name", SqlDbType.VarChar, entity.Category_Name),
					SQLHelper.MakeInParam("@Category_ENName", SqlDbType.VarChar, entity.Category_ENName),
					SQLHelper.MakeInParam("@Order_Index", SqlDbType.Int, entity.Order_Index),
					SQLHelper.MakeInParam("@Category_Image", SqlDbType.VarChar, entity.Category_Image),
					SQLHelper.MakeInParam("@ProductType_ID",SqlDbType.Int, entity.ProductType_ID),
					SQLHelper.MakeInParam("@SEO_Title", SqlDbType.VarChar, entity.SEO_Title),
					SQLHelper.MakeInParam("@SEO_Keywords", SqlDbType.VarChar, entity.SEO_Keywords),
					SQLHelper.MakeInParam("@SEO_Description", SqlDbType.VarChar, entity.SEO_Description),
					SQLHelper.MakeInParam("@Is_ShowInHomepage", SqlDbType.VarChar, entity.Is_ShowInHomepage),
                    SQLHelper.MakeInParam("@Old_Parent_ID", SqlDbType.Int, oldParentID)
                };
                // Copies the local array into the shared field; the command itself runs with the
                // local array.
                this.parms = parms;
                int state = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.StoredProcedure, this.PRO_UPDATE
                    , parms);
                return (state > 0);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.Update(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 更新图片
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public Boolean UpdateImage(string key, string value)
        {
            try
            {
                // Parameters are matched by name, so their order here does not matter; key goes
                // through int.Parse, and a non-numeric or out-of-range key throws FormatException
                // or OverflowException, which the catch below rewraps. Example: key "12" and value
                // "cat12.jpg" set Category_Image of row 12.
                SqlParameter[] parms = new SqlParameter[]{					
					SQLHelper.MakeInParam("@Category_Image", SqlDbType.VarChar, value),
					SQLHelper.MakeInParam("@Category_ID", SqlDbType.Int, int.Parse(key))
                };
                this.parms = parms;
                int state = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_UPDATE_IMAGE
                    , parms);
                return (state > 0);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.UpdateImage(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新排序
        /// </summary>
        /// <param name="RID"></param>
        /// <param name="orderIndex"></param>
        /// <returns></returns>
        public Boolean UpdateOrderIndex(Int32 RID, Int32 orderIndex)
        {
            try
            {
                // RID is the Category_ID, e.g. RID 7 and orderIndex 3 set Order_Index=3 on the row
                // with Category_ID=7; an ID with no row reports zero rows and returns false.
                SqlParameter[] parms = new SqlParameter[]{					
					SQLHelper.MakeInParam("@Order_Index", SqlDbType.Int, orderIndex),
					SQLHelper.MakeInParam("@Category_ID", SqlDbType.Int, RID)
                };
                this.parms = parms;
                int state = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_UPDATE_ORDERINDEX
                    , parms);
                return (state > 0);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.UpdateOrderIndex(...):" + ex.Message);
            }
        }
        #endregion

        #region "查询(Search)方法"

        /// <summary>
        /// 检查是否存在(通过ID字段)。
        /// </summary>
        /// <param name="category_ID">category_ID。</param>
        /// <returns>存在则返回True,不存在返回False。</returns>
        public Boolean ExistsByID(Int32 category_ID)
        {
            Boolean has = false;
            try
            {
                SqlParameter[] KeyParams = this.GetKeyParameter(category_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, this.SQL_EXISTS_BY_ID,
                    KeyParams);

                // One Read is enough: the row contents are ignored and only whether any row came
                // back matters, so an empty result leaves has false.
                if (dr.Read())
                {
                    has = true;
                }
                dr.Close();
                return has;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.ExistsByID(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 检查是否存在(通过名称字段)。
        /// </summary>
        /// <param name="category_Name">category_Name。</param>
        /// <returns>存在则返回True,不存在返回False。</returns>
        public Boolean ExistsByName(string category_Name)
        {
            Boolean has = false;
            try
            {
                // Same pattern as ExistsByID, but the single parameter is the name rather than the
                // key.
                SqlParameter[] KeyParams =  new SqlParameter[]
                { SQLHelper.MakeInParam("@Category_Name", SqlDbType.VarChar, category_Name)
                };
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, this.SQL_EXISTS_BY_NAME,
                    KeyParams);

                if (dr.Read())
                {
                    has = true;
                }
                dr.Close();
                return has;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取一个实体。
        /// </summary>
        /// <param name="category_ID">category_ID。</param>
        /// <returns>返回ProductCategory实体。</returns>
        public ProductCategoryInfo GetEntity(Int32 category_ID)
        {
            // Created before the query so that an ID with no row returns this unfilled entity
            // rather than null; callers have to inspect its fields to tell the two cases apart.
            ProductCategoryInfo entity = new ProductCategoryInfo();
            try
            {
                SqlParameter[] KeyParams = this.GetKeyParameter(category_ID);

                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, this.SQL_GETENTITY, KeyParams);
                if (reader.Read())
                {
                    // Convert.ToInt32 and Convert.ToByte throw on DBNull, so a NULL in any numeric
                    // column fails the whole read; text columns use ToString, which turns DBNull
                    // into an empty string.
                    entity.Category_ID = Convert.ToInt32(reader["Category_ID"]);
                    entity.Parent_ID = Convert.ToInt32(reader["Parent_ID"]);
                    entity.Category_Path = reader["Category_Path"].ToString();
                    entity.Category_Level = Convert.ToInt32(reader["Category_Level"]);
                    // Read as a byte, matching the TinyInt type GetParameters uses for IsLastNode.
                    entity.IsLastNode = Convert.ToByte(reader["IsLastNode"]);
                    entity.Category_Name = reader["Category_Name"].ToString();
                    entity.Category_ENName = reader["Category_ENName"].ToString();
                    entity.Order_Index = Convert.ToInt32(reader["Order_Index"]);
                    entity.Category_Image = reader["Category_Image"].ToString();
                    entity.ProductType_ID = Convert.ToInt32(reader["ProductType_ID"]);
                    entity.SEO_Title = reader["SEO_Title"].ToString();
                    entity.SEO_Keywords = reader["SEO_Keywords"].ToString();
                    entity.SEO_Description = reader["SEO_Description"].ToString();
                    // Kept as text, matching the VarChar parameter used when writing
                    // Is_ShowInHomepage.
                    entity.Is_ShowInHomepage = reader["Is_ShowInHomepage"].ToString();
                }
                reader.Close();
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取多条数据(所有的数据)
        /// </summary>
        /// <param name="sqlFilter">如果有条件过滤则是排除Where部分剩余的条件脚本</param>
        /// <param name="orderBy">排序部分脚本</param>
        /// <returns>返回集合</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // 安全性过滤
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            // The check runs on an upper-cased, trimmed copy, so "where x=1" and "  And x=1" are
            // rejected as well, but the untrimmed sqlFilter is what gets appended; the caller
            // gives only the condition because the method adds its own WHERE 1=1 AND. These throws
            // happen before the try, so they carry no CODE_PATH prefix.
            string sqlf = sqlFilter.ToUpper().Trim();
            if (sqlf.StartsWith("WHERE"))
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            if (sqlf.StartsWith("AND"))
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            // 生成SQL
            string sql = this.SQL_GETLIST;
            // Example: sqlFilter "Parent_ID=0" and orderBy "Order_Index" give SELECT * FROM the
            // prefixed table WHERE 1=1 AND Parent_ID=0 ORDER BY Order_Index; empty strings leave
            // the plain SELECT.
            if (!String.IsNullOrEmpty(sqlFilter))
                sql = sql + " WHERE 1=1 AND " + sqlFilter;
            if (!String.IsNullOrEmpty(orderBy))
                sql = sql + " ORDER BY " + orderBy;

            try
            {
                // Only the first table of the returned DataSet is handed back.
                DataSet dataset = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);
                return dataset.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取多条数据(分页)
        /// </summary>
        /// <param name="currPage">起始行</param>
        /// <param name="pageSize">返回行数</param>
        /// <param name="sqlFilter">如果有条件过滤则是排除Where部分剩余的条件脚本</param>
        /// <param name="orderBy">排序部分脚本</param>
        /// <returns>返回集合</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            // 安全性过滤
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            // Same filter rule as the unpaged overload, but here the filter goes to the paging
            // procedure as a parameter, with no WHERE added by this method.
            string sqlf = sqlFilter.ToUpper().Trim();
            if (sqlf.StartsWith("WHERE"))
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            if (sqlf.StartsWith("AND"))
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            
            // Category_ID is named as the key column and the prefixed table name is passed as
            // text; currPage and pageSize go through unchanged, so how pages are numbered is
            // decided by the procedure.
            SqlParameter[] parms = new SqlParameter[] {
                SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar,Tb_Prefix + "ProductCategories"),
                SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "Category_ID"),
                SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
                SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
                };
            
            try
            {
                // Uses the ConnectionString member rather than DBConfig.ConnectionString, as
                // GetDataListCnt also does.
                DataSet dataset = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, this.PRO_GETLIST, parms);
                return dataset.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.GetDataList(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 获取多条数据(所有的数据)
        /// </summary>
        /// <param name="sqlFilter">如果有条件过滤则是排除Where部分剩余的条件脚本</param>
        /// <returns>返回数据的条数</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            // Here the filter checks sit inside the try, so a rejected filter is rethrown with the
            // CODE_PATH prefix, unlike in the other list methods.
            try
            {
                // 安全性过滤
                sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
                string sqlf = sqlFilter.ToUpper().Trim();
                if (sqlf.StartsWith("WHERE"))
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                if (sqlf.StartsWith("AND"))
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                // 生成SQL
                if (!String.IsNullOrEmpty(sqlFilter))
                    sqlFilter = "WHERE " + sqlFilter;
                // Example: "Parent_ID=0" gives SELECT COUNT(*) FROM the prefixed table WHERE
                // Parent_ID=0; an empty filter only leaves a trailing space, counting every row.
                string sql = this.SQL_GETLIST_CNT + " " + sqlFilter;
                // SQL Server returns COUNT(*) as an int, so the direct unboxing cast succeeds.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取前N条数据(所有的数据)
        /// </summary>
        /// <param name="topNum">前N条</param>
        /// <param name="sqlFilter">如果有条件过滤则是排除Where部分剩余的条件脚本</param>
        /// <param name="orderBy">排序部分脚本</param>
        /// <returns>返回集合</returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            // 安全性过滤
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            // Same filter rule as GetDataList; rejected filters throw before the try and carry no
            // CODE_PATH prefix.
            string sqlf = sqlFilter.ToUpper().Trim();
            if (sqlf.StartsWith("WHERE"))
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            if (sqlf.StartsWith("AND"))
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            // 生成SQL
            string sql = string.Format(this.SQL_GET_TOPX_LIST, topNum.ToString());
            // Example: topNum 5, filter "Parent_ID=0" and orderBy "Order_Index" give SELECT TOP 5
            // * FROM the prefixed table WHERE 1=1 AND Parent_ID=0 ORDER BY Order_Index; TOP is
            // applied after the ordering, so the first five rows in that order come back.
            if (!String.IsNullOrEmpty(sqlFilter))
                sql = sql + " WHERE 1=1 AND " + sqlFilter;
            if (!String.IsNullOrEmpty(orderBy))
                sql = sql + " ORDER BY " + orderBy;

            try
            {
                DataSet dataset = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);
                return dataset.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }


        #endregion

        #region "私有和内部方法"
        /// <summary>
        /// Full column list for Insert, typed per column: Int for the IDs, level and order, TinyInt
        /// for IsLastNode, VarChar for text and Is_ShowInHomepage; the names must match the insert
        /// procedure's parameters.
        /// </summary>
        private SqlParameter[] GetParameters(ProductCategoryInfo entity)
        {
            SqlParameter[] parms = new SqlParameter[] {					
					SQLHelper.MakeInParam("@Category_ID", SqlDbType.Int, entity.Category_ID),
					SQLHelper.MakeInParam("@Parent_ID", SqlDbType.Int, entity.Parent_ID),
					SQLHelper.MakeInParam("@Category_Path", SqlDbType.VarChar, entity.Category_Path),
					SQLHelper.MakeInParam("@Category_Level", SqlDbType.Int, entity.Category_Level),
					SQLHelper.MakeInParam("@IsLastNode", SqlDbType.TinyInt, entity.IsLastNode),
					SQLHelper.MakeInParam("@Category_Name", SqlDbType.VarChar, entity.Category_Name),
					SQLHelper.MakeInParam("@Category_ENName", SqlDbType.VarChar, entity.Category_ENName),
					SQLHelper.MakeInParam("@Order_Index", SqlDbType.Int, entity.Order_Index),
					SQLHelper.MakeInParam("@Category_Image", SqlDbType.VarChar, entity.Category_Image),
					SQLHelper.MakeInParam("@ProductType_ID",SqlDbType.Int, entity.ProductType_ID),
					SQLHelper.MakeInParam("@SEO_Title", SqlDbType.VarChar, entity.SEO_Title),
					SQLHelper.MakeInParam("@SEO_Keywords", SqlDbType.VarChar, entity.SEO_Keywords),
					SQLHelper.MakeInParam("@SEO_Description", SqlDbType.VarChar, entity.SEO_Description),
					SQLHelper.MakeInParam("@Is_ShowInHomepage", SqlDbType.VarChar, entity.Is_ShowInHomepage)            
                                        };
            return parms;
        }

        /// <summary>
        /// Single-key parameter used by Delete, ExistsByID and GetEntity; a new array is built on
        /// each call.
        /// </summary>
        private SqlParameter[] GetKeyParameter(Int32 category_ID)
        {
            SqlParameter[] parms = new SqlParameter[] {
					SQLHelper.MakeInParam("@Category_ID", SqlDbType.Int, category_ID)	
                                          };
            return parms;
        }
        #endregion
    }
}
