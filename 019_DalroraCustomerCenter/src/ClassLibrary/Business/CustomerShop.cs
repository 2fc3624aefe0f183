/*
 * Gives callers a business-level entry point for customer shop records over one data-access
 * CustomerShop object. Add and Update refuse a shop name that already exists by calling
 * ExistsByName before writing. AddBatchlly inserts a list inside one TransactionWrapper
 * transaction and rolls back on the first failure. Reads either pass DataTables through or map
 * rows into CustomerShopInfo objects. Every exception is rethrown as a new Exception carrying the
 * CODE_PATH prefix, a method tag and the inner message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Dalrora.CustomerCenter.ClassLibrary.Business;
using Dalrora.CustomerCenter.ClassLibrary.Config;
using DataObj = Dalrora.CustomerCenter.ClassLibrary.DataAccess;
using Entity = Dalrora.CustomerCenter.ClassLibrary.Model.CustomerShopInfo;

namespace Dalrora.CustomerCenter.ClassLibrary.Business
{
    /// <summary>
    /// 客户门店
    /// </summary>
    public class CustomerShop
    {
        #region 基础定义

        /// <summary>
        /// 代码路径定义
        /// </summary>
        private const string CODE_PATH = "Core.CustomerShop.";

        #region 对象引用

        /// <summary>
        /// The single data-access object shared by all calls on this instance, created by the
        /// constructor.
        /// </summary>
        DataObj.CustomerShop customerShopObj = null;

        #endregion

        #region 构造函数

        public CustomerShop()
        {
            customerShopObj = new DataObj.CustomerShop();
        }

        #endregion

        #endregion

        #region 数据操作

        #region 添加数据

        /// <summary>
        /// 添加实体信息
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="errorMsg">操作失败的提示信息</param>
        /// <param name="args">参数集合</param>
        /// <returns>成功：true 失败：false</returns>
        public bool Add(Entity entity, out string errorMsg, params object[] args)
        {
            // errorMsg stays null unless the name check below fails.
            errorMsg = null;

            // The duplicate check is global across all customers. A shop called "Main" under one
            // customer blocks a second "Main" under any other customer.
            try
            {
                //*****检查是否已经存在*****
                if (ExistsByName(entity.Shop_Name))
                {
                    // On this branch nothing is written and the caller gets false together with
                    // the message.
                    errorMsg = "系统中已经存在名称为[" + entity.Shop_Name + "]的客户门店！";
                    return false;
                }

                // True when the INSERT affected at least one row; the new shop's key is not
                // returned by this path.
                return customerShopObj.Insert(entity);

            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.Add(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 添加实体信息
        /// </summary>
        /// <param name="itemList">实体对象列表</param>
        /// <param name="errorMsg">操作失败的提示信息</param>
        /// <param name="args">参数集合</param>
        /// <returns>成功：true 失败：false</returns>
        public bool AddBatchlly(List<Entity> itemList, out string errorMsg, params object[] args)
        {
            // No duplicate-name check is made in the batch path; each entity's Customer_ID must
            // already be set by the caller.
            errorMsg = null;

            try
            {               
                // The using block keeps the transaction's connection scoped to this call even if
                // BeginTrans throws.
                using (TransactionWrapper tw = new TransactionWrapper())
                {
                    try
                    {
                        // The transaction must be open before the loop, because each insert is
                        // enlisted through tw.Transaction.
                        tw.BeginTrans();

                        // An empty list skips the loop, completes the transaction and returns
                        // true.
                        foreach (Entity entity in itemList)
                        {
                            // Every insert shares one transaction. With three items where the
                            // third fails, the catch rolls back and the first two rows are not
                            // kept.
                            if (!customerShopObj.Insert(entity,tw.Transaction))
                            {
                                // A false from the data layer is turned into an exception so that
                                // it reaches the rollback path just like a database error.
                                throw new Exception("添加失败！");
                            }
                        }

                        //完成事务
                        tw.Complete();

                        // Reached only after every item was inserted and Complete was called.
                        return true;
                    }
                    catch(Exception)
                    {
                        //回滚事务
                        tw.Rollback();
                        // The exception is rethrown after rollback so the outer catch can add its
                        // prefix.
                        throw;
                    }
                    finally
                    {
                        //释放事务连接
                        tw.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // A data-layer failure surfaces as
                // "Core.CustomerShop.CustomerShop.AddBatchlly(...):DAL.CustomerShop.CustomerShop.Insert(...):<database
                // message>".
                throw new Exception(CODE_PATH + "CustomerShop.AddBatchlly(...):" + ex.Message);
            }
        }
        #endregion

        #region 删除数据

        /// <summary>
        /// 删除与指定客户相关的客户门店
        /// </summary>
        public bool DeleteByCustomerID(int rID, out string errorMsg, params object[] args)
        {
            errorMsg = null;

            try
            {
                // Removes every shop whose Customer_ID equals rID. A customer with no shops gives
                // false, not an error.
                return customerShopObj.DeleteByCustomerID(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.DeleteByCustomerID(...):" + ex.Message);
            }
        }

        #endregion

        #region 修改数据

        /// <summary>
        /// 修改实体信息
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="errorMsg">操作失败的提示信息</param>
        /// <param name="args">参数集合</param>
        /// <returns>成功：true 失败：false</returns>
        public bool Update(Entity entity, string oldName, out string errorMsg, params object[] args)
        {
            // errorMsg is filled only by the duplicate-name branch.
            errorMsg = null;

            // The name is checked only when it changed from oldName, so saving an unchanged name
            // never collides with the record itself.
            try
            {
                //*****检查是否已经存在*****

                if (entity.Shop_Name != oldName && ExistsByName(entity.Shop_Name))
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Shop_Name + "]的客户门店！";
                    return false;
                }

                // True only when a row with entity.RID was updated; Customer_ID is rewritten too,
                // so a shop can move to another customer.
                return customerShopObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.Update(...):" + ex.Message);
            }
        }

        #endregion

        #endregion

        #region 取得数据

        #region 检查实体信息是否存在
        /// <summary>
        /// 检查实体信息是否存在。
        /// </summary>
        /// <returns>存在：true 不存在：false</returns>
        public bool ExistsByID(int rID)
        {
            try
            {
                // Reports whether any shop row has this RID.
                return customerShopObj.ExistsByID(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检查实体信息是否存在
        /// </summary>
        /// <returns>存在：true 不存在：false</returns>
        public bool ExistsByName(string shop_Name)
        {
            try
            {
                // Exact match on Shop_Name across all customers.
                return customerShopObj.ExistsByName(shop_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.ExistsByName(...):" + ex.Message);
            }
        }

        #endregion

        #region 取得实体对象

        /// <summary>
        /// 取得实体对象。
        /// </summary>
        /// <param name="rID">ID</param>
        /// <returns>实体</returns>
        public Entity GetEntity(int rID)
        {
            try
            {
                // No match yields an empty CustomerShopInfo with RID 0, not null.
                return customerShopObj.GetEntity(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetEntity(...):" + ex.Message);
            }
        }

        #endregion

        #region 取得数据集

        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <param name="sqlFilter">条件</param>
        /// <param name="orderBy">排序</param>
        /// <returns>数据集</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // The filter is a condition without a leading WHERE or AND; the data layer throws
                // otherwise.
                return customerShopObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Paging values go unchanged to the stored procedure used by the data layer.
                return customerShopObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 取得数据集数
        /// </summary>
        /// <param name="sqlFilter">条件</param>
        /// <returns>数据集数</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Counts rows under the same filter rules as the list methods.
                return customerShopObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetDataListCnt(...):" + ex.Message);
            }
        }

        #endregion

        #region 取得实体列表集

        /// <summary>
        /// 取得哈希列表集
        /// </summary>
        /// <param name="sqlCondition">条件</param>
        /// <param name="orderBy">排序</param>
        /// <returns>哈希列表集</returns>
        public List<Entity> GetList(string sqlCondition, string orderBy)
        {
            try
            {
                // Converts the unpaged result into entities.
                DataTable dtb = customerShopObj.GetDataList(sqlCondition, orderBy);

                List<Entity> entityList = ConvertDataTableToEntityList(dtb);
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 取得哈希列表集
        /// </summary>
        public List<Entity> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Converts one page of the result into entities.
                DataTable dtb = customerShopObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);

                List<Entity> entityList = ConvertDataTableToEntityList(dtb);
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 将数据集转化成哈希列表集
        /// </summary>
        /// <param name="dtb">数据集</param>
        /// <returns>哈希列表集</returns>
        private List<Entity> ConvertDataTableToEntityList(DataTable dtb)
        {
            // An empty table gives an empty list.
            List<Entity> entityList = new List<Entity>();
            Entity entity = null;
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                entity = new Entity();
                DataRow dataRow = dtb.Rows[i];
                // DBNull columns are skipped and their properties keep their defaults, 0 or null.
                // A column missing from the table makes the DataRow indexer throw.
                if (dataRow["RID"] != DBNull.Value)
                {
                    entity.RID = Convert.ToInt32(dataRow["RID"]);
                }
                if (dataRow["Customer_ID"] != DBNull.Value)
                {
                    entity.Customer_ID = Convert.ToInt32(dataRow["Customer_ID"]);
                }
                if (dataRow["Shop_Name"] != DBNull.Value)
                {
                    entity.Shop_Name = dataRow["Shop_Name"].ToString();
                }
                if (dataRow["Shop_Phone"] != DBNull.Value)
                {
                    entity.Shop_Phone = dataRow["Shop_Phone"].ToString();
                }
                if (dataRow["Shop_Address"] != DBNull.Value)
                {
                    entity.Shop_Address = dataRow["Shop_Address"].ToString();
                }
                // Output order matches the table's row order.
                entityList.Add(entity);
            }

            return entityList;
        }

        #endregion

        #endregion

    }
}
