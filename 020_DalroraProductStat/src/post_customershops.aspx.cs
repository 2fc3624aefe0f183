/*
 * Saves a batch of shops for one customer, identified by the customerid query-string value. The
 * shop names, phones and addresses arrive as three parallel '|'-separated form fields, and entries
 * with an empty name are dropped. The shops are written with AddBatchlly only after the customer
 * is found. The reply is "ok", or "error" on any failure inside the try; a request with nothing to
 * save gets an empty response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Dalrora.ProductStat.ClassLibrary.Model;
using Dalrora.ProductStat.ClassLibrary.Business;
using System.Collections.Generic;

namespace Dalrora.ProductStat
{
    public partial class post_customershops : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.AddHeader("Access-Control-Allow-Origin", "*");


            List<CustomerShopInfo> shopList = new List<CustomerShopInfo>();



            string customerid = System.Web.HttpContext.Current.Request.QueryString["customerid"];
            if (string.IsNullOrEmpty(customerid))
            {
                return;
            }

            string shops = System.Web.HttpContext.Current.Request.Form["shops"];


            // For example, names "A||B", phones "1|2|3" and addresses "x|y|z" give three entries,
            // and the empty middle name is dropped.
            string shopNames = System.Web.HttpContext.Current.Request.Form["shopName"];
            string shopPhones = System.Web.HttpContext.Current.Request.Form["shopPhone"];
            string shopAddresss = System.Web.HttpContext.Current.Request.Form["shopAddress"];


            if (string.IsNullOrEmpty(shopNames))
            {
                return;
            }

            string[] shopNameArray = shopNames.Split(new char[] { '|' });
            // shopPhone and shopAddress must be present whenever shopName is, with at least as
            // many items as there are names; otherwise these lines or the indexing below throw
            // outside the try.
            string[] shopPhoneArray = shopPhones.Split(new char[] { '|' });
            string[] shopAddressArray = shopAddresss.Split(new char[] { '|' });

            CustomerShopInfo entity = null;

            for (int i = 0; i < shopNameArray.Length; i++)
            {

                string shopName = shopNameArray[i];
                string shopPhone = shopPhoneArray[i];
                string shopAddress = shopAddressArray[i];

                entity = new CustomerShopInfo();


                // A non-numeric customerid makes int.Parse throw here, outside the try.
                entity.Customer_ID = int.Parse(customerid);
                entity.Shop_Name = shopName;
                entity.Shop_Phone = shopPhone;
                entity.Shop_Address = shopAddress;

                if (!string.IsNullOrEmpty(entity.Shop_Name))
                {
                    shopList.Add(entity);
                }


            }


            // Nothing to save, so the request ends with an empty response.
            if (shopList.Count == 0)
            {
                return;
            }

            #region 写入数据

            try
            {

                Customer bizCustomer = new Customer();
                CustomerShop bizCustomerShop = new CustomerShop();

                CustomerInfo customer = bizCustomer.GetEntity(int.Parse(customerid));
                // Both null and an entity with RID 0 are treated as an unknown customer.
                if (customer == null || customer.RID == 0)
                {
                    throw new Exception("客户ID(" + customerid + ")不存在！");
                }

                string errorMsg;
                // Every kept shop is handed over in one call.
                if (bizCustomerShop.AddBatchlly(shopList, out errorMsg) == false)
                {
                    throw new Exception("添加失败！");
                }
                #endregion



            }
            catch (Exception)
            {
                //主机提示错误!
                Response.Write("error");
                Response.End();
            }



            Response.Write("ok");

            Response.End();

             
        }
    }
}
