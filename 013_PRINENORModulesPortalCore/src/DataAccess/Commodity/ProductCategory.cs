/*
 * Stores and reads product categories in the prefixed ProductCategories table. Each row holds a
 * parent id, path, level, leaf flag, Chinese and English names, order index, image, product type
 * and SEO texts. Insert, Delete and Update call stored procedures named with DBConfig.Sp_Prefix,
 * while the image and order updates, the existence checks, the single-row read and the list
 * queries run inline SQL. Each method opens its own connection through SQLHelper and none takes a
 * transaction. Rows come back either as an entity that FillEntity fills from a reader, or as a
 * DataTable whose rows ConvertDataRowToEntity turns into entities one at a time.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Models;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Modules.Portal.Core.Models.Commodity;

namespace PRINENOR.Modules.Portal.Core.DataAccess.Commodity
{
    /// <summary>
    /// 商城-商品产品分类
    /// </summary>
    public class ProductCategory : DAOBase
    {
        #region 属性
        /// <summary>
        /// Prefix for rethrown messages. Most methods add "ProductCategory." after it, but
        /// GetEntity and GetTopXDataList do not, so their messages read, for example,
        /// "DAL.ProductCategory.GetEntity(...):" followed by the original message.
        /// </summary>
        private const string CODE_PATH = "DAL.ProductCategory.";
        /// <summary>
        /// Sql参数集合
        /// </summary>
        SqlParameter[] parms;
        /// <summary>
        /// 表前缀
        /// </summary>
        static string Tb_Prefix = DBConfig.Tb_Prefix;
        /// <summary>
        /// sql-添加
        /// </summary>
        string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "ProductCategories(Category_ID,Parent_ID,Category_Path,Category_Level,IsLastNode,Category_Name,Category_ENName,Order_Index,Category_Image,ProductType_ID,SEO_Title,SEO_Keywords,SEO_Description)" +
                            "VALUES(@Category_ID,@Parent_ID,@Category_Path,@Category_Level,@IsLastNode,@Category_Name,@Category_ENName,@Order_Index,@Category_Image,@ProductType_ID,@SEO_Title,@SEO_Keywords,@SEO_Description)";
        /// <summary>
        /// sql-删除
        /// </summary>
        string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "ProductCategories WHERE Category_ID=@Category_ID";
        /// <summary>
        /// sql-更新
        /// </summary>
        string SQL_UPDATE = "UPDATE " + Tb_Prefix + "ProductCategories " +
                            "SET Category_ID=@Category_ID,Parent_ID=@Parent_ID,Category_Path=@Category_Path,Category_Level=@Category_Level,IsLastNode=@IsLastNode,Category_Name=@Category_Name,Category_ENName=@Category_ENName,Order_Index=@Order_Index,Category_Image=@Category_Image,ProductType_ID=@ProductType_ID,SEO_Title=@SEO_Title,SEO_Keywords=@SEO_Keywords,SEO_Description=@SEO_Description" +
                            " WHERE Category_ID=@Category_ID";
        /// <summary>
        /// sql-更新图标
        /// </summary>
        string SQL_UPDATE_IMAGE = "UPDATE " + Tb_Prefix + "ProductCategories SET Category_Image=@Category_Image WHERE Category_ID=@Category_ID";
        /// <summary>
        /// sql-更新序列
        /// </summary>
        string SQL_UPDATE_ORDERINDEX = "Update " + Tb_Prefix + "ProductCategories SET Order_Index=@Order_Index WHERE Category_ID=@Category_ID";
        /// <summary>
        /// sql-查询实体
        /// </summary>
        string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "ProductCategories WHERE Category_ID=@Category_ID";
        /// <summary>
        /// sql-根据ID判断记录是否存在
        /// </summary>
        string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "ProductCategories WHERE Category_ID=@Category_ID";
        /// <summary>
        /// sql-根据Name判断记录是否存在
        /// </summary>
        string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "ProductCategories WHERE Category_Name=@Category_Name";
        /// <summary>
        /// sql-查询列表
        /// </summary>
        string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "ProductCategories";
        /// <summary>
        /// sql-获取查询结果数量
        /// </summary>
        string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "ProductCategories";
        /// <summary>
        /// sql-获取前几行列表
        /// </summary>
        string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + Tb_Prefix + "ProductCategories";
        /// <summary>
        /// sp-分页获取数据列表
        /// </summary>
        string PRO_GETLIST = "va_Pager201301";
        /// <summary>
        /// sp-添加记录
        /// </summary>
        string PRO_INSERT = DBConfig.Sp_Prefix + "ProductCategory_Add";
        /// <summary>
        /// sp-删除记录
        /// </summary>
        string PRO_DELETE = DBConfig.Sp_Prefix + "ProductCategory_DELETE";
        /// <summary>
        /// sp-更新记录
        /// </summary>
        string PRO_UPDATE = DBConfig.Sp_Prefix + "ProductCategory_UPDATE";
        #endregion

        #region methods
        /// <summary>
        /// Sets up no state; Tb_Prefix and the SQL and procedure names are already built by the
        /// field initializers.
        /// </summary>
        public ProductCategory() { }

        #region 插入记录
        /// <summary>
        /// 插入一条记录
        /// </summary>
        /// <returns>Boolean</returns>
        public bool Insert(ProductCategoryInfo entity)
        {
            try
            {
                // Puts all 13 column values into the instance field parms, including Category_ID
                // and the path, level and leaf flag, and hands them to the ProductCategory_Add
                // procedure.
                parms = GetParameters(entity);
                // For a stored procedure, ExecuteNonQuery returns the row counts that its
                // statements report. It returns -1 when SET NOCOUNT ON hides those counts, and -1
                // yields false here.
                int i = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.StoredProcedure, PRO_INSERT, parms);
                return i > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.Insert(...):" + ex.Message);
            }
        }
        #endregion
        #region 删除记录
        /// <summary>
        /// 删除指定编码的记录
        /// </summary>
        /// <returns>Boolean</returns>
        public bool Delete(int category_ID)
        {
            try
            {
                // GetKeyParameter builds the single @Category_ID parameter that Delete shares with
                // ExistsByID and GetEntity.
                SqlParameter[] parms = GetKeyParameter(category_ID);
                int i = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.StoredProcedure, PRO_DELETE, parms);
                // False means the procedure reported no affected rows, for example because no
                // category has that id.
                return i > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.Delete(...):" + ex.Message);
            }
        }
        #endregion
        #region 更新记录
        /// <summary>
        /// 更新一条记录
        /// <returns>Boolean</returns>
        /// </summary>
        public bool Update(ProductCategoryInfo entity, int oldParentID)
        {
            try
            {
                // Update sends 11 parameters. The entity's path, level and leaf flag are not
                // passed, and @Old_Parent_ID carries the parent the caller says the category had
                // before. The procedure therefore receives both the old and the new Parent_ID.
                parms = new SqlParameter[]{
                        SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int,entity.Category_ID),
                        SQLHelper.MakeInParam("@Parent_ID",SqlDbType.Int,entity.Parent_ID),
                        SQLHelper.MakeInParam("@Category_Name",SqlDbType.VarChar,entity.Category_Name),
                        SQLHelper.MakeInParam("@Category_ENName",SqlDbType.VarChar,entity.Category_ENName),
				        SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,entity.Order_Index),
				        SQLHelper.MakeInParam("@Category_Image",SqlDbType.VarChar,entity.Category_Image),
				        SQLHelper.MakeInParam("@ProductType_ID",SqlDbType.Int,entity.ProductType_ID),
				        SQLHelper.MakeInParam("@SEO_Title",SqlDbType.VarChar,entity.SEO_Title),
				        SQLHelper.MakeInParam("@SEO_Keywords",SqlDbType.VarChar,entity.SEO_Keywords),
				        SQLHelper.MakeInParam("@SEO_Description",SqlDbType.VarChar,entity.SEO_Description),
				        SQLHelper.MakeInParam("@Old_Parent_ID",SqlDbType.Int,oldParentID)
			        };
                int i = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.StoredProcedure, PRO_UPDATE, parms);
                // As with Insert, the result depends on the row counts that the procedure reports.
                return i > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新图标
        /// <returns>Boolean</returns>
        /// </summary>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                // int.Parse turns the key into Category_ID, so "12" gives 12. A non-numeric or
                // empty key throws inside the try and is rethrown with the CODE_PATH prefix.
                parms = new SqlParameter[]{
				        SQLHelper.MakeInParam("@Category_Image",SqlDbType.VarChar,value),
				        SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int,int.Parse(key))
			        };
                // This inline UPDATE changes only Category_Image, for the one row with that id.
                int i = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_IMAGE, parms);
                // False when no category has that id.
                return i > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.UpdateImage(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 更新序列
        /// <returns>Boolean</returns>
        /// </summary>
        public bool UpdateOrderIndex(int RID, int orderIndex)
        {
            try
            {
                // RID is the Category_ID of the row whose Order_Index is set.
                parms = new SqlParameter[]{
				        SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,orderIndex),
				        SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int,RID)
			        };
                int i = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_ORDERINDEX, parms);
                // False when no row has that id; the new order index is not checked against the
                // other rows.
                return i > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.UpdateOrderIndex(...):" + ex.Message);
            }
        }
        #endregion
        #region 是否已经存在该记录
        /// <summary>
        /// 是否已经存在该记录
        /// </summary>
        /// <returns>bool</returns>
        public bool ExistsByID(int category_ID)
        {
            bool result = false;
            try
            {
				// Uses the same lookup text as GetEntity; here only whether a row comes back
				// matters.
				SqlParameter[] parms = GetKeyParameter(category_ID);
                SqlDataReader objReader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
                // Read returns true on the first row, so one match is enough and no column is
                // read.
                if (objReader.Read())
                {
                    result = true;
                }
                objReader.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.ExistsByID(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 是否已经存在该记录
        /// </summary>
        /// <returns>bool</returns>
        public bool ExistsByName(string category_Name)
        {
            bool result = false;

            try
            {
        					// Matches Category_Name exactly with =, so the column's collation
        					// decides whether case differences count.
        					SqlParameter[] parms = {
				        					SQLHelper.MakeInParam("@Category_Name",SqlDbType.VarChar,category_Name)
			        					};
                SqlDataReader objReader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);
                if (objReader.Read())
                {
                    result = true;
                }
                objReader.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.ExistsByName(...):" + ex.Message);
            }
        }
        #endregion
        #region 查询实体
        /// <summary>
        /// 查询实体
        /// </summary>
        /// <returns></returns>
        public ProductCategoryInfo GetEntity(int category_ID)
        {
            // The entity is created before the query, so a missing id returns an entity with no
            // fields filled rather than null. Callers must look at its contents to tell a miss
            // from a hit.
            ProductCategoryInfo entity = new ProductCategoryInfo();
    		try
    		{
    				SqlParameter[] parms = GetKeyParameter(category_ID);
                SqlDataReader objReader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
				    if (objReader.Read())
				    {
    					// Only the first row is mapped; the filter is on Category_ID.
    					FillEntity(entity,objReader);
    				}
				    objReader.Close();
				    return entity;
			  }
			  catch (Exception ex)
			  {
				    throw new Exception(CODE_PATH + "GetEntity(...):" + ex.Message);
			  }
        }
        /// <summary>
        /// 填充实体
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="dr"></param>
        private void FillEntity(ProductCategoryInfo entity,SqlDataReader dr)
        {
            // Every column must be present in the reader. Integer columns go through
            // Convert.ToInt32, which throws on DBNull, while text columns use ToString, which
            // turns DBNull into an empty string.
            entity.Category_ID = Convert.ToInt32(dr["Category_ID"]);
            entity.Parent_ID = Convert.ToInt32(dr["Parent_ID"]);
            entity.Category_Path = dr["Category_Path"].ToString();
            entity.Category_Level = Convert.ToInt32(dr["Category_Level"]);
            // IsLastNode is read as a byte, matching the TinyInt type that GetParameters uses when
            // writing it.
            entity.IsLastNode = Convert.ToByte(dr["IsLastNode"]);
            entity.Category_Name = dr["Category_Name"].ToString();
            entity.Category_ENName = dr["Category_ENName"].ToString();
            entity.Order_Index = Convert.ToInt32(dr["Order_Index"]);
            entity.Category_Image = dr["Category_Image"].ToString();
            entity.ProductType_ID = Convert.ToInt32(dr["ProductType_ID"]);
            entity.SEO_Title = dr["SEO_Title"].ToString();
            entity.SEO_Keywords = dr["SEO_Keywords"].ToString();
            entity.SEO_Description = dr["SEO_Description"].ToString();
        }
        #endregion

        #region 得到列表数据集
        /// <summary>
        /// 得到列表数据集
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // A null filter becomes empty, meaning no WHERE clause is added.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tsql = sqlFilter.ToUpper().Trim();
            // WHERE and AND are refused as leading words because the method adds "WHERE 1=1 AND"
            // itself. These checks run outside the try, so their exceptions reach the caller
            // without the CODE_PATH prefix.
            if (tsql.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tsql.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            string realSQL = SQL_GETLIST;

            // Example: filter "Parent_ID=0" with order "Order_Index" gives SELECT * FROM
            // <prefix>ProductCategories WHERE 1=1 AND Parent_ID=0 ORDER BY Order_Index. With both
            // empty, every row comes back in whatever order the database returns.
            if (!string.IsNullOrEmpty(sqlFilter))
                realSQL += " WHERE 1=1 AND " + sqlFilter;
            if (!string.IsNullOrEmpty(orderBy))
                realSQL += " ORDER BY " + orderBy;

            try
            {
                DataSet tempDataSet = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, realSQL);
                return tempDataSet.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Paged overload: it applies the same filter rules, but selection and paging run in the
        /// va_Pager201301 procedure.
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tsql = sqlFilter.ToUpper().Trim();
            if (tsql.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tsql.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // Same paging procedure as for the attribute table, keyed here on Category_ID. The
            // filter goes in bare, without WHERE, and how pages are numbered is decided by the
            // procedure.
            SqlParameter[] parms = {
				                        SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix + "ProductCategories"),
				                        SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
				                        SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"Category_ID"),
				                        SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),
				                        SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage),
				                        SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)
			                        };

            try
            {
                // Uses the inherited ConnectionString, unlike the unpaged overload's
                // DBConfig.ConnectionString.
                DataSet tempDataSet = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return tempDataSet.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.GetDataList(...):" + ex.Message);
            }
        }
        #endregion
        #region 获取列表总数
        /// <summary>
        /// 获取列表总数
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Unlike GetDataList, these filter checks sit inside the try, so their exceptions
                // come back with the CODE_PATH prefix.
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string tsql = sqlFilter.ToUpper().Trim();
                if (tsql.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (tsql.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                // The count query adds a plain WHERE without 1=1: "Category_Level=2" gives SELECT
                // COUNT(*) FROM <prefix>ProductCategories WHERE Category_Level=2. An empty filter
                // counts every row.
                if (!string.IsNullOrEmpty(sqlFilter))
                    sqlFilter = "WHERE " + sqlFilter;
                string realSQL = SQL_GETLIST_CNT + " " + sqlFilter;

                // COUNT(*) is an int in SQL Server, so the unboxing cast to int matches the
                // scalar's type.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, realSQL);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.GetDataListCnt(...):" + ex.Message);
            }
        }
        #endregion
        #region 得到前几行的列表数据集
        /// <summary>
        /// 得到前几行的列表数据集
        /// </summary>
        /// <returns></returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tsql = sqlFilter.ToUpper().Trim();
            if (tsql.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tsql.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // The {0} placeholder takes the row limit. For example, topNum 5 with filter
            // "Parent_ID=0" and order "Order_Index" gives SELECT TOP 5 * FROM
            // <prefix>ProductCategories WHERE 1=1 AND Parent_ID=0 ORDER BY Order_Index. Without an
            // ORDER BY, the database decides which rows make the top.
            string realSQL = string.Format(SQL_GET_TOPX_LIST, topNum.ToString());

            if (!string.IsNullOrEmpty(sqlFilter))
                realSQL += " WHERE 1=1 AND " + sqlFilter;
            if (!string.IsNullOrEmpty(orderBy))
                realSQL += " ORDER BY " + orderBy;

            try
            {
                DataSet tempDataSet = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, realSQL);
                return tempDataSet.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }
        #endregion
        #region 获取参数
        /// <summary>
        /// 获取实体的参数集合
        /// </summary>
        /// <param name="entity"></param>
        private SqlParameter[] GetParameters(ProductCategoryInfo entity)
        {
            // SqlClient binds procedure parameters by name, so these names must match what
            // ProductCategory_Add declares. IsLastNode goes as TinyInt and the text values as
            // VarChar.
            SqlParameter[] parms = {
				                   SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int,entity.Category_ID),
				                SQLHelper.MakeInParam("@Parent_ID",SqlDbType.Int,entity.Parent_ID),
				                   SQLHelper.MakeInParam("@Category_Path",SqlDbType.VarChar,entity.Category_Path),
				                   SQLHelper.MakeInParam("@Category_Level",SqlDbType.Int,entity.Category_Level),
				                   SQLHelper.MakeInParam("@IsLastNode",SqlDbType.TinyInt,entity.IsLastNode),
				                   SQLHelper.MakeInParam("@Category_Name",SqlDbType.VarChar,entity.Category_Name),
				                   SQLHelper.MakeInParam("@Category_ENName",SqlDbType.VarChar,entity.Category_ENName),
				                   SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,entity.Order_Index),
				                   SQLHelper.MakeInParam("@Category_Image",SqlDbType.VarChar,entity.Category_Image),
				                   SQLHelper.MakeInParam("@ProductType_ID",SqlDbType.Int,entity.ProductType_ID),
				                   SQLHelper.MakeInParam("@SEO_Title",SqlDbType.VarChar,entity.SEO_Title),
				                   SQLHelper.MakeInParam("@SEO_Keywords",SqlDbType.VarChar,entity.SEO_Keywords),
				                   SQLHelper.MakeInParam("@SEO_Description",SqlDbType.VarChar,entity.SEO_Description)
			                   };
            return parms;
        }

        private SqlParameter[] GetKeyParameter(int category_ID)
        {
            // One-element key array shared by Delete, ExistsByID and GetEntity.
            SqlParameter[] parms = {
				                    SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int,category_ID)
			                    };
            return parms;
        }

        /// <summary>
        /// Maps one DataRow, such as one from GetDataList or GetTopXDataList, into a new entity. A
        /// DBNull column is skipped and leaves that property at its default, whereas FillEntity
        /// throws on a null integer. The row's table must still contain every column named here, or
        /// the indexer throws.
        /// </summary>
        public ProductCategoryInfo ConvertDataRowToEntity(DataRow row)
        {
            ProductCategoryInfo entity = new ProductCategoryInfo();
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
                // The leaf flag is converted to a byte, matching its TinyInt parameter in
                // GetParameters.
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
            if (row["ProductType_ID"] != DBNull.Value)
            {
                entity.ProductType_ID = Convert.ToInt32(row["ProductType_ID"]);
            }
            if (row["SEO_Title"] != DBNull.Value)
            {
                entity.SEO_Title = row["SEO_Title"].ToString();
            }
            if (row["SEO_Keywords"] != DBNull.Value)
            {
                entity.SEO_Keywords = row["SEO_Keywords"].ToString();
            }
            if (row["SEO_Description"] != DBNull.Value)
            {
                entity.SEO_Description = row["SEO_Description"].ToString();
            }
            // Each call returns a new entity; the row itself is only read, never changed.
            return entity;
        }
        #endregion
        #endregion
    }
}
