/*
 * Manages ad-zone categories in the same way AdZone manages zones. Add and Update check that the
 * name is unique, storage goes through the data-access AdZoneCategory held in adZoneCategoryObj,
 * and read methods return DataTables or typed lists. Add takes Category_ID from
 * DBUtils.GetMaxValue and copies it into Order_Index, so a new category's sort position starts
 * equal to its ID. Delete asks the AdZone business class how many zones carry the category's ID
 * and refuses while any remain; it has no file clean-up step. Failures are rethrown as new
 * Exceptions prefixed with CODE_PATH and the method name.
 */
using System;
using System.Data;
using System.Collections.Generic;
using PRINENOR.Modules.Shop.Core.DataAccess.CM;
using PRINENOR.Modules.Shop.Core.Models.CM;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;
using AdZoneCategoryInfo = PRINENOR.Modules.Portal.Core.Models.CM.AdZoneCategoryInfo;


namespace PRINENOR.Modules.Shop.Core.Business.CM
{
    /// <summary>
    /// 广告位分类
    /// </summary>
    public class AdZoneCategory
    {
        /// <summary>
        /// Joined with the class and method text it forms prefixes such as
        /// "Core.AdZoneCategory.AdZoneCategory.Delete(...):".
        /// </summary>
        private const string CODE_PATH = "Core.AdZoneCategory.";
        /// <summary>
        /// Created once per instance in the constructor; every method of this class goes through
        /// it.
        /// </summary>
        private PRINENOR.Modules.Shop.Core.DataAccess.CM.AdZoneCategory adZoneCategoryObj;

        public AdZoneCategory()
        {
            adZoneCategoryObj = new PRINENOR.Modules.Shop.Core.DataAccess.CM.AdZoneCategory();
        }

        #region Create&Delete&Update

