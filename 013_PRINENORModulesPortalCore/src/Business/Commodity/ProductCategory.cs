/*
 * Business layer for product categories stored as a tree, where each row carries Parent_ID,
 * Category_Level and an IsLastNode flag (1 marks a leaf). Add, Delete and Update check tree and
 * reference rules before handing work to the data-access ProductCategory object created in the
 * constructor, and report rule failures through false plus errorMsg. Delete calls ClearResources
 * to remove the category's image file before the row itself goes. Read methods pass queries
 * straight through, GetList maps rows to entities, and the GetDropdownList pair walks one loaded
 * table depth-first to fill a web drop-down with indented names. Any exception from below is
 * rethrown as a new Exception whose message starts with CODE_PATH and a method label.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PRINENOR.Modules.Portal.Core.Models.Commodity;
using PRINENOR.Modules.Portal.Core.DataAccess;
using PRINENOR.Modules.Portal.Core.DataAccess.Commodity;
using PRINENOR.Modules.Portal.Core.Config;
namespace PRINENOR.Modules.Portal.Core.Business.Commodity
{
    /// <summary>
    /// The only state is the data-access object and the message prefix. Rethrown messages take the
    /// form CODE_PATH + method label + inner message, e.g.
    /// "Core.ProductCategory.ProductCategory.Add(...):" followed by the original text; only the
    /// message text is carried into the new exception.
    /// </summary>
    public class ProductCategory
    {
        //代码路径
        private const string CODE_PATH = "Core.ProductCategory.";
        //数据库访问接口
        private DataAccess.Commodity.ProductCategory productCategoryObj = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProductCategory()
        {
            // Every database call here goes through this instance, except Add's ID lookup through
            // DBUtils and Delete's product count through the Product business class.
            productCategoryObj = new DataAccess.Commodity.ProductCategory();
        }
        /// <summary>
        /// 添加对象。
        /// </summary>
        /// <param name="entity">对象实体</param>
        /// <param name="categoryID">输出:添加的商品分类ID</param>
        /// <param name="errorMsg">输出:错误消息</param>
        /// <param name="args">附加参数</param>
        /// <returns>true表示成功;false表示失败</returns>
        public bool Add(ProductCategoryInfo entity, out int categoryID, out string errorMsg, params object[] args)
        {
            // Out parameters must be assigned on every path; categoryID stays 0 if the ID lookup
            // throws, and Add never puts text into errorMsg.
            categoryID = 0; errorMsg = null;
            try
            {
                // The new ID comes from DBUtils.GetMaxValue over Category_ID of the prefixed
                // ProductCategories table and is written into the caller's entity before the
                // insert, so the entity passed in is already changed even if Insert then fails.
                entity.Category_ID = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "ProductCategories", "Category_ID", true);
                // Set before Insert runs, so categoryID already holds the chosen ID when Insert
                // returns false.
                categoryID = entity.Category_ID;
                return productCategoryObj.Insert(entity);
            }
            catch (Exception ex)
            {
                // Wraps every failure, including one from the ID lookup, into a single Exception
                // carrying the inner message.
                throw new Exception(CODE_PATH + "ProductCategory.Add(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 删除对象
        /// </summary>
        /// <param name="category_ID">商品分类ID</param>
        /// <param name="errorMsg">输出:错误消息</param>
        /// <param name="args">附加参数</param>
        /// <returns>true表示成功;false表示失败</returns>
        public bool Delete(int category_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            // The checks run in a fixed order and stop at the first failure: products still in the
            // category, then a missing record, then a category that is not a leaf. ClearResources
            // must run before the row delete because it reads the row to find Category_Image.
            try
            {
                //如果该二级分类下存在商品，则报错
                int refCnt = new Product().GetDataListCnt("ProductCategory_ID=" + category_ID.ToString());
                // The count comes from the Product business class, filtered on ProductCategory_ID
                // equal to this ID; one product still pointing at the category is enough to block
                // the delete.
                if (refCnt > 0)
                {
                    errorMsg = "系统中存在属于该分类的商品，暂时不能删除该分类！";
                    return false;
                }
                //如果该分类下存在子分类，则不允许删除该分类。
                ProductCategoryInfo entity = this.GetEntity(category_ID);
                // A missing row may come back as null or as an entity whose Category_ID is 0, so
                // both are treated as not found.
                if (entity == null || entity.Category_ID == 0)
                {
                    errorMsg = "该分类不存在或已经删除！";
                    return false;
                }
                // Only a leaf (IsLastNode equal to 1) can be deleted, so no child is left with a
                // Parent_ID whose row is gone; any other value, including 0, counts as having
                // children.
                if (entity.IsLastNode != 1)
                {
                    errorMsg = "该分类不是末级分类，请先删除该分类下的子分类！";
                    return false;
                }

                //清除所有关联资源。
                this.ClearResources(category_ID, out errorMsg);
                //删除该商品分类自身
                return productCategoryObj.Delete(category_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.Delete(...):" + ex.Message);
            }            
        }
        /// <summary>
        /// 清除不再需使用的关联资源。
        /// </summary>
        /// <param name="category_ID">商品分类ID</param>
        /// <param name="errorMsg">输出:错误消息</param>
        /// <param name="args">附加参数</param>
        /// <returns>true表示成功;false表示失败</returns>
        public bool ClearResources(int category_ID, out string errorMsg, params object[] args)
        {
            // Reads the category row to find its image file name, so it must be called while the
            // row still exists; once the row is gone it returns false with a not-found message and
            // deletes nothing.
            errorMsg = null;
            try
            {
                //取得商品分类的实体对象
                ProductCategoryInfo cc = productCategoryObj.GetEntity(category_ID);
                // Same not-found test as in Delete: null or a Category_ID of 0.
                if (cc == null || cc.Category_ID == 0)
                {
                    errorMsg = "数据库记录不存在！";
                    return false;
                }
                //构建该商品分类页面的物理文件路径
                string fullPath = ResourceConfig.GetProductCategoryPhyRootFolder() + @"\" + cc.Category_Image;
                //如果物理文件存在，则尝试删除物理文件 
                try
                {
                    // The path is the category image root folder, a backslash, then
                    // Category_Image. A file that is already absent is not an error and still
                    // yields true.
                    if (System.IO.File.Exists(fullPath)) PRINENOR.Utils.FSHelper.DeleteFile(fullPath);
                    return true;
                }
                catch (Exception ex)
                {
                    // File-system errors are caught here and returned as false plus the exception
                    // message instead of being rethrown, so only failures while reading the row
                    // reach the outer catch.
                    errorMsg = ex.Message;
                    return false;
                }                
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.ClearResources(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 更新对象
        /// </summary>
        /// <param name="entity">对象实体</param>
        /// <param name="oldParentID">修改前的父分类ID</param>
        /// <param name="oldName">修改前的分类名称</param>
        /// <param name="args">附加参数</param>
        /// <returns>true表示成功;false表示失败</returns>
        public bool Update(ProductCategoryInfo entity, int oldParentID, string oldName, out string errorMsg, params object[] args)
        {
            errorMsg = null;

            try
            {
                //如果该分类不是末级分类，则不允许修改父分类
                if (entity.Parent_ID != oldParentID)
                {
                    // Moving a category to another parent is refused unless it is a leaf, so a
                    // whole subtree is never re-parented here; a category with children can still
                    // be edited as long as Parent_ID stays the same.
                    if (entity.IsLastNode != 1)
                    {
                        errorMsg = "由于该分类不是末级分类，暂时不能修改其所属的父分类！";
                        return false;
                    }
                }                

                // The data layer gets the previous parent ID along with the entity.
                return productCategoryObj.Update(entity, oldParentID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.Update(...):" + ex.Message);
            }            
        }
        /// <summary>
        /// 更新分类图片
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="value">值</param>
        /// <returns>true表示成功;false表示失败</returns>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                // Key and value go to the data layer unchanged; this layer adds no checks.
                return productCategoryObj.UpdateImage(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.UpdateImage(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 更新分类的排列标记值
        /// </summary>
        /// <param name="RID">商品分类ID</param>
        /// <param name="orderIndex">新的索引标记值</param>
        /// <returns>true表示成功;false表示失败</returns>
        public bool UpdateOrderIndex(int RID, int orderIndex)
        {
            try
            {
                // Pass-through; the ordering value is stored as given, with no range check here.
                return productCategoryObj.UpdateOrderIndex(RID, orderIndex);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.UpdateOrderIndex(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 判断数据在数据库里是否存在
        /// </summary>
        /// <param name="category_ID">商品分类ID</param>
        /// <returns>true表示数据已存在;false表示数据不存在</returns>
        public bool ExistsByID(int category_ID)
        {
            try
            {
                return productCategoryObj.ExistsByID(category_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.ExistsByID(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 判断数据在数据库里是否存在
        /// </summary>
        /// <param name="category_Name">商品分类名称</param>
        /// <returns>true表示数据已存在;false表示数据不存在</returns>
        public bool ExistsByName(string category_Name)
        {
            try
            {
                return productCategoryObj.ExistsByName(category_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.ExistsByName(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 返回对象实体
        /// </summary>
        /// <param name="category_ID">商品分类ID</param>
        /// <returns>返回对象实体</returns>
        public ProductCategoryInfo GetEntity(int category_ID)
        {
            try
            {
                // Returns whatever the data layer gives for the ID; callers in this class treat
                // both null and a zero Category_ID as not found.
                return productCategoryObj.GetEntity(category_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.GetEntity(...):" + ex.Message);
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
                // sqlFilter and orderBy are handed to the data layer as SQL text without change.
                return productCategoryObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.GetDataList(...):" + ex.Message);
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
                // Paging arguments go through unchanged; how currPage is numbered is decided by
                // the data layer.
                return productCategoryObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.GetDataList(...):" + ex.Message);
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
                return productCategoryObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.GetDataListCnt(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 返回实体对象列表。
        /// </summary>
        /// <param name="sqlFilter">SQL过滤器</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>返回泛型列表</returns>
        public List<ProductCategoryInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                System.Data.DataTable dtbSource = productCategoryObj.GetDataList(sqlFilter, orderBy);
                // The converter has its own catch, so a mapping failure is wrapped twice, e.g.
                // "Core.ProductCategory.ProductCategory.GetList(...):Core.ProductCategory.ConvertDataTableToEntityList(...):"
                // followed by the inner message.
                List<ProductCategoryInfo> entityList = this.ConvertDataTableToEntityList(dtbSource);
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.GetList(...):" + ex.Message);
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
        public List<ProductCategoryInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                System.Data.DataTable dtbSource = productCategoryObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                // Only the requested page of rows is mapped, not the full result set.
                List<ProductCategoryInfo> entityList = this.ConvertDataTableToEntityList(dtbSource);
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.GetList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 返回TopX查询数据表。
        /// </summary>
        /// <param name="topNum">TopX值</param>
        /// <param name="sqlFilter">SQL过滤器</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>返回数据表</returns>
        public System.Data.DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                return productCategoryObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                // This prefix leaves out the class label, giving
                // "Core.ProductCategory.GetTopXDataList(...):" plus the inner message.
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 将数据表转化为相应的实体列表的内部方法
        /// </summary>
        /// <param name="dtb">数据表实例</param>
        /// <returns>实体列表实例</returns>
        private List<ProductCategoryInfo> ConvertDataTableToEntityList(System.Data.DataTable dtb)
        {
            try
            {
                List<ProductCategoryInfo> entityList = new List<ProductCategoryInfo>();
                ProductCategoryInfo entity = null;
                // Rows are mapped in table order, so the list keeps the query's ordering; an empty
                // table gives an empty list.
                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    entity = new ProductCategoryInfo();
                    System.Data.DataRow row = dtb.Rows[i];
                    // Each row goes through the data layer's converter, the same one exposed by
                    // ConvertDataRowToEntity below, so both paths build entities the same way.
                    entity = productCategoryObj.ConvertDataRowToEntity(row);                    
                    entityList.Add(entity);
                }
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataTableToEntityList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 将数据行转换为实体对象
        /// </summary>
        /// <param name="row">数据行</param>
        /// <returns>返回实体对象</returns>
        public ProductCategoryInfo ConvertDataRowToEntity(System.Data.DataRow row)
        {
            try
            {
                // Public pass-through to the data layer's row converter, for callers that already
                // hold a DataRow.
                return productCategoryObj.ConvertDataRowToEntity(row); 
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataRowToEntity(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 返回Dropdown控件
        /// </summary>
        /// <param name="ddlList">下拉框的实例对象</param>
        /// <param name="firstItemText">第一个选项的文本</param>
        /// <param name="firstItemValue">第一个选项的值</param>
        public void GetDropdownList(System.Web.UI.WebControls.DropDownList ddlList, string firstItemText, string firstItemValue)
        {
            // Loads every category with an empty filter, ordered by Category_ID, and lets the
            // overload below build the whole tree from that one table, so the drop-down costs a
            // single query.
            System.Data.DataTable dtbSource = productCategoryObj.GetDataList("", "Category_ID ASC");
            GetDropdownList(ddlList, dtbSource, firstItemText, firstItemValue);
        }
        /// <summary>
        /// 返回Dropdown控件
        /// </summary>
        /// <param name="ddlList">下拉框的实例对象</param>
        /// <param name="srcCategoryDataTable">要绑定的形如商品分类的数据源表</param>
        /// <param name="firstItemText">第一个选项的文本</param>
        /// <param name="firstItemValue">第一个选项的值</param>
        public void GetDropdownList(System.Web.UI.WebControls.DropDownList ddlList, System.Data.DataTable srcCategoryDataTable, string firstItemText, string firstItemValue)
        {
            // ClearSelection only unselects items and removes none, so anything the list already
            // holds stays ahead of the entries added below.
            if (ddlList.Items != null && ddlList.Items.Count > 0) ddlList.ClearSelection();
            //添加第一项[全部商品分类]
            ddlList.Items.Add(new System.Web.UI.WebControls.ListItem(firstItemText, firstItemValue));

            //从大分类开始绑定
            System.Data.DataRow[] rows = srcCategoryDataTable.Select("Parent_ID=0", "Category_ID ASC");
            // Roots are rows with Parent_ID 0, sorted by Category_ID; every deeper level is found
            // by filtering the same in-memory table again, not by querying the database.
            System.Data.DataTable dataView = null;
            //如果不存在顶级分类，则仅保留第一项,然后返回
            if (rows == null || rows.Length == 0) return;
            // CopyToDataTable throws on an empty row set, which is why the empty case has already
            // returned; the copy gives a table to iterate.
            dataView = rows.CopyToDataTable();
           
            //将数据源中指定父分类ID的所有数据行信息依次插入到下拉框中
            foreach (System.Data.DataRow row in dataView.Rows)
            {
                //获得相关信息
                int category_Id = Convert.ToInt32(row["Category_ID"]);
                // IsLastNode decides whether to look for children: any value other than 1 starts a
                // recursive pass over rows whose Parent_ID is this ID.
                int isLastNode = Convert.ToInt32(row["IsLastNode"]);
                // Root names are added as they are, without the ├ mark or indentation that deeper
                // levels get.
                string category_Name = row["Category_Name"].ToString();
                //将信息插入到下拉框中
                ddlList.Items.Add(new System.Web.UI.WebControls.ListItem(category_Name, category_Id.ToString()));
                //处理其子分类
                if (isLastNode != 1)
                {
                    // Children are inserted right after their parent and before the next root,
                    // giving depth-first pre-order: root A, its children and grandchildren, then
                    // root B.
                    GetDropdownItems(ddlList, srcCategoryDataTable, category_Id);
                }
            }
        }

        /// <summary>
        /// 将数据源中指定父分类ID的所有数据行存放到指定的下拉框控件中
        /// </summary>
        /// <param name="ddlList">Web下拉框控件</param>
        /// <param name="srcCategoryDataTable">要绑定的形如商品分类的数据源表</param>
        /// <param name="parentID">父分类ID</param>
        private void GetDropdownItems(System.Web.UI.WebControls.DropDownList ddlList, System.Data.DataTable srcCategoryDataTable, int parentID)
        {
            //绑定子分类
            System.Data.DataRow[] rows = srcCategoryDataTable.Select("Parent_ID=" + parentID.ToString(), "Category_ID ASC");
            // Each call filters the full source table for one parent ID. The recursion stops at
            // rows marked as leaves, or at a parent that has no child rows.
            System.Data.DataTable dataView = null;
            //如果不存在子分类，则返回
            if (rows == null || rows.Length == 0) return;
            // Same guard as at the top level: with no child rows there is nothing to copy, and
            // CopyToDataTable would throw on an empty set.
            dataView = rows.CopyToDataTable();
            //将数据源中指定父分类ID的所有数据行依次插入到下拉框中
            foreach (System.Data.DataRow row in dataView.Rows)
            {
                //获得相关信息
                int category_Id = Convert.ToInt32(row["Category_ID"]);
                // Indentation follows the stored Category_Level column, not the recursion depth.
                int category_Level = Convert.ToInt32(row["Category_Level"]);
                int isLastNode = Convert.ToInt32(row["IsLastNode"]);
                string category_Name = row["Category_Name"].ToString();
                //将信息插入到下拉框中
                category_Name = "├" + category_Name;
                // Each level adds two full-width spaces in front of the ├ mark; for example,
                // Category_Level 2 and name Phones gives four full-width spaces followed by
                // ├Phones, while level 0 shows just ├Phones.
                for (int i = 0; i < category_Level; i++)
                {
                    category_Name = "　　" + category_Name;//在名称前添加缩进
                }
                // The item value stays the plain Category_ID, so only the displayed text carries
                // the indentation and mark.
                ddlList.Items.Add(new System.Web.UI.WebControls.ListItem(category_Name, category_Id.ToString()));
                //处理其子分类
                if (isLastNode != 1)
                {
                    // Recurses for every child that is not a leaf, so the list shows the tree to
                    // whatever depth the data has.
                    GetDropdownItems(ddlList, srcCategoryDataTable, category_Id);
                }
            }
        }
    }
}
