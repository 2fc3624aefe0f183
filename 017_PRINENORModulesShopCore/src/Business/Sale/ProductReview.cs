/*
 * Business layer for product reviews, built over the data-access ProductReview object held in
 * productReviewObj. Most methods pass straight through and, on any exception, throw a new
 * Exception whose message is CODE_PATH plus the method name plus the original message. Add is the
 * one with its own logic: it rejects a second review of the same product in the same order by the
 * same member. It then sets review flags on the order item and the order, raises the product's
 * review counters, and only then inserts the review. The list methods turn DataTables into
 * ProductReviewInfo lists through the data-access row converter.
 */
using System;
using System.Data;
using System.Collections.Generic;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.DataAccess;

namespace PRINENOR.Modules.Shop.Core.Business.Sale
{
    /// <summary>
    /// 商品评论业务逻辑类
    /// </summary>
    public class ProductReview
    {
        /// <summary>
        /// Prefix for every rethrown exception message, e.g. "Core.ProductReview.Add(...):"
        /// followed by the original message.
        /// </summary>
        private const string CODE_PATH = "Core.ProductReview.";
        //商品评论数据访问接口对象
        PRINENOR.Modules.Shop.Core.DataAccess.Sale.ProductReview productReviewObj = null;

        /// <summary>
        /// Each instance creates its own data-access object, and every method below goes through
        /// it.
        /// </summary>
        public ProductReview()
        {
            this.productReviewObj = new DataAccess.Sale.ProductReview();
        }

        #region 增、删、改方法集

        /// <summary>
        /// 添加商品评论
        /// </summary>
        /// <param name="entity">商品评论实体</param>
        /// <param name="orderItemID">订单项ID</param>
        /// <param name="args">操作参数集</param>
        /// <param name="errorMsg">错误提示信息</param>
        /// <returns>操作是否成功</returns>
        public bool Add(ProductReviewInfo entity, int orderItemID, out string errorMsg, params object[] args)
        {
            // errorMsg is set only in the duplicate case. Other failures surface as exceptions.
            errorMsg = null;
            try
            {
                #region 验证是否已经评论过

                // Single quotes in the member ID are doubled so they stay inside the quoted SQL
                // literal of the filter below, e.g. a'b becomes a''b.
                string memberID = entity.MemberID == null ? null : entity.MemberID.Replace("'", "''");
                string filter = "Order_ID=" + entity.Order_ID + " AND Product_ID=" + entity.Product_ID + " AND MemberID='" + memberID + "'";
                // Any existing row with the same order, product and member counts as already
                // reviewed. A second call therefore returns false before any update runs.
                int cnt = this.GetDataListCnt(filter);
                if (cnt > 0)
                {
                    errorMsg = "您已经发表过评论！";
                    return false;
                }

                #endregion
                                                
                #region 评论标志更新

                //更新订单项的是否评论
                string sql = "UPDATE " + DBConfig.Tb_Prefix + "Order_Items SET Is_Reviewed='1' WHERE RID=" + orderItemID;
                // Each update is issued as a separate statement before the review row is inserted.
                // The order item flag, the order flag and the counters are already set by the time
                // Insert runs.
                DBUtils.ExecuteNonQuery(sql);

                //更新订单是否评论
                sql = "UPDATE " + DBConfig.Tb_Prefix + "Orders SET Is_Reviewed='1' WHERE Order_ID=" + entity.Order_ID;
                DBUtils.ExecuteNonQuery(sql);

                //更新商品评论数上浮
                sql = "UPDATE " + DBConfig.Tb_Prefix + "Products SET Comment_Count=Comment_Count+1 WHERE Product_ID=" + entity.Product_ID;
                // Comment_Count grows by one for every accepted review, whatever its star rating.
                DBUtils.ExecuteNonQuery(sql);

                // Product_Stars picks one rating bucket: e.g. 5 raises Haoping_Count, 3 raises
                // Zhongping_Count and 2 raises Chaping_Count. sql is overwritten, so the next
                // ExecuteNonQuery runs only that bucket's update.
                if (entity.Product_Stars > 3)
                {
                    sql = "UPDATE " + DBConfig.Tb_Prefix + "Products SET Haoping_Count=Haoping_Count+1 WHERE Product_ID=" + entity.Product_ID;
                }
                else if (entity.Product_Stars == 3)
                {
                    sql = "UPDATE " + DBConfig.Tb_Prefix + "Products SET Zhongping_Count=Zhongping_Count+1 WHERE Product_ID=" + entity.Product_ID;
                }
                else if (entity.Product_Stars < 3)
                {
                    sql = "UPDATE " + DBConfig.Tb_Prefix + "Products SET Chaping_Count=Chaping_Count+1 WHERE Product_ID=" + entity.Product_ID;
                }
                DBUtils.ExecuteNonQuery(sql);
                #endregion

                // The method's result is the insert's result. The duplicate check and the updates
                // above only gate or precede it.
                return this.productReviewObj.Insert(entity);
            }
            catch (Exception ex)
            {
                // Only the message text is carried over, prefixed with the class path and the
                // method name.
                throw new Exception(CODE_PATH + "Add(...):" + ex.Message);
            }
        }
        
