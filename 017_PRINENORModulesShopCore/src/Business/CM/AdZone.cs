/*
 * Validates and carries out the creating, updating and deleting of ad zones, and reads them back
 * as DataTables or typed lists. All storage work goes to the data-access AdZone held in adZoneObj.
 * Add and Update refuse a Zone_Name that ExistsByName already finds, and Add fills Zone_ID from
 * DBUtils.GetMaxValue only after that check passes. Delete runs in a fixed order: it counts the
 * ads carrying the zone's ID through the Ad business class, then removes the zone's DefaultAd
 * image file through ClearResources, then deletes the row. Each public method rethrows any failure
 * as a new Exception whose message is CODE_PATH, then the method name, then the inner message.
 */
using System;
using System.Data;
using System.Collections.Generic;
using PRINENOR.Modules.Shop.Core.DataAccess.CM;
using PRINENOR.Modules.Shop.Core.Models.CM;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;
using AdZoneInfo = PRINENOR.Modules.Portal.Core.Models.CM.AdZoneInfo;


namespace PRINENOR.Modules.Shop.Core.Business.CM
{
    /// <summary>
    /// 广告位
    /// </summary>
    public class AdZone
    {
        /// <summary>
        /// Prefix for rethrown messages. Joined with the class and method text it gives, for
        /// example, "Core.AdZone.AdZone.Add(...):" followed by the inner exception's message, so
        /// callers see only message text.
        /// </summary>
        private const string CODE_PATH = "Core.AdZone.";
        /// <summary>
        /// Each AdZone instance builds its own data-access object in the constructor and never
        /// replaces it, so instances share no state through this field.
        /// </summary>
        private PRINENOR.Modules.Shop.Core.DataAccess.CM.AdZone adZoneObj;

        public AdZone()
        {
            adZoneObj = new PRINENOR.Modules.Shop.Core.DataAccess.CM.AdZone();
        }

        #region Create&Delete&Update

