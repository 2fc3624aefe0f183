/*
 * Registers a customer from a form post. It goes on only when the Referer contains
 * "/admin/entry.aspx" and both company name and site URL are given. A customer already matched by
 * name and URL is replaced only when its last update is over a day old: the old row and its shops
 * are deleted, then the new row is added; otherwise the reply is "error". New customers are added
 * directly. On success the reply is "ok|<id>|1".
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
using Dalrora.ProductStat.ClassLibrary;

namespace Dalrora.ProductStat
{
    public partial class post_customerinfo : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            // Lets a browser page from any origin read the response.
            Response.AddHeader("Access-Control-Allow-Origin", "*");

            var httprequest = System.Web.HttpContext.Current.Request.ServerVariables;
            string userip = httprequest["REMOTE_ADDR"];

            string refurl = Request.UrlReferrer == null ? string.Empty : Request.UrlReferrer.ToString().ToLower();

            // Requests from any other referring page end here with an empty response.
            if (refurl.IndexOf("/admin/entry.aspx") == -1)
            {
                return;
            }
            

            CustomerInfo customer = new CustomerInfo();



            // A missing form field gives null, which the getter turns into "".
            customer.Product_Type = Request.Form["productType"];
            customer.Customer_Name = Request.Form["companyName"];
            customer.Customer_Phone = Request.Form["companyPhone"];
            customer.Customer_SiteUrl = Request.Form["companySiteUrl"];


            customer.Register_Date = DateTime.Now;
            customer.Last_Update_Date = DateTime.Now;

            //验证
            if (string.IsNullOrEmpty(customer.Customer_Name))
            {
                return;
            }
            if (string.IsNullOrEmpty(customer.Customer_SiteUrl))
            {
                return;
            }


            int rID = 0;
            string dataSource = "1"; //"1"表示非演示模块


            #region 写入数据

            try
            {

                Customer bizCustomer = new Customer();

                //检测是否存在,以客户域名
                if (bizCustomer.ExistsByNameAndHostUrl(customer.Customer_Name, customer.Customer_SiteUrl, out rID) == true)
                {

                    CustomerInfo customer1 = bizCustomer.GetEntity(rID);

                    DateTime now = DateTime.Now;
                    DateTime lastUpdateDate = customer1.Last_Update_Date;
                    TimeSpan ts = now - lastUpdateDate;
                    // For example, a last update 30 hours ago gives 1.25 days and the record is
                    // replaced; 10 hours ago gives about 0.42 and the reply is "error".
                    if (ts.TotalDays > 1)
                    {

                        string errorMsg1;
                        // If Delete returns false, nothing is added and rID still holds the
                        // existing ID, so the reply is "ok" with that old ID.
                        if (bizCustomer.Delete(rID, out errorMsg1) == true)
                        {
                            CustomerShop bizCustomerShop = new CustomerShop();
                            // The result is ignored; a customer with no shops also gives false
                            // here.
                            bizCustomerShop.DeleteByCustomerID(rID, out errorMsg1);


                            string errorMsg;
                            // On success rID is overwritten with the ID of the new row.
                            if (bizCustomer.Add(customer, out rID, out errorMsg) == false)
                            {
                                throw new Exception("添加失败！");
                            }
                        }

                    }
                    else
                    {
                        Response.Write("error");
                        // Response.End stops the request by throwing ThreadAbortException, which
                        // the catch filter lets pass, so "error" is not written twice.
                        Response.End();
                        return;
                    }


                }
                else
                {

                    string errorMsg;
                    if (bizCustomer.Add(customer, out rID, out errorMsg) == false)
                    {
                        throw new Exception("添加失败！");
                    }

                }
                #endregion


            }
            catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException)) //Response.End() 的中止不算错误
            {
                //网站提示错误!
                Response.Write("error");
                // Ends the request here, so the "ok" reply below is not sent after an error.
                Response.End();
            }

            // For example, a new customer with ID 42 gives "ok|42|1".
            Response.Write("ok|" + rID.ToString() + "|" + dataSource);
            Response.End();
            
        }
    }
}
