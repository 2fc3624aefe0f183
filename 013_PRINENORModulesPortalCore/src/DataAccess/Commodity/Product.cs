/*
 * Reads and writes product rows in the prefixed Products table, along with the matching SKUs,
 * Products_VS_Tags and RelatedProducts tables, through the SQLHelper wrappers. Table names come
 * from DBConfig.Tb_Prefix and are built into per-instance SQL text fields, and each method pairs
 * one of those texts with parameters made by MakeInParam. Writes that take a SqlTransaction run
 * inside the caller's transaction, so commit and rollback stay with the caller. The single-column
 * updates, the tag setters and all reads run on a connection string instead. Rows become
 * ProductInfo objects through FillEntity for readers or ConvertDataRowToEntity for DataTable rows,
 * and errors raised inside the try blocks are rethrown as plain Exceptions whose message starts
 * with CODE_PATH.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Config;

namespace PRINENOR.Modules.Portal.Core.DataAccess.Commodity
{
    using Models.Commodity;

    /// <summary>
    /// 实体类 Products
    /// 产品 业务处理逻辑
    /// </summary>
    public class Product : DAOBase
    {
        #region Fields
        /// <summary>
        /// Each catch adds its own label after this prefix, so an Insert failure reads
        /// "DAL.Product.Product.Insert(...):" followed by the original message. Only that text is
        /// kept, with no inner exception attached.
        /// </summary>
        private const string CODE_PATH = "DAL.Product.";
        /// <summary>
        /// This field belongs to the instance and is shared by several methods. Insert, Update, the
        /// single-column updates, the stock and order counters and the tag setters each replace it
        /// with their own array, so it holds only what the last such call built. Delete, the Exists
        /// checks and the reads use local arrays instead.
        /// </summary>
        private SqlParameter[] parms;
        /// <summary>
        /// 数据表前缀
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        /// <summary>
        /// 数据表查询字段 - 列表专用的
        /// </summary>
        private static string SELECT_LIST_FIELDS = "Product_ID,ProductType_ID,ProductCategory_ID,Brand_ID,Product_Code,GoodsNo,Product_Name,Input_Code,Unit,Price,Market_Price,Order_Index,Promotion_Image,Product_ShortDesc,Stars,Min_Order_Count,Stock_Count,Weight,Is_New,Is_Commend,Is_Hot,Is_Has_SKU,Hit_Count,Take_Count,Order_Count,Is_Support_Comment,Comment_Count,Haoping_Count,Zhongping_Count,Chaping_Count,Share_Count,Product_Image1,Product_Image_Is_ShowInView,SEO_Title,SEO_Keywords,SEO_Description,Create_Date,Operator_Code,Operator_Name,Status";
        /// <summary>
        /// Inserts every column except Product_ID. The trailing SELECT SCOPE_IDENTITY() returns the
        /// new row's identity as the single scalar that Insert reads, and the parameter names match
        /// those built by GetParameters.
        /// </summary>
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "Products(ProductType_ID,ProductCategory_ID,Brand_ID,Product_Code,GoodsNo,Product_Name,Input_Code,Unit,Price,Market_Price,Order_Index,Promotion_Image,Product_ShortDesc,Product_Desc,SaleSupport_Desc,Parameters_Desc,PackingList_Desc,Stars,Min_Order_Count,Stock_Count,Weight,Is_New,Is_Commend,Is_Hot,Is_Has_SKU,Hit_Count,Take_Count,Order_Count,Is_Support_Comment,Comment_Count,Haoping_Count,Zhongping_Count,Chaping_Count,Share_Count,Product_Image1,Product_Image_Is_ShowInView,SEO_Title,SEO_Keywords,SEO_Description,Create_Date,Operator_Code,Operator_Name,Status)VALUES(@ProductType_ID,@ProductCategory_ID,@Brand_ID,@Product_Code,@GoodsNo,@Product_Name,@Input_Code,@Unit,@Price,@Market_Price,@Order_Index,@Promotion_Image,@Product_ShortDesc,@Product_Desc,@SaleSupport_Desc,@Parameters_Desc,@PackingList_Desc,@Stars,@Min_Order_Count,@Stock_Count,@Weight,@Is_New,@Is_Commend,@Is_Hot,@Is_Has_SKU,@Hit_Count,@Take_Count,@Order_Count,@Is_Support_Comment,@Comment_Count,@Haoping_Count,@Zhongping_Count,@Chaping_Count,@Share_Count,@Product_Image1,@Product_Image_Is_ShowInView,@SEO_Title,@SEO_Keywords,@SEO_Description,@Create_Date,@Operator_Code,@Operator_Name,@Status);SELECT SCOPE_IDENTITY() AS ID";
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "Products WHERE Product_ID=@Product_ID";
        /// <summary>
        /// Stock_Count, the hit, take, order, comment, rating and share counters, Create_Date and
        /// the operator columns are not in this SET list, so Update keeps their stored values. In
        /// this class Stock_Count and Order_Count change only through the increment statements
        /// further down.
        /// </summary>
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "Products SET ProductType_ID=@ProductType_ID,ProductCategory_ID=@ProductCategory_ID,Brand_ID=@Brand_ID,Product_Code=@Product_Code,Product_Name=@Product_Name,Input_Code=@Input_Code,GoodsNo=@GoodsNo,Unit=@Unit,Price=@Price,Market_Price=@Market_Price,Order_Index=@Order_Index,Promotion_Image=@Promotion_Image,Product_ShortDesc=@Product_ShortDesc,Product_Desc=@Product_Desc,SaleSupport_Desc=@SaleSupport_Desc,Parameters_Desc=@Parameters_Desc,PackingList_Desc=@PackingList_Desc,Stars=@Stars,Min_Order_Count=@Min_Order_Count,Weight=@Weight,Is_New=@Is_New,Is_Commend=@Is_Commend,Is_Hot=@Is_Hot,Is_Has_SKU=@Is_Has_SKU,Is_Support_Comment=@Is_Support_Comment,Product_Image1=@Product_Image1,Product_Image_Is_ShowInView=@Product_Image_Is_ShowInView,SEO_Title=@SEO_Title,SEO_Keywords=@SEO_Keywords,SEO_Description=@SEO_Description,Status=@Status WHERE Product_ID=@Product_ID";
        /// <summary>
        /// The increment happens inside the statement, so no prior read is needed and each call
        /// adds exactly one to the stored value.
        /// </summary>
        private string SQL_UPDATE_HITS = "UPDATE " + Tb_Prefix + "Products SET Hit_Count=Hit_Count+1 WHERE Product_ID=@Product_ID";
        private string SQL_UPDATE_PROMOTIONIMAGE = "UPDATE " + Tb_Prefix + "Products SET Promotion_Image=@Promotion_Image WHERE Product_ID=@Product_ID";
        private string SQL_UPDATE_IMAGE = "UPDATE " + Tb_Prefix + "Products SET Product_Image1=@Product_Image1 WHERE Product_ID=@Product_ID";
        private string SQL_UPDATE_STATUS = "UPDATE " + Tb_Prefix + "Products SET Status=@Status WHERE Product_ID=@Product_ID";
        /// <summary>
        /// Matches on Product_Code, not Product_ID, so every row with that code is adjusted. The
        /// quantity is added with its sign, so a negative value lowers the stock.
        /// </summary>
        private string SQL_UPDATE_STOCKCOUNT = "UPDATE " + Tb_Prefix + "Products SET STOCK_COUNT=STOCK_COUNT+@QUANTITY WHERE Product_Code=@Product_Code";
        /// <summary>
        /// Adjusts the SKU row by the same signed quantity. The row is chosen by SKU_ID, not by
        /// product code.
        /// </summary>
        private string SQL_UPDATE_SKUSTOCKCOUNT = "UPDATE " + Tb_Prefix + "SKUs SET STOCK=STOCK+@QUANTITY WHERE SKU_ID=@SKU_ID";
        private string SQL_UPDATE_ORDERCOUNTINFO = "UPDATE " + Tb_Prefix + "Products SET Order_Count=Order_Count+@QUANTITY WHERE Product_Code=@Product_Code";
        private string SQL_SETTAG_NEW = "UPDATE " + Tb_Prefix + "Products SET Is_New=@Is_New WHERE Product_ID=@Product_ID";
        private string SQL_SETTAG_HOT = "UPDATE " + Tb_Prefix + "Products SET Is_Hot=@Is_Hot WHERE Product_ID=@Product_ID";
        private string SQL_SETTAG_COMMEND = "UPDATE " + Tb_Prefix + "Products SET Is_Commend=@Is_Commend WHERE Product_ID=@Product_ID";
        /// <summary>
        /// Selects every column, because FillEntity reads the full set, including the four
        /// description columns.
        /// </summary>
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "Products WHERE Product_ID=@Product_ID";
        /// <summary>
        /// This query and the next one only test whether a first row comes back. Their columns are
        /// never read.
        /// </summary>
        private string SQL_EXISTS_BY_PRODUCTCODE = "SELECT * FROM " + Tb_Prefix + "Products WHERE Product_Code=@Product_Code";
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "Products WHERE Product_Name=@Product_Name";
        /// <summary>
        /// The list fields plus Product_Desc, SaleSupport_Desc, Parameters_Desc and
        /// PackingList_Desc, which together are exactly the columns that ConvertDataRowToEntity
        /// indexes. The filter and ordering are appended by GetDataList.
        /// </summary>
        private string SQL_GETLIST = "SELECT " + SELECT_LIST_FIELDS + ",Product_Desc,SaleSupport_Desc,Parameters_Desc,PackingList_Desc FROM " + Tb_Prefix + "Products";
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "Products";
        private string SQL_GETTAGLIST = "SELECT * FROM " + Tb_Prefix + "Products_VS_Tags";
        /// <summary>
        /// string.Format fills {0} with the row count. The column list contains no other braces, so
        /// Format changes nothing else. The four description columns are left out.
        /// </summary>
        private string SQL_GET_TOPX_LIST = "SELECT TOP {0} " + SELECT_LIST_FIELDS + " FROM " + Tb_Prefix + "Products";
        /// <summary>
        /// The {ProductID} token is filled by String.Replace rather than string.Format. Only
        /// products with Status '2' that are listed as Related_Product_ID for the given product are
        /// returned.
        /// </summary>
        private string SQL_GET_RELATEDPRODUCT_LIST = "SELECT " + SELECT_LIST_FIELDS + " FROM " + Tb_Prefix + "Products WHERE Status='2' AND Product_ID IN (SELECT Related_Product_ID FROM " + Tb_Prefix + "RelatedProducts WHERE Product_ID={ProductID})";
        /// <summary>
        /// Name of the stored procedure called by the paged GetDataList overload. It receives the
        /// table, filter, key field, ordering, page index and page size.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";
        #endregion

        /// <summary>
        /// 向数据表Products增加一条记录的详细数据库操作方法。
        /// </summary>
        /// <param name="entity">实体类Products</param>
        /// <param name="trans">事务处理对象</param>
        /// <param name="keyID">新插入的数据行的自动编号</param>
        /// <returns>操作是否成功</returns>
        public bool Insert(ProductInfo entity, SqlTransaction trans, out int keyID)
        {
            // Stays 0 unless the insert returns a positive identity, so a true result with keyID 0
            // means no usable identity came back.
            keyID = 0;
            try
            {
                // GetParameters also builds @Product_ID, which the insert text does not reference.
                parms = GetParameters(entity);
                // Runs on the caller's transaction. The scalar is the value of the SELECT
                // SCOPE_IDENTITY() that follows the INSERT.
                object result = SQLHelper.ExecuteScalar(trans, CommandType.Text, SQL_INSERT, parms);
                // SCOPE_IDENTITY yields a numeric value, not an int, so it is converted before the
                // test. For a result of 42, Convert.ToInt32 gives 42, which is greater than 0, and
                // keyID becomes 42.
                if (result != null && Convert.ToInt32(result) > 0)
                {
                    keyID = int.Parse(result.ToString());
                }
                // Returns true whenever no exception was raised, whether or not keyID was set.
                return true;
            }
            catch (Exception ex)
            {
                // The original exception's type and stack trace are not carried into the new
                // exception.
                throw new Exception(CODE_PATH + "Product.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 从数据表Products删除一条记录的详细数据库操作方法。
        /// </summary>
        /// <param name="product_ID"></param>
        /// <param name="trans">事务处理对象</param>
        /// <returns>操作是否成功</returns>
        public bool Delete(int product_ID, SqlTransaction trans)
        {
            try
            {
                SqlParameter[] prams = GetKeyParameter(product_ID);
                // Runs inside the caller's transaction with the single key parameter from
                // GetKeyParameter.
                int affectCnt = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_DELETE, prams);
                // affectCnt is 0 when no row has that id. A false result therefore means nothing
                // was deleted, not that an error occurred.
                return (affectCnt > 0);
            }

            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.Delete(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 在数据表Products更新一条记录的详细数据库操作方法。
        /// </summary>
        /// <param name="entity">实体类</param>
        /// <param name="trans">事务处理对象</param>
        /// <returns>操作是否成功</returns>
        public bool Update(ProductInfo entity, SqlTransaction trans)
        {
            try
            {
                // Built inline rather than through GetParameters because the UPDATE text names
                // only the editable columns. Here @Product_ID picks the row in the WHERE clause,
                // and the string and Text types match those used on insert.
                parms = new SqlParameter[]{
				    SQLHelper.MakeInParam("@Product_ID", SqlDbType.Int, entity.Product_ID),
				    SQLHelper.MakeInParam("@ProductType_ID", SqlDbType.Int, entity.ProductType_ID),
				    SQLHelper.MakeInParam("@ProductCategory_ID", SqlDbType.Int, entity.ProductCategory_ID),
				    SQLHelper.MakeInParam("@Brand_ID", SqlDbType.Int, entity.Brand_ID),
				    SQLHelper.MakeInParam("@Product_Code", SqlDbType.VarChar, entity.Product_Code),
				    SQLHelper.MakeInParam("@Product_Name", SqlDbType.VarChar, entity.Product_Name),
				    SQLHelper.MakeInParam("@Input_Code", SqlDbType.VarChar, entity.Input_Code),
				    SQLHelper.MakeInParam("@GoodsNo", SqlDbType.VarChar, entity.GoodsNo),
				    SQLHelper.MakeInParam("@Unit", SqlDbType.VarChar, entity.Unit),
				    SQLHelper.MakeInParam("@Price", SqlDbType.Decimal, entity.Price),
				    SQLHelper.MakeInParam("@Market_Price", SqlDbType.Decimal, entity.Market_Price),
				    SQLHelper.MakeInParam("@Order_Index", SqlDbType.Int, entity.Order_Index),
				    SQLHelper.MakeInParam("@Promotion_Image", SqlDbType.VarChar, entity.Promotion_Image),
				    SQLHelper.MakeInParam("@Product_ShortDesc", SqlDbType.VarChar, entity.Product_ShortDesc),
				    SQLHelper.MakeInParam("@Product_Desc", SqlDbType.Text, entity.Product_Desc),
				    SQLHelper.MakeInParam("@SaleSupport_Desc", SqlDbType.Text, entity.SaleSupport_Desc),
				    SQLHelper.MakeInParam("@Parameters_Desc", SqlDbType.Text, entity.Parameters_Desc),
				    SQLHelper.MakeInParam("@PackingList_Desc", SqlDbType.Text, entity.PackingList_Desc),
				    SQLHelper.MakeInParam("@Stars", SqlDbType.TinyInt, entity.Stars),
				    SQLHelper.MakeInParam("@Min_Order_Count", SqlDbType.Int, entity.Min_Order_Count),
				    SQLHelper.MakeInParam("@Weight", SqlDbType.Int, entity.Weight),
				    SQLHelper.MakeInParam("@Is_New", SqlDbType.VarChar, entity.Is_New),
				    SQLHelper.MakeInParam("@Is_Commend", SqlDbType.VarChar, entity.Is_Commend),
				    SQLHelper.MakeInParam("@Is_Hot", SqlDbType.VarChar, entity.Is_Hot),
				    SQLHelper.MakeInParam("@Is_Has_SKU", SqlDbType.VarChar, entity.Is_Has_SKU),
				    SQLHelper.MakeInParam("@Is_Support_Comment", SqlDbType.VarChar, entity.Is_Support_Comment),
				    SQLHelper.MakeInParam("@Product_Image1", SqlDbType.VarChar, entity.Product_Image1),
				    SQLHelper.MakeInParam("@Product_Image_Is_ShowInView", SqlDbType.VarChar, entity.Product_Image_Is_ShowInView),
				    SQLHelper.MakeInParam("@SEO_Title", SqlDbType.VarChar, entity.SEO_Title),
				    SQLHelper.MakeInParam("@SEO_Keywords", SqlDbType.VarChar, entity.SEO_Keywords),
				    SQLHelper.MakeInParam("@SEO_Description", SqlDbType.VarChar, entity.SEO_Description),
				    SQLHelper.MakeInParam("@Status", SqlDbType.VarChar, entity.Status)
                                       };
                int affectCnt = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_UPDATE, parms);
                // False when no row has entity.Product_ID.
                return (affectCnt > 0);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 在数据表Products更新一条记录字段Hit_Count的详细数据库操作方法。
        /// </summary>
        /// <param name="productID">产品ID</param>
        /// <returns>操作是否成功</returns>
        public bool UpdateHits(int productID)
        {
            try
            {
                parms = new SqlParameter[]{
				    SQLHelper.MakeInParam("@Product_ID", SqlDbType.Int, productID)
                                       };
                // Runs on DBConfig.ConnectionString outside any transaction, so each hit is
                // written on its own, apart from any caller's work.
                int affectCnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_HITS, parms);
                return (affectCnt > 0);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.UpdateHits(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 在数据表Products更新一条记录字段Product_Image1的详细数据库操作方法。 -- 仅提交附件时使用
        /// </summary>
        /// <param name="key">产品ID</param>
        /// <param name="value">图片</param>
        /// <returns>操作是否成功</returns>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                // int.Parse throws FormatException for empty or non-numeric keys,
                // OverflowException for values beyond Int32, and ArgumentNullException for null.
                // The catch rewraps all of these under the UpdateImage label.
                parms = new SqlParameter[]{
				    SQLHelper.MakeInParam("@Product_Image1",SqlDbType.VarChar, value),
				    SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,  int.Parse(key))
                                       };
                // Only Product_Image1 changes. The rest of the row keeps its values.
                int affectCnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_IMAGE, parms);
                return (affectCnt > 0);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.UpdateImage(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 在数据表Products更新一条记录字段Promotion_Image的详细数据库操作方法。 -- 仅提交附件时使用
        /// </summary>
        /// <param name="key">产品ID</param>
        /// <param name="value">促销图片</param>
        /// <returns>操作是否成功</returns>
        public bool UpdatePromotionImage(string key, string value)
        {
            try
            {
                // Key handling is the same as in UpdateImage. Only Promotion_Image is written.
                parms = new SqlParameter[]{
				    SQLHelper.MakeInParam("@Promotion_Image",SqlDbType.VarChar, value),
				    SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,  int.Parse(key))
                                       };
                int affectCnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_PROMOTIONIMAGE, parms);
                return (affectCnt > 0);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.UpdatePromotionImage(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 在数据表Products更新一条记录字段Status的详细数据库操作方法。 -- 仅管理列表页使用
        /// </summary>
        /// <param name="key">产品ID</param>
        /// <param name="value">状态</param>
        /// <returns>操作是否成功</returns>
        public bool UpdateStatus(string key, string value)
        {
            try
            {
                // The status text is stored as given, with no check here against a set of codes.
                // GetRelatedProducts returns only rows whose Status is '2'.
                parms = new SqlParameter[]{
				    SQLHelper.MakeInParam("@Status",SqlDbType.VarChar, value),
				    SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,  int.Parse(key))
                                       };
                int affectCnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_STATUS, parms);
                return (affectCnt > 0);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.UpdateStatus(...):" + ex.Message);
            }
        }



        /// <summary>
        /// 在数据表Products更新一条记录字段Stock_Count的详细数据库操作方法。
        /// </summary>
        /// <returns>操作是否成功</returns>
        public bool UpdateStockCount(string itemCode, string SKUID, decimal quantity, SqlTransaction trans)
        {
            try
            {
                // The quantity is a signed change applied to every product with itemCode. For
                // stock 10 and quantity -3, the row ends at 7.
                parms = new SqlParameter[]{
				        SQLHelper.MakeInParam("@Product_Code",SqlDbType.VarChar, itemCode),
				        SQLHelper.MakeInParam("@Quantity",SqlDbType.Decimal, quantity)
                                       };
                // Runs on the caller's transaction, so the product and SKU adjustments commit or
                // roll back together.
                int affectCnt = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_UPDATE_STOCKCOUNT, parms);
                // Stays 0 when no SKU id is given. The result then depends only on the product
                // update.
                int affectCnt2 = 0;
                // A null or empty SKUID skips the SKU table entirely.
                if (!string.IsNullOrEmpty(SKUID))
                {
                    parms = new SqlParameter[]{
				        SQLHelper.MakeInParam("@SKU_ID",SqlDbType.VarChar, SKUID),
				        SQLHelper.MakeInParam("@Quantity",SqlDbType.Decimal, quantity)
                                       };

                    // Adjusts the SKUs table by the same quantity on the same transaction, so
                    // product and SKU stock move together.
                    affectCnt2 = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_UPDATE_SKUSTOCKCOUNT, parms);

                }

                // True if either statement touched a row. An unknown product code with a matching
                // SKU therefore still reports success.
                return affectCnt > 0 || affectCnt2 > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.UpdateStockCount(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 在数据表Products更新一条记录字段Order_Count的详细数据库操作方法。
        /// </summary>
        /// <returns>操作是否成功</returns>
        public bool UpdateOrderCountInfo(string itemCode, decimal orderQuantity, SqlTransaction trans)
        {
            try
            {
                // Adds orderQuantity to Order_Count for every product with itemCode, on the
                // caller's transaction.
                parms = new SqlParameter[]{
				        SQLHelper.MakeInParam("@Product_Code",SqlDbType.VarChar, itemCode),
				        SQLHelper.MakeInParam("@Quantity",SqlDbType.Decimal, orderQuantity)
                                       };
                int affectCnt = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_UPDATE_ORDERCOUNTINFO, parms);
                // False when no product has that code.
                return (affectCnt > 0);
            }
            catch (Exception ex)
            {
                // This label names the SQL field rather than the method, so a log search for this
                // failure must use that text.
                throw new Exception(CODE_PATH + "Product.SQL_UPDATE_ORDERCOUNTINFO(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 判断指定产品编码的产品是否已经存在于数据库中。
        /// </summary>
        /// <param name="productCode"></param>
        /// <returns>true or false</returns>
        public bool ExistsByProductCode(string productCode)
        {
            bool isExists = false;
            try
            {
                // The code is compared with plain equality in SQL, so case handling follows the
                // column's collation.
                SqlParameter[] prams ={
				SQLHelper.MakeInParam("@Product_Code",SqlDbType.VarChar,productCode)
				};
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_PRODUCTCODE, prams);
                // Any matching row makes the result true. Several matching rows give the same
                // answer.
                if (dr.Read()) { isExists = true; }
                // Closes the reader once the first Read has answered the question.
                dr.Close();
                return isExists;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.ExistsByProductCode(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 判断指定产品名称的产品是否已经存在于数据库中。
        /// </summary>
        /// <param name="product_Name"></param>
        /// <returns>true or false</returns>
        public bool ExistsByName(string product_Name)
        {
            bool isExists = false;
            try
            {
                SqlParameter[] prams ={
				SQLHelper.MakeInParam("@Product_Name",SqlDbType.VarChar,product_Name)
				};
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, prams);
                // True as soon as one row with that exact name exists. Duplicates make no
                // difference.
                if (dr.Read()) { isExists = true; }
                // Closes the reader as soon as the check is done.
                dr.Close();
                return isExists;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.ExistsByName(...):" + ex.Message);
            }
        }




        /// <summary>
        ///  从数据表Products获取一个实体类Products的详细信息。
        /// </summary>
        /// <param name="product_ID"></param>
        /// <returns></returns>
        public ProductInfo GetEntity(int product_ID)
        {
            // Created before the query, so when no row matches, the caller gets this unfilled
            // entity rather than null.
            ProductInfo entity = new ProductInfo();
            try
            {
                SqlParameter[] prams = GetKeyParameter(product_ID);
                // SELECT * must return every column FillEntity reads, because indexing a missing
                // column throws.
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, prams);
                // Product_ID is the key, so at most one row is expected. Only the first row is
                // read.
                if (dr.Read())
                {
                    FillEntity(entity, dr);
                }
                dr.Close();
                return entity;
            }
            catch (Exception ex)
            {
                // This label lacks the "Product." part that the other methods add, so the message
                // reads "DAL.Product.GetEntity(...):".
                throw new Exception(CODE_PATH + "GetEntity(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 填充一个实体类。 
        /// 描述:从数据表Products中读取的SqlDataReader填充实体类Products的数据项。
        /// </summary>
        /// <param name="entity">实体类</param>
        /// <param name="dr">SqlDataReader</param>
        private void FillEntity(ProductInfo entity, SqlDataReader dr)
        {
            // There are no DBNull checks here. A NULL in a numeric or date column makes Convert
            // throw InvalidCastException, while a NULL text column becomes an empty string through
            // DBNull.ToString().
            entity.Product_ID = Convert.ToInt32(dr["Product_ID"]);
            entity.ProductType_ID = Convert.ToInt32(dr["ProductType_ID"]);
            entity.ProductCategory_ID = Convert.ToInt32(dr["ProductCategory_ID"]);
            entity.Brand_ID = Convert.ToInt32(dr["Brand_ID"]);
            entity.Product_Code = dr["Product_Code"].ToString();
            entity.GoodsNo = dr["GoodsNo"].ToString();
            entity.Product_Name = dr["Product_Name"].ToString();
            entity.Input_Code = dr["Input_Code"].ToString();
            entity.Unit = dr["Unit"].ToString();
            entity.Price = Convert.ToDecimal(dr["Price"]);
            entity.Market_Price = Convert.ToDecimal(dr["Market_Price"]);
            entity.Order_Index = Convert.ToInt32(dr["Order_Index"]);
            entity.Promotion_Image = dr["Promotion_Image"].ToString();
            entity.Product_ShortDesc = dr["Product_ShortDesc"].ToString();
            entity.Product_Desc = dr["Product_Desc"].ToString();
            entity.SaleSupport_Desc = dr["SaleSupport_Desc"].ToString();
            entity.Parameters_Desc = dr["Parameters_Desc"].ToString();
            entity.PackingList_Desc = dr["PackingList_Desc"].ToString();
            // Stars is read as a byte, to match the TinyInt parameter used on write. A stored
            // value outside 0 to 255 makes Convert.ToByte throw OverflowException.
            entity.Stars = Convert.ToByte(dr["Stars"]);
            entity.Min_Order_Count = Convert.ToInt32(dr["Min_Order_Count"]);
            entity.Stock_Count = Convert.ToInt32(dr["Stock_Count"]);
            entity.Weight = Convert.ToInt32(dr["Weight"]);
            entity.Is_New = dr["Is_New"].ToString();
            entity.Is_Commend = dr["Is_Commend"].ToString();
            entity.Is_Hot = dr["Is_Hot"].ToString();
            entity.Is_Has_SKU = dr["Is_Has_SKU"].ToString();
            entity.Hit_Count = Convert.ToInt32(dr["Hit_Count"]);
            entity.Take_Count = Convert.ToInt32(dr["Take_Count"]);
            entity.Order_Count = Convert.ToInt32(dr["Order_Count"]);
            entity.Is_Support_Comment = dr["Is_Support_Comment"].ToString();
            entity.Comment_Count = Convert.ToInt32(dr["Comment_Count"]);
            entity.Haoping_Count = Convert.ToInt32(dr["Haoping_Count"]);
            entity.Zhongping_Count = Convert.ToInt32(dr["Zhongping_Count"]);
            entity.Chaping_Count = Convert.ToInt32(dr["Chaping_Count"]);
            entity.Share_Count = Convert.ToInt32(dr["Share_Count"]);
            entity.Product_Image1 = dr["Product_Image1"].ToString();
            entity.Product_Image_Is_ShowInView = dr["Product_Image_Is_ShowInView"].ToString();
            entity.SEO_Title = dr["SEO_Title"].ToString();
            entity.SEO_Keywords = dr["SEO_Keywords"].ToString();
            entity.SEO_Description = dr["SEO_Description"].ToString();
            // Create_Date must hold a non-NULL date, since it is converted without a DBNull check.
            entity.Create_Date = Convert.ToDateTime(dr["Create_Date"]);
            entity.Operator_Code = dr["Operator_Code"].ToString();
            entity.Operator_Name = dr["Operator_Name"].ToString();
            entity.Status = dr["Status"].ToString();
        }

        /// <summary>
        /// 根据条件从数据表Products返回相应的数据集。
        /// 描述:根据带过来的过滤条件返回数据表Products相应的记录。
        /// </summary>
        /// <param name="sqlFilter">不带“WHERE”的SQL过滤条件（例：RoleName='系统管理员')</param>
        /// <param name="orderBy">存在字符，不带关键字“ORDER BY'（例："RoleID desc, RoleName")</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // A null filter becomes an empty string, which then skips the WHERE clause entirely.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // The keyword test runs on an upper-cased, trimmed copy, so " where x=1" and "And x=1"
            // are rejected as well.
            string tempStr = sqlFilter.ToUpper().Trim();
            // These checks sit outside the try, so their exceptions reach the caller without the
            // CODE_PATH prefix.
            if (tempStr.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！"); //防止与关键字冲突 
            }
            if (tempStr.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！"); //防止与关键字冲突  
            }
            // Starts from the full-column list text, so the result includes the four description
            // columns.
            string query_sql = SQL_GETLIST;

            //2012-07-31 修复sql为空时把where也夹杂过来的问题
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                //使用字符串控制起来是为了在做后台管理中增加别寄想的过滤条件
                query_sql += " WHERE 1=1 " + " AND " + sqlFilter;
            }
            // orderBy is added as written. For the filter "Status='2'" and order "Order_Index
            // DESC", the text ends with "WHERE 1=1  AND Status='2' ORDER BY Order_Index DESC".
            if (!string.IsNullOrEmpty(orderBy))
            {
                query_sql += " ORDER BY " + orderBy;
            }
            try
            {
                // Runs on DBConfig.ConnectionString with no parameters. The filter and ordering
                // are already part of the text.
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, query_sql);
                // Only the first table of the DataSet is returned. Its rows carry every column
                // ConvertDataRowToEntity reads.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.GetDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 返回实体记录集
        /// </summary>
        /// <param name="currPage">当前记录页码</param>
        /// <param name="pageSize">页面大小</param>
        /// <param name="sqlFilter">Where过滤条件(不含Where)</param>
        /// <param name="orderBy">记录集排序(不含Order By)</param>
        /// <returns></returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            // Null and keyword handling are the same as in the two-argument overload, with the
            // checks again outside the try.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tempStr = sqlFilter.ToUpper().Trim();
            if (tempStr.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！"); //防止与关键字冲突 
            }
            if (tempStr.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！"); //防止与关键字冲突  
            }


            // The filter goes to the procedure without WHERE. The prefixed table name and
            // Product_ID as the key field tell it what to page over.
            SqlParameter[] prams ={
				    SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,(Tb_Prefix+"Products")),
				    SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
				    SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"Product_ID"),
				    SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),
                    SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,	currPage),
				    SQLHelper.MakeInParam("@PageSize",SqlDbType.Int, pageSize)
			};
            try
            {
                // Runs as a stored procedure on the inherited ConnectionString member, not on
                // DBConfig.ConnectionString as most other reads do.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, prams);
                // Only the first result table produced by the procedure is returned.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.GetDataList(...):" + ex.Message);
            }

        }

        /// <summary>
        /// 返回符合过滤条件的记录总数
        /// </summary>
        /// <param name="sqlFilter">过滤条件，不要加Where关键字</param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Unlike the list methods, the keyword checks here sit inside the try. Their
                // messages therefore come back prefixed with CODE_PATH and the GetDataListCnt
                // label.
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string tempStr = sqlFilter.ToUpper().Trim();
                if (tempStr.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！"); //防止与关键字冲突 
                }
                if (tempStr.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！"); //防止与关键字冲突  
                }

                //2012-07-31 修复sql为空时把where也夹杂过来的问题
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // For the filter "Is_Hot='1'", the text becomes "WHERE Is_Hot='1'". An empty
                    // filter stays empty, so the query adds only a trailing space and counts all
                    // rows.
                    sqlFilter = "WHERE " + sqlFilter;
                }

                string queryAllSQL = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) returns an SQL int, which unboxes directly through the (int) cast. This
                // uses the inherited ConnectionString member, as the paged list does.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, queryAllSQL);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 从数据表Products_VS_Tags获取所有TagID
        /// </summary>
        /// <param name="product_ID"></param>
        /// <returns></returns>
        public List<int> GetTagList(int product_ID)
        {
            try
            {
                // Returned empty, never null, when the product has no tags.
                List<int> tag_ids = new List<int>();
                // product_ID is an int, so its text is plain digits. For id 7 the query ends with
                // "WHERE Product_ID=7".
                string sql = SQL_GETTAGLIST + " WHERE Product_ID=" + product_ID.ToString();
                DataTable dt = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql).Tables[0];
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        // Each row must carry a non-NULL Tag_ID, because Convert.ToInt32 throws on
                        // DBNull.
                        int id = Convert.ToInt32(row["Tag_ID"]);
                        tag_ids.Add(id);
                    }
                }
                return tag_ids;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.GetTagList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据产品id获取相关产品信息
        /// </summary>
        /// <param name="product_ID">产品ID</param>
        /// <returns>DataTable</returns>
        public DataTable GetRelatedProducts(int product_ID)
        {
            try
            {
                // For product 15 the subquery reads "WHERE Product_ID=15", and rows come back by
                // ascending Product_ID. The table holds the list fields only, without the four
                // description columns.
                string sql = SQL_GET_RELATEDPRODUCT_LIST.Replace("{ProductID}", product_ID.ToString()) + " ORDER BY Product_ID ASC";
                DataTable dt = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql).Tables[0];
                // An empty table, not null, is returned when nothing is related.
                return dt;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.GetRelatedProducts(...):" + ex.Message);
            }
        }



        /// <summary>
        ///  从数据表Products获取数据并返回。
        /// </summary>
        /// <param name="topNum">前N条数据</param>
        /// <param name="sqlFilter">不带“WHERE”的SQL过滤条件（例：RoleName='系统管理员')</param>
        /// <param name="orderBy">存在字符，不带关键字“ORDER BY'（例："RoleID desc, RoleName")</param>
        /// <returns>DataTable</returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            // Null and keyword handling match GetDataList, again outside the try.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tempStr = sqlFilter.ToUpper().Trim();
            if (tempStr.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！"); //防止与关键字冲突 
            }
            if (tempStr.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！"); //防止与关键字冲突  
            }
            // For topNum 8 the text starts "SELECT TOP 8". Formatting happens before the filter is
            // appended, so braces inside a filter never reach string.Format.
            string query_sql = string.Format(SQL_GET_TOPX_LIST, topNum.ToString());//2012-07-31 修改String.Format之后的问题
                                                                                   //使用字符串控制起来是为了在做后台管理中增加别寄想的过滤条件
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // The same "WHERE 1=1 AND" joining is used as in GetDataList.
                query_sql += " WHERE 1=1 " + " AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                // When ORDER BY is given, SQL Server takes the first topNum rows in that order.
                // Without it, which rows are returned is not defined.
                query_sql += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, query_sql);
                // These rows lack Product_Desc and the other description columns. Indexing them,
                // as ConvertDataRowToEntity does, throws.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                // Like GetEntity, this label omits the "Product." part.
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 构造插入,更新数据库操作的参数。
        /// </summary>
        /// <param name="entity">实体类</param>
        /// <returns></returns>
        private SqlParameter[] GetParameters(ProductInfo entity)
        {
            // Builds one parameter for every ProductInfo column, including @Product_ID, the
            // counters and the operator fields. Within this class only Insert uses it.
            SqlParameter[] parms ={
				SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,entity.Product_ID),
				SQLHelper.MakeInParam("@ProductType_ID",SqlDbType.Int,entity.ProductType_ID),
				SQLHelper.MakeInParam("@ProductCategory_ID",SqlDbType.Int,entity.ProductCategory_ID),
				SQLHelper.MakeInParam("@Brand_ID",SqlDbType.Int,entity.Brand_ID),
				SQLHelper.MakeInParam("@Product_Code",SqlDbType.VarChar,entity.Product_Code),
				SQLHelper.MakeInParam("@GoodsNo",SqlDbType.VarChar,entity.GoodsNo),
				SQLHelper.MakeInParam("@Product_Name",SqlDbType.VarChar,entity.Product_Name),
				SQLHelper.MakeInParam("@Input_Code",SqlDbType.VarChar,entity.Input_Code),
				SQLHelper.MakeInParam("@Unit",SqlDbType.VarChar,entity.Unit),
				SQLHelper.MakeInParam("@Price",SqlDbType.Decimal,entity.Price),
				SQLHelper.MakeInParam("@Market_Price",SqlDbType.Decimal,entity.Market_Price),
				SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,entity.Order_Index),
				SQLHelper.MakeInParam("@Promotion_Image",SqlDbType.VarChar,entity.Promotion_Image),
				SQLHelper.MakeInParam("@Product_ShortDesc",SqlDbType.VarChar,entity.Product_ShortDesc),
				SQLHelper.MakeInParam("@Product_Desc",SqlDbType.Text,entity.Product_Desc),
				SQLHelper.MakeInParam("@SaleSupport_Desc",SqlDbType.Text,entity.SaleSupport_Desc),
				SQLHelper.MakeInParam("@Parameters_Desc",SqlDbType.Text,entity.Parameters_Desc),
				SQLHelper.MakeInParam("@PackingList_Desc",SqlDbType.Text,entity.PackingList_Desc),
				SQLHelper.MakeInParam("@Stars",SqlDbType.TinyInt,entity.Stars),
				SQLHelper.MakeInParam("@Min_Order_Count",SqlDbType.Int,entity.Min_Order_Count),
				SQLHelper.MakeInParam("@Stock_Count",SqlDbType.Int,entity.Stock_Count),
				SQLHelper.MakeInParam("@Weight",SqlDbType.Int,entity.Weight),
				SQLHelper.MakeInParam("@Is_New",SqlDbType.VarChar,entity.Is_New),
				SQLHelper.MakeInParam("@Is_Commend",SqlDbType.VarChar,entity.Is_Commend),
				SQLHelper.MakeInParam("@Is_Hot",SqlDbType.VarChar,entity.Is_Hot),
				SQLHelper.MakeInParam("@Is_Has_SKU",SqlDbType.VarChar,entity.Is_Has_SKU),
				SQLHelper.MakeInParam("@Hit_Count",SqlDbType.Int,entity.Hit_Count),
				SQLHelper.MakeInParam("@Take_Count",SqlDbType.Int,entity.Take_Count),
				SQLHelper.MakeInParam("@Order_Count",SqlDbType.Int,entity.Order_Count),
				SQLHelper.MakeInParam("@Is_Support_Comment",SqlDbType.VarChar,entity.Is_Support_Comment),
				SQLHelper.MakeInParam("@Comment_Count",SqlDbType.Int,entity.Comment_Count),
				SQLHelper.MakeInParam("@Haoping_Count",SqlDbType.Int,entity.Haoping_Count),
				SQLHelper.MakeInParam("@Zhongping_Count",SqlDbType.Int,entity.Zhongping_Count),
				SQLHelper.MakeInParam("@Chaping_Count",SqlDbType.Int,entity.Chaping_Count),
				SQLHelper.MakeInParam("@Share_Count",SqlDbType.Int,entity.Share_Count),
				SQLHelper.MakeInParam("@Product_Image1",SqlDbType.VarChar,entity.Product_Image1),
				SQLHelper.MakeInParam("@Product_Image_Is_ShowInView",SqlDbType.VarChar,entity.Product_Image_Is_ShowInView),
				SQLHelper.MakeInParam("@SEO_Title",SqlDbType.VarChar,entity.SEO_Title),
				SQLHelper.MakeInParam("@SEO_Keywords",SqlDbType.VarChar,entity.SEO_Keywords),
				SQLHelper.MakeInParam("@SEO_Description",SqlDbType.VarChar,entity.SEO_Description),
				SQLHelper.MakeInParam("@Create_Date",SqlDbType.DateTime,entity.Create_Date),
				SQLHelper.MakeInParam("@Operator_Code",SqlDbType.VarChar,entity.Operator_Code),
				SQLHelper.MakeInParam("@Operator_Name",SqlDbType.VarChar,entity.Operator_Name),
				SQLHelper.MakeInParam("@Status",SqlDbType.VarChar,entity.Status)
			};

            return parms;
        }

        /// <summary>
        /// 构造获取一条记录查询参数。
        /// </summary>
        /// <param name="product_ID"></param>
        /// <returns></returns>
        private SqlParameter[] GetKeyParameter(int product_ID)
        {
            // A single @Product_ID parameter, shared by Delete and GetEntity.
            SqlParameter[] parms ={ SQLHelper.MakeInParam("@Product_ID", SqlDbType.Int, product_ID) };
            return parms;
        }


        /// <summary>
        /// 将DataRow转化为实体
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public ProductInfo ConvertDataRowToEntity(DataRow row)
        {
            // A new entity is made for every call. Columns that are NULL leave whatever default
            // ProductInfo gives them.
            ProductInfo entity = new ProductInfo();

            // Each column is copied only when it is not DBNull, so NULLs do not throw as they do
            // in FillEntity. The row must still contain every column named here, because indexing
            // a missing column throws ArgumentException.
            if (row["Product_ID"] != DBNull.Value) entity.Product_ID = Convert.ToInt32(row["Product_ID"]);
            if (row["ProductType_ID"] != DBNull.Value) entity.ProductType_ID = Convert.ToInt32(row["ProductType_ID"]);
            if (row["ProductCategory_ID"] != DBNull.Value) entity.ProductCategory_ID = Convert.ToInt32(row["ProductCategory_ID"]);
            if (row["Brand_ID"] != DBNull.Value) entity.Brand_ID = Convert.ToInt32(row["Brand_ID"]);
            if (row["Product_Code"] != DBNull.Value) entity.Product_Code = row["Product_Code"].ToString();
            if (row["GoodsNo"] != DBNull.Value) entity.GoodsNo = row["GoodsNo"].ToString();
            if (row["Product_Name"] != DBNull.Value) entity.Product_Name = row["Product_Name"].ToString();
            if (row["Input_Code"] != DBNull.Value) entity.Input_Code = row["Input_Code"].ToString();
            if (row["Unit"] != DBNull.Value) entity.Unit = row["Unit"].ToString();
            if (row["Price"] != DBNull.Value) entity.Price = Convert.ToDecimal(row["Price"]);
            if (row["Market_Price"] != DBNull.Value) entity.Market_Price = Convert.ToDecimal(row["Market_Price"]);
            if (row["Order_Index"] != DBNull.Value) entity.Order_Index = Convert.ToInt32(row["Order_Index"]);
            if (row["Promotion_Image"] != DBNull.Value) entity.Promotion_Image = row["Promotion_Image"].ToString();
            if (row["Product_ShortDesc"] != DBNull.Value) entity.Product_ShortDesc = row["Product_ShortDesc"].ToString();
            if (row["Product_Desc"] != DBNull.Value) entity.Product_Desc = row["Product_Desc"].ToString();
            if (row["SaleSupport_Desc"] != DBNull.Value) entity.SaleSupport_Desc = row["SaleSupport_Desc"].ToString();
            if (row["Parameters_Desc"] != DBNull.Value) entity.Parameters_Desc = row["Parameters_Desc"].ToString();
            if (row["PackingList_Desc"] != DBNull.Value) entity.PackingList_Desc = row["PackingList_Desc"].ToString();
            // A value outside the byte range still makes Convert.ToByte throw, even with the
            // DBNull guard.
            if (row["Stars"] != DBNull.Value) entity.Stars = Convert.ToByte(row["Stars"]);
            if (row["Min_Order_Count"] != DBNull.Value) entity.Min_Order_Count = Convert.ToInt32(row["Min_Order_Count"]);
            if (row["Stock_Count"] != DBNull.Value) entity.Stock_Count = Convert.ToInt32(row["Stock_Count"]);
            if (row["Weight"] != DBNull.Value) entity.Weight = Convert.ToInt32(row["Weight"]);
            if (row["Is_New"] != DBNull.Value) entity.Is_New = row["Is_New"].ToString();
            if (row["Is_Commend"] != DBNull.Value) entity.Is_Commend = row["Is_Commend"].ToString();
            if (row["Is_Hot"] != DBNull.Value) entity.Is_Hot = row["Is_Hot"].ToString();
            if (row["Is_Has_SKU"] != DBNull.Value) entity.Is_Has_SKU = row["Is_Has_SKU"].ToString();
            if (row["Hit_Count"] != DBNull.Value) entity.Hit_Count = Convert.ToInt32(row["Hit_Count"]);
            if (row["Take_Count"] != DBNull.Value) entity.Take_Count = Convert.ToInt32(row["Take_Count"]);
            if (row["Order_Count"] != DBNull.Value) entity.Order_Count = Convert.ToInt32(row["Order_Count"]);
            if (row["Is_Support_Comment"] != DBNull.Value) entity.Is_Support_Comment = row["Is_Support_Comment"].ToString();
            if (row["Comment_Count"] != DBNull.Value) entity.Comment_Count = Convert.ToInt32(row["Comment_Count"]);
            if (row["Haoping_Count"] != DBNull.Value) entity.Haoping_Count = Convert.ToInt32(row["Haoping_Count"]);
            if (row["Zhongping_Count"] != DBNull.Value) entity.Zhongping_Count = Convert.ToInt32(row["Zhongping_Count"]);
            if (row["Chaping_Count"] != DBNull.Value) entity.Chaping_Count = Convert.ToInt32(row["Chaping_Count"]);
            if (row["Share_Count"] != DBNull.Value) entity.Share_Count = Convert.ToInt32(row["Share_Count"]);
            if (row["Product_Image1"] != DBNull.Value) entity.Product_Image1 = row["Product_Image1"].ToString();
            if (row["Product_Image_Is_ShowInView"] != DBNull.Value) entity.Product_Image_Is_ShowInView = row["Product_Image_Is_ShowInView"].ToString();
            if (row["SEO_Title"] != DBNull.Value) entity.SEO_Title = row["SEO_Title"].ToString();
            if (row["SEO_Keywords"] != DBNull.Value) entity.SEO_Keywords = row["SEO_Keywords"].ToString();
            if (row["SEO_Description"] != DBNull.Value) entity.SEO_Description = row["SEO_Description"].ToString();
            // A NULL Create_Date is skipped, leaving the entity's default date in place.
            if (row["Create_Date"] != DBNull.Value) entity.Create_Date = Convert.ToDateTime(row["Create_Date"]);
            if (row["Operator_Code"] != DBNull.Value) entity.Operator_Code = row["Operator_Code"].ToString();
            if (row["Operator_Name"] != DBNull.Value) entity.Operator_Name = row["Operator_Name"].ToString();
            if (row["Status"] != DBNull.Value) entity.Status = row["Status"].ToString();

            return entity;
        }

        /// <summary>
        /// Sets Is_New for one product on DBConfig.ConnectionString. The key is parsed as an int
        /// id, the flag text is stored as given, and the result is false when no row has that id.
        /// </summary>
        public bool SetTag_New(string key, string value)
        {
            try
            {
                parms = new SqlParameter[]{
				    SQLHelper.MakeInParam("@Is_New",SqlDbType.VarChar, value),
				    SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,  int.Parse(key))
                                       };
                int affectCnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_SETTAG_NEW, parms);
                return (affectCnt > 0);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.SetTag_New(...):" + ex.Message);
            }
        }
        /// <summary>
        /// Same pattern as SetTag_New, applied to the Is_Hot column. A non-numeric key is rethrown
        /// under the SetTag_Hot label.
        /// </summary>
        public bool SetTag_Hot(string key, string value)
        {
            try
            {
                parms = new SqlParameter[]{
				    SQLHelper.MakeInParam("@Is_Hot",SqlDbType.VarChar, value),
				    SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,  int.Parse(key))
                                       };
                int affectCnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_SETTAG_HOT, parms);
                return (affectCnt > 0);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.SetTag_Hot(...):" + ex.Message);
            }
        }
        /// <summary>
        /// Same pattern again, for Is_Commend. Each of the three setters writes only its own flag
        /// column.
        /// </summary>
        public bool SetTag_Commend(string key, string value)
        {
            try
            {
                parms = new SqlParameter[]{
				    SQLHelper.MakeInParam("@Is_Commend",SqlDbType.VarChar, value),
				    SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,  int.Parse(key))
                                       };
                int affectCnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_SETTAG_COMMEND, parms);
                return (affectCnt > 0);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Product.SetTag_Commend(...):" + ex.Message);
            }
        }
    }
}
