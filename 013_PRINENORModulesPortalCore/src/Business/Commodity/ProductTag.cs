/*
 * Business layer for product tags and their many-to-many links to products, which are kept in the
 * prefixed Products_VS_Tags relation table. Add and Update keep tag names unique through
 * ExistsByName before writing, and Add takes the new Tag_ID from DBUtils.GetMaxValue. Delete
 * removes the tag row and then its product links, while AddProduct and RemoveProduct manage single
 * links. Reads go through the data-access ProductTag object made in the constructor, except that
 * tag lists are mapped from rows here by column name. Failures are rethrown as a new Exception
 * whose message starts with CODE_PATH and a method label.
 */
using System;
using System.Collections.Generic;
using PRINENOR.Modules.Portal.Core.Models.Commodity;
using PRINENOR.Modules.Portal.Core.DataAccess;
using PRINENOR.Modules.Portal.Core.DataAccess.Commodity;
using PRINENOR.Modules.Portal.Core.Config;
namespace PRINENOR.Modules.Portal.Core.Business.Commodity
{
    /// <summary>
    /// The only state is the data-access object; the relation table name is rebuilt from
    /// DBConfig.Tb_Prefix in each method that needs it.
    /// </summary>
    public class ProductTag
    {
        //代码路径
        private const string CODE_PATH = "Core.ProductTag.";
        //数据库访问接口
        private DataAccess.Commodity.ProductTag productTagObj = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProductTag()
        {
            productTagObj = new DataAccess.Commodity.ProductTag();
        }
        /// <summary>
        /// 添加对象。
        /// </summary>
        /// <param name="entity">对象实体</param>
        /// <param name="errorMsg">输出:错误消息</param>
        /// <param name="args">附加参数</param>
        /// <returns>true表示成功;false表示失败</returns>
        public bool Add(ProductTagInfo entity, out string errorMsg, params object[] args)
        {
            // errorMsg is set only for a duplicate name; an insert that fails shows up as a false
            // return with errorMsg still null.
            errorMsg = null;
            try
            {
                // The name check runs before the ID is taken, so a rejected tag leaves the
                // entity's Tag_ID untouched.
                if (this.ExistsByName(entity.Tag_Name) == true)
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Tag_Name + "]的商品标签！";
                    return false;
                }
                // The new ID is written into the caller's entity and there is no out parameter, so
                // callers read it from entity.Tag_ID after the call.
                entity.Tag_ID = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "ProductTags", "Tag_ID", true);
                return productTagObj.Insert(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.Add(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 删除对象
        /// </summary>
        /// <param name="tag_ID">商品标签ID</param>
        /// <param name="errorMsg">输出:错误消息</param>
        /// <param name="args">附加参数</param>
        /// <returns>true表示成功;false表示失败</returns>
        public bool Delete(int tag_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // Links are removed only after the tag row delete reports success; when it returns
                // false, the links stay in place and false is returned.
                if (productTagObj.Delete(tag_ID) == true)
                {
                    //清除动静态关系表记录
                    string relationTableName = DBConfig.Tb_Prefix + "Products_VS_Tags";
                    // The links go in a separate statement after the tag row; how many link rows
                    // it affects, including none, does not change the true result.
                    DBUtils.ExecuteNonQuery("DELETE FROM " + relationTableName + " WHERE Tag_ID=" + tag_ID.ToString());
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.Delete(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 更新对象
        /// </summary>
        /// <param name="entity">对象实体</param>
        /// <param name="oldName">修改前的商品标签名称</param>
        /// <param name="args">附加参数</param>
        /// <returns>true表示成功;false表示失败</returns>
        public bool Update(ProductTagInfo entity, string oldName, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                //如果新名称与原名称不相同，则检查新名称在数据库中是否已存在
                if (entity.Tag_Name != oldName)
                {
                    if (this.ExistsByName(entity.Tag_Name) == true)
                    {
                        errorMsg = "系统中已经存在名称为[" + entity.Tag_Name + "]的商品标签！";
                        return false;
                    }
                }
                // oldName plays no part beyond the comparison above; only the entity goes to the
                // data layer.
                return productTagObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.Update(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 判断数据在数据库里是否存在
        /// </summary>
        /// <param name="tag_ID">商品标签ID</param>
        /// <returns>true表示数据已存在;false表示数据不存在</returns>
        public bool ExistsByID(int tag_ID)
        {
            try
            {
                return productTagObj.ExistsByID(tag_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.ExistsByID(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 判断数据在数据库里是否存在
        /// </summary>
        /// <param name="tag_Name">商品标签名称</param>
        /// <returns>true表示数据已存在;false表示数据不存在</returns>
        public bool ExistsByName(string tag_Name)
        {
            try
            {
                // Used by both Add and Update; its result alone decides whether a name counts as
                // taken.
                return productTagObj.ExistsByName(tag_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.ExistsByName(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 返回对象实体
        /// </summary>
        /// <param name="tag_ID">商品标签ID</param>
        /// <returns>返回对象实体</returns>
        public ProductTagInfo GetEntity(int tag_ID)
        {
            try
            {
                return productTagObj.GetEntity(tag_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.GetEntity(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 返回数据表。
        /// </summary>
        /// <param name="sqlFilter">SQL过滤器</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>返回数据表</returns>
        public System.Data.DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                return productTagObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.GetDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 返回数据表(分页)
        /// </summary>
        /// <param name="currPage">当前页码</param>
        /// <param name="pageSize">页尺寸</param>
        /// <param name="sqlFilter">SQL过滤器</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>返回数据表</returns>
        public System.Data.DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                return productTagObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.GetDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 返回数据数量。
        /// </summary>
        /// <param name="sqlFilter">SQL过滤器</param>
        /// <returns>返回数据数量</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                return productTagObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.GetDataListCnt(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 返回实体对象列表。
        /// </summary>
        /// <param name="sqlFilter">SQL过滤器</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>返回泛型列表</returns>
        public List<ProductTagInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                System.Data.DataTable dtbSource = productTagObj.GetDataList(sqlFilter, orderBy);
                // The local mapper has no catch of its own, so a mapping error is wrapped once,
                // with this method's GetList prefix.
                List<ProductTagInfo> entityList = this.ConvertDataTableToEntityList(dtbSource);
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.GetList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 返回实体对象列表(分页)。
        /// </summary>
        /// <param name="currPage">当前页码</param>
        /// <param name="pageSize">页尺寸</param>
        /// <param name="sqlFilter">SQL过滤器</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>返回泛型列表</returns>
        public List<ProductTagInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                System.Data.DataTable dtbSource = productTagObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                // Only the requested page of rows is mapped.
                List<ProductTagInfo> entityList = this.ConvertDataTableToEntityList(dtbSource);
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.GetList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 将数据表转化为相应的实体列表的内部方法
        /// </summary>
        /// <param name="dtb">数据表实例</param>
        /// <returns>实体列表实例</returns>
        private List<ProductTagInfo> ConvertDataTableToEntityList(System.Data.DataTable dtb)
        {
            List<ProductTagInfo> entityList = new List<ProductTagInfo>();
            ProductTagInfo entity = null;
            // Rows are mapped in table order; an empty table gives an empty list.
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                entity = new ProductTagInfo();
                System.Data.DataRow row = dtb.Rows[i];

                // Columns are read by name, so the source table must contain Tag_ID, Tag_Name and
                // Tag_Image or the DataRow indexer throws ArgumentException; a DBNull value leaves
                // that property at whatever default ProductTagInfo gives it.
                if (row["Tag_ID"] != System.DBNull.Value) entity.Tag_ID = Convert.ToInt32(row["Tag_ID"]);
                if (row["Tag_Name"] != System.DBNull.Value) entity.Tag_Name = row["Tag_Name"].ToString();
                if (row["Tag_Image"] != System.DBNull.Value) entity.Tag_Image = row["Tag_Image"].ToString();
                
                entityList.Add(entity);
            }
            return entityList;
        }

        /// <summary>
        /// 添加商品到标签中
        /// </summary>
        /// <param name="tagID">标签ID号</param>
        /// <param name="productID">商品ID号</param>
        /// <param name="errorMsg">输出：错误信息</param>
        /// <returns></returns>
        public bool AddProduct(int tagID,int productID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The link row is described as column name to value text, Product_ID and Tag_ID,
                // and handed to DataRelationUtils.AddRelation.
                string relationTableName = DBConfig.Tb_Prefix + "Products_VS_Tags";
                System.Collections.Generic.Dictionary<string, string> colNameAndValues = new Dictionary<string, string>();
                colNameAndValues.Add("Product_ID", productID.ToString());
                colNameAndValues.Add("Tag_ID", tagID.ToString());
                // The result of AddRelation decides the return value; errorMsg stays null on both
                // outcomes.
                if (DataRelationUtils.AddRelation(relationTableName, colNameAndValues) == false)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.AddProduct(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 从标签中移除商品
        /// </summary>
        /// <param name="tagID">标签ID号</param>
        /// <param name="productID">商品ID号</param>
        /// <returns></returns>
        public bool RemoveProduct(int tagID, int productID, params object[] args)
        {
            try
            {                
                string relationTableName = DBConfig.Tb_Prefix + "Products_VS_Tags";
                // Targets the single tag and product pair; both IDs are ints formatted into the
                // statement text.
                string cmdText = "DELETE FROM " + relationTableName + " WHERE Tag_ID=" + tagID.ToString()
                    + " AND Product_ID=" + productID.ToString();

                // True only if at least one row was deleted, so removing a pair that is not linked
                // returns false rather than throwing.
                return (DBUtils.ExecuteNonQuery(cmdText) > 0); 
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.RemoveProduct(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 返回商品数据表(分页)
        /// </summary>
        /// <param name="currPage">当前页码</param>
        /// <param name="pageSize">页尺寸</param>
        /// <param name="sqlFilter">SQL过滤器</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>返回数据表</returns>
        public System.Data.DataTable GetProductDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Products for tags, paged by the data layer, with the filter and order text
                // passed through unchanged.
                return productTagObj.GetProductDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.GetProductDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 返回商品数量。
        /// </summary>
        /// <param name="sqlFilter">SQL过滤器</param>
        /// <returns>返回商品数量</returns>
        public int GetProductDataListCnt(string sqlFilter)
        {
            try
            {
                // Counting counterpart of GetProductDataList; the filter goes to the data layer
                // unchanged.
                return productTagObj.GetProductDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductTag.GetProductDataListCnt(...):" + ex.Message);
            }
        }
    }
}