        /// <summary>
        /// 更新商品评论的状态
        /// </summary>
        /// <param name="key">商品评论ID</param>
        /// <param name="value">商品评论状态</param>
        /// <returns>操作是否成功</returns>
        public bool UpdateStatus(string key, string value)
        {
            try
            {
                // key and value are passed through as strings, and their format is decided by the
                // data-access layer.
                return this.productReviewObj.UpdateStatus(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductReview.UpdateStatus(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除商品评论
        /// </summary>
        /// <param name="rID">商品评论ID</param>
        /// <param name="args">操作参数集</param>
        /// <param name="errorMsg">错误提示信息</param>
        /// <returns>操作是否成功</returns>
        public bool Delete(int rID, out string errorMsg, params object[] args)
        {
            // errorMsg is always null here. Failures come back as false or as an exception.
            errorMsg = null;
            try
            {
                return this.productReviewObj.Delete(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Delete(...):" + ex.Message);
            }
        }
        #endregion

        #region 查询方法集

        /// <summary>
        /// 判断某商品评论是否存在
        /// </summary>
        /// <param name="rID">商品评论ID</param>
        /// <returns>true表示存在该商品评论，否则表示不存在</returns>
        public bool ExistsByID(int rID)
        {
            try
            {
                return this.productReviewObj.ExistsByID(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据商品评论ID获取某个商品评论的实体
        /// </summary>
        /// <param name="rID">商品评论ID</param>
        /// <returns>某个商品评论的实体</returns>
        public ProductReviewInfo GetEntity(int rID)
        {
            try
            {
                return this.productReviewObj.GetEntity(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 查询商品评论的DataTable结果集
        /// </summary>
        /// <param name="sqlFilter">查询过滤条件,如：MemberID='xxx'</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>DataTable结果集</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter and orderBy are handed to the data layer unchanged as SQL fragments.
                return this.productReviewObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取商品评论的分页后的DataTable结果集
        /// </summary>
        /// <param name="currPage">当前页索引</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="sqlFilter">查询过滤条件,如：MemberID='xxx'</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>支持分页的DataTable结果集</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // currPage and pageSize are passed on as given, and paging rules belong to the
                // data layer.
                return this.productReviewObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }

        }
        
        /// <summary>
        /// 查询商品评论的记录数
        /// </summary>
        /// <param name="sqlFilter">查询过滤条件,如：MemberID='xxx'</param>
        /// <returns>商品评论的记录数</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Add relies on this count for its duplicate check. sqlFilter is a raw SQL
                // condition such as the one built there.
                return this.productReviewObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataListCnt(...):" + ex.Message);
            }
        }
        
        /// <summary>
        /// Runs the same query as GetDataList(sqlFilter, orderBy), then converts each row to a
        /// ProductReviewInfo in table order.
        /// </summary>
        public List<ProductReviewInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                DataTable dtb = this.productReviewObj.GetDataList(sqlFilter, orderBy);
                List<ProductReviewInfo> entityList = ConvertDataTableToEntityList(dtb);
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取分页后的，支持类型转换的集合
        /// </summary>
        /// <param name="currPage">当前页索引</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="sqlFilter">查询过滤条件,如：MemberID='xxx'</param>
        /// <returns>分页后的，支持类型转换的集合</returns>
        public List<ProductReviewInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // This is the paged variant: only the page the data layer returns for currPage and
                // pageSize is converted.
                DataTable dtb = this.productReviewObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<ProductReviewInfo> entityList = ConvertDataTableToEntityList(dtb);
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据查询条件，获取前topNum条记录
        /// </summary>
        /// <param name="topNum">前topNum条记录</param>
        /// <param name="sqlFilter">查询过滤条件,如：MemberID='xxx'</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>前topNum条记录集的DataTable结果集</returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                // topNum is passed as given, and the data layer limits the rows.
                return this.productReviewObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }
        
        /// <summary>
        /// 将DataTable结果集转换为List<Model>集合
        /// </summary>
        /// <param name="dtb">DataTable结果集</param>
        /// <returns>List<Model>集合</returns>
        private List<ProductReviewInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            try
            {
                List<ProductReviewInfo> entityList = new List<ProductReviewInfo>();
                ProductReviewInfo entity = null;
                // Rows are converted in table order, so the list keeps the orderBy sort. An empty
                // table gives an empty list.
                for (int rowIndex = 0; rowIndex < dtb.Rows.Count; rowIndex++)
                {
                    entity = new ProductReviewInfo();
                    DataRow row = dtb.Rows[rowIndex];
                    entity = this.productReviewObj.ConvertDataRowToEntity(row);
                    entityList.Add(entity);
                }
                return entityList;
            }
            catch (Exception ex)
            {
                // Conversion errors get this method's prefix. When called from GetList, the
                // message then carries both prefixes, e.g.
                // "Core.ProductReview.GetList(...):Core.ProductReview.ConvertDataTableToEntityList(...):".
                throw new Exception(CODE_PATH + "ConvertDataTableToEntityList(...):" + ex.Message);
            }
        }
        
        /// <summary>
        /// 将DataRow转换为商品评论实体
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public ProductReviewInfo ConvertDataRowToEntity(DataRow row)
        {
            try
            {
                // Gives public access to the same row converter the list methods use, for callers
                // holding a DataRow from GetDataList.
                return this.productReviewObj.ConvertDataRowToEntity(row);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataRowToEntity(...):" + ex.Message);
            }
        }
        #endregion
    }

    
}
