/*
 * Page_Load is empty, so this code-behind adds no behavior beyond what ClassLibrary.BasePage
 * supplies.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.Modules.Membershop.Core.Models.Shop;
using PRINENOR.Modules.Membershop.Core.Business.Shop;
using PRINENOR.FX.Core;
using PRINENOR.BizComponents.CommonEntities.Enums;
using PRINENOR.Modules.Membershop.Core.Models.GiftShop;

namespace PRINENOR.Modules.GiftShop
{
    public partial class settle_suc : ClassLibrary.BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {  
        }
    }
}
