/*
 * Lists enabled shops, narrowed to one city when cityCode is given, and binds them to the rpMain
 * repeater. When exactly one shop matches, it skips the list and redirects to appointment.aspx
 * with that shop code and the incoming itemcode.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.BizComponents.CommonEntities;
using PRINENOR.Utils;
using Enums = PRINENOR.BizComponents.CommonEntities.Enums;

namespace PRINENOR.Modules.Portal.TemplateBase.Pages
{
    public partial class Appointment_Select_Shop : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The city code passes through SecurityHelper.FiltrateSqlInjectionCharacters before it
            // is placed in the filter text.
            string cityCode = SecurityHelper.FiltrateSqlInjectionCharacters(context.GetStringFromQueryString("cityCode"));

            string queryCondit = "Status='" + ((int)Enums.DictDataStatus.Enabled).ToString("d") + "'";

            // An empty city code leaves the filter at enabled status only, so all enabled shops
            // are listed.
            if (!String.IsNullOrEmpty(cityCode))
            {
                queryCondit += " AND City_Code='" + cityCode + "'";
            }

            System.Data.DataTable dt = BizComponents.SystemBasic.DataInterface.Shop.GetDataList(queryCondit, "Shop_Code ASC");

            // Binding is skipped if the page has no control named rpMain.
            System.Web.UI.WebControls.Repeater rpMain = this.FindControl("rpMain") as System.Web.UI.WebControls.Repeater;
            if (rpMain != null)
            {
                rpMain.DataSource = dt;
                rpMain.DataBind();
            }

            // Zero or several rows keep the list on screen. A single row redirects, and
            // endResponse true stops this page.
            if (dt.Rows.Count == 1)
            {
                string shopCode = dt.Rows[0]["Shop_Code"].ToString();
                string itemCode = Request.QueryString["itemcode"];
                Response.Redirect("appointment.aspx?shopcode=" + shopCode + "&itemcode=" + itemCode, true);
            }
        }
    }
}
