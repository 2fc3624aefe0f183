/*
 * Manages rows of the prefixed ProductTags table by tag id, and lists the products linked to tags
 * through the Products_VS_Tags join table. Tag reads and writes bind either the full entity
 * through GetParameters or a single @Tag_ID through GetKeyParameter before SQLHelper runs the text
 * statements held in the instance fields. ExistsByID and ExistsByName open a reader and report
 * whether any row came back. The list and count methods take a bare predicate that may not start
 * with WHERE or AND. Paged lists go through the shared paging stored procedure, while counts wrap
 * the same source in SELECT COUNT(*).
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Modules.Portal.Core.Models.Commodity;
using PRINENOR.Utils;
using PRINENOR.FX.Core;

namespace PRINENOR.Modules.Portal.Core.DataAccess.Commodity
{
    /// <summary>
    /// 用于操作[ProductTags]表的数据访问类。
    /// </summary>
    public class ProductTag : DAOBase
    {
        //  所在层(用于捕捉异常)
        private const string CODE_PATH = "DAL.ProductTag.";
        //  表名
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        /// <summary>
        /// Tag_ID is in the column list, so the caller supplies the id of a new tag.
        /// </summary>
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "ProductTags(Tag_ID,Tag_Name,Tag_Image)VALUES(@Tag_ID,@Tag_Name,@Tag_Image)";
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "ProductTags WHERE Tag_ID=@Tag_ID";
        /// <summary>
        /// Tag_ID appears in both SET and WHERE with the same value, so an update never changes a
        /// tag's id.
        /// </summary>
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "ProductTags SET Tag_ID=@Tag_ID,Tag_Name=@Tag_Name,Tag_Image=@Tag_Image WHERE Tag_ID=@Tag_ID";
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "ProductTags WHERE Tag_ID=@Tag_ID";
        /// <summary>
        /// Same text as SQL_GETENTITY; the exists method only tests whether the reader yields a
        /// row.
        /// </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "ProductTags WHERE Tag_ID=@Tag_ID";
        /// <summary>
        /// The name is compared with equality, not with a LIKE pattern.
        /// </summary>
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "ProductTags WHERE Tag_Name=@Tag_Name";
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "ProductTags";
        //  取得记录条数(用于翻页)
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "ProductTags";

		/// <summary>
        /// 字段列表(去除商品内容字段)
        /// </summary>
		private static string SELECT_LIST_FIELDS = "p.Product_ID,ProductType_ID,ProductCategory_ID,Brand_ID,Product_Code,GoodsNo,Product_Name,Input_Code,Unit,Price,Market_Price,Order_Index,Promotion_Image,Product_ShortDesc,"
                                            + "Stars,Min_Order_Count,Stock_Count,Weight,Is_New,Is_Commend,Is_Hot,Is_Has_SKU,Hit_Count,Take_Count,Order_Count,"
                                            + "Is_Support_Comment,Comment_Count,Haoping_Count,Zhongping_Count,Chaping_Count,Share_Count,"
                                            + "Product_Image1,SEO_Title,SEO_Keywords,SEO_Description,Create_Date,Operator_Code,Operator_Name,Status";
        //  查询列表
        private string SQL_GETPRODUCTLIST = "SELECT " + SELECT_LIST_FIELDS + "," + "pt.Tag_ID FROM " + Tb_Prefix + "Products p "+
                                                                " INNER JOIN " + Tb_Prefix + "Products_VS_Tags pt ON p.Product_ID=pt.Product_ID";
        //  取得产品记录条数(用于翻页)
        private string SQL_GETPRODUCTLIST_CNT = "SELECT COUNT(*) FROM {0}";
        //  执行查询的参数
        private SqlParameter[] parms;
        //  存储过程：分页
        private string PRO_GETLIST = "va_Pager201301";

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProductTag() { }

        #region 增删改

        /// <summary>
        /// 新增一笔记录。
        /// </summary>
        /// <param name="entity">ProductTag实体类</param>
        /// <returns>操作是否成功</returns>
        public bool Insert(ProductTagInfo entity)
        {
            try
            {
                // All three tag fields are bound and stored in the shared parms field before the
                // insert runs on its own connection; no caller transaction is involved.
                this.parms = this.GetParameters(entity);
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_INSERT, parms);
                // Returns false when the statement affected no rows.
                return result > 0;
            }
            catch (Exception ex)
            {
                // Only ex.Message is carried forward, after the prefix
                // DAL.ProductTag.ProductTag.Insert(...):.
                throw new Exception(ProductTag.CODE_PATH + "ProductTag.Insert(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 删除一笔记录。
        /// </summary>
        /// <param name="tag_ID"></param>
        /// <returns>操作是否成功</returns>
        public bool Delete(int tag_ID)
        {
            try
            {
                // This deletes only the ProductTags row; this statement does not touch the
                // Products_VS_Tags rows that refer to the tag.
                SqlParameter[] parms = GetKeyParameter(tag_ID);
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                // Returns false when no tag had that id.
                return result > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.Delete(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 修改一笔记录。
        /// </summary>
        /// <param name="entity">ProductTag实体类</param>
        /// <returns>操作是否成功</returns>
        public bool Update(ProductTagInfo entity)
        {
            try
            {
                // Overwrites the name and image of the row whose Tag_ID equals entity.Tag_ID.
                this.parms = this.GetParameters(entity);
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_UPDATE, parms);
                // Returns false rather than throwing when no tag with that id exists.
                return result > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(ProductTag.CODE_PATH + "ProductTag.Update(...):" + ex.Message);
            }
        }

        #endregion

        #region 判断是否存在该记录

        /// <summary>
        /// 判断是否存在某一编号的标签。
        /// </summary>
        /// <param name="tag_ID">标签编号</param>
        /// <returns>是否存在某一记录</returns>
        public bool ExistsByID(int tag_ID)
        {
            // Starts as false, so an empty result reports the tag as absent.
            bool result = false;
            try
            {
                SqlParameter[] parms = GetKeyParameter(tag_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
                // Only the presence of a first row matters, so several matching rows still give
                // true.
                if (dr.Read())
                {
                    result = true;
                }
                dr.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(ProductTag.CODE_PATH + "ProductTag.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据参数判断是否存在某一标签.
        /// </summary>
        /// <param name="tag_Name">标签名称</param>
        /// <returns>是否存在某一记录</returns>
        public bool ExistsByName(string tag_Name)
        {
            bool result = false;
            try
            {
                // The name is bound as a VarChar parameter, not concatenated into the SQL text.
                SqlParameter[] parms ={ 
                    SQLHelper.MakeInParam("@Tag_Name", SqlDbType.VarChar,tag_Name)
				    };
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);
                // True as soon as one tag carries that name, whatever its id; a duplicate name
                // makes no difference.
                if (dr.Read())
                {
                    result = true;
                }
                dr.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(ProductTag.CODE_PATH + "ProductTag.ExistsByName(...):" + ex.Message);
            }
        }
        #endregion

        #region 取得实体

        /// <summary>
        /// 获取实体类
        /// </summary>
        /// <param name="tag_ID">标签编号</param>
        /// <returns>返回 ProductTagInfo 实体</returns>
        public ProductTagInfo GetEntity(int tag_ID)
        {
            // The entity is created up front, so a missing tag yields an entity with default
            // fields instead of null.
            ProductTagInfo entity = new ProductTagInfo();
            try
            {
                SqlParameter[] parms = GetKeyParameter(tag_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, this.SQL_GETENTITY, parms);
                if (dr.Read())
                {
                    // Convert.ToInt32 throws on DBNull, and that exception surfaces through the
                    // catch below with the layer prefix.
                    entity.Tag_ID = Convert.ToInt32(dr["Tag_ID"]);
                    // ToString turns a DBNull name or image into an empty string.
                    entity.Tag_Name = dr["Tag_Name"].ToString();
                    entity.Tag_Image = dr["Tag_Image"].ToString();
                }
                dr.Close();
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(ProductTag.CODE_PATH + "ProductTag.GetEntity(...):" + ex.Message);
            }
        }
        #endregion

        #region 取得列表

        /// <summary>
        /// 取得数据列表。
        /// </summary>
        /// <returns>返回datatable</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // A null filter is treated as empty; these checks run outside the try, so a rejected
            // filter throws an unprefixed message.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string strFilterTmp = sqlFilter.ToUpper().Trim();
            if (strFilterTmp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (strFilterTmp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            string strSQLTmp = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // For sqlFilter Tag_ID>10 and orderBy Tag_Name, the text becomes SELECT * FROM
                // <prefix>ProductTags WHERE 1=1 AND Tag_ID>10 ORDER BY Tag_Name.
                strSQLTmp += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                strSQLTmp += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, strSQLTmp);
                // Only the first result table of the DataSet is returned.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.GetDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 获取分页列表
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="sqlFilter">sql过滤条件</param>
        /// <param name="orderBy">排序条件</param>
        ///  <returns>返回datatable</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string strFilterTmp = sqlFilter.ToUpper().Trim();
            if (strFilterTmp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (strFilterTmp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // Pages the plain ProductTags table with Tag_ID as the key column, and passes the
            // filter and order text bare, without keywords.
            SqlParameter[] parms ={
                 SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix+"ProductTags")
                , SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter)
                , SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "Tag_ID")
                , SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy)
                , SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage)
                , SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
                };
            try
            {
                // Uses the ConnectionString member inherited from DAOBase.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.GetDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 通过过滤条件获取记录条数(用于分页)
        /// </summary>
        /// <param name="sqlFilter">sql的where过滤条件</param>
        /// <returns>记录条数</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            // The checks sit inside the try here, so their messages come back prefixed with the
            // layer path.
            try
            {
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string strFilterTmp = sqlFilter.ToUpper().Trim();
                if (strFilterTmp.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (strFilterTmp.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    sqlFilter = "WHERE " + sqlFilter;
                }
                // For Tag_Name='x' this becomes SELECT COUNT(*) FROM <prefix>ProductTags WHERE
                // Tag_Name='x'; with no filter, only a trailing space follows.
                string strSQLTmp = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) returns an int, so the cast holds, and the count is 0 when nothing
                // matches.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, strSQLTmp);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.GetDataListCnt(...):" + ex.Message);
            }
        }
        #endregion
        #region 取得参数
        /// <summary>
        /// 取得参数
        /// </summary>
        /// <param name="entity">ProductTag实体类</param>
        /// <returns>参数</returns>
        private SqlParameter[] GetParameters(ProductTagInfo entity)
        {
            // The names match the placeholders in both the insert and the update, so one array
            // serves both statements.
            SqlParameter[] parms ={
				SQLHelper.MakeInParam("@Tag_ID", SqlDbType.Int, entity.Tag_ID)
				, SQLHelper.MakeInParam("@Tag_Name", SqlDbType.VarChar, entity.Tag_Name)
				, SQLHelper.MakeInParam("@Tag_Image", SqlDbType.VarChar, entity.Tag_Image)
				};
            return parms;
        }
        /// <summary>
        /// 取得参数
        /// </summary>
        /// <param name="tag_ID">标签编号</param>
        /// <returns>参数</returns>
        private SqlParameter[] GetKeyParameter(int tag_ID)
        {
            // The single @Tag_ID parameter serves the delete, exists-by-id and single-row read
            // statements.
            SqlParameter[] parms ={
				SQLHelper.MakeInParam("@Tag_ID", SqlDbType.Int, tag_ID)
				};
            return parms;
        }
        #endregion
        #region 取得根据标签获取相关商品列表

        /// <summary>
        /// 取得数据列表。
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="sqlFilter">sql过滤条件</param>
        /// <param name="orderBy">排序条件</param>
        ///  <returns>返回datatable</returns>
        public DataTable GetProductDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            // A null filter means no filter; the keyword checks run before the try, so their
            // messages are unprefixed.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string strFilterTmp = sqlFilter.ToUpper().Trim();
            if (strFilterTmp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (strFilterTmp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // The source joins products with Products_VS_Tags. p.Product_ID is qualified because
            // both tables carry that column, and pt.Tag_ID is added so that a filter such as
            // Tag_ID=3 selects the products of one tag. A product linked to several tags appears
            // once per link unless the filter narrows the result to a single tag.
            string str = this.SQL_GETPRODUCTLIST;
            // The parentheses let the paging procedure take the join in place of a table name,
            // with Product_ID as the key column.
            string sql = "(" + str + ")";
            SqlParameter[] parms ={
                 SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, sql)
                , SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter)
                , SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "Product_ID")
                , SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy)
                , SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage)
                , SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
                };
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                DataTable dtb = ds.Tables[0];
                return dtb;
            }
            catch (Exception ex)
            {
                // Only the message survives, prefixed with the layer path and GetProductDataList.
                throw new Exception(ProductTag.CODE_PATH + "ProductTag.GetProductDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 获取记录条数(用于分页)
        /// </summary>
        /// <returns>记录条数</returns>
        public int GetProductDataListCnt(string sqlFilter)
        {
            try
            {
                // Here the keyword checks sit inside the try, so a rejected filter comes back
                // wrapped with the layer path.
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string strFilterTmp = sqlFilter.ToUpper().Trim();
                if (strFilterTmp.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (strFilterTmp.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    sqlFilter = "WHERE " + sqlFilter;
                }
                // For Tag_ID=3 this yields SELECT COUNT(*) FROM (SELECT ... INNER JOIN ...) as t
                // WHERE Tag_ID=3. The outer filter sees only the columns of the derived table,
                // which is why Tag_ID appears unqualified, and the alias t is required for a
                // derived table in SQL Server.
                string strSQLTmp = string.Format(this.SQL_GETPRODUCTLIST_CNT, "(" + this.SQL_GETPRODUCTLIST
                    + ") as t") + " " + sqlFilter;
                // COUNT(*) returns an int, so the cast holds, and each tag link is counted as a
                // separate row.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, strSQLTmp);
            }
            catch (Exception ex)
            {
                throw new Exception(ProductTag.CODE_PATH + "ProductTag.GetProductDataListCnt(...):" + ex.Message);
            }
        }

        #endregion
    }
}
