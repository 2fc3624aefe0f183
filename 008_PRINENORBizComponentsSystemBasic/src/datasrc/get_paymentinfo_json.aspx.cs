/*
 * Returns one payment type as JSON. Page_Load trims the paytypeCode query value, LoadData fetches
 * the entity and serializes all of it with JSONHelper, and any exception in that step makes the
 * response the text error.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using PRINENOR.Utils;
using PRINENOR.BizComponents.SystemBasic.DataInterface;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;

namespace PRINENOR.BizComponents.SystemBasic.WebDataSrc.datasrc
{
    public class get_paymentinfo_json : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // paytypeCode must be present. Trim on a missing value throws before the try block.
            string itemCode = this.Request.QueryString["paytypeCode"].Trim();

            string result = string.Empty;
            try
            {
                result = this.LoadData(itemCode);
            }
            catch (Exception)
            {
                this.Response.Write("error");
                this.Response.End();
            }

            this.Response.Write(result);
            this.Response.End();
        }

        #region 私有方法
        /// <summary>
        /// 加载数据
        /// </summary>
        private string LoadData(string payType_Code)
        {
            PaymentInfo entity = null;
            entity = Payment.GetEntity(payType_Code);

            // An empty PayType_Code counts as not found and gives an empty body.
            if (string.IsNullOrEmpty(entity.PayType_Code))
            {
                return "";
            }

            // Here the field names and formats are whatever JSONHelper produces for the entity,
            // not a fixed hand-built list.
            return PRINENOR.Utils.JSONHelper.ToJson(entity);
        }
        #endregion
    }
}
