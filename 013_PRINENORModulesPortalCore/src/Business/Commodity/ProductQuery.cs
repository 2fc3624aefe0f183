/*
 * Thin business wrapper over the data-access ProductQuery that lists products by category one page
 * at a time and counts them; the constructor creates the single data-access instance both methods
 * use. Failures are rethrown as a new Exception whose message begins with "Core.Product." and a
 * method label, followed by the inner message.
 */
using System;
using PRINENOR.Modules.Portal.Core.Models.Commodity;
using PRINENOR.Modules.Portal.Core.DataAccess.Commodity;

namespace PRINENOR.Modules.Portal.Core.Business.Commodity
{
    public class ProductQuery
    {
        //代码路径
        private const string CODE_PATH = "Core.Product.";
        //数据库访问接口
        private PRINENOR.Modules.Portal.Core.DataAccess.Commodity.ProductQuery productObj = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProductQuery()
        {
            productObj = new PRINENOR.Modules.Portal.Core.DataAccess.Commodity.ProductQuery();
        }
        /// <summary>
        /// 返回数据表。
        /// </summary>
        /// <param name="sqlFilter">SQL过滤器</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>返回数据表</returns>
        public System.Data.DataTable GetProductDataListByCategory(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                return productObj.GetProductDataListByCategory(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                // The label reads "Product.GetDataList(...)", so a failure appears as
                // "Core.Product.Product.GetDataList(...):" plus the inner message rather than
                // naming this method.
                throw new Exception(CODE_PATH + "Product.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 返回商品数量。
        /// </summary>
        /// <param name="sqlFilter">SQL过滤器</param>
        /// <returns>返回商品数量</returns>
        public int GetProductDataListCntByCategory(string sqlFilter)
        {
            try
            {
                return productObj.GetProductDataListCntByCategory(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.GetProductDataListCntByCategory(...):" + ex.Message);
            }
        }
    }
}
