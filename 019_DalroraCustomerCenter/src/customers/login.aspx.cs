/*
 * Single-password login page. A trimmed match against a fixed value stores the session entry that
 * customer_editlist checks and redirects there; any other input shows an error label.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Dalrora.CustomerCenter.customers
{
    public class login : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox txtPassword;
        protected Button btnLogin;
        protected Label lblNote;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            string pwd = txtPassword.Text.Trim();
            // The comparison is exact and case-sensitive, after leading and trailing spaces are
            // trimmed.
            if (pwd == "<login-password>")
            {
                Session["DALRORA"] = "vendor.example";
                Response.Redirect("customer_editlist.aspx", true);
            }
            else
            {
                lblNote.Text = "密码错误！";
            }
        }
    }
}
