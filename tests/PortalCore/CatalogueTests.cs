/*
 * Exercises the 013 catalogue business classes directly against the database: brands, the product
 * category tree, product types with brand links and attribute values, products with images, tags
 * and related products, and SKU stock under transactions. The helpers add a record and read its id
 * back, either through an out value or by looking the record up by its unique name or code. Each
 * test checks both the rows left behind and the side effects of deletes, such as removed image
 * files and cascaded link rows. Names carry Tag so rows of this run can be found among others.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Enterprise.Tests.ShopCore;
using Enterprise.Tests.UPMS;
using PRINENOR.Modules.Portal.Core.Business.Commodity;
using PRINENOR.Modules.Portal.Core.Models.Commodity;
using PRINENOR.Utils;
using Xunit;
using SKU = PRINENOR.Modules.Portal.Core.DataAccess.Commodity.SKU;
using SKUItem = PRINENOR.Modules.Portal.Core.DataAccess.Commodity.SKUItem;

namespace Enterprise.Tests.PortalCore
{
    /// <summary>013 catalogue: brands, the product category tree, product types with attributes, products with images, tags and SKUs.</summary>
    public class CatalogueTests : ShopTestBase
    {
        /// <summary>
        /// Adds a brand, then looks its id up by name; the name must be unique for the first row to
        /// be the new brand.
        /// </summary>
        private static int AddBrand(string name)
        {
            string err;
            Assert.True(new Brand().Add(new BrandInfo { Brand_Name = name, Status = "1" }, out err), err);
            // The id comes from the first row filtered by name.
            return Convert.ToInt32(new Brand().GetDataList("Brand_Name='" + name + "'", "Brand_ID").Rows[0]["Brand_ID"]);
        }

        private static int AddCategory(string name, int parentID)
        {
            int id;
            string err;
            Assert.True(new ProductCategory().Add(new ProductCategoryInfo { Category_Name = name, Parent_ID = parentID, SEO_Title = name }, out id, out err), err);
            return id;
        }

        /// <summary>
        /// Images are added with Is_Cover "0" and the product has no SKUs; the id is found again by
        /// product code.
        /// </summary>
        private static int AddProduct(string code, int categoryID, List<string> tags, List<int> related, params string[] images)
        {
            ProductInfo p = new ProductInfo { Create_Date = DateTime.Now, Product_Code = code, Product_Name = "产品" + code, ProductCategory_ID = categoryID, Price = 99.5m, Stock_Count = 10, Status = "1", Is_Has_SKU = "0" };
            foreach (string img in images)
                p.ImageList.Add(new ProductImageInfo { Product_Image = img, Is_Cover = "0", Upload_Date = DateTime.Now });
            string err;
            Assert.True(new Product().Add(p, tags, related, out err), err);
            return Convert.ToInt32(new Product().GetDataList("Product_Code='" + code + "'", "Product_ID").Rows[0]["Product_ID"]);
        }

        [Fact]
        public void BrandsAreAddedUpdatedAndDeletedWithUniqueNames()
        {
            Brand bus = new Brand();
            int id = AddBrand("品牌" + Tag);
            string err;
            // A second brand with the same name is refused with an "already exists" message.
            Assert.False(bus.Add(new BrandInfo { Brand_Name = "品牌" + Tag }, out err));
            Assert.Contains("已经存在", err);

            BrandInfo b = bus.GetEntity(id);
            b.Brand_Desc = "说明" + Tag;
            // Update takes the brand together with its current name.
            Assert.True(bus.Update(b, b.Brand_Name, out err), err);
            Assert.True(bus.UpdateImage(id.ToString(), "logo" + Tag + ".png"));
            // Comparing two arrays checks both the description and the logo in one assertion.
            Assert.Equal(new object[] { "说明" + Tag, "logo" + Tag + ".png" }, new object[] { bus.GetEntity(id).Brand_Desc, bus.GetEntity(id).Brand_Logo });
            Assert.Equal(id, bus.GetList("Brand_Name='品牌" + Tag + "'", "Brand_ID")[0].Brand_ID);

            Assert.True(bus.Delete(id, out err), err);
            Assert.False(bus.ExistsByID(id));
        }

        [Fact]
        public void CategoryTreeKeepsPathLevelAndLeafFlagThroughTheProcedures()
        {
            ProductCategory bus = new ProductCategory();
            // a and b are roots; c is a child of a.
            int a = AddCategory("甲" + Tag, 0), b = AddCategory("乙" + Tag, 0), c = AddCategory("丙" + Tag, a);

            ProductCategoryInfo ci = bus.GetEntity(c);
            // For a=5 and c=7, c's path is "|5|7|"; level 2 under a root shows roots at level 1;
            // IsLastNode 1 marks c as a leaf.
            Assert.Equal(new object[] { "|" + a + "|" + c + "|", 2, 1, "丙" + Tag }, new object[] { ci.Category_Path, ci.Category_Level, (int)ci.IsLastNode, ci.SEO_Title });
            // Gaining the child c made a a non-leaf.
            Assert.Equal(0, bus.GetEntity(a).IsLastNode);
            // The LIKE on "|a|" matches a itself and every descendant, ordered by level so a comes
            // before c.
            Assert.Equal(new[] { a, c }, bus.GetList("Category_Path LIKE '%|" + a + "|%'", "Category_Level ASC").ConvertAll(x => x.Category_ID).ToArray());

            string err;
            // A category with children cannot be deleted; the message says it is not a last-level
            // category.
            Assert.False(bus.Delete(a, out err));
            Assert.Contains("不是末级分类", err);
            // This update of a, given b as the second argument, is refused.
            Assert.False(bus.Update(bus.GetEntity(a), b, "甲" + Tag, out err));

            ci.Parent_ID = b;
            ci.SEO_Keywords = "关键字";
            // Moving c from a to b rewrites c's path to "|b|c|", and a becomes a leaf again while
            // b stops being one.
            Assert.True(bus.Update(ci, a, ci.Category_Name, out err), err);
            ci = bus.GetEntity(c);
            Assert.Equal(new object[] { "|" + b + "|" + c + "|", "关键字", 1, 0 }, new object[] { ci.Category_Path, ci.SEO_Keywords, (int)bus.GetEntity(a).IsLastNode, (int)bus.GetEntity(b).IsLastNode });

            int p = AddProduct("C" + Tag, c, null, null);
            // A category that still holds a product cannot be deleted.
            Assert.False(bus.Delete(c, out err));
            Assert.Contains("存在属于该分类的商品", err);
            Assert.True(new Product().Delete(p, out err), err);
            // MakeFile creates the category image file so the delete can be seen removing it from
            // disk.
            string image = MakeFile("/resources/portal/commodity/category", "c" + Tag + ".jpg");
            Assert.True(bus.UpdateImage(c.ToString(), "c" + Tag + ".jpg"));
            Assert.True(bus.Delete(c, out err), err);
            Assert.False(File.Exists(image));
            // With its only child gone, b is a leaf again.
            Assert.Equal(1, bus.GetEntity(b).IsLastNode);
            Assert.False(bus.ExistsByID(c));
        }

        [Fact]
        public void ProductTypesKeepTheirBrandsAttributesAndValues()
        {
            ProductType bus = new ProductType();
            int brand1 = AddBrand("甲牌" + Tag), brand2 = AddBrand("乙牌" + Tag);
            int typeID, other;
            string err;
            // Brand ids are passed as strings; the type id comes back through the out value.
            Assert.True(bus.Add(new ProductTypeInfo { Type_Name = "类型" + Tag, Status = "1" }, new List<string> { brand1.ToString(), brand2.ToString() }, out typeID, out err), err);
            Assert.True(bus.Add(new ProductTypeInfo { Type_Name = "另类" + Tag, Status = "1" }, null, out other, out err), err);
            // GetEntity with true loads the brand links, returned in the order the ids were given.
            Assert.Equal(new List<int> { brand1, brand2 }, bus.GetEntity(typeID, true).BrandIDs);
            // Update replaces the whole brand set with the given list, here leaving only brand2.
            Assert.True(bus.Update(bus.GetEntity(typeID), new List<string> { brand2.ToString() }, "类型" + Tag, out err), err);
            Assert.Equal(new List<int> { brand2 }, bus.GetEntity(typeID, true).BrandIDs);

            AttributeInfo attr = new AttributeInfo { ProductType_ID = typeID, Attribute_Name = "颜色", UsageMode = "2", Value_Type = "1" };
            attr.Values.Add(new AttributeValueInfo { Value_Text = "红" });
            attr.Values.Add(new AttributeValueInfo { Value_Text = "蓝" });
            Assert.True(bus.AddAttribute(attr, out err), err);
            // An attribute name may occur once per type, but the same name is accepted under
            // another type.
            Assert.False(bus.AddAttribute(new AttributeInfo { ProductType_ID = typeID, Attribute_Name = "颜色", UsageMode = "2", Value_Type = "1" }, out err));
            Assert.Contains("已经存在", err);
            Assert.True(bus.AddAttribute(new AttributeInfo { ProductType_ID = other, Attribute_Name = "颜色", UsageMode = "2", Value_Type = "1" }, out err), err);

            // The first attribute by id is the one just added with its two values.
            int attrID = Convert.ToInt32(bus.GetAttributeList(typeID, "", "Attribute_ID").Rows[0]["Attribute_ID"]);
            AttributeInfo stored = bus.GetAttributeEntity(attrID, true);
            stored.Attribute_Name = "色彩";
            Assert.True(bus.UpdateAttribute(stored, out err), err);
            Assert.True(bus.AddAttributeValue(new AttributeValueInfo { Attribute_ID = attrID, Value_Text = "绿" }, out err), err);
            // A value already present on the attribute is refused.
            Assert.False(bus.AddAttributeValue(new AttributeValueInfo { Attribute_ID = attrID, Value_Text = "红" }, out err));
            DataTable values = bus.GetAttributeValueDataList(attrID, "", "Value_ID");
            // 红, 蓝 and 绿; the first by Value_ID is then deleted, leaving two.
            Assert.Equal(3, values.Rows.Count);
            Assert.True(bus.DeleteAttributeValue(Convert.ToInt32(values.Rows[0]["Value_ID"]), out err), err);
            stored = bus.GetAttributeEntity(attrID, true);
            Assert.Equal(new object[] { "色彩", 2 }, new object[] { stored.Attribute_Name, stored.Values.Count });

            Assert.True(bus.DeleteAttribute(attrID, out err), err);
            // Deleting an attribute also removes its values.
            Assert.Equal(0, Count("SELECT COUNT(*) FROM va_Portal_AttributeValues WHERE Attribute_ID=" + attrID));
            Assert.True(bus.AddAttribute(new AttributeInfo { ProductType_ID = typeID, Attribute_Name = "尺寸", UsageMode = "1", Value_Type = "1" }, out err), err);

            // a type deleted takes its brand links and attributes along: the next type added takes its ID (MAX+1)
            Assert.True(bus.Delete(other, out err), err);
            Assert.True(bus.Add(new ProductTypeInfo { Type_Name = "新类" + Tag, Status = "1" }, null, out other, out err), err);
            // The new type reuses the deleted type's id, so none of the deleted type's attributes
            // may show up under it.
            Assert.Equal(0, bus.GetAttributeList(other, "", "Attribute_ID").Rows.Count);
            Assert.True(bus.Delete(typeID, out err), err);
            // Brand links and attributes of the deleted type are summed and must both be zero.
            Assert.Equal(0, Count("SELECT COUNT(*) FROM va_Portal_Brands_VS_ProductTypes WHERE ProductType_ID=" + typeID) + bus.GetAttributeList(typeID, "", "Attribute_ID").Rows.Count);
            Assert.False(bus.ExistsByID(typeID));
        }

        [Fact]
        public void ProductsKeepTheirImagesCoverTagsAndCounters()
        {
            Product bus = new Product();
            ProductTag tags = new ProductTag();
            string err;
            Assert.True(tags.Add(new ProductTagInfo { Tag_Name = "新品" + Tag }, out err), err);
            Assert.False(tags.Add(new ProductTagInfo { Tag_Name = "新品" + Tag }, out err));
            int tagID = tags.GetList("Tag_Name='新品" + Tag + "'", "Tag_ID")[0].Tag_ID;
            // other is added first so it can be passed as the related product of the next one.
            int other = AddProduct("Q" + Tag, 0, null, null);
            int id = AddProduct("P" + Tag, 0, new List<string> { tagID.ToString() }, new List<int> { other }, "a" + Tag + ".jpg");
            // A second product with the same code is refused.
            Assert.False(bus.Add(new ProductInfo { Product_Code = "P" + Tag, Create_Date = DateTime.Now }, null, null, out err));
            Assert.Contains("相同编码", err);
            // The tag list is read through the data-access Product class.
            Assert.Equal(new List<int> { tagID }, new PRINENOR.Modules.Portal.Core.DataAccess.Commodity.Product().GetTagList(id));
            Assert.Equal(other, Convert.ToInt32(Upms.Scalar("SELECT Related_Product_ID FROM va_Portal_RelatedProducts WHERE Product_ID=" + id)));

            // images added to a product without a cover: the first becomes the cover
            Assert.True(bus.AddImages(new List<ProductImageInfo> { new ProductImageInfo { Product_ID = id, Product_Image = "b" + Tag + ".jpg", Upload_Date = DateTime.Now } }, out err), err);
            ProductInfo p = bus.GetEntity(id, true);
            // a was added with Is_Cover "0", so b, the first image added afterwards, becomes the
            // cover: two images, Product_Image1 is b, and b, second in the list, has Is_Cover "1".
            Assert.Equal(new object[] { 2, "b" + Tag + ".jpg", "1" }, new object[] { p.ImageList.Count, p.Product_Image1, p.ImageList[1].Is_Cover });
            string file;
            // SetCover on a makes a the product's cover image.
            Assert.True(bus.SetCover(p.ImageList[0].RID, out file, out err), err);
            Assert.Equal("a" + Tag + ".jpg", bus.GetEntity(id).Product_Image1);
            Assert.True(bus.DeleteImage(p.ImageList[0].RID, out file, out err), err);
            // Deleting the cover a hands back its file name, and the cover falls back to the
            // remaining image b.
            Assert.Equal(new object[] { "a" + Tag + ".jpg", "b" + Tag + ".jpg" }, new object[] { file, bus.GetEntity(id).Product_Image1 });
            // Images for a product that does not exist are refused with a "does not exist"
            // message.
            Assert.False(bus.AddImages(new List<ProductImageInfo> { new ProductImageInfo { Product_ID = -1, Product_Image = "x.jpg" } }, out err));
            Assert.Contains("不存在", err);

            // Hits rise from 0 to 1; status and the hot flag take the id as a string.
            Assert.True(bus.UpdateHits(id));
            Assert.True(bus.UpdateStatus(id.ToString(), "2"));
            Assert.True(bus.SetTag_Hot(id.ToString(), "1"));
            p = bus.GetEntity(id);
            p.Product_Name = "改名" + Tag;
            p.Product_Desc = "详情" + Tag;
            Assert.True(bus.Update(p, out err), err);
            p = bus.GetList("Product_ID=" + id, "Product_ID")[0];
            // Reading back through GetList shows that Update kept the hits, status and hot flag
            // set just before.
            Assert.Equal(new object[] { "改名" + Tag, "详情" + Tag, 1, "2", "1" }, new object[] { p.Product_Name, p.Product_Desc, p.Hit_Count, p.Status, p.Is_Hot });

            Assert.True(tags.AddProduct(tagID, other, out err), err);
            // The tag now holds both products; removing id leaves one row.
            Assert.Equal(2, tags.GetProductDataListCnt("Tag_ID=" + tagID));
            tags.RemoveProduct(tagID, id);
            Assert.Equal(1, tags.GetProductDataList(1, 10, "Tag_ID=" + tagID, "Product_ID").Rows.Count);

            // a delete takes the product's images and their files, its tags, related products, attributes and SKUs along
            Assert.True(bus.AddImages(new List<ProductImageInfo> { new ProductImageInfo { Product_ID = id, Product_Image = "c" + Tag + ".jpg", Upload_Date = DateTime.Now } }, out err), err);
            Assert.True(tags.AddProduct(tagID, id, out err), err);
            // SKU, SKU item and product attribute rows are inserted by SQL so the delete can be
            // seen removing them; the SKU id is the product id plus "_1".
            SQLHelper.ExecuteNonQuery(Cs, CommandType.Text, "INSERT INTO va_Portal_SKUs(SKU_ID,Product_ID)VALUES(@SKU_ID,@ID);INSERT INTO va_Portal_SKU_Items(SKU_ID,Spec_ID)VALUES(@SKU_ID,1);INSERT INTO va_Portal_Products_Attributes(Product_ID,Attribute_ID)VALUES(@ID,1)",
                SQLHelper.MakeInParam("@SKU_ID", SqlDbType.VarChar, id + "_1"), SQLHelper.MakeInParam("@ID", SqlDbType.Int, id));
            // Image files are made in the s, src and l folders so the delete can be seen removing
            // files across them.
            string[] files = { MakeFile("/resources/portal/commodity/product/s", "b" + Tag + ".jpg"), MakeFile("/resources/portal/commodity/product/src", "b" + Tag + ".jpg"), MakeFile("/resources/portal/commodity/product/l", "c" + Tag + ".jpg") };
            Assert.True(bus.Delete(id, out err), err);
            Assert.False(File.Exists(files[0]) || File.Exists(files[1]) || File.Exists(files[2]));
            foreach (string table in new[] { "Product_Images", "Products_VS_Tags", "RelatedProducts", "Products_Attributes", "SKUs" })
                Assert.Equal(0, Count("SELECT COUNT(*) FROM va_Portal_" + table + " WHERE Product_ID=" + id));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM va_Portal_SKU_Items WHERE SKU_ID='" + id + "_1'"));
            // A missing product comes back as an entity with Product_ID 0, not as null.
            Assert.Equal(0, bus.GetEntity(id).Product_ID);
            Assert.True(tags.Delete(tagID, out err), err);
            // Deleting a tag also removes its product links.
            Assert.Equal(0, Count("SELECT COUNT(*) FROM va_Portal_Products_VS_Tags WHERE Tag_ID=" + tagID));
        }

        [Fact]
        public void SkusHoldStockThatOrdersTakeInATransaction()
        {
            int id = AddProduct("S" + Tag, AddCategory("类" + Tag, 0), null, null);
            SKU skus = new SKU();
            SKUItem items = new SKUItem();
            // The SKU and its item are written in one transaction, and Complete makes them
            // lasting.
            using (TransactionWrapper tw = new TransactionWrapper(Cs, IsolationLevel.ReadCommitted))
            {
                tw.BeginTrans();
                Assert.True(skus.Insert(new SKUInfo { SKU_ID = id + "_1", Product_ID = id, SKU = "S" + Tag + "-红", SKU_Content = "颜色:红", Stock = 4, Sale_Price = 99.5m }, tw.Transaction));
                Assert.True(items.Insert(new SKUItemInfo { SKU_ID = id + "_1", Spec_ID = 1, Value_ID = 1, Spec_Name = "颜色", Value_Text = "红" }, tw.Transaction));
                tw.Complete();
            }
            SKUInfo sku = skus.GetEntity(id + "_1");
            sku.Sale_Price = 88m;
            sku.SKU_Content = "颜色:蓝";
            // This update runs without a transaction.
            Assert.True(skus.Update(sku));
            Assert.Equal("颜色:蓝", skus.GetEntity(id + "_1").SKU_Content);
            Assert.Equal("颜色", items.GetDataList("SKU_ID='" + id + "_1'", "Spec_ID").Rows[0]["Spec_Name"]);

            Product bus = new Product();
            using (TransactionWrapper tw = new TransactionWrapper(Cs, IsolationLevel.ReadCommitted))
            {
                tw.BeginTrans();
                // Product code and SKU id both name the stock to change; -3 takes three units.
                Assert.True(bus.UpdateStockCount("S" + Tag, id + "_1", -3, tw.Transaction));
                Assert.True(bus.UpdateOrderCountInfo("S" + Tag, 3, tw.Transaction));
                tw.Rollback();
            }
            // The rollback leaves the SKU stock at 4.
            Assert.Equal(4, skus.GetEntity(id + "_1").Stock);
            using (TransactionWrapper tw = new TransactionWrapper(Cs, IsolationLevel.ReadCommitted))
            {
                tw.BeginTrans();
                Assert.True(bus.UpdateStockCount("S" + Tag, id + "_1", -3, tw.Transaction));
                Assert.True(bus.UpdateOrderCountInfo("S" + Tag, 3, tw.Transaction));
                tw.Complete();
            }
            ProductInfo p = bus.GetEntity(id);
            // One committed call takes 3 from both stocks: the product's 10 becomes 7 and the
            // SKU's 4 becomes 1; the order count goes from 0 to 3, and the sale price of 88 is
            // kept.
            Assert.Equal(new object[] { 7, 3, 1, 88m }, new object[] { p.Stock_Count, p.Order_Count, skus.GetEntity(id + "_1").Stock, skus.GetEntity(id + "_1").Sale_Price });
            // The product is the only one in its fresh category.
            Assert.Equal(1, new ProductQuery().GetProductDataListCntByCategory("ProductCategory_ID=" + p.ProductCategory_ID));
            Assert.Equal(id, Convert.ToInt32(new ProductQuery().GetProductDataListByCategory(1, 10, "ProductCategory_ID=" + p.ProductCategory_ID, "Product_ID").Rows[0]["Product_ID"]));

            using (TransactionWrapper tw = new TransactionWrapper(Cs, IsolationLevel.ReadCommitted))
            {
                tw.BeginTrans();
                // The SKU's items are deleted before the SKU, in the same transaction.
                items.DeleteBySKUID(id + "_1", tw.Transaction);
                skus.Delete(id + "_1", tw.Transaction);
                tw.Complete();
            }
            Assert.False(skus.ExistsByID(id + "_1"));
            Assert.Equal(0, items.GetDataListCnt("SKU_ID='" + id + "_1'"));
        }
    }
}
