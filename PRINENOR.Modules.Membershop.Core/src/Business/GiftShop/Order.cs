/*
 * Creates a points-exchange order in two phases. First, every requested line is checked against
 * the shop's gift record (released, with enough stock); on the first failure it returns false with
 * a message and writes nothing. Then it gets the member's cart and, in one transaction, writes the
 * order header, each line and a conditional stock decrement, and deletes the cart's items.
 * Database and stock failures do not return false: they roll back the transaction and come out as
 * an exception whose message is prefixed with CODE_PATH.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.FX.Core.Config;
using PRINENOR.Modules.Membershop.Core.Models.GiftShop;
using ReleaseStatus = PRINENOR.Modules.Membershop.Core.Enums.GiftShop.Gift.ReleaseStatus;

namespace PRINENOR.Modules.Membershop.Core.Business.GiftShop
{
    /// <summary>
    /// 提供礼品商城积分兑换订单相关的业务处理。
    /// </summary>
    public class Order
    {
        /// <summary>
        /// Prefix for wrapped exception messages, so a failure in Create reads
        /// "Core.GiftShop.Order.Order.Create(...):" followed by the inner message.
        /// </summary>
        private const string CODE_PATH = "Core.GiftShop.Order.";

        /// <summary>
        /// The same batch selects SCOPE_IDENTITY(), so the new order's identity comes back as the
        /// scalar result that ExecuteScalar reads.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO va_GiftShop_Orders(MemberID,Member_Name,Order_Costs,Freight,PayType_Code,PayType_Name,Order_TransactionType,Delivery_Code,Delivery_Name,Customer_Name,Customer_Mobile,Customer_Phone,Customer_Email,Province_Code,Province_Name,City_Code,City_Name,District_Code,District_Name,Address,Order_Status,Create_Date)"
            + "VALUES(@MemberID,@Member_Name,@Order_Costs,@Freight,@PayType_Code,@PayType_Name,@Order_TransactionType,@Delivery_Code,@Delivery_Name,@Customer_Name,@Customer_Mobile,@Customer_Phone,@Customer_Email,@Province_Code,@Province_Name,@City_Code,@City_Name,@District_Code,@District_Name,@Address,@Order_Status,@Create_Date);SELECT SCOPE_IDENTITY() AS ID";
        /// <summary>
        /// Order_ID must already be set on the item, because GetParameters(OrderItemInfo) reads it.
        /// </summary>
        private const string SQL_INSERT_ITEM = "INSERT INTO va_GiftShop_Order_Items(Order_ID,Item_ID,Item_Type,Item_Category,Item_Code,Item_Name,Item_Image,Unit,Price,Quantity,Amount)VALUES(@Order_ID,@Item_ID,@Item_Type,@Item_Category,@Item_Code,@Item_Name,@Item_Image,@Unit,@Price,@Quantity,@Amount)";
        /// <summary>
        /// The decrement succeeds only while Stock_Count still covers the quantity: with stock 3
        /// and quantity 5 no row matches, 0 rows are affected and Create throws. An unknown RID
        /// also matches nothing.
        /// </summary>
        private const string SQL_UPDATE_STOCK = "UPDATE va_GiftShop_Gifts SET Stock_Count=Stock_Count-@Quantity WHERE RID=@RID AND Stock_Count>=@Quantity";

        /// <summary>
        /// 依据提供的订单信息创建一个兑换订单：保存订单及明细、扣减商城礼品库存、清空会员的礼物车（同一事务）。
        /// </summary>
        /// <param name="orderInfo">订单业务实体。</param>
        /// <param name="systemConfig">核心系统配置。</param>
        /// <param name="orderID">返回订单编号。</param>
        /// <param name="orderStatus">返回订单状态。</param>
        /// <param name="errorMsg">返回用于描述操作结果的消息。</param>
        /// <returns>如果操作成功返回 true，否则返回 false。</returns>
        public bool Create(OrderInfo orderInfo, SystemConfig systemConfig, out int orderID, out string orderStatus, out string errorMsg)
        {
            orderID = 0;
            orderStatus = null;
            errorMsg = null;

            #region 验证兑换礼品
            // Items defaults to an empty list in OrderInfo, so an order with no lines is rejected
            // here with a message; a null list would throw before the try and go unwrapped.
            if (orderInfo.Items.Count == 0)
            {
                errorMsg = "兑换礼品清单不能为空！";
                return false;
            }
            Gift gift = new Gift();
            foreach (OrderItemInfo item in orderInfo.Items)
            {
                // Every line is validated before any write, so one unreleased or short item
                // rejects the whole order. A RID of 0 is taken as "not found", and Status is
                // compared with the enum's numeric text, which for Released = 1 is "1".
                GiftInfo giftInfo = gift.GetEntity(item.Item_ID);
                if (giftInfo.RID == 0 || giftInfo.Status != ReleaseStatus.Released.ToString("d"))
                {
                    errorMsg = "礼品 “" + item.Item_Name + "” 不存在或已经下架！";
                    return false;
                }
                // Stock is read here outside the transaction; the conditional UPDATE re-checks it
                // at write time.
                if (giftInfo.Stock_Count < item.Quantity)
                {
                    errorMsg = "礼品 “" + item.Item_Name + "” 库存不足！";
                    return false;
                }
            }
            #endregion

            try
            {
                // The cart is looked up or created on its own connection before the transaction
                // starts, so a cart row created here remains even if the order is rolled back.
                ShoppingCart cart = ShoppingCart.TakeCart(orderInfo.MemberID, null, out errorMsg);

                using (TransactionWrapper tw = new TransactionWrapper(DBConfig.ConnectionString, IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        // Every following statement passes tw.Transaction, so the header, the
                        // lines, the stock changes and the cart clearing all belong to this one
                        // transaction.
                        tw.BeginTrans();

                        //添加订单主记录
                        orderID = Convert.ToInt32(SQLHelper.ExecuteScalar(tw.Transaction, CommandType.Text, SQL_INSERT, GetParameters(orderInfo)));
                        // The identity returned by the header insert is copied onto the entity so
                        // the caller can read the new order ID from it as well.
                        orderInfo.Order_ID = orderID;

                        foreach (OrderItemInfo item in orderInfo.Items)
                        {
                            //添加订单明细记录
                            item.Order_ID = orderID;
                            // Each line is inserted and then its gift's stock is reduced by the
                            // line's Quantity; if that reduction affects 0 rows, the exception
                            // rolls back everything written so far, including earlier lines.
                            SQLHelper.ExecuteNonQuery(tw.Transaction, CommandType.Text, SQL_INSERT_ITEM, GetParameters(item));

                            //扣减商城礼品的库存数量
                            if (SQLHelper.ExecuteNonQuery(tw.Transaction, CommandType.Text, SQL_UPDATE_STOCK,
                                SQLHelper.MakeInParam("@Quantity", SqlDbType.Decimal, item.Quantity),
                                SQLHelper.MakeInParam("@RID", SqlDbType.Int, item.Item_ID)) == 0)
                                throw new Exception("更新 " + item.Item_Name + " 的库存数量失败！");
                        }

                        //清空礼物车
                        cart.ClearCart(tw.Transaction);

                        // Reached only after every statement has succeeded; any exception before
                        // this point goes to the catch below.
                        tw.Complete();
                        // The status is returned as the caller supplied it on the entity; Create
                        // does not assign one.
                        orderStatus = orderInfo.Order_Status;
                        return true;
                    }
                    catch (Exception)
                    {
                        // Rolls back before rethrowing so that no partial order, line or stock
                        // change is kept; the outer catch then rewraps the message.
                        tw.Rollback();
                        throw;
                    }
                }
            }
            catch (Exception error)
            {
                throw new Exception(CODE_PATH + "Order.Create(...):" + error.Message);
            }
        }

        /// <summary>
        /// Parameter names must match SQL_INSERT's placeholders one for one; Create_Date comes from
        /// the entity, so the caller sets the order date.
        /// </summary>
        private SqlParameter[] GetParameters(OrderInfo entity)
        {
            return new SqlParameter[]
            {
                SQLHelper.MakeInParam("@MemberID", SqlDbType.VarChar, entity.MemberID),
                SQLHelper.MakeInParam("@Member_Name", SqlDbType.VarChar, entity.Member_Name),
                SQLHelper.MakeInParam("@Order_Costs", SqlDbType.Decimal, entity.Order_Costs),
                SQLHelper.MakeInParam("@Freight", SqlDbType.Decimal, entity.Freight),
                SQLHelper.MakeInParam("@PayType_Code", SqlDbType.VarChar, entity.PayType_Code),
                SQLHelper.MakeInParam("@PayType_Name", SqlDbType.VarChar, entity.PayType_Name),
                SQLHelper.MakeInParam("@Order_TransactionType", SqlDbType.VarChar, entity.Order_TransactionType),
                SQLHelper.MakeInParam("@Delivery_Code", SqlDbType.VarChar, entity.Delivery_Code),
                SQLHelper.MakeInParam("@Delivery_Name", SqlDbType.VarChar, entity.Delivery_Name),
                SQLHelper.MakeInParam("@Customer_Name", SqlDbType.VarChar, entity.Customer_Name),
                SQLHelper.MakeInParam("@Customer_Mobile", SqlDbType.VarChar, entity.Customer_Mobile),
                SQLHelper.MakeInParam("@Customer_Phone", SqlDbType.VarChar, entity.Customer_Phone),
                SQLHelper.MakeInParam("@Customer_Email", SqlDbType.VarChar, entity.Customer_Email),
                SQLHelper.MakeInParam("@Province_Code", SqlDbType.VarChar, entity.Province_Code),
                SQLHelper.MakeInParam("@Province_Name", SqlDbType.VarChar, entity.Province_Name),
                SQLHelper.MakeInParam("@City_Code", SqlDbType.VarChar, entity.City_Code),
                SQLHelper.MakeInParam("@City_Name", SqlDbType.VarChar, entity.City_Name),
                SQLHelper.MakeInParam("@District_Code", SqlDbType.VarChar, entity.District_Code),
                SQLHelper.MakeInParam("@District_Name", SqlDbType.VarChar, entity.District_Name),
                SQLHelper.MakeInParam("@Address", SqlDbType.VarChar, entity.Address),
                SQLHelper.MakeInParam("@Order_Status", SqlDbType.VarChar, entity.Order_Status),
                SQLHelper.MakeInParam("@Create_Date", SqlDbType.DateTime, entity.Create_Date)
            };
        }

        /// <summary>
        /// Price, Quantity and Amount are bound as supplied; none of them is recomputed here.
        /// </summary>
        private SqlParameter[] GetParameters(OrderItemInfo entity)
        {
            return new SqlParameter[]
            {
                SQLHelper.MakeInParam("@Order_ID", SqlDbType.Int, entity.Order_ID),
                SQLHelper.MakeInParam("@Item_ID", SqlDbType.Int, entity.Item_ID),
                SQLHelper.MakeInParam("@Item_Type", SqlDbType.VarChar, entity.Item_Type),
                SQLHelper.MakeInParam("@Item_Category", SqlDbType.VarChar, entity.Item_Category),
                SQLHelper.MakeInParam("@Item_Code", SqlDbType.VarChar, entity.Item_Code),
                SQLHelper.MakeInParam("@Item_Name", SqlDbType.VarChar, entity.Item_Name),
                SQLHelper.MakeInParam("@Item_Image", SqlDbType.VarChar, entity.Item_Image),
                SQLHelper.MakeInParam("@Unit", SqlDbType.VarChar, entity.Unit),
                SQLHelper.MakeInParam("@Price", SqlDbType.Decimal, entity.Price),
                SQLHelper.MakeInParam("@Quantity", SqlDbType.Decimal, entity.Quantity),
                SQLHelper.MakeInParam("@Amount", SqlDbType.Decimal, entity.Amount)
            };
        }
    }
}
