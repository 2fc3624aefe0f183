/*
 * Business-layer wrapper around the payment-method data-access object. Each public method forwards
 * to one PaymentDA instance created in the constructor. On an exception, each method except
 * ConvertDataRowToEntity throws a new Exception whose message is the CODE_PATH prefix, the method
 * label and the original message. Add is the only method with its own rule: it refuses a payment
 * type code that already exists and sets the sort index before inserting. The list readers turn
 * DataTables into PaymentInfo lists by passing each row to the data-access row converter.
 */
using System;
using System.Data;
using System.Collections.Generic;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Modules.Shop.Core.DataAccess.Sale;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Modules.Shop.Core.Config;
using PaymentDA = PRINENOR.Modules.Shop.Core.DataAccess.Sale.Payment;

namespace PRINENOR.Modules.Shop.Core.Business.Sale
{
    /// <summary>
    /// Payment业务类:封装了添加支付方式、修改支付方式、删除支付方式等业务逻辑
    /// </summary>
    public class Payment
    {
        #region 类变量/属性

        /// <summary>
        /// Prefix placed before the method label in every rethrown exception message, so a message
        /// reads like Core.Payment.Payment.Add(...): followed by the original text.
        /// </summary>
        private const string CODE_PATH = "Core.Payment.";
        /// <summary>
        /// Single data-access instance, created once per Payment object and shared by every method;
        /// it is the only state this class holds.
        /// </summary>
        private PaymentDA paymentObj;

        #endregion

        #region 构造函数

        public Payment()
        {
            this.paymentObj = new PaymentDA();
        }

        #endregion

        #region 数据操作方法

