/*
 * Reads and writes rows of the refund image table, whose name is DBConfig.Tb_Prefix followed by
 * OrderRefund_Images. Insert and one DeleteByRefundID overload run on a caller's SqlTransaction.
 * Delete, the other overload and the queries pass a connection string to SQLHelper instead.
 * GetEntity reads one row into an OrderRefundImageInfo through FillEntity. The list methods return
 * DataTables from the same table, the paged one through the va_Pager201301 stored procedure, and
 * ConvertDataRowToEntity turns a row of those tables back into an entity. Every filter must start
 * without WHERE or AND.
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
    /// 售后服务信息表 数据访问类
    /// </summary>
    public class OrderRefundImage : DAOBase
    {
        #region 初始化、声明变量

        /// <summary>
        /// 类代码路径常量
        /// </summary>
        private const string CODE_PATH = "DAL.OrderRefundImage.";

        /// <summary>
        /// 参数集合
        /// </summary>
        private SqlParameter[] parms;

        /// <summary>
        /// 表前缀
        /// </summary>
        private static string Tb_Prefix = PRINENOR.Modules.Shop.Core.Config.DBConfig.Tb_Prefix;

        /// <summary>
        /// 初始化构造器。
        /// </summary>
        public OrderRefundImage()
        { 
            
        }

	    #endregion

        #region SQL语句

        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "OrderRefund_Images(Refund_ID,Image_URL,Is_Cover,Upload_Date,Operator_Code,Operator_Name)VALUES(@Refund_ID,@Image_URL,@Is_Cover,@Upload_Date,@Operator_Code,@Operator_Name)";
        /// <summary>
        /// Removes one image by RID. SQL_DELETE_BY_REFUNDID below removes every image of one
        /// refund.
        /// </summary>
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "OrderRefund_Images WHERE RID=@RID";
        private string SQL_DELETE_BY_REFUNDID = "DELETE FROM " + Tb_Prefix + "OrderRefund_Images WHERE Refund_ID=@Refund_ID";
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "OrderRefund_Images WHERE RID=@RID";
        /// <summary>
        /// These are the base texts that GetDataList and GetDataListCnt extend with WHERE and ORDER
        /// BY clauses.
        /// </summary>
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "OrderRefund_Images";
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "OrderRefund_Images";
        /// <summary>
        /// In GetTopXDataList, string.Format fills {0} with the requested row count.
        /// </summary>
        private string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + Tb_Prefix + "OrderRefund_Images";

        /// <summary>
        /// 分页存储过程
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";

        #endregion

        #region 增、删、改

        /// <summary>
        /// 新增一条记录。
        /// </summary>
        public bool Insert(OrderRefundImageInfo entity, SqlTransaction trans)
        {			
            try
            {
                // GetParameters maps all seven entity properties to parameters. The command runs
                // on trans's connection, so the insert commits or rolls back with the caller's
                // transaction.
                parms = GetParameters(entity);
                int rev = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_INSERT, parms);
			    // ExecuteNonQuery reports the affected row count. A one-row insert gives 1 and
			    // thus true; 0 or a negative count gives false.
			    return rev <= 0 ? false : true;

            }
            catch (Exception ex)
            {
                // The message is prefixed with DAL.OrderRefundImage. and the method name, and only
                // the original exception's message is carried over.
                throw new Exception(CODE_PATH + "OrderRefundImage.Insert(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 根据ID删除数据记录。
        /// </summary>
        /// <param name="rID"> 图片记录ID</param>
        public bool Delete(int rID)
        {
            try
            {
                // GetKeyParameter supplies @RID, matching the placeholder in SQL_DELETE.
                SqlParameter[] p = GetKeyParameter(rID);
                int rev = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, p);

                // Returns true only when a row with that RID existed and was removed. An unknown
                // RID returns false rather than throwing.
                return rev <= 0 ? false : true;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "OrderRefundImage.Delete(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 根据refundID删除数据记录。
        /// </summary>
        /// <param name="refundID">退换货记录ID</param>
        public bool DeleteByRefundID(int refundID)
        {
            try
            {
                SqlParameter[] p = new SqlParameter[1];
                p[0] = SQLHelper.MakeInParam("@Refund_ID", SqlDbType.Int, refundID);
                int rev = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE_BY_REFUNDID, p);
                // Returns true if at least one image of the refund was deleted. A refund with no
                // images returns false, so false here does not mean an error.
                return rev <= 0 ? false : true;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "OrderRefundImage.DeleteByRefundID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据refundID删除数据记录 
        /// </summary>
        /// <param name="refundID">退换货记录ID</param>
        /// <param name="trans">事务</param>
        /// <returns>是否删除了记录</returns>
        public bool DeleteByRefundID(int refundID, SqlTransaction trans)
        {
            try
            {
                SqlParameter[] p = new SqlParameter[1];
                p[0] = SQLHelper.MakeInParam("@Refund_ID", SqlDbType.Int, refundID);
                // Same delete as the overload above, but on the caller's transaction, so it
                // commits or rolls back with the other commands run on trans.
                int rev = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_DELETE_BY_REFUNDID, p);
                return rev <= 0 ? false : true;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "OrderRefundImage.DeleteByRefundID(...):" + ex.Message);
            }
        }
	    

        #endregion

        #region 查询

		/// <summary>
        /// 根据ID取得单个实体。
        /// </summary>
        /// <param name="rID"> 图片记录ID</param>
		public OrderRefundImageInfo GetEntity(int rID)
        {
            // The entity is created before the query, so an RID with no row returns this untouched
            // object rather than null. Callers must inspect a field such as RID to tell the two
            // cases apart.
            OrderRefundImageInfo m_OrderRefundImage = new OrderRefundImageInfo();

            try
            {
                SqlParameter[] parms = GetKeyParameter(rID);
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);

                // Only the first row, if any, is copied into the entity.
                if (dr.Read())
                {
                    FillEntity(m_OrderRefundImage, dr);
                }
                dr.Close();

                return m_OrderRefundImage;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 用DataReader的当前行填充实体。
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="dr">SqlDataReader</param>
        private void FillEntity(OrderRefundImageInfo entity, SqlDataReader dr)
        {
            // Convert.ToInt32 and Convert.ToDateTime throw on DBNull, so RID, Refund_ID and
            // Upload_Date must be non-null here. The string columns use ToString, which turns
            // DBNull into an empty string.
            entity.RID = Convert.ToInt32(dr["RID"]);
            entity.Refund_ID = Convert.ToInt32(dr["Refund_ID"]);
            entity.Image_URL = dr["Image_URL"].ToString();
            entity.Is_Cover = dr["Is_Cover"].ToString();
            entity.Upload_Date = Convert.ToDateTime(dr["Upload_Date"]);
            entity.Operator_Code = dr["Operator_Code"].ToString();
            entity.Operator_Name = dr["Operator_Name"].ToString();
        }

        /// <summary>
        /// 取得整个数据列表(所有字段)。
        /// </summary>
        /// <param name="sqlFilter">查询条件，如果为空或empty则不设置过滤条件。</param>
        /// <param name="orderBy">排序字段，传入空值，则按默认值排序。</param>
        /// <returns>datatable</returns>		
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // The checks read an upper-cased, trimmed copy, while the caller's original text is
            // what goes into the SQL.
            string s = sqlFilter.ToUpper().Trim();
            if (s.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (s.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // Example: sqlFilter "Refund_ID=12" and orderBy "RID DESC" give SELECT * FROM
            // <prefix>OrderRefund_Images WHERE 1=1 AND Refund_ID=12 ORDER BY RID DESC. An empty
            // value drops its clause.
            string sqlSelect = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                sqlSelect += " WHERE 1=1 AND " + sqlFilter;
            }

            // A null or empty orderBy leaves rows in the order the server returns them.
            if (!string.IsNullOrEmpty(orderBy))
            {
                sqlSelect += " ORDER BY " + orderBy;
            }

            try
            {
                DataSet temp = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sqlSelect);
                return temp.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "OrderRefundImage.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 取得数据列表(分页,所有字段),不用到top
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">分页，每页记录数量</param>
        /// <param name="sqlFilter">查询条件，不需要输入where关键字，如果为空或empty则不设置过滤条件。</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            // Same null and leading-keyword rules as GetDataList. Here the filter is sent bare,
            // without WHERE or AND, as a procedure parameter.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;

            string s = sqlFilter.ToUpper().Trim();
            if (s.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (s.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // The filter, key column RID, orderBy and paging values go to va_Pager201301 as
            // parameters. The table name is built from Tb_Prefix, so the procedure reads the same
            // table as the text queries.
            SqlParameter[] parms = new SqlParameter[] 
            { 
                SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix + "OrderRefund_Images"),
                SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar, sqlFilter),
                SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "RID"),
                SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
                SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
                };

            try
            {
                // The page is the first table the procedure returns. This call uses the inherited
                // ConnectionString, while most other methods here use DBConfig.ConnectionString.
                DataSet temp = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return temp.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "OrderRefundImage.GetDataList(...):" + ex.Message);
            }

        }




        /// <summary>
        /// 取得数据列表总数量
        /// </summary>
        /// <param name="sqlFilter">查询条件，如果为空或empty则不设置过滤条件。 </param>
        /// <returns>记录总数</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            // The filter checks sit inside the try, so unlike in the other list methods, their
            // exceptions reach the caller wrapped with the class path.
            try
            {
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string s = sqlFilter.ToUpper().Trim();
                if (s.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                else if (s.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }

                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // Here the filter gets a plain WHERE prefix. For example, "Refund_ID=12"
                    // yields SELECT COUNT(*) FROM <prefix>OrderRefund_Images WHERE Refund_ID=12,
                    // and an empty filter counts every row.
                    sqlFilter = "WHERE " + sqlFilter;
                }

                string sqlSelect = SQL_GETLIST_CNT + " " + sqlFilter;

                // SQL Server returns COUNT(*) as int, so the boxed scalar unboxes straight to int.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sqlSelect);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "OrderRefundImage.GetDataListCnt(...):" + ex.Message);
            }
        }




        /// <summary>
        /// 去前topNum记录
        /// </summary>
        /// <param name="topNum">取多少条记</param>
        /// <param name="sqlFilter">过滤sql条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns>DataTable</returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string s = sqlFilter.ToUpper().Trim();
            if (s.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (s.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // string.Format puts topNum into TOP {0}, so 20 gives SELECT TOP 20 * FROM
            // <prefix>OrderRefund_Images, and 0 returns an empty table. The WHERE and ORDER BY
            // parts follow as in GetDataList, and TOP takes rows after sorting.
            string sqlSelect = string.Format(SQL_GET_TOPX_LIST, topNum.ToString());
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                sqlSelect += " WHERE 1=1 AND " + sqlFilter;
            }

            // Without orderBy, the server decides which rows make up the first topNum.
            if (!string.IsNullOrEmpty(orderBy))
            {
                sqlSelect += " ORDER BY " + orderBy;
            }

            try
            {
                DataSet temp = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sqlSelect);
                return temp.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "OrderRefundImage.GetTopXDataList(...):" + ex.Message);
            }
        }
        #endregion

        #region 其他方法

        /// <summary>
        /// 生成参数集合
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <returns>SqlParameter[]</returns>
        private SqlParameter[] GetParameters(OrderRefundImageInfo entity)
        {
            // Insert is the only caller in this class. Strings go as VarChar, the date as DateTime
            // and the two ids as Int.
            SqlParameter[] parms = new SqlParameter[] {
                        SQLHelper.MakeInParam("@RID", SqlDbType.Int, entity.RID),
			            SQLHelper.MakeInParam("@Refund_ID", SqlDbType.Int, entity.Refund_ID),
			            SQLHelper.MakeInParam("@Image_URL", SqlDbType.VarChar, entity.Image_URL),
			            SQLHelper.MakeInParam("@Is_Cover", SqlDbType.VarChar, entity.Is_Cover),
			            SQLHelper.MakeInParam("@Upload_Date", SqlDbType.DateTime, entity.Upload_Date),
			            SQLHelper.MakeInParam("@Operator_Code", SqlDbType.VarChar, entity.Operator_Code),
			            SQLHelper.MakeInParam("@Operator_Name", SqlDbType.VarChar, entity.Operator_Name)
			            };
            return parms;
        }

        /// <summary>
        /// 取出主键参数
        /// </summary>
        /// <param name="rID"> 图片记录ID</param>
        /// <returns>SqlParameter[]</returns>
        private SqlParameter[] GetKeyParameter(int rID)
        {
            // Called by Delete and GetEntity. Each call builds a new array, since a SqlParameter
            // can sit in only one command's parameter collection at a time.
            SqlParameter[] parms = new SqlParameter[] {
                        SQLHelper.MakeInParam("@RID", SqlDbType.Int, rID)
                    };
            return parms;
        }
        #region 将DataRow转换成实体对象
        /// <summary>
        /// 将DataRow转换成实体。
        /// </summary>
        /// <param name="row">DataRow</param>
        /// <returns>OrderRefundImageInfo</returns>
        public OrderRefundImageInfo ConvertDataRowToEntity(DataRow row)
        {
            // Unlike FillEntity, each column is copied only when it is not DBNull, so null columns
            // leave the entity's default values instead of throwing. The row must still contain
            // all seven columns, because indexing a missing column throws.
            OrderRefundImageInfo entity = new OrderRefundImageInfo();

            if (row["RID"] != DBNull.Value) { entity.RID = Convert.ToInt32(row["RID"]); }
            if (row["Refund_ID"] != DBNull.Value) { entity.Refund_ID = Convert.ToInt32(row["Refund_ID"]); }
            if (row["Image_URL"] != DBNull.Value) { entity.Image_URL = row["Image_URL"].ToString(); }
            if (row["Is_Cover"] != DBNull.Value) { entity.Is_Cover = row["Is_Cover"].ToString(); }
            if (row["Upload_Date"] != DBNull.Value) { entity.Upload_Date = Convert.ToDateTime(row["Upload_Date"]); }
            if (row["Operator_Code"] != DBNull.Value) { entity.Operator_Code = row["Operator_Code"].ToString(); }
            if (row["Operator_Name"] != DBNull.Value) { entity.Operator_Name = row["Operator_Name"].ToString(); }

            return entity;
        }
        #endregion
        #endregion
    }
}
