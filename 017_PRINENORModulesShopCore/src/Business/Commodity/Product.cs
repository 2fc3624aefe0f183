/*
 * Coordinates product records for the shop: each public method either forwards to the data-access
 * Product held in productObj or combines it with the image, attribute, SKU and relation helpers.
 * Add, AddImages, Delete and Update each open a TransactionWrapper, call BeginTrans, pass its
 * Transaction to every write, and call Complete only after all writes returned; on any exception
 * they call Rollback and rethrow. GetEntity builds a ProductInfo from the product row and, when
 * asked, fills its image, attribute and SKU lists; Delete depends on those lists to find SKU item
 * rows and image files. Every public method replaces a failure with a new Exception whose message
 * starts with CODE_PATH and a method tag, so callers keep only the message text.
 */
using System;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Data.SqlClient;

using PRINENOR.Utils;

using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Modules.Shop.Core.DataAccess.Commodity;
using PRINENOR.Modules.Shop.Core.Models.Commodity;

namespace PRINENOR.Modules.Shop.Core.Business.Commodity
{
    /// <summary>
	/// 商品表
	/// </summary>
    public class Product
    {
        #region Private
        // 执行错误CODE
        private const string CODE_PATH = "Core.Product.";
        // 数据访问类实例
        private DataAccess.Commodity.Product productObj;

        #endregion

        #region Constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        public Product()
        {
            #region 代码

            // The single data-access instance created here is reused by every method of this
            // object for product-row reads and writes. The image, attribute and SKU helpers are
            // instead created fresh inside the methods that need them.
            productObj = new DataAccess.Commodity.Product();

            #endregion
        }

        #endregion

        #region Method

