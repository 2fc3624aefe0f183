/*
 * Manages one member's shopping cart. TakeCart loads or creates the cart record and is the only
 * way to get an instance, because the constructor is private. Item changes go through the
 * cart-item data-access object. Each change of quantity is followed by ApplyPromotionalActivity,
 * which re-reads the stored item and rewrites its charges, discounts and promotion fields.
 * RemoveProduct and UpdateProductQuantity check through GetItems that an item belongs to this
 * cart's Cart_ID before touching it. PFDZRuleCompare orders activity rules by Buy_Quantity for the
 * discount lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Modules.Shop.Core.Models.Operation.Promotion;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Modules.Shop.Core.DataAccess.Sale;
using PRINENOR.Modules.Shop.Core.Business.Operation.Promotion;
using ShoppingCartDA = PRINENOR.Modules.Shop.Core.DataAccess.Sale.ShoppingCart;
using ShoppingCartItemDA = PRINENOR.Modules.Shop.Core.DataAccess.Sale.ShoppingCartItem;

namespace PRINENOR.Modules.Shop.Core.Business.Sale
{
    /// <summary>
    /// ShoppingCart业务类,封装了购物车合并、添加新商品、修改商品数量、清空购物车等业务逻辑
    /// </summary>
    public class ShoppingCart
    {
        #region 类变量/属性

        private const string CODE_PATH = "Core.ShoppingCart.";
        private ShoppingCartDA shoppingCartObj;
        /// <summary>
        /// All item reads and writes made by the instance methods go through this one data-access
        /// object.
        /// </summary>
        private ShoppingCartItemDA shoppingCartItemObj;
        /// <summary>
        /// Cart record this instance works on; the instance methods use cart.RID as the Cart_ID of
        /// its items and throw when cart is null.
        /// </summary>
        public ShoppingCartInfo cart;

        #endregion

        #region 构造函数

        /// <summary>
        /// Private, so instances come only from TakeCart, which passes a cart that already has a
        /// database RID.
        /// </summary>
        private ShoppingCart(ShoppingCartInfo cartIfo)
        {
            this.cart = cartIfo;
            this.shoppingCartObj = new ShoppingCartDA();
            this.shoppingCartItemObj = new ShoppingCartItemDA();
        }

        #endregion

        #region 构造对象/取得对象/释放对象

        /// <summary>
        /// 获取指定会员ID的购物车对象（如无则新创建）
        /// </summary>
        /// <param name="memberID"></param>
        /// <returns></returns>
        public static ShoppingCart TakeCart(string memberID, string customerType, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                ShoppingCart shoppingCart = null;
                ShoppingCartDA shoppingCartObj = new ShoppingCartDA();
                // A null result or an RID of 0 means the member has no cart yet.
                ShoppingCartInfo cartInfo = shoppingCartObj.GetEntityByMemberID(memberID);

                if (cartInfo != null && cartInfo.RID != 0)
                {
                    //如果购物车存在则将该购物车对象返回
                    shoppingCart = new ShoppingCart(cartInfo);
                }
                else
                {
                    //否则创建一个新的购物车并将该购物车对象返回
                    cartInfo = new ShoppingCartInfo()
                    {
                        MemberID = memberID,
                        Customer_Type = customerType,
                        Create_Date = System.DateTime.Now
                    };

                    // Insert reports the new record ID through its out parameter, and that ID
                    // becomes the RID the item methods filter on. customerType is used only here,
                    // when a new cart is created.
                    int newRecordID = 0;
                    bool r = shoppingCartObj.Insert(cartInfo, out newRecordID);
                    // If the insert fails, no exception is raised and the method returns null, so
                    // callers must check for null before using the cart.
                    if (r)
                    {
                        cartInfo.RID = newRecordID;
                        shoppingCart = new ShoppingCart(cartInfo);
                    }
                }

                return shoppingCart;
            }
            catch (Exception ex)
            {
                string p = CODE_PATH + "ShoppingCart.TakeCart(...)";
                throw new Exception(p + ":" + ex.Message);
            }
        }

        #endregion

        #region 购物车操作方法

        /// <summary>
        /// 向购物车里新增一种商品
        /// </summary>
        /// <param name="entity"></param>
        public bool AddProduct(ShoppingCartItemInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            // A null cart throws outside the try block, so this message reaches the caller without
            // the CODE_PATH prefix.
            if (cart == null)
            {
                throw new Exception("未取得有效的购物车！");
            }

            // The limit counts cart lines, not quantities. It is checked before looking for a
            // matching line, so a cart with 50 lines rejects even an added quantity for a product
            // already in it.
            int itemCnt = GetItems().Count;
            if (itemCnt >= 50)
            {
                errorMsg = "购物车已满（最多只能存放50件商品）！";
                return false;
            }


            try
            {
                ShoppingCartItemInfo findItem = null;

                int cartID = cart.RID;
                // An existing line is matched by SKU_ID when the entity has one, otherwise by
                // Product_ID, in both cases within this cart only.
                if (!string.IsNullOrEmpty(entity.SKU_ID))
                {
                    findItem = shoppingCartItemObj.GetEntityBySKUID(cartID, entity.SKU_ID);
                }
                else
                {
                    findItem = shoppingCartItemObj.GetEntityByProductID(cartID, entity.Product_ID);
                }

                if (findItem == null || findItem.RID == 0)
                {
                    int newRecordID = 0;
                    // The entity is inserted as passed in; on success the new row's ID is used to
                    // apply any promotion to it.
                    if (shoppingCartItemObj.Insert(entity, out newRecordID))
                    {
                        //自动计算活动优惠
                        ApplyPromotionalActivity(newRecordID);
                        return true;
                    }
                    else
                        return false;
                }
                else
                {
                    // Merging adds the new quantity to the stored one and prices the whole line at
                    // the incoming entity's price: 2 stored plus 3 added at price 10 gives
                    // quantity 5 and totalCash 50.
                    decimal productQuantity = findItem.Quantity + entity.Quantity;
                    decimal productPrice = entity.Price;
                    decimal totalCash = productQuantity * productPrice;
                    decimal costs = totalCash;
                    // Since costs equals totalCash, charges is zero at this point;
                    // ApplyPromotionalActivity writes the final charges and discounts afterwards.
                    decimal charges = totalCash - costs;
                    if (shoppingCartItemObj.UpdateQuantityAndAmount(findItem.RID,
                        productQuantity, productPrice,
                        totalCash, charges, costs))
                    {
                        //自动计算活动优惠
                        int itemID = findItem.RID;
                        // Must run after the update, because it reads the stored item back and
                        // works from its saved Quantity and Costs.
                        this.ApplyPromotionalActivity(itemID);
                        return true;
                    }
                    else
                        return false;
                }
            }
            catch (Exception ex)
            {
                string p = CODE_PATH + "ShoppingCart.AddProduct(...)";
                throw new Exception(p + ":" + ex.Message);
            }
        }

        /// <summary>
        /// 将指定商品从购物车里删除
        /// </summary>
        /// <param name="cartItemID"></param>
        public bool RemoveProduct(int cartItemID)
        {
            try
            {
                if (cart == null)
                {
                    // Thrown inside the try, so unlike the other methods this message also gets
                    // the prefix added by the catch below.
                    throw new Exception("未取得有效的购物车！");
                }

                // Membership is checked against this cart's own items, so an ID belonging to
                // another cart returns false and is not deleted.
                if (!this.ContainsItem(cartItemID))
                {
                    return false;
                }

                return shoppingCartItemObj.Delete(cartItemID);
            }
            catch (Exception ex)
            {
                string p = CODE_PATH + "ShoppingCartItem.Delete(...)";
                throw new Exception(p + ":" + ex.Message);
            }
        }

        /// <summary>
        ///  修改购物车中商品的数量
        /// </summary>
        /// <param name="newQuantity"></param>
        public bool UpdateProductQuantity(int cartItemID, decimal newQuantity, out string errorMsg)
        {
            errorMsg = null;
            if (cart == null)
            {
                throw new Exception("未取得有效的购物车！");
            }

            try
            {
                // The item is loaded by ID and then checked against this cart's item list, so IDs
                // from other carts are refused with a message.
                ShoppingCartItemInfo cartItem = shoppingCartItemObj.GetEntity(cartItemID);
                if (cartItem == null || cartItem.RID == 0 || !this.ContainsItem(cartItem.RID))
                {
                    errorMsg = "购物车中不存在该商品！";
                    return false;
                }

                decimal productPrice = cartItem.Price;
                // The stored price is kept and only the quantity changes: price 10 and new
                // quantity 4 give totalCash and costs of 40, with charges 0 until the promotion
                // step rewrites them.
                decimal totalCash = newQuantity * productPrice;
                decimal costs = totalCash;
                decimal charges = totalCash - costs;
                if (shoppingCartItemObj.UpdateQuantityAndAmount(cartItem.RID,
                    newQuantity, productPrice,
                    totalCash, charges, costs))
                {
                    //自动计算活动优惠
                    this.ApplyPromotionalActivity(cartItemID);
                    return true;
                }
                else
                    return false;

            }
            catch (Exception ex)
            {
                string p = CODE_PATH + "ShoppingCart.UpdateProductQuantity(...)";
                throw new Exception(p + ":" + ex.Message);
            }
        }

        /// <summary>
        ///  计算购物车商品优惠活动金额（目前实现的优惠活动只有拼份得折：活动A启用、活动A时限有效、活动A配置指定ProductID的商品ID）
        /// </summary>
        /// <param name="cartItemID"></param>
        public void ApplyPromotionalActivity(int cartItemID)
        {
            try
            {
                // Unknown item IDs return silently, so callers get no error for them.
                ShoppingCartItemInfo cartItem = shoppingCartItemObj.GetEntity(cartItemID);
                if (cartItem == null || cartItem.RID == 0)
                {
                    return;
                }

                bool useActivity = false;

                // The current time is formatted as yyyy-MM-dd HH:mm with the invariant culture and
                // placed in the query text, where it is compared with the activity begin and end
                // dates.
                string currTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm", System.Globalization.CultureInfo.InvariantCulture);
                // Picks the activity with the highest Activity_ID among those with status '1', a
                // date window containing now and a product link to this item's Product_ID; only
                // that one activity is considered.
                DataTable actDT = DBUtils.ExecuteDataSet("SELECT TOP 1 a.* FROM " + PRINENOR.Modules.Shop.Core.Config.DBConfig.Tb_Prefix + "PromotionalActivity_Products ap INNER JOIN "
                    + PRINENOR.Modules.Shop.Core.Config.DBConfig.Tb_Prefix + "PromotionalActivities a ON ap.Activity_ID=a.Activity_ID WHERE Activity_Status='1' AND (Activity_Begin_Date<='"
                    + currTime + "' AND Activity_End_Date>='" + currTime + "' AND Product_ID=" + cartItem.Product_ID.ToString()
                    + ") ORDER BY a.Activity_ID DESC").Tables[0];
                if (actDT != null && actDT.Rows.Count > 0)  //当前有效的拼份得折活动
                {
                    int actID = System.Convert.ToInt32(actDT.Rows[0]["Activity_ID"]);
                    // Loads the activity for its name and PFDZRules; a missing or zero-ID result
                    // falls through to the no-promotion branch.
                    ActivityInfo act = new Business.Operation.Promotion.Activity().GetEntity(actID, false, true, false);
                    if (act != null && act.Activity_ID != 0)
                    {
                        decimal actQuantity = cartItem.Quantity;
                        decimal actDiscountRate = 1M;   //佣金折扣率
                        List<ActivityPFDZRuleInfo> ruleList = act.PFDZRules;
                        ruleList.Sort(new PFDZRuleCompare());    //按购买份数升序排序
                        // If the first two rules are still in descending order, the list is
                        // reversed so it runs ascending.
                        if (ruleList.Count > 1 && ruleList[0].Buy_Quantity > ruleList[1].Buy_Quantity)
                        {
                            ruleList.Reverse();
                        }

                        foreach (ActivityPFDZRuleInfo rule in ruleList)
                        {
                            // Every rule that is met overwrites the rate, so the last one wins.
                            // With rules 2 → 9 and 5 → 8 and quantity 6, the rate becomes 8 / 10 =
                            // 0.8; a quantity below every threshold keeps the rate at 1.
                            if (actQuantity >= (decimal)rule.Buy_Quantity)
                            {
                                actDiscountRate = rule.Discount_Rate / 10;
                            }
                        }

                        // Only a rate below 1 counts as a discount; a rule with Discount_Rate 10
                        // or more leaves the item in the no-promotion branch.
                        if (actDiscountRate < 1M)
                        {
                            useActivity = true;
                            decimal costs = cartItem.Costs;
                            // Example: Price 10, quantity 6 and Costs 60 at rate 0.8 give charges
                            // 48 and discounts 12, stored with the activity name, its ID and type
                            // "1".
                            decimal charges = cartItem.Price * actDiscountRate * actQuantity;
                            decimal discounts = costs - charges;
                            string promation = act.Activity_Name;
                            string activityType = "1";
                            shoppingCartItemObj.UpdateCharges(cartItemID, costs, discounts, charges, promation, actID, activityType);
                        }
                    }

                }

                // Reached when no activity matched, its rules gave no rate below 1, or it could
                // not be loaded. The promotion fields are written empty with activity ID 0, which
                // clears any discount stored by an earlier call.
                if (!useActivity)
                {
                    decimal costs = cartItem.Costs;
                    // Without a promotion the line is charged its full costs, so discounts is
                    // zero.
                    decimal charges = costs;
                    decimal discounts = costs - charges;
                    string promation = "";
                    int activityID = 0;
                    string activityType = "";
                    shoppingCartItemObj.UpdateCharges(cartItemID, costs, discounts, charges, promation, activityID, activityType);
                }
            }
            catch (Exception ex)
            {
                string p = CODE_PATH + "ShoppingCart.ApplyPromotionalActivity(...)";
                throw new Exception(p + ":" + ex.Message);
            }
        }

        /// <summary>
        /// 清空购物车
        /// </summary>
        public bool ClearCart(params object[] args)
        {
            if (cart == null)
            {
                throw new Exception("未取得有效的购物车！");
            }

            try
            {
                //delete the all items in shoppingCartItems table
                return shoppingCartItemObj.DeleteByCartID(cart.RID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShoppingCart.ClearCart(...):" + ex.Message);
            }
        }

        //清除含义事务时清除购物车的方法
        public bool ClearCart(System.Data.SqlClient.SqlTransaction trans, params object[] args)
        {
            if (cart == null)
            {
                throw new Exception("未取得有效的购物车！");
            }

            try
            {
                // Runs the deletion inside the caller's transaction, so committing, rolling back
                // and disposing of it stay with the caller.
                return shoppingCartItemObj.DeleteByCartID(cart.RID, trans);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShoppingCart.ClearCart(...):" + ex.Message);
            }
        }

        #region 取得信息

        /// <summary>
        /// 获取购物车中的商品列表
        /// </summary>
        /// <returns></returns>
        public List<ShoppingCartItemInfo> GetItems()
        {
            try
            {
                if (cart == null)
                {
                    throw new Exception("未取得有效的购物车！");
                }

                List<ShoppingCartItemInfo> cartItemList = new List<ShoppingCartItemInfo>();
                // Filters on this cart's Cart_ID and orders by RID ascending.
                DataTable dtb = shoppingCartItemObj.GetDataList("Cart_ID=" + cart.RID.ToString(), "RID ASC");
                foreach (DataRow row in dtb.Rows)
                {
                    ShoppingCartItemInfo item = shoppingCartItemObj.ConvertDataRowToEntity(row);
                    cartItemList.Add(item);
                }

                return cartItemList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShoppingCart.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Loads any item by ID without checking that it belongs to this cart, unlike RemoveProduct
        /// and UpdateProductQuantity.
        /// </summary>
        public ShoppingCartItemInfo GetCartItemEntity(int cartItemID)
        {
            try
            {
                return shoppingCartItemObj.GetEntity(cartItemID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShoppingCart.GetCartItemEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Reloads the whole item list on each call and scans it, so membership reflects the
        /// database at the time of the call.
        /// </summary>
        private bool ContainsItem(int cartItemID)
        {
            foreach (ShoppingCartItemInfo item in GetItems())
            {
                if (item.RID == cartItemID) return true;
            }
            return false;
        }

        #endregion

        #endregion

    }

    /// <summary>
    /// Orders rules by Buy_Quantity ascending and returns 0 for equal quantities; List.Sort is not
    /// stable, so the order among rules with equal quantities is not fixed.
    /// </summary>
    internal class PFDZRuleCompare : System.Collections.Generic.IComparer<ActivityPFDZRuleInfo>
    {
        #region IComparer<ActivityPFDZRuleInfo> 成员

        public int Compare(ActivityPFDZRuleInfo x, ActivityPFDZRuleInfo y)
        {
            if (x.Buy_Quantity == y.Buy_Quantity) return 0;
            else if (x.Buy_Quantity > y.Buy_Quantity) return 1;
            else return -1;
        }
        #endregion
    }
}
