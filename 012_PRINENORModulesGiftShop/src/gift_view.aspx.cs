/*
 * Detail page for one gift. On the first load it fetches the shop record by the shopgiftid query
 * value, then fetches the gift dictionary entry by that record's item code. Both are left in
 * public fields for the markup, and the request ends with a not-found message if either is
 * missing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRINENOR.Utils;
using PRINENOR.Modules.Membershop.Core.Models.GiftShop;
using PRINENOR.Modules.Membershop.Core.Business.GiftShop;

//礼品详情
namespace PRINENOR.Modules.GiftShop
{
    public class gift_view : ClassLibrary.BasePage
    {
        #region 变量定义
        public PRINENOR.BizComponents.SystemBasic.Entities.Models.GiftInfo giftDictInfo;
        /// <summary>
        /// Starts as an empty entity, so markup that reads it on a postback finds default values
        /// instead of null.
        /// </summary>
        public GiftInfo giftInfo = new GiftInfo();
        Gift gift = new Gift();

        int RID;

        protected HtmlForm form1;
        #endregion

        #region 事件处理
        protected void Page_Load(object sender, EventArgs e)
        {
            //获取传参数            
            RID = context.GetIntFromQueryString("shopgiftid");

            if (!Page.IsPostBack)
            {
                giftInfo = gift.GetEntity(RID);
                if (giftInfo.RID == 0) { Response.Write("该记录不存在或已经删除!"); Response.End(); }
                
                giftDictInfo = PRINENOR.BizComponents.SystemBasic.DataInterface.Gift.GetEntityByCode(giftInfo.Item_Code);
                if (giftDictInfo == null || giftDictInfo.RID == 0) { Response.Write("该记录不存在或已经删除!"); Response.End(); }
            }          
        }
        #endregion       
    }
}
