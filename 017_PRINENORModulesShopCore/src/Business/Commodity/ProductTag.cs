/*
 * Business rules for product tags. Names are checked for uniqueness before an insert or a rename,
 * and new IDs come from the current column maximum. Rows in the Products_VS_Tags link table, which
 * tie tags to products, are also maintained here. Reads and writes of the tag row go to a
 * data-access ProductTag held in productTagObj, while link rows are written through
 * DataRelationUtils or through raw DELETE text run by DBUtils. Entity lists are built from the
 * data-access DataTables by a private mapper. Every public method rethrows failures as a new
 * Exception prefixed with Core.ProductTag., the runtime type name and the method name, so nested
 * calls stack these prefixes.
 */
using System;
using System.Data;
using System.Collections.Generic;

using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Modules.Shop.Core.DataAccess.Commodity;
using PRINENOR.Modules.Shop.Core.Models.Commodity;

namespace PRINENOR.Modules.Shop.Core.Business.Commodity
{
    /// <summary>
    /// ProductTag ──商品标签业务类
    /// </summary>
    public class ProductTag
    {

        #region 变量声明...
        /// <summary>
        /// With GetType().Name appended, a failure in Delete reads
        /// "Core.ProductTag.ProductTag.Delete(...):" followed by the inner message.
        /// </summary>
        private const string CODE_PATH = "Core.ProductTag.";
        /// <summary>
        /// Data-access object for the tag table. It is created in the constructor and shared by
        /// every method of this instance. Link-table work does not go through it.
        /// </summary>
        private PRINENOR.Modules.Shop.Core.DataAccess.Commodity.ProductTag productTagObj;
        #endregion

        #region 构造函数...
        /// <summary>
        /// 商品标签业务类构造函数
        /// </summary>
        public ProductTag()
        {
            productTagObj = new PRINENOR.Modules.Shop.Core.DataAccess.Commodity.ProductTag();
        }
        #endregion

        #region 公共方法...

