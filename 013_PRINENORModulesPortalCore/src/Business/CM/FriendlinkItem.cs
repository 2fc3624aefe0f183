/*
 * Acts as the business-layer facade for friend-link items. It forwards calls to one
 * DataAccess.CM.FriendlinkItem instance and rethrows exceptions with a "Core.FriendlinkItem."
 * prefix. Before inserting, Add overwrites Order_Index with a DBUtils.GetMaxValue lookup over the
 * whole FriendLinkItems table. Delete first calls ClearResources, which reads the record to get
 * its image file name under the configured friend-link folder and removes that file; only then is
 * the row deleted. The list methods return either raw DataTables or entity lists built row by row
 * through the data-access converter.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using PRINENOR.Modules.Portal.Core.Models.CM;
using PRINENOR.Modules.Portal.Core.DataAccess;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Modules.Portal.Core.DataAccess.CM;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.Core.Business.CM
{
    public class FriendlinkItem
    {
        /// <summary>
        /// Most rethrown messages in this class repeat the class name after this prefix, as in
        /// "Core.FriendlinkItem.FriendlinkItem.Add(...):". GetTopXDataList and the two converters
        /// use the shorter form without the repeat.
        /// </summary>
        private const string CODE_PATH = "Core.FriendlinkItem.";

        /// <summary>
        /// This single data-access instance, created in the constructor, is the only state the
        /// object holds.
        /// </summary>
        private DataAccess.CM.FriendlinkItem friendlinkItemObj;
        
        public FriendlinkItem()
        {
             friendlinkItemObj = new DataAccess.CM.FriendlinkItem();
        }
        
        /// <summary>
		/// 新增一项数据
		/// </summary>
        public bool Add(FriendlinkItemInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
			try
			{
                // No filter is passed, so the lookup spans every friend link, unlike the
                // NavMenuItem version, which is scoped by site and item type. Any Order_Index set
                // by the caller is overwritten.
                entity.Order_Index = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "FriendLinkItems", "Order_Index", true);

                // The insert runs after Order_Index is assigned, so the new row stores the
                // computed value.
                return friendlinkItemObj.Insert(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.Add(...):" + ex.Message);
            }
        }

        /// <summary>
		/// 删除指定一项数据
		/// </summary>
        public bool Delete(int linkItem_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
			try 
			{
                // This call must come before the row delete, because ClearResources looks the
                // record up to learn its image file name. Its bool result is not checked: the row
                // is still deleted when the record is missing or the file could not be removed,
                // and errorMsg then keeps that message even if the delete succeeds.
                ClearResources(linkItem_ID, out errorMsg);
                return friendlinkItemObj.Delete(linkItem_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 清除附加资源文件
        /// </summary>
        public bool ClearResources(int linkItem_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // A null entity and an entity with LinkItem_ID 0 are both treated as "not found".
                // In either case the method returns false with a message instead of throwing.
                FriendlinkItemInfo entity = friendlinkItemObj.GetEntity(linkItem_ID);
                if (entity == null || entity.LinkItem_ID == 0)
                {
                    errorMsg = "数据库记录不存在！";
                    return false;
                }

                // The path is the physical friend-link root, then a backslash, then the stored
                // image name; for example, root R and image a.png give R\a.png. An empty image
                // name leaves only the folder path, which File.Exists reports as false for a
                // directory, so nothing is deleted.
                string srcFile = Config.ResourceConfig.GetFriendlinkPhyRootFolder() + @"\" + entity.LinkItem_Image;

                //执行删除操作
                try
                {
                    // A missing file is not an error, and the method still returns true.
                    if (File.Exists(srcFile))
                    {
                        FSHelper.DeleteFile(srcFile);
                    }

                    return true;
                }
                catch (Exception e)
                {
                    // File-system failures are reported through errorMsg and a false result. The
                    // outer wrapping catch handles only the record lookup and the path building.
                    errorMsg = e.Message;
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.ClearResources(...):" + ex.Message);
            }
        }

        /// <summary>
		/// 更新一项数据
		/// </summary>
        public bool Update(FriendlinkItemInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                return friendlinkItemObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新指定一项的状态
        /// </summary>
        public bool UpdateStatus(string key, string value)
        {
            try
            {
                return friendlinkItemObj.UpdateStatus(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.UpdateStatus(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新指定一项的图片地址
        /// </summary>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                // Only the stored image value changes here, and no file on disk is deleted by this
                // call.
                return friendlinkItemObj.UpdateImage(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.UpdateImage(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更改指定一项的顺序
        /// </summary>
        public bool UpdateOrderIndex(int RID, int orderIndex)
        {
            try
            {
                return friendlinkItemObj.UpdateOrderIndex(RID, orderIndex);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.UpdateOrderIndex(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据主键ID获取数据实体
        /// </summary>
        public FriendlinkItemInfo GetEntity(int linkItem_ID)
        {
            try
            {
                return friendlinkItemObj.GetEntity(linkItem_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
		/// 根据查询和排序条件获取实体
		/// </summary>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                return friendlinkItemObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取分页数据
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                return friendlinkItemObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据查询和排序条件获取符合条件的记录数 
        /// </summary>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                return friendlinkItemObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
		/// 根据查询和排序条件获取实体列表
		/// </summary>
        public List<FriendlinkItemInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // This shares the query with GetDataList and then maps each row through the helper
                // below, so filter and order match exactly.
                DataTable dtb = friendlinkItemObj.GetDataList(sqlFilter, orderBy);
                List<FriendlinkItemInfo> entityList = ConvertDataTableToEntityList(dtb);
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据查询和排序条件获取实体列表
        /// </summary>
        public List<FriendlinkItemInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // This applies the same conversion, but only to the single page that the paged
                // query returns.
                DataTable dtb = friendlinkItemObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<FriendlinkItemInfo> entityList = ConvertDataTableToEntityList(dtb);
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据查询和排序条件获取最前面topNum条记录 
        /// </summary>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                return friendlinkItemObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                // This message leaves out the repeated class name that the other methods here
                // include.
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }

        /// <summary>
		/// 将DataTable转换为实体列表
		/// <summary>
		private List<FriendlinkItemInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            try
            {
                // An empty table gives an empty list rather than null.
                List<FriendlinkItemInfo> list = new List<FriendlinkItemInfo>();
                FriendlinkItemInfo entity = null;
                // Rows are mapped in table order, so the sort from orderBy is kept.
                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    entity = new FriendlinkItemInfo();
                    DataRow dr = dtb.Rows[i];
                    // The entity converted from this row replaces the placeholder created just
                    // above.
                    entity = friendlinkItemObj.ConvertDataRowToEntity(dr);
                    list.Add(entity);
                }
                return list;
            }
            catch (Exception ex)
            {
                // One row that fails to convert aborts the whole list, so callers never receive a
                // partial result.
                throw new Exception(CODE_PATH + "ConvertDataTableToEntityList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 将数据行转换为实体
        /// </summary>
        public FriendlinkItemInfo ConvertDataRowToEntity(DataRow row)
        {
            try
            {
                // This is exposed for callers that already hold a single DataRow.
                return friendlinkItemObj.ConvertDataRowToEntity(row);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataRowToEntity(...):" + ex.Message);
            }
        }
    }
}
