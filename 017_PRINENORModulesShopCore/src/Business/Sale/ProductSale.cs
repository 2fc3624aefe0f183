/*
 * Finds the sales activities a product is in right now, judged against this server's current local
 * time. Both methods format the current time to the minute. They keep only activities whose status
 * is '1' and whose begin and end dates enclose that minute, and they wrap any failure in an
 * Exception prefixed with the class path and method name. Promotions are read with hand-built SQL
 * through DBUtils; flash sales go through the Activity business object's GetList.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Globalization;

using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models;
using PRINENOR.Modules.Shop.Core.Models.Commodity;
using PRINENOR.Modules.Shop.Core.Models.Operation.Flashsale;
using PRINENOR.Modules.Shop.Core.Business.Operation.Flashsale;


namespace PRINENOR.Modules.Shop.Core.Business.Sale
{
    /// <summary>
    /// 商品销售
    /// </summary>
    public class ProductSale
    {
        private static string CODE_PATH = "PRINENOR.Modules.Shop.Core.Business.Sale.";

        #region 商品促销类相关业务方法
        /// <summary>
        /// 获取商品参与的促销活动
        /// </summary>
        /// <param name="productID">商品ID</param>
        /// <returns></returns>
        public static DataTable GetProductPromotionalActivities(int productID)
        {
            string ERROR_CODE = CODE_PATH + "GetProductPromotionalActivities(...):";

            try
            {
                DateTime beginDate = DateTime.Now;
                // Seconds are dropped, and the invariant culture keeps digits and separators fixed
                // whatever the server culture is. The same text is used for both bounds, and both
                // comparisons are inclusive.
                string nowStr = beginDate.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);

                //下面的sql语句可以使用服务器的当前日期，但是为了保证所有数据库操作脚本遵循相同的逻辑处理规则，
                //遂采用从客户端取当前日期的方式。
                string sql = "SELECT * FROM " + DBConfig.Tb_Prefix + "PromotionalActivities a"
                             + " WHERE Activity_Status='1' AND (Activity_Begin_Date<='" + nowStr 
                             + "' AND Activity_End_Date>='" + nowStr +"') AND Activity_ID IN"
                             + "(SELECT DISTINCT(Activity_ID) FROM "
                             + DBConfig.Tb_Prefix + "PromotionalActivity_Products WHERE Product_ID=" + productID + ")"
                             + " ORDER BY Activity_ID DESC";

                // Only the first table of the returned DataSet is used; its rows come with the
                // highest activity ID first.
                DataTable dt = DBUtils.ExecuteDataSet(sql).Tables[0];
                return dt;
            }
            catch (Exception ex)
            {
                throw new Exception(ERROR_CODE + ex.Message);
            }
        }
        #endregion

        #region 商品Flashsale类相关业务方法
        /// <summary>
        /// 获取指定商品参与的正在进行的商品Flashsale活动对象
        /// </summary>
        /// <param name="productID">商品ID</param>
        /// <returns></returns>
        public static ActivityInfo GetProductFlashsaleActivityInfo(int productID)
        {
            string ERROR_CODE = CODE_PATH + "GetProductFlashsaleActivityInfo(...):";

            try
            {
                DateTime beginDate = DateTime.Now;
                string nowStr = beginDate.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
                Activity aObj = new Activity();
                List<ActivityInfo> alist = aObj.GetList("Product_ID=" + productID+" AND Activity_Status='1"
                    + "' AND Activity_Begin_Date<='" + nowStr + "' AND Activity_End_Date>='" 
                    + nowStr + "'" ,"Activity_ID DESC");
                // Several matching flash sales can exist; because the list is ordered by
                // Activity_ID DESC, the one with the highest ID wins. A null return, rather than
                // an exception, signals that none is running.
                if (alist != null && alist.Count > 0)
                {
                    return alist[0];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ERROR_CODE + ex.Message);
            }
        }
        #endregion
    }
}