        /// <summary>
        /// 增加实体操作
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="errorMsg">业务逻辑运行时的错误信息，如果运行出错则返回错误信息，否则返回null</param>
        /// <returns>ture=操作成功，false=操作失败</returns>
        public bool Add(PaymentInfo entity, out string errorMsg, params object[] args)
        {
            // errorMsg is cleared first so callers see null on success and on any thrown
            // exception; only the duplicate-code branch fills it.
            errorMsg = null;
            try
            {
                // Uniqueness is checked on PayType_Code only, through ExistsByID; a matching code
                // returns false with a message and nothing is inserted. Names are not checked
                // here.
                if (this.ExistsByID(entity.PayType_Code))
                {
                    string payTypeKey = entity.PayType_Code;
                    PRINENOR.BizComponents.SystemBasic.Entities.Models.PaymentInfo payTypeInfo = PRINENOR.BizComponents.SystemBasic.DataInterface.Payment.GetEntity(payTypeKey);
                    string payTypeName = payTypeInfo.PayType_Name;
                    errorMsg = "已经存在相同的支付方式！";
                    return false;
                }

                #region 设置默认排序值
                // The caller's Order_Index is overwritten with the value DBUtils.GetMaxValue
                // returns for the Order_Index column of the Payments table named with
                // DBConfig.Tb_Prefix, so the sort position is set here rather than by the caller.
                entity.Order_Index = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "Payments", "Order_Index", true);
                #endregion

                // The insert result is passed straight back; a false from the data layer returns
                // false with errorMsg still null.
                return this.paymentObj.Insert(entity);
            }
            catch (Exception ex)
            {
                // Only the original message text is carried into the new exception, so callers
                // catching it see the prefixed message rather than the original exception type.
                throw new Exception(CODE_PATH + "Payment.Add(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据编码删除实体对象
        /// </summary>
        /// <param name="payType_Code">编码</param>
        /// <param name="errorMsg">业务逻辑运行时的错误信息，如果运行出错则返回错误信息，否则返回null</param>
        /// <returns>ture=操作成功，false=操作失败</returns>
        public bool Delete(string payType_Code, out string errorMsg, params object[] args)
        {
            // Delete has no existence check of its own; whatever the data layer returns for an
            // unknown code is passed back, and errorMsg stays null.
            errorMsg = null;
            try
            {
                return this.paymentObj.Delete(payType_Code);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.Delete(...):" + ex.Message);
            }

        }

        /// <summary>
        /// 更新实体操作
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="errorMsg">业务逻辑运行时的错误信息，如果运行出错则返回错误信息，否则返回null</param>
        /// <returns>ture=操作成功，false=操作失败</returns>
        public bool Update(PaymentInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The whole entity is handed to the data layer as is; unlike Add, no
                // duplicate-code check is done.
                return this.paymentObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Changes only the stored sort position of one payment type; it has no errorMsg and
        /// reports failure only through its return value or an exception.
        /// </summary>
        public bool UpdateOrderIndex(string payTypeCode, int orderIndex)
        {
            try
            {
                return this.paymentObj.UpdateOrderIndex(payTypeCode, orderIndex);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.UpdateOrderIndex(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 判断实体是否存在(指定编码的记录是否存在)
        /// </summary>
        /// <param name="payType_Code">实体编码</param>
        /// <returns>存在返回true,不存在返回false</returns>
        public bool ExistsByID(string payType_Code)
        {
            try
            {
                // Add calls this before inserting, so its result decides when a duplicate code is
                // reported.
                return paymentObj.ExistsByID(payType_Code);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 判断实体是否存在 （指定名称的记录是否存在）
        /// </summary>
        /// <param name="payType_Name">实体名称</param>
        /// <returns>存在返回true,不存在返回false</returns>
        public bool ExistsByName(string payType_Name)
        {
            try
            {
                // Add does not call this and checks codes only, so name uniqueness is checked only
                // where a caller calls this method.
                return paymentObj.ExistsByName(payType_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 通过指定编码取得实体对象
        /// </summary>
        /// <param name="payType_Code">实体编码</param>
        /// <returns>实体</returns>
        public PaymentInfo GetEntity(string payType_Code)
        {
            try
            {
                // Returns whatever the data layer produces for the code, with no extra check here
                // for a missing record.
                return this.paymentObj.GetEntity(payType_Code);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取数据列表
        /// </summary>
        /// <param name="sqlFilter">SQL语句的查询条件部分，格式是以"AND"开始，如："AND And F1=1 AND (F2 LIKE '%中国%'OR F2 LIKE '%ABC%')"，如果查询条件为空则请输入:String.Empty</param>
        /// <param name="orderBy">SQL语句的Order By部分，不用输入"Order By"关键字，如："F1 Asc, F2 Desc"，如果没有排序要求则请输入:String.Empty</param>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter and orderBy are passed through unchanged and become part of the SQL
                // built by the data layer, so their text must follow the format given above.
                return paymentObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        /// <param name="currPage">当前页码</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="sqlFilter">SQL语句的查询条件部分，格式是以"AND"开始，如："AND And F1=1 AND (F2 LIKE '%中国%'OR F2 LIKE '%ABC%')"，如果查询条件为空则请输入:String.Empty</param>
        /// <param name="orderBy">SQL语句的Order By部分，不用输入"Order By"关键字，如："F1 Asc, F2 Desc"，如果没有排序要求则请输入:String.Empty</param>
        /// <returns></returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Paging is done entirely by the data layer; currPage and pageSize are not checked
                // here.
                return paymentObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 取得对象的数据列表项数
        /// </summary>
        /// <param name="sqlFilter">SQL语句的查询条件部分，格式是以"AND"开始，如："AND And F1=1 AND (F2 LIKE '%中国%'OR F2 LIKE '%ABC%')"，如果查询条件为空则请输入:String.Empty</param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Counts with the same filter format as the list readers, so a paged screen passes
                // the same sqlFilter to both to keep the total and its pages in step.
                return paymentObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 通过指定条件查找数据，并将其转换成实体的集合
        /// </summary>
        /// <param name="sqlFilter">SQL语句的查询条件部分，不用输入"Where"关键字，如果查询条件为空则请输入:String.Empty</param>
        /// <param name="orderBy">SQL语句的Order By部分，不用输入"Order By"关键字，如："F1 Asc, F2 Desc"，如果没有排序要求则请输入:String.Empty</param>
        /// <returns></returns>
        public List<PaymentInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // Uses the same data-access GetDataList as GetDataList(string, string), so
                // sqlFilter is read in the same format as there.
                DataTable dtb = paymentObj.GetDataList(sqlFilter, orderBy);
                List<PaymentInfo> entityList = ConvertDataTableToEntityList(dtb);

                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 通过指定条件查找数据，并将其转换成实体的集合
        /// </summary>
        /// <param name="currPage">当前页码</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="sqlFilter">SQL语句的查询条件部分，不用输入"Where"关键字，如果查询条件为空则请输入:String.Empty</param>
        /// <param name="orderBy">SQL语句的Order By部分，不用输入"Order By"关键字，如："F1 Asc, F2 Desc"，如果没有排序要求则请输入:String.Empty</param>
        /// <returns></returns>
        public List<PaymentInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Fetches one page through the paged data-access GetDataList and converts only
                // that page's rows.
                DataTable dtb = paymentObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<PaymentInfo> entityList = ConvertDataTableToEntityList(dtb);

                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 级联获取存档数据（子记录数据）(供前台浏览存档数据列表使用)
        /// </summary>
        /// <param name="topNum">记录数目</param>
        /// <param name="sqlFilter">SQL语句的查询条件部分，格式是以"AND"开始，如："AND And F1=1 AND (F2 LIKE '%中国%'OR F2 LIKE '%ABC%')"，如果查询条件为空则请输入:String.Empty</param>
        /// <param name="orderBy">SQL语句的Order By部分，不用输入"Order By"关键字，如："F1 Asc, F2 Desc"，如果没有排序要求则请输入:String.Empty</param>
        /// <returns></returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                // The row limit topNum is applied by the data layer; the filter and order text
                // follow the same format as the other list readers.
                return paymentObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Payment.GetTopXDataList(...):" + ex.Message);
            }
        }

        #endregion

        #region 数据转换方法

        /// <summary>
        /// 将DataTable对象转换成实体的对象集合(一般从数据库取完数据后要进行类型的转换时使用)
        /// </summary>
        /// <param name="dtb">DataTable类型的源数据</param>
        /// <returns>实体的对象集合</returns>
        private List<PaymentInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            // Builds one entity per row, in table order, and an empty table gives an empty list.
            // Exceptions here are not wrapped, but both callers run it inside a try block that
            // adds their own prefix.
            List<PaymentInfo> entityList = new List<PaymentInfo>();
            PaymentInfo entity = null;
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                entity = new PaymentInfo();
                DataRow row = dtb.Rows[i];
                // Row-to-entity mapping is done by the data layer, with the same converter that is
                // exposed publicly below.
                entity = paymentObj.ConvertDataRowToEntity(row);
                entityList.Add(entity);
            }

            return entityList;
        }

        /// <summary>
        /// 将DataRow对象转换成一个对象(一般从数据库取完数据后要进行类型的转换时使用)
        /// </summary>
        /// <param name="row">DataRow类型的源数据</param>
        /// <returns>实体的对象</returns>
        public PaymentInfo ConvertDataRowToEntity(DataRow row)
        {
            // Forwards without the try/catch used by the other public methods, so exceptions from
            // the converter reach the caller unchanged.
            return this.paymentObj.ConvertDataRowToEntity(row);
        }

        #endregion

    }
}
