/*
 * Business-layer wrapper for site templates that forwards each operation to one data-access object
 * built in the constructor. Add is the only method with a rule of its own: it refuses a template
 * whose Template_Code already exists and reports this through errorMsg instead of throwing. Every
 * other failure is caught and rethrown as an Exception whose message starts with
 * "Core.SiteTemplate." and the method name. The list methods read a DataTable and map its rows to
 * SiteTemplateInfo through the data-access converter.
 */
using System;
using System.Data;
using PRINENOR.Modules.Shop.Core.Models.Basic;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Modules.Shop.Core.DataAccess.Basic;

namespace PRINENOR.Modules.Shop.Core.Business.Basic
{
    public class SiteTemplate
    {
        private const string bizCodePath = "Core.SiteTemplate.";

        /// <summary>
        /// Shared by all methods, including the duplicate check inside Add.
        /// </summary>
        private DataAccess.Basic.SiteTemplate siteTemplateObj = null;

        public SiteTemplate()
        {
            siteTemplateObj = new DataAccess.Basic.SiteTemplate();
        }

        /// <summary>
        /// 添加一条记录
        /// </summary>
        /// <param name="entity">要添加的内容实体对象</param>
        /// <param name="errorMsg">出错信息</param>
        public bool Add(SiteTemplateInfo entity, out string errorMsg, params object[] args)
        {
            // errorMsg stays null on success and when an exception is thrown; the only place it is
            // set is a failed duplicate check.
            errorMsg = null;

            // The check goes through the public ExistsByID, so a failure there is wrapped twice:
            // "Core.SiteTemplate.Add(...):Core.SiteTemplate.ExistsByID(...):" followed by the
            // inner message.
            try
            {
                //判断标识是否已经存在
                if (ExistsByID(entity.Template_Code))
                {
                    // Template_Code is a string key, so duplicates are found by code rather than
                    // by numeric id; the message quotes the code between brackets.
                    errorMsg = "系统中已经存在标识为[" + entity.Template_Code + "]的网站模板！";
                    // Returning false here skips Insert, so no row is written for a duplicate
                    // code.
                    return false;
                }

                // Only Template_Code is checked; a duplicate Template_Name is not refused here.
                return siteTemplateObj.Insert(entity);
            }
            catch (Exception ex)
            {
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
                // Removes by numeric record id, not by Template_Code, and checks for no existence
                // first.
                return siteTemplateObj.Delete(rID);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "Delete(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 检测指定的ID是否已经存在
        /// </summary>
        public bool ExistsByID(string templateCode)
        {
            try
            {
                // Looks up by Template_Code, the same key that Add checks for duplicates.
                return siteTemplateObj.ExistsByID(templateCode);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "ExistsByID(...):" + ex.Message));
            }
        }


        /// <summary>
        /// 检测指定的名称记录是否已经存在
        /// </summary>
        public bool ExistsByName(string template_Name)
        {
            try
            {
                // Add does not call this, so callers that need unique names must check first.
                return siteTemplateObj.ExistsByName(template_Name);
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
        public SiteTemplateInfo GetEntity(int rID)
        {
            try
            {
                // Fetched by numeric id; this class has no entity lookup by Template_Code.
                return siteTemplateObj.GetEntity(rID);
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
                // sqlFilter and orderBy go to the data layer as raw SQL fragments.
                return siteTemplateObj.GetDataList(sqlFilter, orderBy);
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
                // currPage and pageSize pass through unchanged; the data layer decides how pages
                // are counted.
                return siteTemplateObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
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
                // Use the same sqlFilter as the paged list so that the total matches the pages
                // shown.
                return siteTemplateObj.GetDataListCnt(sqlFilter);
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
        public System.Collections.Generic.List<SiteTemplateInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // Reads every matching row, then maps them all through
                // ConvertDataTableToEntityList.
                DataTable dtb = siteTemplateObj.GetDataList(sqlFilter, orderBy);
                System.Collections.Generic.List<SiteTemplateInfo> list = ConvertDataTableToEntityList(dtb);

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
        public System.Collections.Generic.List<SiteTemplateInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // One page of rows, mapped the same way as the unpaged list.
                DataTable dtb = siteTemplateObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                System.Collections.Generic.List<SiteTemplateInfo> list = ConvertDataTableToEntityList(dtb);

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
                // The row limit topNum is applied by the data layer.
                return siteTemplateObj.GetTopXDataList(topNum, sqlFilter, orderBy);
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
        private System.Collections.Generic.List<SiteTemplateInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            try
            {
                // Rows are copied in table order, so the list keeps the ordering produced by
                // orderBy; an empty table gives an empty list.
                System.Collections.Generic.List<SiteTemplateInfo> list = new System.Collections.Generic.List<SiteTemplateInfo>();
                SiteTemplateInfo entity = null;

                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    entity = new SiteTemplateInfo();
                    DataRow row = dtb.Rows[i];
                    // Each item is the object returned by the data-layer converter, not the
                    // instance created on the line above.
                    entity = siteTemplateObj.ConvertDataRowToEntity(row);

                    list.Add(entity);
                }

                return list;
            }
            catch (Exception ex)
            {
                // GetList wraps this message again with its own prefix, so a conversion error
                // shows both method names.
                throw (new Exception(bizCodePath + "ConvertDataTableToEntityList(...):" + ex.Message));
            }
        }


        /// <summary>
        /// 将DataRow转换为记录实体对象
        /// </summary>
        /// <param name="row">源DataRow</param>
        public SiteTemplateInfo ConvertDataRowToEntity(DataRow row)
        {
            try
            {
                // Exposed so callers can convert single rows from GetDataList exactly as GetList
                // does.
                return siteTemplateObj.ConvertDataRowToEntity(row);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "ConvertDataRowToEntity(...):" + ex.Message));
            }
        }
    }
}
