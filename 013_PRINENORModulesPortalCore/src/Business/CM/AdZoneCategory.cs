using System;
using System.Collections.Generic;
using System.Data;
using PRINENOR.Modules.Portal.Core.Models.CM;


namespace PRINENOR.Modules.Portal.Core.Business.CM
{
    /// <summary>
    /// 广告位分类管理类
    /// </summary>
    public class AdZoneCategory
    {
        /// <summary>
        /// Messages read "Core.AdZoneCategory.AdZoneCategory.&lt;method&gt;(...)".
        /// </summary>
        private const string CODE_PATH = "Core.AdZoneCategory.";

        private PRINENOR.Modules.Portal.Core.DataAccess.CM.AdZoneCategory adZoneCategoryObj;


        /// <summary>
        /// 广告位分类管理类
        /// </summary>
        public AdZoneCategory()
        {
            adZoneCategoryObj = new PRINENOR.Modules.Portal.Core.DataAccess.CM.AdZoneCategory();
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        /// <param name="entity">本实体类，不能为空</param>
        /// <param name="errorMsg">输出参数：错误信息</param>
        /// <param name="args">参数数组(用于扩展;暂时没有用)</param>
        /// <returns>
        /// 成功：返回True；
        /// 失败：返回 False;并在errorMsg中返回错误信息
        /// </returns>
        /// <example>
        /// string errorMsg = null;
        /// </example>
        public bool Add(AdZoneCategoryInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // Category names must be unique; on a clash nothing is written and errorMsg names
                // the category.
                if (ExistsByName(entity.Category_Name))
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Category_Name + "]的广告位分类！";
                    return false;
                }

                // Category_ID is taken from GetMaxValue on the AdZoneCategories table before
                // Insert.
                entity.Category_ID = PRINENOR.Modules.Portal.Core.DataAccess.DBUtils.GetMaxValue(PRINENOR.Modules.Portal.Core.Config.DBConfig.Tb_Prefix + "AdZoneCategories", "Category_ID", true);
                // New categories sort by creation: Order_Index equals the ID just assigned, e.g.
                // ID 7 gives order 7. This must follow the previous line.
                entity.Order_Index = entity.Category_ID;
                return adZoneCategoryObj.Insert(entity);

            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.Add(...):" + ex.Message);
            }

        }

        /// <summary>
        /// 依据唯一编号（自增长列）删除一条数据库记录）
        /// </summary>
        /// <param name="category_ID">唯一编号</param>
        /// <param name="errorMsg">输出参数：错误信息</param>
        /// <param name="args">参数数组(用于扩展;暂时没有用)</param>
        /// <returns>
        /// 成功或：返回True；
        /// 失败：返回False,并在errorMsg中返回错误信息
        /// </returns>
        /// <example>
        /// string errorMsg;
        /// </example>
        public bool Delete(int category_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // A category that still holds zones is refused. The count goes through AdZone with
                // a "Category_ID=<n>" filter.
                int cnt = new AdZone().GetDataListCnt("Category_ID=" + category_ID.ToString());
                if (cnt > 0)
                {
                    errorMsg = "系统中存在属于该分类的广告位，暂时不能删除该分类！";
                    return false;
                }

                // Categories have no files, so no resource cleanup comes before the delete.
                return adZoneCategoryObj.Delete(category_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.Delete(...):" + ex.Message);
            }

        }

