using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Portal.Core.Models.CM;
using PRINENOR.Modules.Portal.Core.Config;
using System.IO;
using PRINENOR.Modules.Portal.Core.DataAccess;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.Core.Business.CM
{
    /// <summary>
    /// 广告管理类
    /// </summary>
    public class Ad
    {
        /// <summary>
        /// This prefix plus the "Ad." written into each message gives texts like
        /// "Core.Ad.Ad.Add(...):".
        /// </summary>
        private const string CODE_PATH = "Core.Ad.";

        private PRINENOR.Modules.Portal.Core.DataAccess.CM.Ad adObj;


        /// <summary>
        /// 广告管理类
        /// </summary>
        public Ad()
        {
            adObj = new PRINENOR.Modules.Portal.Core.DataAccess.CM.Ad();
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
        public bool Add(AdInfo entity, out string errorMsg, params object[] args)
        {
            // errorMsg is never set on any path of Add. A failed insert returns false with a null
            // message.
            errorMsg = null;
            bool result;
            try
            {
                // Order_Index is taken from GetMaxValue over the ads of the same zone only, so
                // ordering is kept per zone. Zone_ID is joined into the filter text as a number.
                entity.Order_Index = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "Ads", "Order_Index", "Zone_ID=" + entity.Zone_ID.ToString(), true);
                // Ad_ID is assigned here from the table's maximum rather than by the database.
                // This must run before Insert, which stores the entity as given.
                entity.Ad_ID = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "Ads", "Ad_ID", true);
                // The ID and order are read and the insert is made in separate calls, so two Adds
                // at the same time can compute the same values.
                result = adObj.Insert(entity);

            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.Add(...):" + ex.Message);
            }

            return result;
        }



        /// <summary>
        /// 依据唯一编号（自增长列）删除一条数据库记录，并清理相下资源
        /// </summary>
        /// <param name="ad_ID">唯一编号</param>
        /// <param name="errorMsg">输出参数：错误信息</param>
        /// <param name="args">参数数组(用于扩展;暂时没有用)</param>
        /// <returns>
        /// 成功或：返回True；
        /// 失败：返回False,并在errorMsg中返回错误信息
        /// </returns>
        /// <example>
        /// string errorMsg;
        /// </example>
        public bool Delete(int ad_ID, out string errorMsg, params object[] args)
        {
            // Whatever ClearResources writes into errorMsg is passed out even when the delete
            // itself succeeds.
            errorMsg = null;
            try
            {
                //清理文件夹资源
                ClearResources(ad_ID, out errorMsg);

                // The background image (Ad_BgImage) is not removed here; only
                // ClearBgImageResources does that.
                return adObj.Delete(ad_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.Delete(...):" + ex.Message);
            }

        }


        /// <summary>
        /// 清理广告与相关资源
        /// </summary>
        /// <param name="ad_ID">编号（自增长列）</param>
        /// <param name="errorMsg">输出参数：错误信息</param>
        /// <param name="args">参数数组(用于扩展;暂时没有用)</param>
        /// <returns>
        /// 成功：返回True，
        /// 失败：返回False，并在errorMsg
        /// </returns>
        /// <example>
        /// string errorMsg;
        /// </example>
        public bool ClearResources(int ad_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The row must still exist; the file path is known only from it.
                AdInfo adEntity = adObj.GetEntity(ad_ID);
                // Ad_ID of 0 is treated like a missing record, so an empty entity from the data
                // layer counts as not found.
                if (adEntity == null || adEntity.Ad_ID == 0)
                {
                    errorMsg = "数据库记录不存在！";
                    return false;
                }
                string rootFolder = ResourceConfig.GetAdPhyRootFolder();
                // The stored Ad_FilePath is a path relative to the ad root folder. It is joined
                // with a backslash, e.g. root + "\\" + "2012-12/1090908.jpg".
                string filePath = rootFolder + "\\" + adEntity.Ad_FilePath;
                try
                {
                    // A file that is already gone is not an error; the method still returns true.
                    if (File.Exists(filePath))
                    {
                        PRINENOR.Utils.FSHelper.DeleteFile(filePath);
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    // File-system failures are reported through errorMsg and false instead of
                    // being thrown. Only errors outside this inner block are rethrown.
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
        /// 清理广告背景图片资源
        /// </summary>
        /// <param name="ad_ID">编号（自增长列）</param>
        /// <param name="errorMsg">输出参数：错误信息</param>
        /// <param name="args">参数数组(用于扩展;暂时没有用)</param>
        /// <returns>
        /// 成功：返回True，
        /// 失败：返回False，并在errorMsg
        /// </returns>
        /// <example>
        /// string errorMsg;
        /// </example>
        public bool ClearBgImageResources(int ad_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // Same flow as ClearResources, but it reads Ad_BgImage and uses the
                // background-image root folder.
                AdInfo adEntity = adObj.GetEntity(ad_ID);

                if (adEntity == null || adEntity.Ad_ID == 0)
                {
                    errorMsg = "数据库记录不存在！";
                    return false;
                }

                string rootFolder = ResourceConfig.GetAdBgImagePhyRootFolder();
                // With an empty Ad_BgImage this path names the root folder itself. File.Exists is
                // false for a directory, so nothing is deleted.
                string filePath = rootFolder + "\\" + adEntity.Ad_BgImage;
                try
                {
                    if (File.Exists(filePath))
                    {
                        PRINENOR.Utils.FSHelper.DeleteFile(filePath);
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
        /// 依据唯一编号，更新一条数据
        /// </summary>
        /// <param name="entity">本实体类，不能为空</param>
        /// <param name="errorMsg">输出参数：错误信息</param>
        /// <param name="args">参数数组(用于扩展暂时没有用)</param>
        /// <returns>
        /// 成功：返回True；
        /// 失败：返回 False;并在errorMsg中返回错误信息
        /// </returns>
        /// <example>
        /// string errorMsg = null;
        /// </example>
        public bool Update(AdInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // No name or zone check is made before updating, and errorMsg is never set.
                return adObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.Update(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 依据广告编号，更新广告点击次数
        /// </summary>
        /// <param name="adID">广告编号</param>
        /// <returns>
        /// 成功：返回True；
        /// 失败：返回 False
        /// </returns>
        public bool UpdateHits(int adID)
        {
            try
            {
                // The rethrown message carries "Product.Ad" rather than this method's name, so
                // search for that text when tracing hit-count failures.
                return adObj.UpdateHits(adID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.Ad(...):" + ex.Message);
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
                // key is the auto-increment ID passed as a string, e.g. "5365". The value is the
                // image path relative to the ad root folder that ClearResources later deletes
                // from.
                return adObj.UpdateImage(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.UpdateImage(...):" + ex.Message);
            }
        }



        /// <summary>
        /// 更新数据图片路径
        /// </summary>
        /// <param name="key">关键字（键为自增长列的值）</param>
        /// <param name="value">更新的值（'2012-12/1090908.jpg'，'' 或 null）</param>
        /// <returns>
        /// 成功：返回True,
        /// 失败：返回False
        /// </returns>
        /// <example>
        /// string key = "5365"; 
        /// string value = "2012-12/1090908.jpg";
        /// </example>
        public bool UpdateBgImage(string key, string value)
        {
            try
            {
                // value may be a relative path, '' or null, per the parameter docs. That stored
                // value is what ClearBgImageResources resolves later.
                return adObj.UpdateBgImage(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.UpdateBgImage(...):" + ex.Message);
            }
        }



        /// <summary>
        /// 更新记录次序
        /// </summary>
        /// <param name="RID">记录编号</param>
        /// <param name="orderIndex">新次序值</param>
        /// <returns>
        /// 成功：返回 True;
        /// 失败：返回 False
        /// </returns>
        /// <example>
        /// int rID = 1;
        /// int orderIndex = 2;
        /// bool result = UpdateOrderIndex(rID, orderIndex);
        /// </example>
        public bool UpdateOrderIndex(int RID, int orderIndex)
        {
            try
            {
                // Sets one ad's order only. Other ads in the zone are not renumbered, so equal
                // Order_Index values can result.
                return adObj.UpdateOrderIndex(RID, orderIndex);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.UpdateOrderIndex(...):" + ex.Message);
            }

        }


        /// <summary>
        /// 依据广告编号，判断系统是否存在该编号的广告
        /// </summary>
        /// <param name="ad_ID">广告编号</param>
        /// <returns>
        /// 存在：返回True；
        /// 不存在：返回False
        /// </returns>
        /// <example>
        /// string Name;
        /// </example>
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
        /// 依据广告名称，判断系统是否存在该名称的广告
        /// </summary>
        /// <param name="ad_Name">广告名称</param>
        /// <returns>
        /// 存在：返回True；
        /// 不存在：返回False
        /// </returns>
        /// <example>
        /// string Ad_Name;
        /// </example>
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
        /// 依据唯一编号、获取一条记录的实体
        /// </summary>
        /// <param name="ad_ID">要获取记录的唯一编号</param>
        /// <returns>
        /// 成功：返回本实体类
        /// </returns>
        /// <example>
        /// int Ad_ID;
        /// </example>
        public AdInfo GetEntity(int ad_ID)
        {
            try
            {
                return adObj.GetEntity(ad_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.GetEntity(...):" + ex.Message);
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
                return adObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.GetDataList(...):" + ex.Message);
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
                return adObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.GetDataList(...):" + ex.Message);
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
                return adObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.GetDataListCnt(...):" + ex.Message);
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
        public List<AdInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                DataTable dtb = adObj.GetDataList(sqlFilter, orderBy);

                List<AdInfo> EntityList = ConvertDataTableToEntityList(dtb);

                return EntityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.GetList(...):" + ex.Message);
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
        public List<AdInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                DataTable dtb = adObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);

                List<AdInfo> EntityList = ConvertDataTableToEntityList(dtb);

                return EntityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.GetList(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 依据条件获取TopX条记录
        /// </summary>
        /// <param name="topNum">TopX</param>
        /// <param name="sqlFilter">枚举;null:没有过滤条件;WHERE 过滤条件;ORDER BY 排序字段;WHERE 过滤条件; ORDER BY 排序字段</param>
        /// <param name="orderBy">排序方式;如：Name DESC</param>
        /// <returns>
        /// 返回：数据集，有异常返回时null
        /// </returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                return adObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                // This message has no "Ad." part, unlike the other methods of this class.
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 【类型转换】将DataTable（要求：DataTable包含与实体一样的字段）中的数据转成实体列表
        /// </summary>
        /// <param name="dtb">数据来源</param>
        /// <returns>
        /// 返回实体列表；没有数据时返回List中Count为0
        /// </returns>
        private List<AdInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            try
            {
                List<AdInfo> list = new List<AdInfo>();

                AdInfo AdEntity = null;

                for (int i = 0, length = dtb.Rows.Count; i < length; i++)
                {
                    // Overwritten by the converter's result two lines below; a null from the
                    // converter is added to the list as is.
                    AdEntity = new AdInfo();
                    DataRow dtr = dtb.Rows[i];


                    AdEntity = adObj.ConvertDataRowToEntity(dtr);

                    list.Add(AdEntity);
                }
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataTableToEntityList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 【实体转换】将DataRow中的数据转换为实体
        /// </summary>
        /// <param name="row">数据来源</param>
        /// <returns>
        /// 成功：返回本实体类，如果获取时失败则返回null
        /// </returns>
        public AdInfo ConvertDataRowToEntity(System.Data.DataRow row)
        {
            try
            {
                return adObj.ConvertDataRowToEntity(row);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataRowToEntity(...):" + ex.Message);
            }
        }
    }
}
