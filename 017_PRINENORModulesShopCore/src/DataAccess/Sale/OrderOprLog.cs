/*
 * Keeps a log of operations on orders in the table named DBConfig.Tb_Prefix followed by
 * Order_OprLogs, through SQLHelper calls with fixed SQL. Insert joins the caller's transaction.
 * Delete, GetEntity, the filtered list and the count each open their own connection. GetEntity
 * maps one row onto an OrderOprLogInfo. The list and count methods take a raw condition and order
 * clause from the caller: the filtered list and the count splice them into SQL text, while the
 * paged list passes them to a stored procedure. Errors are rethrown with CODE_PATH and the method
 * name at the front of the message.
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
	/// Data access for order operation logs. ConnectionString, used by the paged list and the
	/// count, comes from DAOBase because this class does not declare it.
	/// </summary>
	public class OrderOprLog : DAOBase
	{
		/// <summary>
		/// Message prefix; a failed lookup reads "DAL.OrderOprLog.OrderOprLog.GetEntity(...):"
		/// followed by the original text.
		/// </summary>
		private const string CODE_PATH = "DAL.OrderOprLog.";
		/// <summary>
		/// Read once per type, so every instance and SQL string uses the same prefix even if
		/// DBConfig.Tb_Prefix changes later.
		/// </summary>
		private static string Tb_Prefix = DBConfig.Tb_Prefix;

		#region SQL语句基础部分
		/// <summary>
		/// RID is absent from the column list, so the database sets it. Opr_Date comes from the
		/// entity, not from the database clock.
		/// </summary>
		private string SQL_INSERT = @"INSERT INTO " + Tb_Prefix + "Order_OprLogs(Order_ID,Operator_Type,Operator_Code,Operator_Name,Opr_Desc,Opr_IP,Opr_Date)VALUES(@Order_ID,@Operator_Type,@Operator_Code,@Operator_Name,@Opr_Desc,@Opr_IP,@Opr_Date)";
		private string SQL_DELETE = @"DELETE FROM " + Tb_Prefix + "Order_OprLogs WHERE RID=@RID";
		
		/// <summary>
		/// Selects one row by key; GetEntity maps its columns by name, so renaming a column breaks
		/// the mapping there.
		/// </summary>
		private string SQL_GETENTITY = @"SELECT * FROM " + Tb_Prefix + "Order_OprLogs WHERE RID=@RID";
		private string SQL_GETLIST = @"SELECT * FROM " + Tb_Prefix + "Order_OprLogs";
		private string SQL_GETLIST_CNT = @"SELECT COUNT(*) FROM " + Tb_Prefix + "Order_OprLogs";
		private string PRO_GETLIST = "va_Pager201301";
		#endregion

		/// <summary>
		/// Written by each Insert; Delete, GetEntity and the paged list use locals of the same name
		/// instead.
		/// </summary>
		private SqlParameter[] parms;

		#region SQL控制部分
		/// <summary>
		/// Writes one log row within the caller's transaction and returns true when a row was
		/// inserted. The log entry therefore commits or rolls back together with whatever else that
		/// transaction holds.
		/// </summary>
		public bool Insert(OrderOprLogInfo entity, SqlTransaction trans)
		{
			try
			{
				parms = GetParameters(entity);
				int rowAffected = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_INSERT, parms);
				return (rowAffected > 0) ? true : false;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "OrderOprLog.Insert(...):" + ex.Message);
			}
		}

		/// <summary>
		/// Removes the log row with the given RID on a separate connection, untouched by any open
		/// transaction; false means no row had that key.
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
				throw new Exception(CODE_PATH + "OrderOprLog.Delete(...):" + ex.Message);
			}
		}

		/// <summary>
		/// Fetches one log row by RID. When nothing matches, the new OrderOprLogInfo is returned
		/// with its default values, never null.
		/// </summary>
		public OrderOprLogInfo GetEntity(int rID)
		{
			OrderOprLogInfo entity = new OrderOprLogInfo();
			try
			{
				SqlParameter[] parms = GetKeyParameter(rID);
				SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
				if (reader.Read())
				{
					// Convert.ToInt32 and Convert.ToDateTime throw on a database NULL, so a NULL
					// RID, Order_ID or Opr_Date fails the whole call, whereas the ToString fields
					// turn NULL into an empty string.
					entity.RID=Convert.ToInt32(reader["RID"]);
					entity.Order_ID=Convert.ToInt32(reader["Order_ID"]);
					entity.Operator_Type=reader["Operator_Type"].ToString();
					entity.Operator_Code=reader["Operator_Code"].ToString();
					entity.Operator_Name=reader["Operator_Name"].ToString();
					entity.Opr_Desc=reader["Opr_Desc"].ToString();
					entity.Opr_IP=reader["Opr_IP"].ToString();
					entity.Opr_Date=Convert.ToDateTime(reader["Opr_Date"]);
				}
				reader.Close();
				return entity;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "OrderOprLog.GetEntity(...):" + ex.Message);
			}
		}


		/// <summary>
		/// Appends the caller's condition after "WHERE 1=1 AND" and the order text after ORDER BY.
		/// With sqlFilter "Order_ID=7" and orderBy "Opr_Date" the result is all log rows of order
		/// 7, oldest first by date; both empty returns the whole table.
		/// </summary>
		public DataTable GetDataList(string sqlFilter, string orderBy)
		{
			#region 安全校验（可增减）
			// The check looks at a trimmed, upper-cased copy, so a leading "and" in any case or
			// spacing is refused; the text appended is the original.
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

			// The checks above run before the try, so their exceptions carry no CODE_PATH prefix.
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
				throw new Exception(CODE_PATH + "OrderOprLog.GetDataList(...):" + ex.Message);
			}
		}

		/// <summary>
		/// Pages through the stored procedure with the filter and order passed as parameters, with
		/// RID as the key column.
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
				SQLHelper.MakeInParam("@TableName",	SqlDbType.VarChar,(Tb_Prefix + "Order_OprLogs")),
				SQLHelper.MakeInParam("@SqlFilter",	SqlDbType.VarChar,sqlFilter),
				SQLHelper.MakeInParam("@KeyFieldName",		SqlDbType.VarChar,"RID"),
				SQLHelper.MakeInParam("@OrderBy",			SqlDbType.VarChar,orderBy),
				SQLHelper.MakeInParam("@PageIndex",			SqlDbType.Int,currPage),
				SQLHelper.MakeInParam("@PageSize",			SqlDbType.Int,pageSize),
		};
			try
			{
				// Goes through the inherited ConnectionString rather than
				// DBConfig.ConnectionString.
				DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
				return ds.Tables[0];
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "OrderOprLog.GetDataList(...):" + ex.Message);
			}
		}

		/// <summary>
		/// Example: sqlFilter "Order_ID=7" gives SELECT COUNT(*) FROM &lt;prefix&gt;Order_OprLogs
		/// WHERE Order_ID=7. An empty filter counts all rows.
		/// </summary>
		public int GetDataListCnt(string sqlFilter)
		{
			try
			{
				#region 安全校验（可增减）
				// Inside the try here, so a refused filter comes back wrapped with the CODE_PATH
				// prefix.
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
				// The scalar from COUNT(*) is a boxed int and unboxes with this cast.
				return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "OrderOprLog.GetDataListCnt(...):" + ex.Message);
			}
		}
		#endregion

		#region SQL参数部分
		/// <summary>
		/// One parameter per OrderOprLogInfo property, named to match SQL_INSERT. Opr_Date is sent
		/// as DateTime, the ids as Int and the text fields as VarChar.
		/// </summary>
		private SqlParameter[] GetParameters(OrderOprLogInfo entity)
		{
			SqlParameter[] parms = {
				SQLHelper.MakeInParam("@RID",				SqlDbType.Int,entity.RID),
				SQLHelper.MakeInParam("@Order_ID",		SqlDbType.Int,entity.Order_ID),
				SQLHelper.MakeInParam("@Operator_Type",		SqlDbType.VarChar,entity.Operator_Type),
				SQLHelper.MakeInParam("@Operator_Code",		SqlDbType.VarChar,entity.Operator_Code),
				SQLHelper.MakeInParam("@Operator_Name",		SqlDbType.VarChar,entity.Operator_Name),
				SQLHelper.MakeInParam("@Opr_Desc",		SqlDbType.VarChar,entity.Opr_Desc),
				SQLHelper.MakeInParam("@Opr_IP",		SqlDbType.VarChar,entity.Opr_IP),
				SQLHelper.MakeInParam("@Opr_Date",		SqlDbType.DateTime,entity.Opr_Date)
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
