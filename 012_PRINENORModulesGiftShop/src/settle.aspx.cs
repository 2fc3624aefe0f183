/*
 * Checkout page for the gift cart. Requests with an act query value are ajax calls (address
 * lookup, shipping-cost reply or save), and each one ends the request before page setup runs. A
 * plain first load fills the form from the member's address book, binds the cart and stores a
 * prepay summary in Session. Save later builds the order from that stored summary rather than the
 * live cart, records the address if its text is new, creates the order and then clears the
 * summary.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRINENOR.Modules.MyCenter.WebBase;
using PRINENOR.Utils;
using System.Collections.Generic;
using PRINENOR.Modules.Membershop.Core.Models.GiftShop;
using PRINENOR.Modules.Membershop.Core.Business.GiftShop;
using PRINENOR.BizComponents.Member.Entities.Models;
using PRINENOR.BizComponents.Member.Entities.Enums;
using PRINENOR.BizComponents.Member.API;
using Member = PRINENOR.BizComponents.Member.API.Member;
using PRINENOR.Modules.Membershop.Core.Enums.Transaction;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;
using PRINENOR.BizComponents.SystemBasic.Entities.Enums;
using PRINENOR.BizComponents.SystemBasic.Entities.Enums.Payment;
using PRINENOR.BizComponents.SystemBasic.DataInterface;
using System.Linq;

namespace PRINENOR.Modules.GiftShop
{
    //结算
    public class settle : BasePage_Edit
    {
        /// <summary>
        /// Set by LoadMemberAddressList; it stays null when the member has no named address.
        /// </summary>
        public MemberShippingAddressInfo defaultAddrInfo;
        /// <summary>
        /// Filled from the cart before PrePay runs; PrePay sums this list, so it must be loaded
        /// first.
        /// </summary>
        public List<ShoppingCartItemInfo> shoppingCartItemList;
        /// <summary>
        /// The prepay summary built on this request; the copy that Save uses is the one stored in
        /// Session.
        /// </summary>
        public OrderPrepayInfo orderPrepayInfo;

        protected HtmlForm form1;
        protected Repeater rpAddr;
        protected PRINENOR.Controls.TextBox txtName;
        protected PRINENOR.Controls.TextBox txtMobileNo;
        protected PRINENOR.Controls.TextBox txtPhone;
        protected PRINENOR.Controls.TextBox txtAddress;
        protected HtmlTableRow Tr1;
        protected PRINENOR.Controls.TextBox TextBox1;
        protected Repeater rpProducts;

        protected void Page_Load(object sender, EventArgs e)
        {
            #region ajax处理
            // Any non-empty act is handled as an ajax call whose reply ends the request, so the
            // page setup below runs only for ordinary loads.
            String act = Request.QueryString["act"];

            if (!String.IsNullOrEmpty(act))
            {
                bool isSuccess = false;
                string errorInfo = null;
                string bizNo = null;
                //1.根据传入的地址ID，取得收货人所有信息
                if (act == "getAddrInfo")
                {
                    int addrID = int.Parse(this.Request["addrID"]);
                    MemberShippingAddressInfo p_AddrInfo = Member.GetShippingAddressEntity(addrID);
                    // The address is returned only when it exists and belongs to the logged-on
                    // member; otherwise the reply is empty.
                    if (p_AddrInfo != null && p_AddrInfo.RID != 0 && p_AddrInfo.MemberID == this.MemberID)
                    {
                        string json = JSONHelper.ToJson(p_AddrInfo);
                        this.Response.Write(json);
                    }
                    // This ends the request on both branches, so this act never reaches the shared
                    // success or failure reply below.
                    Response.End();
                }
                else if (act == "getShippingCosts")//取得运费
                {
                    // A non-numeric shippingWayID makes int.Parse throw before any reply is
                    // written.
                    int shippingWayID = int.Parse(this.Request["shippingWayID"]);

                    ShippingWayInfo shippingWay = ShippingWay.GetEntity(shippingWayID);

                    // An unknown way ID gives an empty reply. A known one re-reads the cart,
                    // because shoppingCartItemList is not kept between requests.
                    if (shippingWay != null && shippingWay.Way_ID != 0)
                    {                        
                        // No freight is computed, so the reply carries 0.00 for any way chosen,
                        // e.g. {"shippingCosts":"0.00", "orderCharges":"150.00"}.
                        decimal shippingCosts = 0.00m;

                        string msg;
                        ShoppingCart cart = ShoppingCart.TakeCart(this.MemberID, null, out msg);
                        shoppingCartItemList = cart.GetItems();

                        // A summary already in Session is reused as it is, so orderCharges
                        // reflects the cart as it was when that summary was built.
                        if (this.Session["GIFTSHOP_SHOPPING_ORDER_PREPAYINFO"] == null)
                        {
                            this.PrePay();
                        }
                        OrderPrepayInfo _orderPrepayInfo = (OrderPrepayInfo)this.Session["GIFTSHOP_SHOPPING_ORDER_PREPAYINFO"];

                        this.Response.Write("{\"shippingCosts\":\"" + shippingCosts.ToString("F2") + "\", \"orderCharges\":\"" + _orderPrepayInfo.OrderCharges.ToString("F2") + "\"}");
                    }
                    Response.End();
                }
                else if (act == "save")
                {
                    // On success the reply is ok| followed by the bizNo that Save fills from the
                    // order creation call.
                    isSuccess = Save(out errorInfo, out bizNo);
                }

                //成功
                if (isSuccess)
                {
                    Response.Write("ok|" + bizNo);
                    Response.End();
                }
                //失败
                else
                {
                    // Only save failures and unknown acts reach this point, since the other two
                    // acts have already ended the request; an unknown act gets its own message.
                    if (act != "getAddrInfo" && act != "getShippingCosts" && act != "save")
                        errorInfo = "未知的参数值：act=" + act;
                    ResponseError(errorInfo);
                }
            }
            #endregion ajax处理

            #region 页面初始化
            // Ordinary first load: the default address, or the member name and mobile number,
            // prefill the form. The cart is bound before the prepay summary is stored, because
            // PrePay reads the loaded cart items.
            if (!IsPostBack)
            {
                //绑定会员收货地址簿
                this.LoadMemberAddressList();
                if (defaultAddrInfo != null && defaultAddrInfo.RID != 0)
                {
                    txtName.Text = defaultAddrInfo.Customer_Name;
                    txtPhone.Text = defaultAddrInfo.Customer_Phone;
                    txtMobileNo.Text = defaultAddrInfo.Customer_Mobile;
                    txtAddress.Text = defaultAddrInfo.Address;
                }
                else
                {
                    txtName.Text = this.MemberName;
                    // With no saved address, only the mobile number is taken from the member
                    // record, and only when that record is found.
                    MemberBasicInfo meminfo = Member.GetEntity(this.MemberID);
                    if(meminfo != null)
                        txtMobileNo.Text = meminfo.MobileNo;
                }

                //商品清单
                this.LoadShppingCartProducts();

                this.PrePay();
                                         
            }
            #endregion
        }

        /// <summary>
        /// 读取购物车产品清单
        /// </summary>
        private void LoadShppingCartProducts()
        {
            string msg;
            ShoppingCart cart = ShoppingCart.TakeCart(this.MemberID, null, out msg);

            shoppingCartItemList = cart.GetItems();
            
            rpProducts.DataSource = shoppingCartItemList;
            rpProducts.DataBind();
        }

        #region 会员收货地址簿
        private void LoadMemberAddressList()
        {
            // Only addresses with a non-empty Address_Name are listed, newest RID first.
            DataTable dt = Member.GetShippingAddressDataList(1, 10, "MemberID='" + MemberID + "' AND Address_Name<>''", "RID DESC");
            rpAddr.DataSource = dt;
            rpAddr.DataBind();

            string isDefault;

            // The first row flagged Is_Default "1" wins. Without one, the newest listed address
            // becomes the default, and an empty list leaves defaultAddrInfo null.
            foreach (DataRow dr in dt.Rows)
            {
                isDefault = dr["Is_Default"].ToString();
                if (isDefault == "1")
                {
                    defaultAddrInfo = Member.ConvertShippingAddressDataRowToEntity(dr);
                    break;
                }
            }
            if (defaultAddrInfo == null && dt.Rows.Count > 0)
            {
                defaultAddrInfo = Member.ConvertShippingAddressDataRowToEntity(dt.Rows[0]);
            }
        }
        #endregion

        /// <summary>
        /// 预结算
        /// </summary>
        private void PrePay()
        {
            // Sums the cart lines into a fresh summary. Freight, payment costs and discounts are
            // fixed at zero here, so OrderCharges equals ProductCosts; e.g. lines of 100 and 50
            // give 150.
            orderPrepayInfo = new OrderPrepayInfo();

            orderPrepayInfo.Products = shoppingCartItemList;

            //1.商品总额加总
            orderPrepayInfo.ProductCosts = shoppingCartItemList.Sum(p => p.Amount);

            //2.运费
            orderPrepayInfo.ShippingCosts = 0.00m;

            //3.其他费用
            orderPrepayInfo.PaymentCosts = 0.00m;
            orderPrepayInfo.CouponDiscounts = 0.00m;
            orderPrepayInfo.ActivityDiscounts = 0.00m;
            
            //4.最终金额
            orderPrepayInfo.OrderCharges = orderPrepayInfo.ProductCosts + orderPrepayInfo.ShippingCosts + orderPrepayInfo.PaymentCosts - orderPrepayInfo.CouponDiscounts - orderPrepayInfo.ActivityDiscounts;


            // Stored in Session so later ajax calls can read it; it replaces any earlier summary.
            Session["GIFTSHOP_SHOPPING_ORDER_PREPAYINFO"] = orderPrepayInfo;
        }

        #region AJAX处理

        private bool Save(out string errorInfo, out string bizNo)
        {
            errorInfo = string.Empty;
            bizNo = string.Empty;

            // A missing summary, for example after a successful save removed it, fails with the
            // same 01| prefix that the validation errors below use.
            if (Session["GIFTSHOP_SHOPPING_ORDER_PREPAYINFO"] == null)
            {
                errorInfo = "01|预结算会话信息已丢失，请尝试刷新页面后重新提交！";
                return false;
            }
            OrderPrepayInfo orderPrepayInfo = (OrderPrepayInfo)Session["GIFTSHOP_SHOPPING_ORDER_PREPAYINFO"];

            OrderInfo orderInfo = new OrderInfo();
            try
            {
                //会员信息
                orderInfo.MemberID = MemberID;
                orderInfo.Member_Name = MemberName;
                // The order total comes from the stored summary, and the items below come from the
                // summary's product snapshot, not from a fresh read of the cart.
                orderInfo.Order_Costs = orderPrepayInfo.OrderCharges;
                orderInfo.Freight = 0.00m;
                orderInfo.PayType_Code = ((int)PayType.OnlineBankingPayment).ToString("d");
                orderInfo.PayType_Name = PayTypeConverter.Convert_Value_ToText(orderInfo.PayType_Code);
                orderInfo.Order_TransactionType = ((int)OrderTransactionType.Normal).ToString("d");
                orderInfo.Delivery_Code = "";
                orderInfo.Delivery_Name = "";
                //收货人信息
                orderInfo.Customer_Name = Server.HtmlEncode(Request.Form[txtName.ClientID.Replace("_", "$")]);

                // Like the name above, these fields are read by posted name, formed from the
                // ClientID with underscores turned into dollar signs (a_txtMobileNo becomes
                // a$txtMobileNo), and each value is HTML-encoded.
                orderInfo.Customer_Mobile = Server.HtmlEncode(Request.Form[txtMobileNo.ClientID.Replace("_", "$")]);
                orderInfo.Customer_Phone = Server.HtmlEncode(Request.Form[txtPhone.ClientID.Replace("_", "$")]);
                orderInfo.Customer_Email = "";
                #region 订单收货地址
                // Each region value is split as code|name, so 11|X gives code 11 and name X. A
                // value without a bar makes the [1] index throw, which the catch below reports as
                // an assignment and validation failure.
                string province = this.Request.Form["province1"];
                string city = this.Request.Form["city1"];
                string zone = this.Request.Form["zone1"];

                if (!string.IsNullOrEmpty(province))
                {
                    orderInfo.Province_Code = province.Split('|')[0];
                    orderInfo.Province_Name = province.Split('|')[1];
                }
                if (!string.IsNullOrEmpty(city))
                {
                    orderInfo.City_Code = city.Split('|')[0];
                    orderInfo.City_Name = city.Split('|')[1];
                }
                if (!string.IsNullOrEmpty(zone))
                {
                    orderInfo.District_Code = zone.Split('|')[0];
                    orderInfo.District_Name = zone.Split('|')[1];
                }                
                #endregion 订单收货地址


                orderInfo.Address = Server.HtmlEncode(Request.Form[txtAddress.ClientID.Replace("_", "$")]);
                //订单状态，默认为待付款
                orderInfo.Order_Status = "107";
                orderInfo.Create_Date = DateTime.Now;

                OrderItemInfo newOrderItem = null;
                foreach (var p in orderPrepayInfo.Products)
                {
                    newOrderItem = new OrderItemInfo();

                    newOrderItem.Item_ID = p.Item_ID;
                    newOrderItem.Item_Type = p.Item_Type;
                    newOrderItem.Item_Category = p.Item_Category;
                    newOrderItem.Item_Code = p.Item_Code;
                    newOrderItem.Item_Name = p.Item_Name;
                    newOrderItem.Item_Image = p.Item_Image;
                    newOrderItem.Unit = p.Unit;
                    newOrderItem.Price = p.Price;
                    newOrderItem.Quantity = p.Quantity;
                    newOrderItem.Amount = p.Amount;

                    orderInfo.Items.Add(newOrderItem);
                }

                //检查表单
                if (string.IsNullOrEmpty(orderInfo.Customer_Name))
                {
                    // The checks return on the first failure, in this order. Every message except
                    // the empty-items one starts with 01|.
                    errorInfo = "01|[收货人]该项不能为空!";
                    return false;
                }

                // One phone number is enough: either a mobile or a fixed-line number passes.
                if (string.IsNullOrEmpty(orderInfo.Customer_Mobile) && string.IsNullOrEmpty(orderInfo.Customer_Phone))
                {
                    errorInfo = "01|手机号和固定电话必须填写一项!";
                    return false;
                }

                if (string.IsNullOrEmpty(orderInfo.Province_Code))
                {
                    errorInfo = "01|[收货地址-省份]该项不能为空!";
                    return false;
                }

                if (string.IsNullOrEmpty(orderInfo.City_Code))
                {
                    errorInfo = "01|[收货地址-城市]该项不能为空!";
                    return false;
                }

                if (string.IsNullOrEmpty(orderInfo.Address))
                {
                    errorInfo = "01|[收货地址-街道]该项不能为空!";
                    return false;
                }
                if (orderInfo.Items.Count == 0)
                {
                    errorInfo = "兑换礼品清单不能为空！";
                    return false;
                }
            }
            catch (Exception ex)
            {
                errorInfo = "数据赋值及校验失败：" + ex.Message;
                return false;
            }


            try
            {
                //若不是新的收货地址则保存该收货地址
                bool IsExits = false;
                // An address counts as known when its text exactly matches any saved address of
                // this member, whatever its name or region.
                List<MemberShippingAddressInfo> shippAddrInfoList = Member.GetShippingAddressList("MemberID='" + MemberID + "'", "RID DESC");
                if (shippAddrInfoList != null && shippAddrInfoList.Count > 0)
                {
                    foreach (MemberShippingAddressInfo mShippAddrInfo in shippAddrInfoList)
                    {
                        if (mShippAddrInfo.Address == orderInfo.Address)
                        {
                            IsExits = true;
                            break;
                        }
                    }
                }
                if (!IsExits)
                {
                    // A new address is saved as non-default and named by its first 20 characters,
                    // so a 25-character address gets a 20-character name.
                    MemberShippingAddressInfo memberShippingAddressInfo = new MemberShippingAddressInfo()
                    {
                        MemberID = MemberID,
                        Customer_Name = orderInfo.Customer_Name,
                        Customer_Mobile = orderInfo.Customer_Mobile,
                        Customer_Phone = orderInfo.Customer_Phone,
                        Customer_Email = orderInfo.Customer_Email,
                        Province_Code = orderInfo.Province_Code,
                        Province_Name = orderInfo.Province_Name,
                        City_Code = orderInfo.City_Code,
                        City_Name = orderInfo.City_Name,
                        District_Code = orderInfo.District_Code,
                        District_Name = orderInfo.District_Name,
                        Address = orderInfo.Address,
                        Address_Name = orderInfo.Address.Length > 20 ? orderInfo.Address.Substring(0, 20) : orderInfo.Address,
                        Is_Default = "0",
                        Create_Date = DateTime.Now
                    };
                    // Exceptions while saving the address are swallowed, so they never stop the
                    // order from being placed.
                    try
                    {
                        string message;
                        Member.AddShippingAddress(memberShippingAddressInfo, out message);
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                errorInfo = "业务逻辑校验失败：" + ex.Message;
                return false;
            }

            try
            {

                //直接下单
                PRINENOR.Modules.Membershop.Core.Business.GiftShop.Order order = new PRINENOR.Modules.Membershop.Core.Business.GiftShop.Order();
                String message = null;
                int AdminId = 0;
                string orderStatus = string.Empty;
                // bizNo is set from the returned number even when creation fails, but only the
                // success path sends it to the client.
                bool isSuccess = order.Create(orderInfo, this.SystemConfig, out AdminId, out orderStatus, out message);
                bizNo = AdminId.ToString();
                // On success the summary is removed, so a repeated save fails with the
                // lost-session message instead of placing a second order from it.
                if (isSuccess)
                {                    
                    //订单已生成，预结算信息随之失效
                    Session.Remove("GIFTSHOP_SHOPPING_ORDER_PREPAYINFO");
                    return true;
                }
                else
                {
                    errorInfo = message;
                    return false;
                }

            }
            catch (Exception ex)
            {
                // Exceptions from order creation become a failed reply made of the prefix text and
                // the exception message.
                errorInfo = "执行处理时发生异常：" + ex.Message;
                return false;
            }
        }
        #endregion
    }
}