        #region Add(添加)...
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="errorMsg">错误详细信息</param>
        /// <param name="args">参数</param>
        public bool Add(ProductTagInfo entity, out string errorMsg, params object[] args)
        {
            // An out parameter must be assigned on every path, including the throwing one. A null
            // value means the add was not rejected by a business rule.
            errorMsg = null;
            try
            {
                //业务逻辑中的验证
                if (ExistsByName(entity.Tag_Name))
                {
                    // A duplicate name is rejected before an ID is reserved, so a refused add
                    // leaves the table untouched. ExistsByName is this class's wrapper, so a
                    // database error arrives with two prefixes, e.g.
                    // "Core.ProductTag.ProductTag.Add(...):Core.ProductTag.ProductTag.ExistsByName(...):"
                    // followed by the inner text.
                    errorMsg = "系统中已经存在名称为[" + entity.Tag_Name + "]的商品标签！";
                    return false;
                }
                //提取ID
                entity.Tag_ID = DataAccess.DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "ProductTags", "Tag_ID", true);

                // Tag_ID was set just above to the largest existing Tag_ID plus one, because
                // autoGetNextValue is true; for example, 41 becomes 42. The result of Insert is
                // returned as is.
                return productTagObj.Insert(entity);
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
        /// <param name="tag_ID">Tag_ID</param>
        /// <param name="errorMsg">错误详细信息</param>
        /// <param name="args">参数</param>
        public bool Delete(int tag_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // Link rows are cleared only once the tag row delete reports success. When it
                // reports false, nothing else is touched and false is returned.
                if (productTagObj.Delete(tag_ID))
                {
                    string strRelationTable = DBConfig.Tb_Prefix + "Products_VS_Tags";
                    // tag_ID is an int, so only digits are appended. The statement removes every
                    // product link for this tag.
                    string strCmdText = "DELETE FROM " + strRelationTable + " WHERE Tag_ID=" + tag_ID.ToString();
                    DBUtils.ExecuteNonQuery(strCmdText);

                    // Success does not depend on how many link rows were removed, so a tag with no
                    // products still returns true.
                    return true;
                }
                else
                {
                    return false;
                }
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
        /// <param name="errorMsg">错误详细信息</param>
        /// <param name="args">参数</param>
        public bool Update(ProductTagInfo entity, string oldName, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                //业务逻辑中的验证
                if (entity.Tag_Name != oldName && ExistsByName(entity.Tag_Name))
                {
                    // The uniqueness check runs only when the name changed, because keeping
                    // oldName would otherwise match the record against itself. The comparison uses
                    // C# string equality, so a change in letter case alone still triggers the
                    // lookup.
                    errorMsg = "系统中已经存在名称为[" + entity.Tag_Name + "]的商品标签！";
                    return false;
                }
                // errorMsg stays null even when Update returns false, so callers must check the
                // return value rather than the message.
                return productTagObj.Update(entity);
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
        /// <param name="tag_ID">Tag_ID</param> 
        public bool ExistsByID(int tag_ID)
        {
            try
            {
                return productTagObj.ExistsByID(tag_ID);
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
        /// <param name="tag_Name">Tag_Name</param> 
        public bool ExistsByName(string tag_Name)
        {
            try
            {
                return productTagObj.ExistsByName(tag_Name);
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
        /// <param name="tag_ID">Tag_ID</param>
        /// <returns>实体对象</returns>
        public ProductTagInfo GetEntity(int tag_ID)
        {
            try
            {
                // Whatever the data-access GetEntity returns for an unknown ID is passed back
                // unchanged.
                return productTagObj.GetEntity(tag_ID);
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
                return productTagObj.GetDataList(sqlFilter, orderBy);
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
                // This overload uses the same error prefix as the unpaged one, so the message does
                // not say which overload failed.
                return productTagObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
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
                // Takes the same filter text as GetDataList, so passing identical text keeps the
                // count consistent with the rows.
                return productTagObj.GetDataListCnt(sqlFilter);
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
        public List<ProductTagInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // Reuses the DataTable query and maps its rows through
                // ConvertDataTableToEntityList. A mapping failure, such as a missing column, is
                // wrapped with the GetList prefix.
                DataTable dt = productTagObj.GetDataList(sqlFilter, orderBy);
                List<ProductTagInfo> list = ConvertDataTableToEntityList(dt);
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
        public List<ProductTagInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                DataTable dt = productTagObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<ProductTagInfo> list = ConvertDataTableToEntityList(dt);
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
        private List<ProductTagInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            // Builds one ProductTagInfo per row, in row order. An empty table gives an empty list,
            // never null.
            List<ProductTagInfo> entityList = new List<ProductTagInfo>();
            ProductTagInfo entity = null;
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                entity = new ProductTagInfo();
                DataRow dr = dtb.Rows[i];
                // Tag_ID, Tag_Name and Tag_Image must all exist as columns, because the DataRow
                // indexer throws otherwise. A DBNull value leaves that property at its default.
                if (dr["Tag_ID"] != DBNull.Value)
                {
                    entity.Tag_ID = Convert.ToInt32(dr["Tag_ID"]);
                }
                if (dr["Tag_Name"] != DBNull.Value)
                {
                    entity.Tag_Name = dr["Tag_Name"].ToString();
                }
                if (dr["Tag_Image"] != DBNull.Value)
                {
                    entity.Tag_Image = dr["Tag_Image"].ToString();
                }
                // A new entity is created for each row, so the list never holds the same object
                // twice.
                entityList.Add(entity);
            }
            return entityList;
        }
        #endregion

        #region AddProduct(为商品添加标签)...
        /// <summary>
        /// 为商品添加标签
        /// </summary>
        /// <param name="tagID">标签ID</param>
        /// <param name="productID">商品ID</param>
        /// <param name="errorMsg">错误详细信息</param>
        /// <param name="args">参数</param>
        public bool AddProduct(int tagID, int productID, out string errorMsg, params object[] args)
        {
            // No rule here writes errorMsg, so it is always null on return.
            errorMsg = null;
            try
            {
                // The link row is described as a column-to-value map, with both IDs converted to
                // text. AddRelation decides how the row is written.
                string strRelationTable = DBConfig.Tb_Prefix + "Products_VS_Tags";
                Dictionary<string, string> relation = new Dictionary<string, string>();
                relation.Add("Product_ID", productID.ToString());
                relation.Add("Tag_ID", tagID.ToString());
                // The result of AddRelation is passed straight back, so false from AddRelation
                // means false here.
                if (!DataRelationUtils.AddRelation(strRelationTable, relation))
                {
                    return false;
                }

                return true;
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".AddProduct(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region RemoveProduct(从标签中删除一个商品)...
        /// <summary>
        /// 从标签中删除一个商品
        /// </summary>
        /// <param name="tagID">标签ID</param>
        /// <param name="productID">商品ID</param>
        /// <param name="args">参数</param>
        public bool RemoveProduct(int tagID, int productID, params object[] args)
        {
            try
            {
                var strTableName = DBConfig.Tb_Prefix + "Products_VS_Tags";
                // Only the one link row for this tag and product pair is targeted. Both IDs are
                // ints, so only digits are appended.
                var strCmdText = "DELETE FROM " + strTableName + " WHERE Tag_ID=" + tagID.ToString()
                    + " AND Product_ID=" + productID.ToString();
                // Returns true only if at least one row was deleted. Removing a link that does not
                // exist therefore yields false rather than an error.
                return DBUtils.ExecuteNonQuery(strCmdText) > 0;
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".RemoveProduct(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region GetProductDataList(获取标签的商品列表)...
        /// <summary>
        /// 获取标签的商品列表
        /// </summary>
        /// <param name="currPage">当前显示记录所在页码</param>
        /// <param name="pageSize">每页显示的记录数量</param>
        /// <param name="sqlFilter">WHERE后的SQL语句</param>
        /// <param name="orderBy">排序</param>
        /// <returns>获取指定的数据集</returns>
        public DataTable GetProductDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Asks the data-access layer for the products behind tags. Which columns sqlFilter
                // may reference depends on that query.
                return productTagObj.GetProductDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".GetProductDataList(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #region GetProductDataListCnt(获取标签中商品的数量)...
        /// <summary>
        /// 获取标签中商品的数量
        /// </summary>
        /// <param name="sqlFilter">WHERE后的SQL语句</param>
        /// <returns>获取标签中商品的数量</returns>
        public int GetProductDataListCnt(string sqlFilter)
        {
            try
            {
                // Count counterpart of GetProductDataList for the same filter text.
                return productTagObj.GetProductDataListCnt(sqlFilter);
            }
            catch (Exception exp)
            {
                throw new Exception(CODE_PATH + this.GetType().Name + ".GetProductDataListCnt(...)" + ":" + exp.Message);
            }
        }
        #endregion

        #endregion

    }
}