        /// <summary>
        /// 依据唯一编号，更新一条数据
        /// </summary>
        /// <param name="entity">本实体类，不能为空</param>
        /// <param name="oldName">原名称，不能为空</param>
        /// <param name="errorMsg">输出参数：错误信息</param>
        /// <param name="args">参数数组(用于扩展暂时没有用)</param>
        /// <returns>
        /// 成功：返回True；
        /// 失败：返回 False;并在errorMsg中返回错误信息
        /// </returns>
        /// <example>
        /// string errorMsg = null;
        /// </example>
        public bool Update(AdZoneCategoryInfo entity, string oldName, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The name is checked only when it differs from oldName, so the record is not
                // rejected against itself. The comparison is an exact, case-sensitive string
                // match.
                if (entity.Category_Name != oldName && ExistsByName(entity.Category_Name))
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Category_Name + "]的广告位分类！";
                    return false;
                }
                return adZoneCategoryObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 依据广告位分类唯一编号，判断系统是否存在该编号的广告位分类
        /// </summary>
        /// <param name="category_ID">广告位分类唯一编号</param>
        /// <returns>
        /// 存在：返回True；
        /// 不存在：返回False
        /// </returns>
        /// <example>
        /// string Name;
        /// </example>
        public bool ExistsByID(int category_ID)
        {
            try
            {
                return adZoneCategoryObj.ExistsByID(category_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.ExistsByID(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 依据广告位分类名称，判断系统是否存在该名称的广告位分类
        /// </summary>
        /// <param name="category_Name">广告位分类名称</param>
        /// <returns>
        /// 存在：返回True；
        /// 不存在：返回False
        /// </returns>
        /// <example>
        /// string Category_Name;
        /// </example>
        public bool ExistsByName(string category_Name)
        {
            try
            {
                return adZoneCategoryObj.ExistsByName(category_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 依据唯一编号、获取一条记录的实体
        /// </summary>
        /// <param name="category_ID">要获取记录的唯一编号</param>
        /// <returns>
        /// 成功：返回本实体类
        /// </returns>
        /// <example>
        /// int Category_ID;
        /// </example>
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
        /// 获取数据
        /// </summary>
        /// <param name="sqlFilter">枚举;null:没有过滤条件;WHERE 过滤条件;ORDER BY 排序字段;WHERE 过滤条件; ORDER BY 排序字段</param>
        /// <param name="orderBy">排序方式;如：Name DESC</param>
        /// <returns>
        /// 返回：数据集，有异常返回时null
        /// </returns>
        /// <example>
        /// string filter = "";
        /// string orderBy = "Order_Index Desc";
        /// DataTable dtbInfo = frame.GetDataList(filter, orderBy);
        /// </example>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                return adZoneCategoryObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 分页获取数据
        /// </summary>
        /// <param name="currPage">当前页(页码從1開始計算)</param>
        /// <param name="pageSize">每一頁的記錄數</param>
        /// <param name="sqlFilter">枚举;null:没有过滤条件;WHERE 过滤条件;ORDER BY 排序字段;WHERE 过滤条件; ORDER BY 排序字段</param>
        /// <param name="orderBy">排序方式;如：Name DESC</param>
        /// <returns>
        /// 返回：数据集，有异常返回时null
        /// </returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                return adZoneCategoryObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 依据SQL过滤字段，获取记录总数
        /// </summary>
        /// <param name="sqlFilter">SQL过滤字段</param>
        /// <returns>列表记录数</returns>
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
        /// 依据过滤条件获取记录实体列表
        /// </summary>
        ///<param name="sqlFilter">枚举;null:没有过滤条件;WHERE 过滤条件;ORDER BY 排序字段;WHERE 过滤条件; ORDER BY 排序字段</param>
        /// <param name="orderBy">排序方式;如：Name DESC</param>
        /// <returns>返回：List形式的实体，有异常返回时null</returns>
        /// <example>
        /// string filter = "";
        /// string orderBy = "Name Desc";
        /// List<RoleModel> list = frame.GetList(sqlFilter, orderBy);
        /// </example>
        public List<AdZoneCategoryInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                DataTable dtb = adZoneCategoryObj.GetDataList(sqlFilter, orderBy);

                List<AdZoneCategoryInfo> EntityList = ConvertDataTableToEntityList(dtb);

                return EntityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.GetList(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 依据过滤条件获取记录实体列表
        /// </summary>
        /// <param name="currPage">当前页（页码從1開始計算）</param>
        /// <param name="pageSize">每一頁的記錄數</param>
        /// <param name="sqlFilter">枚举;null:没有过滤条件;WHERE 过滤条件;ORDER BY 排序字段;WHERE 过滤条件; ORDER BY 排序字段</param>
        /// <param name="orderBy">排序方式;如：Name DESC</param>
        /// <returns>返回：List形式的实体，有异常返回时null</returns>
        public List<AdZoneCategoryInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                DataTable dtb = adZoneCategoryObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);

                List<AdZoneCategoryInfo> EntityList = ConvertDataTableToEntityList(dtb);

                return EntityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZoneCategory.GetList(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 【类型转换】将DataTable（要求：DataTable包含与实体一样的字段）中的数据转成实体列表
        /// </summary>
        /// <param name="dtb">数据来源</param>
        /// <returns>
        /// 返回实体列表；没有数据时返回List中Count为0
        /// </returns>
        private List<AdZoneCategoryInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            // No try/catch here. Missing columns throw straight to the caller's wrapper.
            List<AdZoneCategoryInfo> list = new List<AdZoneCategoryInfo>();

            AdZoneCategoryInfo entity = null;

            for (int i = 0, length = dtb.Rows.Count; i < length; i++)
            {
                entity = new AdZoneCategoryInfo();
                DataRow row = dtb.Rows[i];
                // DBNull values leave the entity defaults in place.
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

                // AdPositionCount and AdCount are read from the result set, so the query behind
                // GetDataList must supply both columns.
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


    }
}
