/*
 * Manages hot search keyword records through a single data-access object created in the
 * constructor, and rethrows failures with the "Core.HotKeywords." path and the method name. Add
 * sets the entity's Order_Index from the current column maximum before inserting. Take records a
 * user search: it first tries to raise the search count of an existing keyword of the given type,
 * and inserts a new record with a count of 1 only when that update reports false. The remaining
 * methods pass queries through or convert DataTables to HotKeywordsInfo lists row by row.
 */
using System;
using System.Data;
using System.Collections.Generic;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Shop.Core.Business.Operation
{
    /// <summary>
    /// 热搜词管理
    /// </summary>
    public class HotKeywords
    {
        #region Variables
        /// <summary>代码路径</summary>
        private const string CODE_PATH = "Core.HotKeywords.";
        /// <summary>数据访问层对象</summary>
        private DataAccess.Operation.HotKeywords hotKeywordsObj = null;
        #endregion

        #region Constructor
        /// <summary>
        /// The keyword accessor is created per instance, and every method below uses it.
        /// </summary>
        public HotKeywords()
        {
            this.hotKeywordsObj = new PRINENOR.Modules.Shop.Core.DataAccess.Operation.HotKeywords();
        }
        #endregion

        #region Add
        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">输入参数</param>
        /// <returns></returns>
        public bool Add(PRINENOR.Modules.Shop.Core.Models.Operation.HotKeywordsInfo entity, out string errorMsg, params object[] args)
        {
            // Failures are reported by exception, so errorMsg stays null on every path through
            // this method.
            errorMsg = null;
            // Inside the try, Order_Index is taken from DBUtils.GetMaxValue over the Order_Index
            // column of the table named Config.DBConfig.Tb_Prefix plus "HotKeywords". This
            // overwrites any value the caller set, which places the new record at the end of the
            // order.
            try
            {
                //增加该记录到最后

                entity.Order_Index = DBUtils.GetMaxValue(Config.DBConfig.Tb_Prefix + "HotKeywords", "Order_Index", true);

                // The insert runs only after Order_Index is assigned; a failure in either step is
                // wrapped by the catch below.
                return this.hotKeywordsObj.Insert(entity);
            }
            catch (Exception ex)
            {
                // The message becomes "Core.HotKeywords.Add(...):" followed by the original text.
                throw new Exception(CODE_PATH + "Add(...):" + ex.Message);
            }
        }
        #endregion

        #region Delete
        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="rID">编号</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">输入参数</param>
        /// <returns></returns>
        public bool Delete(int rID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // No other checks run before the record is deleted by rID.
                return this.hotKeywordsObj.Delete(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Delete(...):" + ex.Message);
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// 更新记录
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">输入参数</param>
        /// <returns></returns>
        public bool Update(PRINENOR.Modules.Shop.Core.Models.Operation.HotKeywordsInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The entity is passed through as it is, including whatever Order_Index the caller
                // left on it.
                return this.hotKeywordsObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Update(...):" + ex.Message);
            }
        }
        #endregion

        #region GetEntity
        /// <summary>
        /// 根据ID获取记录
        /// </summary>
        /// <param name="rID">ID</param>
        /// <returns></returns>
        public PRINENOR.Modules.Shop.Core.Models.Operation.HotKeywordsInfo GetEntity(int rID)
        {
            try
            {
                // The data-access result is returned unchecked, so callers handle a missing record
                // themselves.
                return this.hotKeywordsObj.GetEntity(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetEntity(...):" + ex.Message);
            }            
        }
        #endregion

        #region GetDataList
        /// <summary>
        /// 获取DataTable
        /// </summary>
        /// <param name="sqlFilter">限制条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // The filter and order are raw SQL fragments handed to the data-access layer.
                return this.hotKeywordsObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 分页获取DataTable
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">页数据量</param>
        /// <param name="sqlFilter">限制条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns></returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // The paging meaning of currPage and pageSize is defined by the data-access layer.
                return this.hotKeywordsObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取查询数量
        /// </summary>
        /// <param name="sqlFilter">限制条件</param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // This counts rows for the same kind of raw filter that GetDataList takes.
                return this.hotKeywordsObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataListCnt(...):" + ex.Message);
            }
        }
        #endregion

        #region GetList
        /// <summary>
        /// 获取实体集合（根据自定义条件）
        /// </summary>
        /// <param name="sqlFilter">限制条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns></returns>
        public List<PRINENOR.Modules.Shop.Core.Models.Operation.HotKeywordsInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // The table is read and then converted into entities in row order.
                DataTable dtb = this.hotKeywordsObj.GetDataList(sqlFilter, orderBy);
                List<PRINENOR.Modules.Shop.Core.Models.Operation.HotKeywordsInfo> list = ConvertDataTableToEntityList(dtb);
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 分页获取实体集合（根据自定义条件）
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">页数据量</param>
        /// <param name="sqlFilter">限制条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns></returns>
        public List<PRINENOR.Modules.Shop.Core.Models.Operation.HotKeywordsInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // This applies the same read-then-convert steps as the overload above, on one
                // page.
                DataTable dtb = this.hotKeywordsObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<PRINENOR.Modules.Shop.Core.Models.Operation.HotKeywordsInfo> list = ConvertDataTableToEntityList(dtb);
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetList(...):" + ex.Message);
            }
        }
        #endregion

        #region GetTopXDataList
        /// <summary>
        /// 读取Top x 个记录
        /// </summary>
        /// <param name="topNum">返回前几个</param>
        /// <param name="sqlFilter">筛选条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns></returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                // topNum, the filter and the order pass through unchanged.
                return this.hotKeywordsObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }
        #endregion

        #region 类型转换
        #region private ConvertDataTableToEntityList
        /// <summary>
        /// DataTable转化为list
        /// </summary>
        /// <param name="dtb"></param>
        /// <returns></returns>
        private List<PRINENOR.Modules.Shop.Core.Models.Operation.HotKeywordsInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            try
            {
                List<PRINENOR.Modules.Shop.Core.Models.Operation.HotKeywordsInfo> list = new List<Models.Operation.HotKeywordsInfo>();
                PRINENOR.Modules.Shop.Core.Models.Operation.HotKeywordsInfo entity = null;
                // An empty table yields an empty list; each row is converted by the data-access
                // layer in table order.
                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    entity = new PRINENOR.Modules.Shop.Core.Models.Operation.HotKeywordsInfo();
                    DataRow row = dtb.Rows[i];
                    entity = this.hotKeywordsObj.ConvertDataRowToEntity(row);
                    list.Add(entity);
                }
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataTableToEntityList(...):" + ex.Message);
            }
        }
        #endregion

        #region ConvertDataRowToEntity
        /// <summary>
        /// 行到实体
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public PRINENOR.Modules.Shop.Core.Models.Operation.HotKeywordsInfo ConvertDataRowToEntity(DataRow row)
        {
            try
            {
                // This exposes the same per-row conversion that the list helper uses.
                return this.hotKeywordsObj.ConvertDataRowToEntity(row);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataRowToEntity(...):" + ex.Message);
            }
        }
        #endregion
        #endregion
        #region Take

        /// <summary>
        /// 获取并记录用户搜索关键词
        /// </summary>
        /// <param name="keywords">关键词内容</param>
        /// <param name="keywordsType">关键词类型</param>
        /// <param name="args">输入参数，如：会员ID</param>
        /// <returns></returns>
        public bool Take(string keywords, string keywordsType, params object[] args)
        {
            try
            {
                // A false result from UpdateSearchCnt is taken to mean no record exists for this
                // keyword and type, so a new one is created; a true result ends the call with
                // true.
                if (!this.hotKeywordsObj.UpdateSearchCnt(keywords, keywordsType))//无该关键词热搜记录？
                {
                    Models.Operation.HotKeywordsInfo entity = new Models.Operation.HotKeywordsInfo();
                    entity.Keywords_Type = keywordsType;
                    entity.Keywords_Content = keywords;
                    // The count starts at 1, so the new record also counts the search that created
                    // it.
                    entity.Keywords_SearchCnt = 1;
                    // The link fields are set to empty strings rather than left null.
                    entity.Keywords_Link = String.Empty;
                    entity.Link_OpenType = String.Empty;

                    // Order_Index is not assigned on this path, unlike in Add, so the entity keeps
                    // its default value.
                    return this.hotKeywordsObj.Insert(entity);
                }
                else
                    return true;
            }
            catch (Exception ex)
            {
                // Failures from either the update or the insert are reported as
                // "Core.HotKeywords.Take(...):" followed by the original message.
                throw new Exception(CODE_PATH + "Take(...):" + ex.Message);
            }
        }
        #endregion
    }
}
