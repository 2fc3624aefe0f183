using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.FX.Core;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Models.Basic;

namespace PRINENOR.Modules.Portal.Core.Business.Basic
{
    /// <summary>
    /// 【实体】网站模板管理类
    /// </summary>
    public class SiteTemplate
    {
        /// <summary>
        /// Prefix put before every rethrown message, so the outer text shows which class and method
        /// failed.
        /// </summary>
        private const string CODE_PATH = "Core.SiteTemplate.";

        /// <summary>
        /// One data-access object per instance; every method here delegates to it.
        /// </summary>
        private PRINENOR.Modules.Portal.Core.DataAccess.Basic.SiteTemplate siteTemplateObj;

        /// <summary>
        /// 【实体】网站模板管理类
        /// </summary>
        public SiteTemplate()
        {
            siteTemplateObj = new PRINENOR.Modules.Portal.Core.DataAccess.Basic.SiteTemplate();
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
        public bool Add(SiteTemplateInfo entity, out string errorMsg, params object[] args)
        {
            // errorMsg stays null on every success path and on a failed Insert; only the
            // duplicate-code branch sets it.
            errorMsg = null;
            try
            {
                // The duplicate check is on Template_Code, not on the name. ExistsByName is not
                // called here, so two templates may share a name.
                if (ExistsByID(entity.Template_Code))
                {
                    // On a duplicate, nothing is written and the caller gets false with this
                    // message. No exception is thrown for this case.
                    errorMsg = "系统中已经存在标识为[" + entity.Template_Code + "]的网站模板！";
                    return false;
                }

                // The Insert result is returned as it stands. A false result from it leaves
                // errorMsg null.
                return siteTemplateObj.Insert(entity);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception carrying only the prefixed message.
                // The original exception type and stack trace are not kept as an inner exception.
                throw new Exception(CODE_PATH + "Add(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 依据唯一编号删除一条网站模板数据库记录
        /// </summary>
        /// <param name="rID">唯一编号</param>
        /// <param name="errorMsg">输出参数：错误信息</param>
        /// <param name="args">参数数组(用于扩展;暂时没有用)</param>
        /// <returns>
        /// 成功或：返回True；
        /// 失败：返回False,并在errorMsg中返回错误信息
        /// )
        /// </returns>
        /// <example>
        /// string errorMsg;
        /// </example>
        public bool Delete(int rID, out string errorMsg, params object[] args)
        {
            // errorMsg is never set in this method. A false result gives the caller no message.
            errorMsg = null;
            try
            {
                // The record is removed by rID with no dependency or existence check at this
                // layer.
                return siteTemplateObj.Delete(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 依据网站模板编号，判断系统是否存在该编号的网站模板
        /// </summary>
        /// <param name="templateCode">网站模板编号</param>
        /// <returns>
        /// 存在：返回True；
        /// 不存在：返回False
        /// </returns>
        /// <example>
        /// string SiteTemplateName;
        /// </example>
        public bool ExistsByID(string templateCode)
        {
            try
            {
                // The argument is a template code string despite the method name. Add relies on
                // this to reject duplicate codes.
                return siteTemplateObj.ExistsByID(templateCode);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByID(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 依据网站模板名称，判断系统是否存在该名称的网站模板
        /// </summary>
        /// <param name="template_Name">网站模板名称</param>
        /// <returns>
        /// 存在：返回True；
        /// 不存在：返回False
        /// </returns>
        /// <example>
        /// string userNickName;
        /// </example>
        public bool ExistsByName(string template_Name)
        {
            try
            {
                // Compares by template name. Nothing in this class calls it before writing, so
                // callers must check names themselves.
                return siteTemplateObj.ExistsByName(template_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 依据自增长列的编号、获取一条记录的实体
        /// </summary>
        /// <param name="rID">要获取记录的自增长列的编号</param>
        /// <returns>
        /// 返回本实体类，如果获取时失败则返回null
        /// </returns>
        /// <example>
        /// int rID;
        /// </example>
        public SiteTemplateInfo GetEntity(int rID)
        {
            try
            {
                // Whatever the data layer returns for a missing rID is passed through unchanged.
                return siteTemplateObj.GetEntity(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="sqlFilter">枚举;null:没有过滤条件;WHERE 过滤条件;ORDER BY 排序字段;WHERE 过滤条件; ORDER BY 排序字段</param>
        /// <param name="orderBy">排序方式;如：userName DESC</param>
        /// <returns>
        /// 返回：数据集，有异常返回时null
        /// </returns>
        /// <example>
        /// string filter = "";
        /// string orderBy = "userName Desc";
        /// DataTable dtbInfo = frame.GetDataList(filter, orderBy);
        /// </example>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter and orderBy are handed to the data layer as SQL text. Callers must not
                // build them from unchecked user input.
                return siteTemplateObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 分页获取数据
        /// </summary>
        /// <param name="currPage">当前页(页码從1開始計算)</param>
        /// <param name="pageSize">每一頁的記錄數</param>
        /// <param name="sqlFilter">枚举;null:没有过滤条件;WHERE 过滤条件;ORDER BY 排序字段;WHERE 过滤条件; ORDER BY 排序字段</param>
        /// <param name="orderBy">排序方式;如：userName DESC</param>
        /// <returns>
        /// 返回：数据集，有异常返回时null
        /// </returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // currPage starts at 1, as the parameter docs state.
                return siteTemplateObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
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
                // Takes the same filter text as GetDataList, so a count and a page built from one
                // filter describe the same rows.
                return siteTemplateObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 依据过滤条件获取数据
        /// </summary>
        ///<param name="sqlFilter">枚举;null:没有过滤条件;WHERE 过滤条件;ORDER BY 排序字段;WHERE 过滤条件; ORDER BY 排序字段</param>
        /// <param name="orderBy">排序方式;如：userName DESC</param>
        /// <returns>返回：List形式的实体，有异常返回时null</returns>
        /// <example>
        /// string filter = "";
        /// string orderBy = "userName Desc";
        /// List<RoleModel> list = frame.GetList(sqlFilter, orderBy);
        /// </example>
        public List<SiteTemplateInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // Same query as GetDataList(sqlFilter, orderBy); only the rows are turned into
                // entities.
                DataTable dtb = siteTemplateObj.GetDataList(sqlFilter, orderBy);

                List<SiteTemplateInfo> EntityList = ConvertDataTableToEntityList(dtb);

                return EntityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 依据过滤条件获取数据
        /// </summary>
        /// <param name="currPage">当前页（页码從1開始計算）</param>
        /// <param name="pageSize">每一頁的記錄數</param>
        /// <param name="sqlFilter">枚举;null:没有过滤条件;WHERE 过滤条件;ORDER BY 排序字段;WHERE 过滤条件; ORDER BY 排序字段</param>
        /// <param name="orderBy">排序方式;如：userName DESC</param>
        /// <returns>返回：List形式的实体，有异常返回时null</returns>
        public List<SiteTemplateInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Paged variant. The list holds at most pageSize entities, in the order set by
                // orderBy.
                DataTable dtb = siteTemplateObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);

                List<SiteTemplateInfo> EntityList = ConvertDataTableToEntityList(dtb);

                return EntityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetList(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 依据条件获取TopX条记录
        /// </summary>
        /// <param name="topNum">TopX</param>
        /// <param name="sqlFilter">枚举;null:没有过滤条件;WHERE 过滤条件;ORDER BY 排序字段;WHERE 过滤条件; ORDER BY 排序字段</param>
        /// <param name="orderBy">排序方式;如：userName DESC</param>
        /// <returns>
        /// 返回：数据集，有异常返回时null
        /// </returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                // topNum is passed through unchecked, so zero or a negative count is left to the
                // data layer.
                return siteTemplateObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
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
        private List<SiteTemplateInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            try
            {
                // An empty table gives an empty list, never null. A null dtb throws, and the catch
                // below wraps it.
                List<SiteTemplateInfo> list = new List<SiteTemplateInfo>();

                SiteTemplateInfo SiteTemplateEntity = null;

                for (int i = 0, length = dtb.Rows.Count; i < length; i++)
                {
                    // This new instance is replaced at once by the converter's result on the next
                    // lines. The list holds whatever ConvertDataRowToEntity returns, including
                    // null.
                    SiteTemplateEntity = new SiteTemplateInfo();
                    DataRow dtr = dtb.Rows[i];

                    SiteTemplateEntity = siteTemplateObj.ConvertDataRowToEntity(dtr);

                    list.Add(SiteTemplateEntity);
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
        public SiteTemplateInfo ConvertDataRowToEntity(System.Data.DataRow row)
        {
            try
            {
                // Public wrapper over the same converter the list methods use, for callers that
                // hold a single row.
                return siteTemplateObj.ConvertDataRowToEntity(row);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataRowToEntity(...):" + ex.Message);
            }
        }


    }
}
