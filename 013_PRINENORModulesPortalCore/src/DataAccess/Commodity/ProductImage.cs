/*
 * Performs insert, delete, update, single-row read, filtered listing, paged listing, counting and
 * cover selection on the prefixed Product_Images table. Entity values pass through GetParameters,
 * and row keys through GetKeyParameter, into named SqlParameter arrays that SQLHelper binds to the
 * text statements held in the instance fields. The listing and counting methods take a bare
 * predicate and add the WHERE keyword themselves, so a filter may not begin with WHERE or AND.
 * Insert runs on a caller-supplied transaction, while the other calls hand SQLHelper a connection
 * string. Database failures are rethrown as plain Exceptions whose message starts with the layer
 * path and method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Modules.Portal.Core.Models.Commodity;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.Core.DataAccess.Commodity
{
	/// <summary>
	/// 用于操作[Product_Images]表的数据访问类。
	/// </summary>
	public class ProductImage:DAOBase
	{
        //  所在层(用于捕捉异常)
        private const string CODE_PATH = "DAL.ProductImage.";
        //  表名
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        /// <summary>
        /// Each statement is built per instance from the table prefix, which the static field reads
        /// once from DBConfig. The insert lists no RID column, so no RID value is supplied for a
        /// new row.
        /// </summary>
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "Product_Images(Product_ID,Product_Image,Is_Cover,Upload_Date,Operator_Code,Operator_Name)VALUES(@Product_ID,@Product_Image,@Is_Cover,@Upload_Date,@Operator_Code,@Operator_Name)";
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "Product_Images WHERE RID=@RID";
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "Product_Images SET Product_ID=@Product_ID,Product_Image=@Product_Image,Is_Cover=@Is_Cover,Upload_Date=@Upload_Date,Operator_Code=@Operator_Code,Operator_Name=@Operator_Name WHERE RID=@RID";
        /// <summary>
        /// Selects every column, and GetEntity maps the columns it needs by name.
        /// </summary>
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "Product_Images WHERE RID=@RID";
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "Product_Images";
        //  取得记录条数(用于翻页)
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "Product_Images";
        //设置图片封面
        private string SQL_SETCOVER = "UPDATE " + Tb_Prefix + "Product_Images SET Is_Cover='0' WHERE Product_ID=@Product_ID;" +
                                    "UPDATE " + Tb_Prefix + "Product_Images SET Is_Cover='1' WHERE RID=@Image_ID;" +
                                    "UPDATE " + Tb_Prefix + "Products SET Product_Image1=@Product_Image WHERE Product_ID=@Product_ID";
        //  执行查询的参数
        private SqlParameter[] parms;
        //  存储过程：分页
        private string PRO_GETLIST = "va_Pager201301";
		/// <summary>
		/// 构造函数
		/// </summary>
		public ProductImage(){}

        #region 增删改操作

        /// <summary>
        /// 新增一笔记录。
        /// </summary>
        /// <param name="entity">ProductImage实体类</param>
        /// <param name="trans">事务</param>
        /// <returns>操作是否成功</returns>
        public bool Insert(ProductImageInfo entity,SqlTransaction trans)
        {
            try
            {
                // The array stored here also carries @RID, which the insert text never references;
                // Update binds the same set of parameters and uses @RID in its WHERE clause.
                this.parms = this.GetParameters(entity);
                // Runs on trans, so the caller owns the connection and the commit or rollback, and
                // the new row is permanent only once that transaction commits.
                int result = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, this.SQL_INSERT, parms);
                return result > 0;
            }
            catch (Exception ex)
            {
                // Only ex.Message is kept, so the caller sees a plain Exception reading
                // "DAL.ProductImage.ProductImage.Insert(...):" followed by the database text,
                // without the original exception type.
                throw new Exception(ProductImage.CODE_PATH + "ProductImage.Insert(...):" + ex.Message);
            }
        }		
		/// <summary>
		/// 删除一笔记录。
		/// </summary>
		/// <returns>操作是否成功</returns>
		public bool Delete(int rID)
		{
			try
			{
				// Only @RID is bound, so rows are matched on RID alone.
				SqlParameter[] parms=GetKeyParameter(rID);
				int result=SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString,CommandType.Text,SQL_DELETE,parms);
				// Returns false rather than throwing when no row had that RID, for example one
				// that was already deleted.
				return result>0;
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "ProductImage.Delete(...):" + ex.Message);
			}
		}		
		/// <summary>
		/// 修改一笔记录。
		/// </summary>
        /// <param name="entity">ProductImage实体类</param>
		/// <returns>操作是否成功</returns>
        public bool Update(ProductImageInfo entity)
		{
			try
            {
                // All six data columns, including Product_ID and Is_Cover, are overwritten from
                // the entity, so a partly filled entity writes its default values over the stored
                // row.
                this.parms = this.GetParameters(entity);
				// The WHERE clause uses entity.RID, so the entity must carry an existing key; if
				// no row matches, 0 rows are affected and the method returns false.
				int result=SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString,CommandType.Text,SQL_UPDATE,parms);
				return result>0;
			}
			catch(Exception ex)
			{
				throw new Exception(ProductImage.CODE_PATH + "ProductImage.Update(...):" + ex.Message);
			}
		}

        #endregion
        #region 取得实体

        /// <summary>
        /// 获取实体类
        /// </summary>
        /// <param name="rID"></param>
        /// <returns>返回 ProductImageInfo 实体</returns>
        public ProductImageInfo GetEntity(int rID)
        {
            // The entity is created before the query, so a missing RID yields an entity holding
            // default values instead of null, and callers must check a field such as RID to tell
            // the two cases apart.
            ProductImageInfo entity = new ProductImageInfo();
            try
            {
                SqlParameter[] parms = GetKeyParameter(rID);
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, this.SQL_GETENTITY, parms);
                // Only the first returned row is mapped.
                if (dr.Read())
                {
                    entity.RID = Convert.ToInt32(dr["RID"]);
                    entity.Product_ID = Convert.ToInt32(dr["Product_ID"]);
                    // Text columns go through ToString, so a DBNull value becomes an empty string.
                    // Convert.ToInt32 and Convert.ToDateTime throw on DBNull, and that exception
                    // ends in the catch below.
                    entity.Product_Image = dr["Product_Image"].ToString();
                    entity.Is_Cover = dr["Is_Cover"].ToString();
                    entity.Upload_Date = Convert.ToDateTime(dr["Upload_Date"]);
                    entity.Operator_Code = dr["Operator_Code"].ToString();
                    entity.Operator_Name = dr["Operator_Name"].ToString();
                }
                dr.Close();
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(ProductImage.CODE_PATH + "ProductImage.GetEntity(...):" + ex.Message);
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
            // A null filter is treated as empty, which means no WHERE clause is added.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // The upper-cased, trimmed copy is used only for the keyword test; the original filter
            // text is what gets appended.
            string strFilterTmp = sqlFilter.ToUpper().Trim();
            // These checks sit outside the try, so their messages reach the caller without the
            // CODE_PATH prefix.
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
                // For sqlFilter Product_ID=5 and orderBy RID DESC, the text becomes SELECT * FROM
                // <prefix>Product_Images WHERE 1=1 AND Product_ID=5 ORDER BY RID DESC.
                strSQLTmp += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                strSQLTmp += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, strSQLTmp);
                // Only the first result table is returned.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductImage.GetDataList(...):" + ex.Message);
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
            // The paging procedure receives the table name, the key column RID and the page
            // position as separate parameters. The filter and the sort text are passed bare,
            // without a WHERE or ORDER BY keyword.
            SqlParameter[] parms ={
                 SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix+"Product_Images")
                , SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter)
                , SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "RID")
                , SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy)
                , SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage)
                , SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
                };
            try
            {
                // Uses the ConnectionString member inherited from DAOBase instead of
                // DBConfig.ConnectionString.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductImage.GetDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 通过过滤条件获取记录条数(用于分页)
        /// </summary>
        /// <param name="sqlFilter">sql的where过滤条件</param>
        /// <returns>记录条数</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            // Unlike in the list methods, the filter checks run inside the try, so their messages
            // come back prefixed with the layer path.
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
                // For Product_ID=5 the text becomes SELECT COUNT(*) FROM <prefix>Product_Images
                // WHERE Product_ID=5; an empty filter leaves only a trailing space.
                string strSQLTmp = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) returns an int, so the direct cast holds, and the count is 0 rather
                // than null when nothing matches.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, strSQLTmp);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductImage.GetDataListCnt(...):" + ex.Message);
            }
        }
        #endregion
        #region 取得参数
        /// <summary>
        /// 取得参数
        /// </summary>
        /// <param name="entity">ProductImage实体类</param>
        /// <returns>参数</returns>
        private SqlParameter[] GetParameters(ProductImageInfo entity)
        {
            // The parameter names match the placeholders in the insert and update statements; the
            // key is included so that one array serves both.
            SqlParameter[] parms ={
                 SQLHelper.MakeInParam("@RID", SqlDbType.Int, entity.RID)
				,SQLHelper.MakeInParam("@Product_ID", SqlDbType.Int, entity.Product_ID)
				,SQLHelper.MakeInParam("@Product_Image", SqlDbType.VarChar, entity.Product_Image)
				,SQLHelper.MakeInParam("@Is_Cover", SqlDbType.VarChar, entity.Is_Cover)
				,SQLHelper.MakeInParam("@Upload_Date", SqlDbType.DateTime, entity.Upload_Date)
				,SQLHelper.MakeInParam("@Operator_Code", SqlDbType.VarChar, entity.Operator_Code)
				,SQLHelper.MakeInParam("@Operator_Name", SqlDbType.VarChar, entity.Operator_Name)};
            return parms;
        }
        /// <summary>
        /// 取得参数
        /// </summary>
        /// <param name="rID"></param>
        /// <returns>参数</returns>
        private SqlParameter[] GetKeyParameter(int rID)
        {
            SqlParameter[] parms ={
				SQLHelper.MakeInParam("@RID", SqlDbType.Int, rID)
				};
            return parms;
        }
        #endregion
        #region 设置封面

        /// <summary>
        /// Sends three statements as one batch. The first resets Is_Cover to '0' for every image of
        /// productID, the second sets image imgID to '1', and the third copies imageFileName into
        /// the product's Product_Image1 column. The reset has to run before the set, or the chosen
        /// image would be cleared again. The result is true when any statement in the batch changes
        /// a row.
        /// </summary>
        public bool SetCover(int productID,int imgID,string imageFileName)
        {
            try
            {
                SqlParameter[] parms = 
                {
                SQLHelper.MakeInParam("@Product_ID", SqlDbType.Int, productID)
                ,SQLHelper.MakeInParam("@Image_ID", SqlDbType.VarChar, imgID)
				,SQLHelper.MakeInParam("@Product_Image", SqlDbType.VarChar, imageFileName)
				};
                this.parms = parms;
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_SETCOVER, parms);
                return result > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(ProductImage.CODE_PATH + "ProductImage.SetCover(...):" + ex.Message);
            }
        }
        #endregion
    }
}
