/*
 * Business-layer entry point for listing products by category. Both methods pass their paging,
 * filter and ordering arguments straight to the data-access ProductQuery created in the
 * constructor. Any failure is rethrown as a new Exception whose text starts with a location
 * prefix.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Modules.Shop.Core.DataAccess.Commodity;
using PRINENOR.Modules.Shop.Core.Models.Commodity;

namespace PRINENOR.Modules.Shop.Core.Business.Commodity
{
    /// <summary>
    /// Product ──商品业务类
    /// </summary>
    public class ProductQuery
    {

        #region 变量声明...
        /// <summary>
        /// Start of the location text placed before the inner message in each rethrown error.
        /// </summary>
        private const string CODE_PATH = "Core.Product.";
        /// <summary>
        /// Data-access object that runs the queries. It is created once per instance in the
        /// constructor and used by both methods.
        /// </summary>
        private PRINENOR.Modules.Shop.Core.DataAccess.Commodity.ProductQuery productObj;
        #endregion

        #region 构造函数...
        /// <summary>
        /// 商品业务类构造函数
        /// </summary>
        public ProductQuery()
        {
            productObj = new PRINENOR.Modules.Shop.Core.DataAccess.Commodity.ProductQuery();
        }
        #endregion

        #region 公共方法...

        #region GetProductDataList(获取商品列表)...
        /// <summary>
        /// 获取商品列表
        /// </summary>
        /// <param name="currPage">当前显示记录所在页码</param>
        /// <param name="pageSize">每页显示的记录数量</param>
        /// <param name="sqlFilter">WHERE后的SQL语句</param>
        /// <param name="orderBy">排序</param>
        /// <returns>获取指定的数据集</returns>
        public DataTable GetProductDataListByCategory(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                return productObj.GetProductDataListByCategory(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception exp)
            {
                // The rethrown text reads "Core.Product.Product.GetDataList(...):" followed by the
                // inner message. Only that text is carried over, not the inner exception object.
                throw new Exception(CODE_PATH + "Product" + ".GetDataList(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region GetProductDataListCnt(获取列表中商品的数量)...
        /// <summary>
        /// 获取列表中商品的数量
        /// </summary>
        /// <param name="sqlFilter">WHERE后的SQL语句</param>
        /// <returns>获取列表中商品的数量</returns>
        public int GetProductDataListCntByCategory(string sqlFilter)
        {
            try
            {
                // sqlFilter is passed on unchanged as the WHERE text, so this count matches the
                // page query only when both receive the same filter.
                return productObj.GetProductDataListCntByCategory(sqlFilter);
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + "Product" + ".GetProductDataListCntByCategory(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #endregion

    }
}
