/*
 * Shows one locally stored product. It loads the product named by itemID and bumps its hit count.
 * It then sets productCodeExistsInShop when the product's own code matches a charge item of
 * product type. A request carrying any act value returns at once without loading anything.
 */
using System;
using System.Web.UI;
using PRINENOR.Modules.Portal.Core.Business.Commodity;
using PRINENOR.Modules.Portal.Core.Models.Commodity;
using PRINENOR.BizComponents.SystemBasic.Entities.Enums;

namespace PRINENOR.Modules.Portal.TemplateBase.Pages
{
    /// <summary>
    /// 显示商品内容的页面
    /// </summary>
    public class Item_View_FromLocal : BasePage
    {
        public ProductInfo productInfo = new ProductInfo();
        public Product product = new Product();

        public bool productCodeExistsInShop = false;
        private int productID;
        protected void Page_Load(object sender, EventArgs e)
        {
            //屏蔽限时抢购的相关操作
            string act = Request.QueryString["act"];
            // On this early return, productInfo stays the empty ProductInfo created with the
            // field.
            if (!string.IsNullOrEmpty(act))
            {
                return;
            }
            productID = context.GetIntFromQueryString("itemID");
            if (productID == -1)
            {
                Response.Write("参数[itemID]的值无效！");
                Response.End();
            }
            if (!Page.IsPostBack)
            {
                productInfo = product.GetEntity(productID, true);

                if (productInfo == null || productInfo.Product_ID == 0)
                {
                    Response.Write("该商品不存在或已删除！");
                    Response.End();
                }
                // A failure to update the hit count is swallowed so that the product still
                // displays.
                try
                {
                    product.UpdateHits(productID);
                }
                catch
                {
                }
                //根据自有编码匹配商城商品中自由编码的关系
                //根据本地自有编码查询商城商品编码
                if (!String.IsNullOrEmpty(productInfo.Product_Code))
                {
                    PRINENOR.BizComponents.SystemBasic.Entities.Models.ChargeItemInfo model = PRINENOR.BizComponents.SystemBasic.DataInterface.ChargeItem.GetEntityByItemCode(productInfo.Product_Code);
                    // A match needs a found record with a nonzero RID whose Item_Type equals the
                    // PRODUCT enum value written as a decimal string.
                    if (model != null && model.RID != 0 && model.Item_Type == ((int)PRINENOR.BizComponents.SystemBasic.Entities.Enums.ChargeItem.ItemType.PRODUCT).ToString("d"))
                    {
                        productCodeExistsInShop = true;
                    }
                    else
                    {
                        productCodeExistsInShop = false;
                    }
                }
            }
        }

    }
}
