/*
 * Keeps one persistent cart per member in the database and edits its items. TakeCart is the only
 * way to get an instance: it loads the member's cart row or inserts a new one and stores it in the
 * public cart field, whose RID every other method uses as Cart_ID. Item operations each run one
 * statement on their own connection. Lookups go through GetItems, which re-reads the items from
 * the database on every call. AddProduct merges a repeated gift into its existing line through the
 * same UpdateQuantity that quantity changes use, and the internal ClearCart overload lets order
 * creation delete the items inside its own transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.FX.Core.Config;
using PRINENOR.Modules.Membershop.Core.Models.GiftShop;

namespace PRINENOR.Modules.Membershop.Core.Business.GiftShop
{
    /// <summary>
    /// 礼物车业务类，封装了添加礼品、修改礼品数量、删除礼品、清空礼物车等业务逻辑
    /// </summary>
    public class ShoppingCart
    {
        #region 类变量/属性

        /// <summary>
        /// Prefix for the wrapped exception messages thrown by the public methods.
        /// </summary>
        private const string CODE_PATH = "Core.GiftShop.ShoppingCart.";

        /// <summary>
        /// TakeCart converts only the first row this returns.
        /// </summary>
        private const string SQL_GETENTITY_BY_MEMBERID = "SELECT * FROM va_GiftShop_ShoppingCarts WHERE MemberID=@MemberID";
        /// <summary>
        /// Returns the new cart's identity through SCOPE_IDENTITY(), so TakeCart can set RID
        /// without a second query.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO va_GiftShop_ShoppingCarts(MemberID,Customer_Type,Create_Date)VALUES(@MemberID,@Customer_Type,@Create_Date);SELECT SCOPE_IDENTITY() AS ID";
        /// <summary>
        /// Ascending RID is the order in which GetItems returns items.
        /// </summary>
        private const string SQL_GETITEMS = "SELECT * FROM va_GiftShop_ShoppingCartItems WHERE Cart_ID=@Cart_ID ORDER BY RID ASC";
        private const string SQL_INSERT_ITEM = "INSERT INTO va_GiftShop_ShoppingCartItems(Cart_ID,Item_ID,Item_Type,Item_Category,Item_Code,Item_Name,Unit,Item_Image,Price,Quantity,Amount,Add_Date)VALUES(@Cart_ID,@Item_ID,@Item_Type,@Item_Category,@Item_Code,@Item_Name,@Unit,@Item_Image,@Price,@Quantity,@Amount,@Add_Date)";
        /// <summary>
        /// Amount is recomputed in SQL from the new quantity and price; for example, quantity 4 at
        /// price 25 stores Amount 100. Both RID and Cart_ID must match, so an item from another
        /// cart is left unchanged.
        /// </summary>
        private const string SQL_UPDATE_ITEM_QUANTITY = "UPDATE va_GiftShop_ShoppingCartItems SET Quantity=@Quantity,Price=@Price,Amount=@Quantity*@Price WHERE RID=@RID AND Cart_ID=@Cart_ID";
        /// <summary>
        /// Cart_ID in the WHERE clause limits deletion to this cart's items; a RID from another
        /// cart deletes nothing.
        /// </summary>
        private const string SQL_DELETE_ITEM = "DELETE FROM va_GiftShop_ShoppingCartItems WHERE RID=@RID AND Cart_ID=@Cart_ID";
        /// <summary>
        /// Removes every item in the cart but keeps the cart row itself.
        /// </summary>
        private const string SQL_DELETE_ITEMS = "DELETE FROM va_GiftShop_ShoppingCartItems WHERE Cart_ID=@Cart_ID";

        /// <summary>
        /// 礼物车
        /// </summary>
        public ShoppingCartInfo cart;

        #endregion

        /// <summary>
        /// Private, so instances come only from TakeCart, which either loads an existing row or
        /// inserts one before constructing.
        /// </summary>
        private ShoppingCart(ShoppingCartInfo cartInfo)
        {
            this.cart = cartInfo;
        }

        /// <summary>
        /// 获取指定会员ID的礼物车对象（如无则新创建）
        /// </summary>
        /// <param name="memberID">会员编号</param>
        /// <param name="customerType">顾客类型（仅新建礼物车时保存）</param>
        /// <param name="errorMsg">返回错误信息</param>
        public static ShoppingCart TakeCart(string memberID, string customerType, out string errorMsg)
        {
            errorMsg = null;
            try
            {
                DataTable dt = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY_BY_MEMBERID, SQLHelper.MakeInParam("@MemberID", SqlDbType.VarChar, memberID)).Tables[0];
                // With no matching row, the converter returns a new ShoppingCartInfo whose RID is
                // 0, which is the signal to create a cart.
                ShoppingCartInfo cartInfo = EntityConverter.ConvertFirstRowToEntity<ShoppingCartInfo>(dt);
                if (cartInfo.RID == 0)
                {
                    //创建一个新的礼物车
                    cartInfo = new ShoppingCartInfo() { MemberID = memberID, Customer_Type = customerType, Create_Date = DateTime.Now };
                    // customerType is saved only here, when the cart is new; an existing cart
                    // keeps its stored Customer_Type. Create_Date is the local time of creation.
                    cartInfo.RID = Convert.ToInt32(SQLHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT,
                        SQLHelper.MakeInParam("@MemberID", SqlDbType.VarChar, memberID),
                        SQLHelper.MakeInParam("@Customer_Type", SqlDbType.VarChar, customerType),
                        SQLHelper.MakeInParam("@Create_Date", SqlDbType.DateTime, cartInfo.Create_Date)));
                }
                return new ShoppingCart(cartInfo);
            }
            catch (Exception ex)
            {
                // Any database or conversion error becomes a new exception whose message starts
                // with CODE_PATH; errorMsg stays null in that case.
                throw new Exception(CODE_PATH + "ShoppingCart.TakeCart(...):" + ex.Message);
            }
        }

        #region 礼物车操作方法

        /// <summary>
        /// 向礼物车里新增一种礼品（礼物车中已有该礼品时合计数量）
        /// </summary>
        /// <param name="entity">礼物车礼品</param>
        /// <param name="errorMsg">返回错误信息</param>
        public bool AddProduct(ShoppingCartItemInfo entity, out string errorMsg)
        {
            errorMsg = null;
            try
            {
                // Matching is by Item_ID, the shop gift ID, among freshly read items of this cart
                // only.
                ShoppingCartItemInfo findItem = GetItems().Find(p => p.Item_ID == entity.Item_ID);
                if (findItem != null)
                {
                    // A repeated gift adds the quantities and takes the new price: an existing 2
                    // plus 3 more at price 10 gives quantity 5 and, through UpdateQuantity, Amount
                    // 50.
                    return UpdateQuantity(findItem.RID, findItem.Quantity + entity.Quantity, entity.Price);
                }

                // For a new line, Amount and Add_Date are taken from the entity as supplied;
                // unlike the merge path, nothing recomputes Amount here.
                SqlParameter[] parms = new SqlParameter[]
                {
                    SQLHelper.MakeInParam("@Cart_ID", SqlDbType.Int, cart.RID),
                    SQLHelper.MakeInParam("@Item_ID", SqlDbType.Int, entity.Item_ID),
                    SQLHelper.MakeInParam("@Item_Type", SqlDbType.VarChar, entity.Item_Type),
                    SQLHelper.MakeInParam("@Item_Category", SqlDbType.VarChar, entity.Item_Category),
                    SQLHelper.MakeInParam("@Item_Code", SqlDbType.VarChar, entity.Item_Code),
                    SQLHelper.MakeInParam("@Item_Name", SqlDbType.VarChar, entity.Item_Name),
                    SQLHelper.MakeInParam("@Unit", SqlDbType.VarChar, entity.Unit),
                    SQLHelper.MakeInParam("@Item_Image", SqlDbType.VarChar, entity.Item_Image),
                    SQLHelper.MakeInParam("@Price", SqlDbType.Decimal, entity.Price),
                    SQLHelper.MakeInParam("@Quantity", SqlDbType.Decimal, entity.Quantity),
                    SQLHelper.MakeInParam("@Amount", SqlDbType.Decimal, entity.Amount),
                    SQLHelper.MakeInParam("@Add_Date", SqlDbType.DateTime, entity.Add_Date)
                };
                // True when the insert affected a row.
                return SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT_ITEM, parms) > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShoppingCart.AddProduct(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 将指定礼品从礼物车里删除（不是本礼物车的礼品时返回false）
        /// </summary>
        /// <param name="cartItemID">礼物车礼品ID</param>
        public bool RemoveProduct(int cartItemID)
        {
            try
            {
                // Returns false when the item ID is not in this cart, because the delete then
                // affects 0 rows.
                return SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE_ITEM,
                    SQLHelper.MakeInParam("@RID", SqlDbType.Int, cartItemID),
                    SQLHelper.MakeInParam("@Cart_ID", SqlDbType.Int, cart.RID)) > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShoppingCart.RemoveProduct(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 修改礼物车中礼品的数量
        /// </summary>
        /// <param name="cartItemID">礼物车礼品ID</param>
        /// <param name="newQuantity">新数量</param>
        /// <param name="errorMsg">返回错误信息</param>
        public bool UpdateProductQuantity(int cartItemID, decimal newQuantity, out string errorMsg)
        {
            errorMsg = null;
            try
            {
                // Confirms the item belongs to this cart and keeps its stored price, so only the
                // quantity and the derived Amount change.
                ShoppingCartItemInfo cartItem = GetItems().Find(p => p.RID == cartItemID);
                if (cartItem == null)
                {
                    errorMsg = "礼物车中不存在该礼品！";
                    return false;
                }
                return UpdateQuantity(cartItemID, newQuantity, cartItem.Price);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShoppingCart.UpdateProductQuantity(...):" + ex.Message);
            }
        }

        //更新礼品的数量、单价及金额
        private bool UpdateQuantity(int cartItemID, decimal quantity, decimal price)
        {
            // True only if a row matched both the item's RID and this cart's RID.
            return SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_ITEM_QUANTITY,
                SQLHelper.MakeInParam("@Quantity", SqlDbType.Decimal, quantity),
                SQLHelper.MakeInParam("@Price", SqlDbType.Decimal, price),
                SQLHelper.MakeInParam("@RID", SqlDbType.Int, cartItemID),
                SQLHelper.MakeInParam("@Cart_ID", SqlDbType.Int, cart.RID)) > 0;
        }

        /// <summary>
        /// 清空礼物车
        /// </summary>
        public bool ClearCart(params object[] args)
        {
            try
            {
                // Runs on its own connection and returns true whether or not the cart had items.
                SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE_ITEMS, SQLHelper.MakeInParam("@Cart_ID", SqlDbType.Int, cart.RID));
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShoppingCart.ClearCart(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 在调用方的事务中清空礼物车（下单时）
        /// </summary>
        internal void ClearCart(SqlTransaction trans)
        {
            // Uses the caller's transaction, so the deletion commits or rolls back together with
            // the order written in it; exceptions pass through without being wrapped.
            SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_DELETE_ITEMS, SQLHelper.MakeInParam("@Cart_ID", SqlDbType.Int, cart.RID));
        }

        /// <summary>
        /// 获取礼物车中的礼品列表（按加入的先后）
        /// </summary>
        public List<ShoppingCartItemInfo> GetItems()
        {
            try
            {
                List<ShoppingCartItemInfo> cartItemList = new List<ShoppingCartItemInfo>();
                // Each call queries the database again; an empty cart yields an empty list, not
                // null.
                DataTable dt = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, SQL_GETITEMS, SQLHelper.MakeInParam("@Cart_ID", SqlDbType.Int, cart.RID)).Tables[0];
                foreach (DataRow row in dt.Rows)
                {
                    cartItemList.Add(EntityConverter.ConvertDataRowToEntity<ShoppingCartItemInfo>(row));
                }
                return cartItemList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShoppingCart.GetItems(...):" + ex.Message);
            }
        }

        #endregion
    }
}
