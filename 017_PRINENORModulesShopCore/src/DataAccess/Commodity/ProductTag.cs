/*
 * Manages rows of the prefixed ProductTags table, keyed by a Tag_ID that the caller supplies on
 * insert, and lists products joined to tags through Products_VS_Tags. Insert, Update, Delete, the
 * existence checks, GetEntity and the unpaged list open their own connection via
 * DBConfig.ConnectionString. The paged methods and the counts use the inherited ConnectionString.
 * Every list and count method pastes its filter into SQL text, and it refuses filters starting
 * with WHERE or AND. The product list and its count share one join query: the list passes it to
 * the pager procedure as a bracketed table, and the count wraps it as derived table t. Every
 * failure is rethrown as a new Exception whose message starts with the method's path.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.Commodity;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Commodity
{
    public class ProductTag : DAOBase
    {
        #region 构造函数

        public ProductTag() { }

        #endregion

        #region 数据库表前辍

        /// <summary>
        /// Static initializers run in textual order, so Tb_Prefix is set before the SQL strings
        /// below are built from it. Like them, it is a one-time copy of DBConfig.Tb_Prefix.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        /// <summary>
        /// Only Product_ID is qualified with the alias p, because the join's two tables both carry
        /// Product_ID. The rest are written bare, and filters and orderings for the product list
        /// refer to these names.
        /// </summary>
        private static string SELECT_LIST_FIELDS = "p.Product_ID,ProductType_ID,ProductCategory_ID,Brand_ID,Product_Code,GoodsNo,Product_Name,Input_Code," +
              "Unit,Price,Market_Price,Order_Index,Promotion_Image,Product_ShortDesc,Stars,Min_Order_Count,Stock_Count,Weight,Is_New,Is_Commend," +
              "Is_Hot,Is_Has_SKU,Hit_Count,Take_Count,Order_Count,Is_Support_Comment,Comment_Count,Haoping_Count,Zhongping_Count,Chaping_Count," +
              "Share_Count,Product_Image1,SEO_Title,SEO_Keywords,SEO_Description,Create_Date,Operator_Code,Operator_Name,Status";

        #endregion

        #region 常量

        private const string CODE_PATH = "DAL.ProductTag.";

        //SQL语句
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "ProductTags(Tag_ID,Tag_Name,Tag_Image)VALUES(@Tag_ID,@Tag_Name,@Tag_Image)";

        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "ProductTags WHERE Tag_ID=@Tag_ID";

        /// <summary>
        /// Tag_ID is set to the same value it is matched on, so this statement can change only the
        /// name and image. A tag's ID cannot be changed through it.
        /// </summary>
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "ProductTags SET Tag_ID=@Tag_ID,Tag_Name=@Tag_Name,Tag_Image=@Tag_Image WHERE Tag_ID=@Tag_ID";

        /// <summary>
        /// GetEntity and ExistsByID use identical text. ExistsByID only checks whether a first row
        /// exists.
        /// </summary>
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "ProductTags WHERE Tag_ID=@Tag_ID";

        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "ProductTags WHERE Tag_ID=@Tag_ID";

        /// <summary>
        /// Matches the name exactly under the column's collation. GetEntity is not reachable by
        /// name.
        /// </summary>
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "ProductTags WHERE Tag_Name=@Tag_Name";

        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "ProductTags";

        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "ProductTags";

        /// <summary>
        /// Produces one row per product-tag link. For example, a product linked to tags 2 and 7
        /// yields two rows, distinguished by the appended pt.Tag_ID.
        /// </summary>
        private string SQL_GETPRODUCTLIST = "SELECT " + SELECT_LIST_FIELDS + ",pt.Tag_ID FROM " + Tb_Prefix + "Products p " +
            " INNER JOIN " + Tb_Prefix + "Products_VS_Tags pt ON p.Product_ID=pt.Product_ID";

        /// <summary>
        /// {0} is filled by GetProductDataListCnt with the bracketed join query and its alias t.
        /// </summary>
        private string SQL_GETPRODUCTLIST_CNT = "SELECT COUNT(*) FROM {0}";

        //存储过程
        private string PRO_GETLIST = "va_Pager201301";

        #endregion

        #region 变量

        /// <summary>
        /// Shared by Insert and Update, which overwrite it on every call. Delete, the existence
        /// checks and GetEntity use locals.
        /// </summary>
        private SqlParameter[] parms;

        #endregion

        #region CRUD操作

        /// <summary>
        /// Unlike ProductImage.Insert, this takes no transaction and commits on its own connection.
        /// Tag_ID is written explicitly, so a duplicate ID is caught only if the table rejects it.
        /// </summary>
        public bool Insert(ProductTagInfo entity)
        {
            try
            {

                parms = GetParameters(entity);
                int iRet = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);

                return iRet > 0;
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductTag.ProductTag.Insert(...):" + Ex.Message);
            }
        }

        /// <summary>
        /// Returns false when no tag has this ID.
        /// </summary>
        public bool Delete(int tag_ID)
        {
            try
            {
                SqlParameter[] parms = GetKeyParameter(tag_ID);
                int iRet = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);

                return iRet > 0;
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductTag.ProductTag.Delete(...):" + Ex.Message);
            }
        }

        /// <summary>
        /// Returns false when the entity's Tag_ID matches no row.
        /// </summary>
        public bool Update(ProductTagInfo entity)
        {
            try
            {
                parms = GetParameters(entity);
                int iRet = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);

                return iRet > 0;
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductTag.ProductTag.Update(...):" + Ex.Message);
            }
        }

        /// <summary>
        /// Returns true as soon as one row is readable. The reader is closed before returning on
        /// the success path.
        /// </summary>
        public bool ExistsByID(int tag_ID)
        {
            bool bRet = false;

            try
            {
                SqlParameter[] parms = GetKeyParameter(tag_ID);
                SqlDataReader rdr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
                if (rdr.Read())
                {
                    bRet = true;
                }
                rdr.Close();

                return bRet;
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductTag.ProductTag.ExistsByID(...):" + Ex.Message);
            }
        }

        /// <summary>
        /// Same pattern as ExistsByID, but binds the name as VarChar and looks for any row with
        /// that exact name.
        /// </summary>
        public bool ExistsByName(string tag_Name)
        {
            bool bRet = false;

            try
            {
                SqlParameter[] parms = new SqlParameter[] { 
					SQLHelper.MakeInParam("@Tag_Name", SqlDbType.VarChar, tag_Name)
				};

                SqlDataReader rdr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);
                if (rdr.Read())
                {
                    bRet = true;
                }
                rdr.Close();

                return bRet;
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductTag.ProductTag.ExistsByName(...):" + Ex.Message);
            }
        }

        /// <summary>
        /// A missing tag yields a newly constructed ProductTagInfo instead of null. NULL name or
        /// image columns become empty strings.
        /// </summary>
        public ProductTagInfo GetEntity(int tag_ID)
        {
            ProductTagInfo entity = new ProductTagInfo();

            try
            {
                SqlParameter[] parms = GetKeyParameter(tag_ID);
                SqlDataReader rdr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);

                if (rdr.Read())
                {
                    entity.Tag_ID = Convert.ToInt32(rdr["Tag_ID"]);
                    entity.Tag_Name = rdr["Tag_Name"].ToString();
                    entity.Tag_Image = rdr["Tag_Image"].ToString();
                }
                rdr.Close();

                return entity;
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductTag.ProductTag.GetEntity(...):" + Ex.Message);
            }
        }

        /// <summary>
        /// The filter checks run outside the try block, so a rejected filter's exception is not
        /// prefixed. A non-empty filter such as "Tag_Name='new'" becomes "WHERE 1=1 AND
        /// Tag_Name='new'".
        /// </summary>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tmp2 = sqlFilter.ToUpper().Trim();
            if (tmp2.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tmp2.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            string sql_getList = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                sql_getList = sql_getList + " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                sql_getList = sql_getList + " ORDER BY " + orderBy;
            }

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql_getList);

                return ds.Tables[0];
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductTag.ProductTag.GetDataList(...):" + Ex.Message);
            }
        }

        /// <summary>
        /// Passes ProductTags with Tag_ID as the key field, plus the raw filter, order, page index
        /// and page size, to the pager procedure, and returns its first table.
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tmp2 = sqlFilter.ToUpper().Trim();
            if (tmp2.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tmp2.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            SqlParameter[] prams = { 
                                    SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix + "ProductTags"),
                                    SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                                    SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "Tag_ID"),
                                    SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
                                    SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                                    SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
                              };

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, prams);

                DataTable dt = ds.Tables[0];

                return dt;
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductTag.ProductTag.GetDataList(...):" + Ex.Message);
            }
        }

        /// <summary>
        /// The filter checks sit inside the try block, so rejections are rethrown with this
        /// method's prefix. A filter "Tag_ID=3" produces "SELECT COUNT(*) FROM
        /// &lt;prefix&gt;ProductTags WHERE Tag_ID=3".
        /// </summary>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string tmp2 = sqlFilter.ToUpper().Trim();
                if (tmp2.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (tmp2.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    sqlFilter = "WHERE " + sqlFilter;
                }

                string sql_getListCnt = SQL_GETLIST_CNT + " " + sqlFilter;

                int retCnt = (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql_getListCnt);

                return retCnt;
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductTag.ProductTag.GetDataListCnt(...):" + Ex.Message);
            }
        }

        #endregion

        #region 私有函数

        private SqlParameter[] GetParameters(ProductTagInfo entity)
        {
            SqlParameter[] parms = new SqlParameter[] { 
				SQLHelper.MakeInParam("@Tag_ID", SqlDbType.Int, entity.Tag_ID),
				SQLHelper.MakeInParam("@Tag_Name", SqlDbType.VarChar, entity.Tag_Name),
				SQLHelper.MakeInParam("@Tag_Image", SqlDbType.VarChar, entity.Tag_Image)
			};
            return parms;
        }

        private SqlParameter[] GetKeyParameter(int tag_ID)
        {
            SqlParameter[] parms = new SqlParameter[] { 
				SQLHelper.MakeInParam("@Tag_ID", SqlDbType.Int, tag_ID)
			};
            return parms;
        }

        #endregion

        #region 扩展方法

        /// <summary>
        /// Pages over products linked to tags. The filter and order may use any column in the
        /// join's select list, for example "Tag_ID=3".
        /// </summary>
        public DataTable GetProductDataList(
          int currPage
        , int pageSize
        , string sqlFilter
        , string orderBy
        )
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tmp2 = sqlFilter.ToUpper().Trim();
            if (tmp2.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tmp2.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // The join query is wrapped in brackets and passed as @TableName, so the pager
            // procedure receives a subquery in the table name's place. Product_ID is named as the
            // key field even though one product can occupy several rows, one per tag link.
            string tableName = "(" + SQL_GETPRODUCTLIST + ")";

            SqlParameter[] prams = { 
                                    SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, tableName),
                                    SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                                    SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "Product_ID"),
                                    SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
                                    SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                                    SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
                              };

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, prams);

                DataTable dt = ds.Tables[0];

                return dt;
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductTag.ProductTag.GetProductDataList(...):" + Ex.Message);
            }
        }

        /// <summary>
        /// Counts rows of the same join that GetProductDataList pages over, so the total matches
        /// its row source. Link rows are counted, not distinct products: with the filter
        /// "Is_Hot='1'", a product linked to two tags counts twice.
        /// </summary>
        public int GetProductDataListCnt(string sqlFilter)
        {
            try
            {
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string tmp2 = sqlFilter.ToUpper().Trim();
                if (tmp2.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (tmp2.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    sqlFilter = "WHERE " + sqlFilter;
                }

                // The result has the form "SELECT COUNT(*) FROM (<join query>) as t WHERE
                // <filter>", so the filter sees the select list's column names, including Tag_ID.
                string sql_getListCnt = string.Format(SQL_GETPRODUCTLIST_CNT, "(" + SQL_GETPRODUCTLIST + ") as t") + " " + sqlFilter;

                int retCnt = (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql_getListCnt);

                return retCnt;
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductTag.ProductTag.GetProductDataListCnt(...):" + Ex.Message);
            }
        }

        #endregion
    }
}
