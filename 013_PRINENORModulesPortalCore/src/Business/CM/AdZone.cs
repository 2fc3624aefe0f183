/*
 * Business-layer wrapper around the ad-zone data-access object. Each public method other than the
 * constructor forwards to that object inside a try/catch that rethrows a plain Exception, so
 * callers get only the message text, prefixed with CODE_PATH and the method name, and lose the
 * original exception type. Add and Update keep zone names unique through ExistsByName before
 * writing, and Add assigns Zone_ID itself from DBUtils.GetMaxValue. Delete refuses while any Ad
 * row still points at the zone, then tries to remove the zone's DefaultAd file through
 * ClearResources before deleting the row. The GetList overloads fetch a DataTable and map each row
 * to AdZoneInfo in the private converter at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Portal.Core.Models.CM;
using PRINENOR.FX.Core;
using PRINENOR.Modules.Portal.Core.DataAccess;
using System.IO;
using PRINENOR.Modules.Portal.Core.Config;

namespace PRINENOR.Modules.Portal.Core.Business.CM
{
    /// <summary>
    /// 广告位管理类
    /// </summary>
    public class AdZone
    {
        /// <summary>
        /// Prefix for rethrown messages; a failure inside Add surfaces as
        /// "Core.AdZone.AdZone.Add(...):" followed by the inner message, because each catch appends
        /// its own "AdZone.Xxx(...):" part.
        /// </summary>
        private const string CODE_PATH = "Core.AdZone.";

        /// <summary>
        /// Created once in the constructor and shared by every method of this instance; all
        /// database reads and writes of zones go through it.
        /// </summary>
        private PRINENOR.Modules.Portal.Core.DataAccess.CM.AdZone adZoneObj;


        /// <summary>
        /// 广告位管理类
        /// </summary>
        public AdZone()
        {
            adZoneObj = new PRINENOR.Modules.Portal.Core.DataAccess.CM.AdZone();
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
        public bool Add(AdZoneInfo entity, out string errorMsg, params object[] args)
        {
            // The out parameter must be assigned before any return or throw path; it stays null on
            // success.
            errorMsg = null;
            try
            {

                // The name check runs before Zone_ID is computed, so a duplicate name returns
                // false and the data layer is never asked for an insert.
                if (ExistsByName(entity.Zone_Name))
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Zone_Name + "]的广告位！";
                    return false;
                }

                // Any Zone_ID the caller set is overwritten here with the value GetMaxValue
                // returns for the Zone_ID column of the prefixed AdZones table; Order_Index and
                // the other fields are inserted as the caller supplied them.
                entity.Zone_ID = PRINENOR.Modules.Portal.Core.DataAccess.DBUtils.GetMaxValue(PRINENOR.Modules.Portal.Core.Config.DBConfig.Tb_Prefix + "AdZones", "Zone_ID", true);
                return adZoneObj.Insert(entity);

            }
            catch (Exception ex)
            {
                // Both data-access failures and the ExistsByName wrapper's own rethrow end up
                // here, so a name-check failure carries two prefixes.
                throw new Exception(CODE_PATH + "AdZone.Add(...):" + ex.Message);
            }

        }

        /// <summary>
        /// 依据唯一编号（自增长列）删除一条数据库记录，并清理相下资源
        /// </summary>
        /// <param name="zone_ID">唯一编号</param>
        /// <param name="errorMsg">输出参数：错误信息</param>
        /// <param name="args">参数数组(用于扩展;暂时没有用)</param>
        /// <returns>
        /// 成功或：返回True；
        /// 失败：返回False,并在errorMsg中返回错误信息
        /// </returns>
        /// <example>
        /// string errorMsg;
        /// </example>
        public bool Delete(int zone_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // A fresh Ad business object counts ads with a filter built from the id, for
                // example zone 7 gives "Zone_ID=7"; any count above zero stops the delete before
                // files or rows are touched.
                int cnt = new Ad().GetDataListCnt("Zone_ID=" + zone_ID.ToString());
                if (cnt > 0)
                {
                    errorMsg = "系统中存在属于该广告位的广告，暂时不能删除该广告位！";
                    return false;
                }


                //清理文件夹资源
                ClearResources(zone_ID, out errorMsg);

                // ClearResources' return value is ignored, so the row is deleted even when the
                // record lookup or file deletion failed; in that case errorMsg still holds
                // ClearResources' message while this method returns the data layer's result.
                return adZoneObj.Delete(zone_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.Delete(...):" + ex.Message);
            }

        }

        /// <summary>
        /// 清理资源
        /// </summary>
        /// <param name="zone_ID">编号（自增长列）</param>
        /// <param name="errorMsg">输出参数：错误信息</param>
        /// <param name="args">参数数组(用于扩展;暂时没有用)</param>
        /// <returns>
        /// 成功：返回True，
        /// 失败：返回False，并在errorMsg
        /// </returns>
        /// <example>
        /// string errorMsg;
        /// </example>
        public bool ClearResources(int zone_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The entity is loaded only to learn the DefaultAd file name; a null result or
                // Zone_ID of 0 is treated as a missing record and nothing is deleted.
                AdZoneInfo adZoneEntity = adZoneObj.GetEntity(zone_ID);
                if (adZoneEntity == null || adZoneEntity.Zone_ID == 0)
                {
                    errorMsg = "数据库记录不存在！";
                    return false;
                }
                // The physical path is the configured zone root folder joined to DefaultAd with a
                // backslash, for example root "R" and DefaultAd "a/b.jpg" give "R\a/b.jpg".
                string rootFolder = ResourceConfig.GetAdZonePhyRootFolder();
                string filePath = rootFolder + "\\" + adZoneEntity.DefaultAd;
                try
                {
                    // A file that is not there counts as success, so calling this twice, or for a
                    // zone with no DefaultAd, still returns true.
                    if (File.Exists(filePath))
                    {
                        PRINENOR.Utils.FSHelper.DeleteFile(filePath);
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    // File-system errors are reported through errorMsg and false, while errors
                    // from the lookup or configuration fall to the outer catch and are rethrown.
                    errorMsg = ex.Message;
                    return false;
                }

            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.ClearResources(...):" + ex.Message);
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
        public bool Update(AdZoneInfo entity, string oldName, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The uniqueness query runs only when the name changed, so saving a zone under its
                // own name is allowed; for example oldName "Top" and new name "Top" skip the
                // check, while renaming to an existing "Banner" returns false.
                if (entity.Zone_Name != oldName && ExistsByName(entity.Zone_Name))
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Zone_Name + "]的广告位！";
                    return false;
                }
                return adZoneObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新数据图片路径
        /// </summary>
        /// <param name="key">关键字（键为自增长列的值）</param>
        /// <param name="value">更新的值</param>
        /// <returns>
        /// 成功：返回True,
        /// 失败：返回False
        /// </returns>
        /// <example>
        /// string key = "5365"; 
        /// string value = "2012-12/1090908.jpg";
        /// </example>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                // Key and value are passed through unchanged; key is the zone id as a string, as
                // shown in the example above.
                return adZoneObj.UpdateImage(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.UpdateImage(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 依据广告位唯一编号，判断系统是否存在该编号的广告位
        /// </summary>
        /// <param name="zone_ID">广告位唯一编号</param>
        /// <returns>
        /// 存在：返回True；
        /// 不存在：返回False
        /// </returns>
        /// <example>
        /// string Name;
        /// </example>
        public bool ExistsByID(int zone_ID)
        {
            try
            {
                // Passthrough; the only added behaviour is the message prefix on failure.
                return adZoneObj.ExistsByID(zone_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.ExistsByID(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 依据广告位名称，判断系统是否存在该名称的广告位
        /// </summary>
        /// <param name="zone_Name">广告位名称</param>
        /// <returns>
        /// 存在：返回True；
        /// 不存在：返回False
        /// </returns>
        /// <example>
        /// string Zone_Name;
        /// </example>
        public bool ExistsByName(string zone_Name)
        {
            try
            {
                return adZoneObj.ExistsByName(zone_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 依据唯一编号、获取一条记录的实体
        /// </summary>
        /// <param name="zone_ID">要获取记录的唯一编号</param>
        /// <returns>
        /// 成功：返回本实体类
        /// </returns>
        /// <example>
        /// int Zone_ID;
        /// </example>
        public AdZoneInfo GetEntity(int zone_ID)
        {
            try
            {
                // The data layer decides what is returned for an unknown id; ClearResources treats
                // both null and an entity with Zone_ID 0 as not found.
                return adZoneObj.GetEntity(zone_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.GetEntity(...):" + ex.Message);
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
                return adZoneObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.GetDataList(...):" + ex.Message);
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
                // Paging arguments go straight to the data layer; no range check is made here on
                // currPage or pageSize.
                return adZoneObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.GetDataList(...):" + ex.Message);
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
                // Delete in AdZoneCategory calls this with a "Category_ID=" filter to block
                // removing a category that still has zones.
                return adZoneObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.GetDataListCnt(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 依据过滤条件获取数据
        /// </summary>
        ///<param name="sqlFilter">枚举;null:没有过滤条件;WHERE 过滤条件;ORDER BY 排序字段;WHERE 过滤条件; ORDER BY 排序字段</param>
        /// <param name="orderBy">排序方式;如：Name DESC</param>
        /// <returns>返回：List形式的实体，有异常返回时null</returns>
        /// <example>
        /// string filter = "";
        /// string orderBy = "Name Desc";
        /// List<RoleModel> list = frame.GetList(sqlFilter, orderBy);
        /// </example>
        public List<AdZoneInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                DataTable dtb = adZoneObj.GetDataList(sqlFilter, orderBy);

                // Mapping uses this class's own converter rather than a data-layer row converter,
                // so the column names it reads must match the data layer's query.
                List<AdZoneInfo> EntityList = ConvertDataTableToEntityList(dtb);

                return EntityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.GetList(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 依据过滤条件获取数据
        /// </summary>
        /// <param name="currPage">当前页（页码從1開始計算）</param>
        /// <param name="pageSize">每一頁的記錄數</param>
        /// <param name="sqlFilter">枚举;null:没有过滤条件;WHERE 过滤条件;ORDER BY 排序字段;WHERE 过滤条件; ORDER BY 排序字段</param>
        /// <param name="orderBy">排序方式;如：Name DESC</param>
        /// <returns>返回：List形式的实体，有异常返回时null</returns>
        public List<AdZoneInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                DataTable dtb = adZoneObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);

                List<AdZoneInfo> EntityList = ConvertDataTableToEntityList(dtb);

                return EntityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.GetList(...):" + ex.Message);
            }
        }



        /// <summary>
        /// 【类型转换】将DataTable（要求：DataTable包含与实体一样的字段）中的数据转成实体列表
        /// </summary>
        /// <param name="dtb">数据来源</param>
        /// <returns>
        /// 返回实体列表；没有数据时返回List中Count为0
        /// </returns>
        private List<AdZoneInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            // No try/catch here: a missing column makes the DataRow indexer throw
            // ArgumentException, and a null table throws NullReferenceException, both of which
            // reach the calling GetList and are wrapped there.
            List<AdZoneInfo> list = new List<AdZoneInfo>();

            AdZoneInfo entity = null;

            // The row count is read once before the loop; an empty table returns an empty list,
            // never null.
            for (int i = 0, length = dtb.Rows.Count; i < length; i++)
            {
                entity = new AdZoneInfo();
                DataRow row = dtb.Rows[i];
                // Every column is guarded against DBNull, leaving the property at its default (0
                // for numbers, null for strings) when the database value is NULL.
                if (row["Zone_ID"] != System.DBNull.Value)
                {
                    entity.Zone_ID = Convert.ToInt32(row["Zone_ID"]);
                }
                if (row["Category_ID"] != System.DBNull.Value)
                {
                    entity.Category_ID = Convert.ToInt32(row["Category_ID"]);
                }
                if (row["Zone_Name"] != System.DBNull.Value)
                {
                    entity.Zone_Name = row["Zone_Name"].ToString();
                }
                if (row["Zone_Desc"] != System.DBNull.Value)
                {
                    entity.Zone_Desc = row["Zone_Desc"].ToString();
                }

                if (row["Order_Index"] != System.DBNull.Value)
                {
                    entity.Order_Index = Convert.ToInt32(row["Order_Index"]);
                }

                // AdCount is not a stored zone field set by Add, so the data layer's query must
                // supply this column, or the indexer throws.
                if (row["AdCount"] != System.DBNull.Value)
                {
                    entity.AdCount = Convert.ToInt32(row["AdCount"]);
                }

                // DefaultAd holds the file name relative to the zone root folder that
                // ClearResources deletes.
                if (row["DefaultAd"] != System.DBNull.Value)
                {
                    entity.DefaultAd = row["DefaultAd"].ToString();
                }

                if (row["DefaultAdLink"] != System.DBNull.Value)
                {
                    entity.DefaultAdLink = row["DefaultAdLink"].ToString();
                }


                // A new entity is created per row, so list items never share state.
                list.Add(entity);
            }
            return list;
        }

    }
}
