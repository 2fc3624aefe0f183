/*
 * Writes and reads rows of the prefixed Products_Attributes table, where each row links a product
 * to an attribute and one of its values and also stores the attribute name and value text. Insert
 * and DeleteByProductID both run on a caller-supplied SqlTransaction, so a caller can clear a
 * product's rows and insert new ones within one transaction, then commit or roll back together.
 * The list methods accept a filter fragment without WHERE and reject one that starts with WHERE or
 * AND. Every public method rethrows failures as a plain Exception prefixed with CODE_PATH and the
 * method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.Commodity;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Commodity
{
	/// <summary>
	/// 商品属性对应表
	/// </summary>
	public class ProductAttribute : DAOBase
	{
		/// <summary>
		/// Message prefix; a failed delete reports
		/// "DAL.ProductAttribute.ProductAttribute.DeleteByProductID(...):" followed by the inner
		/// message.
		/// </summary>
		private const string CODE_PATH = "DAL.ProductAttribute.";		//用于Log的code的路径

		#region SQL语句
		/// <summary>
		/// Static so the SQL field initializers can read it when the object is built.
		/// </summary>
		private static string Tb_Prefix=DBConfig.Tb_Prefix;	    //数据库表名的前缀
		
		/// <summary>
		/// Attribute_Name and Value_Text are stored on the row itself, so GetDataList returns them
		/// without reading any other table.
		/// </summary>
		private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "Products_Attributes"
		+ "(Product_ID,Attribute_ID,Value_ID,Attribute_Name,Value_Text)VALUES"
		+ "(@Product_ID,@Attribute_ID,@Value_ID,@Attribute_Name,@Value_Text)";

		/// <summary>
		/// Removes every attribute row of one product at once; none of the statements here deletes
		/// a single row.
		/// </summary>
		private string SQL_DELETE_BY_PRODUCTID  = "DELETE FROM " + Tb_Prefix + "Products_Attributes WHERE Product_ID=@Product_ID";
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "Products_Attributes";

		private string SQL_GETLIST_CNT="SELECT COUNT(*) FROM " + Tb_Prefix + "Products_Attributes";

		/// <summary>
		/// Same paging stored procedure name as in the other data access classes.
		/// </summary>
		private string PRO_GETLIST = "va_Pager201301";
		#endregion

		/// <summary>
		/// Overwritten by Insert; the other methods use local arrays instead.
		/// </summary>
		private SqlParameter[] parms;

		#region 创建 -------------------------------------------------------------
        /// <summary>
        /// 新增一个商品属性
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
		public bool Insert(ProductAttributeInfo entity,SqlTransaction trans)
		{
			try
			{
				parms=GetParameters(entity);
				// Runs on the caller's transaction; returns false only if no row was inserted.
				int rowCount = SQLHelper.ExecuteNonQuery(trans,CommandType.Text,SQL_INSERT ,parms);
				return rowCount > 0;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "ProductAttribute.Insert(...):" + ex.Message);
			}
		}
		#endregion

		#region 删除 -------------------------------------------------------------
        /// <summary>
        /// 删除某类商品的属性列表
        /// </summary>
        /// <param name="product_ID"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
		public bool DeleteByProductID(int product_ID,SqlTransaction trans)		
		{
			try
			{
				// Built inline because GetKeyParameter requires all three key parts, while this
				// delete filters on the product alone.
				SqlParameter[] keyParms=
				{
					SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,product_ID)
				};
				int rowCount = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_DELETE_BY_PRODUCTID, keyParms);
				// A product with no attribute rows gives false, not an error.
				return rowCount > 0;
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "ProductAttribute.DeleteByProductID(...):" + ex.Message);
			}
		}
		#endregion

		#region 共用方法 ----------------------------------------------------
        /// <summary>
        /// 获取商品属性列表
        /// </summary>
        /// <param name="sqlFilter">条件，不带where</param>
        /// <param name="orderBy">order by</param>
        /// <returns></returns>
		public DataTable GetDataList(string sqlFilter, string orderBy)
		{
            #region 参数过滤
            // A null filter becomes empty, so no WHERE clause is added.
            sqlFilter = (sqlFilter == null ? String.Empty : sqlFilter);
            // Trimmed and upper-cased so that the prefix check ignores case and leading spaces.
            string sFilter = sqlFilter.ToUpper().Trim();
            if (sFilter.StartsWith("WHERE"))
            { throw (new Exception("参数[sqlFilter]的值不能以\"where\"开头！")); }
            if (sFilter.StartsWith("AND"))
            { throw (new Exception("参数[sqlFilter]的值不能以\"and\"开头！")); }
            #endregion

			string sql=SQL_GETLIST;
			if(!String.IsNullOrEmpty(sqlFilter))
			{
				// Example: filter "Product_ID=5" and orderBy "Attribute_ID" give "SELECT * FROM
				// <prefix>Products_Attributes WHERE 1=1 AND Product_ID=5 ORDER BY Attribute_ID".
				sql+=" WHERE 1=1 AND "+sqlFilter;
			}
			if(!String.IsNullOrEmpty(orderBy))
			{
				sql+=" ORDER BY "+orderBy;
			}
			try
			{
				DataSet ds=SQLHelper.ExecuteDataset(DBConfig.ConnectionString,CommandType.Text,sql);
				return ds.Tables[0];
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "ProductAttribute.GetDataList(...):" + ex.Message);
			}
		}

        /// <summary>
        /// 获取商品属性列表(抛开SQL语句)
		/// </summary>
		/// <param name="currPage">页号</param>
		/// <param name="pageSize">每页记录数</param>
        /// <param name="sqlFilter">条件，不带where </param>
        /// <param name="orderBy">order </param>
        /// <returns></returns>
		public DataTable GetDataList(int currPage, int pageSize, string sqlFilter,string orderBy)
		{
            #region 参数过滤
            sqlFilter = (sqlFilter == null ? String.Empty : sqlFilter);
            string sFilter = sqlFilter.ToUpper().Trim();
            if (sFilter.StartsWith("WHERE"))
            { throw (new Exception("参数[sqlFilter]的值不能以\"where\"开头！")); }
            if (sFilter.StartsWith("AND"))
            { throw (new Exception("参数[sqlFilter]的值不能以\"and\"开头！")); }
            #endregion
			
			// Sends the table, raw filter, key column name, order and paging values for the stored
			// procedure to build its own query.
			SqlParameter[] parms=
			{
                SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix + "Products_Attributes"),
				SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
				SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"Value_ID"),
				SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),				
				SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage),
				SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)
			};
			try
			{
				// Uses the inherited ConnectionString, not DBConfig.ConnectionString.
				DataSet ds=SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure,PRO_GETLIST,parms);
				return ds.Tables[0];
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "ProductAttribute.GetDataList(...):" + ex.Message);
			}
		}

        /// <summary>
        /// 仅分页时获取总记录数
        /// </summary>
        /// <param name="sqlFilter">查询条件，不带where</param>
        /// <returns></returns>
		public int GetDataListCnt(string sqlFilter)
		{
			// The filter checks sit inside the try here, so their errors also get the CODE_PATH
			// prefix.
			try
			{
	            #region 参数过滤
	            sqlFilter = (sqlFilter == null ? String.Empty : sqlFilter);
	            string sFilter = sqlFilter.ToUpper().Trim();
	            if (sFilter.StartsWith("WHERE"))
	            { throw (new Exception("参数[sqlFilter]的值不能以\"where\"开头！")); }
	            if (sFilter.StartsWith("AND"))
	            { throw (new Exception("参数[sqlFilter]的值不能以\"and\"开头！")); }
	            #endregion

				if(!String.IsNullOrEmpty(sqlFilter))
				{
					sqlFilter  = "WHERE " + sqlFilter;
				}

				// Filter "Product_ID=5" gives "SELECT COUNT(*) FROM <prefix>Products_Attributes
				// WHERE Product_ID=5"; an empty filter counts every row.
				string sqlCnt=this.SQL_GETLIST_CNT + " " + sqlFilter;
				// The scalar is parsed from its text form; a result that does not parse throws and
				// is wrapped.
				return Int32.Parse(SQLHelper.ExecuteScalar(ConnectionString,CommandType.Text,sqlCnt).ToString());
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "ProductAttribute.GetDataListCnt(...):" + ex.Message);
			}
		}
		#endregion

		#region 参数 --------------------------------------------------------
        /// <summary>
        /// 所有参数
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
		private SqlParameter[] GetParameters(ProductAttributeInfo entity)
		{
			// Supplies every column of SQL_INSERT, with the three IDs as Int and the two texts as
			// VarChar.
			SqlParameter[] parms=
			{
				SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,entity.Product_ID),
				SQLHelper.MakeInParam("@Attribute_ID",SqlDbType.Int,entity.Attribute_ID),
				SQLHelper.MakeInParam("@Value_ID",SqlDbType.Int,entity.Value_ID),
				SQLHelper.MakeInParam("@Attribute_Name",SqlDbType.VarChar,entity.Attribute_Name),
				SQLHelper.MakeInParam("@Value_Text",SqlDbType.VarChar,entity.Value_Text)
			};
			return parms;
		}


        /// <summary>
        /// 部分参数，用于除创建后的操作
        /// </summary>
        /// <param name="product_ID"></param>
        /// <param name="attribute_ID"></param>
        /// <param name="value_ID"></param>
        /// <returns></returns>
		private SqlParameter[] GetKeyParameter(int product_ID,int attribute_ID,int value_ID)
		{
			// Builds the three-part key of a row: product, attribute and value.
			SqlParameter[] parms=
			{
				SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,product_ID),
				SQLHelper.MakeInParam("@Attribute_ID",SqlDbType.Int,attribute_ID),
				SQLHelper.MakeInParam("@Value_ID",SqlDbType.Int,value_ID)
			};
			return parms;
		}
		#endregion
	}
}
