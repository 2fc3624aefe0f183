/*
 * Admin page that lists all customers in a DataGrid, highest RID first, with edit, cancel and
 * delete commands. Page_Load sends visitors without the login session entry to login.aspx. It
 * binds the grid only on the first load, and each command handler sets EditItemIndex and rebinds.
 * Deleting removes the customer's shops before the customer record, and each row's delete button
 * gets a confirm prompt.
 */
using System;
using System.Data;
using System.Web.UI.WebControls; 

using Dalrora.CustomerCenter.ClassLibrary.Business;
using Dalrora.CustomerCenter.ClassLibrary;
using PRINENOR.Utils;

using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;

namespace Dalrora.CustomerCenter.customers
{
    public class customer_editlist : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected DataGrid myDataGrid;

        Customer customer = new Customer();
        protected void Page_Load(object sender, EventArgs e)
        {
            // login.aspx sets this entry after a correct password. Redirect with true ends the
            // response, so nothing below runs for a visitor without it.
            if (Session["DALRORA"] == null)
            {
                Response.Redirect("login.aspx", true);
            }

            if (!Page.IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            // An empty filter means no WHERE clause is added.
            DataTable dt = customer.GetDataList("", "RID DESC");

            myDataGrid.DataSource = dt.DefaultView;
            // DataKeys then holds each row's RID by row index, which the delete and item-created
            // handlers read.
            myDataGrid.DataKeyField = "RID";
            myDataGrid.DataBind();
        }

        public void myDataGrid_OnEditCommand(Object sender, DataGridCommandEventArgs e)
        {
            myDataGrid.EditItemIndex = e.Item.ItemIndex;
            BindData();
        }

        public void myDataGrid_OnCancelCommand(Object sender, DataGridCommandEventArgs e)
        {
            myDataGrid.EditItemIndex = -1;
            BindData();
        }

        public void myDataGrid_OnDeleteCommand(Object sender, DataGridCommandEventArgs e)
        {
            int rid = (int)myDataGrid.DataKeys[e.Item.ItemIndex];

            try
            {
                string errMsg = null;

                // Shops are removed first, using the customer's RID as their Customer_ID, and then
                // the customer itself is deleted.
                new CustomerShop().DeleteByCustomerID(rid, out errMsg);
                customer.Delete(rid, out errMsg);

                myDataGrid.EditItemIndex = -1;
                BindData();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        public void myDataGrid_OnItemCreated(Object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item ||
              e.Item.ItemType == ListItemType.AlternatingItem ||
              e.Item.ItemType == ListItemType.EditItem
              )
            {
                //取主键值
                int rid = (int)myDataGrid.DataKeys[e.Item.ItemIndex];

                // Expects the delete button to be the first control of the first cell. The confirm
                // returns false when the user cancels, which stops the postback.
                Button delButton = (Button)e.Item.Cells[0].Controls[0];

                delButton.Attributes.Add("onclick", "return confirm('确认要删除么？');");
            }
        }
    }
}
