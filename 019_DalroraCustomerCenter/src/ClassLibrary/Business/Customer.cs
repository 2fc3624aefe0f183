/*
 * Gives callers a business-level entry point for customer records. Every public method forwards to
 * the single data-access Customer object made in the constructor. Any exception is rethrown as a
 * new Exception whose text is the CODE_PATH prefix, a method tag and the inner message. Update
 * checks for a duplicate name through ExistsByName before writing. The two GetList overloads fetch
 * a DataTable and map each row into CustomerInfo objects with ConvertDataTableToEntityList.
 * errorMsg is set only by Update's duplicate check; the other methods leave it null and report
 * failure through their return value or an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Dalrora.CustomerCenter.ClassLibrary.Business;
using Dalrora.CustomerCenter.ClassLibrary.Config;
using DataObj = Dalrora.CustomerCenter.ClassLibrary.DataAccess;
using Entity = Dalrora.CustomerCenter.ClassLibrary.Model.CustomerInfo;

namespace Dalrora.CustomerCenter.ClassLibrary.Business
{
    /// <summary>
    /// 客户
    /// </summary>
    public class Customer
    {
        #region 基础定义

        /// <summary>
        /// 代码路径定义
        /// </summary>
        private const string CODE_PATH = "Core.Stat.";

        #region 对象引用

        /// <summary>
        /// The one data-access object behind every method; each Business.Customer instance gets its
        /// own from the constructor, and all calls on that instance share it.
        /// </summary>
        DataObj.Customer customerObj = null;

        #endregion

        #region 构造函数

        public Customer()
        {
            customerObj = new DataObj.Customer();
        }

        #endregion

        #endregion

        #region 数据操作

        #region 添加数据

        /// <summary>
        /// 添加实体信息
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="customerID">实体ID</param>
        /// <param name="errorMsg">操作失败的提示信息</param>
        /// <param name="args">参数集合</param>
        /// <returns>成功：true 失败：false</returns>
        public bool Add(Entity entity, out int customerID, out string errorMsg, params object[] args)
        {

            // Out parameters must be assigned before any return or throw; customerID stays 0
            // unless the insert hands back a positive key.
            customerID = 0;
            errorMsg = null;

            try
            {

                // No duplicate-name check is made on this path; the data layer's result and the
                // new key go straight back to the caller.
                return customerObj.Insert(entity, out customerID);

            }
            catch (Exception ex)
            {
                // Only the message text is carried over and no inner exception is attached, so a
                // failure reads like "Core.Stat.Stat.Add(...):DAL.Stat.Stat.Insert(...):<database
                // message>".
                throw new Exception(CODE_PATH + "Stat.Add(...):" + ex.Message);
            }
        }

        #endregion

        #region 删除数据
        /// <summary>
        /// 删除实体信息
        /// </summary>
        /// <param name="rID">实体ID</param>
        /// <param name="errorMsg">操作失败的提示信息</param>
        /// <param name="args">参数集合</param>
        /// <returns>成功：true 失败：false</returns>
        public bool Delete(int rID, out string errorMsg, params object[] args)
        {
            errorMsg = null;

            try
            {
                // True only when at least one row with this RID was removed; an unknown ID gives
                // false with errorMsg still null.
                return customerObj.Delete(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.Delete(...):" + ex.Message);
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
            errorMsg = null;

            // The name check runs only when the name changed. Renaming "A" to "B" queries
            // ExistsByName("B"), while saving "A" with oldName "A" skips the query, so a record is
            // never flagged as a duplicate of itself. The comparison is ordinal, so "abc" against
            // "ABC" also triggers the lookup.
            try
            {
                //*****检查是否已经存在*****
                if (entity.Customer_Name != oldName && ExistsByName(entity.Customer_Name))
                {
                    // This is the only branch that fills errorMsg. A false returned by the update
                    // itself leaves errorMsg null, which lets callers tell the two failures apart.
                    errorMsg = "系统中已经存在名称为[" + entity.Customer_Name + "]的客户信息！";
                    return false;
                }

                // True only when the UPDATE matched a row with entity.RID.
                return customerObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.Update(...):" + ex.Message);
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
                // Reports whether any row has this RID.
                return customerObj.ExistsByID(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检查实体信息是否存在
        /// </summary>
        /// <returns>存在：true 不存在：false</returns>
        public bool ExistsByName(string customer_Name)
        {
            try
            {
                // Exact-match query on the name; Update relies on it for duplicate detection.
                return customerObj.ExistsByName(customer_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Finds a customer matching both name and site URL. It returns true and that row's RID in
        /// customerID, or false with customerID 0; with several matches the first row read wins.
        /// </summary>
        public bool ExistsByNameAndHostUrl(string customer_Name, string customer_SiteUrl, out int customerID)
        {
            try
            {
                return customerObj.ExistsByNameAndHostUrl(customer_Name, customer_SiteUrl, out customerID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.ExistsByNameAndHostUrl(...):" + ex.Message);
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
                // When no row matches, the result is an empty CustomerInfo with RID 0 rather than
                // null.
                return customerObj.GetEntity(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetEntity(...):" + ex.Message);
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
                // sqlFilter is a bare condition fragment; the data layer throws if it starts with
                // WHERE or AND.
                return customerObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Paging is passed through to the data layer's stored procedure unchanged.
                return customerObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetDataList(...):" + ex.Message);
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
                // Takes the same filter rules as GetDataList, so the count can be paired with the
                // paged list.
                return customerObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetDataListCnt(...):" + ex.Message);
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
                // Uses the unpaged query and then converts the rows into entities.
                DataTable dtb = customerObj.GetDataList(sqlCondition, orderBy);

                List<Entity> entityList = ConvertDataTableToEntityList(dtb);
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 取得哈希列表集
        /// </summary>
        public List<Entity> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Paged form of the same path; the entity list holds only the rows of the
                // requested page.
                DataTable dtb = customerObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);

                List<Entity> entityList = ConvertDataTableToEntityList(dtb);
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 将数据集转化成哈希列表集
        /// </summary>
        /// <param name="dtb">数据集</param>
        /// <returns>哈希列表集</returns>
        private List<Entity> ConvertDataTableToEntityList(DataTable dtb)
        {
            // An empty table yields an empty list, never null.
            List<Entity> entityList = new List<Entity>();
            Entity entity = null;
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                // A fresh entity per row, so no values leak from one row into the next.
                entity = new Entity();
                DataRow dataRow = dtb.Rows[i];
                // DBNull columns are skipped and the property keeps its default: 0 for RID, null
                // for strings, DateTime.MinValue for dates. Every named column must exist in the
                // table, or the DataRow indexer throws ArgumentException.
                if (dataRow["RID"] != DBNull.Value)
                {
                    entity.RID = Convert.ToInt32(dataRow["RID"]);
                }
                if (dataRow["Product_Type"] != DBNull.Value)
                {
                    entity.Product_Type = dataRow["Product_Type"].ToString();
                }
                if (dataRow["Customer_Name"] != DBNull.Value)
                {
                    entity.Customer_Name = dataRow["Customer_Name"].ToString();
                }
                if (dataRow["Customer_Phone"] != DBNull.Value)
                {
                    entity.Customer_Phone = dataRow["Customer_Phone"].ToString();
                }
                if (dataRow["Customer_SiteUrl"] != DBNull.Value)
                {
                    entity.Customer_SiteUrl = dataRow["Customer_SiteUrl"].ToString();
                }
                if (dataRow["Register_Date"] != DBNull.Value)
                {
                    // Convert.ToDateTime accepts the boxed DateTime that a datetime column yields.
                    entity.Register_Date = Convert.ToDateTime(dataRow["Register_Date"]);
                }
                if (dataRow["Last_Update_Date"] != DBNull.Value)
                {
                    entity.Last_Update_Date = Convert.ToDateTime(dataRow["Last_Update_Date"]);
                }

                // Row order follows the table, so any ORDER BY passed in is preserved.
                entityList.Add(entity);
            }

            return entityList;
        }

        #endregion

        #endregion
    }
}
