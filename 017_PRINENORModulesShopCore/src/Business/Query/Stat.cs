/*
 * Business-layer entry point for sales statistics: daily and monthly order counts and order
 * totals, product and brand sales rankings, and member spending rankings. Every public method
 * passes its SQL filter text unchanged to the one data-access Stat object built in the constructor
 * and returns the DataTable that object produces; product ranking also passes a sort clause. A
 * failure comes back as a new Exception whose message joins CODE_PATH, the method name and the
 * original message. The original exception is not attached as the inner exception, so only its
 * message text carries over.
 */
using System;
using System.Data;

using PRINENOR.Modules.Shop.Core.Models;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Modules.Shop.Core.Models.Commodity;


namespace PRINENOR.Modules.Shop.Core.Business.Query
{
    /// <summary>
    /// 汇总统计
    /// </summary>
    public class Stat
    {
        /// <summary>
        /// Prefix for every error message raised here, so a caught message names this class and
        /// then the method, for example "Core.Query.Stat.Get_Brand_SaleRank_DataList(...):"
        /// followed by the underlying message.
        /// </summary>
        private const string CODE_PATH = "Core.Query.Stat.";

        #region 业务对象构造
        /// <summary>
        /// Written with its full namespace because the data-access class has the same name, Stat,
        /// as this business class; it is created once per instance and reused by every method.
        /// </summary>
        private PRINENOR.Modules.Shop.Core.DataAccess.Query.Stat statObj;
        public Stat()
        {
            statObj = new PRINENOR.Modules.Shop.Core.DataAccess.Query.Stat();
        }
        #endregion


        #region 获取系列数据统计
        /// <summary>
        /// 获取每日订单数统计数据集合
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <returns></returns>
        public DataTable Get_OrderCount_ByDay_DataList(string sqlFilter)
        {
            // A const string built from other constants is joined at compile time, so the error
            // prefix costs nothing at run time.
            const string ERROR_CODE = CODE_PATH + "Get_OrderCount_ByDay_DataList(...):";
            try
            {
                return statObj.Get_OrderCount_ByDay_DataList(sqlFilter);
            }
            catch (Exception ex)
            {
                // Replaces whatever exception type was thrown with a plain Exception, so callers
                // can only tell failures apart by the message text.
                throw new Exception(ERROR_CODE + ex.Message);
            }
        }

        /// <summary>
        /// 获取每个月订单数统计数据集合
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <returns></returns>
        public DataTable Get_OrderCount_ByMonth_DataList(string sqlFilter)
        {
            const string ERROR_CODE = CODE_PATH + "Get_OrderCount_ByMonth_DataList(...):";
            try
            {
                return statObj.Get_OrderCount_ByMonth_DataList(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(ERROR_CODE + ex.Message);
            }
        }

        /// <summary>
        /// 获取每天订单总金额统计数据集合
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <returns></returns>
        public DataTable Get_OrderCharges_ByDay_DataList(string sqlFilter)
        {
            const string ERROR_CODE = CODE_PATH + "Get_OrderCharges_ByDay_DataList(...):";
            try
            {
                return statObj.Get_OrderCharges_ByDay_DataList(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(ERROR_CODE + ex.Message);
            }
        }

        /// <summary>
        /// 获取每月订单总金额统计数据集合
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <returns></returns>
        public DataTable Get_OrderCharges_ByMonth_DataList(string sqlFilter)
        {
            const string ERROR_CODE = CODE_PATH + "Get_OrderCharges_ByMonth_DataList(...):";
            try
            {
                return statObj.Get_OrderCharges_ByMonth_DataList(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(ERROR_CODE + ex.Message);
            }
        }

        /// <summary>
        /// 获取商品销售排行数据集合
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataTable Get_Product_SaleRank_DataList(string sqlFilter, string orderBy)
        {
            const string ERROR_CODE = CODE_PATH + "Get_Product_SaleRank_DataList(...):";
            try
            {
                // orderBy is also passed straight through; this is the only method here that lets
                // the caller choose the sort.
                return statObj.Get_Product_SaleRank_DataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(ERROR_CODE + ex.Message);
            }
        }

        /// <summary>
        /// 获取商品品牌销售排行数据集合
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <returns></returns>
        public DataTable Get_Brand_SaleRank_DataList(string sqlFilter)
        {
            const string ERROR_CODE = CODE_PATH + "Get_Brand_SaleRank_DataList(...):";
            try
            {
                return statObj.Get_Brand_SaleRank_DataList(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(ERROR_CODE + ex.Message);
            }
        }

        /// <summary>
        /// 获取会员消费排行数据集合
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <returns></returns>
        public DataTable Get_Member_ConsumeRank_DataList(string sqlFilter)
        {
            const string ERROR_CODE = CODE_PATH + "Get_Member_ConsumeRank_DataList(...):";
            try
            {
                // Like the other methods, this adds no checks of its own: a null or empty filter
                // reaches the data-access layer as it is.
                return statObj.Get_Member_ConsumeRank_DataList(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(ERROR_CODE + ex.Message);
            }
        }
        #endregion
    }
}
