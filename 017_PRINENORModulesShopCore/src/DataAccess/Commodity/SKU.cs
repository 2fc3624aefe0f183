/*
 * Stores SKUs in the prefixed SKUs table, keyed by a caller-supplied string SKU_ID, and keeps
 * their detail rows in step through the SKUItem data access class. Insert writes the SKU row and
 * then each entry of entity.Items, and Delete removes the SKU row and then its items. Both run on
 * the caller's SqlTransaction, so the caller commits or rolls back the whole set. Update,
 * ExistsByID and GetEntity touch only the SKU row on their own connection, and GetEntity leaves
 * Items unfilled. The list methods take a filter fragment without WHERE, and every public method
 * rethrows failures as a plain Exception prefixed with CODE_PATH and the method name.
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
	/// 库存单位表(SKU)
	/// </summary>
	public class SKU : DAOBase
	{
		/// <summary>
		/// Message prefix; a failed item insert reports "DAL.SKU.SKU.Insert(...):" followed by the
		/// item error text.
		/// </summary>
		private const string CODE_PATH = "DAL.SKU.";		//用于Log的code的路径

		#region SQL语句
		/// <summary>
		/// Static so the SQL field initializers below can read it.
		/// </summary>
		private static string Tb_Prefix=DBConfig.Tb_Prefix;	    //数据库表名的前缀
		
		/// <summary>
		/// SKU_ID is inserted explicitly, so the caller must fill it before Insert; the same value
		/// is then copied to every item.
		/// </summary>
		private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "SKUs"
		+ "(SKU_ID,Product_ID,SKU,SKU_Content,Weight,Stock,Cost_Price,Sale_Price)VALUES"
		+ "(@SKU_ID,@Product_ID,@SKU,@SKU_Content,@Weight,@Stock,@Cost_Price,@Sale_Price)";

		private string SQL_DELETE  = "DELETE FROM " + Tb_Prefix + "SKUs WHERE SKU_ID=@SKU_ID";

		/// <summary>
		/// SKU_ID is both set and matched, so it is written back unchanged and cannot be altered by
		/// this statement.
		/// </summary>
		private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "SKUs "
		+ "SET SKU_ID=@SKU_ID,Product_ID=@Product_ID,SKU=@SKU,SKU_Content=@SKU_Content,Weight=@Weight,Stock=@Stock,Cost_Price=@Cost_Price,Sale_Price=@Sale_Price "
		+ "WHERE SKU_ID=@SKU_ID";

		private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "SKUs"
		+ " WHERE SKU_ID=@SKU_ID";

		private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "SKUs"
		+ " WHERE SKU_ID=@SKU_ID";

		private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "SKUs"
		+ " WHERE ";

		private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "SKUs";

		private string SQL_GETLIST_CNT="SELECT COUNT(*) FROM " + Tb_Prefix + "SKUs";

		/// <summary>
		/// Stored procedure used by the paged GetDataList.
		/// </summary>
		private string PRO_GETLIST = "va_Pager201301";
		#endregion
		
		/// <summary>
		/// Overwritten by Insert and Update; the other methods use local arrays instead.
		/// </summary>
		private SqlParameter[] parms;

		#region 创建 -------------------------------------------------------------
        /// <summary>
        /// 新增一个SKU及其明细项
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
		public bool Insert(SKUInfo entity,SqlTransaction trans)
		{
			try
			{
				parms=GetParameters(entity);
				
				// A zero row count becomes an exception, so no item is written without its SKU
				// row.
				if(SQLHelper.ExecuteNonQuery(trans,CommandType.Text,SQL_INSERT ,parms)==0)
				{
					throw new Exception("插入SKU失败！");
				}
			
				// One SKUItem instance inserts every item on the same transaction as the SKU row.
				SKUItem dao=new SKUItem();
                // An empty Items list inserts only the SKU row; a null Items makes foreach throw,
                // which the catch wraps.
                foreach (SKUItemInfo info in entity.Items)
                {                	
                	// Each item receives the parent key before insertion, replacing any SKU_ID it
                	// already had.
                	info.SKU_ID=entity.SKU_ID;
                	// A false result ends the loop by throwing; the items already inserted stay in
                	// the transaction for the caller to roll back.
                	if(dao.Insert(info,trans)==false)
                	{
                		throw new Exception("插入SKU明细项失败！");
                	}    
                }
			
				// Success always returns true; every failure surfaces as an exception rather than
				// false.
				return true;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "SKU.Insert(...):" + ex.Message);
			}
		}
		#endregion

		#region 删除 -------------------------------------------------------------
		/// <summary>
		/// 删除一个SKU对象实体
		/// </summary>
		public void Delete(string sKU_ID,SqlTransaction trans)
		{
			try
			{
				SqlParameter[] keyParms=GetKeyParameter(sKU_ID);
				// The row count is ignored, so deleting a missing SKU is not an error.
				SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_DELETE, keyParms);	
			
				SKUItem dao=new SKUItem();
				// Items are removed after the SKU row on the same transaction, so both deletions
				// commit or roll back together.
				dao.DeleteBySKUID(sKU_ID,trans);
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "SKU.Delete(...):" + ex.Message);
			}
		}
		#endregion

		#region 修改 -------------------------------------------------------------
		/// <summary>
		/// 更新SKU信息
		/// </summary>
		/// <param name="entity"></param>
		/// <returns></returns>
		public bool Update(SKUInfo entity)
		{
			try
			{
				parms = GetParameters(entity);
				// Runs on its own connection outside any transaction and updates only the SKU row,
				// leaving its items as they are.
				int rowCount=SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
				return rowCount > 0;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "SKU.Update(...):" + ex.Message);
			}
		}
		#endregion



		#region 共用方法 ------------------------------------------------------
        /// <summary>
        /// 是否存在该SKU对象实体
        /// </summary>
        /// <param name="sKU_ID"></param>
        /// <returns></returns>
		public bool ExistsByID(string sKU_ID)
		{
			bool bResult = false;
			try
			{
				SqlParameter[] parms = GetKeyParameter(sKU_ID);
				SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
				// Any returned row means the SKU exists.
				if(reader.Read())
				{
					bResult=true;
				}
				reader.Close();
				return bResult;
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "SKU.ExistsByID(...):" + ex.Message);
			}
		}

        /// <summary>
        /// 获取一个SKU对象实体
        /// </summary>
        /// <param name="sKU_ID"></param>
        /// <returns></returns>
		public SKUInfo GetEntity(string sKU_ID)
		{
			// Returned unchanged, not null, when no row matches; Items is never filled here.
			SKUInfo entity = new SKUInfo();
			try
			{
				SqlParameter[] parms = GetKeyParameter(sKU_ID);
				SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
				if(reader.Read())
				{
					// ToString turns a database NULL into an empty string, while the Convert calls
					// below throw on NULL.
					entity.SKU_ID=reader["SKU_ID"].ToString();
					entity.Product_ID=Convert.ToInt32(reader["Product_ID"]);
					entity.SKU=reader["SKU"].ToString();
					entity.SKU_Content=reader["SKU_Content"].ToString();
					entity.Weight=Convert.ToInt32(reader["Weight"]);
					entity.Stock=Convert.ToInt32(reader["Stock"]);
					entity.Cost_Price=Convert.ToDecimal(reader["Cost_Price"]);
					entity.Sale_Price=Convert.ToDecimal(reader["Sale_Price"]);
				}
				reader.Close();
				return entity;
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "SKU.GetEntity(...):" + ex.Message);
			}
		}

        /// <summary>
        /// 获取SKU列表
        /// </summary>
        /// <param name="sqlFilter">条件，不带where</param>
        /// <param name="orderBy">order by</param>
        /// <returns></returns>
		public DataTable GetDataList(string sqlFilter, string orderBy)
		{
            #region 参数过滤
            // A null filter becomes empty, so no WHERE clause is added.
            sqlFilter = (sqlFilter == null ? String.Empty : sqlFilter);
            // Trimmed and upper-cased so that "  where x" and "And x" are both rejected.
            string sFilter = sqlFilter.ToUpper().Trim();
            if (sFilter.StartsWith("WHERE"))
            { throw (new Exception("参数[sqlFilter]的值不能以\"where\"开头！")); }
            if (sFilter.StartsWith("AND"))
            { throw (new Exception("参数[sqlFilter]的值不能以\"and\"开头！")); }
            #endregion

			string sql=SQL_GETLIST;
			if(!String.IsNullOrEmpty(sqlFilter))
			{
				// Example: filter "Product_ID=7" and orderBy "Sale_Price" give "SELECT * FROM
				// <prefix>SKUs WHERE 1=1 AND Product_ID=7 ORDER BY Sale_Price".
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
				throw new Exception(CODE_PATH + "SKU.GetDataList(...):" + ex.Message);
			}
		}

        /// <summary>
        /// 获取SKU列表(抛开SQL语句)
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
			
			// Same paging call as the other list methods, with SKU_ID named as the key column.
			SqlParameter[] parms=
			{
				SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix + "SKUs"),
				SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
				SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"SKU_ID"),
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
				throw new Exception(CODE_PATH + "SKU.GetDataList(...):" + ex.Message);
			}
		}

        /// <summary>
        /// 仅分页时获取总记录数
        /// </summary>
        /// <param name="sqlFilter">查询条件，不带where</param>
        /// <returns></returns>
		public int GetDataListCnt(string sqlFilter)
		{
			// The filter checks sit inside the try, so their errors are rethrown with the
			// CODE_PATH prefix.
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

				// Filter "Product_ID=7" gives "SELECT COUNT(*) FROM <prefix>SKUs WHERE
				// Product_ID=7"; an empty filter counts every SKU.
				string sqlCnt=this.SQL_GETLIST_CNT + " " + sqlFilter;
				// The scalar is parsed from its text form; a result that does not parse throws and
				// is wrapped.
				return Int32.Parse(SQLHelper.ExecuteScalar(ConnectionString,CommandType.Text,sqlCnt).ToString());
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "SKU.GetDataListCnt(...):" + ex.Message);
			}
		}
		#endregion


		#region 参数 -------------------------------------------------------------
        /// <summary>
        /// 所有参数
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
		private SqlParameter[] GetParameters(SKUInfo entity)
		{
			// Shared by SQL_INSERT and SQL_UPDATE, which both use all eight parameters; the prices
			// go as Decimal and the weight and stock as Int.
			SqlParameter[] parms=
			{
				SQLHelper.MakeInParam("@SKU_ID",SqlDbType.VarChar,entity.SKU_ID),
				SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,entity.Product_ID),
				SQLHelper.MakeInParam("@SKU",SqlDbType.VarChar,entity.SKU),
				SQLHelper.MakeInParam("@SKU_Content",SqlDbType.VarChar,entity.SKU_Content),
				SQLHelper.MakeInParam("@Weight",SqlDbType.Int,entity.Weight),
				SQLHelper.MakeInParam("@Stock",SqlDbType.Int,entity.Stock),
				SQLHelper.MakeInParam("@Cost_Price",SqlDbType.Decimal,entity.Cost_Price),
				SQLHelper.MakeInParam("@Sale_Price",SqlDbType.Decimal,entity.Sale_Price)
			};
			return parms;
		}


        /// <summary>
        /// 部分参数，用于除创建后的操作
        /// </summary>
        /// <param name="sKU_ID"></param>
        /// <returns></returns>
		private SqlParameter[] GetKeyParameter(string sKU_ID)
		{
			// SKU_ID is sent as VarChar because this key is a string, unlike the integer keys of
			// AttributeValues and Products_Attributes.
			SqlParameter[] parms=
			{
				SQLHelper.MakeInParam("@SKU_ID",SqlDbType.VarChar,sKU_ID)
			};
			return parms;
		}
		#endregion
	}
}
