/*
 * Ajax handler that adds a posted gift and quantity to the member's cart. It checks logon, loads
 * the shop record by ID, then loads the gift dictionary record by that record's item code. It
 * rejects quantities above stock and builds a cart line that takes its price from the shop record
 * and its name, type, unit and image from the dictionary record. It replies with ok|lines|total or
 * with an error text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRINENOR.Modules.Membershop.Core.Models.GiftShop;
using PRINENOR.Modules.Membershop.Core.Business.GiftShop;
using PRINENOR.Modules.GiftShop.Core;

using PRINENOR.Modules.Membershop.Core.Business.Payment;
using System.Collections.Generic;
using System.Linq;

namespace PRINENOR.Modules.GiftShop
{
    //加入购物车
    public class gift_addtocart : ClassLibrary.BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string memberID;
            string memberName;
            if (!Membership.MemberIsLogon(out memberID, out memberName))
            {
                Response.Write("NOTLOGIN");
                Response.End();
            }

            // 产品id
            int productID = int.Parse(this.Request.Form["productID"]);
            // Missing or non-numeric productID or quantity values make int.Parse or decimal.Parse
            // throw before any text reply is written.
            decimal quantity = decimal.Parse(this.Request.Form["quantity"]);

            // 取得用户A的默认礼物车
            string msg;
            ShoppingCart cart = ShoppingCart.TakeCart(memberID, "1", out msg);
            if (cart == null) throw new Exception("取得礼物车失败：" + msg);

            ShoppingCartItemInfo cartItem = new ShoppingCartItemInfo();

            Gift __gift = new Gift();
            GiftInfo giftInfo = __gift.GetEntity(productID);
            if (giftInfo == null || giftInfo.RID == 0) { throw new Exception("该礼品不存在或已经删除！"); }

            PRINENOR.BizComponents.SystemBasic.Entities.Models.GiftInfo _giftinfo = PRINENOR.BizComponents.SystemBasic.DataInterface.Gift.GetEntityByCode(giftInfo.Item_Code);
            if (_giftinfo == null || _giftinfo.RID == 0) { throw new Exception("该礼品不存在或已经删除！"); }

            // Only the requested quantity is compared with Stock_Count; for example, stock 5 and
            // quantity 6 ends the request with 库存不足！.
            if (giftInfo.Stock_Count < quantity)
            {
                Response.Write("库存不足！");
                Response.End();
            }

            cartItem.Cart_ID = cart.cart.RID;
            cartItem.Item_ID = giftInfo.RID;
            cartItem.Item_Type = _giftinfo.Item_Type;
            cartItem.Item_Category = _giftinfo.Category_Code;
            cartItem.Item_Code = _giftinfo.Item_Code;
            cartItem.Item_Name = _giftinfo.Item_Name;
            cartItem.Unit = _giftinfo.Unit;
            cartItem.Price = giftInfo.Cost_Points;
            cartItem.Quantity = quantity;
            // Price is in points taken from Cost_Points, so 3 units at 50 give an Amount of 150.
            cartItem.Amount = cartItem.Quantity * cartItem.Price;
            cartItem.Item_Image = _giftinfo.Item_Image;
            cartItem.Add_Date = DateTime.Now;

            bool isSuccess = false;
            string errorInfo = null;
            try
            {
                // Exceptions from AddProduct become a failed result carrying their message, and
                // that message is sent back as the reply.
                isSuccess = cart.AddProduct(cartItem, out errorInfo);
            }
            catch (Exception ex) { isSuccess = false; errorInfo = ex.Message; }


            // The cart is re-read even after a failed add. Here itemCount is the number of lines,
            // unlike the unit count in the mini cart endpoint.
            List<ShoppingCartItemInfo> items = cart.GetItems();
            //购物车商品品类数
            int itemCount = items.Count;

            //购物车商品总额
            decimal totalCosts = items.Sum(p => p.Amount);

            if (isSuccess)
            {
                // For example, two lines totalling 150 points give the reply ok|2|150.00.
                Response.Write(string.Format("ok|{0}|{1}", itemCount.ToString(), totalCosts.ToString("F2")));
                Response.End();
            }
            else
            {
                Response.Write(errorInfo);
                Response.End();
            }
        }
    }
}
