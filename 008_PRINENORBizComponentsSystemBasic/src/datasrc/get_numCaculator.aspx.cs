/*
 * An admin edit page whose Page_Load does nothing, so any server-side behavior comes from the base
 * page it inherits.
 */
using System;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace PRINENOR.BizComponents.SystemBasic.WebDataSrc.datasrc
{
    public class get_numCaculator : PRINENOR.FX.WebBase.BasePage_Admin_Edit
    {
        protected HtmlForm Form1;

        private void Page_Load(object sender, System.EventArgs e)
        {

        }
    }
}
