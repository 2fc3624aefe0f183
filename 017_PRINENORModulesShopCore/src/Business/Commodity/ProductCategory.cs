/*
 * Business layer for the product category tree. A data-access ProductCategory object built in the
 * constructor handles storage, and each wrapped CRUD method rethrows failures as a new Exception
 * prefixed with CODE_PATH. Delete and Update guard the tree's shape: Delete refuses a category
 * that still has products or child categories, and Update refuses to move a non-leaf category to
 * another parent. The dropdown methods load every category once and walk it from the roots
 * (Parent_ID 0) downward. They append one indented ListItem per category in depth-first order, so
 * each child appears directly under its parent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using PRINENOR.Modules.Shop.Core.Models.Commodity;
using PRINENOR.Modules.Shop.Core.DataAccess.Commodity;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Utils;

using System.Web.UI.WebControls;
using ProductCategoryInfo = PRINENOR.Modules.Portal.Core.Models.Commodity.ProductCategoryInfo;

namespace PRINENOR.Modules.Shop.Core.Business.Commodity
{
    /// <summary>
    /// 商品分类
    /// </summary>
    public class ProductCategory
    {
        /// <summary>
        /// Message prefix for rethrown exceptions, followed by a method label and the inner
        /// message.
        /// </summary>
        private const string CODE_PATH = "Core.ProductCategory.";

        /// <summary>
        /// Shared data-access instance; the class keeps no other state between calls.
        /// </summary>
        private PRINENOR.Modules.Shop.Core.DataAccess.Commodity.ProductCategory productCategoryObj;

        /// <summary>
        /// 构造方法
        /// </summary>
        public ProductCategory()
        {
            productCategoryObj = new PRINENOR.Modules.Shop.Core.DataAccess.Commodity.ProductCategory();
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="categoryID">分类ID</param>
        /// <param name="errorMsg">出错信息</param>
        /// <param name="args">对象参数数组</param>
        /// <returns>True:操作成功 False:操作失败</returns>
        public bool Add(ProductCategoryInfo entity, out int categoryID, out string errorMsg, params object[] args)
        {
            categoryID = 0;
            errorMsg = null;

            try
            {
                // The key comes from DBUtils.GetMaxValue on the ProductCategories table and is
                // returned through categoryID before Insert runs. No name check is made here.
                entity.Category_ID = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "ProductCategories", "Category_ID", true);
                categoryID = entity.Category_ID;
                return productCategoryObj.Insert(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.Add(...):" + ex.Message);
            }

        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="category_ID">分类ID 主键(自增)</param>
        /// <param name="errorMsg">出错信息</param>
        /// <param name="args">对象参数数组</param>
        /// <returns></returns>
        public bool Delete(int category_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // First guard counts the products filed under this category through the Product
                // business class, using a filter such as "ProductCategory_ID=5"; a count of 3
                // returns false and leaves everything untouched.
                int cnt = new Product().GetDataListCnt("ProductCategory_ID=" + category_ID.ToString());

                if (cnt > 0)
                {
                    errorMsg = @"系统中存在属于该分类的商品，暂时不能删除该分类！";
                    return false;
                }


                // Second guard: the category must exist, and null or Category_ID 0 is reported as
                // missing or already deleted.
                ProductCategoryInfo entityInfo = GetEntity(category_ID);
                if (entityInfo == null || entityInfo.Category_ID == 0)
                {
                    errorMsg = "该分类不存在或已经删除！";
                    return false;
                }

                // Third guard: only leaf categories (IsLastNode equal to 1) may be deleted, so
                // children must be removed first and no child is left under a deleted parent.
                if (entityInfo.IsLastNode != 1)
                {
                    errorMsg = "该分类不是末级分类，请先删除该分类下的子分类！";
                    return false;
                }

                // Image removal comes after all guards, so a refused delete keeps its file. It
                // also comes before the row delete, because ClearResources reads Category_Image
                // from that row. Its result is ignored.
                ClearResources(category_ID, out errorMsg);
                return productCategoryObj.Delete(category_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 清除资源
        /// </summary>
        /// <param name="category_ID">分类ID 主键(自增)</param>
        /// <param name="errorMsg">出错信息</param>
        /// <param name="args">对象参数数组</param>
        /// <returns>True:操作成功 False:操作失败</returns>
        public bool ClearResources(int category_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // Null or Category_ID 0 returns false without touching the disk.
                ProductCategoryInfo productCategoryInfo = productCategoryObj.GetEntity(category_ID);
                if (productCategoryInfo == null || productCategoryInfo.Category_ID == 0)
                {
                    errorMsg = "数据库记录不存在！";
                    return false;
                }

                // The path is the category image root, a backslash and the stored Category_Image
                // name; a file that is already absent still yields true.
                string phyFilePath = ResourceConfig.GetProductCategoryPhyRootFolder() + @"\" + productCategoryInfo.Category_Image;
                try
                {
                    if (System.IO.File.Exists(phyFilePath))
                    {
                        FSHelper.DeleteFile(phyFilePath);
                    }
                    return true;
                }
                catch (Exception ex)
                {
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
        /// 更新
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="oldParentID">Parent_ID 父类ID</param>
        /// <param name="oldName">Category_Name 分类名称</param> 
        /// <param name="errorMsg">出错信息</param>
        /// <param name="args">对象参数数组</param>
        /// <returns>True:操作成功 False:操作失败</returns>
        public bool Update(ProductCategoryInfo entity, int oldParentID, string oldName, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // A parent change is allowed only for leaf categories: if Parent_ID differs from
                // oldParentID and IsLastNode is not 1, nothing is saved. IsLastNode is read from
                // the incoming entity, so callers must pass the stored value.
                if (entity.Parent_ID != oldParentID && entity.IsLastNode != 1)
                {
                    errorMsg = "由于该分类不是末级分类，暂时不能修改其所属的父分类！";
                    return false;
                }

                // The data layer also receives oldParentID, the parent before this edit; oldName
                // plays no part in the update.
                return productCategoryObj.Update(entity, oldParentID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新图片
        /// </summary>
        /// <param name="key">图片文件</param>
        /// <param name="value">记录的主键值</param>
        /// <returns>True:操作成功 False:操作失败</returns>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                return productCategoryObj.UpdateImage(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.UpdateImage(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新排序
        /// </summary>
        /// <param name="RID">分类主键</param>
        /// <param name="orderIndex">要更新的排序</param>
        /// <returns>True:操作成功 False:操作失败</returns>
        public bool UpdateOrderIndex(int RID, int orderIndex)
        {
            try
            {
                return productCategoryObj.UpdateOrderIndex(RID, orderIndex);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.UpdateOrderIndex(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检查记录是否存在
        /// </summary>
        /// <param name="category_ID">分类ID 主键(自增)</param>
        /// <returns>True:存在 False:不存在</returns>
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
        /// 检查记录是否存在
        /// </summary>
        /// <param name="category_Name">分类名称(唯一索引)</param>
        /// <returns>True:存在 False:不存在</returns>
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
        /// 获取实体
        /// </summary>
        /// <param name="category_ID">分类ID 主键(自增)</param>
        /// <returns>获取到的实体对象</returns>
        public ProductCategoryInfo GetEntity(int category_ID)
        {
            try
            {
                return productCategoryObj.GetEntity(category_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取记录列表
        /// </summary>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序语句</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                return productCategoryObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 按当前页和页面大小获取记录列表
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">页面大小</param>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序语句</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                return productCategoryObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取记录数
        /// </summary>
        /// <param name="sqlFilter">过滤条件</param>
        /// <returns>页面总记录数</returns>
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
        /// 获取符合过滤条件的记录,以List&lt;ProductCategoryInfo&gt;的形式返回
        /// </summary>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序语句</param>
        /// <returns>List&lt;ProductCategoryInfo&gt;</returns>
        public List<ProductCategoryInfo> GetList(string sqlFilter, string orderBy)
        {

            try
            {
                // Rows are converted by the local mapper below, keeping the orderBy order.
                DataTable dtb = productCategoryObj.GetDataList(sqlFilter, orderBy);
                List<ProductCategoryInfo> list = ConvertDataTableToEntityList(dtb);
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.GetList(...):" + ex.Message);
            }

        }

        /// <summary>
        /// 按当前页和页面大小获取记录列表
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">页面大小</param>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序语句</param>
        /// <returns>List&lt;ProductCategoryInfo&gt;</returns>
        public List<ProductCategoryInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {

            try
            {
                DataTable dtb = productCategoryObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                // Same conversion, applied to one page of rows.
                List<ProductCategoryInfo> list = ConvertDataTableToEntityList(dtb);
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductCategory.GetList(...):" + ex.Message);
            }

        }

        /// <summary>
        /// 获取符合条件的显示前X条记录的记录集.建议过滤表数据时以主键为条件
        /// </summary>
        /// <param name="topNum">显示前几条</param>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序语句</param>
        /// <returns>DataTable</returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                return productCategoryObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 把DataTable转换为实体对象集合
        /// </summary>
        /// <param name="dtb">数据行集合</param>
        /// <returns>实体对象集合</returns>
        private List<ProductCategoryInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            // Maps columns one by one, so every listed column must exist in the table, since the
            // DataRow indexer throws on an unknown name. There is no try block here, so errors
            // surface through the wrapping in GetList.
            List<ProductCategoryInfo> list = new List<ProductCategoryInfo>();
            ProductCategoryInfo entity = null;
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                entity = new ProductCategoryInfo();
                DataRow row = dtb.Rows[i];
                // A DBNull column is skipped, and the property keeps whatever ProductCategoryInfo
                // starts with.
                if (row["Category_ID"] != System.DBNull.Value)
                { entity.Category_ID = System.Convert.ToInt32(row["Category_ID"]); }

                if (row["Parent_ID"] != System.DBNull.Value)
                { entity.Parent_ID = System.Convert.ToInt32(row["Parent_ID"]); }

                if (row["Category_Path"] != System.DBNull.Value)
                { entity.Category_Path = row["Category_Path"].ToString(); }

                if (row["Category_Level"] != System.DBNull.Value)
                { entity.Category_Level = System.Convert.ToInt32(row["Category_Level"]); }

                // IsLastNode is read as a byte; the tree code treats 1 as a leaf and any other
                // value as a node that has children.
                if (row["IsLastNode"] != System.DBNull.Value)
                { entity.IsLastNode = System.Convert.ToByte(row["IsLastNode"]); }

                if (row["Category_Name"] != System.DBNull.Value)
                { entity.Category_Name = row["Category_Name"].ToString(); }

                if (row["Category_ENName"] != System.DBNull.Value)
                { entity.Category_ENName = row["Category_ENName"].ToString(); }

                if (row["Order_Index"] != System.DBNull.Value)
                { entity.Order_Index = System.Convert.ToInt32(row["Order_Index"]); }

                if (row["Category_Image"] != System.DBNull.Value)
                { entity.Category_Image = row["Category_Image"].ToString(); }

                if (row["ProductType_ID"] != System.DBNull.Value)
                { entity.ProductType_ID = System.Convert.ToInt32(row["ProductType_ID"]); }

                if (row["SEO_Title"] != System.DBNull.Value)
                { entity.SEO_Title = row["SEO_Title"].ToString(); }

                if (row["SEO_Keywords"] != System.DBNull.Value)
                { entity.SEO_Keywords = row["SEO_Keywords"].ToString(); }

                if (row["SEO_Description"] != System.DBNull.Value)
                { entity.SEO_Description = row["SEO_Description"].ToString(); }

                // Is_ShowInHomepage is kept as text and not converted.
                if (row["Is_ShowInHomepage"] != System.DBNull.Value)
                { entity.Is_ShowInHomepage = row["Is_ShowInHomepage"].ToString(); }

                list.Add(entity);
            }
            return list;
        }


        #region 树状图的生成
        /// <summary>
        /// 获取所有商品分类的下拉列表选项
        /// </summary>
        /// <param name="ddlList">下拉列表</param>
        /// <param name="firstItemText">首项显示的文本</param>
        /// <param name="firstItemValue">首项显示的值</param>
        /// <returns></returns>
        public void GetDropdownList(DropDownList ddlList, string firstItemText, string firstItemValue)
        {

            // The empty filter loads every category in one query, ordered by Category_ID, and the
            // tree is then built by filtering that table in memory.
            DataTable srcCategoryDataTable = productCategoryObj.GetDataList("", "Category_ID ASC");
            GetDropdownList(ddlList, srcCategoryDataTable, firstItemText, firstItemValue);
        }

        public void GetDropdownList(DropDownList ddlList, DataTable srcCategoryDataTable, string firstItemText, string firstItemValue)
        {
            // ClearSelection only deselects, so existing items are kept and the new ones are
            // appended after them.
            if (ddlList.Items != null && ddlList.Items.Count > 0)
            {
                ddlList.ClearSelection();
            }

            // The caller's placeholder item always comes first, even when no categories exist.
            ddlList.Items.Add(new ListItem(firstItemText, firstItemValue));

            // Roots are rows with Parent_ID 0, sorted by Category_ID.
            DataRow[] rows = srcCategoryDataTable.Select("Parent_ID=0", "Category_ID ASC");
            DataTable dt = null;

            // This check comes before CopyToDataTable, which throws when given no rows; with no
            // roots the list holds only the placeholder.
            if (rows == null || rows.Length == 0)
            {
                return;
            }
            dt = rows.CopyToDataTable<DataRow>();

            foreach (DataRow row in dt.Rows)
            {
                // Roots are added without indentation, and only non-leaf roots are expanded.
                int key = Convert.ToInt32(row["Category_ID"]);
                int isLastNode = Convert.ToInt32(row["IsLastNode"]);
                string text = row["Category_Name"].ToString();

                //以下仅生成一个树状的结构层次
                ddlList.Items.Add(new ListItem(text, key.ToString()));
                // Children are appended right after their parent, giving depth-first order: root
                // 1, all of its descendants, then root 2.
                if (isLastNode != 1)
                {
                    GetDropdownItems(ddlList, srcCategoryDataTable, key);
                }
            }
        }

        /// <summary>
        /// Recursive step for one parent: selects its direct children from the in-memory table and
        /// appends each one followed by its own descendants. It assumes the Parent_ID links form a
        /// tree; a category that is its own ancestor would recurse without end.
        /// </summary>
        private void GetDropdownItems(DropDownList ddlList, DataTable srcCategoryDataTable, int parentID)
        {
            DataRow[] rows = srcCategoryDataTable.Select("Parent_ID=" + parentID.ToString(), "Category_ID ASC");
            DataTable dt = null;
            // The empty check again guards CopyToDataTable, and a node flagged non-leaf that has
            // no child rows simply adds nothing.
            if (rows == null || rows.Length == 0)
            {
                return;
            }
            dt = rows.CopyToDataTable<DataRow>();

            foreach (DataRow row in dt.Rows)
            {
                int key = Convert.ToInt32(row["Category_ID"]);
                int level = Convert.ToInt32(row["Category_Level"]);
                int isLastNode = Convert.ToInt32(row["IsLastNode"]);
                string text = row["Category_Name"].ToString();

                // The indent is the ├ marker preceded by two ideographic spaces per level; a row
                // with Category_Level 2 shows four spaces, then ├, then its name.
                text = "├" + text; //以下仅生成一个树状的结构层次
                for (int i = 0; i < level; i++)
                {
                    text = "　　" + text;
                }

                // The item value is the category id as text, so the selected value maps back to
                // Category_ID.
                ddlList.Items.Add(new ListItem(text, key.ToString()));
                // Recursion follows IsLastNode rather than probing for children, so the flag must
                // match the data or child rows are left out of the list.
                if (isLastNode != 1)
                {
                    GetDropdownItems(ddlList, srcCategoryDataTable, key);
                }
            }
        }
        #endregion
    }
}
