/*
 * Business-layer facade for customer shop records. It forwards each call to one
 * DataAccess.CustomerShop object and rethrows failures as Exceptions prefixed with CODE_PATH and
 * the method name. Add and Update refuse a shop name that already exists anywhere in the shop
 * table, returning false with errorMsg set and writing nothing. AddBatchlly inserts a whole list
 * inside one TransactionWrapper: it begins the transaction, runs each insert on tran.Transaction,
 * then calls Complete, or calls Rollback if any insert throws. The list methods turn the data
 * layer's DataTable into CustomerShopInfo objects row by row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using Dalrora.ProductStat.ClassLibrary.DataAccess;
using Dalrora.ProductStat.ClassLibrary.Model;

namespace Dalrora.ProductStat.ClassLibrary.Business
{
    public class CustomerShop
    {
        /// <summary>
        /// Message prefix. A failing batch surfaces as
        /// "Core.CustomerShop.CustomerShop.AddBatchlly(...):DAL.CustomerShop.CustomerShop.Insert(...):"
        /// plus the database text.
        /// </summary>
        private const string CODE_PATH = "Core.CustomerShop.";

        /// <summary>
        /// Data-access object created once in the constructor and shared by every method of this
        /// instance.
        /// </summary>
        private DataAccess.CustomerShop customerShopObj;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CustomerShop()
        {
            customerShopObj = new DataAccess.CustomerShop();
        }

        /// <summary>
        /// 添加客户门店信息
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="errorMsg"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public bool Add(CustomerShopInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                //检验客户门店名称是否已经重复
                if (ExistsByName(entity.Shop_Name))
                {
                    // The name check spans every shop, not only those of entity.Customer_ID,
                    // because ExistsByName filters on Shop_Name alone. So two different customers
                    // cannot each have a shop with the same name.
                    errorMsg = "系统中已经存在名称为[" + entity.Shop_Name + "]的客户门店！";
                    return false;
                }

                //插入
                return customerShopObj.Insert(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.Add(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 批量添加客户门店信息
        /// </summary>
        /// <param name="itemList"></param>
        /// <param name="errorMsg"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public bool AddBatchlly(List<CustomerShopInfo> itemList, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The wrapper is built from DBConfig.ConnectionString with ReadCommitted
                // isolation. Each insert below must pass tran.Transaction for its row to belong to
                // this batch.
                using (TransactionWrapper tran = new TransactionWrapper())
                {
                    try
                    {
                        // Must come before the loop, since every insert hands tran.Transaction to
                        // the data layer.
                        tran.BeginTrans();

                        //批量添加
                        foreach (CustomerShopInfo entity in itemList)
                        {
                            // Unlike Add, there is no name check here. A false result is turned
                            // into an exception so it takes the same rollback path as a database
                            // error.
                            if (!customerShopObj.Insert(entity, tran.Transaction))
                            {
                                throw new Exception("添加失败！");
                            }
                        }

                        // Reached only after every item was inserted. With an empty itemList, the
                        // transaction is begun and completed with no rows written, and true is
                        // returned.
                        tran.Complete();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // Rollback runs before the rethrow, so rows inserted earlier in this batch
                        // are not completed. The bare throw passes the original exception on for
                        // the outer catch to wrap.
                        tran.Rollback();
                        throw;
                    }
                    finally
                    {
                        tran.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.AddBatchlly(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除客户门店信息（根据客户ID）
        /// </summary>
        /// <param name="rID"></param>
        /// <param name="errorMsg"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public bool DeleteByCustomerID(int rID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The argument is a customer ID. The result is true when at least one of that
                // customer's shops was deleted, e.g. three shops give three rows and true, while a
                // customer with no shops gives false, not an error.
                return customerShopObj.DeleteByCustomerID(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.DeleteByCustomerID(...):" + ex.Message);
            }   
        }

        /// <summary>
        /// 修改客户门店信息
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="oldName"></param>
        /// <param name="errorMsg"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public bool Update(CustomerShopInfo entity, string oldName, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                //验证名称是否已经重复
                if (entity.Shop_Name != oldName && ExistsByName(entity.Shop_Name))
                {
                    // Only a changed name is checked, so saving a shop under its current name
                    // passes. A new name already held by any shop returns false with this message.
                    errorMsg = "系统中已经存在名称为[" + entity.Shop_Name + "]的客户门店！";
                    return false;
                }

                // The UPDATE sets name, phone and address by RID and leaves Customer_ID as it is,
                // so this call cannot move a shop to another customer.
                return customerShopObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据客户门店ID判断系统中是否存在客户门店信息
        /// </summary>
        /// <param name="rID"></param>
        /// <returns></returns>
        public bool ExistsByID(int rID)
        {
            try
            {
                return customerShopObj.ExistsByID(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据客户门店名称判断系统中是否存在客户门店信息
        /// </summary>
        /// <param name="shop_Name"></param>
        /// <returns></returns>
        public bool ExistsByName(string shop_Name)
        {
            try
            {
                // Exact-name lookup shared by Add and Update for the duplicate-name rule.
                return customerShopObj.ExistsByName(shop_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.ExistsByName(...):" + ex.Message);
            }    
        }

        /// <summary>
        /// 根据客户门店ID获取客户门店信息实体
        /// </summary>
        /// <param name="rID"></param>
        /// <returns></returns>
        public CustomerShopInfo GetEntity(int rID)
        {
            try
            {
                // Never null. When no row matches rID, a fresh CustomerShopInfo comes back with
                // its fields at their defaults.
                return customerShopObj.GetEntity(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetEntity(...):" + ex.Message);
            }   
        }

        /// <summary>
        /// 获取客户门店列表
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter must be a bare condition with no leading WHERE or AND; otherwise the
                // data layer throws before any query runs.
                return customerShopObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetDataList(...):" + ex.Message);
            }   
        }

        /// <summary>
        /// 获取客户门店列表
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
                // currPage and pageSize go unchanged to the stored procedure the data layer calls.
                return customerShopObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetDataList(...):" + ex.Message);
            }   
        }

        /// <summary>
        /// 获取客户门店数量
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Same filter rules as GetDataList, so one filter gives both a page of shops and
                // the total count.
                return customerShopObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetDataListCnt(...):" + ex.Message);
            }   
        }

        /// <summary>
        /// 获取客户门店列表
        /// </summary>
        /// <param name="sqlCondition"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public List<CustomerShopInfo> GetList(string sqlCondition, string orderBy)
        {
            try
            {
                // Calls the data object directly, so a failure is wrapped once with the GetList
                // prefix over the data layer's own.
                DataTable dtb = this.customerShopObj.GetDataList(sqlCondition, orderBy);
                List<CustomerShopInfo> list = this.ConvertDataTableToEntityList(dtb);

                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetList(...):" + ex.Message);
            }   
        }

        /// <summary>
        /// 获取客户门店列表
        /// </summary>
        /// <param name="currPage"></param>
        /// <param name="pageSize"></param>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public List<CustomerShopInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                DataTable dtb = this.customerShopObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<CustomerShopInfo> list = this.ConvertDataTableToEntityList(dtb);

                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetList(...):" + ex.Message);
            }   
        }
        /// <summary>
        /// 数据转换
        /// </summary>
        /// <param name="dtb"></param>
        /// <returns></returns>
        private List<CustomerShopInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            // One CustomerShopInfo per row in table order. An empty table yields an empty list.
            List<CustomerShopInfo> list = new List<CustomerShopInfo>();
            CustomerShopInfo entity = null;

            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                entity = new CustomerShopInfo();
                DataRow row = dtb.Rows[i];
                
                // DBNull columns are skipped and leave the property at its default. A column
                // missing from the table makes the row indexer throw, so the query feeding this
                // must return RID, Customer_ID, Shop_Name, Shop_Phone and Shop_Address.
                if (row["RID"] != System.DBNull.Value)
                {
                    entity.RID = Convert.ToInt32(row["RID"]);
                }
                if (row["Customer_ID"] != System.DBNull.Value)
                {
                    entity.Customer_ID = Convert.ToInt32(row["Customer_ID"]);
                }
                if (row["Shop_Name"] != System.DBNull.Value)
                {
                    entity.Shop_Name = row["Shop_Name"].ToString();
                }
                if (row["Shop_Phone"] != System.DBNull.Value)
                {
                    entity.Shop_Phone = row["Shop_Phone"].ToString();
                }
                if (row["Shop_Address"] != System.DBNull.Value)
                {
                    entity.Shop_Address = row["Shop_Address"].ToString();
                }

                list.Add(entity);
            }

            return list;
        }
    }
}
