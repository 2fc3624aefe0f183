/*
 * Business-layer wrapper for navigation menu items that passes every operation to one data-access
 * object, created in the constructor and kept for the life of the instance. Each public method
 * forwards its arguments. Any exception is caught and rethrown as a plain Exception whose message
 * is the "Core.NavMenuItem." prefix, the method name and the inner message, so the original
 * exception type and stack are not carried over. Add alone changes data before passing it on, by
 * filling Order_Index from the table before the insert. The list methods fetch a DataTable and
 * turn each row into a NavMenuItemInfo through the data-access row converter.
 */
using System;
using System.Data;

using PRINENOR.Modules.Shop.Core.Models.Basic;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Modules.Shop.Core.DataAccess.Basic;

namespace PRINENOR.Modules.Shop.Core.Business.Basic
{
    public class NavMenuItem
    {
        /// <summary>
        /// Prefix for every rethrown message; a failing Delete, for example, gives
        /// "Core.NavMenuItem.Delete(...):" followed by the inner message.
        /// </summary>
        private const string bizCodePath = "Core.NavMenuItem.";

        /// <summary>
        /// The single data-access instance behind every method, row conversion included; the class
        /// holds no other state.
        /// </summary>
        private DataAccess.Basic.NavMenuItem navMenuItemObj = null;

        public NavMenuItem()
        {
            // Created eagerly, so no method needs a null check on the field.
            navMenuItemObj = new DataAccess.Basic.NavMenuItem();
        }