        public bool Add(AdZoneCategoryInfo entity, out string errorMsg, params object[] args)
        {
            // Returns false with errorMsg set when the name is taken; otherwise returns the Insert
            // result. The args parameter is not read.
            errorMsg = null;
            try
            {
                //检查是否存在同名Name
                if (this.ExistsByName(entity.Category_Name))
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Category_Name + "]的广告位分类！";
                    return false;
                }

                // The caller's Category_ID is discarded. The table name is DBConfig.Tb_Prefix
                // followed by "AdZoneCategories".
                entity.Category_ID = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "AdZoneCategories", "Category_ID", true);
                // Seeding Order_Index from the new ID places each category after those added
                // before it when lists are sorted by Order_Index; for example, a new ID of 9 also
                // gets Order_Index 9.
                entity.Order_Index = entity.Category_ID;
                return adZoneCategoryObj.Insert(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.Add(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除AdZoneCategory
        /// </summary>
        /// <param name="category_ID"></param>
        /// <param name="errorMsg"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public bool Delete(int category_ID, out string errorMsg, params object[] args)
        {
            // The child check must come before the delete, because AdZone rows refer to categories
            // by Category_ID.
            errorMsg = null;
            try
            {
                //判断是否存在子级数据
                int cnt = new AdZone().GetDataListCnt("Category_ID=" + category_ID.ToString());
                // The count comes from AdZone.GetDataListCnt with a filter such as
                // "Category_ID=3". Because that method wraps its own failures, an error reaches
                // the caller with both prefixes, for example
                // "Core.AdZoneCategory.AdZoneCategory.Delete(...):Core.AdZone.AdZone.GetDataListCnt(...):...".
                if (cnt > 0)
                {
                    errorMsg = "系统中存在属于该分类的广告位，暂时不能删除该分类！";
                    return false;
                }

                // With no child zones the row is removed and the data layer's result is returned.
                // No resource files are cleared for categories.
                return adZoneCategoryObj.Delete(category_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.Delete(...):" + ex.Message);
            }
        }

        public bool Update(AdZoneCategoryInfo entity, string oldName, out string errorMsg, params object[] args)
        {
            // The name check is skipped when Category_Name equals oldName under an ordinal,
            // case-sensitive comparison. Any other name, including a change of case only, is
            // looked up with ExistsByName.
            errorMsg = null;
            try
            {

                //检查是否存在同名Name
                if (entity.Category_Name != oldName && this.ExistsByName(entity.Category_Name))
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Category_Name + "]的广告位分类！";
                    return false;
                }

                // The whole entity goes to the data layer as the caller set it, including its
                // Category_ID and Order_Index.
                return adZoneCategoryObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.Update(...):" + ex.Message);
            }

        }

        #endregion

        #region Select

        /// <summary>
        /// 检查某个ID是否存在
        /// </summary>
        /// <param name="category_ID"></param>
        /// <returns></returns>
        public bool ExistsByID(int category_ID)
        {
            try
            {
                // Pure pass-through; the only added behaviour is the prefixed rethrow.
                return adZoneCategoryObj.ExistsByID(category_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检测某个分类Name是否已经被使用
        /// </summary>
        /// <param name="category_Name"></param>
        /// <returns></returns>
        public bool ExistsByName(string category_Name)
        {
            try
            {
                // Add and Update rely on this lookup for their uniqueness rule.
                return adZoneCategoryObj.ExistsByName(category_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.ExistsByName(...):" + ex.Message);
            }
        }

      
        /// <summary>
        /// 选取指定的AdZoneCategory
        /// </summary>
        /// <param name="category_ID"></param>
        /// <returns></returns>
        public AdZoneCategoryInfo GetEntity(int category_ID)
        {
            try
            {
                return adZoneCategoryObj.GetEntity(category_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 选取AdZoneCategory列表DataTable
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter and orderBy are passed on as raw text to the data layer's query.
                return adZoneCategoryObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 选取AdZoneCategory列表DataTable--支持分页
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
                // currPage starts at 1; the page arithmetic is done in the data layer.
                return adZoneCategoryObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 选取AdZoneCategory个数
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
				return adZoneCategoryObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.GetDataListCnt(...):" + ex.Message);
            }     
        }



        /// <summary>
        /// 选取AdZoneCategory列表
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public List<AdZoneCategoryInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // The table is mapped by the private converter below. Its errors are wrapped here,
                // because the converter has no catch of its own.
                DataTable dtb = adZoneCategoryObj.GetDataList(sqlFilter, orderBy);
                List<AdZoneCategoryInfo> list = this.ConvertDataTableToEntityList(dtb);
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.GetList(...):" + ex.Message);
            }

        }

        /// <summary>
        /// 选取AdZoneCategory列表--支持分页
        /// </summary>
        /// <param name="currPage">当前页：从1开始</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
		public List<AdZoneCategoryInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
			try
			{
				DataTable dtb = adZoneCategoryObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
				List<AdZoneCategoryInfo> list = this.ConvertDataTableToEntityList(dtb);
				return list;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "AdZoneCategory.GetList(...):" + ex.Message);
			}

        }

        #endregion

        #region 功能函数

        /// <summary>
        /// 数据表对象转换成实体列表对象
        /// </summary>
        /// <param name="dtb"></param>
        /// <returns></returns>
        private List<AdZoneCategoryInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            // Builds one entity per row in table order; an empty table yields an empty list.
            List<AdZoneCategoryInfo> list = new List<AdZoneCategoryInfo>();
            AdZoneCategoryInfo entity = null;
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                entity = new AdZoneCategoryInfo();
                DataRow row = dtb.Rows[i];

                // Each field is set only when its column is not DBNull, so null columns keep
                // AdZoneCategoryInfo's default values.
                if (row["Category_ID"] != System.DBNull.Value)
                {
                    entity.Category_ID = Convert.ToInt32(row["Category_ID"]);
                }
                if (row["Category_Name"] != System.DBNull.Value)
                {
                    entity.Category_Name = row["Category_Name"].ToString();
                }
                if (row["Order_Index"] != System.DBNull.Value)
                {
                    entity.Order_Index = Convert.ToInt32(row["Order_Index"]);
                }
                // AdPositionCount and AdCount are read by name like the stored columns, so the
                // DataTable from the data layer must include them; otherwise the lookup throws and
                // GetList rethrows it.
                if (row["AdPositionCount"] != System.DBNull.Value)
                {
                    entity.AdPositionCount = Convert.ToInt32(row["AdPositionCount"]);
                }
                if (row["AdCount"] != System.DBNull.Value)
                {
                    entity.AdCount = Convert.ToInt32(row["AdCount"]);
                }
                list.Add(entity);
            }

            return list;
        }
        #endregion
    }
}
