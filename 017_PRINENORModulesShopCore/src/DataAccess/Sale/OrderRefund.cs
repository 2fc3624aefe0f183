/*
 * Reads and writes refund records in the OrderRefund table, whose name is built from the
 * configured table prefix, using text SQL kept in private fields at the end of the class. Insert
 * and the Update and Repost methods run inside a transaction passed in by the caller, while
 * Delete, the lookups and the list queries open their own connection from a connection string.
 * Lookups map a data reader row onto an OrderRefundInfo through FillEntity. List queries return
 * DataTables built on a join with the Orders table, and ConvertDataRowToEntity maps those rows
 * back to entities. Every failure is rethrown as a plain Exception whose message starts with the
 * CODE_PATH location prefix.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Modules.Shop.Core.Config;
namespace PRINENOR.Modules.Shop.Core.DataAccess.Sale
{
    /// <summary>
    /// 与数据表[dbo.Shop_OrderRefund]对应的数据访问类
    /// </summary>
	public class OrderRefund:DAOBase
	{
		/// <summary>
		/// 代码定位标记，用于在异常信息中标识出错的位置。
		/// </summary>
		private const string CODE_PATH = "DAL.RefundOrder.";
		/// <summary>
		/// Instance field that Insert and every Update or Repost method overwrites with a freshly
		/// built array just before running its statement, so no values carry over between calls;
		/// Delete, the lookups and the list queries declare a local array of the same name instead.
		/// </summary>
		private SqlParameter[] parms;
		

	
		/// <summary>
		/// 增加一条数据
		/// </summary>
        /// <returns>操作是否成功</returns>		
		public bool Insert(OrderRefundInfo entity,SqlTransaction trans,out int keyID)
		{
            // Assigned first so that keyID reads 0 whenever the insert runs but no positive
            // identity comes back.
            keyID = 0;
			try
			{
				// GetParameters builds 20 parameters, including @RID, while the INSERT text names
				// only the other 19 columns, so the key always comes from the database identity
				// and entity.RID is ignored.
				parms = this.GetParameters(entity);
				// SQL_INSERT ends with SELECT SCOPE_IDENTITY(), so the scalar is the identity
				// generated by this insert in this scope, not one produced by a trigger or by
				// another session.
				object obj = SQLHelper.ExecuteScalar(trans, CommandType.Text, this.SQL_INSERT, parms);
				if (obj != null && Convert.ToInt32(obj)>0)
				{
					// Example: a scalar of 42 passes the check above and keyID becomes 42; a null
					// result leaves keyID at 0.
					keyID = int.Parse(obj.ToString());
				}
				// Reports true whenever no exception occurred, even if keyID stayed 0, so callers
				// must check keyID to know the new row's key.
				return true;
			}
			catch (Exception ex)
			{
				// Only the message text of the caught exception survives, prefixed with the class
				// location and method name; the original exception is not attached as the inner
				// exception, so its stack trace is lost.
				throw new Exception(CODE_PATH + "RefundOrder.Insert(...):"+ex.Message);
			}
		}




        /// <summary>
        ///根据退款单号更新Refund_Status字段的值
        /// </summary>
        /// <returns>操作是否成功</returns>
        public bool UpdateStatus(int key, string value, SqlTransaction trans)
        {
            // Runs inside the caller's transaction, which means the caller owns the connection,
            // the commit and the rollback.
            try
            {
                parms = new SqlParameter[]{
                                        SQLHelper.MakeInParam("@Refund_Status",SqlDbType.VarChar,value),
					                    SQLHelper.MakeInParam("@RID",SqlDbType.Int,key)};
                int RowsAffected = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, this.SQL_UPDATE_STATUS, parms);
                // Returns false rather than throwing when no row has the given RID.
                return RowsAffected > 0;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "RefundOrder.UpdateStatus(...):" + e.Message);
            }

        }

        /// <summary>
        ///根据退款单号更新Process_Desc字段的值
        /// </summary>
        /// <returns>操作是否成功</returns>
        public bool UpdateProcessDesc(int key, string value, SqlTransaction trans)
        {
            try
            {
                // Only Process_Desc is changed; the status and every other column are left as they
                // are.
                parms = new SqlParameter[]{
                                        SQLHelper.MakeInParam("@Process_Desc",SqlDbType.VarChar,value),
					                    SQLHelper.MakeInParam("@RID",SqlDbType.Int,key)};
                int RowsAffected = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, this.SQL_UPDATE_PROCESSDESC, parms);
                return RowsAffected > 0;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "RefundOrder.UpdateProcessDesc(...):" + e.Message);
            }

        }
		
		/// <summary>
        /// 根据退款单号更新退款信息
		/// </summary>
        /// <returns>操作是否成功</returns>
        public bool UpdateRefundInfo(int key, string refundPath, string refundRemark, DateTime refundFinishDate, decimal actualRefundAmount, SqlTransaction trans)
        {
            try
            {
                // Writes the four settlement columns together in a single statement, so a caller
                // never sees one of them updated without the other three.
                parms = new SqlParameter[]{
                                        SQLHelper.MakeInParam("@Refund_Path",SqlDbType.VarChar,refundPath),
					                    SQLHelper.MakeInParam("@Refund_Remark",SqlDbType.VarChar,refundRemark),
					                    SQLHelper.MakeInParam("@Refund_Finish_Date",SqlDbType.DateTime,refundFinishDate),
					                    SQLHelper.MakeInParam("@Actual_Refund_Amount",SqlDbType.VarChar,actualRefundAmount),
					                    SQLHelper.MakeInParam("@RID",SqlDbType.Int,key)};
                int RowsAffected = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, this.SQL_UPDATE_REFUNDINFO, parms);
                return RowsAffected > 0;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "RefundOrder.UpdateRefundInfo(...):" + e.Message);
            }

        }

        /// <summary>
        /// 更新配送信息
        /// </summary>
        /// <returns>操作是否成功</returns>
        public bool UpdateShipInfo(int refundID, string expressCompanyCode, string expressCompanyName, string expressTrackingNo, DateTime shippedDate, SqlTransaction trans)
        {
            try
            {
                // Here @RID is placed first, unlike the other update methods; parameters are
                // matched to the SQL by name, so the order does not matter.
                parms = new SqlParameter[]{SQLHelper.MakeInParam("@RID",SqlDbType.Int,refundID), 
                                        SQLHelper.MakeInParam("@Express_Company_Code",SqlDbType.VarChar,expressCompanyCode),
					                    SQLHelper.MakeInParam("@Express_Company_Name",SqlDbType.VarChar,expressCompanyName),
					                    SQLHelper.MakeInParam("@Express_TrackingNo",SqlDbType.VarChar,expressTrackingNo),
					                    SQLHelper.MakeInParam("@Shipped_Date",SqlDbType.DateTime,shippedDate)};

                // SQL_UPDATE_SHIPINFO also sets Is_Shipped to the fixed literal '1', so every
                // successful call marks the record as shipped, whatever was stored there before.
                return SQLHelper.ExecuteNonQuery(trans, CommandType.Text, this.SQL_UPDATE_SHIPINFO, parms) > 0;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "Order.UpdateShipInfo(...):" + e.Message);
            }
        }

        /// <summary>
        ///根据退款单号更新Refund_Finish_Date字段的值
        /// </summary>
        /// <returns>操作是否成功</returns>
        public bool UpdateFinishInfo(int key, DateTime refundFinishDate, SqlTransaction trans)
        {
            try
            {
                // Only Refund_Finish_Date is written; UpdateRefundInfo sets the same column
                // together with the amount, path and remark.
                parms = new SqlParameter[]{
                                        SQLHelper.MakeInParam("@Refund_Finish_Date",SqlDbType.DateTime,refundFinishDate),
					                    SQLHelper.MakeInParam("@RID",SqlDbType.Int,key)};
                int RowsAffected = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, this.SQL_UPDATE_FINISHINFO, parms);
                return RowsAffected > 0;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "RefundOrder.UpdateFinishInfo(...):" + e.Message);
            }

        }
		
		/// <summary>
		/// 删除一条数据
		/// </summary>
        /// <returns>操作是否成功</returns>
		public bool Delete(int rID)
		{
			// Not part of any caller transaction: the delete is committed on its own connection
			// from DBConfig.ConnectionString, even if the caller later rolls back other work.
			try
			{
				SqlParameter[] parms = this.GetKeyParameter(rID);
				int RowsAffected = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_DELETE, parms);	
				return RowsAffected > 0;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "RefundOrder.Delete(...):"+ex.Message);
			}
		}
		

        /// <summary>
		/// 是否存在
		/// </summary>
		/// <returns>操作是否成功</returns>
		public bool ExistsByID(int rID)
		{
			// Becomes true when the key query returns at least one row; the full row is fetched
			// but none of its columns are read.
			bool isExist = false;
			try
			{
				SqlParameter[] parms = this.GetKeyParameter(rID);
				SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, this.SQL_EXISTS_BY_ID, parms);
				if (dr.Read())
				{isExist = true;}
				dr.Close();
				return isExist;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "RefundOrder.ExistsByID(...):"+ex.Message);
			}
		}

        /// <summary>
        /// Never returns null: when no row has the given RID, the returned entity is the newly
        /// constructed one that FillEntity never touched, so callers must check its fields to tell
        /// a miss from a hit.
        /// </summary>
        public OrderRefundInfo GetEntity(int rID)
		{
			OrderRefundInfo entity = new OrderRefundInfo();
			try
			{	
				SqlParameter[] parms = this.GetKeyParameter(rID);
				SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, this.SQL_GETENTITY, parms);
                if (dr.Read())
                {
                    this.FillEntity(entity, dr); 								 
                }
                // Only the first row is mapped, and the reader is closed after it, whether or not
                // a row was found.
                dr.Close();
				return entity;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "RefundOrder.GetEntity(...):"+ex.Message);
			}
        }

        /// <summary>
        /// Same contract as the RID lookup, but it matches on Refund_No; if several rows share a
        /// refund number, only the first one the database returns is used.
        /// </summary>
        public OrderRefundInfo GetEntity(string refundNo)
        {
            OrderRefundInfo entity = new OrderRefundInfo();
            try
            {
                SqlParameter[] parms = new SqlParameter[]{
						                    SQLHelper.MakeInParam("@Refund_No",SqlDbType.VarChar,refundNo)};
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, this.SQL_GETENTITY_BY_REFUNDNO, parms);
                if (dr.Read())
                {
                    this.FillEntity(entity, dr); 								 
                }
                dr.Close();
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrder.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Reads columns by name from the reader's current row and does no DBNull checks: string
        /// columns turn NULL into an empty string through ToString, while a NULL in an int, date or
        /// decimal column makes the Convert call throw, and the caller then wraps that exception.
        /// </summary>
        private void FillEntity(OrderRefundInfo entity, SqlDataReader dr)
        {
            entity.RID = Convert.ToInt32(dr["RID"]);
            entity.Refund_No = dr["Refund_No"].ToString();
            entity.Order_ID = Convert.ToInt32(dr["Order_ID"]);
            entity.Order_No = dr["Order_No"].ToString();
            entity.Refund_Type = dr["Refund_Type"].ToString();
            entity.Refund_Quantity = dr["Refund_Quantity"].ToString();
            entity.Refund_Reason = dr["Refund_Reason"].ToString();
            entity.Refund_Status = dr["Refund_Status"].ToString();
            entity.Refund_Post_Date = Convert.ToDateTime(dr["Refund_Post_Date"]);
            entity.Expect_Refund_Amount = Convert.ToDecimal(dr["Expect_Refund_Amount"]);
            entity.Process_Desc = dr["Process_Desc"].ToString();
            entity.Express_Company_Name = dr["Express_Company_Name"].ToString();
            entity.Express_TrackingNo = dr["Express_TrackingNo"].ToString();
            entity.Express_Company_Code = dr["Express_Company_Code"].ToString();
            entity.Is_Shipped = dr["Is_Shipped"].ToString();
            entity.Shipped_Date = Convert.ToDateTime(dr["Shipped_Date"]);
            entity.Refund_Finish_Date = Convert.ToDateTime(dr["Refund_Finish_Date"]);
            entity.Actual_Refund_Amount = Convert.ToDecimal(dr["Actual_Refund_Amount"]);
            entity.Refund_Path = dr["Refund_Path"].ToString();
            entity.Refund_Remark = dr["Refund_Remark"].ToString();
        }
	
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataTable GetDataList(string sqlFilter, string orderBy)
		{
            // A null filter is treated the same as an empty one, meaning no WHERE clause at all.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // The prefix check ignores letter case and surrounding whitespace, so " where
            // Refund_Status='1'" is rejected as well, because callers supply only the condition
            // and the method adds WHERE itself.
            string sql_filter = sqlFilter.ToUpper().Trim();
            if (sql_filter.StartsWith("WHERE"))
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            if (sql_filter.StartsWith("AND"))
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");

			// SQL_GETLIST wraps the refund and order join in a subquery aliased T, so both the
			// filter and orderBy may name order columns such as Member_Name directly.
			string strSql = this.SQL_GETLIST;  
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // The filter is added as raw SQL text. Example: filter "Refund_Status='1'" with
                // orderBy "RID DESC" gives "...) AS T WHERE 1=1 AND Refund_Status='1' ORDER BY RID
                // DESC".
                strSql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                strSql += " ORDER BY " + orderBy;
            }
			try
			{
				DataSet ds=SQLHelper.ExecuteDataset(DBConfig.ConnectionString,CommandType.Text,strSql);
				// Returns only the first result table of the dataset.
				return ds.Tables[0];	
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "RefundOrder.GetDataList(...):"+ex.Message);
			}
		}
		
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
        /// <param name="pageSize">页面大小</param>
		/// <param name="currPage">当前页码索引</param>
		/// <param name="sqlFilter">过滤条件</param>
		/// <param name="orderBy">排序字段</param>
		/// <returns>记录集</returns>
		public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
		{
			sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
			string sql_filter = sqlFilter.ToUpper().Trim();
            if (sql_filter.StartsWith("WHERE"))
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            if (sql_filter.StartsWith("AND"))
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");

			// The whole join query is passed in parentheses as the table name, and RID as the key
			// field, to the stored procedure named in PRO_GETLIST.
			string tbSql = "(" + this.SQL_GETLIST + ")";
			// Unlike the unpaged overload, the filter is passed without any WHERE keyword, and
			// paging is left entirely to the procedure.
			SqlParameter[] parms=new SqlParameter[]{SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,tbSql),
					                               SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
					                               SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"RID"),
					                               SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),
					                               SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage),
					                               SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)};
			try
			{
				// Uses the ConnectionString member here, where the unpaged overload uses
				// DBConfig.ConnectionString.
				DataSet ds=SQLHelper.ExecuteDataset(ConnectionString,CommandType.StoredProcedure,this.PRO_GETLIST,parms);
				return ds.Tables[0];
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "RefundOrder.GetDataList(...):"+ex.Message);
			}
		}
		
		/// <summary>
		/// 按SqlFilter过滤条件筛选记录数
		/// </summary>
		/// <param name="sqlFilter">SqlFilter条件</param>
		public int GetDataListCnt(string sqlFilter)
		{
			try
			{
				// The prefix checks sit inside the try block in this method, so their messages
				// also reach the caller with the location prefix added.
				sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
				string sql_filter = sqlFilter.ToUpper().Trim();
	            if (sql_filter.StartsWith("WHERE"))
	                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
	            if (sql_filter.StartsWith("AND"))
	                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
	            if (!string.IsNullOrEmpty(sqlFilter))
	            {
	                // Uses a bare WHERE prefix here rather than the "WHERE 1=1 AND" form used by
	                // the list methods.
	                sqlFilter = "WHERE " + sqlFilter;
	            }
                // Example: filter "Refund_Status='1'" gives "SELECT COUNT(*) FROM (SELECT * FROM
                // (...) AS T) as t WHERE Refund_Status='1'", which counts over the same join as
                // GetDataList.
                string strSql = string.Format(this.SQL_GETLIST_CNT, "(" + this.SQL_GETLIST + ") as t") + " " + sqlFilter;
				// COUNT(*) returns a SQL int, so the boxed scalar unboxes directly to int.
				return (int)SQLHelper.ExecuteScalar(ConnectionString,CommandType.Text,strSql);	
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "RefundOrder.GetDataListCnt(...):"+ex.Message);
			}
		}
        
		/// <summary>
		/// 获取前topNum条记录
		/// </summary>
        /// <param name="topNum">需要获取的记录数</param>
        /// <param name="sqlFilter">过滤表达式，不需要输入"WHERE"关键字</param>
		/// <returns>记录集</returns>
		public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
		{
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
			string sql_filter = sqlFilter.ToUpper().Trim();
	        if (sql_filter.StartsWith("WHERE"))
	            throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
	        if (sql_filter.StartsWith("AND"))
	            throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");

            // Example: topNum 5 gives "SELECT TOP 5 * FROM <prefix>OrderRefund". The query reads
            // the refund table alone, without the Orders join, so the filter and orderBy can name
            // only OrderRefund columns.
            string strSql = string.Format(this.SQL_GET_TOPX_LIST, topNum.ToString());
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                strSql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                // Because ORDER BY is added to the same statement, TOP takes the first topNum rows
                // in that order; without an orderBy, the rows chosen are whatever the database
                // returns first.
                strSql += " ORDER BY " + orderBy;
            }
			try
			{
				DataSet ds=SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, strSql);
				return ds.Tables[0];	
			}
			catch (Exception ex)
			{
                throw new Exception(CODE_PATH + "RefundOrder.GetTopXDataList(...):" + ex.Message);
			}
		}

		/// <summary>
        /// 数据表实体实例转换成数据参数
		/// </summary>
		/// <param name="entity">数据表实体实例</param> 
		private SqlParameter[] GetParameters(OrderRefundInfo entity)
		{
            // Maps all 20 entity fields to parameters named after their columns; Insert is the
            // only caller here, and the names must match the @ placeholders in SQL_INSERT.
            var parms = new[]{
                               SQLHelper.MakeInParam("@RID",SqlDbType.Int,entity.RID),
   					           SQLHelper.MakeInParam("@Refund_No",SqlDbType.VarChar,entity.Refund_No),
				               SQLHelper.MakeInParam("@Order_ID",SqlDbType.Int,entity.Order_ID),
   					           SQLHelper.MakeInParam("@Order_No",SqlDbType.VarChar,entity.Order_No),
				               SQLHelper.MakeInParam("@Refund_Type",SqlDbType.VarChar,entity.Refund_Type),
				               SQLHelper.MakeInParam("@Refund_Quantity",SqlDbType.VarChar,entity.Refund_Quantity),
				               SQLHelper.MakeInParam("@Refund_Reason",SqlDbType.VarChar,entity.Refund_Reason),
				               SQLHelper.MakeInParam("@Refund_Status",SqlDbType.VarChar,entity.Refund_Status),
				               SQLHelper.MakeInParam("@Refund_Post_Date",SqlDbType.DateTime,entity.Refund_Post_Date),
				               SQLHelper.MakeInParam("@Expect_Refund_Amount",SqlDbType.Decimal,entity.Expect_Refund_Amount),
				               SQLHelper.MakeInParam("@Process_Desc",SqlDbType.VarChar,entity.Process_Desc),
				               SQLHelper.MakeInParam("@Express_Company_Name",SqlDbType.VarChar,entity.Express_Company_Name),
				               SQLHelper.MakeInParam("@Express_TrackingNo",SqlDbType.VarChar,entity.Express_TrackingNo),
				               SQLHelper.MakeInParam("@Express_Company_Code",SqlDbType.VarChar,entity.Express_Company_Code),
				               SQLHelper.MakeInParam("@Is_Shipped",SqlDbType.VarChar,entity.Is_Shipped),
				               SQLHelper.MakeInParam("@Shipped_Date",SqlDbType.DateTime,entity.Shipped_Date),
				               SQLHelper.MakeInParam("@Refund_Finish_Date",SqlDbType.DateTime,entity.Refund_Finish_Date),
				               SQLHelper.MakeInParam("@Actual_Refund_Amount",SqlDbType.Decimal,entity.Actual_Refund_Amount),
				               SQLHelper.MakeInParam("@Refund_Path",SqlDbType.VarChar,entity.Refund_Path),
				               SQLHelper.MakeInParam("@Refund_Remark",SqlDbType.VarChar,entity.Refund_Remark)};
			return parms;
		}

		/// <summary>
		/// 获取主键参数 
		/// </summary>
		private SqlParameter[] GetKeyParameter(int rID)
		{
			// The single @RID parameter shared by Delete, ExistsByID and the RID lookup, whose SQL
			// texts all filter on RID=@RID.
			var parms = new[]{SQLHelper.MakeInParam("@RID",SqlDbType.Int,rID)};
			return parms;
		}

		/// <param name="row">DataRow</param>
		public OrderRefundInfo ConvertDataRowToEntity(DataRow row)
		{
			// Unlike FillEntity, each column is checked for DBNull, and a NULL leaves that
			// property at the value it has after construction.
			OrderRefundInfo entity = new OrderRefundInfo();
			// The row's table must contain every column named here, or the DataRow indexer throws;
			// rows from the list queries have them, and the extra order columns they carry are
			// ignored.
			if (row["RID"] != DBNull.Value) entity.RID = Convert.ToInt32(row["RID"]);
            if (row["Refund_No"] != DBNull.Value) entity.Refund_No = row["Refund_No"].ToString();
            if (row["Order_ID"] != DBNull.Value) entity.Order_ID = Convert.ToInt32(row["Order_ID"]);
            if (row["Order_No"] != DBNull.Value) entity.Order_No = row["Order_No"].ToString();
            if (row["Refund_Type"] != DBNull.Value) entity.Refund_Type = row["Refund_Type"].ToString();
            if (row["Refund_Quantity"] != DBNull.Value) entity.Refund_Quantity = row["Refund_Quantity"].ToString();
            if (row["Refund_Reason"] != DBNull.Value) entity.Refund_Reason = row["Refund_Reason"].ToString();
            if (row["Refund_Status"] != DBNull.Value) entity.Refund_Status = row["Refund_Status"].ToString();
            if (row["Refund_Post_Date"] != DBNull.Value) entity.Refund_Post_Date = Convert.ToDateTime(row["Refund_Post_Date"]);
            if (row["Expect_Refund_Amount"] != DBNull.Value) entity.Expect_Refund_Amount = Convert.ToDecimal(row["Expect_Refund_Amount"]);
            if (row["Process_Desc"] != DBNull.Value) entity.Process_Desc = row["Process_Desc"].ToString();
            if (row["Express_Company_Name"] != DBNull.Value) entity.Express_Company_Name = row["Express_Company_Name"].ToString();
            if (row["Express_TrackingNo"] != DBNull.Value) entity.Express_TrackingNo = row["Express_TrackingNo"].ToString();
            if (row["Express_Company_Code"] != DBNull.Value) entity.Express_Company_Code = row["Express_Company_Code"].ToString();
            if (row["Is_Shipped"] != DBNull.Value) entity.Is_Shipped = row["Is_Shipped"].ToString();
            if (row["Shipped_Date"] != DBNull.Value) entity.Shipped_Date = Convert.ToDateTime(row["Shipped_Date"]);
            if (row["Refund_Finish_Date"] != DBNull.Value) entity.Refund_Finish_Date = Convert.ToDateTime(row["Refund_Finish_Date"]);
            if (row["Actual_Refund_Amount"] != DBNull.Value) entity.Actual_Refund_Amount = Convert.ToDecimal(row["Actual_Refund_Amount"]);
            if (row["Refund_Path"] != DBNull.Value) entity.Refund_Path = row["Refund_Path"].ToString();
            if (row["Refund_Remark"] != DBNull.Value) entity.Refund_Remark = row["Refund_Remark"].ToString();
			return entity;
		}

        /// <summary>
        /// 重新提交退款申请
        /// </summary>
        /// <returns>操作是否成功</returns>
        public bool Repost(int refundID, string refundType, string refundQuantity, string reason, DateTime repostDate, decimal expectRefundAmount, SqlTransaction trans)
        {
            try
            {
                // Replaces the applicant-supplied fields of an existing record in place instead of
                // inserting a new row.
                parms = new SqlParameter[]{SQLHelper.MakeInParam("@RID",SqlDbType.Int,refundID),
                                        SQLHelper.MakeInParam("@Refund_Type",SqlDbType.VarChar,refundType),
                                        SQLHelper.MakeInParam("@Refund_Quantity",SqlDbType.VarChar,refundQuantity),
                                        SQLHelper.MakeInParam("@Refund_Reason",SqlDbType.VarChar,reason),
                                        SQLHelper.MakeInParam("@Refund_Post_Date",SqlDbType.DateTime,repostDate),
                                        SQLHelper.MakeInParam("@Expect_Refund_Amount",SqlDbType.Decimal,expectRefundAmount)};
                // SQL_UPDATE also resets Refund_Status to the fixed literal '100' in the same
                // statement, so a resubmission always changes the status, whatever it was before.
                int RowsAffected = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, this.SQL_UPDATE, parms);
                return RowsAffected > 0;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "RefundOrder.Repost(...):" + e.Message);
            }
        }
		#region 提供SQL语句 ==============================

        /// <summary>
        /// Static, so it is read from DBConfig once, when the type is initialized; the instance SQL
        /// strings below are then built from it each time an instance is created.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;
            
        ///<summary>（表名：OrderRefund）插入表记录SQL语句 </summary>
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "OrderRefund(Refund_No,Order_ID,Order_No,Refund_Type,Refund_Quantity,Refund_Reason,Refund_Status,Refund_Post_Date,Expect_Refund_Amount,Process_Desc,Express_Company_Name,Express_TrackingNo,Express_Company_Code,Is_Shipped,Shipped_Date,Refund_Finish_Date,Actual_Refund_Amount,Refund_Path,Refund_Remark)" + 
            "VALUES(@Refund_No,@Order_ID,@Order_No,@Refund_Type,@Refund_Quantity,@Refund_Reason,@Refund_Status,@Refund_Post_Date,@Expect_Refund_Amount,@Process_Desc,@Express_Company_Name,@Express_TrackingNo,@Express_Company_Code,@Is_Shipped,@Shipped_Date,@Refund_Finish_Date,@Actual_Refund_Amount,@Refund_Path,@Refund_Remark);SELECT SCOPE_IDENTITY() AS ID";

        ///<summary>（表名：OrderRefund）删除表记录SQL语句 </summary>
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "OrderRefund WHERE RID=@RID";

        ///<summary>（表名：OrderRefund）更新表记录SQL语句 </summary>
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "OrderRefund SET Refund_Type=@Refund_Type,Refund_Quantity=@Refund_Quantity,Refund_Reason=@Refund_Reason,Refund_Post_Date=@Refund_Post_Date,Expect_Refund_Amount=@Expect_Refund_Amount,Refund_Status='100' WHERE RID=@RID";
        
        ///<summary>（表名：OrderRefund）更新退货单状态的SQL语句 </summary>
        private string SQL_UPDATE_STATUS = "UPDATE " + Tb_Prefix + "OrderRefund SET Refund_Status=@Refund_Status WHERE RID=@RID";

        ///<summary>（表名：OrderRefund）更新退货单处理信息的SQL语句 </summary>
        private string SQL_UPDATE_PROCESSDESC = "UPDATE " + Tb_Prefix + "OrderRefund SET Process_Desc=@Process_Desc WHERE RID=@RID";

        ///<summary>（表名：OrderRefund）更新退货单退货信息的SQL语句 </summary>
        private string SQL_UPDATE_REFUNDINFO = "UPDATE " + Tb_Prefix + "OrderRefund SET Refund_Path=@Refund_Path,Refund_Remark=@Refund_Remark,Refund_Finish_Date=@Refund_Finish_Date,Actual_Refund_Amount=@Actual_Refund_Amount WHERE RID=@RID";

        ///<summary>（表名：OrderRefund）更新配送信息SQL语句 </summary>
        private string SQL_UPDATE_SHIPINFO = "UPDATE " + Tb_Prefix + "OrderRefund SET Express_Company_Code=@Express_Company_Code,Express_Company_Name=@Express_Company_Name,Express_TrackingNo=@Express_TrackingNo,Is_Shipped='1',Shipped_Date=@Shipped_Date WHERE RID=@RID";

        ///<summary>（表名：OrderRefund）更新退货单完成日期的SQL语句 </summary>
        private string SQL_UPDATE_FINISHINFO = "UPDATE " + Tb_Prefix + "OrderRefund SET Refund_Finish_Date=@Refund_Finish_Date WHERE RID=@RID";

        ///<summary>（表名：OrderRefund）查询单表实体的SQL语句 </summary>
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "OrderRefund WHERE RID=@RID";

        /// <summary>
        /// Lookup text used by GetEntity(string); it matches Refund_No, a column that only this
        /// query and the insert use.
        /// </summary>
        private string SQL_GETENTITY_BY_REFUNDNO = "SELECT * FROM " + Tb_Prefix + "OrderRefund WHERE Refund_No=@Refund_No";

        ///<summary>（表名：OrderRefund）ExistsByID的SQL语句 </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "OrderRefund WHERE RID=@RID";

        ///<summary>（表名：OrderRefund）查询多行列表的SQL语句 </summary>
        private string SQL_GETLIST = "SELECT * FROM (SELECT r.*,o.MemberID,o.Member_Name,o.ShipTo_Customer_Name,o.ShipTo_Customer_Mobile,o.Order_Charges,o.Create_Date FROM "+Tb_Prefix+"OrderRefund r INNER JOIN "+Tb_Prefix+"Orders o ON r.Order_ID=o.Order_ID) AS T";

        ///<summary>（表名：OrderRefund）ExistsByName的SQL语句 </summary>
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM "+Tb_Prefix+"OrderRefund WHERE ";

        ///<summary>（表名：OrderRefund）查询记录数的SQL语句 </summary>
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM {0}";

        ///<summary>（表名：OrderRefund）查询前X条记录的SQL语句 </summary>
        private string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + Tb_Prefix + "OrderRefund";

        /// <summary>
        /// Name of the stored procedure that the paged GetDataList calls with the table name,
        /// filter, key field, order, page index and page size parameters.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";

		#endregion
    }
}
