/*
 * Business-layer facade for customer records. Each public method forwards to the one
 * DataAccess.Customer object made in the constructor and rethrows any failure as a new Exception
 * whose message starts with CODE_PATH and the method name. Update is the only method here that
 * checks input: before writing, it calls ExistsByName to refuse a rename to a name another record
 * already holds. The GetList overloads take the data layer's DataTable and turn each row into a
 * CustomerInfo through ConvertDataTableToEntityList. errorMsg is set only when Update refuses a
 * duplicate name and stays null on every other path.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data;

using PRINENOR.Utils;
using Dalrora.ProductStat.ClassLibrary.Model;
using Dalrora.ProductStat.ClassLibrary.DataAccess;

namespace Dalrora.ProductStat.ClassLibrary.Business
{
    public class Customer
    {
        /// <summary>
        /// Message prefix. Stacked on the data layer's own prefix, a failed insert reads
        /// "Core.Stat.Stat.Add(...):DAL.Stat.Stat.Insert(...):" followed by the database message.
        /// </summary>
        private const string CODE_PATH = "Core.Stat.";

        /// <summary>
        /// Data-access object created once in the constructor and reused by every method of this
        /// instance.
        /// </summary>
        private DataAccess.Customer customerObj;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Customer()
        {
            customerObj = new DataAccess.Customer();
        }

        /// <summary>
        /// 添加客户信息
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="customerID"></param>
        /// <param name="errorMsg"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public bool Add(CustomerInfo entity, out int customerID, out string errorMsg, params object[] args)
        {
            // Out parameters must be assigned before any return. customerID stays 0 unless Insert
            // reads back a positive identity value for the new row.
            customerID = 0;
            errorMsg = null;
            try
            {
                //插入
                return customerObj.Insert(entity, out customerID);
            }
            catch (Exception ex)
            {
                // The rethrow is a plain Exception carrying only the prefixed text, so callers can
                // tell failures apart by message alone.
                throw new Exception(CODE_PATH + "Stat.Add(...):" + ex.Message);
            }   
        }

        /// <summary>
        /// 删除客户信息（根据客户ID）
        /// </summary>
        /// <param name="rID"></param>
        /// <param name="errorMsg"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public bool Delete(int rID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // Deletes from the customer table by RID and returns true when at least one row
                // went; an unknown ID returns false rather than throwing. Shop rows are handled by
                // CustomerShop.DeleteByCustomerID, which this method does not call.
                return customerObj.Delete(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.Delete(...):" + ex.Message);
            }   
        }

        /// <summary>
        /// 修改客户信息
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="oldName"></param>
        /// <param name="errorMsg"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public bool Update(CustomerInfo entity, string oldName, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                //校验名称，判断是否为新的名称是否已经被系统中其他客户占用
                if (entity.Customer_Name != oldName && ExistsByName(entity.Customer_Name))
                {
                    // Reached only when the name changed and ExistsByName finds a row with the new
                    // name. Testing against oldName first skips the lookup for an unchanged name,
                    // so a record never collides with itself. Example: renaming "A" to "B" while
                    // another customer is named "B" returns false with this message and writes
                    // nothing.
                    errorMsg = "系统中已经存在名称为[" + entity.Customer_Name + "]的客户信息！";
                    return false;
                }

                // The data layer returns true only when the UPDATE matched a row by entity.RID. An
                // RID with no row gives false with errorMsg still null.
                return customerObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据客户ID判断系统中是否存在客户信息
        /// </summary>
        /// <param name="rID"></param>
        /// <returns></returns>
        public bool ExistsByID(int rID)
        {
            try
            {
                return customerObj.ExistsByID(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据客户名称判断系统中是否存在客户信息
        /// </summary>
        /// <param name="customer_Name"></param>
        /// <returns></returns>
        public bool ExistsByName(string customer_Name)
        {
            try
            {
                // Exact match on Customer_Name; Update depends on this for its duplicate-name
                // rule.
                return customerObj.ExistsByName(customer_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.ExistsByName(...):" + ex.Message);
            }    
        }

        /// <summary>
        /// 根据客户名称和网站域名判断系统中是否存在客户信息
        /// </summary>
        /// <param name="customer_Name"></param>
        /// <param name="customer_SiteUrl"></param>
        /// <param name="customerID"></param>
        /// <returns></returns>
        public bool ExistsByNameAndHostUrl(string customer_Name,string customer_SiteUrl,out int customerID)
        {
            try
            {
                // customerID receives the RID of the first matching row, or stays 0 when no
                // customer has both this name and this site URL.
                return customerObj.ExistsByNameAndHostUrl(customer_Name, customer_SiteUrl, out customerID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.ExistsByNameAndHostUrl(...):" + ex.Message);
            }    
        }

        /// <summary>
        /// 根据客户ID获取客户信息实体
        /// </summary>
        /// <param name="rID"></param>
        /// <returns></returns>
        public CustomerInfo GetEntity(int rID)
        {
            try
            {
                // Never null. When no row has this RID, a fresh CustomerInfo comes back with its
                // fields at their defaults.
                return customerObj.GetEntity(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetEntity(...):" + ex.Message);
            }   
        }

        /// <summary>
        /// 获取客户列表
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter must be a bare SQL condition with no leading WHERE or AND, and orderBy
                // a plain ORDER BY list. The data layer appends both to its query text.
                return customerObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetDataList(...):" + ex.Message);
            }   
        }

        /// <summary>
        /// 获取客户列表
        /// </summary>
        /// <param name="currPage"></param>
        /// <param name="pageSize"></param>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Paging happens in a stored procedure in the data layer; currPage and pageSize
                // reach it unchanged.
                return customerObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetDataList(...):" + ex.Message);
            }   
        }

        /// <summary>
        /// 获取客户数量
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Takes the same filter rules as GetDataList. Pairing the two with one filter
                // gives one page of rows plus the total count needed to number pages.
                return customerObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetDataListCnt(...):" + ex.Message);
            }   
        }

        /// <summary>
        /// 获取客户列表
        /// </summary>
        /// <param name="sqlCondition"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public List<CustomerInfo> GetList(string sqlCondition, string orderBy)
        {
            try
            {
                // Calls the data object directly rather than this.GetDataList, so a failure is
                // wrapped once with the GetList prefix on top of the data layer's own.
                DataTable dtb = this.customerObj.GetDataList(sqlCondition, orderBy);
                List<CustomerInfo> list = this.ConvertDataTableToEntityList(dtb);

                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetList(...):" + ex.Message);
            }   
        }

        /// <summary>
        /// 获取客户列表
        /// </summary>
        /// <param name="currPage"></param>
        /// <param name="pageSize"></param>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public List<CustomerInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                DataTable dtb = this.customerObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<CustomerInfo> list = this.ConvertDataTableToEntityList(dtb);

                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetList(...):" + ex.Message);
            }   
        }
        /// <summary>
        /// 数据转换
        /// </summary>
        /// <param name="dtb"></param>
        /// <returns></returns>
        private List<CustomerInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            // Builds one CustomerInfo per row in table order. An empty table gives an empty list,
            // not null.
            List<CustomerInfo> list = new List<CustomerInfo>();
            CustomerInfo entity = null;

            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                entity = new CustomerInfo();
                DataRow row = dtb.Rows[i];
                
                // Each column is copied only when it is not DBNull, so a database NULL leaves that
                // property at its CustomerInfo default instead of making Convert throw. Every
                // named column must still exist in the table, or the row indexer throws.
                if (row["RID"] != System.DBNull.Value)
                {
                    entity.RID = Convert.ToInt32(row["RID"]);
                }
                if (row["Product_Type"] != System.DBNull.Value)
                {
                    entity.Product_Type = row["Product_Type"].ToString();
                }
                if (row["Customer_Name"] != System.DBNull.Value)
                {
                    entity.Customer_Name = row["Customer_Name"].ToString();
                }
                if (row["Customer_Phone"] != System.DBNull.Value)
                {
                    entity.Customer_Phone = row["Customer_Phone"].ToString();
                }
                if (row["Customer_SiteUrl"] != System.DBNull.Value)
                {
                    entity.Customer_SiteUrl = row["Customer_SiteUrl"].ToString();
                }
                if (row["Register_Date"] != System.DBNull.Value)
                {
                    entity.Register_Date = Convert.ToDateTime(row["Register_Date"]);
                }
                if (row["Last_Update_Date"] != System.DBNull.Value)
                {
                    entity.Last_Update_Date = Convert.ToDateTime(row["Last_Update_Date"]);
                }

                list.Add(entity);
            }

            return list;
        }
    }
}
