/*
 * Business layer for product types, their attributes and attribute values, sitting between callers
 * and the data-access ProductType, Attribute and AttributeValue classes. Add and Update first
 * reject a duplicate type name and then write the type row. After that they write rows in the
 * brand-to-type relation table from the given brand ID list. Delete removes the type and then its
 * brand relations, attributes and attribute values. New IDs for types, attributes and values are
 * the current column maximum plus one, read just before the insert. The attribute write methods,
 * except DeleteAttributeValue, run inside a TransactionWrapper and roll back on any failure.
 * Errors caught in the try blocks are rethrown as a plain Exception whose message is CODE_PATH,
 * the method name and the caught message.
 */
using System;
using System.Data;
using System.Collections.Generic;
using PRINENOR.FX.Core;
using PRINENOR.Modules.Portal.Core.Models.Commodity;
using PRINENOR.Modules.Portal.Core.DataAccess;
using PRINENOR.Modules.Portal.Core.DataAccess.Commodity;
using PRINENOR.Modules.Portal.Core.Config;

namespace PRINENOR.Modules.Portal.Core.Business.Commodity
{
    /// <summary>
    /// 商品类型
    /// </summary>
    public class ProductType
    {
        #region 变量



        #region CODE_PATH

        /// <summary>
        /// Prefix for rethrown error messages. Together with the literal in each catch, an error in
        /// Add reads "Core.ProductType.ProductType.Add(...):" followed by the caught message.
        /// </summary>
        private const string CODE_PATH = "Core.ProductType.";

        #endregion

        /// <summary>
        /// 商品类型的数据库访问对象
        /// </summary>
        private PRINENOR.Modules.Portal.Core.DataAccess.Commodity.ProductType productTypeObj = null;

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>      
        public ProductType()
        {
            // Each business object builds its own data-access instance. The type-level methods
            // share this one, while the attribute methods create Attribute or AttributeValue
            // objects on each call.
            productTypeObj = new PRINENOR.Modules.Portal.Core.DataAccess.Commodity.ProductType();
        }

        #endregion

        #region 添加、更新、删除

