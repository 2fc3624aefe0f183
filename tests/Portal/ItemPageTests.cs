/*
 * Checks the portal product pages for both sources: local products with their categories, and shop
 * charge items filed under path-coded categories. NewProductCategory and NewProduct write through
 * the portal business classes and assert success. ListPart cuts each list page at the items list,
 * so only the page's own list is searched. Each test then fetches list and view pages anonymously,
 * checks which records appear, and checks the refusals for unknown IDs.
 */
using System;
using System.Collections.Generic;
using Enterprise.Tests.Support;
using PRINENOR.Modules.Portal.Core.Business.Commodity;
using PRINENOR.Modules.Portal.Core.Models.Commodity;
using Xunit;
using static Enterprise.Tests.UPMS.Upms;

namespace Enterprise.Tests.Portal
{
    /// <summary>Job 3: items.aspx and item_view.aspx dispatch on PRODUCT_DATAFROM; local products and shop charge items by category, and their views.</summary>
    public class ItemPageTests : PortalWeb
    {
        private int NewProductCategory(string name, int parentID)
        {
            int id; string err;
            // Add reports failure through its bool and err. Passing err as the assertion message
            // shows the reason whenever it fails.
            Assert.True(new ProductCategory().Add(new ProductCategoryInfo { Category_Name = name, Parent_ID = parentID }, out id, out err), err);
            return id;
        }

        private int NewProduct(string name, int categoryID, string status = "2", string code = "")
        {
            string err;
            // Status defaults to 2, the value the listed product uses. The hidden product passes 1
            // instead.
            ProductInfo product = new ProductInfo { Product_Name = name, Product_Code = code, ProductCategory_ID = categoryID, Price = 12.5M, Status = status, Create_Date = DateTime.Now };
            // A cover image is attached so the view page's img tag can be checked against this
            // path.
            product.ImageList.Add(new ProductImageInfo { Product_Image = "/resources/portal/product/" + name + ".jpg", Is_Cover = "1", Upload_Date = DateTime.Now });
            Assert.True(new Product().Add(product, new List<string>(), new List<int>(), out err), err);
            // Add gives no ID back here, so the new row is looked up by its name.
            return Convert.ToInt32(Scalar("SELECT Product_ID FROM va_Portal_Products WHERE Product_Name=@p0", name));
        }

        //The page's own list, without the top-X list of all items below it
        private static string ListPart(string html)
        {
            // If the marker is absent, IndexOf returns -1 and Substring throws, so a page without
            // that list fails the test.
            return Text(html.Substring(0, html.IndexOf("<ul class=\"items\">")));
        }

        [Fact]
        public void LocalProductsAreListedByCategoryAndViewedThroughTheDispatchers()
        {
            int parent = NewProductCategory("大类" + Tag, 0);
            int child = NewProductCategory("小类" + Tag, parent);
            // The product code equals the code of the charge item created below. The view's
            // in-shop purchase line is checked for this product.
            int shown = NewProduct("上架" + Tag, child, "2", "P" + Tag);
            NewProduct("下架" + Tag, child, "1");
            NewProduct("别处" + Tag, NewProductCategory("别类" + Tag, 0));
            NewChargeItem("P" + Tag, "门店商品" + Tag, "none");

            using (WebClientSession s = new WebClientSession())
            {
                // Listing the parent must include products from its child category. It must leave
                // out both the status-1 product and the product in another category.
                string list = ListPart(s.Get("portal/items.aspx?categoryID=" + parent));
                Assert.Contains("位置：大类" + Tag, list);
                Assert.Contains("上架" + Tag, list);
                Assert.DoesNotContain("下架" + Tag, list);
                Assert.DoesNotContain("别处" + Tag, list);

                string view = s.Get("portal/item_view.aspx?itemID=" + shown);
                Assert.Contains("<h1>上架" + Tag + "</h1>", view);
                Assert.Contains("<img src=\"/resources/portal/product/上架" + Tag + ".jpg\"", view);
                Assert.Contains("该商品可在门店购买", view);
                // A single view raises Hit_Count to 1.
                Assert.Equal(1, Convert.ToInt32(Scalar("SELECT Hit_Count FROM va_Portal_Products WHERE Product_ID=" + shown)));

                // The local list and view pages are also called directly, each with an ID that has
                // no row.
                Assert.Equal("该分类不存在或已经删除！", s.Get("portal/item_list_fromLocal.aspx?categoryID=987654"));
                Assert.Equal("该商品不存在或已删除！", s.Get("portal/item_view_fromLocal.aspx?itemID=987654"));
            }
        }

        [Fact]
        public void ShopItemsAreListedByCategoryAndViewed()
        {
            string root = "R" + Tag, leaf = "R" + Tag + "01";
            // Shop categories carry their ancestry as a |-delimited path. The root's path is |R…|
            // and the leaf's is |R…|R…01|, so the leaf's path begins with the root's.
            NewChargeItemCategory(root, "项目大类" + Tag, "|" + root + "|", "0");
            NewChargeItemCategory(leaf, "项目小类" + Tag, "|" + root + "|" + leaf + "|", "1");
            int inLeaf = NewChargeItem("I" + Tag + "1", "护理" + Tag, leaf);
            NewChargeItem("I" + Tag + "2", "按摩" + Tag, root);
            // The extra arguments set the unpublished item and the system item apart, and the list
            // must hide both.
            NewChargeItem("I" + Tag + "3", "未发布" + Tag, leaf, "1", "0");
            NewChargeItem("I" + Tag + "4", "系统项" + Tag, leaf, "1", "1", "3");
            // No category X… is created in this test. The item filed under it must not show under
            // the root.
            NewChargeItem("I" + Tag + "5", "别类项" + Tag, "X" + Tag);
            // a category whose code holds the root's code is not under the root
            NewChargeItemCategory("Y" + root, "相似类" + Tag, "|Y" + root + "|", "1");
            NewChargeItem("I" + Tag + "6", "相似类项" + Tag, "Y" + root);

            using (WebClientSession s = new WebClientSession())
            {
                // The root's list includes the item filed directly under the root and the item in
                // its leaf.
                string all = ListPart(s.Get("portal/item_list_fromShop.aspx?categoryID=" + root));
                Assert.Contains("分类：项目大类" + Tag, all);
                Assert.Contains("护理" + Tag, all);
                Assert.Contains("按摩" + Tag, all);
                Assert.DoesNotContain("未发布" + Tag, all);
                Assert.DoesNotContain("系统项" + Tag, all);
                Assert.DoesNotContain("别类项" + Tag, all);
                Assert.DoesNotContain("相似类项" + Tag, all);

                // The leaf's list shows only its own item and leaves out the root's item.
                string leafOnly = ListPart(s.Get("portal/item_list_fromShop.aspx?categoryID=" + leaf));
                Assert.Contains("护理" + Tag, leafOnly);
                Assert.DoesNotContain("按摩" + Tag, leafOnly);

                string view = s.Get("portal/item_view_fromShop.aspx?itemID=" + inLeaf);
                Assert.Contains("<h1>护理" + Tag + "</h1>", view);
                // A shop item's view links to city selection with its item code, which is where
                // the appointment flow starts.
                Assert.Contains("appointment_select_city.aspx?itemcode=I" + Tag + "1", view);
                Assert.Equal("该项目不存在或已删除！", s.Get("portal/item_view_fromShop.aspx?itemID=987654"));
            }
        }
    }
}
