/*
 * Acts as the business-layer facade for navigation menu items. Each public method forwards to the
 * one DataAccess.Basic.NavMenuItem instance made in the constructor, and any exception is rethrown
 * with a "Core.NavMenuItem." prefix plus the method name. Add is the only method with logic of its
 * own: before inserting, it overwrites the entity's Order_Index with a value from
 * DBUtils.GetMaxValue, looked up only over rows that share the entity's Site_Type and Item_Type.
 * The GetList overloads run the same DataTable queries as GetDataList and map each row to a
 * NavMenuItemInfo.
 */
using System;
using System.Data;
using System.Collections.Generic;
using PRINENOR.Modules.Portal.Core.Models.Basic;
using PRINENOR.Modules.Portal.Core.DataAccess;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Modules.Portal.Core.DataAccess.Basic;

namespace PRINENOR.Modules.Portal.Core.Business.Basic
{
    public class NavMenuItem
    {
        /// <summary>
        /// Every rethrown message starts with this text, followed by the method name. For example,
        /// a failure in Delete reads "Core.NavMenuItem.Delete(...):" plus the inner exception's
        /// message.
        /// </summary>
        private const string CODE_PATH = "Core.NavMenuItem.";

        /// <summary>
        /// This one data-access instance is shared by every method of this object, and the class
        /// holds no other state.
        /// </summary>
        private DataAccess.Basic.NavMenuItem navMenuItemObj;
        
        public NavMenuItem()
        {
             navMenuItemObj = new DataAccess.Basic.NavMenuItem();
        }
        
        /// <summary>
		/// 新增一项数据
		/// </summary>
        public bool Add(NavMenuItemInfo entity, out string errorMsg, params object[] args)
        {
            // An out parameter must be assigned on every path. No later step in this method
            // changes it, so callers of Add always receive null here and learn of failure from the
            // return value or an exception.
            errorMsg = null;
			try
			{
                // The caller's Order_Index is discarded and replaced. The filter limits the lookup
                // to one Site_Type/Item_Type group, and both values are quoted through
                // EscapeSqlValue. For Site_Type "a'b" and Item_Type "top", the filter becomes
                // Site_Type='a''b' AND Item_Type='top'.
                entity.Order_Index = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "NavMenuItems", "Order_Index", "Site_Type='" + EscapeSqlValue(entity.Site_Type) + "' AND Item_Type='" + EscapeSqlValue(entity.Item_Type) + "'", true);

                // The insert runs only after Order_Index is set, so the stored row carries the
                // computed value rather than the one the caller passed in.
                return navMenuItemObj.Insert(entity);
            }
            catch (Exception ex)
            {
                // Only the inner exception's message is copied into the new exception's text, and
                // no InnerException is attached. Callers therefore see a single flattened message
                // string.
                throw new Exception(CODE_PATH + "Add(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // A null value becomes an empty string, and then each single quote is doubled so the
            // value stays inside one SQL string literal. For example, O'Neil becomes O''Neil.
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
		/// 删除指定一项数据
		/// </summary>
        public bool Delete(int rID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
			try 
			{
                return navMenuItemObj.Delete(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Delete(...):" + ex.Message);
            }
        }

        /// <summary>
		/// 更新一项数据
		/// </summary>
        public bool Update(NavMenuItemInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                return navMenuItemObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新指定一项的状态
        /// </summary>
        public bool UpdateStatus(int RID, string newStatus)
        {
            try
            {
                return navMenuItemObj.UpdateStatus(RID, newStatus);
            }
            catch (Exception ex)
            {
                // This message repeats the class name after the prefix, giving
                // "Core.NavMenuItem.NavMenuItem.UpdateStatus(...):" followed by the inner message.
                throw new Exception(CODE_PATH + "NavMenuItem.UpdateStatus(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更改指定一项的顺序
        /// </summary>
        public bool UpdateOrderIndex(int RID, int orderIndex)
        {
            try
            {
                return navMenuItemObj.UpdateOrderIndex(RID, orderIndex);
            }
            catch (Exception ex)
            {
                // This uses the same doubled-name form as UpdateStatus.
                throw new Exception(CODE_PATH + "NavMenuItem.UpdateOrderIndex(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检查指定一项是否存在
        /// </summary>
        public bool ExistsByID(int rID)
        {
            try
            {
                return navMenuItemObj.ExistsByID(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检查指定一项是否已存在
        /// </summary>
        public bool ExistsByName(string item_Name)
        {
            try
            {
                return navMenuItemObj.ExistsByName(item_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据主键ID获取数据实体
        /// </summary>
        public NavMenuItemInfo GetEntity(int rID)
        {
            try
            {
                return navMenuItemObj.GetEntity(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
		/// 根据查询和排序条件获取实体
		/// </summary>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                return navMenuItemObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取分页数据
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                return navMenuItemObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据查询和排序条件获取符合条件的记录数 
        /// </summary>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                return navMenuItemObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
		/// 根据查询和排序条件获取实体列表
		/// </summary>
        public List<NavMenuItemInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // GetList reuses the unpaged DataTable query, so its filtering and ordering match
                // GetDataList(sqlFilter, orderBy) exactly.
                DataTable dtb = navMenuItemObj.GetDataList(sqlFilter, orderBy);
                // Rows are turned into entities by the private helper below, which relies on the
                // data-access converter.
                List<NavMenuItemInfo> entityList = ConvertDataTableToEntityList(dtb);
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据查询和排序条件获取实体列表
        /// </summary>
        public List<NavMenuItemInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // This applies the same conversion as the unpaged GetList, but only to the single
                // page of rows that the paged query returns.
                DataTable dtb = navMenuItemObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<NavMenuItemInfo> entityList = ConvertDataTableToEntityList(dtb);
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据查询和排序条件获取最前面topNum条记录 
        /// </summary>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                return navMenuItemObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }

        /// <summary>
		/// 将DataTable转换为实体列表
		/// <summary>
		private List<NavMenuItemInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            try
            {
                // An empty table yields an empty list, not null.
                List<NavMenuItemInfo> list = new List<NavMenuItemInfo>();
                NavMenuItemInfo entity = null;
                // Rows are mapped in table order, so the list keeps whatever order orderBy
                // produced.
                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    entity = new NavMenuItemInfo();
                    DataRow dr = dtb.Rows[i];
                    // The data-access converter builds the entity for this row and replaces the
                    // instance created two lines above.
                    entity = navMenuItemObj.ConvertDataRowToEntity(dr);
                    list.Add(entity);
                }
                return list;
            }
            catch (Exception ex)
            {
                // A failure on any row abandons the whole conversion, so no partial list is
                // returned.
                throw new Exception(CODE_PATH + "ConvertDataTableToEntityList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 将数据行转换为实体
        /// </summary>
        public NavMenuItemInfo ConvertDataRowToEntity(DataRow row)
        {
            try
            {
                // This is the public single-row counterpart of the helper above, for callers that
                // already hold a DataRow.
                return navMenuItemObj.ConvertDataRowToEntity(row);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataRowToEntity(...):" + ex.Message);
            }
        }
    }
}
