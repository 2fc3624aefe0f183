/*
 * The appointment layer sends every public method to one data-access ServiceAppointment object,
 * which the constructor creates. Any exception is rethrown as a new Exception whose message is the
 * code path, the method name and the inner message. Before inserting, Add checks for a booking
 * with the same mobile number, item code and appointment date. The batch Add repeats that check
 * for each charge item, using one shared entity. Reads return raw DataTables, a row count for
 * paging, or lists of ServiceAppointmentInfo built by mapping each row column by column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PRINENOR.BizComponents.Biz.Entities.Models;
using PRINENOR.Modules.Membershop.API.DataAccess.Appointment;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;

namespace PRINENOR.Modules.Membershop.API
{
    public class ServiceAppointment
    {
        /// <summary>
        /// This is the prefix for rethrown exception messages. It already ends in
        /// "ServiceAppointment.", so a failure in Add reads
        /// "PRINENOR.Modules.Membershop.API.ServiceAppointment.ServiceAppointment.Add(...):"
        /// followed by the inner message.
        /// </summary>
        private const string CODE_PATH = "PRINENOR.Modules.Membershop.API.ServiceAppointment.";
        /// <summary>
        /// This data-access object does all database work. It is created once in the constructor
        /// and shared by every method, and it is the only state this class holds.
        /// </summary>
        private PRINENOR.Modules.Membershop.API.DataAccess.Appointment.ServiceAppointment serviceAppointmentObj;
        
        #region Method

        public ServiceAppointment()
        {
            serviceAppointmentObj = new DataAccess.Appointment.ServiceAppointment();
        }
        #region 数据修改操作

        #region 新增操作
        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Add(ServiceAppointmentInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                //判断此服务预约记录是否已经在预约表存在
                if (this.Exists(entity.MobileNo, entity.Item_Code, entity.Appointment_Date))
                {
                    // A row with the same MobileNo, Item_Code and Appointment_Date counts as a
                    // duplicate. The caller gets false with this message, not an exception.
                    errorMsg = "已经存在相同的预约记录！";
                    return false;
                }

                // The data layer's result is returned as it is. So false with errorMsg still null
                // means the insert itself reported failure, not a duplicate.
                return this.serviceAppointmentObj.Insert(entity);
            }
            catch (Exception ex)
            {
                // Exceptions from Exists or Insert are rethrown as a plain Exception that carries
                // only the prefixed message text.
                throw new Exception(CODE_PATH + "ServiceAppointment.Add(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 批量添加
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="itemList"></param>
        /// <param name="args"></param>
        public void Add(ServiceAppointmentInfo entity, List<ChargeItemInfo> itemList, out int sucCnt, out int failCnt, params object[] args)
        {
            // The counts start at zero, so an empty itemList gives 0 and 0 with no database calls.
            sucCnt = 0;
            failCnt = 0;
            try
            {
                string errorMsg =null;
                foreach (ChargeItemInfo itemInfo in itemList)
                {
                    // The same entity object is reused for every item. Each item overwrites these
                    // four fields, and after the loop the caller's entity holds the last item's
                    // values. All other fields, such as member, shop and date, are shared by every
                    // booking.
                    entity.Item_Type = itemInfo.Item_Type;
                    entity.Item_Category = itemInfo.Category_Code;
                    entity.Item_Code = itemInfo.Item_Code;
                    entity.Item_Name = itemInfo.Item_Name;

                    // Each item goes through the single-entity Add, so a duplicate counts toward
                    // failCnt and its message is dropped. For example, three items where the
                    // second is already booked give sucCnt 2 and failCnt 1, provided both other
                    // inserts succeed.
                    if (Add(entity, out errorMsg))
                        sucCnt++;
                    else
                        failCnt++;
                }
            }
            catch (Exception ex)
            {
                // This method opens no transaction, so it does not undo inserts made for earlier
                // items before an exception.
                throw new Exception(CODE_PATH + "ServiceAppointment.Add(...):" + ex.Message);
            }
        }
        #endregion

        #region 删除操作
        public bool Delete(int rID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The record is removed by id, and the bool comes straight from the data layer.
                // errorMsg stays null.
                return this.serviceAppointmentObj.Delete(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.Delete(...):" + ex.Message);
            }
        }
        #endregion

        #region 修改操作
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Update(ServiceAppointmentInfo entity, string oldName, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The whole entity is passed to the data layer. Unlike Add, no Exists check runs
                // first.
                return this.serviceAppointmentObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 取消预约
        /// </summary>
        /// <param name="RID"></param>
        /// <param name="cxReason"></param>
        /// <returns></returns>
        public bool Cancel(int RID, string operatorCode, string operatorName, string operatorType, string cxReason, DateTime operateDateTime)
        {
            try
            {
                // The operator details, reason and time are passed through unchanged. This method
                // does not check whether RID exists or is already cancelled.
                return this.serviceAppointmentObj.Cancel(RID, operatorCode, operatorName, operatorType, cxReason, operateDateTime);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.Cancel(...):" + ex.Message);
            }
        }
      
        public bool Confirm(int RID, string operatorCode, string operatorName)
        {
            try
            {
                // The values are passed through unchanged, and any check on the record's current
                // state is left to the data layer.
                return this.serviceAppointmentObj.Confirm(RID, operatorCode, operatorName);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.Confirm(...):" + ex.Message);
            }
        }
      #endregion


        /// <summary>
        /// 判断此服务预约记录是否已经在预约表存在
        /// </summary>
        /// <param name="mobileNo"></param>
        /// <param name="itemCode"></param>
        /// <param name="appointmentDate"></param>
        /// <returns></returns>
        public bool Exists(string mobileNo, string itemCode, DateTime appointmentDate)
        {
            try
            {
                // Add also calls this before each insert. When it fails inside Add, the Add
                // wrapper prefixes this method's message, which is already prefixed, so the two
                // paths appear nested.
                return this.serviceAppointmentObj.Exists(mobileNo, itemCode, appointmentDate);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.Exists(...):" + ex.Message);
            }
        }

        #endregion

        #region 从数据库获取数据操作

        public ServiceAppointmentInfo GetEntity(int rID)
        {
            try
            {
                // The entity is returned as the data layer gives it, and that layer decides what
                // comes back for an unknown rID.
                ServiceAppointmentInfo entity = this.serviceAppointmentObj.GetEntity(rID);
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.GetEntity(...):" + ex.Message);
            }
        }

        #region 基本操作

        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter and orderBy are handed to the data layer as strings; this class does
                // not change them.
                DataTable dataList = this.serviceAppointmentObj.GetDataList(sqlFilter, orderBy);
                return dataList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.GetDataList(...):" + ex.Message);
            }
        }

        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // The paging values are passed through, and the data layer sets how currPage is
                // numbered. Pair this with GetDataListCnt using the same sqlFilter to get page
                // counts; for example, 45 rows with pageSize 20 give 3 pages.
                DataTable dataList = this.serviceAppointmentObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                return dataList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.GetDataList(...):" + ex.Message);
            }
        }

        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // This is the total row count for the filter, independent of paging.
                int totalCnt = this.serviceAppointmentObj.GetDataListCnt(sqlFilter);
                return totalCnt;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.GetDataListCnt(...):" + ex.Message);
            }
        }
        #endregion
        public DataTable GetAppointmentStatDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // The table comes back with whatever columns the statistics query produces. It
                // does not go through the entity mapper.
                DataTable dataList = this.serviceAppointmentObj.GetAppointmentStatDataList(sqlFilter, orderBy);
                return dataList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.GetAppointmentStatDataList(...):" + ex.Message);
            }
        }

        public List<ServiceAppointmentInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // This uses the same query as GetDataList, so the table must contain every column
                // that ConvertDataTableToEntityList reads.
                DataTable dataList = this.serviceAppointmentObj.GetDataList(sqlFilter, orderBy);
                List<ServiceAppointmentInfo> appointmentList = ConvertDataTableToEntityList(dataList);
                return appointmentList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.GetList(...):" + ex.Message);
            }
        }
        public List<ServiceAppointmentInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // This is the paged counterpart. Only the current page's rows are converted.
                DataTable dataList = this.serviceAppointmentObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<ServiceAppointmentInfo> appointmentList = ConvertDataTableToEntityList(dataList);
                return appointmentList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ServiceAppointment.GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 用Datatable类型的数据导出到预约订单列表
        /// </summary>
        /// <param name="dtb"></param>
        /// <returns></returns>
        private List<ServiceAppointmentInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            List<ServiceAppointmentInfo> entityList = new List<ServiceAppointmentInfo>();
            ServiceAppointmentInfo entity = null;

            // A null table throws here, and the calling GetList reports it under its own prefix.
            // An empty table gives an empty list.
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                // A fresh entity is made for each row, so list entries share no state. Properties
                // whose column is DBNull keep the defaults of a new ServiceAppointmentInfo.
                entity = new ServiceAppointmentInfo();
                DataRow row = dtb.Rows[i];

                // Columns are read by name, and DataRow throws ArgumentException when a named
                // column is not in the table. So a query that lacks any of these columns makes the
                // whole conversion fail.
                if (row["RID"] != DBNull.Value) entity.RID = Convert.ToInt32(row["RID"]);
                if (row["Shop_Code"] != DBNull.Value) entity.Shop_Code = row["Shop_Code"].ToString();
                if (row["Shop_Name"] != DBNull.Value) entity.Shop_Name = row["Shop_Name"].ToString();
                if (row["CardNo"] != DBNull.Value) entity.CardNo = row["CardNo"].ToString();
                if (row["MemberID"] != DBNull.Value) entity.MemberID = row["MemberID"].ToString();
                if (row["Member_Name"] != DBNull.Value) entity.Member_Name = row["Member_Name"].ToString();
                if (row["Sex"] != DBNull.Value) entity.Sex = row["Sex"].ToString();

                if (row["MobileNo"] != DBNull.Value) entity.MobileNo = row["MobileNo"].ToString();
                if (row["Item_Type"] != DBNull.Value) entity.Item_Type = row["Item_Type"].ToString();
                if (row["Item_Category"] != DBNull.Value) entity.Item_Category = row["Item_Category"].ToString();
                if (row["Item_Code"] != DBNull.Value) entity.Item_Code = row["Item_Code"].ToString();
                if (row["Item_Name"] != DBNull.Value) entity.Item_Name = row["Item_Name"].ToString();
                // Dates and the amount go through Convert, which throws on values it cannot
                // convert to the target type.
                if (row["Appointment_Date"] != DBNull.Value) entity.Appointment_Date = Convert.ToDateTime(row["Appointment_Date"]);
                if (row["PayType_Code"] != DBNull.Value) entity.PayType_Code = row["PayType_Code"].ToString();
                if (row["PayType_Name"] != DBNull.Value) entity.PayType_Name = row["PayType_Name"].ToString();
                if (row["PayAmount"] != DBNull.Value) entity.PayAmount = Convert.ToDecimal(row["PayAmount"]);

                if (row["Order_Date"] != DBNull.Value) entity.Order_Date = Convert.ToDateTime(row["Order_Date"]);
                if (row["OrderMan_Code"] != DBNull.Value) entity.OrderMan_Code = row["OrderMan_Code"].ToString();
                if (row["OrderMan_Name"] != DBNull.Value) entity.OrderMan_Name = row["OrderMan_Name"].ToString();
                if (row["OrderMan_Type"] != DBNull.Value) entity.OrderMan_Type = row["OrderMan_Type"].ToString();
                if (row["Customer_Remark"] != DBNull.Value) entity.Customer_Remark = row["Customer_Remark"].ToString();
                if (row["Confirm_Operator_Code"] != DBNull.Value) entity.Confirm_Operator_Code = row["Confirm_Operator_Code"].ToString();
                if (row["Confirm_Operator_Name"] != DBNull.Value) entity.Confirm_Operator_Name = row["Confirm_Operator_Name"].ToString();
                // Is_PromiseKeeped is kept as text and not converted to a bool.
                if (row["Is_PromiseKeeped"] != DBNull.Value) entity.Is_PromiseKeeped = row["Is_PromiseKeeped"].ToString();

                if (row["Status"] != DBNull.Value) entity.Status = row["Status"].ToString();
                if (row["Cx_Date"] != DBNull.Value) entity.Cx_Date = Convert.ToDateTime(row["Cx_Date"]);
                if (row["Cx_Operator_Code"] != DBNull.Value) entity.Cx_Operator_Code = row["Cx_Operator_Code"].ToString();
                if (row["Cx_Operator_Name"] != DBNull.Value) entity.Cx_Operator_Name = row["Cx_Operator_Name"].ToString();
                if (row["Cx_Operator_Type"] != DBNull.Value) entity.Cx_Operator_Type = row["Cx_Operator_Type"].ToString();
                if (row["Cx_Reason"] != DBNull.Value) entity.Cx_Reason = row["Cx_Reason"].ToString();

                entityList.Add(entity);
            }

            return entityList;
        }

        #endregion
        #endregion
    }
}
