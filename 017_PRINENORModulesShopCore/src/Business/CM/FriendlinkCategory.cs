/*
 * Handles friend-link categories. Add and Update reject a Category_Name that ExistsByName already
 * finds, and Add fills Category_ID from DBUtils.GetMaxValue over the prefixed FriendlinkCategories
 * table. Delete goes ahead only when the FriendlinkItem business class counts no items with that
 * Category_ID. All storage and queries go through the data-access FriendlinkCategory held in
 * friendlinkCategoryObj, and the list methods turn its DataTables into FriendlinkCategoryInfo
 * lists. Every public method rethrows failures as a new Exception prefixed with CODE_PATH and the
 * method name. Unlike AdZoneCategory, this class offers no ExistsByID and sets no sort index on
 * Add.
 */
using System;
using System.Data;
using System.Collections.Generic;
using PRINENOR.Modules.Shop.Core.DataAccess.CM;
using PRINENOR.Modules.Shop.Core.Models.CM;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;
using FriendlinkCategoryInfo = PRINENOR.Modules.Portal.Core.Models.CM.FriendlinkCategoryInfo;


namespace PRINENOR.Modules.Shop.Core.Business.CM
{
    /// <summary>
    /// 友情链接分类
    /// </summary>
    public class FriendlinkCategory
    {
        /// <summary>
        /// Joined with the class and method text it forms prefixes such as
        /// "Core.FriendlinkCategory.FriendlinkCategory.Add(...):".
        /// </summary>
        private const string CODE_PATH = "Core.FriendlinkCategory.";
        /// <summary>
        /// Created once per instance; no state is shared between FriendlinkCategory instances.
        /// </summary>
        private PRINENOR.Modules.Shop.Core.DataAccess.CM.FriendlinkCategory friendlinkCategoryObj;

        public FriendlinkCategory()
        {
            friendlinkCategoryObj = new PRINENOR.Modules.Shop.Core.DataAccess.CM.FriendlinkCategory();
        }

        #region Create&Delete&Update

        public bool Add(FriendlinkCategoryInfo entity, out string errorMsg, params object[] args)
        {
            // Returns false with errorMsg set when the name is taken, otherwise the Insert result.
            // The args parameter is never read.
            errorMsg = null;
            try
            {
                //检查是否存在同名Name
                if (this.ExistsByName(entity.Category_Name))
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Category_Name + "]的友情链接分类！";
                    return false;
                }

                // The caller's Category_ID is replaced. The table name is DBConfig.Tb_Prefix
                // followed by "FriendlinkCategories". The check above runs first, so a rejected
                // call leaves the entity unchanged.
                entity.Category_ID = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "FriendlinkCategories", "Category_ID", true);
                return friendlinkCategoryObj.Insert(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.Add(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除FriendlinkCategory
        /// </summary>
        /// <param name="category_ID"></param>
        /// <param name="errorMsg"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public bool Delete(int category_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            // Categories are only removed once they hold no link items; no files are cleared,
            // because categories carry no image.
            try
            {
                //判断是否存在子级数据
                int cnt = new FriendlinkItem().GetDataListCnt("Category_ID=" + category_ID.ToString());
                // The count comes from FriendlinkItem.GetDataListCnt with a filter such as
                // "Category_ID=4"; any count above zero returns false with a message and leaves
                // the row in place.
                if (cnt > 0)
                {
                    errorMsg = "系统中存在属于该分类的链接项，暂时不能删除该分类！";
                    return false;
                }

                return friendlinkCategoryObj.Delete(category_ID);
            }
            catch (Exception ex)
            {
                // A failure in FriendlinkItem.GetDataListCnt arrives already prefixed by that
                // class, so the final message carries both prefixes.
                throw new Exception(CODE_PATH + "FriendlinkCategory.Delete(...):" + ex.Message);
            }
        }

        public bool Update(FriendlinkCategoryInfo entity, string oldName, out string errorMsg, params object[] args)
        {
            // The duplicate check runs only when the new name differs from oldName under an
            // ordinal, case-sensitive comparison. Keeping the same name skips the lookup, while a
            // change of case alone still triggers it.
            errorMsg = null;
            try
            {

                //检查是否存在同名Name
                if (entity.Category_Name != oldName && this.ExistsByName(entity.Category_Name))
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Category_Name + "]的友情链接分类！";
                    return false;
                }

                // The whole entity, including its Category_ID, is passed to the data layer as
                // given.
                return friendlinkCategoryObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.Update(...):" + ex.Message);
            }

        }

