/*
 * Reads and writes rows of the prefixed Orders table on SQL Server for the shop's order model,
 * OrderInfo. Each SQL text is built once per instance from the table prefix. Methods bind values
 * through SQLHelper.MakeInParam and run the statement through SQLHelper. Inserts and the pay,
 * shipping, status and refund updates run on a caller's SqlTransaction; deletes, lookups, lists
 * and counts open their own connection. Single lookups copy a reader row with FillEntity, while
 * lists come back as DataTables that ConvertDataRowToEntity turns into entities, skipping NULL
 * columns. Most methods catch any failure and rethrow it as a plain Exception whose message starts
 * with CODE_PATH.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Sale
{
    /// <summary>
    /// 给出了对表(Orders)数据操作的方法。这个类给各Domain Model提供服务。
    /// </summary>
    public class Order : DAOBase
    {
        /// <summary>
        /// Prefix for the messages of rethrown exceptions. Each catch block appends its own
        /// "Order.Method(...):" tag, so an Insert failure reads "DAL.Order.Order.Insert(...):"
        /// followed by the original message text.
        /// </summary>
        private const string CODE_PATH = "DAL.Order.";

        #region 构造函数
        /// <summary>
        /// Nothing is set up here. The SQL text fields are filled by their initializers when an
        /// instance is created, using the static Tb_Prefix, which is read from DBConfig once when
        /// the type is first used. A change to DBConfig.Tb_Prefix after that is not seen by new
        /// instances.
        /// </summary>
        public Order()
        {
        }
        #endregion

        #region 定义与表结构映射的 SQL 语句
        //数据表名
        static string Tb_Prefix = DBConfig.Tb_Prefix;

        //定义添加记录的SQL语句。
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "Orders"
            + "(Order_No,Order_Type,MemberID,Member_Name,Order_Charges,Product_Costs,Shipping_Costs,Payment_Costs,Other_Costs,Coupon_Discounts,Activity_Discounts,OrderTransaction_Type,PayType_Code,PayType_Name,Payment_Interface_ID,Is_Payed,Payed_Date,PaymentPlat_Trade_No,ShippingWay_ID,ShippingWay_Name,Weight,ShippingChargeTemplate_ID,ShipTo_Customer_Name,ShipTo_Customer_Mobile,ShipTo_Customer_Phone,ShipTo_Customer_Email,ShipTo_Region_ID,ShipTo_Province_Code,ShipTo_Province_Name,ShipTo_City_Code,ShipTo_City_Name,ShipTo_District_Code,ShipTo_District_Name,ShipTo_Address,Express_Company_Code,Express_Company_Name,Express_TrackingNo,Is_Shipped,Shipped_Date,Activity_ID,Activity_Name,Coupon_No,Coupon_Face_Value,Is_Need_Invoice,Invoice_Info,Customer_Msg,Print_Count,Order_Status,Close_Reason,Is_Reviewed,Is_Refund_Post,Refund_Post_Date,Refund_No,Refund_Type,Is_Refund_Approved,Is_Refunded,Refund_Date,Refund_Amount,Create_Date)VALUES(@Order_No,@Order_Type,@MemberID,@Member_Name,@Order_Charges,@Product_Costs,@Shipping_Costs,@Payment_Costs,@Other_Costs,@Coupon_Discounts,@Activity_Discounts,@OrderTransaction_Type,@PayType_Code,@PayType_Name,@Payment_Interface_ID,@Is_Payed,@Payed_Date,@PaymentPlat_Trade_No,@ShippingWay_ID,@ShippingWay_Name,@Weight,@ShippingChargeTemplate_ID,@ShipTo_Customer_Name,@ShipTo_Customer_Mobile,@ShipTo_Customer_Phone,@ShipTo_Customer_Email,@ShipTo_Region_ID,@ShipTo_Province_Code,@ShipTo_Province_Name,@ShipTo_City_Code,@ShipTo_City_Name,@ShipTo_District_Code,@ShipTo_District_Name,@ShipTo_Address,@Express_Company_Code,@Express_Company_Name,@Express_TrackingNo,@Is_Shipped,@Shipped_Date,@Activity_ID,@Activity_Name,@Coupon_No,@Coupon_Face_Value,@Is_Need_Invoice,@Invoice_Info,@Customer_Msg,@Print_Count,@Order_Status,@Close_Reason,@Is_Reviewed,@Is_Refund_Post,@Refund_Post_Date,@Refund_No,@Refund_Type,@Is_Refund_Approved,@Is_Refunded,@Refund_Date,@Refund_Amount,@Create_Date);"
            + "SELECT SCOPE_IDENTITY() AS ID";

        //定义删除记录的SQL语句
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "Orders WHERE Order_ID=@Order_ID";

        //定义更改订单状态的SQL语句
        private string SQL_UPDATE_STATUS = "UPDATE " + Tb_Prefix + "Orders SET Order_Status=@Order_Status WHERE Order_ID=@Order_ID";

        //定义订单付款的SQL语句
        private string SQL_UPDATE_PAYINFO = "UPDATE " + Tb_Prefix + "Orders SET PayType_Code=@PayType_Code,PayType_Name=@PayType_Name,Payment_Interface_ID=@Payment_Interface_ID,Is_Payed='1',Payed_Date=@Payed_Date WHERE Order_ID=@Order_ID";

        //定义订单发货的SQL语句
        private string SQL_UPDATE_SHIPINFO = "UPDATE " + Tb_Prefix + "Orders SET Express_Company_Code=@Express_Company_Code,Express_Company_Name=@Express_Company_Name,Express_TrackingNo=@Express_TrackingNo,Is_Shipped='1',Shipped_Date=@Shipped_Date WHERE Order_ID=@Order_ID";

        //定义订单更改快递单信息的SQL语句
        private string SQL_UPDATE_SHIPEXPRESSINFO = "UPDATE " + Tb_Prefix + "Orders SET Express_Company_Code=@Express_Company_Code,Express_Company_Name=@Express_Company_Name,Express_TrackingNo=@Express_TrackingNo WHERE Order_ID=@Order_ID";

        //定义订单退货邮寄信息的SQL语句
        private string SQL_UPDATE_REFUNDPOSTINFO = "UPDATE " + Tb_Prefix + "Orders SET Is_Refund_Post=@Is_Refund_Post,Refund_Post_Date=@Refund_Post_Date,Refund_No=@Refund_No,Refund_Type=@Refund_Type,Is_Refund_Approved=@Is_Refund_Approved WHERE Order_ID=@Order_ID";

        //定义订单退货状态的SQL语句
        private string SQL_UPDATE_REFUNDPASSEDSTATUS = "UPDATE " + Tb_Prefix + "Orders SET Is_Refund_Approved=@Is_Refund_Approved WHERE Order_ID=@Order_ID";

        //定义订单退款的SQL语句
        private string SQL_UPDATE_REFUNDEDINFO = "UPDATE " + Tb_Prefix + "Orders SET Is_Refunded=@Is_Refunded,Refund_Date=@Refund_Date,Refund_Amount=@Refund_Amount WHERE Order_ID=@Order_ID";

        //定义获取实体信息的SQL语句
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "Orders WHERE Order_ID=@Order_ID";
        /// <summary>
        /// Looks up by order number rather than by key. If more than one row shares an Order_No,
        /// GetEntity(string) reads only the first row the server returns and ignores the rest.
        /// </summary>
        private string SQL_GETENTITY_BY_ORDERNO = "SELECT * FROM " + Tb_Prefix + "Orders WHERE Order_No=@Order_No";

        //定义获取列表的SQL语句
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "Orders";

        //定义获取记录集的SQL语句
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "Orders";

        //定义获取列表分页的存储过程名
        private string PRO_GETLIST = "va_Pager201301";
        #endregion

        /// <summary>
        /// Shared instance field that Insert and the Update methods overwrite on every call just
        /// before executing. Delete, GetEntity and the list methods use locals of the same name
        /// instead, so this field holds only the parameters of the most recent assigning call.
        /// </summary>
        SqlParameter[] parms;

        #region 新增
        /// <summary>
        /// 插入记录，忽略重复记录的检验。
        /// </summary>
        /// <param name="entity">一个订单实体对象</param>
        /// <returns></returns>
        public bool Insert(OrderInfo entity, SqlTransaction trans, out int orderID)
        {
            // An out parameter must be assigned on every path before the method returns. It stays
            // 0 unless a positive identity comes back, so callers should test orderID, because the
            // method returns true either way.
            orderID = 0;
            // SQL_INSERT ends with SELECT SCOPE_IDENTITY(), so the scalar is the identity created
            // by this insert inside the caller's transaction. Committing or rolling back that
            // transaction is left to the caller; a rollback discards the row even though orderID
            // has been set.
            try
            {

                //构造参数数组。
                this.parms = GetParameters(entity);

                //调用方法执行处理。
                object obj = SQLHelper.ExecuteScalar(trans, CommandType.Text, SQL_INSERT, parms);

                // SCOPE_IDENTITY() yields a numeric value, for example 42 as a decimal, which
                // Convert.ToInt32 accepts. Only a non-null value greater than zero is taken;
                // anything else leaves orderID at 0.
                if (obj != null && Convert.ToInt32(obj) > 0)
                {
                    // The value is reparsed from its text form: a decimal 42 prints as "42", so
                    // orderID becomes 42.
                    orderID = int.Parse(obj.ToString());
                }

                //返回值。
                return true;
            }
            catch (Exception error)
            {
                // Only the message text is carried into the new exception; the original is not
                // attached as an inner exception, so its type and stack trace do not reach
                // callers. The same holds for every catch block in this class.
                throw new Exception(CODE_PATH + "Order.Insert(...):" + error.Message);		//抛出异常。
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除订单记录
        /// </summary>
        /// <param name="order_ID">订单ID</param>
        /// <returns></returns>
        public bool Delete(int order_ID)
        {
            // Runs outside any transaction on its own connection from DBConfig.ConnectionString,
            // unlike the update methods. The statement removes only the matching Orders row.
            try
            {
                //构造参数数组。
                SqlParameter[] parms = GetKeyParameter(order_ID);

                //调用方法执行处理。
                int rowsAffected = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);

                // Deleting an Order_ID that does not exist affects zero rows and returns false
                // rather than throwing.
                return (rowsAffected > 0);	//rowsAffected>0返回true,否则返回false。
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.Delete(...):" + error.Message);		//抛出异常。
            }
        }
        #endregion

        #region 更改订单状态
        /// <summary>
        /// 改变订单状态
        /// </summary>
        /// <param name="key">订单ID</param>
        /// <param name="value">状态值</param>
        public bool UpdateStatus(int key, string value, SqlTransaction trans)
        {
            // Order_Status is bound as VarChar and written exactly as given. Nothing here checks
            // that the value is a known status or that moving from the current status to it is
            // allowed; callers decide that.
            try
            {
                //构造参数数组。
                this.parms = new SqlParameter[]
				{
					SQLHelper.MakeInParam("@Order_Status", SqlDbType.VarChar, value),
					SQLHelper.MakeInParam("@Order_ID", SqlDbType.Int, key)
				};

                //调用方法执行处理。
                int rowsAffected = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_UPDATE_STATUS, parms);

                // False means no row has this Order_ID. The surrounding transaction is still open,
                // so the caller decides whether to roll back.
                return (rowsAffected > 0);	//rowsAffected>0返回true,否则返回false。
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.UpdateStatus(...):" + error.Message);		//抛出异常。
            }
        }
        #endregion

        /// <summary>
        /// 订单付款
        /// </summary>
        /// <param name="orderID">订单ID</param>
        /// <param name="payTypeCode">付款类型代码</param>
        /// <param name="payTypeName">付款类型名称</param>
        /// <param name="paymentInterfaceID">付款接口ID</param>
        /// <param name="payedDate">付款日期</param>
        /// <returns></returns>
        public bool UpdatePayInfo(int orderID, string payTypeCode, string payTypeName, string paymentInterfaceID, DateTime payedDate, SqlTransaction trans)
        {
            // Writes the pay type code, pay type name, payment interface and pay date, and sets
            // Is_Payed to the literal '1' inside the SQL text itself, so callers cannot pass
            // another flag value. PaymentPlat_Trade_No and Order_Status are not changed by this
            // statement.
            try
            {
                //构造参数数组。
                this.parms = new SqlParameter[]
				{
					SQLHelper.MakeInParam("@Order_ID", SqlDbType.Int, orderID),
					SQLHelper.MakeInParam("@PayType_Code", SqlDbType.VarChar, payTypeCode),
					SQLHelper.MakeInParam("@PayType_Name", SqlDbType.VarChar, payTypeName),
					SQLHelper.MakeInParam("@Payment_Interface_ID", SqlDbType.VarChar, paymentInterfaceID),
					SQLHelper.MakeInParam("@Payed_Date", SqlDbType.DateTime, payedDate)
				};

                //调用方法执行处理。
                int rowsAffected = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_UPDATE_PAYINFO, parms);

                // Zero rows affected, an Order_ID that matches nothing, returns false without
                // writing anything.
                return (rowsAffected > 0);	//rowsAffected>0返回true,否则返回false。
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.UpdatePayInfo(...):" + error.Message);		//抛出异常。
            }
        }

        /// <summary>
        /// 订单发货
        /// </summary>
        /// <param name="orderID">订单ID</param>
        /// <param name="expressCompanyCode">快递公司代码</param>
        /// <param name="expressCompanyName">快递公司名称</param>
        /// <param name="expressTrackingNo">快递单号</param>
        /// <param name="shippedDate">发货日期</param>
        /// <returns></returns>
        public bool UpdateShipInfo(int orderID, string expressCompanyCode, string expressCompanyName, string expressTrackingNo, DateTime shippedDate, SqlTransaction trans)
        {
            // Records the shipment by writing the express company code and name, the tracking
            // number and the ship date, and sets Is_Shipped to '1' in the SQL text. Order_Status
            // is a separate column, so a caller that also moves the status must call UpdateStatus
            // on the same transaction.
            try
            {
                //构造参数数组。
                this.parms = new SqlParameter[]
				{
					SQLHelper.MakeInParam("@Order_ID", SqlDbType.Int, orderID),
					SQLHelper.MakeInParam("@Express_Company_Code", SqlDbType.VarChar, expressCompanyCode),
					SQLHelper.MakeInParam("@Express_Company_Name", SqlDbType.VarChar, expressCompanyName),
					SQLHelper.MakeInParam("@Express_TrackingNo", SqlDbType.VarChar, expressTrackingNo),
					SQLHelper.MakeInParam("@Shipped_Date", SqlDbType.DateTime, shippedDate)
				};

                //调用方法执行处理。
                int rowsAffected = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_UPDATE_SHIPINFO, parms);

                return (rowsAffected > 0);	//rowsAffected>0返回true,否则返回false。
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.UpdateShipInfo(...):" + error.Message);		//抛出异常。
            }
        }

        /// <summary>
        /// 订单更改快递信息
        /// </summary>
        /// <param name="orderID">订单ID</param>
        /// <param name="expressCompanyCode">快递公司代码</param>
        /// <param name="expressCompanyName">快递公司名称</param>
        /// <param name="expressTrackingNo">快递单号</param>
        /// <returns></returns>
        public bool UpdateShipExpressInfo(int orderID, string expressCompanyCode, string expressCompanyName, string expressTrackingNo, SqlTransaction trans)
        {
            // Writes the same express fields as UpdateShipInfo but leaves Is_Shipped and
            // Shipped_Date untouched. It can therefore correct the carrier or tracking number of
            // an order already marked shipped without resetting its ship date.
            try
            {
                //构造参数数组。
                this.parms = new SqlParameter[]
				{
					SQLHelper.MakeInParam("@Order_ID", SqlDbType.Int, orderID),
					SQLHelper.MakeInParam("@Express_Company_Code", SqlDbType.VarChar, expressCompanyCode),
					SQLHelper.MakeInParam("@Express_Company_Name", SqlDbType.VarChar, expressCompanyName),
					SQLHelper.MakeInParam("@Express_TrackingNo", SqlDbType.VarChar, expressTrackingNo)
				};

                //调用方法执行处理。
                int rowsAffected = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_UPDATE_SHIPEXPRESSINFO, parms);

                return (rowsAffected > 0);	//rowsAffected>0返回true,否则返回false。
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.UpdateShipExpressInfo(...):" + error.Message);		//抛出异常。
            }
        }

        /// <summary>
        /// 订单退货邮递信息
        /// </summary>
        /// <param name="orderID">订单ID</param>
        /// <param name="isRefundPost">是否需要退货邮寄</param>
        /// <param name="refundPostDate">退货邮寄日期</param>
        /// <param name="refundNo">退货单号</param>
        /// <param name="refundType">退货类型</param>
        /// <param name="isRefundApproved">退货是否获确认</param>
        /// <returns></returns>
        public bool UpdateRefundPostInfo(int orderID, string isRefundPost, DateTime refundPostDate, string refundNo,
            string refundType, string isRefundApproved, SqlTransaction trans)
        {
            // Overwrites all five refund-post columns at once. A caller that means to change only
            // one of them must pass the current values of the others, for example the existing
            // Refund_No, or they are replaced.
            try
            {
                //构造参数数组。
                this.parms = new SqlParameter[]
				{
					SQLHelper.MakeInParam("@Order_ID", SqlDbType.Int, orderID),
					SQLHelper.MakeInParam("@Is_Refund_Post", SqlDbType.VarChar, isRefundPost),
					SQLHelper.MakeInParam("@Refund_Post_Date", SqlDbType.DateTime, refundPostDate),
					SQLHelper.MakeInParam("@Refund_No", SqlDbType.VarChar, refundNo),
					SQLHelper.MakeInParam("@Refund_Type", SqlDbType.VarChar, refundType),
					SQLHelper.MakeInParam("@Is_Refund_Approved", SqlDbType.VarChar, isRefundApproved)
				};

                //调用方法执行处理。
                int rowsAffected = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_UPDATE_REFUNDPOSTINFO, parms);

                // Returns false when the Order_ID matches no row; nothing is written in that case.
                return (rowsAffected > 0);	//rowsAffected>0返回true,否则返回false。
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.UpdateRefundPostInfo(...):" + error.Message);		//抛出异常。
            }
        }


        /// <summary>
        /// 订单退货确认状态
        /// </summary>
        /// <param name="orderID">订单ID</param>
        /// <param name="isRefundApproved">退货是否确认</param>
        /// <returns></returns>
        public bool UpdateRefundApprovedStatus(int orderID, string isRefundApproved, SqlTransaction trans)
        {
            // Changes only Is_Refund_Approved, stored as the string passed in. The post flag, post
            // date, refund number and refund type written by UpdateRefundPostInfo stay as they
            // are.
            try
            {
                //构造参数数组。
                this.parms = new SqlParameter[]
				{
					SQLHelper.MakeInParam("@Order_ID", SqlDbType.Int, orderID),
					SQLHelper.MakeInParam("@Is_Refund_Approved", SqlDbType.VarChar, isRefundApproved)
				};

                //调用方法执行处理。
                int rowsAffected = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_UPDATE_REFUNDPASSEDSTATUS, parms);

                return (rowsAffected > 0);	//rowsAffected>0返回true,否则返回false。
            }
            catch (Exception error)
            {
                // Messages from this method carry the tag "Order.UpdateRefundPassedStatus(...)",
                // matching the SQL_UPDATE_REFUNDPASSEDSTATUS constant it runs, so that is the text
                // to look for in logs.
                throw new Exception(CODE_PATH + "Order.UpdateRefundPassedStatus(...):" + error.Message);		//抛出异常。
            }
        }

        /// <summary>
        /// 订单退款
        /// </summary>
        /// <param name="orderID">订单ID</param>
        /// <param name="isRefunded">是否已退款</param>
        /// <param name="refundDate">退款日期</param>
        /// <param name="refundAmount">退款金额</param>
        /// <returns></returns>
        public bool UpdateRefundedInfo(int orderID, string isRefunded, DateTime refundDate, decimal refundAmount, SqlTransaction trans)
        {
            // Refund_Amount is bound as SqlDbType.Decimal and Is_Refunded as the caller's string.
            // This statement does not touch Order_Status or Is_Refund_Approved, so approval and
            // refund are recorded by separate calls.
            try
            {
                //构造参数数组。
                this.parms = new SqlParameter[]
				{
					SQLHelper.MakeInParam("@Order_ID", SqlDbType.Int, orderID),
					SQLHelper.MakeInParam("@Is_Refunded", SqlDbType.VarChar, isRefunded),
					SQLHelper.MakeInParam("@Refund_Date", SqlDbType.DateTime, refundDate),
					SQLHelper.MakeInParam("@Refund_Amount", SqlDbType.Decimal, refundAmount)
				};

                //调用方法执行处理。
                int rowsAffected = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_UPDATE_REFUNDEDINFO, parms);

                return (rowsAffected > 0);	//rowsAffected>0返回true,否则返回false。
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.UpdateRefundedInfo(...):" + error.Message);		//抛出异常。
            }
        }

        /// <summary>
        /// 得到一个对象实例
        /// </summary>
        /// <param name="order_ID">订单ID</param>
        /// <returns>一个订单实体</returns>
        public OrderInfo GetEntity(int order_ID)
        {
            // Created before the query so that a missing row still returns this object, with every
            // property at the value OrderInfo gives it on construction. The method never returns
            // null, so callers must check a field such as Order_ID to tell "not found" apart.
            OrderInfo entity = new OrderInfo();

            try
            {
                //构造参数数组。
                SqlParameter[] parms = GetKeyParameter(order_ID);

                //调用方法执行获取处理。
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);

                //循环给实体赋值。
                if (dr.Read())
                {
                    //填写相应实体属性。
                    FillEntity(entity, dr);
                }

                // Closed only after FillEntity has copied the row; the entity then holds plain
                // values and no longer depends on the reader. Closing before the copy would make
                // every column read fail.
                dr.Close();		//关闭读取器。

                // When no row matched, this is the untouched new OrderInfo.
                return entity;	//返回实体对象。

            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.GetEntity(...):" + error.Message);		//抛出异常。
            }
        }

        /// <summary>
        /// 得到一个对象实例
        /// </summary>
        /// <param name="orderNo">订单号</param>
        /// <returns>一个订单实体</returns>
        public OrderInfo GetEntity(string orderNo)
        {
            // Same flow as GetEntity(int), but the match is on Order_No, bound as VarChar.
            OrderInfo entity = new OrderInfo();

            try
            {
                //构造参数数组。
                SqlParameter[] parms = { 
                                           SQLHelper.MakeInParam("@Order_No",SqlDbType.VarChar,orderNo)
                                       };

                //调用方法执行获取处理。
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY_BY_ORDERNO, parms);

                //循环给实体赋值。
                if (dr.Read())
                {
                    //填写相应实体属性。
                    FillEntity(entity, dr);
                }

                dr.Close();		//关闭读取器。

                return entity;	//返回实体对象。

            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.GetEntity(...):" + error.Message);		//抛出异常。
            }
        }

        #region private method

        /// <summary>
        /// 类内部调用，填充实体数据
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="dr"></param>
        private void FillEntity(OrderInfo entity, SqlDataReader dr)
        {
            // Copies each column of the current reader row by name into the entity, so the SELECT
            // * must return every column listed here or the name lookup throws. Numeric and date
            // columns go through Convert, which throws on DBNull, so a NULL in any of them makes
            // GetEntity fail. ConvertDataRowToEntity is the variant that skips NULLs.
            entity.Order_ID = Convert.ToInt32(dr["Order_ID"]);
            entity.Order_No = dr["Order_No"].ToString();
            entity.Order_Type = dr["Order_Type"].ToString();
            entity.MemberID = dr["MemberID"].ToString();
            entity.Member_Name = dr["Member_Name"].ToString();
            entity.Order_Charges = Convert.ToDecimal(dr["Order_Charges"]);
            entity.Product_Costs = Convert.ToDecimal(dr["Product_Costs"]);
            entity.Shipping_Costs = Convert.ToDecimal(dr["Shipping_Costs"]);
            entity.Payment_Costs = Convert.ToDecimal(dr["Payment_Costs"]);
            entity.Other_Costs = Convert.ToDecimal(dr["Other_Costs"]);
            entity.Coupon_Discounts = Convert.ToDecimal(dr["Coupon_Discounts"]);
            entity.Activity_Discounts = Convert.ToDecimal(dr["Activity_Discounts"]);
            entity.OrderTransaction_Type = dr["OrderTransaction_Type"].ToString();
            entity.PayType_Code = dr["PayType_Code"].ToString();
            entity.PayType_Name = dr["PayType_Name"].ToString();
            entity.Payment_Interface_ID = dr["Payment_Interface_ID"].ToString();
            entity.Is_Payed = dr["Is_Payed"].ToString();
            // Payed_Date is read for unpaid orders too, so this column must hold some date before
            // UpdatePayInfo runs for GetEntity to succeed. The same rule holds for Shipped_Date,
            // Refund_Post_Date and Refund_Date below.
            entity.Payed_Date = Convert.ToDateTime(dr["Payed_Date"]);
            entity.PaymentPlat_Trade_No = dr["PaymentPlat_Trade_No"].ToString();
            entity.ShippingWay_ID = dr["ShippingWay_ID"].ToString();
            entity.ShippingWay_Name = dr["ShippingWay_Name"].ToString();
            // Weight, ShippingChargeTemplate_ID, ShipTo_Region_ID, Activity_ID and Print_Count are
            // all read with Convert.ToInt32, matching the SqlDbType.Int used for them in
            // GetParameters.
            entity.Weight = Convert.ToInt32(dr["Weight"]);
            entity.ShippingChargeTemplate_ID = Convert.ToInt32(dr["ShippingChargeTemplate_ID"]);
            entity.ShipTo_Customer_Name = dr["ShipTo_Customer_Name"].ToString();
            entity.ShipTo_Customer_Mobile = dr["ShipTo_Customer_Mobile"].ToString();
            entity.ShipTo_Customer_Phone = dr["ShipTo_Customer_Phone"].ToString();
            entity.ShipTo_Customer_Email = dr["ShipTo_Customer_Email"].ToString();
            entity.ShipTo_Region_ID = Convert.ToInt32(dr["ShipTo_Region_ID"]);
            entity.ShipTo_Province_Code = dr["ShipTo_Province_Code"].ToString();
            entity.ShipTo_Province_Name = dr["ShipTo_Province_Name"].ToString();
            entity.ShipTo_City_Code = dr["ShipTo_City_Code"].ToString();
            entity.ShipTo_City_Name = dr["ShipTo_City_Name"].ToString();
            entity.ShipTo_District_Code = dr["ShipTo_District_Code"].ToString();
            entity.ShipTo_District_Name = dr["ShipTo_District_Name"].ToString();
            entity.ShipTo_Address = dr["ShipTo_Address"].ToString();
            entity.Express_Company_Code = dr["Express_Company_Code"].ToString();
            entity.Express_Company_Name = dr["Express_Company_Name"].ToString();
            entity.Express_TrackingNo = dr["Express_TrackingNo"].ToString();
            entity.Is_Shipped = dr["Is_Shipped"].ToString();
            entity.Shipped_Date = Convert.ToDateTime(dr["Shipped_Date"]);
            entity.Activity_ID = Convert.ToInt32(dr["Activity_ID"]);
            entity.Activity_Name = dr["Activity_Name"].ToString();
            entity.Coupon_No = dr["Coupon_No"].ToString();
            entity.Coupon_Face_Value = Convert.ToDecimal(dr["Coupon_Face_Value"]);
            entity.Is_Need_Invoice = dr["Is_Need_Invoice"].ToString();
            entity.Invoice_Info = dr["Invoice_Info"].ToString();
            entity.Customer_Msg = dr["Customer_Msg"].ToString();
            entity.Print_Count = Convert.ToInt32(dr["Print_Count"]);
            entity.Order_Status = dr["Order_Status"].ToString();
            entity.Close_Reason = dr["Close_Reason"].ToString();
            entity.Is_Reviewed = dr["Is_Reviewed"].ToString();
            entity.Is_Refund_Post = dr["Is_Refund_Post"].ToString();
            entity.Refund_Post_Date = Convert.ToDateTime(dr["Refund_Post_Date"]);
            entity.Refund_No = dr["Refund_No"].ToString();
            entity.Refund_Type = dr["Refund_Type"].ToString();
            entity.Is_Refund_Approved = dr["Is_Refund_Approved"].ToString();
            entity.Is_Refunded = dr["Is_Refunded"].ToString();
            entity.Refund_Date = Convert.ToDateTime(dr["Refund_Date"]);
            entity.Refund_Amount = Convert.ToDecimal(dr["Refund_Amount"]);
            // Insert binds entity.Create_Date explicitly, so the value read back is the one the
            // caller set before inserting.
            entity.Create_Date = Convert.ToDateTime(dr["Create_Date"]);
        }
        #endregion

        #region 拿得到对象列表的方法

        /// <summary>
        /// 得到对象实体列表，根据条件筛选。
        /// </summary>
        /// <param name="sqlFilter">简易Sql过滤条件（不包含WHERE）</param>
        /// <param name="orderBy">简易Sql排序功能（不包含ORDER BY）</param>
        /// <returns>对象实体列表</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // A null filter is treated as no filter, so the prefix checks and the IsNullOrEmpty
            // test below always work on a string.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;	//判断输入条件是否为空。

            //判断输入条件是否为空。
            string criteria = sqlFilter.ToUpper().Trim();
            // The filter is placed after "WHERE 1=1 AND ", so a leading WHERE or AND would produce
            // invalid SQL. The test ignores case and surrounding spaces: "  and Is_Payed='1'"
            // becomes "AND IS_PAYED='1'" and is rejected. Being a plain prefix match, it also
            // refuses any filter whose first word merely begins with those letters.
            if (criteria.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            // Both checks sit before the try block, so these messages reach callers without the
            // CODE_PATH prefix.
            if (criteria.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            //构造sql语句。
            string sql = SQL_GETLIST;
            // Filter and ordering text go into the statement verbatim, not as bound parameters, so
            // they must be valid T-SQL over the Orders columns. For example, filter "Is_Payed='1'"
            // with orderBy "Create_Date DESC" gives SELECT * FROM <prefix>Orders WHERE 1=1 AND
            // Is_Payed='1' ORDER BY Create_Date DESC.
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // The constant 1=1 lets the caller's text always follow an AND, whatever it
                // contains.
                sql = sql + " WHERE 1=1 AND " + sqlFilter;
            }

            // With no orderBy, rows come back in whatever order the server chooses.
            if (!string.IsNullOrEmpty(orderBy))
            {
                sql = sql + " ORDER BY " + orderBy;
            }

            // Runs on DBConfig.ConnectionString with no transaction and returns the first table of
            // the DataSet, holding every matching row at once, with no paging.
            try
            {
                //调用方法执行获取处理。
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);

                //返回结果数据集。
                return ds.Tables[0];

            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.GetDataList(...):" + error.Message);		//抛出异常。  
            }
        }

        /// <summary>
        /// 返回表的分页列表。
        /// </summary>
        /// <param name="currPage">当前页码</param>
        /// <param name="pageSize">页面尺寸</param>
        /// <param name="sqlFilter">简易Sql过滤条件（不包含WHERE）</param>
        /// <param name="orderBy">简易Sql排序功能（不包含ORDER BY）</param>
        /// <returns></returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            //判断输入条件是否为空。
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;

            // The same WHERE/AND prefix rules as the unpaged overload apply, so both reject the
            // same filters with the same messages, again before the try block.
            string criteria = sqlFilter.ToUpper().Trim();
            if (criteria.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (criteria.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            //构造参数数组。
            SqlParameter[] parms = {
									   SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix+"Orders"),
									   SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
									   SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"Order_ID"),
									   SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),
									   SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int,currPage),
									   SQLHelper.MakeInParam("@PageSize", SqlDbType.Int,pageSize)
			};

            // Paging is handed to the stored procedure va_Pager201301, which receives the prefixed
            // table name, the raw filter without WHERE, Order_ID as the key column, the ordering
            // text, and the page number and size. How pages are numbered is decided by that
            // procedure. This overload uses the base class ConnectionString rather than
            // DBConfig.ConnectionString.
            try
            {
                //调用方法执行获取处理。
                DataSet ds = SQLHelper.ExecuteDataset(base.ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);

                //返回结果数据集。
                return ds.Tables[0];
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.GetDataList(...):" + error.Message);		//抛出异常。  
            }
        }


        /// <summary>
        /// 得到记录数。
        /// </summary>
        /// <param name="sqlFilter">简易Sql过滤条件（不包含WHERE）</param>
        /// <returns>int</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            // Unlike the list methods, the WHERE/AND checks here sit inside the try, so their
            // messages come back wrapped with the CODE_PATH prefix.
            try
            {
                //判断输入条件是否为空。
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;

                string criteria = sqlFilter.ToUpper().Trim();
                if (criteria.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (criteria.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }


                // Here the filter gets a bare WHERE with no 1=1. An empty filter stays empty, so
                // the count covers the whole table.
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    sqlFilter = "WHERE " + sqlFilter;
                }

                //构造sql语句。
                string sql = SQL_GETLIST_CNT + " " + sqlFilter;

                // COUNT(*) returns an int in SQL Server, so the boxed scalar unboxes with a direct
                // (int) cast. For example, filter "Is_Shipped='1'" runs SELECT COUNT(*) FROM
                // <prefix>Orders WHERE Is_Shipped='1'. Passing the same filter as the paged
                // GetDataList gives the total from which page counts can be worked out.
                return (int)SQLHelper.ExecuteScalar(base.ConnectionString, CommandType.Text, sql);
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.GetDataListCnt(...):" + error.Message);		//抛出异常。
            }
        }

        #endregion

        #region 构造参数数组的方法

        /// <summary>
        /// 构造参数数组的方法
        /// </summary>
        /// <param name="entity">相对节点对象实体</param>
        /// <returns>参数数组</returns>
        private SqlParameter[] GetParameters(OrderInfo entity)
        {
            // Builds one named input parameter per Orders column for SQL_INSERT. Because binding
            // is by name, the order here need not match the column list, but each @name must match
            // a placeholder in SQL_INSERT, and a column added to the INSERT text needs an entry
            // here.
            SqlParameter[] parms = {
									   SQLHelper.MakeInParam("@Order_ID",SqlDbType.Int,entity.Order_ID),
									   SQLHelper.MakeInParam("@Order_No",SqlDbType.VarChar,entity.Order_No),
									   SQLHelper.MakeInParam("@Order_Type",SqlDbType.VarChar,entity.Order_Type),
									   SQLHelper.MakeInParam("@MemberID",SqlDbType.VarChar,entity.MemberID),
									   SQLHelper.MakeInParam("@Member_Name",SqlDbType.VarChar,entity.Member_Name),
									   SQLHelper.MakeInParam("@Order_Charges",SqlDbType.Decimal,entity.Order_Charges),
									   SQLHelper.MakeInParam("@Product_Costs",SqlDbType.Decimal,entity.Product_Costs),
									   SQLHelper.MakeInParam("@Shipping_Costs",SqlDbType.Decimal,entity.Shipping_Costs),
									   SQLHelper.MakeInParam("@Payment_Costs",SqlDbType.Decimal,entity.Payment_Costs),
									   SQLHelper.MakeInParam("@Other_Costs",SqlDbType.Decimal,entity.Other_Costs),
									   SQLHelper.MakeInParam("@Coupon_Discounts",SqlDbType.Decimal,entity.Coupon_Discounts),
									   SQLHelper.MakeInParam("@Activity_Discounts",SqlDbType.Decimal,entity.Activity_Discounts),
									   SQLHelper.MakeInParam("@OrderTransaction_Type",SqlDbType.VarChar,entity.OrderTransaction_Type),
									   SQLHelper.MakeInParam("@PayType_Code",SqlDbType.VarChar,entity.PayType_Code),
									   SQLHelper.MakeInParam("@PayType_Name",SqlDbType.VarChar,entity.PayType_Name),
									   SQLHelper.MakeInParam("@Payment_Interface_ID",SqlDbType.VarChar,entity.Payment_Interface_ID),
									   SQLHelper.MakeInParam("@Is_Payed",SqlDbType.VarChar,entity.Is_Payed),
									   SQLHelper.MakeInParam("@Payed_Date",SqlDbType.DateTime,entity.Payed_Date),
									   SQLHelper.MakeInParam("@PaymentPlat_Trade_No",SqlDbType.VarChar,entity.PaymentPlat_Trade_No),
									   SQLHelper.MakeInParam("@ShippingWay_ID",SqlDbType.VarChar,entity.ShippingWay_ID),
									   SQLHelper.MakeInParam("@ShippingWay_Name",SqlDbType.VarChar,entity.ShippingWay_Name),
									   SQLHelper.MakeInParam("@Weight",SqlDbType.Int,entity.Weight),
									   SQLHelper.MakeInParam("@ShippingChargeTemplate_ID",SqlDbType.Int,entity.ShippingChargeTemplate_ID),
									   SQLHelper.MakeInParam("@ShipTo_Customer_Name",SqlDbType.VarChar,entity.ShipTo_Customer_Name),
									   SQLHelper.MakeInParam("@ShipTo_Customer_Mobile",SqlDbType.VarChar,entity.ShipTo_Customer_Mobile),
									   SQLHelper.MakeInParam("@ShipTo_Customer_Phone",SqlDbType.VarChar,entity.ShipTo_Customer_Phone),
									   SQLHelper.MakeInParam("@ShipTo_Customer_Email",SqlDbType.VarChar,entity.ShipTo_Customer_Email),
									   SQLHelper.MakeInParam("@ShipTo_Region_ID",SqlDbType.Int,entity.ShipTo_Region_ID),
									   SQLHelper.MakeInParam("@ShipTo_Province_Code",SqlDbType.VarChar,entity.ShipTo_Province_Code),
									   SQLHelper.MakeInParam("@ShipTo_Province_Name",SqlDbType.VarChar,entity.ShipTo_Province_Name),
									   SQLHelper.MakeInParam("@ShipTo_City_Code",SqlDbType.VarChar,entity.ShipTo_City_Code),
									   SQLHelper.MakeInParam("@ShipTo_City_Name",SqlDbType.VarChar,entity.ShipTo_City_Name),
									   SQLHelper.MakeInParam("@ShipTo_District_Code",SqlDbType.VarChar,entity.ShipTo_District_Code),
									   SQLHelper.MakeInParam("@ShipTo_District_Name",SqlDbType.VarChar,entity.ShipTo_District_Name),
									   SQLHelper.MakeInParam("@ShipTo_Address",SqlDbType.VarChar,entity.ShipTo_Address),
									   SQLHelper.MakeInParam("@Express_Company_Code",SqlDbType.VarChar,entity.Express_Company_Code),
									   SQLHelper.MakeInParam("@Express_Company_Name",SqlDbType.VarChar,entity.Express_Company_Name),
									   SQLHelper.MakeInParam("@Express_TrackingNo",SqlDbType.VarChar,entity.Express_TrackingNo),
									   SQLHelper.MakeInParam("@Is_Shipped",SqlDbType.VarChar,entity.Is_Shipped),
									   SQLHelper.MakeInParam("@Shipped_Date",SqlDbType.DateTime,entity.Shipped_Date),
									   SQLHelper.MakeInParam("@Activity_ID",SqlDbType.Int,entity.Activity_ID),
									   SQLHelper.MakeInParam("@Activity_Name",SqlDbType.VarChar,entity.Activity_Name),
									   SQLHelper.MakeInParam("@Coupon_No",SqlDbType.VarChar,entity.Coupon_No),
									   SQLHelper.MakeInParam("@Coupon_Face_Value",SqlDbType.Decimal,entity.Coupon_Face_Value),
									   SQLHelper.MakeInParam("@Is_Need_Invoice",SqlDbType.VarChar,entity.Is_Need_Invoice),
									   SQLHelper.MakeInParam("@Invoice_Info",SqlDbType.VarChar,entity.Invoice_Info),
									   SQLHelper.MakeInParam("@Customer_Msg",SqlDbType.VarChar,entity.Customer_Msg),
									   SQLHelper.MakeInParam("@Print_Count",SqlDbType.Int,entity.Print_Count),
									   SQLHelper.MakeInParam("@Order_Status",SqlDbType.VarChar,entity.Order_Status),
									   SQLHelper.MakeInParam("@Close_Reason",SqlDbType.VarChar,entity.Close_Reason),
									   SQLHelper.MakeInParam("@Is_Reviewed",SqlDbType.VarChar,entity.Is_Reviewed),
									   SQLHelper.MakeInParam("@Is_Refund_Post",SqlDbType.VarChar,entity.Is_Refund_Post),
									   SQLHelper.MakeInParam("@Refund_Post_Date",SqlDbType.DateTime,entity.Refund_Post_Date),
									   SQLHelper.MakeInParam("@Refund_No",SqlDbType.VarChar,entity.Refund_No),
									   SQLHelper.MakeInParam("@Refund_Type",SqlDbType.VarChar,entity.Refund_Type),
									   SQLHelper.MakeInParam("@Is_Refund_Approved",SqlDbType.VarChar,entity.Is_Refund_Approved),
									   SQLHelper.MakeInParam("@Is_Refunded",SqlDbType.VarChar,entity.Is_Refunded),
									   SQLHelper.MakeInParam("@Refund_Date",SqlDbType.DateTime,entity.Refund_Date),
									   SQLHelper.MakeInParam("@Refund_Amount",SqlDbType.Decimal,entity.Refund_Amount),
									   SQLHelper.MakeInParam("@Create_Date",SqlDbType.DateTime,entity.Create_Date)
			};

            return parms;

        }
        #endregion

        #region 构造主键数组的方法

        /// <summary>
        /// 构造主键数组的方法
        /// </summary>
        /// <param name="order_ID">主键值</param>
        /// <returns></returns>
        private SqlParameter[] GetKeyParameter(int order_ID)
        {
            // Single @Order_ID parameter used by Delete and GetEntity(int), matching the
            // placeholder in SQL_DELETE and SQL_GETENTITY.
            SqlParameter[] parms = { 
					SQLHelper.MakeInParam("@Order_ID",SqlDbType.Int,order_ID)
			};

            return parms;
        }
        #endregion

        #region DataRow转换实体
        /// <summary>
        /// 将DataRow转换为Order实体
        /// </summary>
        public OrderInfo ConvertDataRowToEntity(DataRow row)
        {
            // Converts a DataTable row, such as one returned by GetDataList, into an OrderInfo.
            // Unlike FillEntity, it tests each column for DBNull and leaves that property at its
            // constructed value, so NULL dates or amounts do not throw. Every named column must
            // still exist in the row's table, because DataRow's indexer throws for an unknown
            // column name.
            OrderInfo entity = new OrderInfo();
            // A NULL Order_ID leaves the entity's key at its constructed value; the same test
            // guards every column below.
            if (row["Order_ID"] != DBNull.Value)
            {
                entity.Order_ID = Convert.ToInt32(row["Order_ID"]);
            }
            if (row["Order_No"] != DBNull.Value)
            {
                entity.Order_No = row["Order_No"].ToString();
            }
            if (row["Order_Type"] != DBNull.Value)
            {
                entity.Order_Type = row["Order_Type"].ToString();
            }
            if (row["MemberID"] != DBNull.Value)
            {
                entity.MemberID = row["MemberID"].ToString();
            }
            if (row["Member_Name"] != DBNull.Value)
            {
                entity.Member_Name = row["Member_Name"].ToString();
            }
            if (row["Order_Charges"] != DBNull.Value)
            {
                entity.Order_Charges = Convert.ToDecimal(row["Order_Charges"]);
            }
            if (row["Product_Costs"] != DBNull.Value)
            {
                entity.Product_Costs = Convert.ToDecimal(row["Product_Costs"]);
            }
            if (row["Shipping_Costs"] != DBNull.Value)
            {
                entity.Shipping_Costs = Convert.ToDecimal(row["Shipping_Costs"]);
            }
            if (row["Payment_Costs"] != DBNull.Value)
            {
                entity.Payment_Costs = Convert.ToDecimal(row["Payment_Costs"]);
            }
            if (row["Other_Costs"] != DBNull.Value)
            {
                entity.Other_Costs = Convert.ToDecimal(row["Other_Costs"]);
            }
            if (row["Coupon_Discounts"] != DBNull.Value)
            {
                entity.Coupon_Discounts = Convert.ToDecimal(row["Coupon_Discounts"]);
            }
            if (row["Activity_Discounts"] != DBNull.Value)
            {
                entity.Activity_Discounts = Convert.ToDecimal(row["Activity_Discounts"]);
            }
            if (row["OrderTransaction_Type"] != DBNull.Value)
            {
                entity.OrderTransaction_Type = row["OrderTransaction_Type"].ToString();
            }
            if (row["PayType_Code"] != DBNull.Value)
            {
                entity.PayType_Code = row["PayType_Code"].ToString();
            }
            if (row["PayType_Name"] != DBNull.Value)
            {
                entity.PayType_Name = row["PayType_Name"].ToString();
            }
            if (row["Payment_Interface_ID"] != DBNull.Value)
            {
                entity.Payment_Interface_ID = row["Payment_Interface_ID"].ToString();
            }
            if (row["Is_Payed"] != DBNull.Value)
            {
                entity.Is_Payed = row["Is_Payed"].ToString();
            }
            // Unpaid orders may hold NULL here. Skipping it lets list rows for such orders
            // convert, where FillEntity would throw.
            if (row["Payed_Date"] != DBNull.Value)
            {
                entity.Payed_Date = Convert.ToDateTime(row["Payed_Date"]);
            }
            if (row["PaymentPlat_Trade_No"] != DBNull.Value)
            {
                entity.PaymentPlat_Trade_No = row["PaymentPlat_Trade_No"].ToString();
            }
            if (row["ShippingWay_ID"] != DBNull.Value)
            {
                entity.ShippingWay_ID = row["ShippingWay_ID"].ToString();
            }
            if (row["ShippingWay_Name"] != DBNull.Value)
            {
                entity.ShippingWay_Name = row["ShippingWay_Name"].ToString();
            }
            if (row["Weight"] != DBNull.Value)
            {
                entity.Weight = Convert.ToInt32(row["Weight"]);
            }
            if (row["ShippingChargeTemplate_ID"] != DBNull.Value)
            {
                entity.ShippingChargeTemplate_ID = Convert.ToInt32(row["ShippingChargeTemplate_ID"]);
            }
            if (row["ShipTo_Customer_Name"] != DBNull.Value)
            {
                entity.ShipTo_Customer_Name = row["ShipTo_Customer_Name"].ToString();
            }
            if (row["ShipTo_Customer_Mobile"] != DBNull.Value)
            {
                entity.ShipTo_Customer_Mobile = row["ShipTo_Customer_Mobile"].ToString();
            }
            if (row["ShipTo_Customer_Phone"] != DBNull.Value)
            {
                entity.ShipTo_Customer_Phone = row["ShipTo_Customer_Phone"].ToString();
            }
            if (row["ShipTo_Customer_Email"] != DBNull.Value)
            {
                entity.ShipTo_Customer_Email = row["ShipTo_Customer_Email"].ToString();
            }
            if (row["ShipTo_Region_ID"] != DBNull.Value)
            {
                entity.ShipTo_Region_ID = Convert.ToInt32(row["ShipTo_Region_ID"]);
            }
            if (row["ShipTo_Province_Code"] != DBNull.Value)
            {
                entity.ShipTo_Province_Code = row["ShipTo_Province_Code"].ToString();
            }
            if (row["ShipTo_Province_Name"] != DBNull.Value)
            {
                entity.ShipTo_Province_Name = row["ShipTo_Province_Name"].ToString();
            }
            if (row["ShipTo_City_Code"] != DBNull.Value)
            {
                entity.ShipTo_City_Code = row["ShipTo_City_Code"].ToString();
            }
            if (row["ShipTo_City_Name"] != DBNull.Value)
            {
                entity.ShipTo_City_Name = row["ShipTo_City_Name"].ToString();
            }
            if (row["ShipTo_District_Code"] != DBNull.Value)
            {
                entity.ShipTo_District_Code = row["ShipTo_District_Code"].ToString();
            }
            if (row["ShipTo_District_Name"] != DBNull.Value)
            {
                entity.ShipTo_District_Name = row["ShipTo_District_Name"].ToString();
            }
            if (row["ShipTo_Address"] != DBNull.Value)
            {
                entity.ShipTo_Address = row["ShipTo_Address"].ToString();
            }
            if (row["Express_Company_Code"] != DBNull.Value)
            {
                entity.Express_Company_Code = row["Express_Company_Code"].ToString();
            }
            if (row["Express_Company_Name"] != DBNull.Value)
            {
                entity.Express_Company_Name = row["Express_Company_Name"].ToString();
            }
            if (row["Express_TrackingNo"] != DBNull.Value)
            {
                entity.Express_TrackingNo = row["Express_TrackingNo"].ToString();
            }
            if (row["Is_Shipped"] != DBNull.Value)
            {
                entity.Is_Shipped = row["Is_Shipped"].ToString();
            }
            if (row["Shipped_Date"] != DBNull.Value)
            {
                entity.Shipped_Date = Convert.ToDateTime(row["Shipped_Date"]);
            }
            if (row["Activity_ID"] != DBNull.Value)
            {
                entity.Activity_ID = Convert.ToInt32(row["Activity_ID"]);
            }
            if (row["Activity_Name"] != DBNull.Value)
            {
                entity.Activity_Name = row["Activity_Name"].ToString();
            }
            if (row["Coupon_No"] != DBNull.Value)
            {
                entity.Coupon_No = row["Coupon_No"].ToString();
            }
            if (row["Coupon_Face_Value"] != DBNull.Value)
            {
                entity.Coupon_Face_Value = Convert.ToDecimal(row["Coupon_Face_Value"]);
            }
            if (row["Is_Need_Invoice"] != DBNull.Value)
            {
                entity.Is_Need_Invoice = row["Is_Need_Invoice"].ToString();
            }
            if (row["Invoice_Info"] != DBNull.Value)
            {
                entity.Invoice_Info = row["Invoice_Info"].ToString();
            }
            if (row["Customer_Msg"] != DBNull.Value)
            {
                entity.Customer_Msg = row["Customer_Msg"].ToString();
            }
            if (row["Print_Count"] != DBNull.Value)
            {
                entity.Print_Count = Convert.ToInt32(row["Print_Count"]);
            }
            if (row["Order_Status"] != DBNull.Value)
            {
                entity.Order_Status = row["Order_Status"].ToString();
            }
            if (row["Close_Reason"] != DBNull.Value)
            {
                entity.Close_Reason = row["Close_Reason"].ToString();
            }
            if (row["Is_Reviewed"] != DBNull.Value)
            {
                entity.Is_Reviewed = row["Is_Reviewed"].ToString();
            }
            if (row["Is_Refund_Post"] != DBNull.Value)
            {
                entity.Is_Refund_Post = row["Is_Refund_Post"].ToString();
            }
            if (row["Refund_Post_Date"] != DBNull.Value)
            {
                entity.Refund_Post_Date = Convert.ToDateTime(row["Refund_Post_Date"]);
            }
            if (row["Refund_No"] != DBNull.Value)
            {
                entity.Refund_No = row["Refund_No"].ToString();
            }
            if (row["Refund_Type"] != DBNull.Value)
            {
                entity.Refund_Type = row["Refund_Type"].ToString();
            }
            if (row["Is_Refund_Approved"] != DBNull.Value)
            {
                entity.Is_Refund_Approved = row["Is_Refund_Approved"].ToString();
            }
            if (row["Is_Refunded"] != DBNull.Value)
            {
                entity.Is_Refunded = row["Is_Refunded"].ToString();
            }
            if (row["Refund_Date"] != DBNull.Value)
            {
                entity.Refund_Date = Convert.ToDateTime(row["Refund_Date"]);
            }
            if (row["Refund_Amount"] != DBNull.Value)
            {
                entity.Refund_Amount = Convert.ToDecimal(row["Refund_Amount"]);
            }
            if (row["Create_Date"] != DBNull.Value)
            {
                entity.Create_Date = Convert.ToDateTime(row["Create_Date"]);
            }
            // No value is checked beyond the NULL test; a non-NULL value of an unconvertible type
            // still throws from Convert.
            return entity;
        }
        #endregion
    }
}
