/*
 * Reads and writes rows of the prefixed Service_Appointments table: each statement is built from
 * the static Tb_Prefix, run through SQLHelper, and rows are mapped to ServiceAppointmentInfo.
 * Insert and Update bind the whole entity through GetParameters, while Cancel and Confirm change
 * only the status and operator columns of one RID. The list, count and statistics methods append a
 * caller-supplied filter string after checking that it does not begin with WHERE or AND, and the
 * paged list goes through a stored procedure. Failures inside the try blocks are rethrown as a new
 * Exception carrying only CODE_PATH, the method name and the original message.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using PRINENOR.Utils;
using PRINENOR.BizComponents.Biz.Entities.Models;
using PRINENOR.Modules.Membershop.API.Config;

namespace PRINENOR.Modules.Membershop.API.DataAccess.Appointment
{
    /// <summary>
    /// Most methods read DBConfig.ConnectionString directly, but the paged GetDataList and
    /// GetDataListCnt use an unqualified ConnectionString member instead.
    /// </summary>
    public class ServiceAppointment : DAOBase
    {
        /// <summary>
        /// Prefix for rethrown error messages; with the method text added, Insert reports
        /// "DAL.ServiceAppointment.ServiceAppointment.Insert(...):" followed by the inner message.
        /// </summary>
        private const string CODE_PATH = "DAL.ServiceAppointment."; //代码路径
        //定义表名称
        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        private String SQL_INSERT = "INSERT INTO " + Tb_Prefix + "Service_Appointments(Shop_Code,Shop_Name,CardNo,MemberID,Member_Name,Sex,MobileNo,Item_Type,Item_Category,Item_Code,Item_Name,Appointment_Date,PayType_Code,PayType_Name,PayAmount,Order_Date,OrderMan_Code,OrderMan_Name,OrderMan_Type,Customer_Remark,Confirm_Operator_Code,Confirm_Operator_Name,Is_PromiseKeeped,Status,Cx_Date,Cx_Operator_Code,Cx_Operator_Name,Cx_Operator_Type,Cx_Reason)VALUES(@Shop_Code,@Shop_Name,@CardNo,@MemberID,@Member_Name,@Sex,@MobileNo,@Item_Type,@Item_Category,@Item_Code,@Item_Name,@Appointment_Date,@PayType_Code,@PayType_Name,@PayAmount,@Order_Date,@OrderMan_Code,@OrderMan_Name,@OrderMan_Type,@Customer_Remark,@Confirm_Operator_Code,@Confirm_Operator_Name,@Is_PromiseKeeped,@Status,@Cx_Date,@Cx_Operator_Code,@Cx_Operator_Name,@Cx_Operator_Type,@Cx_Reason)";
        private String SQL_DELETE = "DELETE FROM " + Tb_Prefix + "Service_Appointments WHERE RID=@RID";
        /// <summary>
        /// Rewrites every column of the row, so the entity passed to Update must carry current
        /// values for all fields, not just the ones being changed.
        /// </summary>
        private String SQL_UPDATE = "UPDATE " + Tb_Prefix + "Service_Appointments SET Shop_Code=@Shop_Code,Shop_Name=@Shop_Name,CardNo=@CardNo,MemberID=@MemberID,Member_Name=@Member_Name,Sex=@Sex,MobileNo=@MobileNo,Item_Type=@Item_Type,Item_Category=@Item_Category,Item_Code=@Item_Code,Item_Name=@Item_Name,Appointment_Date=@Appointment_Date,PayType_Code=@PayType_Code,PayType_Name=@PayType_Name,PayAmount=@PayAmount,Order_Date=@Order_Date,OrderMan_Code=@OrderMan_Code,OrderMan_Name=@OrderMan_Name,OrderMan_Type=@OrderMan_Type,Customer_Remark=@Customer_Remark,Confirm_Operator_Code=@Confirm_Operator_Code,Confirm_Operator_Name=@Confirm_Operator_Name,Is_PromiseKeeped=@Is_PromiseKeeped,Status=@Status,Cx_Date=@Cx_Date,Cx_Operator_Code=@Cx_Operator_Code,Cx_Operator_Name=@Cx_Operator_Name,Cx_Operator_Type=@Cx_Operator_Type,Cx_Reason=@Cx_Reason WHERE RID=@RID";

        /// <summary>
        /// Cancel only sets Status to '3' and the Cx_ columns; all other columns keep their values.
        /// </summary>
        private String SQL_CANCEL = "UPDATE " + Tb_Prefix + "Service_Appointments SET Status='3',Cx_Date=@Cx_Date,Cx_Operator_Code=@Cx_Operator_Code,Cx_Operator_Name=@Cx_Operator_Name,Cx_Operator_Type=@Cx_Operator_Type,Cx_Reason=@Cx_Reason WHERE RID=@RID";
        /// <summary>
        /// Confirm sets Status to '2' and records the confirming operator; the Cx_ columns are left
        /// unchanged.
        /// </summary>
        private String SQL_CONFIRM = "UPDATE " + Tb_Prefix + "Service_Appointments SET Status='2',Confirm_Operator_Code=@Confirm_Operator_Code,Confirm_Operator_Name=@Confirm_Operator_Name WHERE RID=@RID";

        private String SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "Service_Appointments WHERE RID=@RID";
        /// <summary>
        /// Only rows with Status '1' or '2' count as active here, so a row that Cancel has set to
        /// '3' does not block a new booking. Appointment_Date is compared for exact equality, so
        /// values with different time parts do not match.
        /// </summary>
        private String SQL_EXISTS="SELECT * FROM " + Tb_Prefix + "Service_Appointments WHERE MobileNo=@MobileNo AND Item_Code=@Item_Code AND Appointment_Date=@Appointment_Date AND (Status='1' OR Status='2')";
        private String SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "Service_Appointments";
        private String SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "Service_Appointments";
        /// <summary>
        /// The {0} placeholder is filled by GetAppointmentStatDataList with either nothing or " AND
        /// &lt;filter&gt;"; WHERE 1=1 keeps the statement valid in both cases.
        /// </summary>
        private string SQL_GET_APPOINTMENT_STATINFO = "SELECT Item_Code,Item_Name,Count(*) as Appointment_Count FROM " + Tb_Prefix + "Service_Appointments Where 1=1 {0} GROUP BY Item_Code,Item_Name";


        /// <summary>
        /// Name of the stored procedure called by the paged GetDataList with the table name,
        /// filter, key field, order, page index and page size.
        /// </summary>
        private String PRO_GETLIST = Tb_Prefix + "Pager201301";

        /// <summary>
        /// Shared by Insert, Update, Cancel and Confirm to hold the parameters of the current call;
        /// each of those calls overwrites it, so it holds no state between calls.
        /// </summary>
        private SqlParameter[] parms;


        #region  增、删、改
        /// <summary>
        /// 插入一条记录
        /// </summary>
        public bool Insert(ServiceAppointmentInfo entity)
        {
            try
            {
                // Binds by parameter name, so the array order does not have to match the column
                // order in SQL_INSERT.
                parms = GetParameters(entity);
                int rowCnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                // Returns true when at least one row was written.
                return rowCnt > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除一条记录
        /// </summary>
        public bool Delete(int rID)
        {
            try
            {
                // Delete and GetEntity share the single-parameter array from GetKeyParameter.
                SqlParameter[] sqlParams = GetKeyParameter(rID); 
                int rowCnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, sqlParams);
                // Returns false when no row has that RID; the call does not throw in that case.
                return rowCnt > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.Delete(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 更新一条记录
        /// </summary>
        public bool Update(ServiceAppointmentInfo entity)
        {
            try
            {
                parms = GetParameters(entity);
                int rowCnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                // Returns false when no row matches entity.RID, which can happen when the entity
                // was never loaded from the table.
                return rowCnt > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 取消预约单
        /// </summary>
        public bool Cancel(int RID, string operatorCode,string operatorName, string operatorType, string cxReason, DateTime operateDateTime)
        {
            try
            {
                // The cancel time comes from the caller as operateDateTime and is not taken from
                // the database clock.
                parms = new SqlParameter[]
                {
                       SQLHelper.MakeInParam("@RID", SqlDbType.Int, RID)
                      ,SQLHelper.MakeInParam("@Cx_Date", SqlDbType.DateTime, operateDateTime)
                      ,SQLHelper.MakeInParam("@Cx_Operator_Code", SqlDbType.VarChar, operatorCode)
                      ,SQLHelper.MakeInParam("@Cx_Operator_Name", SqlDbType.VarChar, operatorName)
                      ,SQLHelper.MakeInParam("@Cx_Operator_Type", SqlDbType.VarChar, operatorType)
                      ,SQLHelper.MakeInParam("@Cx_Reason", SqlDbType.VarChar, cxReason)
                };
                int rowCnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_CANCEL, parms);
                // Returns false when RID matches no row; the statement does not check the current
                // Status, so a row is updated whatever its status is.
                return rowCnt > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.Cancel(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 受理预约单
        /// </summary>
        public bool Confirm(int RID, string operatorCode, string operatorName)
        {
            try
            {
                // Like Cancel, this runs whatever the row's current Status is and reports only
                // whether a row with that RID was found.
                parms = new SqlParameter[]
                {
                       SQLHelper.MakeInParam("@RID", SqlDbType.Int, RID)
                      ,SQLHelper.MakeInParam("@Confirm_Operator_Code", SqlDbType.VarChar, operatorCode)
                      ,SQLHelper.MakeInParam("@Confirm_Operator_Name", SqlDbType.VarChar, operatorName)
                };
                int rowCnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_CONFIRM, parms);
                return rowCnt > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.Confirm(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 同一手机号在同一天预约同一项目只能有一个预约
        /// </summary>
        /// <param name="mobileNo">手机号</param>
        /// <param name="itemCode">项目编码</param>
        /// <param name="appointmentDate">预约日期</param>
        /// <returns>布尔值</returns>
        public bool Exists(string mobileNo,string itemCode,DateTime appointmentDate)
        {
            bool returnValue = false; 
            try
            {
                //获得参数
                SqlParameter[] sqlParams = new SqlParameter[] 
                {
                            SQLHelper.MakeInParam("@MobileNo", SqlDbType.VarChar,mobileNo)
                           ,SQLHelper.MakeInParam("@Item_Code", SqlDbType.VarChar, itemCode)
                           ,SQLHelper.MakeInParam("@Appointment_Date", SqlDbType.DateTime, appointmentDate)
                };
                // Only the presence of a row matters, so SELECT * is read at most once and none of
                // its columns are used.
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS, sqlParams);
                if (dr.Read())
                {
                    returnValue = true;
                }
                // The reader is closed before returning so the connection held by SQLHelper's
                // reader can be released.
                dr.Close();
                return returnValue;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.Exists(...):" + ex.Message);
            }
        }
        #endregion

        #region  获取对象的方法
        /// <summary>
        /// 根据主键获得一个对象实体
        /// </summary>
        public ServiceAppointmentInfo GetEntity(int rID)
        {
            // The entity is created before the query, so when no row matches RID the caller gets a
            // default-constructed entity rather than null and must check a field such as RID.
            ServiceAppointmentInfo entity = new ServiceAppointmentInfo();
            try
            {
                //获得参数
                SqlParameter[] sqlParams = GetKeyParameter(rID);
                //获得结果集
                using (SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, sqlParams))
                {
                    //读取数据
                    if (dr.Read())
                    {
                        entity.RID =Convert.ToInt32(dr["RID"]);
                        // ToString on a DBNull column gives an empty string, so NULL text columns
                        // come back as "" rather than null.
                        entity.Shop_Code=dr["Shop_Code"].ToString();
                        entity.Shop_Name=dr["Shop_Name"].ToString();
                        entity.CardNo=dr["CardNo"].ToString();
                        entity.MemberID=dr["MemberID"].ToString();
                        entity.Member_Name=dr["Member_Name"].ToString();
                        entity.Sex=dr["Sex"].ToString();
                        entity.MobileNo=dr["MobileNo"].ToString();
                        entity.Item_Type=dr["Item_Type"].ToString();
                        entity.Item_Category=dr["Item_Category"].ToString();
                        entity.Item_Code=dr["Item_Code"].ToString();
                        entity.Item_Name=dr["Item_Name"].ToString();
                        entity.Appointment_Date=Convert.ToDateTime(dr["Appointment_Date"]);
                        entity.PayType_Code=dr["PayType_Code"].ToString();
                        entity.PayType_Name=dr["PayType_Name"].ToString();
                        // PayAmount, Order_Date, Appointment_Date and Cx_Date must be non-NULL in
                        // the row: Convert on DBNull throws InvalidCastException, which the catch
                        // below rethrows with the GetEntity prefix.
                        entity.PayAmount=Convert.ToDecimal(dr["PayAmount"]);
                        entity.Order_Date=Convert.ToDateTime(dr["Order_Date"]);
                        entity.OrderMan_Code=dr["OrderMan_Code"].ToString();
                        entity.OrderMan_Name=dr["OrderMan_Name"].ToString();
                        entity.OrderMan_Type=dr["OrderMan_Type"].ToString();
                        entity.Customer_Remark =dr["Customer_Remark"].ToString();
                        entity.Confirm_Operator_Code = dr["Confirm_Operator_Code"].ToString();
                        entity.Confirm_Operator_Name = dr["Confirm_Operator_Name"].ToString();
                        entity.Is_PromiseKeeped = dr["Is_PromiseKeeped"].ToString();
                        entity.Status=dr["Status"].ToString();
                        // A row that was never cancelled still needs a Cx_Date value, because a
                        // NULL here makes the whole read fail.
                        entity.Cx_Date=Convert.ToDateTime(dr["Cx_Date"]);
                        entity.Cx_Operator_Code = dr["Cx_Operator_Code"].ToString();
                        entity.Cx_Operator_Name = dr["Cx_Operator_Name"].ToString();
                        entity.Cx_Operator_Type = dr["Cx_Operator_Type"].ToString();
                        entity.Cx_Reason = dr["Cx_Reason"].ToString(); 
                    }
                    //关闭结果集
                    dr.Close();
                }
                //返回实体 
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.GetEntity(...):" + ex.Message);
            }
        }
        #endregion

        #region 取得对象List的方法
        /// <summary>
        /// 获取实体对象列表
        /// </summary>
        /// <param name="sqlFilter">过滤条件,如"SVid=@SVid"</param>
        /// <param name="orderBy">排序,如果"SV_ADDTIME DESC"</param>
        /// <returns>实体对象列表</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // A null filter is treated as no filter.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // The check is made on an upper-cased, trimmed copy, so " where Status='1'" is
            // rejected as well. It runs before the try block, so these errors reach the caller
            // without the CODE_PATH prefix.
            string spaceSqlFilter = sqlFilter.ToUpper().Trim();
            if (spaceSqlFilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (spaceSqlFilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            string cmdText = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // Example: with the filter "Status='1'" and order "RID DESC", the text becomes
                // "SELECT * FROM va_Service_Appointments WHERE 1=1 AND Status='1' ORDER BY RID
                // DESC".
                cmdText += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                cmdText += " ORDER BY " + orderBy;
            }
            try
            {
                // No parameters are passed with this text, so the filter and order must be
                // complete SQL with literal values rather than @ placeholders.
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText);
                // Returns the first table of the result set, which holds all matching rows with
                // every column.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获得分页数据（注意：如果在SQLCE中使用这个方法，对应的存储过程需要进行修改，否则会报异常）
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="sqlFilter">过滤条件,如"SVid=@SVid"</param>
        /// <param name="orderBy">排序,如果"SV_ADDTIME DESC"</param>
        /// <returns></returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string spaceSqlFilter = sqlFilter.ToUpper().Trim();
            if (spaceSqlFilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (spaceSqlFilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // The filter goes to the stored procedure without a leading WHERE, and RID is named as
            // the key field the procedure pages on.
            SqlParameter[] sqlParams = new SqlParameter[]
            {
                    SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix + "Service_Appointments")
                  , SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter)
                  , SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "RID")
                  , SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy)
                  , SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage)
                  , SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize) 
            };
            try
            {
                // currPage and pageSize are passed through unchanged, so how page numbers start
                // and how out-of-range pages behave depend on the procedure.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, sqlParams);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获得记录条数，建议使用函数需要获得记录条数不要根据使用GetList(...)方法返回的DataTable中的Rows.Count
        /// 因为GetDataList(...)方法使用存储过程在提高性能的同时可能会发生少条现象
        /// </summary>
        /// <param name="sqlFilter">过滤条件,如"SVid=@SVid"</param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Unlike GetDataList, the filter check runs inside the try block, so a rejected
                // filter comes back with the GetDataListCnt prefix.
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string spaceSqlFilter = sqlFilter.ToUpper().Trim();
                if (spaceSqlFilter.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (spaceSqlFilter.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // Example: "Status='2'" produces "SELECT COUNT(*) FROM va_Service_Appointments
                    // WHERE Status='2'"; an empty filter counts every row.
                    sqlFilter = "WHERE " + sqlFilter;
                }
                string cmdText = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) is returned as a boxed int, so the direct cast works; the filter is
                // again executed with no bound parameters.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, cmdText);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.GetDataListCnt(...):" + ex.Message);
            }
        }
        #endregion


        /// <summary>
        /// Returns one row per Item_Code and Item_Name pair with its number of appointments in
        /// Appointment_Count, restricted by the optional filter.
        /// </summary>
        public DataTable GetAppointmentStatDataList(string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string spaceSqlFilter = sqlFilter.ToUpper().Trim();
            if (spaceSqlFilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (spaceSqlFilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            string cmdText = SQL_GET_APPOINTMENT_STATINFO;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // Example: "Status='2'" becomes " AND Status='2'", giving "... Where 1=1  AND
                // Status='2' GROUP BY Item_Code,Item_Name".
                sqlFilter = " AND " + sqlFilter;
            }
            // The filter is passed as the format argument rather than being part of the template,
            // so braces inside the filter are inserted as they are.
            cmdText = string.Format(cmdText, sqlFilter);
            if (!string.IsNullOrEmpty(orderBy))
            {
                // ORDER BY follows GROUP BY here, so orderBy can only use the grouped columns or
                // the Appointment_Count alias.
                cmdText += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.GetAppointmentStatDataList(...):" + ex.Message);
            }
        }
        #region 私有方法
        /// <summary>
        /// 根据实体生成参数集合
        /// </summary>
        private SqlParameter[] GetParameters(ServiceAppointmentInfo entity)
        {
            //设置参数
            SqlParameter[] sqlParams = new SqlParameter[]
            {
                     SQLHelper.MakeInParam("@RID",SqlDbType.Int,entity.RID)
                    ,SQLHelper.MakeInParam("@Shop_Code",SqlDbType.VarChar,entity.Shop_Code)
                    ,SQLHelper.MakeInParam("@Shop_Name",SqlDbType.VarChar,entity.Shop_Name)
                    ,SQLHelper.MakeInParam("@CardNo",SqlDbType.VarChar,entity.CardNo)
                    ,SQLHelper.MakeInParam("@MemberID",SqlDbType.VarChar,entity.MemberID)
                    ,SQLHelper.MakeInParam("@Member_Name",SqlDbType.VarChar,entity.Member_Name)
                    ,SQLHelper.MakeInParam("@Sex",SqlDbType.VarChar,entity.Sex)
                    ,SQLHelper.MakeInParam("@MobileNo",SqlDbType.VarChar,entity.MobileNo)
                    ,SQLHelper.MakeInParam("@Item_Type",SqlDbType.VarChar,entity.Item_Type)
                    ,SQLHelper.MakeInParam("@Item_Category",SqlDbType.VarChar,entity.Item_Category)
                    ,SQLHelper.MakeInParam("@Item_Code",SqlDbType.VarChar,entity.Item_Code)
                    ,SQLHelper.MakeInParam("@Item_Name",SqlDbType.VarChar,entity.Item_Name)
                    ,SQLHelper.MakeInParam("@Appointment_Date",SqlDbType.DateTime,entity.Appointment_Date)
                    ,SQLHelper.MakeInParam("@PayType_Code",SqlDbType.VarChar,entity.PayType_Code)
                    ,SQLHelper.MakeInParam("@PayType_Name",SqlDbType.VarChar,entity.PayType_Name)
                    ,SQLHelper.MakeInParam("@PayAmount",SqlDbType.Decimal,entity.PayAmount)
                    ,SQLHelper.MakeInParam("@Order_Date",SqlDbType.DateTime,entity.Order_Date)
                    ,SQLHelper.MakeInParam("@OrderMan_Code",SqlDbType.VarChar,entity.OrderMan_Code)
                    ,SQLHelper.MakeInParam("@OrderMan_Name",SqlDbType.VarChar,entity.OrderMan_Name)
                    ,SQLHelper.MakeInParam("@OrderMan_Type",SqlDbType.VarChar,entity.OrderMan_Type)
                    ,SQLHelper.MakeInParam("@Customer_Remark",SqlDbType.VarChar,entity.Customer_Remark)
                    ,SQLHelper.MakeInParam("@Confirm_Operator_Code", SqlDbType.VarChar, entity.Confirm_Operator_Code)
                    ,SQLHelper.MakeInParam("@Confirm_Operator_Name", SqlDbType.VarChar, entity.Confirm_Operator_Name)
                    ,SQLHelper.MakeInParam("@Is_PromiseKeeped", SqlDbType.VarChar, entity.Is_PromiseKeeped)
                    ,SQLHelper.MakeInParam("@Status",SqlDbType.VarChar,entity.Status)
                    ,SQLHelper.MakeInParam("@Cx_Date",SqlDbType.DateTime,entity.Cx_Date)
                    ,SQLHelper.MakeInParam("@Cx_Operator_Code", SqlDbType.VarChar, entity.Cx_Operator_Code)
                    ,SQLHelper.MakeInParam("@Cx_Operator_Name", SqlDbType.VarChar, entity.Cx_Operator_Name)
                    ,SQLHelper.MakeInParam("@Cx_Operator_Type", SqlDbType.VarChar, entity.Cx_Operator_Type)
                    ,SQLHelper.MakeInParam("@Cx_Reason",SqlDbType.VarChar,entity.Cx_Reason)
                    
            };
            // This one parameter set serves both SQL_INSERT (which does not use @RID) and
            // SQL_UPDATE (which uses @RID in its WHERE clause); a new column has to be added here,
            // to both statements and to the mapping in GetEntity.
            return sqlParams;
        }

        /// <summary>
        /// 根据主键返回参数集合（解决面向对象编程方法重载过多的问题）
        /// </summary>
        private SqlParameter[] GetKeyParameter(int rID)
        {
            // A new array is built on each call, so Delete and GetEntity never share SqlParameter
            // objects.
            SqlParameter[] sqlParams = new SqlParameter[]
            {
                    SQLHelper.MakeInParam("@RID", SqlDbType.Int,  rID)
            };
            return sqlParams;
        }
        #endregion
    }
}
