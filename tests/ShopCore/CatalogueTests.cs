/*
 * Tests the shop catalogue. It covers brands with unique names and the product category tree with
 * its path, level and leaf flag. It also covers product types with their brand links, attributes
 * and values, and products with their images, SKUs, tags, related products and files. The last
 * test covers tag membership and paging products by category. Helpers create brands, categories
 * and products and return their IDs. Checks on link tables use direct COUNT queries through Count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web.UI.WebControls;
using BrandInfo = PRINENOR.Modules.Portal.Core.Models.Commodity.BrandInfo;
using ProductCategoryInfo = PRINENOR.Modules.Portal.Core.Models.Commodity.ProductCategoryInfo;
using PRINENOR.Modules.Shop.Core.Business.Commodity;
using PRINENOR.Modules.Shop.Core.Models.Commodity;
using Xunit;

namespace Enterprise.Tests.ShopCore
{
    /// <summary>017 catalogue: brands, the product category tree, product types, products, tags, query by category.</summary>
    public class CatalogueTests : ShopTestBase
    {
        /// <summary>
        /// Brand.Add returns the new ID through its out parameter.
        /// </summary>
        private int AddBrand(string name)
        {
            int brandID;
            string err;
            Assert.True(new Brand().Add(new BrandInfo { Brand_Name = name, Status = "1" }, out brandID, out err), err);
            return brandID;
        }

        private int AddCategory(ProductCategory bus, string name, int parentID)
        {
            int id;
            string err;
            Assert.True(bus.Add(new ProductCategoryInfo { Category_Name = name, Parent_ID = parentID, Is_ShowInHomepage = "1" }, out id, out err), err);
            return id;
        }

        /// <summary>
        /// Each product here has two SKUs and one image per extra argument. Product.Add does not
        /// return the ID, so it is read back by Product_Code.
        /// </summary>
        private int AddProduct(string code, int categoryID, List<string> tags, List<int> related, params string[] images)
        {
            ProductInfo p = new ProductInfo { Create_Date = DateTime.Now, Product_Code = code, Product_Name = "商品" + code, ProductCategory_ID = categoryID, Price = 99.5m, Stock_Count = 10, Weight = 500, Status = "1", Is_Has_SKU = "1" };
            foreach (string img in images)
                p.ImageList.Add(new ProductImageInfo { Product_Image = img, Is_Cover = "0", Upload_Date = DateTime.Now });
            p.SKUList.Add(new SKUInfo { SKU = code + "-红", SKU_Content = "颜色:红", Stock = 4, Sale_Price = 99.5m });
            p.SKUList.Add(new SKUInfo { SKU = code + "-蓝", SKU_Content = "颜色:蓝", Stock = 6, Sale_Price = 109m });
            string err;
            Assert.True(new Product().Add(p, tags, related, out err), err);
            return Convert.ToInt32(new Product().GetDataList("Product_Code='" + code + "'", "Product_ID").Rows[0]["Product_ID"]);
        }

        [Fact]
        public void BrandsAreAddedUpdatedAndDeletedWithUniqueNames()
        {
            Brand bus = new Brand();
            int id = AddBrand("品牌" + Tag);
            int id2;
            string err;
            // A second brand with the same name fails with the already-exists message.
            Assert.False(bus.Add(new BrandInfo { Brand_Name = "品牌" + Tag }, out id2, out err));
            Assert.Contains("已经存在", err);

            BrandInfo b = bus.GetEntity(id);
            b.Brand_Desc = "说明" + Tag;
            // Update takes the previous name; passing the current one, a description-only change
            // succeeds.
            Assert.True(bus.Update(b, b.Brand_Name, out err), err);
            Assert.Equal("说明" + Tag, bus.GetEntity(id).Brand_Desc);

            Assert.True(bus.Delete(id, out err), err);
            Assert.False(bus.ExistsByID(id));
        }

        [Fact]
        public void CategoryTreeKeepsPathLevelAndLeafFlagThroughTheProcedures()
        {
            ProductCategory bus = new ProductCategory();
            int a = AddCategory(bus, "甲" + Tag, 0);
            int b = AddCategory(bus, "乙" + Tag, 0);
            int c = AddCategory(bus, "丙" + Tag, a);

            ProductCategoryInfo ci = bus.GetEntity(c);
            // Path, level and leaf flag follow the same scheme as the article tree: c under a
            // gives "|a|c|", level 2 and leaf 1.
            Assert.Equal("|" + a + "|" + c + "|", ci.Category_Path);
            Assert.Equal(2, ci.Category_Level);
            Assert.Equal(1, ci.IsLastNode);
            Assert.Equal("1", ci.Is_ShowInHomepage);
            Assert.Equal(0, bus.GetEntity(a).IsLastNode);

            string err;
            // A category with a child can neither be deleted nor moved under another parent.
            Assert.False(bus.Delete(a, out err));
            Assert.Contains("不是末级分类", err);
            Assert.False(bus.Update(bus.GetEntity(a), b, "甲" + Tag, out err));

            // the leaf moves from a to b
            ci.Parent_ID = b;
            // Given old parent a, Update rewrites c's path to "|b|c|", makes a a leaf again and
            // clears b's leaf flag.
            Assert.True(bus.Update(ci, a, ci.Category_Name, out err), err);
            ci = bus.GetEntity(c);
            Assert.Equal("|" + b + "|" + c + "|", ci.Category_Path);
            Assert.Equal(1, bus.GetEntity(a).IsLastNode);
            Assert.Equal(0, bus.GetEntity(b).IsLastNode);

            DropDownList ddl = new DropDownList();
            // The list starts with "全部" (value "0"), then the two roots, then c, indented under b.
            // Each item's value is the category ID.
            bus.GetDropdownList(ddl, bus.GetDataList("Category_ID IN (" + a + "," + b + "," + c + ")", "Category_ID"), "全部", "0");
            Assert.Equal(new[] { "全部", "甲" + Tag, "乙" + Tag, "　　　　├丙" + Tag }, new[] { ddl.Items[0].Text, ddl.Items[1].Text, ddl.Items[2].Text, ddl.Items[3].Text });
            Assert.Equal(c.ToString(), ddl.Items[3].Value);

            // a category holding products stays
            int p = AddProduct("C" + Tag, c, null, null);
            Assert.False(bus.Delete(c, out err));
            Assert.Contains("存在属于该分类的商品", err);
            Assert.True(new Product().Delete(p, out err), err);
            Assert.True(bus.Delete(c, out err), err);
            Assert.Equal(1, bus.GetEntity(b).IsLastNode);
            Assert.False(bus.ExistsByID(c));
        }

        [Fact]
        public void ProductTypesKeepTheirBrandsAttributesAndValues()
        {
            ProductType bus = new ProductType();
            int brand1 = AddBrand("甲牌" + Tag), brand2 = AddBrand("乙牌" + Tag);
            int typeID;
            string err;
            // Brand IDs go in as strings and come back as ints, in the same order, from
            // GetEntity(typeID, true).
            Assert.True(bus.Add(new ProductTypeInfo { Type_Name = "类型" + Tag, Status = "1" }, new List<string> { brand1.ToString(), brand2.ToString() }, out typeID, out err), err);
            Assert.Equal(new List<int> { brand1, brand2 }, bus.GetEntity(typeID, true).BrandIDs);

            // Update replaces the type's brand set, leaving only brand2.
            bus.Update(bus.GetEntity(typeID), new List<string> { brand2.ToString() }, "类型" + Tag, out err);
            Assert.Equal(new List<int> { brand2 }, bus.GetEntity(typeID, true).BrandIDs);

            AttributeInfo attr = new AttributeInfo { ProductType_ID = typeID, Attribute_Name = "颜色", UsageMode = "2", Value_Type = "1" };
            attr.Values.Add(new AttributeValueInfo { Value_Text = "红" });
            attr.Values.Add(new AttributeValueInfo { Value_Text = "蓝" });
            // An attribute is added with its two values. A second attribute with the same name in
            // the same type fails with the already-exists message.
            Assert.True(bus.AddAttribute(attr, out err), err);
            Assert.False(bus.AddAttribute(new AttributeInfo { ProductType_ID = typeID, Attribute_Name = "颜色", UsageMode = "2", Value_Type = "1" }, out err));
            Assert.Contains("已经存在", err);

            int attrID = Convert.ToInt32(bus.GetAttributeList(typeID, "", "Attribute_ID").Rows[0]["Attribute_ID"]);
            // Value texts are unique within an attribute: "绿" is added and "红" is refused, leaving
            // three values in both the table and the entity.
            Assert.True(bus.AddAttributeValue(new AttributeValueInfo { Attribute_ID = attrID, Value_Text = "绿" }, out err), err);
            Assert.False(bus.AddAttributeValue(new AttributeValueInfo { Attribute_ID = attrID, Value_Text = "红" }, out err));
            Assert.Equal(3, bus.GetAttributeValueDataList(attrID, "", "Value_ID").Rows.Count);
            Assert.Equal(3, bus.GetAttributeEntity(attrID, true).Values.Count);

            // DeleteAttribute also removes the attribute's values, and deleting the type removes
            // its brand links; both are checked by direct counts.
            Assert.True(bus.DeleteAttribute(attrID, out err), err);
            Assert.Equal(0, Count("SELECT COUNT(*) FROM va_Shop_AttributeValues WHERE Attribute_ID=" + attrID));
            Assert.True(bus.Delete(typeID, out err), err);
            Assert.Equal(0, Count("SELECT COUNT(*) FROM va_Shop_Brands_VS_ProductTypes WHERE ProductType_ID=" + typeID));
        }

        [Fact]
        public void ProductLifecycleKeepsTagsRelatedImagesSkusAndFiles()
        {
            Product bus = new Product();
            ProductTag tags = new ProductTag();
            string err;
            Assert.True(tags.Add(new ProductTagInfo { Tag_Name = "新品" + Tag }, out err), err);
            int tagID = tags.GetList("Tag_Name='新品" + Tag + "'", "Tag_ID")[0].Tag_ID;
            int other = AddProduct("R" + Tag, 0, null, null);
            // The product gets one tag, one related product and two images, plus the two SKUs from
            // the helper.
            int id = AddProduct("P" + Tag, 0, new List<string> { tagID.ToString() }, new List<int> { other }, "a" + Tag + ".jpg", "b" + Tag + ".jpg");

            // A second product with the same Product_Code fails with the same-code message.
            Assert.False(bus.Add(new ProductInfo { Product_Code = "P" + Tag, Create_Date = DateTime.Now }, null, null, out err));
            Assert.Contains("相同编码", err);

            ProductInfo p = bus.GetEntity(id, true, false, true);
            Assert.Equal(2, p.ImageList.Count);
            // SKU IDs come from the product ID and the SKU position: product 42 gets "42_1" and
            // "42_2".
            Assert.Equal(new[] { id + "_1", id + "_2" }, new[] { p.SKUList[0].SKU_ID, p.SKUList[1].SKU_ID });
            Assert.Equal(new List<int> { tagID }, bus.GetTagList(id));
            Assert.Equal(other, Convert.ToInt32(bus.GetRelatedProducts(id).Rows[0]["Product_ID"]));

            string file;
            // Setting the second image as cover copies its file name into Product_Image1.
            Assert.True(bus.SetCover(p.ImageList[1].RID, out file, out err), err);
            Assert.Equal("b" + Tag + ".jpg", bus.GetEntity(id).Product_Image1);
            Assert.True(bus.UpdateStatus(id.ToString(), "2"));
            Assert.True(bus.SetTag_Hot(id.ToString(), "1"));
            ProductInfo q = bus.GetEntity(id);
            Assert.Equal("2", q.Status);
            Assert.Equal("1", q.Is_Hot);

            // update: the tag and the related product go, one SKU stays
            q = bus.GetEntity(id, false, false, true);
            q.Product_Name = "改名" + Tag;
            // Update receives the old SKU list next to the new one, and the result holds only the
            // new SKU. Passing null for tags and related products removes both.
            List<SKUInfo> old = q.SKUList;
            q.SKUList = new List<SKUInfo> { new SKUInfo { SKU = "P" + Tag + "-黑", SKU_Content = "颜色:黑", Stock = 3, Sale_Price = 88m } };
            Assert.True(bus.Update(q, null, null, old, out err), err);
            q = bus.GetEntity(id, false, false, true);
            Assert.Equal("改名" + Tag, q.Product_Name);
            Assert.Single(q.SKUList);
            Assert.Empty(bus.GetTagList(id));
            Assert.Equal(0, bus.GetRelatedProducts(id).Rows.Count);

            // Delete is expected to remove the files under s, src and l and every row in the
            // images, SKUs and products tables; a second Delete fails with the not-found message.
            string[] files = { MakeFile("/resources/shop/commodity/product/s", "a" + Tag + ".jpg"), MakeFile("/resources/shop/commodity/product/src", "a" + Tag + ".jpg"), MakeFile("/resources/shop/commodity/product/l", "b" + Tag + ".jpg") };
            Assert.True(bus.Delete(id, out err), err);
            foreach (string f in files)
                Assert.False(File.Exists(f), f);
            Assert.Equal(0, Count("SELECT COUNT(*) FROM va_Shop_Product_Images WHERE Product_ID=" + id) + Count("SELECT COUNT(*) FROM va_Shop_SKUs WHERE Product_ID=" + id) + Count("SELECT COUNT(*) FROM va_Shop_Products WHERE Product_ID=" + id));
            Assert.False(bus.Delete(id, out err));
            Assert.Contains("不存在", err);
        }

        [Fact]
        public void TagsHoldProductsAndProductsAreQueriedByCategory()
        {
            ProductTag tags = new ProductTag();
            string err;
            Assert.True(tags.Add(new ProductTagInfo { Tag_Name = "热卖" + Tag }, out err), err);
            // Tag names are unique, so the repeated Add fails.
            Assert.False(tags.Add(new ProductTagInfo { Tag_Name = "热卖" + Tag }, out err));
            int tagID = tags.GetList("Tag_Name='热卖" + Tag + "'", "Tag_ID")[0].Tag_ID;

            int cat = AddCategory(new ProductCategory(), "类" + Tag, 0);
            int p1 = AddProduct("T1" + Tag, cat, null, null), p2 = AddProduct("T2" + Tag, cat, null, null);
            Assert.True(tags.AddProduct(tagID, p1, out err), err);
            Assert.True(tags.AddProduct(tagID, p2, out err), err);
            // The tag holds both products. After p1 is removed, page 1 of size 10 holds only p2.
            Assert.Equal(2, tags.GetProductDataListCnt("Tag_ID=" + tagID));
            tags.RemoveProduct(tagID, p1);
            DataTable dt = tags.GetProductDataList(1, 10, "Tag_ID=" + tagID, "Product_ID");
            Assert.Equal(p2, Convert.ToInt32(dt.Rows[0]["Product_ID"]));
            Assert.Equal(1, dt.Rows.Count);

            ProductQuery query = new ProductQuery();
            // Both products are in the category. Page 2 of size 1 ordered by Product_ID returns
            // p2.
            Assert.Equal(2, query.GetProductDataListCntByCategory("ProductCategory_ID=" + cat));
            dt = query.GetProductDataListByCategory(2, 1, "ProductCategory_ID=" + cat, "Product_ID");
            Assert.Equal(p2, Convert.ToInt32(dt.Rows[0]["Product_ID"]));

            // Deleting the tag also removes its product links, as the direct count shows.
            Assert.True(tags.Delete(tagID, out err), err);
            Assert.Equal(0, Count("SELECT COUNT(*) FROM va_Shop_Products_VS_Tags WHERE Tag_ID=" + tagID));
        }
    }
}