        #endregion

        #region Select

        /// <summary>
        /// 检测某个分类Name是否已经被使用
        /// </summary>
        /// <param name="category_Name"></param>
        /// <returns></returns>
        public bool ExistsByName(string category_Name)
        {
            try
            {
                // Add and Update depend on this lookup for their uniqueness rule.
                return friendlinkCategoryObj.ExistsByName(category_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.ExistsByName(...):" + ex.Message);
            }
        }

      
        /// <summary>
        /// 选取指定的FriendlinkCategory
        /// </summary>
        /// <param name="category_ID"></param>
        /// <returns></returns>
        public FriendlinkCategoryInfo GetEntity(int category_ID)
        {
            try
            {
                // Pure pass-through apart from the prefixed rethrow.
                return friendlinkCategoryObj.GetEntity(category_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 选取FriendlinkCategory列表DataTable
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter and orderBy are passed on as raw text to the data layer's query.
                return friendlinkCategoryObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 选取FriendlinkCategory列表DataTable--支持分页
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
                return friendlinkCategoryObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 选取FriendlinkCategory个数
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
				// Pure pass-through apart from the prefixed rethrow.
				return friendlinkCategoryObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.GetDataListCnt(...):" + ex.Message);
            }     
        }



        /// <summary>
        /// 选取FriendlinkCategory列表
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public List<FriendlinkCategoryInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // The rows are mapped by the private converter, whose errors are caught and
                // rewrapped here.
                DataTable dtb = friendlinkCategoryObj.GetDataList(sqlFilter, orderBy);
                List<FriendlinkCategoryInfo> list = this.ConvertDataTableToEntityList(dtb);
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.GetList(...):" + ex.Message);
            }

        }

        /// <summary>
        /// 选取FriendlinkCategory列表--支持分页
        /// </summary>
        /// <param name="currPage">当前页：从1开始</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
		public List<FriendlinkCategoryInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
			try
			{
				// Same mapping as the unpaged GetList, applied only to the rows of the requested
				// page.
				DataTable dtb = friendlinkCategoryObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
				List<FriendlinkCategoryInfo> list = this.ConvertDataTableToEntityList(dtb);
				return list;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "FriendlinkCategory.GetList(...):" + ex.Message);
			}

        }

        #endregion

        #region 功能函数

        /// <summary>
        /// 数据表对象转换成实体列表对象
        /// </summary>
        /// <param name="dtb"></param>
        /// <returns></returns>
        private List<FriendlinkCategoryInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            // Produces one entity per row in table order; an empty table gives an empty list.
            List<FriendlinkCategoryInfo> list = new List<FriendlinkCategoryInfo>();
            FriendlinkCategoryInfo entity = null;
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                entity = new FriendlinkCategoryInfo();
                DataRow row = dtb.Rows[i];

                // Each column is copied only when not DBNull. A missing column makes the DataRow
                // lookup throw, which surfaces through GetList.
                if (row["Category_ID"] != System.DBNull.Value)
                {
                    entity.Category_ID = Convert.ToInt32(row["Category_ID"]);
                }
                if (row["Category_Name"] != System.DBNull.Value)
                {
                    entity.Category_Name = row["Category_Name"].ToString();
                }
                if (row["LinkType"] != System.DBNull.Value)
                {
                    // LinkType is kept as the text form of the stored value, whatever the column's
                    // database type.
                    entity.LinkType = row["LinkType"].ToString();
                }
                
                list.Add(entity);
            }

            return list;
        }
        #endregion
    }
}