        public bool Add(AdZoneInfo entity, out string errorMsg, params object[] args)
        {
            // Returns false with errorMsg set when the name is already in use, and otherwise
            // returns the result of Insert. The args parameter is accepted but never read. The
            // name check comes before ID assignment, so a rejected call leaves entity.Zone_ID as
            // the caller passed it.
            errorMsg = null;
            try
            {
                //检查是否存在同名Name
                if (this.ExistsByName(entity.Zone_Name))
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Zone_Name + "]的广告位！";
                    return false;
                }

                // Any Zone_ID the caller set is discarded here. The table name is built by
                // prefixing "AdZones" with DBConfig.Tb_Prefix, so the same code serves whatever
                // prefix is configured.
                entity.Zone_ID = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "AdZones", "Zone_ID", true);
                return adZoneObj.Insert(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.Add(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 删除AdZone
        /// </summary>
        /// <param name="zone_ID"></param>
        /// <param name="errorMsg"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public bool Delete(int zone_ID, out string errorMsg, params object[] args)
        {
            // Deletion runs as child check, file clean-up, then row delete. The boolean that
            // ClearResources returns is not inspected, so the row delete still runs when it
            // reports a missing record or a failed file delete; errorMsg then carries that message
            // even when this method returns true.
            errorMsg = null;
            try
            {
                //判断是否存在子级数据
                int cnt = new Ad().GetDataListCnt("Zone_ID=" + zone_ID.ToString());
                // The count comes from the Ad business class using a filter text built from the
                // ID; for example, zone 12 gives "Zone_ID=12". Any count above zero stops here
                // with a message and false, before any file or row is touched.
                if (cnt > 0)
                {
                    errorMsg = "系统中存在属于该广告位的广告，暂时不能删除该广告位！";
                    return false;
                }

                //1.清理文件
                this.ClearResources(zone_ID, out errorMsg);
                //2.删除数据库记录
                return adZoneObj.Delete(zone_ID);
            }
            catch (Exception ex)
            {
                // A failure inside Ad.GetDataListCnt is already wrapped by that class, so its
                // message arrives here with its own prefix in front, and this line adds a second
                // prefix.
                throw new Exception(CODE_PATH + "AdZone.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 清理资源
        /// </summary>
        /// <param name="zone_ID"></param>
        /// <param name="errorMsg"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public bool ClearResources(int zone_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The record is read fresh from the data layer, because only the stored DefaultAd
                // value says which file to remove.
                AdZoneInfo entity = adZoneObj.GetEntity(zone_ID);
                // A null result and a Zone_ID of 0 both count as "no record": the method returns
                // false with a message and deletes no file.
                if (entity == null || entity.Zone_ID == 0)
                {
                    errorMsg = "数据库记录不存在！";
                    return false;
                }

                // The path joins the physical ad-zone root from ResourceConfig and the stored
                // DefaultAd file name with a backslash; for example, DefaultAd "top.jpg" becomes
                // root + "\top.jpg".
                string image = ResourceConfig.GetAdZonePhyRootFolder() + "\\" + entity.DefaultAd;

                // The inner try turns file-system errors into false plus the exception text in
                // errorMsg. Only failures in the record lookup reach the outer catch and are
                // rethrown.
                try
                {
                    if (System.IO.File.Exists(image))
                    {
                        FSHelper.DeleteFile(image);
                    }

                    // A file that is already absent is not an error, so the method reports true
                    // both after deleting and when nothing was there.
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
                throw new Exception(CODE_PATH + "AdZone.ClearResources(...):" + ex.Message);
            }
        }

        public bool Update(AdZoneInfo entity, string oldName, out string errorMsg, params object[] args)
        {
            // The duplicate check runs only when the name differs from oldName, using an ordinal,
            // case-sensitive comparison, so saving a zone under its own name never fails. For
            // example, renaming "Top" to "Banner" asks ExistsByName("Banner"), while "Top" to
            // "top" also triggers a lookup.
            errorMsg = null;
            try
            {

                //检查是否存在同名Name
                if (entity.Zone_Name != oldName && this.ExistsByName(entity.Zone_Name))
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Zone_Name + "]的广告位！";
                    return false;
                }

                // Unlike Add, Update keeps the entity's own Zone_ID and hands the whole entity to
                // the data layer.
                return adZoneObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.Update(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 根据参数更新广告资源
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                // The key and value strings go to the data layer unchanged; this method does no
                // existence check and removes no old image file.
                return adZoneObj.UpdateImage(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.UpdateImage(...):" + ex.Message);
            }
        }
        #endregion

        #region Select

        /// <summary>
        /// 检查某个ID是否存在
        /// </summary>
        /// <param name="zone_ID"></param>
        /// <returns></returns>
        public bool ExistsByID(int zone_ID)
        {
            try
            {
                // Pure pass-through to the data layer; the only added behaviour is the prefixed
                // rethrow.
                return adZoneObj.ExistsByID(zone_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检测某个Name是否已经被使用
        /// </summary>
        /// <param name="zone_Name"></param>
        /// <returns></returns>
        public bool ExistsByName(string zone_Name)
        {
            try
            {
                // Add and Update both depend on this lookup for their name-uniqueness rule, so a
                // change in its matching, such as case handling, changes what counts as a
                // duplicate there.
                return adZoneObj.ExistsByName(zone_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.ExistsByName(...):" + ex.Message);
            }
        }

      
        /// <summary>
        /// 选取指定的AdZone
        /// </summary>
        /// <param name="zone_ID"></param>
        /// <returns></returns>
        public AdZoneInfo GetEntity(int zone_ID)
        {
            try
            {
                return adZoneObj.GetEntity(zone_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 选取AdZone列表DataTable
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter and orderBy are passed on as raw text and become part of the data
                // layer's query.
                return adZoneObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 选取AdZone列表DataTable--支持分页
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
                // currPage counts from 1, as the doc comment states; the paging itself is done in
                // the data layer.
                return adZoneObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 选取AdZone个数
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
				// Also used by AdZoneCategory.Delete with a "Category_ID=<id>" filter to decide
				// whether a category still has zones.
				return adZoneObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.GetDataListCnt(...):" + ex.Message);
            }     
        }



        /// <summary>
        /// 选取AdZone列表
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public List<AdZoneInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // Reads the same table that GetDataList returns, then maps it. A mapping error
                // from the private converter, which has no catch of its own, is wrapped here with
                // the GetList prefix.
                DataTable dtb = adZoneObj.GetDataList(sqlFilter, orderBy);
                List<AdZoneInfo> list = this.ConvertDataTableToEntityList(dtb);
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AdZone.GetList(...):" + ex.Message);
            }

        }

        /// <summary>
        /// 选取AdZone列表--支持分页
        /// </summary>
        /// <param name="currPage">当前页：从1开始</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
		public List<AdZoneInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
			try
			{
				// Same mapping as the unpaged GetList, applied only to the rows of the requested
				// page.
				DataTable dtb = adZoneObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
				List<AdZoneInfo> list = this.ConvertDataTableToEntityList(dtb);
				return list;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "AdZone.GetList(...):" + ex.Message);
			}

        }

        #endregion

        #region 功能函数

        /// <summary>
        /// 数据表对象转换成实体列表对象
        /// </summary>
        /// <param name="dtb"></param>
        /// <returns></returns>
        private List<AdZoneInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            // Produces one entity per row in table order; an empty table gives an empty list. The
            // DataRow lookups by column name throw if the table lacks a column, so a query result
            // without, for example, AdCount fails the whole conversion.
            List<AdZoneInfo> list = new List<AdZoneInfo>();
            AdZoneInfo entity = null;
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                entity = new AdZoneInfo();
                DataRow row = dtb.Rows[i];

                // Each column is copied only when it is not DBNull, so a null column leaves that
                // field at whatever AdZoneInfo's constructor gives it.
                if (row["Zone_ID"] != System.DBNull.Value)
                {
                    // Convert.ToInt32 accepts any numeric database type, so a long value of 5
                    // becomes 5, but it throws on values outside the int range.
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
                if (row["AdCount"] != System.DBNull.Value)
                {
                    entity.AdCount = Convert.ToInt32(row["AdCount"]);
                }
                if (row["DefaultAd"] != System.DBNull.Value)
                {
                    entity.DefaultAd = row["DefaultAd"].ToString();
                }
                if (row["DefaultAdLink"] != System.DBNull.Value)
                {
                    entity.DefaultAdLink = row["DefaultAdLink"].ToString();
                }
                list.Add(entity);
            }

            return list;
        }
        #endregion
    }
}
