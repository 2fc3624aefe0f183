/*
 * Business layer for advertisement records. Each public method forwards to one data-access Ad
 * object created in the constructor, and rethrows any failure as a new Exception whose message
 * starts with CODE_PATH and a method label. Add fills in the zone-scoped sort position and the key
 * before inserting. Delete first removes the ad's image file from disk and then deletes the row.
 * The two clear-resource methods read the stored record to find a file name under a folder from
 * ResourceConfig, delete that file if it is present, and report file errors through errorMsg
 * instead of throwing. List methods turn DataTables into AdInfo lists through the data-access row
 * converter.
 */
using System;
using System.Collections.Generic;
using System.Data;

using PRINENOR.Modules.Shop.Core.Models.CM;
using PRINENOR.Modules.Shop.Core.DataAccess.CM;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Utils;
using AdInfo = PRINENOR.Modules.Portal.Core.Models.CM.AdInfo;

namespace PRINENOR.Modules.Shop.Core.Business.CM
{
    /// <summary>
    /// 广告管理(内容管理)
    /// </summary>
    public class Ad
    {
        /// <summary>
        /// Prefix for every rethrown message; with a method label appended it yields text such as
        /// "Core.Ad.Ad.Add(...):" followed by the original message.
        /// </summary>
        private const string CODE_PATH = "Core.Ad.";

        /// <summary>
        /// Single data-access instance shared by all methods; the class keeps no other state
        /// between calls.
        /// </summary>
        private PRINENOR.Modules.Shop.Core.DataAccess.CM.Ad adObj;

