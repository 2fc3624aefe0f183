/*
 * Business layer for shipping ways, the delivery options that carry a Template_ID, an express
 * company code, a remark and a status. Add and Update enforce unique Way_Name values through
 * ExistsByName and report a clash with false plus errorMsg. Add also takes a new Way_ID from
 * DBUtils.GetMaxValue and copies it into Order_Index. The remaining methods hand their arguments
 * to the data-access ShippingWay object and rethrow failures as a new Exception prefixed with
 * CODE_PATH and the method name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.DataAccess;

namespace PRINENOR.Modules.Shop.Core.Business.Sale
{
    /// <summary>
    /// 配送方式业务逻辑类
    /// </summary>
    public class ShippingWay
    {
        /// <summary>
        /// Rethrown messages read "Core.ShippingWay.ShippingWay.&lt;method&gt;(...):" followed by
        /// the original message.
        /// </summary>
        private const string CODE_PATH = "Core.ShippingWay.";
        //配送方式数据访问接口对象
        PRINENOR.Modules.Shop.Core.DataAccess.Sale.ShippingWay shippingWayObj = null;

        public ShippingWay()
        {
            // The data-access object is created once per instance and used by every method.
            this.shippingWayObj = new DataAccess.Sale.ShippingWay();
        }

        #region 增、删、改方法集

        /// <summary>
        /// 添加配送方式
        /// </summary>
        /// <param name="entity">配送方式实体</param>
        /// <param name="args">操作参数集</param>
        /// <param name="errorMsg">错误提示信息</param>
        /// <returns>操作是否成功</returns>
        public bool Add(ShippingWayInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // A name already in use stops the add with false and a message naming it, and
                // nothing is inserted.
                if (this.ExistsByName(entity.Way_Name))
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Way_Name + "]的配送方式！";
                    return false;
                }

                // Way_ID is always replaced by the value DBUtils.GetMaxValue returns for the
                // prefixed ShippingWays table, whatever the caller set.
                entity.Way_ID = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "ShippingWays", "Way_ID", true);
                // Order_Index starts equal to the new Way_ID.
                entity.Order_Index = entity.Way_ID;
                return this.shippingWayObj.Insert(entity);
            }
            catch (Exception ex)
            {
                // Only the caught message text goes into the new exception.
                throw new Exception(CODE_PATH + "ShippingWay.Add(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除配送方式
        /// </summary>
        /// <param name="way_ID">配送方式ID</param>
        /// <param name="args">操作参数集</param>
        /// <param name="errorMsg">错误提示信息</param>
        /// <returns>操作是否成功</returns>
        public bool Delete(int way_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // errorMsg stays null, and the data layer's result is returned unchanged.
                return this.shippingWayObj.Delete(way_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingWay.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新配送方式
        /// </summary>
        /// <param name="entity">配送方式实体</param>
        /// <param name="args">操作参数集</param>
        /// <param name="errorMsg">错误提示信息</param>
        /// <returns>操作是否成功</returns>
        public bool Update(ShippingWayInfo entity, string oldName, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // oldName must be the name stored before the edit: if it equals the new name the
                // check is skipped, otherwise ExistsByName runs. The comparison is ordinal, so
                // changing only letter case, e.g. Express to express, still runs the check.
                if (entity.Way_Name != oldName)
                {
                    if (this.ExistsByName(entity.Way_Name))
                    {
                        errorMsg = "系统中已经存在名称为[" + entity.Way_Name + "]的配送方式！";
                        return false;
                    }
                }
                // This is reached only when the name is unchanged or not yet in use.
                return this.shippingWayObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingWay.Update(...):" + ex.Message);
            }
        }
                
        #endregion

        #region 查询方法集

        /// <summary>
        /// 判断某配送方式是否存在
        /// </summary>
        /// <param name="way_ID">配送方式ID</param>
        /// <returns>true表示存在该配送方式，否则表示不存在</returns>
        public bool ExistsByID(int way_ID)
        {
            try
            {
                // Checks by ID only. Names are checked through ExistsByName.
                return this.shippingWayObj.ExistsByID(way_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingWay.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 判断某配送方式是否存在
        /// </summary>
        /// <param name="way_Name">配送方式名称</param>
        /// <returns>true表示存在该配送方式，否则表示不存在</returns>
        public bool ExistsByName(string way_Name)
        {
            try
            {
                // Serves as the uniqueness test for Add and Update.
                return this.shippingWayObj.ExistsByName(way_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingWay.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据配送方式ID获取某个配送方式的实体
        /// </summary>
        /// <param name="way_ID">配送方式ID</param>
        /// <returns>某个配送方式的实体</returns>
        public ShippingWayInfo GetEntity(int way_ID)
        {
            try
            {
                // The returned entity comes from the data layer's own mapping, separate from
                // ConvertDataTableToEntityList below.
                return this.shippingWayObj.GetEntity(way_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingWay.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 查询配送方式的DataTable结果集
        /// </summary>
        /// <param name="sqlFilter">查询过滤条件,如：Way_Name='xxx'</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>DataTable结果集</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter and orderBy go through as raw SQL fragments.
                return this.shippingWayObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingWay.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取配送方式的分页后的DataTable结果集
        /// </summary>
        /// <param name="currPage">当前页索引</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="sqlFilter">查询过滤条件,如：Way_Name='xxx'</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>支持分页的DataTable结果集</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Paging arguments are handed on as given.
                return this.shippingWayObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingWay.GetDataList(...):" + ex.Message);
            }

        }
        
        /// <summary>
        /// 查询配送方式的记录数
        /// </summary>
        /// <param name="sqlFilter">查询过滤条件,如：Way_Name='xxx'</param>
        /// <returns>配送方式的记录数</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // sqlFilter is a raw SQL condition, e.g. Way_Name='xxx', passed through unchanged.
                return this.shippingWayObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingWay.GetDataListCnt(...):" + ex.Message);
            }
        }
        
        public List<ShippingWayInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // Runs the unpaged query, then maps it row by row in table order.
                DataTable dtb = this.shippingWayObj.GetDataList(sqlFilter, orderBy);
                List<ShippingWayInfo> entityList = ConvertDataTableToEntityList(dtb);
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingWay.GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取分页后的，支持类型转换的集合
        /// </summary>
        /// <param name="currPage">当前页索引</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="sqlFilter">查询过滤条件,如：Way_Name='xxx'</param>
        /// <returns>分页后的，支持类型转换的集合</returns>
        public List<ShippingWayInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Runs the paged query, and only the requested page is mapped.
                DataTable dtb = this.shippingWayObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<ShippingWayInfo> entityList = ConvertDataTableToEntityList(dtb);
                return entityList;
            }
            catch (Exception ex)
            {
                // Column or conversion errors from the mapper reach this catch without a prefix of
                // their own.
                throw new Exception(CODE_PATH + "ShippingWay.GetList(...):" + ex.Message);
            }
        }
        
        /// <summary>
        /// 将DataTable结果集转换为List<Model>集合
        /// </summary>
        /// <param name="dtb">DataTable结果集</param>
        /// <returns>List<Model>集合</returns>
        private List<ShippingWayInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            // Builds one entity per row in table order. An empty table gives an empty list.
            List<ShippingWayInfo> entityList = new List<ShippingWayInfo>();
            ShippingWayInfo entity = null;
            for (int rowIndex = 0; rowIndex < dtb.Rows.Count; rowIndex++)
            {
                entity = new ShippingWayInfo();
                DataRow row = dtb.Rows[rowIndex];
                // Every listed column must exist in the table, or the DataRow indexer throws
                // ArgumentException. A DBNull value just leaves the field as the new entity holds
                // it.
                if (row["Way_ID"] != DBNull.Value)
                {
                    entity.Way_ID = Convert.ToInt32(row["Way_ID"]);
                }
                if (row["Way_Name"] != DBNull.Value)
                {
                    entity.Way_Name = row["Way_Name"].ToString();
                }
                if (row["Order_Index"] != DBNull.Value)
                {
                    entity.Order_Index = Convert.ToInt32(row["Order_Index"]);
                }
                if (row["Template_ID"] != DBNull.Value)
                {
                    // Template_ID is read as Int32, the same column name ShippingFeeTemplate uses
                    // for its key.
                    entity.Template_ID = Convert.ToInt32(row["Template_ID"]);
                }
                if (row["ExpressCompany_Code"] != DBNull.Value)
                {
                    entity.ExpressCompany_Code = row["ExpressCompany_Code"].ToString();
                }
                if (row["Way_Remark"] != DBNull.Value)
                {
                    entity.Way_Remark = row["Way_Remark"].ToString();
                }
                // Status and the other text columns are copied with ToString, so their stored form
                // is kept as text without parsing.
                if (row["Status"] != DBNull.Value)
                {
                    entity.Status = row["Status"].ToString();
                }
                // A row whose columns are all DBNull still adds an entity.
                entityList.Add(entity);
            }
            return entityList;
        }

        #endregion
    }

}
