/*
 * Records payments against orders in the table named DBConfig.Tb_Prefix followed by Order_PayLogs.
 * Each payment holds an amount, payer, pay type, IP and date. Insert writes within the caller's
 * transaction. Delete, GetEntity, the filtered list and the count each use their own connection.
 * GetEntity rebuilds one OrderPayLogInfo from a row. The filtered list and the count build SQL
 * text from a raw caller condition, the paged list passes it to a stored procedure, and all three
 * first refuse a filter that opens with WHERE or AND. Failures are rethrown as a new Exception
 * tagged with CODE_PATH and the method name.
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
	/// Data access for order payment logs. The paged list and the count use a ConnectionString that
	/// DAOBase supplies.
	/// </summary>
	public class OrderPayLog : DAOBase
	{
		/// <summary>
		/// Message prefix; a failed count reads "DAL.OrderPayLog.OrderPayLog.GetDataListCnt(...):"
		/// followed by the original text.
		/// </summary>
		private const string CODE_PATH = "DAL.OrderPayLog.";
		/// <summary>
		/// Taken once per type, so the SQL built below keeps the prefix in force at first use.
		/// </summary>
		private static string Tb_Prefix = DBConfig.Tb_Prefix;

		#region SQL语句基础部分
		/// <summary>
		/// Nine columns with matching @ names; RID is left to the database. Pay_Date is whatever
		/// the entity carries.
		/// </summary>
		private string SQL_INSERT = @"INSERT INTO " + Tb_Prefix + "Order_PayLogs(Order_ID,MemberID,Pay_Amount,Remark,Pay_IP,Pay_Date,PayType_Code,PayType_Name,Pay_Item)VALUES(@Order_ID,@MemberID,@Pay_Amount,@Remark,@Pay_IP,@Pay_Date,@PayType_Code,@PayType_Name,@Pay_Item)";
		private string SQL_DELETE = @"DELETE FROM " + Tb_Prefix + "Order_PayLogs WHERE RID=@RID";
		
		/// <summary>
		/// Single-row lookup by key for GetEntity.
		/// </summary>
		private string SQL_GETENTITY = @"SELECT * FROM " + Tb_Prefix + "Order_PayLogs WHERE RID=@RID";
		private string SQL_GETLIST = @"SELECT * FROM " + Tb_Prefix + "Order_PayLogs";
		private string SQL_GETLIST_CNT = @"SELECT COUNT(*) FROM " + Tb_Prefix + "Order_PayLogs";
		private string PRO_GETLIST = "va_Pager201301";
		#endregion

		/// <summary>
		/// Replaced by each Insert with that call's parameters; other methods use their own locals.
		/// </summary>
		private SqlParameter[] parms;

		#region SQL控制部分
		/// <summary>
		/// Records one payment inside the caller's transaction, so it is only kept if that
		/// transaction commits; true means a row was written.
		/// </summary>
		public bool Insert(OrderPayLogInfo entity, SqlTransaction trans)
		{
			try
			{
				parms = GetParameters(entity);
				int rowAffected = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_INSERT, parms);
				return (rowAffected > 0) ? true : false;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "OrderPayLog.Insert(...):" + ex.Message);
			}
		}

		/// <summary>
		/// Deletes the payment row with this RID on its own connection; returns false if none
		/// matched.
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
				throw new Exception(CODE_PATH + "OrderPayLog.Delete(...):" + ex.Message);
			}
		}

		/// <summary>
		/// Loads one payment by RID; a miss returns an OrderPayLogInfo with default values rather
		/// than null.
		/// </summary>
		public OrderPayLogInfo GetEntity(int rID)
		{
			OrderPayLogInfo entity = new OrderPayLogInfo();
			try
			{
				SqlParameter[] parms = GetKeyParameter(rID);
				SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
				if (reader.Read())
				{
					// Convert.ToInt32, ToDecimal and ToDateTime throw on a database NULL, so a
					// NULL RID, Order_ID, Pay_Amount or Pay_Date fails the call. MemberID and the
					// other ToString fields become an empty string instead.
					entity.RID=Convert.ToInt32(reader["RID"]);
					entity.Order_ID=Convert.ToInt32(reader["Order_ID"]);
					entity.MemberID=reader["MemberID"].ToString();
					entity.Pay_Amount=Convert.ToDecimal(reader["Pay_Amount"]);
					entity.Remark=reader["Remark"].ToString();
					entity.Pay_IP=reader["Pay_IP"].ToString();
					entity.Pay_Date=Convert.ToDateTime(reader["Pay_Date"]);
					entity.PayType_Code=reader["PayType_Code"].ToString();
					entity.PayType_Name=reader["PayType_Name"].ToString();
					entity.Pay_Item=reader["Pay_Item"].ToString();
				}
				reader.Close();
				return entity;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "OrderPayLog.GetEntity(...):" + ex.Message);
			}
		}


		/// <summary>
		/// Example: sqlFilter "Order_ID=9" with orderBy "Pay_Date DESC" yields SELECT * FROM
		/// &lt;prefix&gt;Order_PayLogs WHERE 1=1 AND Order_ID=9 ORDER BY Pay_Date DESC, the newest
		/// payment first. Empty arguments drop their clause.
		/// </summary>
		public DataTable GetDataList(string sqlFilter, string orderBy)
		{
			#region 安全校验（可增减）
			// The WHERE/AND test runs on a trimmed, upper-cased copy, so " Where ..." is refused
			// too; the text appended stays untrimmed.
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

			// The checks sit before the try, so a refused filter surfaces without the CODE_PATH
			// prefix.
			string sql = SQL_GETLIST;
			if (!string.IsNullOrEmpty(sqlFilter))
			{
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
				throw new Exception(CODE_PATH + "OrderPayLog.GetDataList(...):" + ex.Message);
			}
		}

		/// <summary>
		/// Returns one page from the stored procedure, keyed on RID, with filter and order passed
		/// through as parameters.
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

			SqlParameter[] parms =
			{
				SQLHelper.MakeInParam("@TableName",	SqlDbType.VarChar,(Tb_Prefix + "Order_PayLogs")),
				SQLHelper.MakeInParam("@SqlFilter",	SqlDbType.VarChar,sqlFilter),
				SQLHelper.MakeInParam("@KeyFieldName",		SqlDbType.VarChar,"RID"),
				SQLHelper.MakeInParam("@OrderBy",			SqlDbType.VarChar,orderBy),
				SQLHelper.MakeInParam("@PageIndex",			SqlDbType.Int,currPage),
				SQLHelper.MakeInParam("@PageSize",			SqlDbType.Int,pageSize),
		};
			try
			{
				// Uses the inherited ConnectionString, unlike Insert, Delete and GetEntity.
				DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
				return ds.Tables[0];
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "OrderPayLog.GetDataList(...):" + ex.Message);
			}
		}

		/// <summary>
		/// Example: sqlFilter "MemberID='m1'" gives SELECT COUNT(*) FROM
		/// &lt;prefix&gt;Order_PayLogs WHERE MemberID='m1'; an empty filter counts all payments.
		/// </summary>
		public int GetDataListCnt(string sqlFilter)
		{
			try
			{
				#region 安全校验（可增减）
				// These checks are inside the try, so their messages are rethrown with the
				// CODE_PATH prefix.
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
					sqlFilter = "WHERE " + sqlFilter;
				}
				string sql = SQL_GETLIST_CNT + " " + sqlFilter;
				// COUNT(*) returns a boxed int, which this cast unboxes.
				return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "OrderPayLog.GetDataListCnt(...):" + ex.Message);
			}
		}
		#endregion

		#region SQL参数部分
		/// <summary>
		/// Maps each OrderPayLogInfo property to the matching @ name in SQL_INSERT. Pay_Amount goes
		/// as Decimal, Pay_Date as DateTime, the ids as Int, and MemberID with the other text as
		/// VarChar.
		/// </summary>
		private SqlParameter[] GetParameters(OrderPayLogInfo entity)
		{
			SqlParameter[] parms = {
				SQLHelper.MakeInParam("@RID",				SqlDbType.Int,entity.RID),
				SQLHelper.MakeInParam("@Order_ID",		SqlDbType.Int,entity.Order_ID),
				SQLHelper.MakeInParam("@MemberID",		SqlDbType.VarChar,entity.MemberID),
				SQLHelper.MakeInParam("@Pay_Amount",		SqlDbType.Decimal,entity.Pay_Amount),
				SQLHelper.MakeInParam("@Remark",		SqlDbType.VarChar,entity.Remark),
				SQLHelper.MakeInParam("@Pay_IP",		SqlDbType.VarChar,entity.Pay_IP),
				SQLHelper.MakeInParam("@Pay_Date",		SqlDbType.DateTime,entity.Pay_Date),
				SQLHelper.MakeInParam("@PayType_Code",		SqlDbType.VarChar,entity.PayType_Code),
				SQLHelper.MakeInParam("@PayType_Name",		SqlDbType.VarChar,entity.PayType_Name),
				SQLHelper.MakeInParam("@Pay_Item",		SqlDbType.VarChar,entity.Pay_Item)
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