        /// <summary>
        /// 添加一条记录
        /// </summary>
        /// <param name="entity">要添加的内容实体对象</param>
        /// <param name="errorMsg">出错信息</param>
        public bool Add(NavMenuItemInfo entity, out string errorMsg, params object[] args)
        {
            // Failures never come back through errorMsg in this method: it stays null, and errors
            // arrive as exceptions instead.
            errorMsg = null;

            // Order_Index is overwritten with DBUtils.GetMaxValue over the prefixed NavMenuItems
            // table, limited to rows of the same Item_Type, so any order the caller supplied is
            // replaced. Each single quote in the type is doubled to keep it inside the SQL
            // literal: Item_Type a'b gives Item_Type='a''b'. A null Item_Type turns into an empty
            // string through the "" + concatenation, which gives Item_Type=''.
            try
            {
                //添加之前重新排序
                entity.Order_Index = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "NavMenuItems", "Order_Index", "Item_Type='" + ("" + entity.Item_Type).Replace("'", "''") + "'" , true);

                // The insert runs only after Order_Index is set; swapping these steps would store
                // the caller's own value.
                return navMenuItemObj.Insert(entity);
            }
            catch (Exception ex)
            {
                // Only the message text is kept, so a caller cannot tell a database error from any
                // other failure by exception type.
                throw (new Exception(bizCodePath + "Add(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 附加ID删除一条记录
        /// </summary>
        /// <param name="errorMsg">出错信息</param>
        public bool Delete(int rID, out string errorMsg, params object[] args)
        {
            errorMsg = null;

            try
            {
                // No existence or dependency check is made here; the id goes straight to the data
                // layer.
                return navMenuItemObj.Delete(rID);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "Delete(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 更新一条记录
        /// </summary>
        /// <param name="entity">更新后的内容实体对象</param>
        /// <param name="errorMsg">出错信息</param>
        public bool Update(NavMenuItemInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;

            try
            {
                // The entity is stored as given, including its Order_Index, unlike Add, which
                // computes that field.
                return navMenuItemObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "Update(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 更新记录项的状态
        /// </summary>
        public bool UpdateStatus(int RID, string newStatus)
        {
            try
            {
                // The status string is passed through as it is, with no check on its value.
                return navMenuItemObj.UpdateStatus(RID, newStatus);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "NavMenuItem.UpdateStatus(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 更新记录的排列序号
        /// </summary>
        /// <param name="RID">记录的编号</param>
        /// <param name="orderIndex">要更新到的排列序号</param>
        public bool UpdateOrderIndex(int RID, int orderIndex)
        {
            try
            {
                // No other rows are touched in this method; any shifting of neighbouring order
                // values is left to the data layer.
                return navMenuItemObj.UpdateOrderIndex(RID, orderIndex);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "NavMenuItem.UpdateOrderIndex(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 检测指定的ID是否已经存在
        /// </summary>
        public bool ExistsByID(int rID)
        {
            try
            {
                // Checks by numeric record id; Add does not call this or ExistsByName before
                // inserting.
                return navMenuItemObj.ExistsByID(rID);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "ExistsByID(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 检测指定的名称记录是否已经存在
        /// </summary>
        public bool ExistsByName(string item_Name)
        {
            try
            {
                // Add does not call this, so callers that need unique item names must check first.
                return navMenuItemObj.ExistsByName(item_Name);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "ExistsByName(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 根据编号获取对应的实体对象
        /// </summary>
        /// <param name="rID">记录的编号</param>
        public NavMenuItemInfo GetEntity(int rID)
        {
            try
            {
                // No null check or message is added, so a missing id yields whatever the data
                // layer returns.
                return navMenuItemObj.GetEntity(rID);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "GetEntity(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 返回DataTable
        /// </summary>
        /// <param name="sqlFilter">sql过滤语句</param>
        /// <param name="orderBy">排序语句</param>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter and orderBy are passed on as raw SQL fragments and must already be
                // valid for the NavMenuItems table.
                return navMenuItemObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "GetDataList(...):" + ex.Message));
            }
        }

        /// <summary>
        ///  返回分页的DataTable
        /// </summary>
        /// <param name="currPage">当前页数</param>
        /// <param name="pageSize">每页的记录数</param>
        /// <param name="sqlFilter">sql过滤语句</param>
        /// <param name="orderBy">排序语句</param>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Paging arguments go straight through; whether currPage counts from 0 or 1 is
                // decided by the data layer.
                return navMenuItemObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "GetDataList(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 根据条件，返回记录总数
        /// </summary>
        /// <param name="sqlFilter">sql过滤语句</param>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Used with the same sqlFilter as the paged GetDataList to work out page counts:
                // 45 rows at pageSize 10 gives 5 pages.
                return navMenuItemObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "GetDataListCnt(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 返回泛型对象列表
        /// </summary>
        /// <param name="sqlFilter">sql过滤语句</param>
        /// <param name="orderBy">排序语句</param>
        public System.Collections.Generic.List<NavMenuItemInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // Fetches every matching row, then converts them one at a time.
                DataTable dtb = navMenuItemObj.GetDataList(sqlFilter, orderBy);
                System.Collections.Generic.List<NavMenuItemInfo> list = ConvertDataTableToEntityList(dtb);

                return list;
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "GetList(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 返回泛型对象列表
        /// </summary>
        /// <param name="currPage">当前页数</param>
        /// <param name="pageSize">每页的记录数</param>
        /// <param name="sqlFilter">sql过滤语句</param>
        /// <param name="orderBy">排序语句</param>
        public System.Collections.Generic.List<NavMenuItemInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Same conversion as the unpaged GetList, applied to a single page of rows.
                DataTable dtb = navMenuItemObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                System.Collections.Generic.List<NavMenuItemInfo> list = ConvertDataTableToEntityList(dtb);

                return list;
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "GetList(...):" + ex.Message));
            }
        }

        /// <summary>
        ///  返回指定“TopNum”，指定“sqlFilter”、“orderBy”的DataTable
        /// </summary>
        /// <param name="topNum">topNum</param>
        /// <param name="sqlFilter">sql过滤语句</param>
        /// <param name="orderBy">排序语句</param>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                // topNum is passed through; the data layer applies the row limit.
                return navMenuItemObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "GetTopXDataList(...):" + ex.Message));
            }
        }

        /******************************以下内部方法**********************************/

        /// <summary>
        /// 将DataTable转换为泛型List
        /// </summary>
        /// <param name="dtb">源DataTable</param>
        private System.Collections.Generic.List<NavMenuItemInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            try
            {
                // An empty table gives an empty list, never null.
                System.Collections.Generic.List<NavMenuItemInfo> list = new System.Collections.Generic.List<NavMenuItemInfo>();
                NavMenuItemInfo entity = null;

                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    entity = new NavMenuItemInfo();
                    DataRow row = dtb.Rows[i];
                    // The converter's result replaces the entity created just above, so each list
                    // item is the object the data layer returns.
                    entity = navMenuItemObj.ConvertDataRowToEntity(row);

                    list.Add(entity);
                }

                return list;
            }
            catch (Exception ex)
            {
                // Called from GetList, whose own catch wraps this again:
                // "Core.NavMenuItem.GetList(...):Core.NavMenuItem.ConvertDataTableToEntityList(...):"
                // plus the inner message.
                throw (new Exception(bizCodePath + "ConvertDataTableToEntityList(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 将DataRow转换为记录实体对象
        /// </summary>
        /// <param name="row">源DataRow</param>
        public NavMenuItemInfo ConvertDataRowToEntity(DataRow row)
        {
            try
            {
                // Public so that callers holding a DataTable from GetDataList can convert single
                // rows the same way GetList does.
                return navMenuItemObj.ConvertDataRowToEntity(row);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "ConvertDataRowToEntity(...):" + ex.Message));
            }
        }
    }
}
