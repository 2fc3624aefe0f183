/*
 * Serves the current member's gift cart in two ways. If the query string has an act value, the
 * page runs that cart operation, writes plain text ("ok" or a message) and ends the response.
 * Without act, the first GET binds the cart lines to rpMain and fills productCount and
 * totalProductCosts. The cart is loaded through ShoppingCart.TakeCart for MemberID on every
 * request.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRINENOR.Modules.MyCenter.WebBase;
using PRINENOR.Modules.Membershop.Core.Business.GiftShop;
using System.Linq;
using PRINENOR.Modules.Membershop.Core.Models.GiftShop;


namespace PRINENOR.Modules.GiftShop
{
    public partial class shoppingcart : BasePage_Edit
    {
        /// <summary>
        /// Public so that the markup can show the counts; they stay at 0 on postbacks and on action
        /// requests.
        /// </summary>
        public int productCount;
        public decimal totalProductCosts = 0.0M;
        protected void Page_Load(object sender, EventArgs e)
        {
            string errorMsg;
            var shoppingCart = ShoppingCart.TakeCart(MemberID, null, out errorMsg);
            // Only act comes from the query string; carItemID and quantity are read through
            // Request, which also covers form values.
            var action = Request.QueryString["act"];
            int id = 0;
            if (!String.IsNullOrEmpty(action))
            {
                switch (action)
                {
                    case "updateQuantity":
                        // int.Parse throws on a missing or non-numeric carItemID; nothing here
                        // catches it.
                        id = int.Parse(Request["carItemID"]);
                        decimal quantity = decimal.Parse(Request["quantity"]);
                        if (shoppingCart.UpdateProductQuantity(id, quantity, out errorMsg))
                        {
                            Response.Write("ok");
                        }
                        else
                        {
                            Response.Write(errorMsg);
                        }
                        // End stops the page here, so the plain-text reply is not followed by the
                        // rendered page.
                        Response.End();
                        break;
                    case "removeProduct":
                        id = int.Parse(Request["carItemID"]);
                        if (shoppingCart.RemoveProduct(id))
                        {
                            Response.Write("ok");
                        }
                        else
                        {
                            // Message: "This gift is not in the gift cart!"
                            Response.Write("礼物车中不存在该礼品！");
                        }
                        Response.End();
                        break;
                    case "clearCart":
                        if (shoppingCart.ClearCart(""))
                        {
                            Response.Write("ok");
                        }
                        else
                        {
                            Response.Write(errorMsg);
                        }
                        Response.End();
                        break;
                    // An unknown act value writes nothing and skips the else branch, so the page
                    // renders with an unbound repeater and both counters at 0.
                    default:
                        break;
                }
            }
            else
            {
                if (!Page.IsPostBack)
                {
                    var items = shoppingCart.GetItems();
                    rpMain.DataSource = items;
                    rpMain.DataBind();
                    // Counts cart lines, not units: two lines with quantity 3 each give 2.
                    productCount = items.Count;
                    // An empty cart sums to 0.
                    totalProductCosts = items.Sum(p => p.Amount);
                }
            }
        }
    }
}
