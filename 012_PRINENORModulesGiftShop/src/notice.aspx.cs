/*
 * Reads the gift shop notice text from the business configuration table when the page loads and
 * keeps it in the public content field.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.FX.Core.Config;

namespace PRINENOR.Modules.GiftShop
{
    public partial class notice : PRINENOR.Modules.GiftShop.ClassLibrary.BasePage
    {
        /// <summary>
        /// Public so that code outside the class, such as page markup, can read the loaded text.
        /// </summary>
        public string content;
        protected void Page_Load(object sender, EventArgs e)
        {
            content = string.Empty;
            var dt = SystemConfig.BizConfig2.GetConfigItemDataList();
            content=GetConfigValue(dt,"GIFTSHOP_NOTICE");
        }

        private string GetConfigValue(DataTable dtbConfigData, string key)
        {
            // Filters rows whose ConfigKey equals key; if no row matches, indexing [0] throws
            // instead of returning an empty string.
            return dtbConfigData.Select("ConfigKey='" + key + "'")[0]["ConfigValue"].ToString();
        }
    }
}
