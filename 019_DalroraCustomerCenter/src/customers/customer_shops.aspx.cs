/*
 * Lists the shops of one customer in a DataGrid, highest RID first. The customer ID comes from the
 * customerid query string, and the grid is bound only on the first request.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

using Dalrora.CustomerCenter.ClassLibrary.Business;
using Dalrora.CustomerCenter.ClassLibrary;
using PRINENOR.Utils;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;

namespace Dalrora.CustomerCenter.customers
{
    public class customer_shops : System.Web.UI.Page
    {
        private string customerID;
        protected HtmlForm form1;
        protected DataGrid myDataGrid;
        CustomerShop shop = new CustomerShop();
        protected void Page_Load(object sender, EventArgs e)
        {
            customerID = Request.QueryString["customerid"];

            if (!Page.IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            int id;
            // A missing or non-numeric ID leaves id at 0, so the filter becomes "Customer_ID=0";
            // only the parsed integer is placed in the SQL text.
            int.TryParse(customerID, out id);
            DataTable dt = shop.GetDataList("Customer_ID=" + id, "RID DESC");

            myDataGrid.DataSource = dt.DefaultView;
            myDataGrid.DataBind();
        }
    }
}
