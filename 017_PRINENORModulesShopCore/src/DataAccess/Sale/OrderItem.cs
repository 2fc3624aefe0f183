/*
 * Reads and writes rows of the order-item table named DBConfig.Tb_Prefix followed by Order_Items,
 * using SQLHelper with fixed SQL text. Insert runs inside a transaction the caller supplies.
 * Delete, the filtered list and the count each run on a connection string of their own. The
 * filtered list and the count splice a caller-written condition and order clause into SQL text,
 * while the paged list hands them to a stored procedure; all three first refuse a filter that
 * opens with WHERE or AND. Database failures come back as a new Exception whose message starts
 * with CODE_PATH and the method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.Sale;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Sale
{
	/// <summary>
	/// Data access for order items. ConnectionString, used by the paged list and the count, is not
	/// declared here and so comes from DAOBase.
	/// </summary>
	public class OrderItem : DAOBase
	{
		/// <summary>
		/// Prefix for every error message this class raises; a failed insert reads
		/// "DAL.OrderItem.OrderItem.Insert(...):" followed by the original message.
		/// </summary>
		private const string CODE_PATH = "DAL.OrderItem.";
		/// <summary>
		/// A static initializer runs once per type, so the prefix is read a single time and later
		/// changes to DBConfig.Tb_Prefix are not seen; each SQL string below is built from it when
		/// an instance is created.
		/// </summary>
		private static string Tb_Prefix = DBConfig.Tb_Prefix;

		#region SQL语句基础部分
		/// <summary>
		/// Column names and @ names pair up one-to-one. RID is not listed, so the database fills
		/// it. Adding a column means adding it here and in GetParameters.
		/// </summary>
		private string SQL_INSERT = @"INSERT INTO " + Tb_Prefix + "Order_Items(Order_ID,SKU_ID,SKU,SKU_Content,Product_Category,Brand_ID,Product_ID,Product_Code,Product_Name,Unit,Price,Quantity,Costs,Discounts,Charges,Discount_Desc,Weight,Product_Image,Activity_ID,Activity_Type,Is_Reviewed)VALUES(@Order_ID,@SKU_ID,@SKU,@SKU_Content,@Product_Category,@Brand_ID,@Product_ID,@Product_Code,@Product_Name,@Unit,@Price,@Quantity,@Costs,@Discounts,@Charges,@Discount_Desc,@Weight,@Product_Image,@Activity_ID,@Activity_Type,@Is_Reviewed)";
        private string SQL_DELETE = @"DELETE FROM " + Tb_Prefix + "Order_Items WHERE RID=@RID";


		/// <summary>
		/// Base query with no WHERE; GetDataList appends the caller's condition and order clause.
		/// </summary>
		private string SQL_GETLIST = @"SELECT * FROM " + Tb_Prefix + "Order_Items";
		/// <summary>
		/// Base count with no WHERE; GetDataListCnt appends the filter after a single space.
		/// </summary>
		private string SQL_GETLIST_CNT = @"SELECT COUNT(*) FROM " + Tb_Prefix + "Order_Items";
		/// <summary>
		/// Stored procedure used by the paged GetDataList; the paging is done there from the six
		/// parameters passed.
		/// </summary>
		private string PRO_GETLIST = "va_Pager201301";
		#endregion

		/// <summary>
		/// Holds the parameters of the latest Insert and is overwritten on each call; Delete and
		/// the paged list declare locals of the same name that hide it.
		/// </summary>
		private SqlParameter[] parms;

		#region SQL控制部分
		/// <summary>
		/// Adds one item inside the caller's transaction, so commit or rollback is left to the
		/// caller; returns true when at least one row was written. A failure is rethrown as a plain
		/// Exception that keeps only the original message text.
		/// </summary>
		public bool Insert(OrderItemInfo entity, SqlTransaction trans)
		{
			try
			{
				parms = GetParameters(entity);
				int rowAffected = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_INSERT, parms);
				return (rowAffected > 0) ? true : false;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "OrderItem.Insert(...):" + ex.Message);
			}
		}

		/// <summary>
		/// Deletes by RID on its own connection, outside any transaction; returns false when no row
		/// has that key, as on a second delete of the same RID.
		/// </summary>
		public bool Delete(int rID)
		{
			try
			{
				SqlParameter[] parms = GetKeyParameter(rID);
				int rowAffected = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
				return (rowAffected > 0) ? true : false;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "OrderItem.Delete(...):" + ex.Message);
			}
		}




		/// <summary>
		/// Returns the first result table of a SELECT built from a bare condition and an ORDER BY
		/// body. With sqlFilter "Order_ID=5" and orderBy "RID DESC" the text becomes SELECT * FROM
		/// &lt;prefix&gt;Order_Items WHERE 1=1 AND Order_ID=5 ORDER BY RID DESC. An empty value
		/// drops its clause, so both empty returns every row.
		/// </summary>
		public DataTable GetDataList(string sqlFilter, string orderBy)
		{
			#region 安全校验（可增减）
			// Null becomes empty so the upper-casing can run. The test uses a trimmed, upper-cased
			// copy, so " where x=1" is refused just like "WHERE x=1", while the untrimmed text is
			// what gets appended.
			sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
			string sqlFilterTmp = sqlFilter.ToUpper().Trim();
			//以where开头，过滤
			if (sqlFilterTmp.StartsWith("WHERE"))
			{
				throw (new Exception("参数[sqlFilter]的值不能以\"where\"开头！"));
			}
			//以and开头，过滤
			if (sqlFilterTmp.StartsWith("AND"))
			{
				throw (new Exception("参数[sqlFilter]的值不能以\"and\"开头！"));
			}
			#endregion

			// The checks above sit outside the try, so their messages reach the caller without the
			// CODE_PATH prefix.
			string sql = SQL_GETLIST;
			if (!string.IsNullOrEmpty(sqlFilter))
			{
				// "1=1 AND" already supplies both keywords, which is why a filter opening with
				// WHERE or AND is refused.
				sql += " WHERE 1=1 AND " + sqlFilter;
			}
			if (!string.IsNullOrEmpty(orderBy))
			{
				sql += " ORDER BY " + orderBy;
			}
			try
			{
				DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);
				return ds.Tables[0];
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "OrderItem.GetDataList(...):" + ex.Message);
			}
		}

		/// <summary>
		/// Returns one page through the stored procedure. Table name, filter, key column, order
		/// clause, page index and page size all go in as parameters. Apart from null becoming
		/// empty, the filter is passed as given, and orderBy is not checked.
		/// </summary>
		public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
		{
			#region 安全校验（可增减）
			sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
			string sqlFilterTmp = sqlFilter.ToUpper().Trim();
			//以where开头，过滤
			if (sqlFilterTmp.StartsWith("WHERE"))
			{
				throw (new Exception("参数[sqlFilter]的值不能以\"where\"开头！"));
			}
			//以and开头，过滤
			if (sqlFilterTmp.StartsWith("AND"))
			{
				throw (new Exception("参数[sqlFilter]的值不能以\"and\"开头！"));
			}
			#endregion

			// KeyFieldName is fixed to RID; how PageIndex is counted is decided by the procedure,
			// not here.
			SqlParameter[] parms =
			{
				SQLHelper.MakeInParam("@TableName",	SqlDbType.VarChar,(Tb_Prefix + "Order_Items")),
				SQLHelper.MakeInParam("@SqlFilter",	SqlDbType.VarChar,sqlFilter),
				SQLHelper.MakeInParam("@KeyFieldName",		SqlDbType.VarChar,"RID"),
				SQLHelper.MakeInParam("@OrderBy",			SqlDbType.VarChar,orderBy),
				SQLHelper.MakeInParam("@PageIndex",			SqlDbType.Int,currPage),
				SQLHelper.MakeInParam("@PageSize",			SqlDbType.Int,pageSize),
		};
			try
			{
				// Uses the inherited ConnectionString member, where Insert, Delete and the other
				// list use DBConfig.ConnectionString.
				DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
				return ds.Tables[0];
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "OrderItem.GetDataList(...):" + ex.Message);
			}
		}

		/// <summary>
		/// Counts rows matching a bare condition. With sqlFilter "Order_ID=5" the query is SELECT
		/// COUNT(*) FROM &lt;prefix&gt;Order_Items WHERE Order_ID=5; an empty filter leaves only a
		/// trailing space, so every row is counted.
		/// </summary>
		public int GetDataListCnt(string sqlFilter)
		{
			try
			{
				#region 安全校验（可增减）
				// Unlike GetDataList, these checks are inside the try, so a refused filter is
				// rethrown with the CODE_PATH prefix in front of its message.
				sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
				string sqlFilterTmp = sqlFilter.ToUpper().Trim();
				//以where开头，过滤
				if (sqlFilterTmp.StartsWith("WHERE"))
				{
					throw (new Exception("参数[sqlFilter]的值不能以\"where\"开头！"));
				}
				//以and开头，过滤
				if (sqlFilterTmp.StartsWith("AND"))
				{
					throw (new Exception("参数[sqlFilter]的值不能以\"and\"开头！"));
				}
				#endregion
				if (!string.IsNullOrEmpty(sqlFilter))
				{
					// No 1=1 is added here, so the filter follows WHERE directly.
					sqlFilter = "WHERE " + sqlFilter;
				}
				string sql = SQL_GETLIST_CNT + " " + sqlFilter;
				// COUNT(*) comes back as a boxed int, which this cast unboxes.
				return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "OrderItem.GetDataListCnt(...):" + ex.Message);
			}
		}
		#endregion

		#region SQL参数部分
		/// <summary>
		/// Maps each OrderItemInfo property to the parameter of the same name with a fixed type:
		/// ids and Weight as Int, Price, Quantity, Costs, Discounts and Charges as Decimal, and the
		/// rest, Is_Reviewed included, as VarChar.
		/// </summary>
		private SqlParameter[] GetParameters(OrderItemInfo entity)
		{
			SqlParameter[] parms = {
				SQLHelper.MakeInParam("@RID",				SqlDbType.Int,entity.RID),
				SQLHelper.MakeInParam("@Order_ID",		SqlDbType.Int,entity.Order_ID),
				SQLHelper.MakeInParam("@SKU_ID",		SqlDbType.VarChar,entity.SKU_ID),
				SQLHelper.MakeInParam("@SKU",		SqlDbType.VarChar,entity.SKU),
				SQLHelper.MakeInParam("@SKU_Content",		SqlDbType.VarChar,entity.SKU_Content),
				SQLHelper.MakeInParam("@Product_Category",		SqlDbType.VarChar,entity.Product_Category),
				SQLHelper.MakeInParam("@Brand_ID",		SqlDbType.Int,entity.Brand_ID),
				SQLHelper.MakeInParam("@Product_ID",		SqlDbType.Int,entity.Product_ID),
				SQLHelper.MakeInParam("@Product_Code",		SqlDbType.VarChar,entity.Product_Code),
				SQLHelper.MakeInParam("@Product_Name",		SqlDbType.VarChar,entity.Product_Name),
				SQLHelper.MakeInParam("@Unit",		SqlDbType.VarChar,entity.Unit),
				SQLHelper.MakeInParam("@Price",		SqlDbType.Decimal,entity.Price),
				SQLHelper.MakeInParam("@Quantity",		SqlDbType.Decimal,entity.Quantity),
				SQLHelper.MakeInParam("@Costs",		SqlDbType.Decimal,entity.Costs),
				SQLHelper.MakeInParam("@Discounts",		SqlDbType.Decimal,entity.Discounts),
				SQLHelper.MakeInParam("@Charges",		SqlDbType.Decimal,entity.Charges),
				SQLHelper.MakeInParam("@Discount_Desc",		SqlDbType.VarChar,entity.Discount_Desc),
				SQLHelper.MakeInParam("@Weight",		SqlDbType.Int,entity.Weight),
				SQLHelper.MakeInParam("@Product_Image",		SqlDbType.VarChar,entity.Product_Image),
				SQLHelper.MakeInParam("@Activity_ID",		SqlDbType.Int,entity.Activity_ID),
				SQLHelper.MakeInParam("@Activity_Type",		SqlDbType.VarChar,entity.Activity_Type),
				SQLHelper.MakeInParam("@Is_Reviewed",		SqlDbType.VarChar,entity.Is_Reviewed)
		};
			return parms;
		}

		private SqlParameter[] GetKeyParameter(int rID)
		{
			SqlParameter[] parms = { 
				SQLHelper.MakeInParam("@RID",		SqlDbType.Int,rID)
		};
			return parms;
		}

		#endregion

	}
}
