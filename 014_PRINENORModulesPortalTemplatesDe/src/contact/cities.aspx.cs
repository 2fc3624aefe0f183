/*
 * Loads every shop whose Status is DictDataStatus.Normal into shopList, sorted by City_InputCode
 * ascending, and stores its size in shopCount for the page markup to read. This runs on every
 * request, postbacks included.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.Modules.Portal.Templates.Default.Mobile.WebBase;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;
using PRINENOR.BizComponents.CommonEntities.Enums;
using System.Collections.Generic;

namespace PRINENOR.Modules.Portal.Templates.Default.Mobile.contact
{
    public class cities : PRINENOR.Modules.Portal.Templates.Default.Mobile.WebBase.BasePage
    {
        protected List<ShopInfo> shopList;
        public int shopCount = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // ToString("d") formats the enum as its integer value, so the filter is
            // Status='<number>' rather than the enum name.
            shopList = PRINENOR.BizComponents.SystemBasic.DataInterface.Shop.GetList("Status='" + PRINENOR.BizComponents.CommonEntities.Enums.DictDataStatus.Normal.ToString("d") + "'", "City_InputCode ASC");
            shopCount = shopList.Count;
        }
    }
}
