/*
 * Business rules for product types and their attributes (specifications) with option values. A
 * type row is kept together with its Brands_VS_ProductTypes link rows: Add inserts the links after
 * the type, Update replaces them wholesale, and Delete removes them along with the type's
 * attributes and their values. GetEntity can also load the links into BrandIDs. Attribute and
 * attribute-value writes go through data-access Attribute and AttributeValue objects created per
 * call, and the multi-step writes run inside a TransactionWrapper that is rolled back on any
 * exception. New IDs and default Order_Index values are the column maximum plus one, and filter
 * strings are built by concatenation, with quotes doubled by EscapeSqlText.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Modules.Shop.Core.DataAccess.Commodity;
using PRINENOR.Modules.Shop.Core.Models.Commodity;

namespace PRINENOR.Modules.Shop.Core.Business.Commodity
{
    /// <summary>
    /// ProductType ──商品类型业务类
    /// </summary>
    public class ProductType
    {

        #region 变量声明...
        /// <summary>
        /// Location prefix for rethrown errors, e.g. "Core.ProductType.ProductType.Delete(...):"
        /// followed by the inner message.
        /// </summary>
        private const string CODE_PATH = "Core.ProductType.";
        /// <summary>
        /// Data-access object for the type table, shared by this instance. Attribute work creates
        /// its own data-access objects per call instead.
        /// </summary>
        private PRINENOR.Modules.Shop.Core.DataAccess.Commodity.ProductType productTypeObj;
        #endregion

        #region 构造函数...
        /// <summary>
        /// 商品类型业务类构造函数
        /// </summary>
        public ProductType()
        {
            productTypeObj = new PRINENOR.Modules.Shop.Core.DataAccess.Commodity.ProductType();
        }
        #endregion

        #region 公共方法...

        #region Add(添加)...
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="brandIDList">与类型相关的品牌ID列表</param>
        /// <param name="typeID">添加记录的类型编号</param>
        /// <param name="errorMsg">错误详细信息</param>
        /// <param name="args">参数</param>
        public bool Add(ProductTypeInfo entity, List<string> brandIDList, out int typeID, out string errorMsg, params object[] args)
        {
            // typeID stays 0 when the name is rejected or an exception is thrown. It is set to the
            // reserved ID before Insert runs, so it also holds that ID when Insert returns false.
            typeID = 0;
            errorMsg = null;
            try
            {
                //业务逻辑中的验证
                if (ExistsByName(entity.Type_Name))
                {
                    // Names must be unique across types, and the check runs before an ID is
                    // reserved.
                    errorMsg = "系统中已经存在名称为[" + entity.Type_Name + "]的商品类型！";
                    return false;
                }
                //提取ID
                entity.Type_ID = DataAccess.DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "ProductTypes", "Type_ID", true);
                // Type_ID was set just above to the current maximum plus one, e.g. 7 when the
                // highest is 6. The caller receives it through typeID.
                typeID = entity.Type_ID;
                // Link rows are written only after the type row exists, and not at all when Insert
                // returns false.
                if (productTypeObj.Insert(entity))
                {

                    //关系表
                    if (brandIDList != null && brandIDList.Count > 0)
                    {
                        Dictionary<string, string> relation = null;
                        foreach (string item in brandIDList)
                        {
                            // A fresh dictionary is built for each brand, so each AddRelation call
                            // gets exactly the two columns Brand_ID and ProductType_ID. Brand IDs
                            // are passed as the strings given, and duplicates in the list are each
                            // passed on.
                            relation = new Dictionary<string, string>();
                            relation.Add("Brand_ID", item);
                            relation.Add("ProductType_ID", entity.Type_ID.ToString());
                            // Add's return value reflects only the type insert; the result of
                            // AddRelation is not consulted.
                            DataRelationUtils.AddRelation(DBConfig.Tb_Prefix + "Brands_VS_ProductTypes", relation);
                        }
                    }
                }
                else
                {
                    return false;
                }
                return true;
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".Add(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region Delete(删除)...
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="type_ID">Type_ID</param>
        /// <param name="errorMsg">错误详细信息</param>
        /// <param name="args">参数</param>
        public bool Delete(int type_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                //删除类型，再删除其品牌对照关系、属性（规格）和属性值
                if (!productTypeObj.Delete(type_ID))
                    return false;
                // The type ID is sent as an int parameter named @ProductType_ID, which all three
                // statements in the batch share.
                SqlParameter typeParam = PRINENOR.Utils.SQLHelper.MakeInParam("@ProductType_ID", SqlDbType.Int, type_ID);
                // This runs only after the type row delete succeeded. Brand links are deleted
                // first. Attribute values are found through this type's Attributes rows, so they
                // must be deleted before those rows; in the reverse order the subquery would find
                // nothing and the values would remain.
                PRINENOR.Utils.SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, "DELETE FROM " + DBConfig.Tb_Prefix + "Brands_VS_ProductTypes WHERE ProductType_ID=@ProductType_ID;"
                    + "DELETE FROM " + DBConfig.Tb_Prefix + "AttributeValues WHERE Attribute_ID IN (SELECT Attribute_ID FROM " + DBConfig.Tb_Prefix + "Attributes WHERE ProductType_ID=@ProductType_ID);"
                    + "DELETE FROM " + DBConfig.Tb_Prefix + "Attributes WHERE ProductType_ID=@ProductType_ID", typeParam);
                // Returns true once the batch has run, whatever number of rows each statement
                // removed. A type with no brands or attributes therefore still succeeds.
                return true;
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".Delete(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region Update(更新)...
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="oldName">原名称</param>
        /// <param name="brandIDList">与类型相关的品牌ID列表</param>
        /// <param name="errorMsg">错误详细信息</param>
        /// <param name="args">参数</param>
        public bool Update(ProductTypeInfo entity, List<string> brandIDList, string oldName, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                //业务逻辑中的验证
                if (entity.Type_Name != oldName && ExistsByName(entity.Type_Name))
                {
                    // As in Add, only a changed name is checked against the table, so saving with
                    // the same name does not collide with itself.
                    errorMsg = "系统中已经存在名称为[" + entity.Type_Name + "]的商品类型！";
                    return false;
                }
                // Brand links are rebuilt only when the type row update succeeds. A false result
                // leaves the existing links untouched.
                if (productTypeObj.Update(entity))
                {
                    //关系表
                    string strCmdText = "DELETE FROM " + DBConfig.Tb_Prefix + "Brands_VS_ProductTypes WHERE ProductType_ID=" + entity.Type_ID;
                    // All existing links for the type are dropped first and the list is then
                    // written back. The stored links end up matching brandIDList, and a null or
                    // empty list leaves the type with none.
                    DBUtils.ExecuteNonQuery(strCmdText);

                    if (brandIDList != null && brandIDList.Count > 0)
                    {
                        Dictionary<string, string> relation = null;
                        foreach (string item in brandIDList)
                        {
                            relation = new Dictionary<string, string>();
                            relation.Add("Brand_ID", item);
                            relation.Add("ProductType_ID", entity.Type_ID.ToString());
                            DataRelationUtils.AddRelation(DBConfig.Tb_Prefix + "Brands_VS_ProductTypes", relation);
                        }
                    }
                }
                else
                {
                    return false;
                }
                return true;
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".Update(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region ExistsByID(根据ID判断记录是否存在)...
        /// <summary>
        /// 根据ID判断记录是否存在
        /// </summary>
        /// <param name="type_ID">Type_ID</param> 
        public bool ExistsByID(int type_ID)
        {
            try
            {
                return productTypeObj.ExistsByID(type_ID);
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".ExistsByID(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region ExistsByName(根据Name判断记录是否存在)...
        /// <summary>
        /// 根据Name判断记录是否存在
        /// </summary>
        /// <param name="type_Name">Type_Name</param> 
        public bool ExistsByName(string type_Name)
        {
            try
            {
                return productTypeObj.ExistsByName(type_Name);
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".ExistsByName(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region GetEntity(获取实体对象)...
        /// <summary>
        /// 获取实体对象
        /// </summary>
        /// <param name="type_ID">Type_ID</param>
        /// <returns>实体对象</returns>
        public ProductTypeInfo GetEntity(int type_ID)
        {
            try
            {
                // Loads the plain entity without brand links. An error inside the overload is
                // wrapped by both methods, which gives a doubled GetEntity(...) prefix.
                return this.GetEntity(type_ID, false);
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".GetEntity(...)" + ":" + exp.Message);
            }
        }

        /// <summary>
        /// 获取实体对象
        /// </summary>
        /// <param name="type_ID">Type_ID</param>
        /// <param name="loadRelatedBrands">装载相关的品牌集合</param>
        /// <returns>实体对象</returns>
        public ProductTypeInfo GetEntity(int type_ID, bool loadRelatedBrands)
        {
            try
            {
                // Whatever the data-access layer returns is passed back. Brand loading is skipped
                // when the result is null or has Type_ID 0.
                ProductTypeInfo entity = productTypeObj.GetEntity(type_ID);
                if (loadRelatedBrands && entity != null && entity.Type_ID != 0)
                {
                    // type_ID is an int, so only digits are appended.
                    string strCmdText = "SELECT Brand_ID,ProductType_ID FROM " + DBConfig.Tb_Prefix
                        + "Brands_VS_ProductTypes WHERE ProductType_ID=" + type_ID.ToString();
                    // Only the first table of the result set is read.
                    DataTable dt = DBUtils.ExecuteDataSet(strCmdText).Tables[0];
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        int brandID = 0;
                        // Each linked Brand_ID is converted to int and appended to BrandIDs,
                        // keeping whatever that collection already held. With no rows, BrandIDs
                        // stays as the entity arrived.
                        foreach (DataRow dr in dt.Rows)
                        {
                            brandID = Convert.ToInt32(dr["Brand_ID"]);
                            entity.BrandIDs.Add(brandID);
                        }
                    }
                }

                return entity;
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".GetEntity(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region GetDataList(获取数据集)...
        /// <summary>
        /// 获取数据集
        /// </summary>
        /// <param name="sqlFilter">WHERE后的SQL语句</param>
        /// <param name="orderBy">排序</param>
        /// <returns>获取指定的数据集</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                return productTypeObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".GetDataList(...)" + ":" + exp.Message);
            }
        }

        /// <summary>
        /// 获取数据集
        /// </summary>
        /// <param name="currPage">当前显示记录所在页码</param>
        /// <param name="pageSize">每页显示的记录数量</param>
        /// <param name="sqlFilter">WHERE后的SQL语句</param>
        /// <param name="orderBy">排序</param>
        /// <returns>获取指定的数据集</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Paged form of the query above. Both overloads share the same error prefix.
                return productTypeObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".GetDataList(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region GetDataListCnt(获得指定查询条件的记录数)...
        /// <summary>
        /// 获得指定查询条件的记录数
        /// </summary>
        /// <param name="sqlFilter">WHERE后的SQL语句</param>
        /// <returns>获得指定查询条件的记录数</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                return productTypeObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".GetDataListCnt(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region GetList(获取数据列表)...
        /// <summary>
        /// 获取数据列表
        /// </summary>
        /// <param name="sqlFilter">WHERE后的SQL语句</param>
        /// <param name="orderBy">排序</param>
        /// <returns>获取指定的数据列表</returns>
        public List<ProductTypeInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // Maps rows to ProductTypeInfo through ConvertDataTableToEntityList. Mapping
                // errors are wrapped with the GetList prefix.
                DataTable dt = productTypeObj.GetDataList(sqlFilter, orderBy);
                List<ProductTypeInfo> list = ConvertDataTableToEntityList(dt);
                return list;
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".GetList(...)" + ":" + exp.Message);
            }
        }

        /// <summary>
        /// 获取数据列表
        /// </summary>
        /// <param name="currPage">当前显示记录所在页码</param>
        /// <param name="pageSize">每页显示的记录数量</param>
        /// <param name="sqlFilter">WHERE后的SQL语句</param>
        /// <param name="orderBy">排序</param>
        /// <returns>获取指定的数据列表</returns>
        public List<ProductTypeInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                DataTable dt = productTypeObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<ProductTypeInfo> list = ConvertDataTableToEntityList(dt);
                return list;
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".GetList(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region ConvertDataTableToEntityList(转换数据集为业务对象集)...
        /// <summary>
        /// 转换数据集为业务对象集
        /// </summary>
        /// <param name="dtb">数据集</param>
        /// <returns>业务对象集</returns>
        private List<ProductTypeInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            List<ProductTypeInfo> entityList = new List<ProductTypeInfo>();
            ProductTypeInfo entity = null;
            // Creates one entity per row, in row order. An empty table yields an empty list.
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                entity = new ProductTypeInfo();
                DataRow dr = dtb.Rows[i];
                // The Type_ID, Type_Name, Input_Code, Order_Index and Status columns must all be
                // present, or the DataRow indexer throws. DBNull leaves a property at its default,
                // and BrandIDs is never filled here.
                if (dr["Type_ID"] != DBNull.Value)
                {
                    entity.Type_ID = Convert.ToInt32(dr["Type_ID"]);
                }
                if (dr["Type_Name"] != DBNull.Value)
                {
                    entity.Type_Name = dr["Type_Name"].ToString();
                }
                if (dr["Input_Code"] != DBNull.Value)
                {
                    entity.Input_Code = dr["Input_Code"].ToString();
                }
                if (dr["Order_Index"] != DBNull.Value)
                {
                    entity.Order_Index = Convert.ToInt32(dr["Order_Index"]);
                }
                if (dr["Status"] != DBNull.Value)
                {
                    // Status is read as text, whatever its column type.
                    entity.Status = dr["Status"].ToString();
                }
                entityList.Add(entity);
            }

            return entityList;
        }
        #endregion

        #region AddAttribute(添加商品属性(规格))...
        /// <summary>
        /// 添加商品属性(规格)
        /// </summary>
        /// <param name="entity">商品属性(规格)信息实体</param>
        /// <param name="errorMsg">错误详细信息</param>
        /// <param name="args">参数</param>
        public bool AddAttribute(AttributeInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            // Data-access objects are created per call. attributeValueObj is created only when
            // there are values to insert.
            PRINENOR.Modules.Shop.Core.DataAccess.Commodity.Attribute attributeObj = new PRINENOR.Modules.Shop.Core.DataAccess.Commodity.Attribute();
            AttributeValue attributeValueObj;
            // An attribute counts as a duplicate only when type, name and UsageMode all match, so
            // one name may exist once per usage mode. Quotes are doubled first, so Men's becomes
            // Men''s. A null name or mode turns into '' in the text.
            string strCmdText = "ProductType_ID=" + entity.ProductType_ID.ToString() + " AND Attribute_Name='" + EscapeSqlText(entity.Attribute_Name)
                                + "' AND UsageMode='" + EscapeSqlText(entity.UsageMode) + "'";
            // This check and the ID lookup below run outside the try, so their failures reach the
            // caller without the AddAttribute prefix.
            if (attributeObj.GetDataListCnt(strCmdText) > 0)
            {
                errorMsg = "该商品类型中已经存在名为“" + entity.Attribute_Name + "”的属性或规格！";
                return false;
            }
            // The new ID is the current maximum plus one, and Order_Index copies it. For example,
            // both are 15 when the highest Attribute_ID was 14.
            entity.Attribute_ID = DataAccess.DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "Attributes", "Attribute_ID", true);
            entity.Order_Index = entity.Attribute_ID;
            try
            {
                using (TransactionWrapper db = new TransactionWrapper())
                {
                    try
                    {
                        // The attribute row and its values share db.Transaction. Any exception
                        // inside leads to Rollback before it is rethrown, and Complete is reached
                        // only after every insert returned true.
                        db.BeginTrans();
                        int attributeID = entity.Attribute_ID;
                        if (!attributeObj.Insert(entity, db.Transaction))
                        {
                            throw new Exception("添加特性失败！");
                        }

                        // Values must not be null. Each value is given the new attribute's ID
                        // before insertion, overwriting any Attribute_ID it carried.
                        if (entity.Values.Count > 0)
                        {
                            attributeValueObj = new AttributeValue();
                            foreach (AttributeValueInfo item in entity.Values)
                            {
                                item.Attribute_ID = attributeID;
                                if (!attributeValueObj.Insert(item, db.Transaction))
                                {
                                    throw new Exception("添加特性值失败！");
                                }
                            }
                        }

                        db.Complete();
                        return true;
                    }
                    catch (Exception)
                    {
                        // Rolls back and rethrows the same exception, which the outer catch then
                        // prefixes.
                        db.Rollback();
                        throw;
                    }
                }
            }
            catch (Exception exp)
            {
                // For example, a failed value insert surfaces as
                // "Core.ProductType.ProductType.AddAttribute(...):" followed by the inner failure
                // message.
                throw new Exception(CODE_PATH + this.GetType().Name + ".AddAttribute(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region DeleteAttribute(删除属性)...
        /// <summary>
        /// 删除属性
        /// </summary>
        /// <param name="attributeID">属性ID</param>
        /// <param name="errorMsg">错误详细信息</param>
        /// <param name="args">参数</param>
        public bool DeleteAttribute(int attributeID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                using (TransactionWrapper db = new TransactionWrapper())
                {
                    try
                    {
                        db.BeginTrans();
                        PRINENOR.Modules.Shop.Core.DataAccess.Commodity.Attribute attributeObj = new PRINENOR.Modules.Shop.Core.DataAccess.Commodity.Attribute();
                        // The attribute row is deleted first and its values second, on the same
                        // transaction. If Delete returns false, the thrown exception skips the
                        // values delete and triggers Rollback.
                        if (!attributeObj.Delete(attributeID, db.Transaction))
                        {
                            throw new Exception("删除特性失败！");
                        }

                        // Removes every value of the attribute. attributeID is an int, so only
                        // digits are appended, and zero deleted rows is not an error.
                        string strCmdText = "DELETE FROM " + DBConfig.Tb_Prefix + "AttributeValues WHERE Attribute_ID="
                             + attributeID;
                        DBUtils.ExecuteNonQuery(strCmdText,db.Transaction);
                        db.Complete();
                        return true;
                    }
                    catch (Exception)
                    {
                        db.Rollback();
                        throw;
                    }
                }
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".DeleteAttribute(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region UpdateAttribute(更新商品属性(规格))...
        /// <summary>
        /// 更新商品属性(规格)
        /// </summary>
        /// <param name="entity">商品属性(规格)信息实体</param>
        /// <param name="errorMsg">错误详细信息</param>
        /// <param name="args">参数</param>
        public bool UpdateAttribute(AttributeInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                using (TransactionWrapper db = new TransactionWrapper())
                {
                    try
                    {
                        db.BeginTrans();
                        PRINENOR.Modules.Shop.Core.DataAccess.Commodity.Attribute attributeObj = new PRINENOR.Modules.Shop.Core.DataAccess.Commodity.Attribute();
                        // Only the attribute row is passed to Update. This method writes no values
                        // and, unlike AddAttribute, runs no duplicate-name check.
                        if (!attributeObj.Update(entity, db.Transaction))
                        {
                            throw new Exception("更新特性失败！");
                        }
                        db.Complete();
                        return true;
                    }
                    catch (Exception)
                    {
                        db.Rollback();
                        throw;
                    }
                }
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".UpdateAttribute(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region GetAttributeList(获取商品属性(规格)数据列表)...
        /// <summary>
        /// 获取商品属性(规格)数据列表
        /// </summary>
        /// <param name="productTypeID">产品类型ID</param>
        /// <param name="sqlFilter">WHERE后的SQL语句</param>
        /// <param name="orderBy">排序</param>
        /// <returns>获取指定的商品属性(规格)数据列表</returns>
        public DataTable GetAttributeList(int productTypeID, string sqlFilter, string orderBy)
        {
            try
            {
                // The type restriction is appended with AND: filter "Status='1'" with type 5 gives
                // "Status='1' AND ProductType_ID=5", and a null or empty filter gives just
                // "ProductType_ID=5". The filter is not parenthesised, so a filter containing OR
                // needs its own parentheses to stay within the type.
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    sqlFilter = sqlFilter + " AND ProductType_ID=" + productTypeID.ToString();
                }
                else
                {
                    sqlFilter = "ProductType_ID=" + productTypeID.ToString();
                }
                PRINENOR.Modules.Shop.Core.DataAccess.Commodity.Attribute attributeObj = new PRINENOR.Modules.Shop.Core.DataAccess.Commodity.Attribute();
                return attributeObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".GetAttributeList(...)" + ":" + exp.Message);
            }
        }


        /// <summary>
        /// 获取商品属性(规格)信息实体
        /// </summary>
        /// <param name="attribute_ID">Attribute_ID</param>
        /// <param name="loadOptions">装载选项</param>
        /// <returns>实体对象</returns>
        public AttributeInfo GetAttributeEntity(int attribute_ID, bool loadOptions)
        {
            try
            {
                PRINENOR.Modules.Shop.Core.DataAccess.Commodity.Attribute attributeObj = new PRINENOR.Modules.Shop.Core.DataAccess.Commodity.Attribute();
                AttributeInfo entity = attributeObj.GetEntity(attribute_ID);
                // Values are loaded only when requested, and only for a found attribute with a
                // positive ID. Otherwise Values is left as GetEntity returned it.
                if (loadOptions && entity != null && entity.Attribute_ID > 0)
                {
                    AttributeValue attributeValueObj = new AttributeValue();
                    // Values come back ordered by Order_Index ascending, and the list keeps that
                    // order.
                    DataTable dt = attributeValueObj.GetDataList("Attribute_ID=" + attribute_ID.ToString(),"Order_Index ASC");
                    List<AttributeValueInfo> values = new List<AttributeValueInfo>();
                    AttributeValueInfo attributeValueInfo = null;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        attributeValueInfo = new AttributeValueInfo();
                        DataRow dr = dt.Rows[i];
                        // Value_ID, Attribute_ID, Value_Text, Value_Image and Order_Index must be
                        // columns of the result. DBNull leaves a property at its default.
                        if (dr["Value_ID"] != DBNull.Value)
                        {
                            attributeValueInfo.Value_ID = Convert.ToInt32(dr["Value_ID"]);
                        }
                        if (dr["Attribute_ID"] != DBNull.Value)
                        {
                            attributeValueInfo.Attribute_ID = Convert.ToInt32(dr["Attribute_ID"]);
                        }
                        if (dr["Value_Text"] != DBNull.Value)
                        {
                            attributeValueInfo.Value_Text = dr["Value_Text"].ToString();
                        }
                        if (dr["Value_Image"] != DBNull.Value)
                        {
                            attributeValueInfo.Value_Image = dr["Value_Image"].ToString();
                        }
                        if (dr["Order_Index"] != DBNull.Value)
                        {
                            attributeValueInfo.Order_Index = Convert.ToInt32(dr["Order_Index"]);
                        }
                        values.Add(attributeValueInfo);
                    }
                    // The loaded list replaces Values rather than adding to it.
                    entity.Values = values;
                }

                return entity;
            }
            catch (Exception exp)
            {
                // This prefix uses the fixed name Attribute, giving
                // "Core.ProductType.Attribute.GetAttributeEntity(...):" followed by the inner
                // message.
                throw new Exception(CODE_PATH + "Attribute" + ".GetAttributeEntity(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region AddAttributeValue(添加属性值)...
        /// <summary>
        /// 添加属性值
        /// </summary>
        /// <param name="entity">商品属性(规格)选项值</param>
        /// <param name="errorMsg">错误详细信息</param>
        /// <param name="args">参数</param>
        public bool AddAttributeValue(AttributeValueInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            PRINENOR.Modules.Shop.Core.DataAccess.Commodity.AttributeValue attributeValueObj = new PRINENOR.Modules.Shop.Core.DataAccess.Commodity.AttributeValue();
            // A value is a duplicate when the same attribute already has exactly this text after
            // quote doubling. A null text turns into ''.
            string strCmdText = "Attribute_ID=" + entity.Attribute_ID.ToString() + " AND Value_Text='" + EscapeSqlText(entity.Value_Text) + "'";
            // As in AddAttribute, this check and the ID lookup run outside the try, so their
            // errors are not prefixed.
            if (attributeValueObj.GetDataListCnt(strCmdText) > 0)
            {
                errorMsg = "值“"+entity.Value_Text+"”已存在！";
                return false;
            }
            // Value_ID is the highest Value_ID across all attributes plus one, and Order_Index
            // copies it. For example, both are 31 when the highest was 30.
            entity.Value_ID = DataAccess.DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "AttributeValues", "Value_ID", true);
            entity.Order_Index = entity.Value_ID;
            try
            {
                using (TransactionWrapper db = new TransactionWrapper())
                {
                    try
                    {
                        db.BeginTrans();
                        // A single insert runs inside a transaction. A false result is turned into
                        // an exception so that the rollback path runs.
                        if (!attributeValueObj.Insert(entity, db.Transaction))
                        {
                            throw new Exception("添加失败！");
                        }
                        db.Complete();
                        return true;
                    }
                    catch (Exception)
                    {
                        db.Rollback();
                        throw;
                    }
                }
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".AddAttributeValue(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region DeleteAttributeValue(删除属性值)...
        /// <summary>
        /// 删除属性值
        /// </summary>
        /// <param name="valueID">属性值ID</param>
        /// <param name="errorMsg">错误详细信息</param>
        /// <param name="args">参数</param>
        public bool DeleteAttributeValue(int valueID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                PRINENOR.Modules.Shop.Core.DataAccess.Commodity.AttributeValue attributeValueObj = new PRINENOR.Modules.Shop.Core.DataAccess.Commodity.AttributeValue();
                // Deletes the one value row without a transaction and returns the data-access
                // result unchanged.
                return attributeValueObj.Delete(valueID);
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".DeleteAttributeValue(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region  GetAttributeValueDataList(获取属性值数据列表)...
        /// <summary>
        /// 获取属性值数据列表
        /// </summary>
        /// <param name="AttributeID">商品属性ID</param>
        /// <param name="sqlFilter">WHERE后的SQL语句</param>
        /// <param name="orderBy">排序</param>
        /// <returns>获取指定属性值数据列表</returns>
        public DataTable GetAttributeValueDataList(int AttributeID, string sqlFilter, string orderBy)
        {
            try
            {
                // Uses the same joining rule as GetAttributeList. For example, AttributeID 9 with
                // no filter gives "Attribute_ID=9".
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    sqlFilter = sqlFilter + " AND Attribute_ID=" + AttributeID.ToString();
                }
                else
                {
                    sqlFilter = "Attribute_ID=" + AttributeID.ToString();
                }
                PRINENOR.Modules.Shop.Core.DataAccess.Commodity.AttributeValue attributeValueObj = new PRINENOR.Modules.Shop.Core.DataAccess.Commodity.AttributeValue();
                return attributeValueObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".GetAttributeValueDataList(...)" + ":" + exp.Message);
            }
        }

        /// <summary>
        /// 获取属性值数据列表
        /// </summary>
        /// <param name="sqlFilter">WHERE后的SQL语句</param>
        /// <param name="orderBy">排序</param>
        /// <returns>获取指定属性值数据列表</returns>
        public DataTable GetAttributeValueDataList(string sqlFilter, string orderBy)
        {
            try
            {
                PRINENOR.Modules.Shop.Core.DataAccess.Commodity.AttributeValue attributeValueObj = new PRINENOR.Modules.Shop.Core.DataAccess.Commodity.AttributeValue();
                // No attribute restriction is added here, so the filter alone decides which values
                // come back.
                return attributeValueObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".GetAttributeValueDataList(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #endregion

        #region EscapeSqlText(转义SQL字符串中的单引号)...
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value">字符串</param>
        /// <returns>转义后的字符串</returns>
        private static string EscapeSqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' literal; for example,
            // O'Neil becomes O''Neil. Null stays null, and string concatenation then turns it into
            // nothing.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion

    }
}
