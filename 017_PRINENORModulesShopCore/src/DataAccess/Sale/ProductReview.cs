 /*
  * Reads and writes rows of the prefixed Product_Reviews table in SQL Server through SQLHelper.
  * The static Tb_Prefix is set before any instance exists, so the instance SQL strings that
  * concatenate it see its value. Single-row calls bind values through GetParameters or
  * GetKeyParameter. The list and count calls splice a caller-supplied filter and order clause into
  * the SQL text, or hand them to a paging procedure. Rows come back as ProductReviewInfo objects,
  * filled from a reader by FillEntity or from a DataRow by ConvertDataRowToEntity, or as a
  * DataTable. Each database call rewraps any exception in a new Exception whose message starts
  * with CODE_PATH.
  */
 using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Models.Sale;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Sale
{
	/// <summary>
	/// 商品评论数据层 
	/// </summary>
	public class ProductReview : DAOBase
	{
		#region #变量

		/// <summary>
		/// Prefix for rewrapped exception messages. For example, a failed Delete throws
		/// "DAL.ProductReview.Delete(...):" followed by the inner message. Only the inner Message
		/// text is carried over; the inner exception object is not attached.
		/// </summary>
		private const string CODE_PATH = "DAL.ProductReview.";

        //INSERT语句
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "Product_Reviews(Order_ID,Product_ID,MemberID,Member_Name,Product_Image,SKU_Content,Product_Stars,Reviewed_Content,Reviewed_Date,Status,Checker_Code,Checker_Name,Check_Date)"
                          + "VALUES(@Order_ID,@Product_ID,@MemberID,@Member_Name,@Product_Image,@SKU_Content,@Product_Stars,@Reviewed_Content,@Reviewed_Date,@Status,@Checker_Code,@Checker_Name,@Check_Date)";

        //DELETE语句
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "Product_Reviews WHERE RID=@RID";

        //修改状态
        private string SQL_UPDATE_STATUS = "UPDATE " + Tb_Prefix + "Product_Reviews SET Status=@Status WHERE RID=@RID";

        //GETENTITY语句
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "Product_Reviews WHERE RID=@RID";

        //ExistsByID语句
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "Product_Reviews WHERE RID=@RID";

        //ExistsByName语句
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "Product_Reviews WHERE Member_Name=@Member_Name";

        //GETLIST语句
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "Product_Reviews";

        //统计数量的语句
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "Product_Reviews";

        //获取topX语句
        private string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + Tb_Prefix + "Product_Reviews";

        //GETLIST存储过程
        private string PRO_GETLIST = "va_Pager201301";

        //表名
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

		/// <summary>
		/// Instance field that Insert and UpdateStatus overwrite on every call. The other methods
		/// declare a local array of the same name, which hides this field.
		/// </summary>
		private SqlParameter[] parms;

		#endregion

		#region #构造函数

		/// <summary>
		/// 构造函数
		/// </summary>
		public ProductReview()
		{
		}

		#endregion

		#region #插入InsertProductReview

		/// <summary>
		/// 新增
		/// </summary>
		/// <param name="entity">评论定义</param>
		/// <returns>是否成功</returns>
		public bool Insert(ProductReviewInfo entity)
		{
			try
			{
				// All fourteen entity values are bound, including @RID, which SQL_INSERT does not
				// reference. The statement uses only the thirteen columns it names.
				parms = GetParameters(entity);

				int retVal = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);

				// Returns true when the call reports at least one affected row.
				return retVal > 0;
		}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "Insert(...):" + ex.Message);
			}
		}

		#endregion

		#region #删除DeleteProductReview
		/// <summary>
		/// 删除
		/// </summary>
        /// <param name="rID">评论ID</param>
		/// <returns>是否成功</returns>
        public bool Delete(int rID)
		{
			try
			{
				// Deletes by RID alone. An RID with no matching row gives retVal 0, so the method
				// returns false instead of throwing.
				SqlParameter[] parms = GetKeyParameter(rID);

				int retVal = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);

				return retVal > 0;
		}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "Delete(...):" + ex.Message);
			}
		}
		#endregion

        #region #修改UpdateProductReview
        /// <summary>
        /// 修改状态
        /// </summary>
        /// <param name="key">评论ID</param>
        /// <param name="value">状态</param>
        /// <returns>是否成功</returns>
        public bool UpdateStatus(string key, string value)
        {
            try
            {
                // The key is parsed with int.Parse inside the try. A non-numeric key such as "abc"
                // raises FormatException, which is rewrapped as
                // "DAL.ProductReview.ProductReview.UpdateStatus(...):" plus the inner message. The
                // parameters bind by name, so their order in the array does not matter.
                parms = new SqlParameter[]
                {
                  SQLHelper.MakeInParam("@Status", SqlDbType.VarChar,value)	
                 ,SQLHelper.MakeInParam("@RID", SqlDbType.Int,int.Parse(key))	
                 
			    };

                int retVal = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_STATUS, parms);

                return retVal > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductReview.UpdateStatus(...):" + ex.Message);
            }
        }

        #endregion

		#region #是否存在ExistsProductReview

		/// <summary>
		/// 是否存在
		/// </summary>
		/// <param name="rID">评论ID</param>
		/// <returns>是否存在</returns>
		public bool ExistsByID(int rID)
		{
			bool returnValue = false;
			try
			{
				SqlParameter[] parms = GetKeyParameter(rID);
				// Any row matching RID counts as existing. No column is read; only whether Read
				// advances matters.
				SqlDataReader rdr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
				if (rdr.Read()) { returnValue = true; }

				rdr.Close();

				return returnValue;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "ExistsByID(...):" + ex.Message);
			}
		}

		#endregion

		#region #获得实体GetDefEntity

		/// <summary>
		/// 获得实体
		/// </summary>
		/// <param name="rID">评论ID</param>
		/// <returns>实体</returns>
		public ProductReviewInfo GetEntity(int rID)
		{
			// Created before the query, so a missing RID returns this default-valued object
			// instead of null. Callers cannot detect absence with a null check.
			ProductReviewInfo entity = new ProductReviewInfo();

			try
			{
				SqlParameter[] parms = GetKeyParameter(rID);

				SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);

				if (dr.Read())
				{
					// Only the first row read is mapped into the entity.
					FillEntity(entity, dr);
				}
				dr.Close();

				return entity;
		}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "GetEntity(...):" + ex.Message);
			}
		}

        /// <summary>
        /// Maps every column by name with no DBNull check, so each column must hold a value.
        /// Convert.ToInt32 or Convert.ToDateTime on DBNull throws InvalidCastException, which
        /// GetEntity rewraps. ConvertDataRowToEntity is the DBNull-tolerant counterpart for DataRow
        /// input.
        /// </summary>
        private void FillEntity(ProductReviewInfo entity, SqlDataReader dr)
		{
			entity.RID = Convert.ToInt32(dr["RID"]);
			entity.Order_ID = Convert.ToInt32(dr["Order_ID"]);
			entity.Product_ID = Convert.ToInt32(dr["Product_ID"]);
			entity.MemberID = dr["MemberID"].ToString();
			entity.Member_Name = dr["Member_Name"].ToString();
			entity.Product_Image = dr["Product_Image"].ToString();
			entity.SKU_Content = dr["SKU_Content"].ToString();
			entity.Product_Stars = Convert.ToInt32(dr["Product_Stars"]);
			entity.Reviewed_Content = dr["Reviewed_Content"].ToString();
			entity.Reviewed_Date = Convert.ToDateTime(dr["Reviewed_Date"]);
			entity.Status = dr["Status"].ToString();
			entity.Checker_Code = dr["Checker_Code"].ToString();
			entity.Checker_Name = dr["Checker_Name"].ToString();
			entity.Check_Date = Convert.ToDateTime(dr["Check_Date"]);
		}

            #endregion

		#region #获得列表GetDefList

		/// <summary>
		/// 获取列表
		/// </summary>
		/// <param name="sqlFilter">Sql过滤条件</param>
		/// <param name="orderBy">排序</param>
		/// <returns>数据集</returns>
		public DataTable GetDataList(string sqlFilter, string orderBy)
		{
			// A null filter is treated as empty, and the query then gets no WHERE clause.
			sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;

			// The filter must be a bare condition. After trimming and upper-casing, a filter that
			// begins with WHERE or AND is rejected, because the method itself prepends " WHERE 1=1
			// AND ". These checks run outside the try, so their messages carry no CODE_PATH
			// prefix.
			string tmpStr = sqlFilter.ToUpper().Trim();
			if (tmpStr.StartsWith("WHERE"))
			{
				throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
			}

			if (tmpStr.StartsWith("AND"))
			{
				throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
			}
		
			string tmpSql = SQL_GETLIST;

			if (!string.IsNullOrEmpty(sqlFilter)) 
			{
				// For example, sqlFilter "Status='1'" with orderBy "RID DESC" gives SELECT * FROM
				// <prefix>Product_Reviews WHERE 1=1 AND Status='1' ORDER BY RID DESC. Both strings
				// are inserted verbatim into the SQL text.
				tmpSql += " WHERE 1=1 AND " + sqlFilter;
			}

			if (!string.IsNullOrEmpty(orderBy))
			{
				tmpSql += " ORDER BY " + orderBy;
			}

			try
			{
				DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, tmpSql);

				// Only the first result table is returned.
				return ds.Tables[0];
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
			}
		}

		#endregion

        #region #获得列表GetDefList2

        /// <summary>
        /// 获取数据列表
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">页面大小</param>
        /// <param name="sqlFilter">Sql过滤条件</param>
        /// <param name="orderBy">排序</param>
        /// <returns>数据集</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {

            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;

            string tmpStr = sqlFilter.ToUpper().Trim();
            if (tmpStr.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }

            if (tmpStr.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // Unlike the unpaged overload, the filter and order go to va_Pager201301 as
            // parameters, together with the table name, RID as the key field name, and the page
            // index and size. orderBy is passed even when it is null or empty.
            SqlParameter[] parms = new SqlParameter[]                   
				{ 
                    SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix + "Product_Reviews")
					,SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter)
                    ,SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"RID")
                    ,SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy)
				    ,SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage)
				    ,SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)
                       
                };
            try
            {
                // Uses ConnectionString from the DAOBase base class, not the
                // DBConfig.ConnectionString used by most other methods. Only the first returned
                // table is kept.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);

                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }

        #endregion

        #region #获取记录条数 GetDefCount
        /// <summary>
        /// 获取记录条数
        /// </summary>
        /// <param name="sqlFilter">过滤条件</param>
        /// <returns>数量</returns>
        public int GetDataListCnt(string sqlFilter)
        {

            try
            {
                sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;

                // Here the checks sit inside the try. A rejected filter therefore surfaces as
                // "DAL.ProductReview.GetDataListCnt(...):" followed by the rejection text.
                string tmpStr = sqlFilter.ToUpper().Trim();
                if (tmpStr.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }

                if (tmpStr.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }

                //Sql过滤条件
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // Only WHERE is prepended here, not WHERE 1=1 AND. With an empty filter,
                    // tmpSql becomes the count statement followed by a trailing space.
                    sqlFilter = "WHERE " + sqlFilter;
                }

                string tmpSql = SQL_GETLIST_CNT + " " + sqlFilter;

                // The scalar is unboxed directly to int, which matches the int type of SQL
                // Server's COUNT(*).
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, tmpSql);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataListCnt(...):" + ex.Message);
            }
        }

        #endregion

        #region #获得列表GetDefTopXList

        /// <summary>
        /// 获取ToXList
        /// </summary>
        /// <param name="topNum">数量</param>
        /// <param name="sqlFilter">Sql过滤条件</param>
        /// <param name="orderBy">排序</param>
        /// <returns>数据集</returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;

            string tmpStr = sqlFilter.ToUpper().Trim();
            if (tmpStr.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }

            if (tmpStr.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // topNum fills the {0} placeholder. For example, 5 gives SELECT TOP 5 * FROM
            // <prefix>Product_Reviews, and the filter and order are then appended as in
            // GetDataList. TOP is applied after ORDER BY, so the five rows returned are the first
            // five in that order.
            string tmpSql = string.Format(SQL_GET_TOPX_LIST, topNum.ToString());

            if (!string.IsNullOrEmpty(sqlFilter))
            {
                tmpSql += " WHERE 1=1 AND " + sqlFilter;
            }

            if (!string.IsNullOrEmpty(orderBy))
            {
                tmpSql += " ORDER BY " + orderBy;
            }

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, tmpSql);

                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }

        #endregion

		#region #参数SqlParameter[] GetParameters
		/// <summary>
		/// 获得参数列表
		/// </summary>
		/// <param name="entity">评论定义</param>
		/// <returns>参数列表</returns>
		private SqlParameter[] GetParameters(ProductReviewInfo entity)
		{
			// Builds one named parameter per entity property for Insert. The names must match the
			// @ placeholders in SQL_INSERT, because binding is by name.
			SqlParameter[] parms = new SqlParameter[]{	
					SQLHelper.MakeInParam("@RID", SqlDbType.Int,entity.RID)
					,SQLHelper.MakeInParam("@Order_ID", SqlDbType.Int,entity.Order_ID)
					,SQLHelper.MakeInParam("@Product_ID", SqlDbType.Int,entity.Product_ID)
					,SQLHelper.MakeInParam("@MemberID", SqlDbType.VarChar,entity.MemberID)
					,SQLHelper.MakeInParam("@Member_Name", SqlDbType.VarChar,entity.Member_Name)
					,SQLHelper.MakeInParam("@Product_Image", SqlDbType.VarChar,entity.Product_Image)
					,SQLHelper.MakeInParam("@SKU_Content", SqlDbType.VarChar,entity.SKU_Content)
					,SQLHelper.MakeInParam("@Product_Stars", SqlDbType.Int,entity.Product_Stars)
					,SQLHelper.MakeInParam("@Reviewed_Content", SqlDbType.VarChar,entity.Reviewed_Content)
					,SQLHelper.MakeInParam("@Reviewed_Date", SqlDbType.DateTime,entity.Reviewed_Date)
					,SQLHelper.MakeInParam("@Status", SqlDbType.VarChar,entity.Status)
					,SQLHelper.MakeInParam("@Checker_Code", SqlDbType.VarChar,entity.Checker_Code)
					,SQLHelper.MakeInParam("@Checker_Name", SqlDbType.VarChar,entity.Checker_Name)
					,SQLHelper.MakeInParam("@Check_Date", SqlDbType.DateTime,entity.Check_Date)
					};
			return parms;
		}

        /// <summary>
        /// 获得主键参数列表
        /// </summary>
        /// <param name="rID">评论ID</param>
        /// <returns>参数列表</returns>
        private SqlParameter[] GetKeyParameter(int rID)
        {
            // Builds the single @RID parameter used by Delete, ExistsByID and GetEntity. A fresh
            // array is built on each call.
            SqlParameter[] parms = new SqlParameter[]{
                
					SQLHelper.MakeInParam("@RID", SqlDbType.Int,rID)
					};
            return parms;
        }
        #endregion

		#region #转换 ConvertDataRowToProductReview
		/// <summary>
		/// 将数据转换为实体
		/// </summary>
		/// <param name="row">数据行</param>
		/// <returns>转换后的实体</returns>
		public ProductReviewInfo ConvertDataRowToEntity(DataRow row)
		{
			// Each column is copied only when it is not DBNull; a NULL leaves the property at the
			// value a new ProductReviewInfo already holds. The row must still contain every column
			// name, or the DataRow indexer throws. Rows from the SELECT * queries in GetDataList
			// and GetTopXDataList include all of them.
			ProductReviewInfo entity = new ProductReviewInfo();
			if (row["RID"] != DBNull.Value)
			{
				entity.RID = Convert.ToInt32(row["RID"]);
			}
			if (row["Order_ID"] != DBNull.Value)
			{
				entity.Order_ID = Convert.ToInt32(row["Order_ID"]);
			}
			if (row["Product_ID"] != DBNull.Value)
			{
				entity.Product_ID = Convert.ToInt32(row["Product_ID"]);
			}
			if (row["MemberID"] != DBNull.Value)
			{
				entity.MemberID = row["MemberID"].ToString();
			}
			if (row["Member_Name"] != DBNull.Value)
			{
				entity.Member_Name = row["Member_Name"].ToString();
			}
			if (row["Product_Image"] != DBNull.Value)
			{
				entity.Product_Image = row["Product_Image"].ToString();
			}
			if (row["SKU_Content"] != DBNull.Value)
			{
				entity.SKU_Content = row["SKU_Content"].ToString();
			}
			if (row["Product_Stars"] != DBNull.Value)
			{
				entity.Product_Stars = Convert.ToInt32(row["Product_Stars"]);
			}
			if (row["Reviewed_Content"] != DBNull.Value)
			{
				entity.Reviewed_Content = row["Reviewed_Content"].ToString();
			}
			if (row["Reviewed_Date"] != DBNull.Value)
			{
				entity.Reviewed_Date = Convert.ToDateTime(row["Reviewed_Date"]);
			}
			if (row["Status"] != DBNull.Value)
			{
				entity.Status = row["Status"].ToString();
			}
			if (row["Checker_Code"] != DBNull.Value)
			{
				entity.Checker_Code = row["Checker_Code"].ToString();
			}
			if (row["Checker_Name"] != DBNull.Value)
			{
				entity.Checker_Name = row["Checker_Name"].ToString();
			}
			if (row["Check_Date"] != DBNull.Value)
			{
				entity.Check_Date = Convert.ToDateTime(row["Check_Date"]);
			}
			return entity;
		}
		#endregion		
	}
}
