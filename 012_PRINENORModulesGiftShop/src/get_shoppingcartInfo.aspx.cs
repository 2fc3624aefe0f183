/*
 * Ajax endpoint for the mini cart. For a logged-on member it loads the cart, sums item quantities
 * and amounts, and writes both as a small JSON object. A caller who is not logged on gets the
 * plain text NOTLOGIN instead.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRINENOR.Modules.Membershop.Core.Business.GiftShop;
using PRINENOR.Modules.Membershop.Core.Models.GiftShop;
using System.Collections.Generic;
using PRINENOR.BizComponents.SystemBasic.DataInterface;
using System.Linq;
using PRINENOR.Modules.Membershop.Core.Business.Payment;
using PRINENOR.Modules.Membershop.Core.Models.Transaction;
using PRINENOR.BizComponents.Member.API;
using PRINENOR.Modules.GiftShop.Core;
using PRINENOR.BizComponents.CommonEntities;
using PRINENOR.BizComponents.SystemBasic.DataInterface.FreightTemplate;
using PRINENOR.Modules.Membershop.Core.Drawing.Image;
using PRINENOR.Utils.CaptchaImage;
using PRINENOR.Modules.Membershop.Core.Business.Activity;


namespace PRINENOR.Modules.GiftShop
{
    // 购物车MINI显示用
    public class get_shoppingcartInfo : ClassLibrary.BasePage
    {
        //购物车商品数量
        public int itemCount;
        //购物车商品总额
        public decimal totalCosts = 0.0m;

        protected void Page_Load(object sender, EventArgs e)
        {
            string memberID, memberName;
            if (!Membership.MemberIsLogon(out memberID, out memberName))
            {
                // Response.End stops the request here, so memberID is used below only when logon
                // succeeded.
                Response.Write("NOTLOGIN");
                Response.End();
            }

            // 取得用户A的默认礼物车
            string msg;
            ShoppingCart cart = ShoppingCart.TakeCart(memberID, null, out msg);

            List<ShoppingCartItemInfo> items = cart.GetItems();

            // This counts units, not lines: quantities 2 and 3 give 5. Convert.ToInt32 rounds a
            // fractional decimal sum to the nearest integer, with ties going to even.
            itemCount = Convert.ToInt32(items.Sum(p => p.Quantity));
            totalCosts = items.Sum(p => p.Amount);

            // The JSON is concatenated by hand, so both numbers go in unquoted, exactly as their
            // ToString output.
            string html = "{\"itemCount\":"+itemCount+",\"totalCosts\":"+totalCosts.ToString()+"}";

            Response.Write(html);
            Response.End();

        }
    }
}
