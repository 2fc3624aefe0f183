/*
 * Runs the shop's order lifecycle. It creates an order from cart items after checking promotions,
 * flash sales, prices and the member's balance, then moves the order through payment, preparation,
 * shipping, completion, cancellation or closing, and it also offers read helpers for orders, items
 * and logs. The four data-access fields are shared by every method. Each state change loads the
 * order through GetEntity, checks its status string, then does all of its writes inside one
 * TransactionWrapper, which is rolled back and rethrown on failure. Expected refusals return false
 * with errorMsg set, while database failures surface as exceptions whose message is prefixed with
 * CODE_PATH.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.FX.Core.Config;
using OperatorType = PRINENOR.BizComponents.CommonEntities.Enums.BasicData.OperatorType;
using PayType = PRINENOR.BizComponents.SystemBasic.Entities.Enums.Payment.PayType;
using PRINENOR.Modules.Shop.Core.Models;
using PRINENOR.Modules.Shop.Core.Models.Commodity;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Modules.Shop.Core.Models.Operation.Flashsale;
using PRINENOR.Modules.Shop.Core.DataAccess.Sale;
using PRINENOR.Modules.Shop.Core.Business.Commodity;
using PRINENOR.Modules.Shop.Core.Business.Operation.Promotion;
using PRINENOR.Modules.Shop.Core.Business.Operation.Flashsale;
using PRINENOR.BizComponents.Member.API;
using PRINENOR.BizComponents.Member.Entities.Models;

namespace PRINENOR.Modules.Shop.Core.Business.Sale
{
    /// <summary>
    /// 提供商城系统订单相关的业务处理。
    /// </summary>
    public class Order
    {
        /// <summary>
        /// Prefix for every rethrown exception message. Each catch appends the class and method
        /// name, so a failing Pay reports "Core.Order.Order.Pay(...):" followed by the inner
        /// message.
        /// </summary>
        private const string CODE_PATH = "Core.Order.";

        /// <summary>
        /// Data-access object for order header rows. It handles the insert in Create, the status,
        /// pay-info and ship-info updates, and every header query and row conversion.
        /// </summary>
        private DataAccess.Sale.Order orderObj = null;
        /// <summary>
        /// Data-access object for order item rows. Create inserts them, while GetEntity and
        /// GetOrderItemDataList read them back, filtered by Order_ID.
        /// </summary>
        private DataAccess.Sale.OrderItem orderItemObj = null;
        /// <summary>
        /// Data-access object for payment log rows. Create writes them for account-balance orders,
        /// Pay writes them otherwise, and GetOrderPayLogDataList reads them.
        /// </summary>
        private DataAccess.Sale.OrderPayLog orderPayLogObj = null;
        /// <summary>
        /// Data-access object for operation log rows. Every state-changing method inserts one entry
        /// per call through it, and GetOrderOprLogDataList reads them.
        /// </summary>
        private DataAccess.Sale.OrderOprLog orderOprLogObj = null;

        /// <summary>
        /// 初始化 Order 类的新实例。
        /// </summary>
        public Order()
        {
            // All four data-access objects are created eagerly here, so no method checks them for
            // null. Each Order instance owns its own set, and nothing is shared between instances.
            this.orderObj = new DataAccess.Sale.Order();
            this.orderItemObj = new DataAccess.Sale.OrderItem();
            this.orderPayLogObj = new DataAccess.Sale.OrderPayLog();
            this.orderOprLogObj = new DataAccess.Sale.OrderOprLog();
        }

        #region 业务实体操作

        /// <summary>
        /// 依据提供的订单信息创建一个订单。
        /// </summary>
        /// <param name="orderInfo">订单业务实体。</param>
        /// <param name="systemConfig">核心系统配置。</param>
        /// <param name="shopConfig">商城系统配置。</param>
        /// <param name="orderID">返回订单编号。</param>
        /// <param name="errorMsg">返回用于描述操作结果的消息。</param>
        /// <param name="args">用来定制该方法功能的可选参数。</param>
        /// <returns>如果操作成功返回 true，否则返回 false。</returns>
        public bool Create(OrderInfo orderInfo, SystemConfig systemConfig, Config.SystemConfig shopConfig, out int orderID, out string errorMsg, params object[] args)
        {
            // Both out values are assigned before any early return. orderID stays 0 unless the
            // header insert inside the transaction succeeds and reports the new ID.
            orderID = 0;
            errorMsg = null;

            #region 参数检查

            #region 验证订购商品
            // An order with no items is refused before any product or activity lookup. Nothing has
            // been written at this point, so returning false needs no cleanup.
            if (orderInfo.Items.Count == 0)
            {
                errorMsg = "订购商品数量不能为空！";
                return false;
            }
            #region 验证商品数据
            // A single Product object is used twice. During validation it looks up products, and
            // later, inside the transaction, it adjusts stock and order-count figures for the same
            // items.
            Product product = new Product();
            //促销活动业务处理对象
            Operation.Promotion.Activity promotionActBus = new Operation.Promotion.Activity();
            //抢购活动业务处理对象
            Operation.Flashsale.Activity sfActBus = new Operation.Flashsale.Activity();
            //订购商品信息
            string productName, skuContent;
            decimal productPrice;
            int activityID;
            string activityType, actDiscountDesc;
            //促销活动信息
            PRINENOR.Modules.Shop.Core.Models.Operation.Promotion.ActivityInfo actInfo;
            //抢购活动信息
            PRINENOR.Modules.Shop.Core.Models.Operation.Flashsale.ActivityInfo sfActInfo;
            //商城中的商品信息
            ProductInfo tmpProductInfo;
            // Items are validated one by one in list order. The first failing item stops the whole
            // order with a message naming that product, which the caller can show to the member
            // directly.
            foreach (Models.Sale.OrderItemInfo item in orderInfo.Items)
            {
                // These values are copied out per item only to build error messages and to compare
                // prices. They are overwritten on each pass of the loop.
                productName = item.Product_Name;
                skuContent = item.SKU_Content;
                productPrice = item.Price;
                activityID = item.Activity_ID;
                activityType = item.Activity_Type;
                actDiscountDesc = item.Discount_Desc;
                //验证促销活动是否存在、有效
                if (activityType == "1")
                {
                    // Activity type "1" is resolved against the promotion store. A null result or
                    // an Activity_ID of 0 is treated as not found, matching how other lookups in
                    // this class signal absence.
                    actInfo = promotionActBus.GetEntity(activityID);
                    if (actInfo == null || actInfo.Activity_ID == 0)
                    {
                        errorMsg = "商品 “" + productName + "” 所参与的促销活动(" + actDiscountDesc + ")不存在！";
                        return false;
                    }
                    // Only status "1" counts as running. Any other status value refuses the order,
                    // even if the end date has not passed.
                    if (actInfo.Activity_Status != "1")
                    {
                        errorMsg = "商品 “" + productName + "” 所参与的促销活动(" + actDiscountDesc + ")已停止！";
                        return false;
                    }
                    // Only the end date is compared, using local time. For example, an activity
                    // ending at 18:00 refuses orders placed at 18:01, and nothing is checked about
                    // the start date.
                    if (System.DateTime.Now > actInfo.Activity_End_Date)
                    {
                        errorMsg = "商品 “" + productName + "” 所参与的促销活动(" + actDiscountDesc + ")已过期！";
                        return false;
                    }
                }
                //验证抢购活动是否存在、有效
                if (item.Activity_Type == "2")
                {
                    // Activity type "2" goes through the same three checks as a promotion
                    // (existence, status "1", end date), but against the flash-sale store. An item
                    // can only match one of the two type branches.
                    sfActInfo = sfActBus.GetEntity(item.Activity_ID);
                    if (sfActInfo == null || sfActInfo.Activity_ID == 0)
                    {
                        errorMsg = "商品 “" + productName + "” 所参与的抢购活动(" + actDiscountDesc + ")不存在！";
                        return false;
                    }
                    if (sfActInfo.Activity_Status != "1")
                    {
                        errorMsg = "商品 “" + productName + "” 所参与的抢购活动(" + actDiscountDesc + ")已停止！";
                        return false;
                    }
                    if (System.DateTime.Now > sfActInfo.Activity_End_Date)
                    {
                        errorMsg = "商品 “" + productName + "” 所参与的抢购活动(" + actDiscountDesc + ")已过期！";
                        return false;
                    }
                }

                // An item without a SKU_ID is priced against the product's own Price. An item with
                // a SKU_ID is priced against the matching SKU's Sale_Price in the else branch.
                if (string.IsNullOrEmpty(item.SKU_ID))
                {
                    tmpProductInfo = product.GetEntity(item.Product_ID);
                    // A product that can no longer be loaded refuses the order, using the same
                    // message as the SKU branch.
                    if (tmpProductInfo == null || tmpProductInfo.Product_ID == 0)
                    {
                        errorMsg = "商品 “" + productName + "” 不存在或已经删除！";
                        return false;
                    }
                    //验证商品是否有变价
                    if (productPrice != tmpProductInfo.Price && item.Activity_ID == 0)
                    {
                        // A price mismatch is refused only when the item has no activity. With
                        // cart price 99.00, current price 89.00 and Activity_ID 0, the order fails
                        // here. With Activity_ID 5 the comparison is skipped entirely.
                        errorMsg = "商品 “" + productName + "” 的价格已发生变更，请从购物车中移除并重新购买！";
                        return false;
                    }
                }
                else
                {
                    // This overload is used when the product's SKUList is needed. The loop below
                    // searches that list for the item's SKU_ID.
                    tmpProductInfo = product.GetEntity(item.Product_ID, false, false, true);
                    if (tmpProductInfo == null || tmpProductInfo.Product_ID == 0)
                    {
                        errorMsg = "商品 “" + productName + "” 不存在或已经删除！";
                        return false;
                    }
                    //验证商品SKU是否有变价
                    foreach (PRINENOR.Modules.Shop.Core.Models.Commodity.SKUInfo sku in tmpProductInfo.SKUList)
                    {
                        // Only an entry with the same SKU_ID, a different Sale_Price and no
                        // activity refuses the order. A SKU_ID that matches no entry in the list
                        // produces no error in this loop.
                        if (sku.SKU_ID == item.SKU_ID && productPrice != sku.Sale_Price && item.Activity_ID == 0)
                        {
                            errorMsg = "商品 “" + productName + "（" + skuContent + "）” 的价格已发生变更，请从购物车中移除并重新购买！";
                            return false;
                        }
                    }
                }
            }
            #endregion
            // Order type "2" adds a flash-sale eligibility check. It uses the order-level
            // Activity_ID and only the first item's quantity, converted with Convert.ToInt32,
            // which rounds a decimal to the nearest integer with ties going to even, so 2.5
            // becomes 2.
            if (orderInfo.Order_Type == "2")
            {
                bool eligibility = false;//订购商品合法性
                string discriptions = null;//描述

                Operation.Flashsale.Activity activity = new Operation.Flashsale.Activity();
                activity.ParticipationEvaluate(orderInfo.Activity_ID, orderInfo.MemberID, Convert.ToInt32(orderInfo.Items[0].Quantity), out eligibility, out discriptions);

                if (!eligibility)
                {
                    // When ParticipationEvaluate reports the member as ineligible, its own
                    // description is returned unchanged as the error message.
                    errorMsg = discriptions;
                    return false;
                }
            }
            #endregion
            #region 验证会员
            //生成消费交易记录
            MemberBasicInfo memberInfo = null;
            // The consume transaction always carries one payment equal to the whole Order_Charges.
            // For example, charges of 120.50 give one payment of 120.50 with the order's pay type.
            MemberConsumeTransactionInfo memberConsumeTransactionInfo = new MemberConsumeTransactionInfo();
            memberConsumeTransactionInfo.MemberID = orderInfo.MemberID;
            memberConsumeTransactionInfo.Payments.Add(new MemberConsumePaymentInfo()
            {
                PayAmount = orderInfo.Order_Charges,
                PayType_Code = orderInfo.PayType_Code,
                PayType_Name = orderInfo.PayType_Name,
                Certificate_No = string.Empty
            });
            // PayType.AccountPay.ToString("d") renders the enum's numeric value as a string, which
            // is the form PayType_Code is compared in. Other pay types skip the balance
            // preparation.
            if (orderInfo.PayType_Code == PayType.AccountPay.ToString("d"))
            {
                // For account-balance payment, ConsumePrepare must succeed before any database
                // write. On failure its errorMsg is returned as is and no order is created.
                if (!PRINENOR.BizComponents.Member.API.Member.ConsumePrepare(memberConsumeTransactionInfo, systemConfig, out memberInfo, out errorMsg))
                {
                    return false;
                }
            }
            #endregion

            #endregion

            // This outer try wraps any exception from loading the cart or from the transaction
            // into a new Exception with the prefixed message. Only the message text of the
            // original error is carried over.
            try
            {
                #region 取出当前会员的购物车数据

                // The member's cart is taken before the transaction opens. It is cleared further
                // down inside the same transaction, so a rollback leaves the cart as it was in the
                // database.
                ShoppingCart cart = ShoppingCart.TakeCart(orderInfo.MemberID, null, out errorMsg);

                #endregion

                // Every write below passes tw.Transaction, so the header, items, stock, logs,
                // balance, flash-sale and member figures commit or roll back as one unit.
                using (TransactionWrapper tw = new TransactionWrapper())
                {
                    try
                    {
                        // The transaction must be started before tw.Transaction is handed to the
                        // first insert.
                        tw.BeginTrans();
                        #region 执行数据库操作

                        //添加订单主记录
                        if (!this.orderObj.Insert(orderInfo, tw.Transaction, out orderID))
                            throw new Exception("添加订单主记录失败！");

                        // The new ID is written back onto the entity and then onto each child
                        // record. The items, operation logs and payment logs all need it as their
                        // order key.
                        orderInfo.Order_ID = orderID;

                        //添加订单明细记录
                        foreach (Models.Sale.OrderItemInfo orderItemInfo in orderInfo.Items)
                        {
                            // Each item gets the new Order_ID before it is inserted. A failed
                            // insert throws, which rolls back the header insert too.
                            orderItemInfo.Order_ID = orderID;
                            if (!orderItemObj.Insert(orderItemInfo, tw.Transaction))
                                throw new Exception("添加订单明细记录失败！");
                        }

                        //扣减商品目录中的库存数量
                        foreach (Models.Sale.OrderItemInfo orderItemInfo in orderInfo.Items)
                        {
                            // Stock is reduced by passing the negated quantity. A quantity of 3
                            // becomes -3, and Close later passes +3 to restore it.
                            decimal quantity = orderItemInfo.Quantity * -1;
                            if (!product.UpdateStockCount(orderItemInfo.Product_Code, orderItemInfo.SKU_ID, quantity, tw.Transaction))
                                throw new Exception("更新 " + orderItemInfo.Product_Name + " 的库存数量失败！");

                            //更新商品的订购统计信息
                            decimal orderQuantity = orderItemInfo.Quantity;
                            // The product's order-count figure is raised by the positive quantity.
                            // Close reverses it with the negated quantity.
                            if (!product.UpdateOrderCountInfo(orderItemInfo.Product_Code, orderQuantity, tw.Transaction))
                                throw new Exception("更新 " + orderItemInfo.Product_Name + " 的订购统计信息失败！");
                        }

                        // OprLogs is cleared so that only the creation entry built here is
                        // inserted. Any log entries the caller put on the entity are dropped.
                        orderInfo.OprLogs.Clear();

                        // The creation entry uses Create_Date as its time and the ordering member
                        // as the operator, with type CustomerMember.
                        orderInfo.OprLogs.Add(new OrderOprLogInfo()
                        {
                            Order_ID = orderID,
                            Operator_Code = orderInfo.MemberID,
                            Operator_Name = orderInfo.Member_Name,
                            Operator_Type = OperatorType.CustomerMember.ToString("d"),
                            Opr_Date = orderInfo.Create_Date,
                            Opr_Desc = "创建了该订单。",
                            Opr_IP = ""
                        });
                        //添加订单操作日志记录
                        foreach (Models.Sale.OrderOprLogInfo orderOprLogInfo in orderInfo.OprLogs)
                        {
                            // Order_ID is set again on each entry before the insert, so every
                            // entry in the list carries the new order key.
                            orderOprLogInfo.Order_ID = orderID;
                            if (!this.orderOprLogObj.Insert(orderOprLogInfo, tw.Transaction))
                                throw new Exception("添加订单操作记录失败！");
                        }

                        //清空购物车数据
                        cart.ClearCart(tw.Transaction);

                        #region 余额支付处理
                        //添加订单支付记录
                        if (orderInfo.PayType_Code == PayType.AccountPay.ToString("d"))
                        {
                            //更新订单状态为"已支付"
                            if (!orderObj.UpdateStatus(orderID, "107", tw.Transaction))
                                throw new Exception("更新订单状态失败！");

                            //更新订单的支付信息
                            if (!orderObj.UpdatePayInfo(orderID, orderInfo.PayType_Code, orderInfo.PayType_Name, "", DateTime.Now, tw.Transaction))
                                throw new Exception("更新订单支付信息失败！");
                            // Is_Payed is set on the in-memory entity so that the
                            // member-statistics block further down runs for account-balance
                            // orders.
                            orderInfo.Is_Payed = "1";

                            // PayLogs is cleared so that only this one full-amount payment record
                            // is inserted for the order.
                            orderInfo.PayLogs.Clear();
                            orderInfo.PayLogs.Add(new PRINENOR.Modules.Shop.Core.Models.Sale.OrderPayLogInfo()
                            {
                                Order_ID = orderID,
                                MemberID = orderInfo.MemberID,
                                Pay_Amount = orderInfo.Order_Charges,
                                Pay_Date = DateTime.Now,
                                Pay_IP = "",
                                Pay_Item = "1",
                                PayType_Code = orderInfo.PayType_Code,
                                PayType_Name = orderInfo.PayType_Name,
                                Remark = "支付了该订单。"
                            });
                            // Each pay log gets the new Order_ID before its insert. A failed
                            // insert throws and rolls back the whole order.
                            foreach (PRINENOR.Modules.Shop.Core.Models.Sale.OrderPayLogInfo orderPayLogInfo in orderInfo.PayLogs)
                            {
                                orderPayLogInfo.Order_ID = orderID;
                                if (!orderPayLogObj.Insert(orderPayLogInfo, tw.Transaction))
                                    throw new Exception("添加订单支付记录失败！");
                            }
                            // The list is cleared again before the payment entry is added. Without
                            // this, the creation entry already inserted above would be written a
                            // second time.
                            orderInfo.OprLogs.Clear();
                            //订单更改记录
                            orderInfo.OprLogs.Add(new PRINENOR.Modules.Shop.Core.Models.Sale.OrderOprLogInfo()
                            {
                                Order_ID = orderID,
                                Operator_Code = orderInfo.MemberID,
                                Operator_Name = orderInfo.Member_Name,
                                Operator_Type = OperatorType.CustomerMember.ToString("d"),
                                Opr_Date = System.DateTime.Now,
                                Opr_Desc = "支付了该订单。",
                                Opr_IP = ""
                            });
                            // This loop inserts only the payment entry, because the list was just
                            // reset.
                            foreach (Models.Sale.OrderOprLogInfo orderOprLogInfo in orderInfo.OprLogs)
                            {
                                orderOprLogInfo.Order_ID = orderID;
                                if (!orderOprLogObj.Insert(orderOprLogInfo, tw.Transaction))
                                    throw new Exception("添加订单操作记录失败！");
                            }


                            #region 处理会员账户余额

                            //添加账户余额流水记录
                            DateTime operateDate = System.DateTime.Now;
                            // The operator fields for the account-book entry are passed as empty
                            // strings.
                            string operatorId = string.Empty;
                            string operatorCode = string.Empty;
                            string operatorName = string.Empty;
                            string bookNo = string.Empty;
                            // The summary text carries the order number, so the account-book entry
                            // can be traced back to this order.
                            string summary = "商城消费，订单号：" + orderInfo.Order_No;
                            // The balance movement is the negated order charge. Charges of 120.50
                            // are written as -120.50 to the member's account book, inside the same
                            // transaction as the order.
                            decimal operateAmount = orderInfo.Order_Charges * -1;

                            // A failed account-book write throws and rolls back the order, stock
                            // and pay records together.
                            if (!PRINENOR.BizComponents.Member.API.Member.AddAccountBookItem(orderInfo.MemberID, operateAmount, operateDate, operatorId, operatorCode, operatorName, bookNo, summary, systemConfig, tw.Transaction))
                                throw new Exception("添加会员账户流水账记录失败！");
                            #endregion
                        }
                        #endregion

                        #region 更新抢购商品信息
                        // For flash-sale items, creation adds the ordered quantity to the activity
                        // and records the member's participation only when the order is paid from
                        // the account balance. For other pay types this happens later in Pay.
                        foreach (OrderItemInfo orderItemInfo in orderInfo.Items)
                        {
                            if (orderItemInfo.Activity_ID != 0 && orderItemInfo.Activity_Type == "2")
                            {
                                if (orderInfo.PayType_Code == PayType.AccountPay.ToString("d"))
                                {
                                    DateTime applyTime = DateTime.Now;
                                    // The SQL adds the item quantity to Ordered_Quantity and
                                    // stamps Last_Ordered_Date with applyTime in invariant
                                    // yyyy-MM-dd HH:mm:ss form. The table name is built from
                                    // Config.DBConfig.Tb_Prefix.
                                    string sql = "UPDATE " + Config.DBConfig.Tb_Prefix + "FlashsaleActivities SET Ordered_Quantity=Ordered_Quantity+" + orderItemInfo.Quantity.ToString() + ",Last_Ordered_Date='" + applyTime.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "' WHERE Activity_ID=" + orderItemInfo.Activity_ID.ToString();
                                    // The update runs on the order's transaction, so a later
                                    // failure also undoes the flash-sale count.
                                    DBUtils.ExecuteNonQuery(sql, tw.Transaction);

                                    // A participant record is built with the quantity as an int,
                                    // the order number and the same applyTime as the SQL update.
                                    // It is stored through Participate on the shared transaction.
                                    Operation.Flashsale.Activity flashsaleBus = new Operation.Flashsale.Activity();
                                    Models.Operation.Flashsale.ActivityParticipantInfo participantInf = new Models.Operation.Flashsale.ActivityParticipantInfo();
                                    participantInf.Activity_ID = orderItemInfo.Activity_ID;
                                    participantInf.Ordered_Quantity = Convert.ToInt32(orderItemInfo.Quantity);
                                    participantInf.MemberID = orderInfo.MemberID;
                                    participantInf.Order_No = orderInfo.Order_No;
                                    participantInf.Ordered_Date = applyTime;
                                    flashsaleBus.Participate(participantInf, tw.Transaction);
                                }
                            }
                        }
                        #endregion

                        #region 更新会员的累计订单统计数据
                        // Member totals are updated at creation only when the order is already
                        // paid or its transaction type is "2". Unpaid type "1" orders get these
                        // same updates in Pay instead.
                        if (orderInfo.Is_Payed == "1" || orderInfo.OrderTransaction_Type == "2")
                        {
                            string memberID = orderInfo.MemberID;
                            decimal orderAmout = orderInfo.Order_Charges;
                            // The member's accumulated order amount grows by the full
                            // Order_Charges.
                            if (!PRINENOR.BizComponents.Member.API.Member.UpdateTotalOrderAmount(memberID, orderAmout, tw.Transaction))
                                throw new Exception("更新会员累计下单金额失败！");

                            // The member's order count grows by exactly one per order, whatever
                            // the item count.
                            int orderCount = 1;
                            if (!PRINENOR.BizComponents.Member.API.Member.UpdateTotalOrderCount(memberID, orderCount, tw.Transaction))
                                throw new Exception("更新会员累计下单次数失败！");

                            // Create_Date, not the current time, is recorded as the member's last
                            // consumption date.
                            DateTime consumeDateTime = orderInfo.Create_Date;
                            if (!PRINENOR.BizComponents.Member.API.Member.UpdateLastConsumeDate(memberID, consumeDateTime, tw.Transaction))
                                throw new Exception("更新会员最后消费日期失败！");
                        }
                        #endregion

                        // Complete commits the transaction. Reaching this line is the only way
                        // Create returns true.
                        tw.Complete();
                        #endregion

                        return true;
                    }
                    catch (Exception)
                    {
                        // The rollback undoes every write made so far. The rethrow lets the outer
                        // catch add the method prefix.
                        tw.Rollback();
                        throw;
                    }
                }
            }
            catch (System.Exception error)
            {
                // The wrapped message reads CODE_PATH plus "Order.Create(...):" plus the original
                // text, for example "Core.Order.Order.Create(...):添加订单主记录失败！".
                throw new Exception(CODE_PATH + "Order.Create(...):" + error.Message);
            }
        }

        /// <summary>
        /// 取消指定订单。
        /// </summary>
        /// <param name="orderID">订单编号。</param>
        /// <param name="systemConfig">核心系统配置。</param>
        /// <param name="shopConfig">商城系统配置。</param>
        /// <param name="errorMsg">返回用于描述操作结果的消息。</param>
        /// <param name="args">用来定制该方法功能的可选参数。</param>
        /// <returns>如果操作成功返回 true，否则返回 false。</returns>
        public bool Cancel(int orderID, string operatorType, string operatorCode, string operatorName, string reason, SystemConfig systemConfig, Config.SystemConfig shopConfig, out string errorMsg, params object[] args)
        {
            // errorMsg stays null on success, and Close overwrites it through its own out
            // parameter.
            errorMsg = null;

            #region 参数检查

            //检查指定的商品信息是否存在
            OrderInfo orderInfo = this.GetEntity(orderID, true);
            // The order is loaded with its items. A null result or an Order_ID of 0 means not
            // found.
            if (orderInfo == null || orderInfo.Order_ID == 0)
            {
                errorMsg = "该订单不存在或已经删除！";
                return false;
            }
            //检查是否为已关闭的订单
            if (orderInfo.Order_Status == "902")
            {
                // 902 is the status Close sets, so an order that is already closed cannot be
                // cancelled.
                errorMsg = "不能取消已关闭的订单！";
                return false;
            }
            // 116 is the status Finish sets, so a completed order is refused.
            if (orderInfo.Order_Status == "116")
            {
                errorMsg = "不能取消已完成的订单！";
                return false;
            }
            // Type "2" orders can be cancelled only at status 107, and type "1" orders only at
            // 103. An order with any other transaction type skips this status test.
            if (orderInfo.OrderTransaction_Type == "2")
            {
                if (orderInfo.Order_Status != "107")
                {
                    errorMsg = "该订单已受理，不能取消！";
                    return false;
                }
            }
            else if (orderInfo.OrderTransaction_Type == "1")
            {
                if (orderInfo.Order_Status != "103")
                {
                    errorMsg = "该订单已受理，不能取消！";
                    return false;
                }
            }
            #endregion
            try
            {
                // Cancel repeats Close's checks and then delegates to it. Its own checks only
                // change the error wording. Close reloads the order, writes status 902, restores
                // stock and logs the reason.
                return this.Close(orderID, operatorType, operatorCode, operatorName, reason, systemConfig, shopConfig, out errorMsg, args);
            }
            catch (System.Exception error)
            {
                // Exceptions from Close arrive already prefixed and get a second prefix here, for
                // example "Core.Order.Order.Cancel(...):Core.Order.Order.Close(...):" before the
                // original text.
                throw new Exception(CODE_PATH + "Order.Cancel(...):" + error.Message);
            }
        }

        /// <summary>
        /// 关闭指定订单。
        /// </summary>
        /// <param name="orderID">订单编号。</param>
        /// <param name="systemConfig">核心系统配置。</param>
        /// <param name="shopConfig">商城系统配置。</param>
        /// <param name="errorMsg">返回用于描述操作结果的消息。</param>
        /// <param name="args">用来定制该方法功能的可选参数。</param>
        /// <returns>如果操作成功返回 true，否则返回 false。</returns>
        public bool Close(int orderID, string operatorType, string operatorCode, string operatorName, string reason, SystemConfig systemConfig, Config.SystemConfig shopConfig, out string errorMsg, params object[] args)
        {
            // Both outputs start in their failure state. closeSuccess turns true only after
            // Complete.
            errorMsg = null;

            // The result is returned after the using block, once the TransactionWrapper has been
            // disposed.
            bool closeSuccess = false;

            #region 参数检查

            //检查指定的商品信息是否存在
            OrderInfo orderInfo = this.GetEntity(orderID, true);
            // The items are loaded because the stock and order-count reversal below walks
            // orderInfo.Items.
            if (orderInfo == null || orderInfo.Order_ID == 0)
            {
                errorMsg = "该订单不存在或已经删除！";
                return false;
            }
            //检查是否为已关闭的订单
            if (orderInfo.Order_Status == "902")
            {
                errorMsg = "该订单已处于关闭状态，不能再次关闭！";
                return false;
            }
            if (orderInfo.Order_Status == "116")
            {
                errorMsg = "不能关闭已完成的订单！";
                return false;
            }
            // These are the same status rules as Cancel: type "2" needs 107, type "1" needs 103,
            // and any other type passes.
            if (orderInfo.OrderTransaction_Type == "2")
            {
                if (orderInfo.Order_Status != "107")
                {
                    errorMsg = "该订单已受理，不能关闭！";
                    return false;
                }
            }
            else if (orderInfo.OrderTransaction_Type == "1")
            {
                if (orderInfo.Order_Status != "103")
                {
                    errorMsg = "该订单已受理，不能关闭！";
                    return false;
                }
            }
            #endregion
            try
            {
                // The status change, stock restoration, log and member figures share one
                // transaction.
                using (TransactionWrapper tw = new TransactionWrapper())
                {
                    try
                    {
                        tw.BeginTrans();

                        #region 执行数据库操作

                        //更新订单状态
                        DateTime closeDate = System.DateTime.Now;
                        // closeDate is taken before the status update and reused as the log time.
                        if (!this.orderObj.UpdateStatus(orderInfo.Order_ID, "902", tw.Transaction))
                            throw new Exception("更新订单状态失败！");

                        // The Product object is created inside the transaction scope because it is
                        // only needed for the reversal writes.
                        Product product = new Product();
                        //增加商品目录中的库存数量
                        foreach (Models.Sale.OrderItemInfo orderItemInfo in orderInfo.Items)
                        {
                            // Stock goes back up by the item quantity, mirroring Create's negated
                            // value. An item of quantity 3 adds 3, and the order count drops by 3.
                            decimal quantity = orderItemInfo.Quantity;
                            if (!product.UpdateStockCount(orderItemInfo.Product_Code, orderItemInfo.SKU_ID, quantity, tw.Transaction))
                                throw new Exception("更新 " + orderItemInfo.Product_Name + " 的库存数量失败！");

                            //更新商品的订购统计信息
                            decimal orderQuantity = orderItemInfo.Quantity * -1;
                            if (!product.UpdateOrderCountInfo(orderItemInfo.Product_Code, orderQuantity, tw.Transaction))
                                throw new Exception("更新 " + orderItemInfo.Product_Name + " 的订购统计信息失败！");
                        }

                        // The list is cleared so that only the closing entry, which carries the
                        // caller's reason, is inserted.
                        orderInfo.OprLogs.Clear();

                        //添加订单操作日志记录
                        orderInfo.OprLogs.Add(new OrderOprLogInfo()
                        {
                            Order_ID = orderID,
                            Operator_Code = operatorCode,
                            Operator_Name = operatorName,
                            Operator_Type = operatorType,
                            Opr_Date = closeDate,
                            Opr_Desc = "关闭了该订单，原因为：" + reason,
                            Opr_IP = ""
                        });
                        // The operator type, code and name come from the caller here, unlike
                        // Create, where the member is always the operator.
                        foreach (Models.Sale.OrderOprLogInfo orderOprLogInfo in orderInfo.OprLogs)
                        {
                            orderOprLogInfo.Order_ID = orderID;
                            if (!this.orderOprLogObj.Insert(orderOprLogInfo, tw.Transaction))
                                throw new Exception("添加订单操作记录失败！");
                        }
                        #region 更新会员的累计订单统计数据
                        // This uses the same condition as Create. When it holds, the member's
                        // amount is lowered by the negated charges and the count by one. The last
                        // consumption date is left unchanged.
                        if (orderInfo.Is_Payed == "1" || orderInfo.OrderTransaction_Type == "2")
                        {
                            string memberID = orderInfo.MemberID;
                            // Charges of 120.50 become -120.50, which reverses the amount added
                            // when the order was paid or created.
                            decimal orderAmout = orderInfo.Order_Charges * -1;
                            if (!PRINENOR.BizComponents.Member.API.Member.UpdateTotalOrderAmount(memberID, orderAmout, tw.Transaction))
                                throw new Exception("更新会员累计下单金额失败！");

                            int orderCount = -1;
                            if (!PRINENOR.BizComponents.Member.API.Member.UpdateTotalOrderCount(memberID, orderCount, tw.Transaction))
                                throw new Exception("更新会员累计下单次数失败！");
                        }
                        #endregion

                        // The commit happens before closeSuccess is set, so a commit failure
                        // leaves the result false and goes through the catch.
                        tw.Complete();

                        closeSuccess = true;
                        #endregion
                    }
                    catch (Exception)
                    {
                        tw.Rollback();
                        throw;
                    }
                }

                // A normal exit reaches this line only with closeSuccess true. Every failure
                // throws instead.
                return closeSuccess;
            }
            catch (System.Exception error)
            {
                throw new Exception(CODE_PATH + "Order.Close(...):" + error.Message);
            }
        }

        /// <summary>
        /// 使指定的订单变更为已收款。
        /// </summary>
        /// <param name="orderID">订单编号。</param>
        /// <param name="operatorCode">操作人ID。</param>
        /// <param name="operatorName">操作人名称。</param>
        /// <param name="payTypeCode">支付方式代码。</param>
        /// <param name="payTypeName">支付方式名称。</param>
        /// <param name="paymentInterfaceID">现金凭证支付接口编号。</param>
        /// <param name="errorMsg">返回用于描述操作结果的消息。</param>
        /// <param name="args">用来定制该方法功能的可选参数。</param>
        /// <returns>如果操作成功返回 true，否则返回 false。</returns>
        public bool Pay(int orderID, string operatorType, string operatorCode, string operatorName, string payTypeCode, string payTypeName, string paymentInterfaceID, out string errorMsg, params object[] args)
        {
            // errorMsg is null on success. Refusals set it and return false before any transaction
            // starts.
            errorMsg = null;

            bool paySuccess = false;

            #region 参数检查

            //检查指定的商品信息是否存在
            OrderInfo orderInfo = this.GetEntity(orderID, true);
            // The order is loaded with its items, because the flash-sale check and the
            // participation step need them.
            if (orderInfo == null || orderInfo.Order_ID == 0)
            {
                errorMsg = "该订单不存在或已经删除！";
                return false;
            }
            // Only transaction type "1" orders at status 103 can be paid here. Type "2" orders and
            // any other status are refused.
            if (orderInfo.OrderTransaction_Type != "1")
            {
                errorMsg = "该订单不支持该操作！";
                return false;
            }
            //检查订单状态是否可进行该支付处理
            if (orderInfo.Order_Status != "103")
            {
                errorMsg = "该订单当前状态不支持该操作！";
                return false;
            }
            #region 判断抢购商品合法性
            // Flash-sale eligibility is evaluated again at payment time with the first item's
            // quantity, since the member's participation may have changed since creation.
            if (orderInfo.Order_Type == "2")
            {
                bool eligibility = false;//订购商品合法性
                string discriptions = null;//描述

                Operation.Flashsale.Activity activity = new Operation.Flashsale.Activity();
                activity.ParticipationEvaluate(orderInfo.Activity_ID, orderInfo.MemberID, Convert.ToInt32(orderInfo.Items[0].Quantity), out eligibility, out discriptions);

                if (!eligibility)
                {
                    errorMsg = discriptions;
                    return false;
                }
            }
            #endregion
            #endregion
            try
            {
                using (TransactionWrapper tw = new TransactionWrapper())
                {
                    try
                    {
                        tw.BeginTrans();

                        #region 执行数据库操作

                        // payDate is the log time. The pay info and the pay log each take their
                        // own DateTime.Now.
                        DateTime payDate = DateTime.Now;
                        //更新订单状态
                        if (!this.orderObj.UpdateStatus(orderInfo.Order_ID, "107", tw.Transaction))
                            throw new Exception("更新订单状态失败！");

                        //更新订单的支付信息
                        if (!this.orderObj.UpdatePayInfo(orderInfo.Order_ID, payTypeCode, payTypeName, paymentInterfaceID, System.DateTime.Now, tw.Transaction))
                            throw new Exception("更新订单支付信息失败！");

                        // One pay log is written for the full Order_Charges with the caller's pay
                        // type. Any pay logs already on the entity are dropped first.
                        orderInfo.PayLogs.Clear();
                        orderInfo.PayLogs.Add(new PRINENOR.Modules.Shop.Core.Models.Sale.OrderPayLogInfo()
                        {
                            Order_ID = orderID,
                            MemberID = orderInfo.MemberID,
                            Pay_Amount = orderInfo.Order_Charges,
                            Pay_Date = System.DateTime.Now,
                            Pay_IP = "",
                            Pay_Item = "1",
                            PayType_Code = payTypeCode,
                            PayType_Name = payTypeName,
                            Remark = "支付了该订单。"
                        });
                        // Each pay log is tied to orderID before its insert.
                        foreach (PRINENOR.Modules.Shop.Core.Models.Sale.OrderPayLogInfo orderPayLogInfo in orderInfo.PayLogs)
                        {
                            orderPayLogInfo.Order_ID = orderID;
                            if (!this.orderPayLogObj.Insert(orderPayLogInfo, tw.Transaction))
                                throw new Exception("添加订单支付记录失败！");
                        }

                        // The list is cleared so that only the payment entry for this call is
                        // logged.
                        orderInfo.OprLogs.Clear();
                        //添加订单操作日志记录
                        orderInfo.OprLogs.Add(new OrderOprLogInfo()
                        {
                            Order_ID = orderID,
                            Operator_Code = operatorCode,
                            Operator_Name = operatorName,
                            Operator_Type = operatorType,
                            Opr_Date = payDate,
                            Opr_Desc = "支付了该订单。",
                            Opr_IP = ""
                        });
                        // The payment entry records the caller's operator details rather than the
                        // member's.
                        foreach (Models.Sale.OrderOprLogInfo orderOprLogInfo in orderInfo.OprLogs)
                        {
                            orderOprLogInfo.Order_ID = orderID;
                            if (!this.orderOprLogObj.Insert(orderOprLogInfo, tw.Transaction))
                                throw new Exception("添加订单操作记录失败！");
                        }

                        #region 更新抢购商品信息
                        // For flash-sale items, Pay always adds the quantity and records
                        // participation. Create did this only for account-balance orders, so each
                        // flash-sale order is counted at exactly one of the two steps.
                        foreach (OrderItemInfo orderItemInfo in orderInfo.Items)
                        {
                            if (orderItemInfo.Activity_ID != 0 && orderItemInfo.Activity_Type == "2")
                            {
                                DateTime applyTime = DateTime.Now;
                                // This is the same statement as in Create: Ordered_Quantity grows
                                // by the item quantity, and Last_Ordered_Date is set in invariant
                                // format.
                                string sql = "UPDATE " + Config.DBConfig.Tb_Prefix + "FlashsaleActivities SET Ordered_Quantity=Ordered_Quantity+" + orderItemInfo.Quantity.ToString() + ",Last_Ordered_Date='" + applyTime.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "' WHERE Activity_ID=" + orderItemInfo.Activity_ID.ToString();
                                DBUtils.ExecuteNonQuery(sql, tw.Transaction);

                                Operation.Flashsale.Activity sfActBus = new Operation.Flashsale.Activity();
                                Models.Operation.Flashsale.ActivityParticipantInfo participantInf = new Models.Operation.Flashsale.ActivityParticipantInfo();
                                participantInf.Activity_ID = orderItemInfo.Activity_ID;
                                participantInf.Ordered_Quantity = Convert.ToInt32(orderItemInfo.Quantity);
                                participantInf.MemberID = orderInfo.MemberID;
                                participantInf.Order_No = orderInfo.Order_No;
                                participantInf.Ordered_Date = applyTime;
                                sfActBus.Participate(participantInf, tw.Transaction);
                            }
                        }
                        #endregion

                        #region 更新会员的累计订单统计数据

                        // Member totals are updated unconditionally here, because every order
                        // reaching this point is type "1" and unpaid. Create skipped those orders.
                        string memberID = orderInfo.MemberID;
                        decimal orderAmout = orderInfo.Order_Charges;
                        if (!PRINENOR.BizComponents.Member.API.Member.UpdateTotalOrderAmount(memberID, orderAmout, tw.Transaction))
                            throw new Exception("更新会员累计下单金额失败！");

                        // The count grows by one, matching the increment Create applies to orders
                        // paid at creation.
                        int orderCount = 1;
                        if (!PRINENOR.BizComponents.Member.API.Member.UpdateTotalOrderCount(memberID, orderCount, tw.Transaction))
                            throw new Exception("更新会员累计下单次数失败！");

                        // Create_Date, not payDate, becomes the member's last consumption date.
                        DateTime consumeDateTime = orderInfo.Create_Date;
                        if (!PRINENOR.BizComponents.Member.API.Member.UpdateLastConsumeDate(memberID, consumeDateTime, tw.Transaction))
                            throw new Exception("更新会员最后消费日期失败！");

                        #endregion

                        // The commit happens before paySuccess is set. A failure at any step above
                        // throws and rolls back every write in this call.
                        tw.Complete();

                        paySuccess = true;

                        #endregion
                    }
                    catch (Exception)
                    {
                        tw.Rollback();
                        throw;
                    }
                }

                return paySuccess;
            }
            catch (System.Exception error)
            {
                throw new Exception(CODE_PATH + "Order.Pay(...):" + error.Message);
            }
        }

        /// <summary>
        /// 使指定的订单变更为配货中。
        /// </summary>
        /// <param name="orderID">订单编号。</param>
        /// <param name="operatorCode">操作人ID。</param>
        /// <param name="operatorName">操作人名称。</param>
        /// <param name="errorMsg">返回用于描述操作结果的消息。</param>
        /// <param name="args">用来定制该方法功能的可选参数。</param>
        /// <returns>如果操作成功返回 true，否则返回 false。</returns>
        public bool Prepare(int orderID, string operatorType, string operatorCode, string operatorName, out string errorMsg, params object[] args)
        {
            // prepareSuccess becomes true only once the transaction has committed.
            errorMsg = null;

            bool prepareSuccess = false;

            #region 参数检查

            //检查指定的商品信息是否存在
            OrderInfo orderInfo = this.GetEntity(orderID, true);
            if (orderInfo == null || orderInfo.Order_ID == 0)
            {
                errorMsg = "该订单不存在或已经删除！";
                return false;
            }
            // Both transaction types need status 107 to move to preparation. An order with any
            // other transaction type passes this check.
            if (orderInfo.OrderTransaction_Type == "2")
            {
                if (orderInfo.Order_Status != "107")
                {
                    errorMsg = "该订单当前状态不支持该操作！";
                    return false;
                }
            }
            else if (orderInfo.OrderTransaction_Type == "1")
            {
                if (orderInfo.Order_Status != "107")
                {
                    errorMsg = "该订单当前状态不支持该操作！";
                    return false;
                }
            }
            #endregion
            try
            {
                using (TransactionWrapper tw = new TransactionWrapper())
                {
                    try
                    {
                        tw.BeginTrans();

                        #region 执行数据库操作

                        // Operate sets status 110 and logs the step on this transaction. Operate
                        // throws on failure, so the rollback below handles it.
                        if (!this.Operate(orderInfo, operatorType, operatorCode, operatorName, "订单配货。", "110", out errorMsg, tw.Transaction))
                            throw new Exception(errorMsg);

                        // The commit makes both the status change and the log entry permanent
                        // together.
                        tw.Complete();

                        prepareSuccess = true;

                        #endregion
                    }
                    catch (Exception)
                    {
                        tw.Rollback();
                        throw;
                    }
                }

                return prepareSuccess;
            }
            catch (System.Exception error)
            {
                // A failure inside Operate is reported with two prefixes, this method's followed
                // by Operate's.
                throw new Exception(CODE_PATH + "Order.Prepare(...):" + error.Message);
            }
        }

        /// <summary>
        /// 使指定的订单变更为已发货。
        /// </summary>
        /// <param name="orderID">订单编号。</param>
        /// <param name="operatorCode">操作人ID。</param>
        /// <param name="operatorName">操作人名称。</param>
        /// <param name="expressCompanyCode">快递公司代码。</param>
        /// <param name="expressCompanyName">快递公司名称。</param>
        /// <param name="expressTrackingNo">快递单号。</param>
        /// <param name="systemConfig">核心系统配置。</param>
        /// <param name="errorMsg">返回用于描述操作结果的消息。</param>
        /// <param name="args">用来定制该方法功能的可选参数。</param>
        /// <returns>如果操作成功返回 true，否则返回 false。</returns>
        public bool Ship(int orderID, string operatorType, string operatorCode, string operatorName, string expressCompanyCode, string expressCompanyName, string expressTrackingNo, SystemConfig systemConfig, out string errorMsg, params object[] args)
        {
            // errorMsg stays null when shipping succeeds.
            errorMsg = null;

            bool shipSuccess = false;

            #region 参数检查

            //检查指定的商品信息是否存在
            OrderInfo orderInfo = this.GetEntity(orderID, true);
            if (orderInfo == null || orderInfo.Order_ID == 0)
            {
                errorMsg = "该订单不存在或已经删除！";
                return false;
            }
            // Both 107 and 110 are accepted, so an order can be shipped with or without passing
            // through preparation.
            if (orderInfo.OrderTransaction_Type == "2")
            {
                if (orderInfo.Order_Status != "107" && orderInfo.Order_Status != "110")
                {
                    errorMsg = "该订单当前状态不支持该操作！";
                    return false;
                }
            }
            else if (orderInfo.OrderTransaction_Type == "1")
            {
                if (orderInfo.Order_Status != "107" && orderInfo.Order_Status != "110")
                {
                    errorMsg = "该订单当前状态不支持该操作！";
                    return false;
                }
            }
            #endregion
            try
            {
                using (TransactionWrapper tw = new TransactionWrapper())
                {
                    try
                    {
                        tw.BeginTrans();

                        #region 执行数据库操作

                        // shipDate is the log time. The ship info gets its own DateTime.Now.
                        DateTime shipDate = DateTime.Now;
                        //更新订单状态
                        if (!this.orderObj.UpdateStatus(orderInfo.Order_ID, "113", tw.Transaction))
                            throw new Exception("更新订单状态失败！");

                        //更新订单的发货信息
                        if (!this.orderObj.UpdateShipInfo(orderInfo.Order_ID, expressCompanyCode, expressCompanyName, expressTrackingNo, System.DateTime.Now, tw.Transaction))
                            throw new Exception("更新订单发货信息失败！");

                        // The list is cleared so that only the shipping entry is inserted.
                        orderInfo.OprLogs.Clear();
                        //添加订单操作日志记录
                        orderInfo.OprLogs.Add(new OrderOprLogInfo()
                        {
                            Order_ID = orderID,
                            Operator_Code = operatorCode,
                            Operator_Name = operatorName,
                            Operator_Type = operatorType,
                            Opr_Date = shipDate,
                            Opr_Desc = "订单发货。",
                            Opr_IP = ""
                        });
                        // The entry is tied to orderID and written inside the shipping
                        // transaction.
                        foreach (Models.Sale.OrderOprLogInfo orderOprLogInfo in orderInfo.OprLogs)
                        {
                            orderOprLogInfo.Order_ID = orderID;
                            if (!this.orderOprLogObj.Insert(orderOprLogInfo, tw.Transaction))
                                throw new Exception("添加订单操作记录失败！");
                        }

                        // The status 113, the courier details and the log entry commit together.
                        tw.Complete();

                        shipSuccess = true;

                        #endregion
                    }
                    catch (Exception)
                    {
                        tw.Rollback();
                        throw;
                    }
                }

                return shipSuccess;
            }
            catch (System.Exception error)
            {
                throw new Exception(CODE_PATH + "Order.Ship(...):" + error.Message);
            }
        }

        /// <summary>
        /// 更新指定的订单快递单号。
        /// </summary>
        /// <param name="orderID">订单编号。</param>
        /// <param name="operatorCode">操作人ID。</param>
        /// <param name="operatorName">操作人名称。</param>
        /// <param name="expressCompanyCode">快递公司代码。</param>
        /// <param name="expressCompanyName">快递公司名称。</param>
        /// <param name="expressTrackingNo">快递单号。</param>
        /// <param name="systemConfig">核心系统配置。</param>
        /// <param name="errorMsg">返回用于描述操作结果的消息。</param>
        /// <param name="args">用来定制该方法功能的可选参数。</param>
        /// <remarks>更新前，该订单的订单状态必须为 113（已发货）。</remarks>
        /// <returns>如果操作成功返回 true，否则返回 false。</returns>
        public bool UpdateExpressTrackingNo(int orderID, string operatorType, string operatorCode, string operatorName, string expressCompanyCode, string expressCompanyName, string expressTrackingNo, SystemConfig systemConfig, out string errorMsg, params object[] args)
        {
            // errorMsg stays null on success.
            errorMsg = null;

            bool shipSuccess = false;

            #region 参数检查

            //检查指定的商品信息是否存在
            OrderInfo orderInfo = this.GetEntity(orderID, false);
            // Only the order header is needed here, since nothing in this method touches the
            // items.
            if (orderInfo == null || orderInfo.Order_ID == 0)
            {
                errorMsg = "该订单不存在或已经删除！";
                return false;
            }
            // Only status 113 is accepted, whatever the transaction type, so tracking numbers can
            // change only between shipping and completion.
            if (orderInfo.Order_Status != "113")
            {
                errorMsg = "该订单当前状态不支持该操作！";
                return false;
            }
            #endregion
            try
            {
                using (TransactionWrapper tw = new TransactionWrapper())
                {
                    try
                    {
                        tw.BeginTrans();

                        #region 执行数据库操作

                        // UpdateShipInfo is called with the current time, exactly as in Ship,
                        // together with the new courier code, name and tracking number.
                        DateTime shipDate = DateTime.Now;
                        //更新订单的发货信息
                        if (!this.orderObj.UpdateShipInfo(orderInfo.Order_ID, expressCompanyCode, expressCompanyName, expressTrackingNo, System.DateTime.Now, tw.Transaction))
                            throw new Exception("更新订单快递单号失败！");

                        // The list is cleared so that only the tracking-number entry is logged.
                        orderInfo.OprLogs.Clear();
                        //添加订单操作日志记录
                        orderInfo.OprLogs.Add(new OrderOprLogInfo()
                        {
                            Order_ID = orderID,
                            Operator_Code = operatorCode,
                            Operator_Name = operatorName,
                            Operator_Type = operatorType,
                            Opr_Date = shipDate,
                            Opr_Desc = "更新快递单号。",
                            Opr_IP = ""
                        });
                        // One entry is inserted per update, so repeated corrections each leave
                        // their own log row.
                        foreach (Models.Sale.OrderOprLogInfo orderOprLogInfo in orderInfo.OprLogs)
                        {
                            orderOprLogInfo.Order_ID = orderID;
                            if (!this.orderOprLogObj.Insert(orderOprLogInfo, tw.Transaction))
                                throw new Exception("添加订单操作记录失败！");
                        }

                        // The ship-info update and its log entry commit together.
                        tw.Complete();

                        shipSuccess = true;

                        #endregion
                    }
                    catch (Exception)
                    {
                        tw.Rollback();
                        throw;
                    }
                }

                return shipSuccess;
            }
            catch (System.Exception error)
            {
                throw new Exception(CODE_PATH + "Order.UpdateExpressTrackingNo(...):" + error.Message);
            }
        }

        /// <summary>
        /// 使指定的订单变更为已完成。
        /// </summary>
        /// <param name="orderID">订单编号。</param>
        /// <param name="operatorCode">操作人ID。</param>
        /// <param name="operatorName">操作人名称。</param>
        /// <param name="errorMsg">返回用于描述操作结果的消息。</param>
        /// <param name="args">用来定制该方法功能的可选参数。</param>
        /// <returns>如果操作成功返回 true，否则返回 false。</returns>
        public bool Finish(int orderID, string operatorType, string operatorCode, string operatorName, out string errorMsg, params object[] args)
        {
            // errorMsg stays null on success.
            errorMsg = null;

            bool finishSuccess = false;

            #region 参数检查

            //检查指定的商品信息是否存在
            OrderInfo orderInfo = this.GetEntity(orderID, true);
            if (orderInfo == null || orderInfo.Order_ID == 0)
            {
                errorMsg = "该订单不存在或已经删除！";
                return false;
            }
            // Both transaction types must be at status 113 before completion. Any other
            // transaction type passes this test.
            if (orderInfo.OrderTransaction_Type == "2")
            {
                if (orderInfo.Order_Status != "113")
                {
                    errorMsg = "该订单当前状态不支持该操作！";
                    return false;
                }
            }
            else if (orderInfo.OrderTransaction_Type == "1")
            {
                if (orderInfo.Order_Status != "113")
                {
                    errorMsg = "该订单当前状态不支持该操作！";
                    return false;
                }
            }
            #endregion
            try
            {
                using (TransactionWrapper tw = new TransactionWrapper())
                {
                    try
                    {
                        tw.BeginTrans();
                        #region 执行数据库操作

                        // Operate sets status 116 and logs the completion text on this
                        // transaction. After that, Cancel and Close refuse the order.
                        if (!this.Operate(orderInfo, operatorType, operatorCode, operatorName, "确认收货，订单完成。", "116", out errorMsg, tw.Transaction))
                            throw new Exception(errorMsg);

                        tw.Complete();

                        finishSuccess = true;

                        #endregion
                    }
                    catch (Exception)
                    {
                        tw.Rollback();
                        throw;
                    }
                }

                return finishSuccess;
            }
            catch (System.Exception error)
            {
                throw new Exception(CODE_PATH + "Order.Finish(...):" + error.Message);
            }
        }

        /// <summary>
        /// 执行订单操作，添加操作日志，修改订单状态等。
        /// </summary>
        /// <param name="orderInfo">订单业务实体。</param>
        /// <param name="operatorType">操作人类型。</param>
        /// <param name="operatorCode">操作人ID。</param>
        /// <param name="operatorName">操作人名称。</param>
        /// <param name="oprDesc">操作描述。</param>
        /// <param name="newOrderStatus">新的订单状态。</param>
        /// <param name="errorMsg">返回用于描述操作结果的消息。</param>
        /// <param name="trans">事务处理对象。</param>
        /// <returns>如果操作成功返回 true，否则返回 false。</returns>
        private bool Operate(OrderInfo orderInfo, string operatorType, string operatorCode, string operatorName, string oprDesc, string newOrderStatus, out string errorMsg, SqlTransaction trans)
        {
            // Operate never opens or commits a transaction. The caller owns BeginTrans, Complete
            // and Rollback and passes its SqlTransaction in.
            errorMsg = null;
            try
            {
                // The ID is read from the loaded entity, so the caller must pass an order that
                // GetEntity actually found.
                int orderID = orderInfo.Order_ID;
                // A single timestamp is taken for the log entry.
                DateTime oprDate = DateTime.Now;

                //更新订单状态
                if (!this.orderObj.UpdateStatus(orderInfo.Order_ID, newOrderStatus, trans))
                    throw new Exception("更新订单状态失败！");

                // The list is cleared so that only the entry built from oprDesc is inserted.
                orderInfo.OprLogs.Clear();
                //添加订单操作日志记录
                orderInfo.OprLogs.Add(new OrderOprLogInfo()
                {
                    Order_ID = orderID,
                    Operator_Code = operatorCode,
                    Operator_Name = operatorName,
                    Operator_Type = operatorType,
                    Opr_Date = oprDate,
                    Opr_Desc = oprDesc,
                    Opr_IP = ""
                });
                // The entry is tied to orderID and written on the caller's transaction.
                foreach (Models.Sale.OrderOprLogInfo orderOprLogInfo in orderInfo.OprLogs)
                {
                    orderOprLogInfo.Order_ID = orderID;
                    if (!this.orderOprLogObj.Insert(orderOprLogInfo, trans))
                        throw new Exception("添加订单操作记录失败！");
                }

                // Success returns true. Every failure throws, with the Operate prefix on the
                // message.
                return true;
            }
            catch (System.Exception error)
            {
                // When a caller rethrows, the message carries two prefixes, for example
                // "Core.Order.Order.Prepare(...):Core.Order.Order.Operate(...):更新订单状态失败！".
                throw new Exception(CODE_PATH + "Order.Operate(...):" + error.Message);
            }
        }

        #endregion

        #region 关联业务实体获取

        /// <summary>
        /// 获取指定订单的详细信息。
        /// </summary>
        /// <param name="order_ID">订单编号。</param>
        /// <param name="loadItems">是否加载订单明细信息。</param>
        /// <returns>符合条件返回订单实体对象，否则返回 null。</returns>
        public OrderInfo GetEntity(int order_ID, bool loadItems)
        {
            // Any failure while reading the header or the items is rethrown with the GetEntity
            // prefix.
            try
            {
                //从业务数据库中读取相关数据并转换为实体类
                OrderInfo orderInfo = orderObj.GetEntity(order_ID);

                // Items are read only when a header was found. Otherwise the header result is
                // returned unchanged, and callers treat null or an Order_ID of 0 as absent.
                if (orderInfo != null && orderInfo.Order_ID != 0)
                {
                    List<Models.Sale.OrderItemInfo> orderItemList = new List<PRINENOR.Modules.Shop.Core.Models.Sale.OrderItemInfo>();
                    // Item rows are filtered by the integer order ID and sorted by RID in
                    // ascending order, so the list keeps a stable order across loads.
                    DataTable orderItemDataTable = this.orderItemObj.GetDataList("Order_ID=" + order_ID.ToString(), "RID ASC");

                    Models.Sale.OrderItemInfo orderItemInfo = null;
                    // Each column is copied only when it is not DBNull. A null column leaves that
                    // property at its default value in the new OrderItemInfo.
                    for (int i = 0; i < orderItemDataTable.Rows.Count; i++)
                    {
                        orderItemInfo = new Models.Sale.OrderItemInfo();
                        DataRow row = orderItemDataTable.Rows[i];
                        if (row["RID"] != System.DBNull.Value)
                            orderItemInfo.RID = Convert.ToInt32(row["RID"]);
                        if (row["Order_ID"] != System.DBNull.Value)
                            orderItemInfo.Order_ID = Convert.ToInt32(row["Order_ID"]);
                        if (row["SKU_ID"] != System.DBNull.Value)
                            orderItemInfo.SKU_ID = row["SKU_ID"].ToString();
                        if (row["SKU"] != System.DBNull.Value)
                            orderItemInfo.SKU = row["SKU"].ToString();
                        if (row["SKU_Content"] != System.DBNull.Value)
                            orderItemInfo.SKU_Content = row["SKU_Content"].ToString();
                        if (row["Product_Category"] != System.DBNull.Value)
                            orderItemInfo.Product_Category = row["Product_Category"].ToString();
                        if (row["Brand_ID"] != System.DBNull.Value)
                            orderItemInfo.Brand_ID = Convert.ToInt32(row["Brand_ID"]);
                        if (row["Product_ID"] != System.DBNull.Value)
                            orderItemInfo.Product_ID = Convert.ToInt32(row["Product_ID"]);
                        if (row["Product_Code"] != System.DBNull.Value)
                            orderItemInfo.Product_Code = row["Product_Code"].ToString();
                        if (row["Product_Name"] != System.DBNull.Value)
                            orderItemInfo.Product_Name = row["Product_Name"].ToString();
                        if (row["Unit"] != System.DBNull.Value)
                            orderItemInfo.Unit = row["Unit"].ToString();
                        if (row["Price"] != System.DBNull.Value)
                            orderItemInfo.Price = Convert.ToDecimal(row["Price"]);
                        if (row["Quantity"] != System.DBNull.Value)
                            orderItemInfo.Quantity = Convert.ToDecimal(row["Quantity"]);
                        if (row["Costs"] != System.DBNull.Value)
                            orderItemInfo.Costs = Convert.ToDecimal(row["Costs"]);
                        if (row["Discounts"] != System.DBNull.Value)
                            orderItemInfo.Discounts = Convert.ToDecimal(row["Discounts"]);
                        if (row["Charges"] != System.DBNull.Value)
                            orderItemInfo.Charges = Convert.ToDecimal(row["Charges"]);
                        if (row["Discount_Desc"] != System.DBNull.Value)
                            orderItemInfo.Discount_Desc = row["Discount_Desc"].ToString();
                        if (row["Weight"] != System.DBNull.Value)
                            orderItemInfo.Weight = Convert.ToInt32(row["Weight"]);
                        if (row["Product_Image"] != System.DBNull.Value)
                            orderItemInfo.Product_Image = row["Product_Image"].ToString();
                        if (row["Activity_ID"] != System.DBNull.Value)
                            orderItemInfo.Activity_ID = Convert.ToInt32(row["Activity_ID"]);
                        if (row["Activity_Type"] != System.DBNull.Value)
                            orderItemInfo.Activity_Type = row["Activity_Type"].ToString();
                        if (row["Is_Reviewed"] != System.DBNull.Value)
                            orderItemInfo.Is_Reviewed = row["Is_Reviewed"].ToString();

                        orderItemList.Add(orderItemInfo);
                    }
                    // The loaded list replaces whatever Items the header object carried. An order
                    // with no item rows gets an empty list.
                    orderInfo.Items = orderItemList;
                }
                return orderInfo;
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.GetEntity(...):" + error.Message);
            }
        }

        /// <summary>
        /// 获取指定订单的详细信息。
        /// </summary>
        /// <param name="orderNo">订单号。</param>
        /// <param name="loadItems">是否加载订单明细信息。</param>
        /// <returns>符合条件返回订单实体对象，否则返回 null。</returns>
        public OrderInfo GetEntity(string orderNo, bool loadItems)
        {
            try
            {
                //从业务数据库中读取相关数据并转换为实体类
                OrderInfo orderInfo = orderObj.GetEntity(orderNo);
                // The order number is resolved to its Order_ID, and the lookup is repeated through
                // the ID overload, so the result carries the item list as well.
                return this.GetEntity(orderInfo.Order_ID, loadItems);
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.GetEntity(...):" + error.Message);
            }
        }

        /// <summary>
        /// 获取订单支付历史记录的数据列表。
        /// </summary>
        /// <param name="orderID">订单编号。</param>
        /// <param name="orderBy">排序方式。</param>
        /// <returns>符合条件的数据列表。</returns>
        public DataTable GetOrderPayLogDataList(int orderID, string orderBy)
        {
            try
            {
                // The filter is built from the integer ID, while orderBy is passed through exactly
                // as the caller gave it.
                string sqlFilter = "Order_ID=" + orderID.ToString();
                return this.orderPayLogObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.GetOrderPayLogDataList(...):" + error.Message);
            }
        }

        /// <summary>
        /// 获取订单操作历史记录的数据列表。
        /// </summary>
        /// <param name="orderID">订单编号。</param>
        /// <param name="orderBy">排序方式。</param>
        /// <returns>符合条件的数据列表。</returns>
        public DataTable GetOrderOprLogDataList(int orderID, string orderBy)
        {
            try
            {
                // Same filter form as the pay log query, applied to the operation log rows.
                string sqlFilter = "Order_ID=" + orderID.ToString();
                return this.orderOprLogObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.GetOrderOprLogDataList(...):" + error.Message);
            }
        }
        #endregion

        #region 数据实体相关方法

        /// <summary>
        /// 依据SQL过滤条件查询数据并填充到数据表中。
        /// </summary>
        /// <param name="sqlFilter">数据过滤条件。</param>
        /// <param name="orderBy">排序方式。</param>
        /// <returns>符合条件的数据表。</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // Filter and sort strings are handed straight to the header data-access object,
                // and only exceptions are rewrapped.
                return this.orderObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.GetDataList(...):" + error.Message);
            }
        }

        /// <summary>
        /// 依据 SQL 过滤条件获取指定范围的数据并填充到数据表中。
        /// </summary>
        /// <param name="currPage">当前页码。</param>
        /// <param name="pageSize">页面大小。</param>
        /// <param name="sqlFilter">数据过滤条件。</param>
        /// <param name="orderBy">排序方式。</param>
        /// <returns>符合条件的数据表。</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Page numbering and size handling are left entirely to the data-access layer.
                return this.orderObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.GetDataList(...):" + error.Message);
            }
        }

        /// <summary>
        /// 依据提供的 SQL 过滤条件获取指定范围的数据记录数。
        /// </summary>
        /// <param name="sqlFilter">数据过滤条件。</param>
        /// <returns>指定范围的数据记录数。</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Gives the row count for the same kind of filter that GetDataList uses, for
                // paging.
                return this.orderObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.GetDataListCnt(...):" + error.Message);
            }
        }

        /// <summary>
        /// 依据SQL过滤条件获取符合条件的数据列表。
        /// </summary>
        /// <param name="sqlFilter">数据过滤条件。</param>
        /// <param name="orderBy">排序方式。</param>
        /// <returns>符合条件的数据列表。</returns>
        public List<OrderInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // The rows are read as a table first and then converted one by one into OrderInfo
                // objects.
                DataTable dtb = this.orderObj.GetDataList(sqlFilter, orderBy);
                List<OrderInfo> listForReturn = this.ConvertDataTableToEntityList(dtb);
                return listForReturn;
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.GetList(...):" + error.Message);
            }
        }

        /// <summary>
        /// 依据 SQL 过滤条件获取指定范围的数据列表。
        /// </summary>
        /// <param name="currPage">当前页码。</param>
        /// <param name="pageSize">页面大小。</param>
        /// <param name="sqlFilter">数据过滤条件。</param>
        /// <param name="orderBy">排序方式。</param>
        /// <returns>符合条件的数据列表。</returns>
        public List<OrderInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Only the requested page is fetched before conversion, so the list holds at most
                // one page of orders.
                DataTable dtb = this.orderObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<OrderInfo> listForReturn = this.ConvertDataTableToEntityList(dtb);
                return listForReturn;
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.GetList(...):" + error.Message);
            }
        }

        /// <summary>
        /// 将 DataTable 类型的数据集转换为实体类列表。
        /// </summary>
        /// <param name="dtb">待转换的 DataTable 类型的数据集。</param>
        /// <returns>转换的得到的实体类列表。</returns>
        private List<OrderInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            // An empty table yields an empty list, not null.
            List<OrderInfo> listForReturn = new List<OrderInfo>();
            OrderInfo entityInfo = null;
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                entityInfo = new OrderInfo();
                DataRow row = dtb.Rows[i];
                // Each row is converted by the header data-access object, the same conversion that
                // ConvertDataRowToEntity exposes publicly.
                entityInfo = this.orderObj.ConvertDataRowToEntity(row);
                listForReturn.Add(entityInfo);
            }
            return listForReturn;
        }

        /// <summary>
        /// 将 DataRow 类型的数据行转换为实体类。
        /// </summary>
        /// <param name="row">待转换的 DataRow 类型的数据行。</param>
        /// <returns>转换得到的实体类。</returns>
        public OrderInfo ConvertDataRowToEntity(DataRow row)
        {
            // Passes straight through to the data-access conversion, with no exception wrapping.
            return this.orderObj.ConvertDataRowToEntity(row);
        }
        #endregion

        #region 数据实体相关方法

        /// <summary>
        /// 依据SQL过滤条件查询订单明细数据并填充到数据表中。
        /// </summary>
        /// <param name="sqlFilter">数据过滤条件。</param>
        /// <param name="orderBy">排序方式。</param>
        /// <returns>符合条件的数据表。</returns>
        public DataTable GetOrderItemDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // The caller's item filter and sort are passed through unchanged, and only
                // exceptions are rewrapped with this method's prefix.
                return this.orderItemObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.GetOrderItemDataList(...):" + error.Message);
            }
        }
        #endregion
    }
}