        /// <summary>
        /// 添加商品类型
        /// </summary>
        /// <param name="entity">商品类型的实体</param>
        /// <param name="brandIDList">品牌ID列表</param>
        /// <param name="typeID">类型ID</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">参数数组</param>
        /// <returns></returns>
        public bool Add(ProductTypeInfo entity, List<string> brandIDList, out int typeID, out string errorMsg, params object[] args)
        {
            // Out values are set first, so the duplicate-name return leaves typeID at 0. errorMsg
            // is filled only by the name check.
            typeID = 0;
            errorMsg = null;

            try
            {
                //判断是否已经存在相同名称
                if (this.ExistsByName(entity.Type_Name))
                {
                    // A duplicate name is a normal false result carrying a message for the user,
                    // not an exception.
                    errorMsg = "系统中已经存在名称为[" + entity.Type_Name + "]的商品类型！";
                    return false;
                }

                // GetMaxValue with true returns the column maximum plus one. If the largest
                // Type_ID is 7, the new type gets 8.
                entity.Type_ID = DataAccess.DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "ProductTypes", "Type_ID", true);
                // typeID is set before Insert runs, so a false return from a failed insert still
                // carries the computed ID.
                typeID = entity.Type_ID;

                // Brand relations are written only after the type insert reports success.
                if (productTypeObj.Insert(entity))
                {
                    //添加关系
                    if (brandIDList != null && brandIDList.Count > 0)
                    {
                        Dictionary<string, string> kvList = null;
                        // There is one AddRelation call per list entry. A null or empty list adds
                        // none, and a repeated brand ID leads to a repeated call.
                        foreach (string brand_ID in brandIDList)
                        {
                            // A new dictionary is built per brand, mapping relation-table column
                            // names to string values. That is why the int type ID is converted
                            // with ToString.
                            kvList = new Dictionary<string, string>();
                            kvList.Add("Brand_ID", brand_ID);
                            kvList.Add("ProductType_ID", entity.Type_ID.ToString());
                            DataRelationUtils.AddRelation(DBConfig.Tb_Prefix + "Brands_VS_ProductTypes", kvList);
                        }
                    }
                }
                else
                {
                    // A failed insert returns false with errorMsg left null, unlike the
                    // duplicate-name case.
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Only the caught message text is carried into the new exception, after the
                // CODE_PATH prefix.
                throw new Exception(CODE_PATH + "ProductType.Add(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除商品类型
        /// </summary>
        /// <param name="type_ID">商品类型ID</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">参数数组</param>
        /// <returns></returns>
        public bool Delete(int type_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;

            try
            {
                //删除类型，再删除其品牌对照关系、属性（规格）和属性值
                if (!productTypeObj.Delete(type_ID))
                    return false;
                // Nothing else is removed when the type delete reports false. This single int
                // parameter is shared by all three statements of the batch below.
                System.Data.SqlClient.SqlParameter typeParam = PRINENOR.Utils.SQLHelper.MakeInParam("@ProductType_ID", SqlDbType.Int, type_ID);
                // Brand relations go first. Attribute values are then found through a subquery on
                // the Attributes table, so they must be deleted before their attribute rows.
                // Swapping the last two statements would find no attributes and leave the values
                // behind.
                PRINENOR.Utils.SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, "DELETE FROM " + DBConfig.Tb_Prefix + "Brands_VS_ProductTypes WHERE ProductType_ID=@ProductType_ID;"
                    + "DELETE FROM " + DBConfig.Tb_Prefix + "AttributeValues WHERE Attribute_ID IN (SELECT Attribute_ID FROM " + DBConfig.Tb_Prefix + "Attributes WHERE ProductType_ID=@ProductType_ID);"
                    + "DELETE FROM " + DBConfig.Tb_Prefix + "Attributes WHERE ProductType_ID=@ProductType_ID", typeParam);
                // Returns true even when the batch removed nothing, for example for a type that
                // had no brands or attributes.
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.Delete(...):" + ex.Message);
            }
        }

        ///<summary>
        /// 更新商品类型
        ///</summary>
        ///<param name="entity">商品类型的实体</param>
        /// <param name="brandIDList">品牌ID列表</param>
        /// <param name="oldName">旧名称</param>
        ///<param name="errorMsg">错误信息</param>
        /// <param name="args">参数数组</param>
        ///<returns></returns>
        public bool Update(ProductTypeInfo entity, List<string> brandIDList, string oldName, out string errorMsg, params object[] args)
        {
            errorMsg = null;

            try
            {
                //判断是否已经存在相同分类名称
                if (entity.Type_Name != oldName && ExistsByName(entity.Type_Name))
                {
                    // The name check runs only when the new name differs from oldName by ordinal
                    // string comparison. Saving a type under its own name passes, while renaming
                    // it to another type's name ends here.
                    errorMsg = "系统中已经存在名称为[" + entity.Type_Name + "]的商品类型！";
                    return false;
                }

                // After a successful update the brand relations are replaced, not merged. Every
                // existing row for this Type_ID is deleted and the list is written again, so a
                // null or empty brandIDList leaves the type with no brands.
                if (productTypeObj.Update(entity))
                {
                    //删除原有的关系数据
                    DBUtils.ExecuteNonQuery("DELETE FROM " + DBConfig.Tb_Prefix + "Brands_VS_ProductTypes WHERE ProductType_ID=" + entity.Type_ID);

                    //添加关系
                    if (brandIDList != null && brandIDList.Count > 0)
                    {
                        Dictionary<string, string> kvList = null;
                        foreach (string brand_ID in brandIDList)
                        {
                            kvList = new Dictionary<string, string>();
                            kvList.Add("Brand_ID", brand_ID);
                            kvList.Add("ProductType_ID", entity.Type_ID.ToString());
                            DataRelationUtils.AddRelation(DBConfig.Tb_Prefix + "Brands_VS_ProductTypes", kvList);
                        }
                    }
                }
                else
                {
                    // A false result from the data layer gives false with errorMsg null, and the
                    // relation rows are left unchanged.
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.Update(...):" + ex.Message);
            }
        }

        #endregion

        #region 查询和判断是否存在

        ///<summary>
        /// 是否已经存在指定编号的商品类型
        ///</summary>
        ///<param name="type_ID">商品类型ID</param>
        ///<returns></returns>
        public bool ExistsByID(int type_ID)
        {
            try
            {
                // Pure pass-through; only the error message gains the CODE_PATH prefix.
                return productTypeObj.ExistsByID(type_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.ExistsByID(...):" + ex.Message);
            }
        }

        ///<summary>
        /// 是否已经存在指定名称的商品类型
        ///</summary>
        ///<param name="type_Name">商品类型名称</param>
        ///<returns></returns>
        public bool ExistsByName(string type_Name)
        {
            try
            {
                // Both Add and Update call this for their duplicate-name check.
                return productTypeObj.ExistsByName(type_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.ExistsByName(...):" + ex.Message);
            }
        }

        ///<summary>
        /// 获得商品类型的实体
        ///</summary>
        ///<param name="type_ID">商品类型ID</param>
        ///<returns></returns>
        public ProductTypeInfo GetEntity(int type_ID)
        {
            try
            {
                // Delegates with loadRelatedBrands false. The inner overload already prefixes its
                // own errors, so an error reaching this catch carries the prefix twice.
                return this.GetEntity(type_ID, false);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获得商品类型的实体
        /// </summary>
        /// <param name="type_ID">商品类型ID</param>
        /// <param name="loadRelatedBrands">加载关联的品牌数据</param>
        /// <returns></returns>
        public ProductTypeInfo GetEntity(int type_ID, bool loadRelatedBrands)
        {
            try
            {
                // The check below treats both a null result and an entity with Type_ID 0 as not
                // found, and skips the brand lookup for them.
                ProductTypeInfo entity = productTypeObj.GetEntity(type_ID);

                if (loadRelatedBrands && entity != null && entity.Type_ID != 0)
                {
                    // Reads this type's rows from the brand relation table and takes the first
                    // table of the returned DataSet.
                    DataTable dtb = DBUtils.ExecuteDataSet("SELECT Brand_ID,ProductType_ID FROM " + DBConfig.Tb_Prefix + "Brands_VS_ProductTypes WHERE ProductType_ID=" + type_ID.ToString()).Tables[0];
                    if (dtb != null && dtb.Rows.Count > 0)
                    {
                        int brand_ID;
                        foreach (DataRow row in dtb.Rows)
                        {
                            // Each Brand_ID is converted to int and appended to entity.BrandIDs in
                            // row order, without removing repeats.
                            brand_ID = Convert.ToInt32(row["Brand_ID"]);
                            entity.BrandIDs.Add(brand_ID);
                        }
                    }
                }

                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.GetEntity(...):" + ex.Message);
            }
        }

        ///<summary>
        /// 获得商品类型列表
        ///</summary>
        ///<param name="sqlFilter">SQL过滤条件，可为空</param>
        ///<param name="orderBy">排序字段及方式</param>
        ///<returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter and orderBy are handed to the data layer unchanged.
                return productTypeObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获得商品类型列表
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="sqlFilter">SQL条件</param>
        /// <param name="orderBy">order by子句</param>
        /// <returns></returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Paged variant. GetDataListCnt with the same sqlFilter gives the total row count
                // that goes with these pages.
                return productTypeObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获得记录数
        /// </summary>
        /// <param name="sqlFilter">SQL条件</param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                return productTypeObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.GetDataListCnt(...):" + ex.Message);
            }
        }

        ///<summary>
        /// 获得商品类型的实体列表
        ///</summary>
        ///<param name="sqlFilter">SQL过滤条件，可为空</param>
        ///<param name="orderBy">排序字段及方式</param>
        ///<returns></returns>
        public List<ProductTypeInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                DataTable dtb = productTypeObj.GetDataList(sqlFilter, orderBy);
                // Only the five columns mapped in ConvertDataTableToEntityList are filled, so
                // BrandIDs is not loaded here.
                List<ProductTypeInfo> list = ConvertDataTableToEntityList(dtb);
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获得商品类型的实体列表
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="sqlFilter">SQL条件</param>
        /// <param name="orderBy">order by子句</param>
        /// <returns></returns>
        public List<ProductTypeInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                DataTable dtb = productTypeObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<ProductTypeInfo> list = ConvertDataTableToEntityList(dtb);
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.GetList(...):" + ex.Message);
            }
        }

        #region 私有成员

        /// <summary>
        /// 把记录集转换为实体集合
        /// </summary>
        /// <param name="dtb">记录的数据表</param>
        /// <returns></returns>
        private List<ProductTypeInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            // An empty table gives an empty list, and rows keep the table's order.
            List<ProductTypeInfo> list = new List<ProductTypeInfo>();
            ProductTypeInfo info = null;
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                #region 构造数据实体

                info = new ProductTypeInfo();
                DataRow row = dtb.Rows[i];
                // Each column is copied only when it is not DBNull. A null column leaves the new
                // entity's default value for that property.
                if (row["Type_ID"] != System.DBNull.Value)
                {
                    // Convert.ToInt32 accepts any numeric or numeric-string value that fits in an
                    // int.
                    info.Type_ID = Convert.ToInt32(row["Type_ID"]);
                }
                if (row["Type_Name"] != System.DBNull.Value)
                {
                    info.Type_Name = row["Type_Name"].ToString();
                }
                if (row["Input_Code"] != System.DBNull.Value)
                {
                    info.Input_Code = row["Input_Code"].ToString();
                }
                if (row["Order_Index"] != System.DBNull.Value)
                {
                    info.Order_Index = Convert.ToInt32(row["Order_Index"]);
                }
                if (row["Status"] != System.DBNull.Value)
                {
                    // Status is kept as text, whatever its column type.
                    info.Status = row["Status"].ToString();
                }
                list.Add(info);

                #endregion 构造数据实体
            }

            return list;
        }

        #endregion 私有成员

        #endregion

        #region 特性和扩展属性

        /// <summary>
        /// 添加特性
        /// </summary>
        /// <param name="entity">Attribute的实体</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">参数数组</param>
        /// <returns></returns>
        public bool AddAttribute(AttributeInfo entity, out string errorMsg, params object[] args)
        {
            // The duplicate check and the ID assignment below run before the try block. Errors
            // from them reach the caller without the CODE_PATH prefix.
            errorMsg = null;

            PRINENOR.Modules.Portal.Core.DataAccess.Commodity.Attribute att = new PRINENOR.Modules.Portal.Core.DataAccess.Commodity.Attribute();
            // The duplicate check is scoped to one product type: a name is rejected only together
            // with the same UsageMode. A null name or mode is compared as an empty string, and
            // single quotes are doubled, so it's becomes it''s inside the literal.
            if (att.GetDataListCnt("ProductType_ID=" + entity.ProductType_ID.ToString() + " AND Attribute_Name='" + (entity.Attribute_Name ?? "").Replace("'", "''") + "' AND UsageMode='" + (entity.UsageMode ?? "").Replace("'", "''") + "'") > 0)
            {
                errorMsg = "该商品类型中已经存在名为“" + entity.Attribute_Name + "”的属性或规格！";
                return false;
            }

            // The new Attribute_ID is the maximum plus one, for example 15 when the largest is 14.
            // Order_Index then starts out equal to that ID.
            entity.Attribute_ID = DataAccess.DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "Attributes", "Attribute_ID", true);

            //初始排序号
            entity.Order_Index = entity.Attribute_ID;

            try
            {
                // The attribute and all its values are inserted in one transaction. Each data call
                // must receive wrapper.Transaction to take part in it.
                using (TransactionWrapper wrapper = new TransactionWrapper())
                {
                    try
                    {
                        wrapper.BeginTrans();

                        // The new ID is kept locally and stamped onto every value before that
                        // value's insert, linking the values to the new attribute.
                        int attributeID = entity.Attribute_ID;
                        if (!att.Insert(entity, wrapper.Transaction))
                        {
                            //添加特性失败
                            throw new Exception("添加特性失败！");
                        }
                        else
                        {
                            // entity.Values is read directly, so it must not be null. An empty
                            // list inserts just the attribute row.
                            if (entity.Values.Count > 0)
                            {
                                PRINENOR.Modules.Portal.Core.DataAccess.Commodity.AttributeValue attValue = new AttributeValue();
                                foreach (AttributeValueInfo valueInfo in entity.Values)
                                {
                                    // Any Attribute_ID the caller put on a value is overwritten.
                                    valueInfo.Attribute_ID = attributeID;
                                    if (!attValue.Insert(valueInfo, wrapper.Transaction))
                                    {
                                        //添加特性值失败
                                        throw new Exception("添加特性值失败！");
                                    }
                                }
                            }
                        }

                        // Reached only when every insert succeeded. Any false result was turned
                        // into an exception, so the catch rolls everything back.
                        wrapper.Complete();
                        return true;
                    }
                    catch (Exception)
                    {
                        // Rollback undoes the attribute and any values already inserted. The error
                        // is then rethrown to the outer catch, which adds the CODE_PATH prefix.
                        wrapper.Rollback();
                        throw;
                    }
                    finally
                    {
                        wrapper.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.AddAttribute(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除特性
        /// </summary>
        /// <param name="attributeID">Attribute的ID</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">参数数组</param>
        /// <returns></returns>
        public bool DeleteAttribute(int attributeID, out string errorMsg, params object[] args)
        {
            errorMsg = null;

            try
            {
                using (TransactionWrapper wrapper = new TransactionWrapper())
                {
                    try
                    {
                        wrapper.BeginTrans();

                        PRINENOR.Modules.Portal.Core.DataAccess.Commodity.Attribute att = new PRINENOR.Modules.Portal.Core.DataAccess.Commodity.Attribute();
                        // The attribute row is deleted first and its values second, on the same
                        // transaction. Both take effect together or, after a rollback, neither
                        // does.
                        if (!att.Delete(attributeID, wrapper.Transaction))
                        {
                            // A false result becomes an exception so that Rollback runs.
                            throw new Exception("删除特性失败！");
                        }
                        else
                        {
                            //删除特性值
                            DataAccess.DBUtils.ExecuteNonQuery("DELETE FROM " + DBConfig.Tb_Prefix + "AttributeValues WHERE Attribute_ID=" + attributeID, wrapper.Transaction);
                        }

                        wrapper.Complete();
                        return true;
                    }
                    catch (Exception)
                    {
                        wrapper.Rollback();
                        throw;
                    }
                    finally
                    {
                        wrapper.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.DeleteAttribute(...):" + ex.Message);
            }
        }

        ///<summary>
        /// 更新Attribute
        ///</summary>
        ///<param name="entity">Attribute的实体</param>
        ///<param name="errorMsg">错误信息</param>
        /// <param name="args">参数数组</param>
        ///<returns></returns>
        public bool UpdateAttribute(AttributeInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;

            try
            {
                using (TransactionWrapper wrapper = new TransactionWrapper())
                {
                    try
                    {
                        wrapper.BeginTrans();

                        PRINENOR.Modules.Portal.Core.DataAccess.Commodity.Attribute att = new PRINENOR.Modules.Portal.Core.DataAccess.Commodity.Attribute();
                        // Only the attribute row is updated; its values are not touched here.
                        if (!att.Update(entity, wrapper.Transaction))
                        {
                            //更新特性失败
                            throw new Exception("更新特性失败！");
                        }

                        wrapper.Complete();
                        return true;
                    }
                    catch (Exception)
                    {
                        wrapper.Rollback();
                        throw;
                    }
                    finally
                    {
                        wrapper.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.UpdateAttribute(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获得Attribute列表
        /// </summary>
        /// <param name="productTypeID">商品类型ID</param>
        /// <param name="sqlFilter">SQL过滤条件，可为空</param>
        /// <param name="orderBy">排序字段及方式</param>
        /// <returns></returns>
        public DataTable GetAttributeList(int productTypeID, string sqlFilter, string orderBy)
        {
            try
            {
                // The product type condition is always appended, so results are limited to one
                // type. With sqlFilter "Attribute_Name='Size'" and productTypeID 5, the filter
                // becomes "Attribute_Name='Size' AND ProductType_ID=5". The caller's text is not
                // put in parentheses, so a filter using OR needs its own brackets to keep the type
                // limit on every branch.
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    sqlFilter = sqlFilter + " AND ProductType_ID=" + productTypeID.ToString();
                }
                else
                {
                    sqlFilter = "ProductType_ID=" + productTypeID.ToString();
                }

                PRINENOR.Modules.Portal.Core.DataAccess.Commodity.Attribute att = new PRINENOR.Modules.Portal.Core.DataAccess.Commodity.Attribute();
                return att.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.GetAttributeList(...):" + ex.Message);
            }
        }

        ///<summary>
        /// 获得Attribute的实体
        ///</summary>
        ///<param name="attribute_ID">Attribute的ID</param>
        ///<param name="loadOptions">是否加载其选择项</param>
        ///<returns></returns>
        public AttributeInfo GetAttributeEntity(int attribute_ID, bool loadOptions)
        {
            try
            {
                PRINENOR.Modules.Portal.Core.DataAccess.Commodity.Attribute att = new PRINENOR.Modules.Portal.Core.DataAccess.Commodity.Attribute();
                AttributeInfo entity = att.GetEntity(attribute_ID);
                // Values are loaded only when asked for and when the attribute was found with a
                // positive ID. They are ordered by Order_Index ascending.
                if (loadOptions && entity != null && entity.Attribute_ID > 0)
                {
                    AttributeValue attValue = new AttributeValue();
                    DataTable dtb = attValue.GetDataList("Attribute_ID=" + attribute_ID.ToString(), "Order_Index ASC");
                    List<AttributeValueInfo> optList = new List<AttributeValueInfo>();
                    AttributeValueInfo optInfo = null;
                    for (int i = 0; i < dtb.Rows.Count; i++)
                    {
                        #region 构造数据实体

                        optInfo = new AttributeValueInfo();
                        DataRow optRow = dtb.Rows[i];
                        // As in ConvertDataTableToEntityList, DBNull columns leave the option's
                        // defaults.
                        if (optRow["Value_ID"] != System.DBNull.Value)
                        {
                            optInfo.Value_ID = Convert.ToInt32(optRow["Value_ID"]);
                        }
                        if (optRow["Attribute_ID"] != System.DBNull.Value)
                        {
                            optInfo.Attribute_ID = Convert.ToInt32(optRow["Attribute_ID"]);
                        }
                        if (optRow["Value_Text"] != System.DBNull.Value)
                        {
                            optInfo.Value_Text = optRow["Value_Text"].ToString();
                        }
                        if (optRow["Value_Image"] != System.DBNull.Value)
                        {
                            optInfo.Value_Image = optRow["Value_Image"].ToString();
                        }
                        if (optRow["Order_Index"] != System.DBNull.Value)
                        {
                            optInfo.Order_Index = Convert.ToInt32(optRow["Order_Index"]);
                        }

                        optList.Add(optInfo);

                        #endregion 构造数据实体
                    }
                    // entity.Values is replaced by the new list, which is empty rather than null
                    // when the attribute has no values.
                    entity.Values = optList;
                }

                return entity;
            }
            catch (Exception ex)
            {
                // Errors from this method carry the prefix
                // Core.ProductType.Attribute.GetAttributeEntity(...):.
                throw new Exception(CODE_PATH + "Attribute.GetAttributeEntity(...):" + ex.Message);
            }
        }

        #region AttributeValue

        /// <summary>
        /// 添加AttributeValue
        /// </summary>
        /// <param name="entity">AttributeValue的实体</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">参数数组</param>
        /// <returns></returns>
        public bool AddAttributeValue(AttributeValueInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;

            PRINENOR.Modules.Portal.Core.DataAccess.Commodity.AttributeValue attValue = new AttributeValue();
            // Value_Text must be unique within one attribute. Null is compared as an empty string,
            // and single quotes are doubled inside the literal.
            if (attValue.GetDataListCnt("Attribute_ID=" + entity.Attribute_ID.ToString() + " AND Value_Text='" + (entity.Value_Text ?? "").Replace("'", "''") + "'") > 0)
            {
                errorMsg = "值“" + entity.Value_Text + "”已存在！";
                return false;
            }

            // Value_ID is the maximum plus one over the whole value table, not per attribute. When
            // the largest Value_ID is 30, both Value_ID and Order_Index start at 31.
            entity.Value_ID = DataAccess.DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "AttributeValues", "Value_ID", true);

            //初始排序号
            entity.Order_Index = entity.Value_ID;

            try
            {
                using (TransactionWrapper wrapper = new TransactionWrapper())
                {
                    try
                    {
                        wrapper.BeginTrans();

                        // Even this single insert runs in a transaction. A false result becomes an
                        // exception so the catch rolls it back.
                        if (!attValue.Insert(entity, wrapper.Transaction))
                        {
                            //添加失败
                            throw new Exception("添加失败！");
                        }

                        wrapper.Complete();
                        return true;
                    }
                    catch (Exception)
                    {
                        wrapper.Rollback();
                        throw;
                    }
                    finally
                    {
                        wrapper.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.AddAttributeValue(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除AttributeValue
        /// </summary>
        /// <param name="valueID">AttributeValue的ID</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">参数数组</param>
        /// <returns></returns>
        public bool DeleteAttributeValue(int valueID, out string errorMsg, params object[] args)
        {
            errorMsg = null;

            try
            {
                PRINENOR.Modules.Portal.Core.DataAccess.Commodity.AttributeValue attValue = new AttributeValue();
                // Deletes one value row directly, without a transaction, and returns the data
                // layer's result. errorMsg stays null.
                return attValue.Delete(valueID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.DeleteAttributeValue(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获得AttributeValue列表
        /// </summary>
        /// <param name="AttributeID">所属ID</param>
        /// <param name="sqlFilter">SQL过滤条件，可为空</param>
        /// <param name="orderBy">排序字段及方式</param>
        /// <returns></returns>
        public DataTable GetAttributeValueDataList(int AttributeID, string sqlFilter, string orderBy)
        {
            try
            {
                // Same appending rule as GetAttributeList, with Attribute_ID as the fixed
                // condition.
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    sqlFilter = sqlFilter + " AND Attribute_ID=" + AttributeID.ToString();
                }
                else
                {
                    sqlFilter = "Attribute_ID=" + AttributeID.ToString();
                }

                PRINENOR.Modules.Portal.Core.DataAccess.Commodity.AttributeValue attValue = new AttributeValue();
                return attValue.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.GetAttributeValueDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获得AttributeValue列表
        /// </summary>
        /// <param name="sqlFilter">SQL过滤条件，可为空</param>
        /// <param name="orderBy">排序字段及方式</param>
        /// <returns></returns>
        public DataTable GetAttributeValueDataList(string sqlFilter, string orderBy)
        {
            try
            {
                PRINENOR.Modules.Portal.Core.DataAccess.Commodity.AttributeValue attValue = new AttributeValue();
                // The filter is passed through as is, so with an empty filter the values of all
                // attributes can come back.
                return attValue.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductType.GetAttributeValueDataList(...):" + ex.Message);
            }
        }

        #endregion AttributeValue 特性值

        #endregion 特性和扩展属性
    }
}
