/*
 * Manages individual friend-link items and delegates storage to the data-access FriendlinkItem
 * held in friendlinkItemObj. Add makes no duplicate check and only sets Order_Index from
 * DBUtils.GetMaxValue over the Order_Index column of the prefixed FriendLinkItems table; Update
 * sends the entity unchanged. Delete first runs ClearResources to remove the item's image file
 * under the friend-link root folder, then deletes the row. Row-to-entity mapping is not done in
 * this class: list conversion and ConvertDataRowToEntity both use the data layer's converter, so
 * column handling lives there. Failures are rethrown as new Exceptions whose messages carry
 * CODE_PATH and the method name.
 */
using System;
using System.Data;
using System.Collections.Generic;
using PRINENOR.Modules.Shop.Core.DataAccess.CM;
using PRINENOR.Modules.Shop.Core.Models.CM;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;
using FriendlinkItemInfo = PRINENOR.Modules.Portal.Core.Models.CM.FriendlinkItemInfo;


namespace PRINENOR.Modules.Shop.Core.Business.CM
{
    /// <summary>
    /// 友情链接
    /// </summary>
    public class FriendlinkItem
    {
        /// <summary>
        /// Used as a prefix in two forms: most methods add "FriendlinkItem." after it, while
        /// GetTopXDataList and the converters append only their own name, for example
        /// "Core.FriendlinkItem.GetTopXDataList(...):".
        /// </summary>
        private const string CODE_PATH = "Core.FriendlinkItem.";
        /// <summary>
        /// Created once per instance; all reads, writes and row mapping in this class pass through
        /// it.
        /// </summary>
        private PRINENOR.Modules.Shop.Core.DataAccess.CM.FriendlinkItem friendlinkItemObj;

        public FriendlinkItem()
        {
            friendlinkItemObj = new PRINENOR.Modules.Shop.Core.DataAccess.CM.FriendlinkItem();
        }

        #region Create&Delete&Update