        #region 添加
        /// <summary>
        /// 添加商品
        /// </summary>
        /// <param name="entity">商品实体对象</param>
        /// <param name="productTagList">商品-标签的对照关系集合</param>
        /// <param name="relatedProductList">相关商品对照关系集合</param>
        /// <param name="errorMsg">错误消息</param>
        /// <param name="args">更多参数</param>
        public bool Add(ProductInfo entity, 
                        List<string> productTagList,
                        List<int> relatedProductList,
                        out string errorMsg, 
                        params object[] args)
        {
            // errorMsg is filled only for the duplicate-code case below, and that is the only path
            // returning false. Every other failure surfaces as an exception, so a false return
            // from Add always means the code was rejected.
            errorMsg = null;

            #region 添加前检查

            // A null or empty Product_Code skips the uniqueness check entirely, so any number of
            // products may be added without a code. The check runs before the transaction is
            // opened and is not part of it.
            if (!String.IsNullOrEmpty(entity.Product_Code) && ExistsByProductCode(entity.Product_Code))
            {
                errorMsg = "系统中已经存在具有相同编码的商品，请更换一个商品编码！";
                return false;
            }

            #endregion

            // The outer catch turns any exception, including the one rethrown by the inner catch,
            // into a new Exception carrying only the message. For example, a failed product insert
            // surfaces as CODE_PATH followed by "Product.Add(...):" and the inner message.
            try
            {
                using (TransactionWrapper tranWrapper = new TransactionWrapper())
                {
                    try
                    {
                        // BeginTrans must come before the first write, because every insert below
                        // passes tranWrapper.Transaction.
                        tranWrapper.BeginTrans();

                        #region 添加商品基本信息

                        int product_ID = 0;
                        // Insert reports the new product's ID through product_ID; the image,
                        // attribute, SKU, tag and related-product rows below all use that ID, so
                        // the product row has to be written first.
                        if (!productObj.Insert(entity, tranWrapper.Transaction, out product_ID))
                        {
                            throw new Exception("添加商品失败！");
                        }

                        #endregion

                        #region 添加商品图片

                        if (entity.ImageList != null && entity.ImageList.Count > 0)
                        {
                            ProductImage productImage = new ProductImage();
                            foreach (ProductImageInfo img in entity.ImageList)
                            {
                                // Each image object's Product_ID is overwritten in place with the
                                // new ID, so the caller's ImageList entries carry that ID after
                                // the call returns.
                                img.Product_ID = product_ID;

                                if (!productImage.Insert(img, tranWrapper.Transaction))
                                {
                                    throw new Exception("添加商品图片失败！");
                                }
                            }
                        }

                        #endregion

                        #region 添加商品特性

                        if (entity.Attributes != null && entity.Attributes.Count > 0)
                        {
                            ProductAttribute productAttr = new ProductAttribute();
                            foreach (ProductAttributeInfo attr in entity.Attributes)
                            {
                                // Attributes are tied to the new product the same way, by mutating
                                // the caller's attribute objects before each insert.
                                attr.Product_ID = product_ID;

                                if (!productAttr.Insert(attr, tranWrapper.Transaction))
                                {
                                    throw new Exception("添加商品特性失败！");
                                }
                            }
                        }

                        #endregion

                        #region 添加商品SKU、SKU对照

                        // SKUs are written only when Is_Has_SKU is exactly the string "1" and the
                        // list is non-empty; with any other flag value the entries in
                        // entity.SKUList are not stored.
                        if (entity.Is_Has_SKU == "1" && entity.SKUList != null && entity.SKUList.Count > 0)
                        {
                            SKU sku = new SKU();
                            int serialNO = 1;
                            
                            foreach (SKUInfo skuItem in entity.SKUList)
                            {
                                // SKU IDs are built from the product ID, an underscore and a
                                // 1-based position: for product 42 with three SKUs the IDs become
                                // 42_1, 42_2 and 42_3. Any SKU_ID the caller had set is
                                // overwritten.
                                skuItem.SKU_ID = product_ID.ToString() + "_" + serialNO.ToString();
                                skuItem.Product_ID = product_ID;
                                // Every SKU takes the product's Weight, replacing whatever weight
                                // the SKU object carried.
                                skuItem.Weight = entity.Weight;

                                if (!sku.Insert(skuItem, tranWrapper.Transaction))
                                {
                                    throw new Exception("添加商品SKU失败！");
                                }

                                serialNO++;
                            }
                        }

                        #endregion

                        #region 添加商品-标签的对照关系记录

                        if (productTagList != null && productTagList.Count > 0)
                        {
                            // The table name is the configured prefix plus Products_VS_Tags.
                            // AddRelation receives a map from column name to string value, and
                            // each tag ID is passed through exactly as given.
                            string tableName = DBConfig.Tb_Prefix + "Products_VS_Tags";

                            foreach (string tagID in productTagList)
                            {
                                Dictionary<string, string> parameters = new Dictionary<string, string>();

                                parameters.Add("Product_ID", product_ID.ToString());
                                parameters.Add("Tag_ID", tagID);

                                if (!DataRelationUtils.AddRelation(tableName, parameters, tranWrapper.Transaction))
                                {
                                    throw new Exception("添加商品-标签对照关系失败！");
                                }
                            }
                        }
                        #endregion

                        #region 添加相关商品对照关系记录

                        // Related products are stored one row per listed ID, each pairing the new
                        // product with one related product; the list is passed to AddRelation item
                        // by item without removing duplicates.
                        if (relatedProductList != null && relatedProductList.Count > 0)
                        {
                            string tableName = DBConfig.Tb_Prefix + "RelatedProducts";

                            foreach (int productID in relatedProductList)
                            {
                                Dictionary<string, string> parameters = new Dictionary<string, string>();

                                parameters.Add("Product_ID", product_ID.ToString());
                                parameters.Add("Related_Product_ID", productID.ToString());

                                if (!DataRelationUtils.AddRelation(tableName, parameters, tranWrapper.Transaction))
                                {
                                    throw new Exception("添加相关商品对照关系失败！");
                                }
                            }
                        }
                        #endregion

                        // Complete is reached only when every step above succeeded; any failing
                        // step throws before this point and control goes to the catch below
                        // instead.
                        tranWrapper.Complete();

                        return true;
                    }
                    catch
                    {
                        // Rollback runs for any exception thrown after BeginTrans; the bare throw
                        // then hands the original exception to the outer catch for wrapping.
                        tranWrapper.Rollback();
                        throw;
                    }
                    finally
                    {
                        tranWrapper.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // The new exception keeps only ex.Message, so the inner exception's type and stack
                // trace are not passed on to the caller.
                throw new Exception(CODE_PATH + "Product.Add(...):" + ex.Message);
            }
        }
        #endregion

        #region 添加商品图片
        /// <summary>
        /// 添加商品图片
        /// </summary>
        public bool AddImages(List<ProductImageInfo> imageList,
                               out string errorMsg,
                               params object[] args)
        {
            errorMsg = null;

            // A null or empty list is rejected with a message and a false return rather than an
            // exception.
            if (imageList == null || imageList.Count == 0)
            {
                errorMsg = "没有指定要上传的图片！";
                return false;
            }

            // The product is identified only from the first image's Product_ID; the other images
            // are inserted with whatever Product_ID they already carry.
            int productID = imageList[0].Product_ID;

            // 获取该商品的信息
            ProductInfo product = GetEntity(productID);
            // A null result or one with Product_ID 0 counts as a missing product, the same test
            // GetEntity uses before it loads any child list.
            if (product == null || product.Product_ID == 0)
            {
                errorMsg = "该商品不存在或已经删除！";
                return false;
            }

            // 不存在封面图片，则强制将当前第一张图片转换成封面图片
            if (String.IsNullOrEmpty(product.Product_Image1))
            {
                // When the product has no cover file name yet, the first image is flagged Is_Cover
                // "1" before insertion, so the stored image row and the Product_Image1 update
                // below name the same file.
                imageList[0].Is_Cover = "1";
            }

            try
            {
                ProductImage productImage = new ProductImage();
                using (TransactionWrapper tranWrapper = new TransactionWrapper())
                {
                    try
                    {
                        // All image inserts and the optional cover update share this one
                        // transaction.
                        tranWrapper.BeginTrans();

                        foreach (ProductImageInfo img in imageList)
                        {
                            if (!productImage.Insert(img, tranWrapper.Transaction))
                            {
                                throw new Exception("添加商品图片失败！");
                            }
                        }

                        // 处理商品封面图片
                        if (String.IsNullOrEmpty(product.Product_Image1))
                        {
                            // product was read before the transaction, so this test repeats the
                            // decision made above, and the UPDATE runs only when the first image
                            // was forced to be the cover. Single quotes in the name are doubled so
                            // it stays one SQL string literal, e.g. o'k.jpg is written as
                            // 'o''k.jpg'; a null name is stored as an empty string.
                            string filename = imageList[0].Product_Image;
                            string sql = "UPDATE " + DBConfig.Tb_Prefix + "Products SET "
                                       + "Product_Image1='" + (filename ?? "").Replace("'", "''") + "'"
                                       + " WHERE Product_ID=" + productID.ToString();

                            // Because the UPDATE uses the same transaction as the image inserts, a
                            // failed insert also leaves Product_Image1 as it was.
                            DBUtils.ExecuteNonQuery(sql, tranWrapper.Transaction);
                        }


                        // Complete runs only after every image row and the optional cover update
                        // were written.
                        tranWrapper.Complete();

                        return true;
                    }
                    catch
                    {
                        // Any failed insert or update ends here; Rollback is called and the
                        // exception continues to the outer catch.
                        tranWrapper.Rollback();
                        throw;
                    }
                    finally
                    {
                        tranWrapper.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.AddImages(...):" + ex.Message);
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除商品
        /// </summary>
        /// <param name="product_ID">商品ID</param>
        /// <param name="errorMsg">错误消息</param>
        /// <param name="args">更多参数</param>
        public bool Delete(int product_ID, out string errorMsg, params object[] args)
        {
            // errorMsg is set only when the product cannot be found; every failure during deletion
            // throws instead.
            errorMsg = null;

            try
            {
                // 1.获取该商品的信息
                ProductInfo product = GetEntity(product_ID, true, false, true);
                // The product is loaded with its image list and SKU list but without attributes:
                // images give the file names to remove and SKUs give the IDs for SKU_Items rows,
                // while attributes are deleted by Product_ID alone. This load happens before the
                // transaction is opened.
                if (product == null || product.Product_ID == 0)
                {
                    errorMsg = "商品不存在或已经删除！";
                    return false;
                }

                using (TransactionWrapper tranWrapper = new TransactionWrapper())
                {
                    try
                    {
                        // From here on every row deletion uses tranWrapper.Transaction, so they
                        // succeed or are rolled back together.
                        tranWrapper.BeginTrans();

                        // 2.删除该商品的基本信息
                        if (!productObj.Delete(product_ID, tranWrapper.Transaction))
                        {
                            throw new Exception("删除商品失败！");
                        }

                        // 3.删除该商品的标签、图片和特性记录
                        DBUtils.ExecuteNonQuery("DELETE FROM " + DBConfig.Tb_Prefix + "Products_VS_Tags WHERE Product_ID=" + product_ID.ToString(), tranWrapper.Transaction);
                        // Tag links, image rows and attribute rows are each removed by Product_ID
                        // with one statement; a product with none of them simply affects no rows.
                        DBUtils.ExecuteNonQuery("DELETE FROM " + DBConfig.Tb_Prefix + "Product_Images WHERE Product_ID=" + product_ID.ToString(), tranWrapper.Transaction);
                        DBUtils.ExecuteNonQuery("DELETE FROM " + DBConfig.Tb_Prefix + "Products_Attributes WHERE Product_ID=" + product_ID.ToString(), tranWrapper.Transaction);

                        // 4.删除该商品的所有SKU记录
                        List<SKUInfo> listSKU = product.SKUList;
                        // SKU_Items rows are keyed by SKU_ID rather than Product_ID, so they are
                        // removed one SKU at a time with the IDs loaded above, before the SKUs
                        // rows themselves go. GetEntity fills this list only when Is_Has_SKU is
                        // "1".
                        foreach (SKUInfo sku in listSKU)
                        {
                            string skuID = sku.SKU_ID;
                            DBUtils.ExecuteNonQuery("DELETE FROM " + DBConfig.Tb_Prefix + "SKU_Items WHERE SKU_ID='" + skuID + "'", tranWrapper.Transaction);
                        }
                        // With their items gone, all SKU rows of the product are removed in one
                        // statement.
                        DBUtils.ExecuteNonQuery("DELETE FROM " + DBConfig.Tb_Prefix + "SKUs WHERE Product_ID=" + product_ID.ToString(), tranWrapper.Transaction);

                        // 5.删除该商品的相关推荐商品记录
                        DBUtils.ExecuteNonQuery("DELETE FROM " + DBConfig.Tb_Prefix + "RelatedProducts WHERE Product_ID=" + product_ID.ToString(), tranWrapper.Transaction);

                        // 6.删除该商品的评论记录
                        DBUtils.ExecuteNonQuery("DELETE FROM " + DBConfig.Tb_Prefix + "Product_Reviews WHERE Product_ID=" + product_ID.ToString(), tranWrapper.Transaction);

                        // 7.删除该商品所有的图片文件
                        List<ProductImageInfo> listImg = product.ImageList;
                        // Each stored image name is looked up in four sibling folders under the
                        // product image root: s, m, l and src. For a root ROOT and a name a.jpg
                        // the candidates are ROOT\s\a.jpg, ROOT\m\a.jpg, ROOT\l\a.jpg and
                        // ROOT\src\a.jpg.
                        string productImageAbsPath = ResourceConfig.GetProductPhyRootFolder();
                        foreach (ProductImageInfo img in listImg)
                        {
                            string filename_s = productImageAbsPath + "\\s\\" + img.Product_Image;
                            string filename_m = productImageAbsPath + "\\m\\" + img.Product_Image;
                            string filename_l = productImageAbsPath + "\\l\\" + img.Product_Image;
                            string filename_src = productImageAbsPath + "\\src\\" + img.Product_Image;
                            // File.Exists guards each deletion, so a size that is not on disk is
                            // skipped without calling FSHelper.DeleteFile.
                            if (File.Exists(filename_s))
                            {
                                FSHelper.DeleteFile(filename_s);
                            }
                            if (File.Exists(filename_m))
                            {
                                FSHelper.DeleteFile(filename_m);
                            }
                            if (File.Exists(filename_l))
                            {
                                FSHelper.DeleteFile(filename_l);
                            }
                            if (File.Exists(filename_src))
                            {
                                FSHelper.DeleteFile(filename_src);
                            }
                        }

                        // Complete runs only after every row deletion and every file removal above
                        // returned without throwing.
                        tranWrapper.Complete();

                        return true;
                    }
                    catch
                    {
                        // Rollback applies to the database statements issued through tranWrapper;
                        // the exception then goes to the outer catch for wrapping.
                        tranWrapper.Rollback();
                        throw;
                    }
                    finally
                    {
                        tranWrapper.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.Delete(...):" + ex.Message);
            }
        }
        #endregion

        #region 删除商品图片
        /// <summary>
        /// Removes one image row by its RID and, when that image was the cover, moves the cover to
        /// the product's remaining image with the lowest RID, or clears Product_Image1 when none
        /// remain. The stored file name is returned through imageFileName; no files are deleted
        /// here, and these steps do not share a transaction.
        /// </summary>
        public bool DeleteImage(int imgID, 
                                out string imageFileName,
                                out string errorMsg, 
                                params object[] args)
        {
            imageFileName = null;
            errorMsg = null;

            try
            {
                ProductImage productImageObj = new ProductImage();
                ProductImageInfo imageInfo = productImageObj.GetEntity(imgID);
                // A null entity or RID 0 means the image row was not found; this is the only path
                // that returns false.
                if (imageInfo == null || imageInfo.RID == 0)
                {
                    errorMsg = "该图片不存在或已经删除！";
                    return false;
                }

                // imageFileName is set before the row is removed, so the caller still receives the
                // name even if a later step throws.
                imageFileName = imageInfo.Product_Image;

                // The row is deleted before a replacement cover is chosen, so the lookup below
                // cannot pick the image being removed.
                productImageObj.Delete(imgID);

                // 如果删除的是封面图片，则要进行处理
                if (imageInfo.Is_Cover == "1")
                {
                    // 获取一张新的图片
                    DataTable dt = productImageObj.GetDataList("Product_ID=" + imageInfo.Product_ID.ToString(), "RID ASC");
                    // Remaining images are ordered by RID ascending, so the oldest one becomes the
                    // new cover: after removing cover RID 5 from RIDs 5, 7 and 9, image 7 is
                    // chosen. GetEntity orders ImageList the same way.
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        int rid = Convert.ToInt32(dt.Rows[0]["RID"]);
                        string filename = dt.Rows[0]["Product_Image"].ToString();
                        productImageObj.SetCover(imageInfo.Product_ID, rid, filename);
                    }
                    else // 如果没有图片，则清空Products表中的封面图片
                    {
                        // With no images left, Product_Image1 becomes an empty string, which
                        // AddImages reads as having no cover and so makes the first image of its
                        // next upload the cover.
                        DBUtils.ExecuteNonQuery("UPDATE " + DBConfig.Tb_Prefix + "Products SET Product_Image1='' WHERE Product_ID=" + imageInfo.Product_ID.ToString());
                    }
                }



                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.DeleteImage(...):" + ex.Message);
            }
        }
        #endregion

        #region 更新
        /// <summary>
        /// 更新商品
        /// </summary>
        /// <param name="entity">商品实体对象</param>
        /// <param name="productTagList">商品-标签的对照关系集合</param>
        /// <param name="relatedProductList">相关商品对照关系集合</param>
        /// <param name="errorMsg">错误消息</param>
        /// <param name="args">更多参数</param>
        public bool Update(ProductInfo entity,
                        List<string> productTagList,
                        List<int> relatedProductList,
                        List<SKUInfo> oldSKUList,
                        out string errorMsg,
                        params object[] args)
        {
            // Unlike Add, Update runs no duplicate Product_Code check and never sets errorMsg;
            // every failure is thrown.
            errorMsg = null;

            try
            {
                using (TransactionWrapper tranWrapper = new TransactionWrapper())
                {
                    try
                    {
                        tranWrapper.BeginTrans();

                        #region 更新商品基本信息

                        // entity.Product_ID selects the row to update and is also the key for
                        // every child table rewritten below.
                        if (!productObj.Update(entity, tranWrapper.Transaction))
                        {
                            throw new Exception("更新商品失败！");
                        }

                        #endregion

                        #region 添加商品特性

                        ProductAttribute productAttr = new ProductAttribute();
                        // Attributes are replaced wholesale: all existing rows for the product are
                        // deleted first and entity.Attributes is then inserted, so a null or empty
                        // list leaves the product with no attributes.
                        productAttr.DeleteByProductID(entity.Product_ID, tranWrapper.Transaction);
                        if (entity.Attributes != null && entity.Attributes.Count > 0)
                        {
                            foreach (ProductAttributeInfo attr in entity.Attributes)
                            {
                                attr.Product_ID = entity.Product_ID;

                                if (!productAttr.Insert(attr, tranWrapper.Transaction))
                                {
                                    throw new Exception("添加商品特性失败！");
                                }
                            }
                        }

                        #endregion

                        #region 添加商品SKU、SKU对照

                        SKU sku = new SKU();
                        // Old SKUs are removed by the IDs in oldSKUList from the caller, not by a
                        // Product_ID query, so the list must be non-null for the loop to run and
                        // only the SKUs it names are deleted.
                        foreach (SKUInfo skuItem in oldSKUList)
                        {
                            sku.Delete(skuItem.SKU_ID, tranWrapper.Transaction);
                        }

                        // New SKUs are numbered from 1 again, so IDs are reused: product 42 that
                        // had 42_1 and 42_2 and now gets one SKU stores it as 42_1. Deleting the
                        // old IDs first, in the same transaction, keeps a regenerated ID from
                        // meeting its old row.
                        if (entity.Is_Has_SKU == "1" && entity.SKUList != null && entity.SKUList.Count > 0)
                        {
                            int serialNO = 1;
                            int product_ID = entity.Product_ID;
                            foreach (SKUInfo skuItem in entity.SKUList)
                            {
                                skuItem.SKU_ID = product_ID.ToString() + "_" + serialNO.ToString();
                                skuItem.Product_ID = product_ID;
                                skuItem.Weight = entity.Weight;

                                if (!sku.Insert(skuItem, tranWrapper.Transaction))
                                {
                                    throw new Exception("添加商品SKU失败！");
                                }

                                serialNO++;
                            }
                        }

                        #endregion

                        #region 更新商品-标签的对照关系记录

                        string tableName = null;
                        tableName = DBConfig.Tb_Prefix + "Products_VS_Tags";

                        // 1.清空原来的对应关系记录
                        DBUtils.ExecuteNonQuery("DELETE FROM " + tableName + " WHERE Product_ID="+ entity.Product_ID.ToString(), tranWrapper.Transaction);


                        // 2.添加新的对应关系记录
                        if (productTagList != null && productTagList.Count > 0)
                        {
                            foreach (string tagID in productTagList)
                            {
                                Dictionary<string, string> parameters = new Dictionary<string, string>();

                                parameters.Add("Product_ID", entity.Product_ID.ToString());
                                parameters.Add("Tag_ID", tagID);

                                if (!DataRelationUtils.AddRelation(tableName, parameters, tranWrapper.Transaction))
                                {
                                    throw new Exception("添加商品-标签对照关系失败！");
                                }
                            }
                        }
                        #endregion

                        #region 更新相关商品对照关系记录

                        // tableName is reused for the related-products table; as with tags, the
                        // links are cleared and rebuilt, so an empty list leaves the product with
                        // none.
                        tableName = DBConfig.Tb_Prefix + "RelatedProducts";

                        // 1.清空原来的对应关系记录
                        DBUtils.ExecuteNonQuery("DELETE FROM " + tableName + " WHERE Product_ID=" + entity.Product_ID.ToString(), tranWrapper.Transaction);


                        // 2.添加新的对应关系记录
                        if (relatedProductList != null && relatedProductList.Count > 0)
                        {
                            foreach (int productID in relatedProductList)
                            {
                                Dictionary<string, string> parameters = new Dictionary<string, string>();

                                parameters.Add("Product_ID", entity.Product_ID.ToString());
                                parameters.Add("Related_Product_ID", productID.ToString());

                                if (!DataRelationUtils.AddRelation(tableName, parameters, tranWrapper.Transaction))
                                {
                                    throw new Exception("添加相关商品对照关系失败！");
                                }
                            }
                        }
                        #endregion

                        // Complete is reached only after the product row and all four child sets
                        // were rewritten without error.
                        tranWrapper.Complete();

                        return true;
                    }
                    catch
                    {
                        // Any failure in the rewrite ends here; Rollback is called and the
                        // original exception goes on to the outer catch.
                        tranWrapper.Rollback();
                        throw;
                    }
                    finally
                    {
                        tranWrapper.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.Update(...):" + ex.Message);
            }
        }
        #endregion

        #region 更新商品的访问点击数
        /// <summary>
        /// 更新商品的访问点击数
        /// </summary>
        public bool UpdateHits(int productID)
        {
            try
            {
                // Forwards to the data layer and returns its result as is; only exceptions are
                // rewrapped.
                return productObj.UpdateHits(productID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.UpdateHits(...):" + ex.Message);
            }
        }
        #endregion

        #region 更新单个商品的推广图片文件名
        /// <summary>
        /// 更新单个商品的推广图片文件名
        /// </summary>
        public bool UpdatePromotionImage(string key, string value)
        {
            try
            {
                // key and value are handed to the data layer unchanged; their format is defined
                // there.
                return productObj.UpdatePromotionImage(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.UpdatePromotionImage(...):" + ex.Message);
            }
        }
        #endregion

        #region 更新单个商品的显示状态
        /// <summary>
        /// 更新单个商品的显示状态
        /// </summary>
        public bool UpdateStatus(string key, string value)
        {
            try
            {
                // Same forwarding pattern as UpdatePromotionImage, with key and value passed
                // through unchanged.
                return productObj.UpdateStatus(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.UpdateStatus(...):" + ex.Message);
            }
        }
        #endregion

        #region 更新单个商品的库存量
        /// <summary>
        /// 更新库存
        /// </summary>
        public bool UpdateStockCount(String itemCode, String SKUID, decimal quantity, SqlTransaction trans)
        {
            try
            {
                // trans is passed through, so the stock change belongs to whatever transaction the
                // caller opened instead of one started here.
                return productObj.UpdateStockCount(itemCode, SKUID, quantity, trans);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.UpdateStockCount(...):" + ex.Message);
            }
        }
        #endregion

        #region 更新单个商品销售次数和销售数量
        /// <summary>
        /// 更新销售信息
        /// </summary>
        public bool UpdateOrderCountInfo(String itemCode, decimal orderQuantity, SqlTransaction trans)
        {
            try
            {
                // Like UpdateStockCount, this joins the caller's transaction through trans rather
                // than opening its own.
                return productObj.UpdateOrderCountInfo(itemCode, orderQuantity, trans);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.SQL_UPDATE_ORDERCOUNTINFO(...):" + ex.Message);
            }
        }
        #endregion

        #region 检查商品是否已经存在
        /// <summary>
        /// 检查商品是否已经存在
        /// </summary>
        public bool ExistsByProductCode(string productCode)
        {
            try
            {
                // Add calls this before opening its transaction to reject a repeated product code.
                return productObj.ExistsByProductCode(productCode);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.ExistsByProductCode(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检查商品是否已经存在
        /// </summary>
        public bool ExistsByName(string product_Name)
        {
            try
            {
                // Forwards the name to the data layer and returns its answer unchanged.
                return productObj.ExistsByName(product_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.ExistsByName(...):" + ex.Message);
            }
        }
        #endregion

        #region 以实体类形式返回单条记录
        /// <summary>
        /// 以实体类形式返回单条记录
        /// </summary>
        /// <param name="product_ID">商品ID</param>
        public ProductInfo GetEntity(int product_ID)
        {
            // Only the product row is loaded.
            return GetEntity(product_ID, false, false, false);
        }

        /// <summary>
        /// 以实体类形式返回单条记录
        /// </summary>
        /// <param name="product_ID">商品ID</param>
        public ProductInfo GetEntity(int product_ID,
                                     bool loadImageList,
                                     bool loadAttributes,
                                     bool loadSKUList)
        {
            try
            {
                // The product row is read first; a null result or Product_ID 0 is returned as is,
                // with no child list loaded.
                ProductInfo productInfo = productObj.GetEntity(product_ID);

                if (productInfo != null && productInfo.Product_ID != 0)
                {
                    // 加载商品图片
                    if (loadImageList)
                    {
                        // Images are read in RID ascending order; a DBNull column is skipped, so
                        // that field keeps the ProductImageInfo default.
                        DataTable dt = new ProductImage().GetDataList("Product_ID=" + product_ID.ToString(), "RID ASC");
                        List<ProductImageInfo> imageList = new List<ProductImageInfo>();
                        ProductImageInfo imageInfo = null;
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            imageInfo = new ProductImageInfo();
                            DataRow row = dt.Rows[i];
                            if (row["RID"] != DBNull.Value)
                            {
                                imageInfo.RID = Convert.ToInt32(row["RID"]);
                            }

                            if (row["Product_ID"] != DBNull.Value)
                            {
                                imageInfo.Product_ID = Convert.ToInt32(row["Product_ID"]);
                            }

                            if (row["Product_Image"] != DBNull.Value)
                            {
                                imageInfo.Product_Image = row["Product_Image"].ToString();
                            }

                            if (row["Is_Cover"] != DBNull.Value)
                            {
                                imageInfo.Is_Cover = row["Is_Cover"].ToString();
                            }

                            if (row["Upload_Date"] != DBNull.Value)
                            {
                                // Upload_Date goes through Convert.ToDateTime, so a value that is
                                // not a date throws and is wrapped by the catch below.
                                imageInfo.Upload_Date = Convert.ToDateTime(row["Upload_Date"]);
                            }

                            if (row["Operator_Code"] != DBNull.Value)
                            {
                                imageInfo.Operator_Code = row["Operator_Code"].ToString();
                            }

                            if (row["Operator_Name"] != DBNull.Value)
                            {
                                imageInfo.Operator_Name = row["Operator_Name"].ToString();
                            }

                            imageList.Add(imageInfo);
                        }
                        // ImageList is assigned only when loadImageList is true; otherwise it
                        // keeps whatever the data layer's ProductInfo holds.
                        productInfo.ImageList = imageList;
                    }

                    // 加载商品特性
                    if (loadAttributes)
                    {
                        // Attributes are read in Attribute_ID order, each row giving the attribute
                        // and value IDs plus their display texts.
                        DataTable dt = new ProductAttribute().GetDataList("Product_ID=" + product_ID.ToString(), "Attribute_ID ASC");
                        List<ProductAttributeInfo> attrList = new List<ProductAttributeInfo>();
                        ProductAttributeInfo attrInfo = null;
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            attrInfo = new ProductAttributeInfo();
                            DataRow row = dt.Rows[i];
                            if (row["Product_ID"] != DBNull.Value)
                            {
                                attrInfo.Product_ID = Convert.ToInt32(row["Product_ID"]);
                            }

                            if (row["Attribute_ID"] != DBNull.Value)
                            {
                                attrInfo.Attribute_ID = Convert.ToInt32(row["Attribute_ID"]);
                            }

                            if (row["Value_ID"] != DBNull.Value)
                            {
                                attrInfo.Value_ID = Convert.ToInt32(row["Value_ID"]);
                            }

                            if (row["Attribute_Name"] != DBNull.Value)
                            {
                                attrInfo.Attribute_Name = row["Attribute_Name"].ToString();
                            }

                            if (row["Value_Text"] != DBNull.Value)
                            {
                                attrInfo.Value_Text = row["Value_Text"].ToString();
                            }

                            attrList.Add(attrInfo);
                        }
                        productInfo.Attributes = attrList;
                    }

                    // 加载商品SKU列表
                    if (loadSKUList && productInfo.Is_Has_SKU == "1")
                    {
                        #region 装载SKU信息
                        // SKUs are loaded only when loadSKUList is true and Is_Has_SKU is "1", so
                        // a product flagged otherwise gets no SKU list even when SKU rows exist.
                        DataTable skuDataTable = new SKU().GetDataList("Product_ID=" + product_ID.ToString(), "SKU_ID ASC");
                        List<SKUInfo> skuList = new List<SKUInfo>();
                        SKUInfo skuInfo = null;
                        for (int i = 0; i < skuDataTable.Rows.Count; i++)
                        {
                            skuInfo = new SKUInfo();
                            DataRow row = skuDataTable.Rows[i];
                            if (row["SKU_ID"] != DBNull.Value)
                            {
                                skuInfo.SKU_ID = row["SKU_ID"].ToString();
                            }

                            if (row["Product_ID"] != DBNull.Value)
                            {
                                skuInfo.Product_ID = Convert.ToInt32(row["Product_ID"]);
                            }

                            if (row["SKU"] != DBNull.Value)
                            {
                                skuInfo.SKU = row["SKU"].ToString();
                            }

                            if (row["SKU_Content"] != DBNull.Value)
                            {
                                skuInfo.SKU_Content = row["SKU_Content"].ToString();
                            }

                            if (row["Weight"] != DBNull.Value)
                            {
                                // Weight and Stock go through Convert.ToInt32, so a fractional
                                // stored value would be rounded to the nearest even integer, e.g.
                                // 2.5 becomes 2.
                                skuInfo.Weight = Convert.ToInt32(row["Weight"]);
                            }

                            if (row["Stock"] != DBNull.Value)
                            {
                                skuInfo.Stock = Convert.ToInt32(row["Stock"]);
                            }

                            if (row["Cost_Price"] != DBNull.Value)
                            {
                                // Cost and sale prices keep full decimal precision.
                                skuInfo.Cost_Price = Convert.ToDecimal(row["Cost_Price"]);
                            }

                            if (row["Sale_Price"] != DBNull.Value)
                            {
                                skuInfo.Sale_Price = Convert.ToDecimal(row["Sale_Price"]);
                            }

                            skuList.Add(skuInfo);
                        }
                        #endregion

                        #region 装载SKU项列表

                        // Each SKU's items come from a separate query filtered by its SKU_ID and
                        // ordered by Spec_ID, so a product with n SKUs issues n item queries.
                        foreach (SKUInfo eachSKU in skuList)
                        {
                            DataTable itemDataTable = new SKUItem().GetDataList("SKU_ID='" + eachSKU.SKU_ID + "'", "Spec_ID ASC");
                            List<SKUItemInfo> itemList = new List<SKUItemInfo>();
                            SKUItemInfo itemInfo = null;

                            for (int i = 0; i < itemDataTable.Rows.Count; i++)
                            {
                                itemInfo = new SKUItemInfo();
                                DataRow row = itemDataTable.Rows[i];
                                if (row["SKU_ID"] != DBNull.Value)
                                {
                                    itemInfo.SKU_ID = row["SKU_ID"].ToString();
                                }

                                if (row["Spec_ID"] != DBNull.Value)
                                {
                                    itemInfo.Spec_ID = Convert.ToInt32(row["Spec_ID"]);
                                }

                                if (row["Value_ID"] != DBNull.Value)
                                {
                                    itemInfo.Value_ID = Convert.ToInt32(row["Value_ID"]);
                                }


                                if (row["Spec_Name"] != DBNull.Value)
                                {
                                    itemInfo.Spec_Name = row["Spec_Name"].ToString();
                                }

                                if (row["Value_Text"] != DBNull.Value)
                                {
                                    itemInfo.Value_Text = row["Value_Text"].ToString();
                                }

                                itemList.Add(itemInfo);
                            }
                            eachSKU.Items = itemList;
                         }
                        // SKUList is set only inside this branch; Delete needs it to find
                        // SKU_Items rows.
                        productInfo.SKUList = skuList;

                        #endregion
                    }
                }

                // The returned object may be null or carry Product_ID 0; callers such as AddImages
                // and Delete test both.
                return productInfo;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.GetEntity(...):" + ex.Message);
            }
        }
        #endregion

        #region 以DataTable形式返回列表记录
        /// <summary>
        /// 以DataTable形式返回列表记录
        /// </summary>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter and orderBy go to the data layer unchanged, in the same form GetEntity
                // builds, such as Product_ID=42 with RID ASC.
                return productObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取必要字段
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // The page number and size are forwarded as given; paging rules live in the data
                // layer.
                return productObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取记录数
        /// </summary>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Returns the row count for a filter regardless of paging, to go with the paged
                // GetDataList and GetList.
                return productObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.GetDataListCnt(...):" + ex.Message);
            }
        }
        #endregion

        #region 以列表形式返回列表记录
        /// <summary>
        /// 以列表形式返回列表记录
        /// </summary>
        public List<ProductInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // Runs the same query as GetDataList and converts each row to a ProductInfo; no
                // child lists are loaded, unlike GetEntity with its flags.
                DataTable dtb = productObj.GetDataList(sqlFilter, orderBy);
                List<ProductInfo> dataList = ConvertDataTableToEntityList(dtb);

                return dataList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取必要的字段
        /// </summary>
        public List<ProductInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // The paged rows are converted the same way as in the unpaged overload.
                DataTable dtb = productObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<ProductInfo> dataList = ConvertDataTableToEntityList(dtb);

                return dataList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.GetList(...):" + ex.Message);
            }
        }
        #endregion

        #region 获得商品相关的标签列表
        /// <summary>
        /// 获得商品相关的标签列表
        /// </summary>
        public List<int> GetTagList(int product_ID)
        {
            try
            {
                // Tag IDs come back as ints, while Add and Update take tag IDs as strings.
                return productObj.GetTagList(product_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.GetTagList(...):" + ex.Message);
            }
        }
        #endregion

        #region 获得相关推荐的商品列表
        /// <summary>
        /// 获得相关推荐的商品列表
        /// </summary>
        public DataTable GetRelatedProducts(int product_ID)
        {
            try
            {
                // Returns the data layer's table of related products without conversion.
                return productObj.GetRelatedProducts(product_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.GetRelatedProducts(...):" + ex.Message);
            }
        }
        #endregion

        #region 从数据表格中查询记录列表
        /// <summary>
        /// 从数据表格中查询记录列表
        /// </summary>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                // topNum, filter and order are forwarded unchanged.
                return productObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }
        #endregion

        #region 转换商品列表
        /// <summary>
        /// 转换商品列表
        /// </summary>
        private List<ProductInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            try
            {
                List<ProductInfo> dataList = new List<ProductInfo>();

                ProductInfo entity = null;
                // Rows are converted in table order by the data layer's ConvertDataRowToEntity, so
                // the list keeps the query's ordering; an empty table gives an empty list.
                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    entity = new ProductInfo();

                    DataRow row = dtb.Rows[i];

                    entity = productObj.ConvertDataRowToEntity(row);

                    dataList.Add(entity);
                }

                return dataList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataTableToEntityList(...):" + ex.Message);
            }
        }
        #endregion

        #region 转换成商品对象实体
        /// <summary>
        /// 转换成商品对象实体
        /// </summary>
        public ProductInfo ConvertDataRowToEntity(DataRow row)
        {
            try
            {
                // Public pass-through to the same converter ConvertDataTableToEntityList uses.
                return productObj.ConvertDataRowToEntity(row);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataRowToEntity(...):" + ex.Message);
            }
        }
        #endregion

        #region 设置商品封面图片
        /// <summary>
        /// 设置商品封面图片
        /// </summary>
        public bool SetCover(int imgID, 
                             out string imageFileName, 
                             out string errorMsg, 
                             params object[] args)
        {
            imageFileName = null;
            errorMsg = null;

            try
            {
                ProductImage productImageObj = new ProductImage();
                // The image row supplies both the product ID and the file name, so the caller
                // passes only the image RID.
                ProductImageInfo imageInfo = productImageObj.GetEntity(imgID);
                if (imageInfo == null || imageInfo.RID == 0)
                {
                    errorMsg = "该图片不存在或已经删除！";
                    return false;
                }

                imageFileName = imageInfo.Product_Image;

                // SetCover receives the product ID, image RID and file name, the same arguments
                // DeleteImage passes when it promotes a replacement cover.
                productImageObj.SetCover(imageInfo.Product_ID, imgID, imageFileName);

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.SetCover(...):" + ex.Message);
            }
        }
        #endregion

        #region 设置商品标签
        /// <summary>
        /// 更新新商品标签
        /// </summary>
        public bool SetTag_New(string key, string value)
        {
            try
            {
                // key and value are passed unchanged; what they mean is defined by the data layer.
                return productObj.SetTag_New(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.SetTag_New(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 更新热门商品标签
        /// </summary>
        public bool SetTag_Hot(string key, string value)
        {
            try
            {
                // Same pass-through as SetTag_New, for the hot flag.
                return productObj.SetTag_Hot(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.SetTag_Hot(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 更新推荐商品标签
        /// </summary>
        public bool SetTag_Commend(string key, string value)
        {
            try
            {
                // Same pass-through, for the recommended flag.
                return productObj.SetTag_Commend(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.SetTag_Commend(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新促销商品标签
        /// </summary>
        public bool SetTag_Promotional(string key, string value)
        {
            try
            {
                // Same pass-through, for the promotional flag.
                return productObj.SetTag_Promotional(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.SetTag_Promotional(...):" + ex.Message);
            }
        }
        #endregion

        #endregion
    }
}
