/*
 * Lists the normal-status shops of one city, chosen by the cityCode query parameter. Page_Load
 * rejects an empty parameter. On the first request, FindCityCode matches the parameter against
 * shop city codes ignoring case, and the stored spelling of the code is used to query the shop
 * table. The result is bound to the rpMain repeater, or lblHidden gets a no-data message when
 * nothing is found.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.BizComponents.CommonEntities.Enums;
using PRINENOR.BizComponents.SystemBasic.DataInterface;
using PRINENOR.BizComponents.SystemBasic.Entities;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;
using PRINENOR.Modules.Portal.Templates.Default.Mobile.WebBase;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.Templates.Default.Mobile.contact
{
    public class city_shops : PRINENOR.Modules.Portal.Templates.Default.Mobile.WebBase.BasePage
    {
        protected HtmlForm Form1;
        protected Repeater rpMain;
        protected Label lblHidden;

        private void Page_Load(object sender, EventArgs e)
        {
            string cityCode = SecurityHelper.FiltrateSqlInjectionCharacters(Request.QueryString["cityCode"]);
            // An empty or missing parameter writes an error and Response.End stops the request, so
            // nothing below runs.
            if (string.IsNullOrEmpty(cityCode))
            {
                Response.Write("参数[cityCode]的值无效！");
                Response.End();
            }

            if (!Page.IsPostBack)
            {
                string normalStatus = "Status='" + PRINENOR.BizComponents.CommonEntities.Enums.DictDataStatus.Normal.ToString("d") + "'";
                // Null when no normal shop belongs to this city; then no table query is made and
                // the no-data message is shown.
                string matchedCityCode = FindCityCode(normalStatus, cityCode);

                DataTable shopList = null;
                if (matchedCityCode != null)
                {
                    // Uses the code as stored, not as requested. A request for "bj" that matched a
                    // stored "BJ" queries City_Code='BJ'.
                    string condit = normalStatus + " AND City_Code='" + matchedCityCode + "'";
                    shopList = PRINENOR.BizComponents.SystemBasic.DataInterface.Shop.GetDataList(condit, "Shop_Code ASC");
                }

                // The repeater is found by ID. If it is not found, neither the data binding nor
                // the no-data message happens.
                Repeater rpMain = this.FindControl("rpMain") as Repeater;
                if (rpMain != null)
                {
                    if (shopList != null && shopList.Rows.Count > 0)
                    {
                        rpMain.DataSource = shopList;
                        rpMain.DataBind();
                    }
                    else
                    {
                        Label lblHidden = this.FindControl("lblHidden") as Label;
                        if (lblHidden != null)
                        {
                            lblHidden.Text = "<div class='nodata'>暂无数据.</div>";
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Returns the City_Code of the first shop, in Shop_Code order, whose code equals cityCode
        /// ignoring case. Shops with an empty city code are skipped. Null is returned when nothing
        /// matches or the list is null.
        /// </summary>
        private static string FindCityCode(string normalStatus, string cityCode)
        {
            var shops = PRINENOR.BizComponents.SystemBasic.DataInterface.Shop.GetList(normalStatus, "Shop_Code ASC");
            if (shops != null)
            {
                foreach (ShopInfo info in shops)
                {
                    if (!string.IsNullOrEmpty(info.City_Code) && string.Equals(info.City_Code, cityCode, StringComparison.OrdinalIgnoreCase))
                    {
                        return info.City_Code;
                    }
                }
            }
            return null;
        }
    }
}