        public bool Add(FriendlinkItemInfo entity, out string errorMsg, params object[] args)
        {
            // The args parameter is not read, and errorMsg is never set to a message on this path.
            errorMsg = null;
            try
            {
                // Only Order_Index is assigned here, so a new item takes its sort position from
                // the Order_Index column rather than from an ID. LinkItem_ID is left as the caller
                // set it, and no duplicate check is made at this level.
                entity.Order_Index = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "FriendLinkItems", "Order_Index", true);
                return friendlinkItemObj.Insert(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.Add(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 删除FriendlinkItem
        /// </summary>
        /// <param name="linkItem_ID"></param>
        /// <param name="errorMsg"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public bool Delete(int linkItem_ID, out string errorMsg, params object[] args)
        {
            // Unlike FriendlinkCategory.Delete there is no child check. The boolean that
            // ClearResources returns is not inspected, so the row is deleted even when the lookup
            // or the file delete failed; errorMsg then keeps that message while the method may
            // return true.
            errorMsg = null;
            try
            {
                //1.清理文件
                this.ClearResources(linkItem_ID, out errorMsg);
                //2.删除数据库记录
                return friendlinkItemObj.Delete(linkItem_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 清理资源
        /// </summary>
        /// <param name="linkItem_ID"></param>
        /// <param name="errorMsg"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public bool ClearResources(int linkItem_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                FriendlinkItemInfo entity = friendlinkItemObj.GetEntity(linkItem_ID);
                // A null entity or a LinkItem_ID of 0 counts as "no record", giving false and a
                // message with no file touched.
                if (entity == null || entity.LinkItem_ID == 0)
                {
                    errorMsg = "数据库记录不存在！";
                    return false;
                }

                // The path joins ResourceConfig's friend-link physical root and the stored
                // LinkItem_Image name with a backslash; for example, "logo.png" becomes root +
                // "\logo.png".
                string img = ResourceConfig.GetFriendlinkPhyRootFolder() + "\\" + entity.LinkItem_Image;

                // File-system errors become false plus the exception text in errorMsg. Only
                // failures in the record lookup reach the outer catch.
                try
                {
                    if (System.IO.File.Exists(img))
                    {
                        FSHelper.DeleteFile(img);
                    }

                    // A file that is already absent still gives true, so repeated clean-up of the
                    // same item does not fail.
                    return true;
                }
                catch (Exception ex)
                {
                    errorMsg = ex.Message;
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.ClearResources(...):" + ex.Message);
            }
        }

        public bool Update(FriendlinkItemInfo entity, out string errorMsg, params object[] args)
        {
            // Unlike the category classes there is no name check; the whole entity goes to the
            // data layer with its own LinkItem_ID.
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
        /// 根据主键更新链接状态
        /// </summary>
        /// <param name="key">链接编号</param>
        /// <returns>执行结果</returns>
        public bool UpdateStatus(string key, string value)
        {
            try
            {
                // The key and value strings are handed over unchanged; no parsing or validation
                // happens here.
                return friendlinkItemObj.UpdateStatus(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.UpdateStatus(...):" + ex.Message);
            }
        }

        public bool UpdateImage(string key, string value)
        {
            try
            {
                // Only the stored image value is changed through the data layer; the previously
                // referenced file is not removed by this method.
                return friendlinkItemObj.UpdateImage(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.UpdateImage(...):" + ex.Message);
            }
        }
        public bool UpdateOrderIndex(int RID, int orderIndex)
        {
            try
            {
                // RID and orderIndex pass straight through; no other item's Order_Index is shifted
                // here.
                return friendlinkItemObj.UpdateOrderIndex(RID, orderIndex);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.UpdateOrderIndex(...):" + ex.Message);
            }
        }
        #endregion

        #region Select

        /// <summary>
        /// 选取指定的FriendlinkItem
        /// </summary>
        /// <param name="linkItem_ID"></param>
        /// <returns></returns>
        public FriendlinkItemInfo GetEntity(int linkItem_ID)
        {
            try
            {
                // Pure pass-through apart from the prefixed rethrow.
                return friendlinkItemObj.GetEntity(linkItem_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 选取FriendlinkItem列表DataTable
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter and orderBy are passed on as raw text to the data layer's query.
                return friendlinkItemObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 选取FriendlinkItem列表DataTable--支持分页
        /// </summary>
        /// <param name="currPage">当前页：从1开始</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // currPage starts at 1; paging is done in the data layer.
                return friendlinkItemObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 选取FriendlinkItem个数
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // FriendlinkCategory.Delete calls this with a "Category_ID=<id>" filter to decide
                // whether a category may be removed.
                return friendlinkItemObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.GetDataListCnt(...):" + ex.Message);
            }     
        }



        /// <summary>
        /// 选取FriendlinkItem列表
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public List<FriendlinkItemInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // The rows are converted through the private converter, which wraps its own
                // failures, so errors here can carry two prefixes.
                DataTable dtb = friendlinkItemObj.GetDataList(sqlFilter, orderBy);
                List<FriendlinkItemInfo> list = this.ConvertDataTableToEntityList(dtb);
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.GetList(...):" + ex.Message);
            }

        }

        /// <summary>
        /// 选取FriendlinkItem列表--支持分页
        /// </summary>
        /// <param name="currPage">当前页：从1开始</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public List<FriendlinkItemInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Same mapping as the unpaged GetList, applied only to the rows of the requested
                // page.
                DataTable dtb = friendlinkItemObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<FriendlinkItemInfo> list = this.ConvertDataTableToEntityList(dtb);
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkItem.GetList(...):" + ex.Message);
            }

        }


        /// <summary>
        /// 查询小于等于topNum的数据
        /// </summary>
        /// <param name="topNum"></param>
        /// <param name="sqlFilter">满足的条件</param>
        /// <param name="orderBy">排序列</param>
        /// <returns></returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                // Returns rows as a DataTable with no entity mapping; topNum, sqlFilter and
                // orderBy go unchanged to the data layer.
                return friendlinkItemObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }


        #endregion

        #region 功能函数

        /// <summary>
        /// 数据表对象转换成实体列表对象
        /// </summary>
        /// <param name="dtb"></param>
        /// <returns></returns>
        private List<FriendlinkItemInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            try
            {
                // Builds one entity per row in table order; an empty table yields an empty list.
                List<FriendlinkItemInfo> list = new List<FriendlinkItemInfo>();
                FriendlinkItemInfo entity = null;
                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    entity = new FriendlinkItemInfo();
                    DataRow row = dtb.Rows[i];
                    // Each row's entity comes from the data layer's ConvertDataRowToEntity, the
                    // same mapping that the public ConvertDataRowToEntity below exposes, so
                    // columns are handled in one place.
                    entity = friendlinkItemObj.ConvertDataRowToEntity(row);

                    list.Add(entity);
                }

                return list;
            }
            catch (Exception ex)
            {
                // When called from GetList, a failure carries both prefixes, for example
                // "Core.FriendlinkItem.FriendlinkItem.GetList(...):Core.FriendlinkItem.ConvertDataTableToEntityList(...):...".
                throw new Exception(CODE_PATH + "ConvertDataTableToEntityList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 数据表行对象转换成实体对象
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public FriendlinkItemInfo ConvertDataRowToEntity(DataRow row)
        {
            try
            {
                // Lets callers that hold a single DataRow, for example from GetDataList or
                // GetTopXDataList, get the same entity that GetList would produce for that row.
                return friendlinkItemObj.ConvertDataRowToEntity(row);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataRowToEntity(...):" + ex.Message);
            }
        }
        #endregion
    }
}