        /// <summary>
        /// 构造方法
        /// </summary>
        public Ad()
        {
            adObj = new PRINENOR.Modules.Shop.Core.DataAccess.CM.Ad();
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="errorMsg">出错信息</param>
        /// <param name="args">对象参数数组</param>
        /// <returns>True:操作成功 False:操作失败</returns>
        public bool Add(AdInfo entity, out string errorMsg, params object[] args)
        {
            // errorMsg stays null on every path of Add; failures show up only as exceptions or as
            // a false return from Insert.
            errorMsg = null;
            try
            {
                // Order_Index comes from DBUtils.GetMaxValue over the Ads table, restricted to
                // rows with the same Zone_ID, so sort positions are computed per zone; for Zone_ID
                // 3 the condition string is "Zone_ID=3".
                entity.Order_Index = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "Ads", "Order_Index", "Zone_ID=" + entity.Zone_ID.ToString(), true);
                // The key is taken table-wide rather than per zone, and it is set on the entity
                // before Insert so Insert receives an entity that already carries its key.
                entity.Ad_ID = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "Ads", "Ad_ID", true);
                return adObj.Insert(entity);
            }
            catch (Exception ex)
            {
                // Only the message text is carried into the new exception, so callers see the
                // CODE_PATH prefix followed by the inner message.
                throw new Exception(CODE_PATH + "Ad.Add(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ad_ID">Ad_ID 主键(自增)</param>
        /// <param name="errorMsg">出错信息</param>
        /// <param name="args">对象参数数组</param>
        /// <returns></returns>
        public bool Delete(int ad_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // Must run before the row is deleted, because ClearResources looks the record up
                // to learn the file name and would find nothing afterwards. Its result is not
                // checked, so the row is still deleted when the file step fails, and errorMsg may
                // then hold the file error alongside a true return.
                ClearResources(ad_ID, out errorMsg);
                return adObj.Delete(ad_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 广告的图片文件夹
        /// </summary>
        /// <param name="ad_ID">Ad_ID 主键(自增)</param>
        /// <param name="errorMsg">出错信息</param>
        /// <param name="args">对象参数数组</param>
        /// <returns>True:操作成功 False:操作失败</returns>
        public bool ClearResources(int ad_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The file name exists only in the stored record, so it is read from the database
                // rather than taken from the caller.
                AdInfo adInfo = adObj.GetEntity(ad_ID);
                // A null result and an entity whose Ad_ID is 0 both count as a missing record; the
                // method returns false without touching the disk.
                if (adInfo == null || adInfo.Ad_ID == 0)
                {
                    errorMsg = "数据库记录不存在！";
                    return false;
                }

                // The path is the configured ad root, then a backslash, then the stored relative
                // name; for example, root R and Ad_FilePath a1.jpg give R\a1.jpg.
                string phyFilePath = ResourceConfig.GetAdPhyRootFolder() + @"\" + adInfo.Ad_FilePath;
                // The inner try turns file-system failures into a false result carrying the
                // exception message, while lookup failures fall to the outer catch and are
                // rethrown.
                try
                {
                    // A file that is already gone is not an error, and the method still returns
                    // true.
                    if (System.IO.File.Exists(phyFilePath))
                    {
                        FSHelper.DeleteFile(phyFilePath);
                    }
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
                throw new Exception(CODE_PATH + "Ad.ClearResources(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 广告的背景图片文件夹
        /// </summary>
        /// <param name="ad_ID">Ad_ID 主键(自增)</param>
        /// <param name="errorMsg">出错信息</param>
        /// <param name="args">对象参数数组</param>
        /// <returns></returns>
        public bool ClearBgImageResources(int ad_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // Same flow as ClearResources, but it reads Ad_BgImage and resolves it against the
                // background-image root, leaving the main ad image on disk untouched.
                AdInfo adInfo = adObj.GetEntity(ad_ID);
                if (adInfo == null || adInfo.Ad_ID == 0)
                {
                    errorMsg = "数据库记录不存在！";
                    return false;
                }

                string phyFilePath = ResourceConfig.GetAdBgImagePhyRootFolder() + @"\" + adInfo.Ad_BgImage;
                try
                {
                    if (System.IO.File.Exists(phyFilePath))
                    {
                        FSHelper.DeleteFile(phyFilePath);
                    }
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
                throw new Exception(CODE_PATH + "Ad.ClearBgImageResources(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="errorMsg">出错信息</param>
        /// <param name="args">对象参数数组</param>
        /// <returns>True:操作成功 False:操作失败</returns>
        public bool Update(AdInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // No checks happen here; the entity is passed straight to the data layer, and
                // errorMsg is always null.
                return adObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 点击量加1
        /// </summary>
        /// <param name="adID">广告ID</param>
        /// <returns>True:操作成功 False:操作失败</returns>
        public bool UpdateHits(int adID)
        {
            try
            {
                // The increment is done by the data layer for the given id; this layer adds only
                // the exception wrapping.
                return adObj.UpdateHits(adID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.Ad(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新图片
        /// </summary>
        /// <param name="key">图片文件</param>
        /// <param name="value">记录的主键值</param>
        /// <returns>True:操作成功 False:操作失败</returns>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                // key is the image file name and value is the record key, both passed through
                // unchanged as strings.
                return adObj.UpdateImage(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.UpdateImage(...):" + ex.Message);
            }
        }

		/// <summary>
        /// 更新背景图片
        /// </summary>
        /// <param name="key">图片文件</param>
        /// <param name="value">记录的主键值</param>
        /// <returns>True:操作成功 False:操作失败</returns>
        public bool UpdateBgImage(string key, string value)
        {
            try
            {
                return adObj.UpdateBgImage(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.UpdateBgImage(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新排序
        /// </summary>
        /// <param name="RID">广告编号</param>
        /// <param name="orderIndex">要更新的排序</param>
        /// <returns>True:操作成功 False:操作失败</returns>
        public bool UpdateOrderIndex(int RID, int orderIndex)
        {
            try
            {
                return adObj.UpdateOrderIndex(RID, orderIndex);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.UpdateOrderIndex(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检查记录是否存在
        /// </summary>
        /// <param name="ad_ID">Ad_ID 主键(自增)</param>
        /// <returns>True:存在 False:不存在</returns>
        public bool ExistsByID(int ad_ID)
        {
            try
            {
                return adObj.ExistsByID(ad_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检查记录是否存在
        /// </summary>
        /// <param name="ad_Name">Ad_Name 广告标题(唯一索引)</param>
        /// <returns>True:存在 False:不存在</returns>
        public bool ExistsByName(string ad_Name)
        {
            try
            {
                return adObj.ExistsByName(ad_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取实体
        /// </summary>
        /// <param name="ad_ID">Ad_ID 主键(自增)</param>
        /// <returns>获取到的实体对象</returns>
        public AdInfo GetEntity(int ad_ID)
        {
            try
            {
                // A missing id may come back as null or as an entity with Ad_ID 0, the two cases
                // ClearResources checks for.
                return adObj.GetEntity(ad_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取记录列表
        /// </summary>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序语句</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                return adObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 按当前页和页面大小获取记录列表
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">页面大小</param>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序语句</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                return adObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取记录数
        /// </summary>
        /// <param name="sqlFilter">过滤条件</param>
        /// <returns>页面总记录数</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                return adObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取符合过滤条件的记录,以List&lt;AdInfo&gt;的形式返回
        /// </summary>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序语句</param>
        /// <returns>List&lt;AdInfo&gt;</returns>
        public List<AdInfo> GetList(string sqlFilter, string orderBy)
        {

            try
            {
                // Loads the full filtered result first and then converts it row by row, so the
                // list keeps the orderBy order.
                DataTable dtb = adObj.GetDataList(sqlFilter, orderBy);
                List<AdInfo> list = ConvertDataTableToEntityList(dtb);
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.GetList(...):" + ex.Message);
            }

        }

        /// <summary>
        /// 按当前页和页面大小获取记录列表
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">页面大小</param>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序语句</param>
        /// <returns>List&lt;AdInfo&gt;</returns>
        public List<AdInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {

            try
            {
                // Same conversion, applied to one page of rows.
                DataTable dtb = adObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<AdInfo> list = ConvertDataTableToEntityList(dtb);
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.GetList(...):" + ex.Message);
            }

        }

        /// <summary>
        /// 获取符合条件的显示前X条记录的记录集.建议过滤表数据时以主键为条件
        /// </summary>
        /// <param name="topNum">显示前几条</param>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序语句</param>
        /// <returns>DataTable</returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                return adObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 把DataTable转换为实体对象集合
        /// </summary>
        /// <param name="dtb">数据行集合</param>
        /// <returns>实体对象集合</returns>
        private List<AdInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            try
            {
                // An empty table yields an empty list; a null table fails on Rows and is rethrown
                // with this method's label.
                List<AdInfo> list = new List<AdInfo>();
                AdInfo entity = null;
                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    entity = new AdInfo();
                    DataRow row = dtb.Rows[i];
                    // Each row is mapped by the data-access converter, the same one exposed
                    // publicly below, so both paths produce identical entities.
                    entity = adObj.ConvertDataRowToEntity(row);
                    list.Add(entity);
                }
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataTableToEntityList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 把数据库列转换为实体对象
        /// </summary>
        /// <param name="row">数据库的列</param>
        /// <returns>实体对象</returns>
        public AdInfo ConvertDataRowToEntity(DataRow row)
        {
            try
            {
                // Public entry point for single rows, for callers holding a DataRow from
                // GetDataList or GetTopXDataList.
                return adObj.ConvertDataRowToEntity(row);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataRowToEntity(...):" + ex.Message);
            }
        }
    }
}
