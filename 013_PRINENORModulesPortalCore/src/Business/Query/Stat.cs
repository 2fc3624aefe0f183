/*
 * Business wrapper over the data-access Stat class for order and sales statistics. Each method
 * hands sqlFilter straight to the data layer, together with orderBy for the product ranking, and
 * returns the resulting DataTable. Grouping by day or month, summing and ranking all happen in the
 * data layer. Errors are rethrown as a plain Exception whose message is CODE_PATH, the method name
 * and the original message. For example, a failure in the brand ranking reads
 * "Core.Query.Stat.Get_Brand_SaleRank_DataList(...):" followed by the error text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.FX.Core;
using PRINENOR.Modules.Portal.Core.DataAccess;
using PRINENOR.Modules.Portal.Core.DataAccess.Query;
using PRINENOR.Modules.Portal.Core.Config;

namespace PRINENOR.Modules.Portal.Core.Business.Query
{
    /// <summary>
    /// 统计
    /// </summary>
    public class Stat
    {
        #region 变量

        #region CODE_PATH

        /// <summary>
        /// Unlike ProductType, the method names are appended directly after this prefix, with no
        /// class name in between.
        /// </summary>
        private const string CODE_PATH = "Core.Query.Stat.";

        #endregion

        /// <summary>
        /// 统计的数据库访问对象
        /// </summary>
        private PRINENOR.Modules.Portal.Core.DataAccess.Query.Stat statObj = null;

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>      
        public Stat()
        {
            // One data-access object per Stat instance, shared by all methods.
            statObj = new PRINENOR.Modules.Portal.Core.DataAccess.Query.Stat();
        }

        #endregion

        #region 成员方法

        #region 数据总方式
        /// <summary>
        /// 根据记录日期分组获得订单数据列表
        /// </summary>
        /// <param name="sqlFilter">SQL过滤条件，可为空</param>
        /// <returns></returns>
        public DataTable Get_OrderCount_ByDay_DataList(string sqlFilter)
        {
            try
            {
                // Order counts grouped by day. The filter text is passed along unchanged and may
                // be empty.
                return statObj.Get_OrderCount_ByDay_DataList(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_OrderCount_ByDay_DataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 根据记录月份分组获得订单数据列表
        /// </summary>
        /// <param name="sqlFilter">SQL过滤条件，可为空</param>
        /// <returns></returns>
        public DataTable Get_OrderCount_ByMonth_DataList(string sqlFilter)
        {
            try
            {
                // Monthly counterpart of the daily order count.
                return statObj.Get_OrderCount_ByMonth_DataList(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_OrderCount_ByMonth_DataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 根据记录日期分组获得订单销售额数据统计列表
        /// </summary>
        /// <param name="sqlFilter">SQL过滤条件，可为空</param>
        /// <returns></returns>
        public DataTable Get_OrderCharges_ByDay_DataList(string sqlFilter)
        {
            try
            {
                // Sums sales amounts per day rather than counting orders.
                return statObj.Get_OrderCharges_ByDay_DataList(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_OrderCharges_ByDay_DataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 根据记录月份分组获得订单销售额数据统计列表
        /// </summary>
        /// <param name="sqlFilter">SQL过滤条件，可为空</param>
        /// <returns></returns>
        public DataTable Get_OrderCharges_ByMonth_DataList(string sqlFilter)
        {
            try
            {
                // Monthly counterpart of the daily sales amount.
                return statObj.Get_OrderCharges_ByMonth_DataList(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_OrderCharges_ByMonth_DataList(...):" + ex.Message);
            }
        }
        #endregion 数据总方式


        #region 商品销售排行榜
        /// <summary>
        /// 获得商品销售排行数据列表
        /// </summary>
        /// <param name="sqlFilter">SQL过滤条件，可为空</param>
        /// <param name="orderBy">排序</param>
        /// <returns></returns>
        public DataTable Get_Product_SaleRank_DataList(string sqlFilter, string orderBy)
        {
            try
            {
                // Only the product ranking accepts orderBy. The brand and member rankings take
                // their order from the data layer.
                return statObj.Get_Product_SaleRank_DataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_Product_SaleRank_DataList(...):" + ex.Message);
            }
        }
        #endregion


        #region 品牌销售排行榜

        /// <summary>
        /// 获得品牌销售排行数据列表
        /// </summary>
        /// <param name="sqlFilter">SQL过滤条件，可为空</param>
        /// <returns></returns>
        public DataTable Get_Brand_SaleRank_DataList(string sqlFilter)
        {
            try
            {
                return statObj.Get_Brand_SaleRank_DataList(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_Brand_SaleRank_DataList(...):" + ex.Message);
            }
        }
        #endregion


        #region 会员消费排行榜
        /// <summary>
        /// 获得会员消费排行数据列表
        /// </summary>
        /// <param name="sqlFilter">SQL过滤条件，可为空</param>
        /// <returns></returns>
        public DataTable Get_Member_ConsumeRank_DataList(string sqlFilter)
        {
            try
            {
                // Member spending ranking. Like the others, it returns whatever table the data
                // layer builds for the filter.
                return statObj.Get_Member_ConsumeRank_DataList(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Get_Member_ConsumeRank_DataList(...):" + ex.Message);
            }
        }
        #endregion

        #endregion 成员方法
    }
}
