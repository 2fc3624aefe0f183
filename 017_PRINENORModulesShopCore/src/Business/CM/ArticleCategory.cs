/*
 * Business layer for article categories, which form a tree through Parent_ID, with Category_Level
 * and IsLastNode stored on each row. Add, Delete and Update check rules before reaching the data
 * layer: names must be unique, Add takes a new Category_ID from DBUtils.GetMaxValue, a category
 * holding articles or child categories cannot be deleted, and a non-leaf cannot change its parent.
 * Unlike the other business classes, rows are mapped to ArticleCategoryInfo here column by column.
 * The GetDropdownList pair fills a WebForms DropDownList with the whole tree, starting at the
 * Parent_ID 0 roots and recursing down with indentation per level.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI.WebControls;
using PRINENOR.Modules.Shop.Core.Models.CM;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Modules.Shop.Core.DataAccess.CM;

namespace PRINENOR.Modules.Shop.Core.Business.CM
{
    public class ArticleCategory
    {
        private const string bizCodePath = "Core.ArticleCategory.";

        /// <summary>
        /// Shared data-access object for all methods; Delete also creates a separate Article
        /// business object to count articles.
        /// </summary>
        private DataAccess.CM.ArticleCategory articleCategoryObj = null;

        public ArticleCategory()
        {
            articleCategoryObj = new DataAccess.CM.ArticleCategory();
        }

        /// <summary>
        /// 添加一条记录
        /// </summary>
        /// <param name="entity">要添加的内容实体对象</param>
        /// <param name="categoryID">新添加记录的ID</param>
        /// <param name="errorMsg">出错信息</param>
        public bool Add(ArticleCategoryInfo entity, out int categoryID, out string errorMsg, params object[] args)
        {
            // Both out values are set first so they are defined on every return path; categoryID
            // stays 0 when the name check fails.
            categoryID = 0;
            errorMsg = null;

            // The name check uses the public ExistsByName, so a failure there shows both method
            // names in the rethrown message.
            try
            {
                //判断名称是否已经存在
                if (ExistsByName(entity.Category_Name))
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Category_Name + "]的分类！";
                    return false;
                }

                // The id comes from GetMaxValue over the whole CM_ArticleCategories table rather
                // than from the database at insert, which lets it be returned through categoryID.
                entity.Category_ID = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "CM_ArticleCategories" , "Category_ID",true);
                // categoryID is set before Insert, so it holds the computed id even if Insert
                // returns false.
                categoryID = entity.Category_ID;

                return articleCategoryObj.Insert(entity);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "ArticleCategory.Add(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 附加ID删除一条记录
        /// </summary>
        /// <param name="category_ID">要删除的ID</param>
        /// <param name="errorMsg">出错信息</param>
        public bool Delete(int category_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;

            // The checks run in a fixed order: articles first, then existence, then children. An
            // id that does not exist and has no articles gets the not-found message; an id with
            // articles gets the articles message whether or not the category exists.
            try
            {
                //检测该分类中是否存在文章记录
                int articlesCnt = (new Article()).GetDataListCnt("Category_ID=" + category_ID.ToString());

                // The count uses the filter "Category_ID=<id>"; id 12, for example, gives
                // Category_ID=12. The value is an int, so no quoting is involved.
                if (articlesCnt > 0)
                {
                    errorMsg = "系统中存在属于该分类的文章，暂时不能删除该分类！";
                    return false;
                }

                //检测该分类中是否存在子分类
                ArticleCategoryInfo entity = GetEntity(category_ID);
                if (entity == null || entity.Category_ID == 0)
                {
                    errorMsg = "该分类不存在或已经删除！";
                    return false;
                }
                // Any IsLastNode other than exactly 1 is treated as having child categories, and
                // the delete is refused.
                if (entity.IsLastNode != 1)
                {
                    errorMsg = "该分类不是末级分类，请先删除该分类下的子分类！";
                    return false;
                }

                // Only this row is passed to the data layer; nothing in this method changes the
                // parent or sibling rows.
                return articleCategoryObj.Delete(category_ID);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "ArticleCategory.Delete(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 更新一条记录
        /// </summary>
        /// <param name="entity">更新后的内容实体对象</param>
        /// <param name="oldParentID">更新前的父分类编号</param>
        /// <param name="oldName">更新前的名称</param>
        /// <param name="errorMsg">出错信息</param>
        public bool Update(ArticleCategoryInfo entity, int oldParentID , string oldName , out string errorMsg, params object[] args)
        {
            errorMsg = null;

            // oldName and oldParentID come from the caller and are not reloaded here. The name
            // check runs only when the name has changed, so saving under the same name (old name
            // News, new name News) skips ExistsByName.
            try
            {
                //判断名称是否已经存在
                if (entity.Category_Name != oldName && ExistsByName(entity.Category_Name))
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Category_Name + "]的分类！";
                    return false;
                }

                //检测该分类中是否存在子分类
                if (entity.Parent_ID != oldParentID && entity.IsLastNode!= 1)
                {
                    // The leaf test reads IsLastNode from the submitted entity, not from the
                    // stored row; a move from Parent_ID 3 to 5 with IsLastNode 0 is refused.
                    errorMsg = "由于该分类不是末级分类，暂时不能修改其所属的父分类！";
                    return false;
                }

                // Both the new parent on the entity and oldParentID go to the data layer.
                return articleCategoryObj.Update(entity, oldParentID);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "ArticleCategory.Update(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 更新记录的排列序号
        /// </summary>
        /// <param name="RID">记录的编号</param>
        /// <param name="orderIndex">要更新到的排列序号</param>
        public bool UpdateOrderIndex(int RID, int orderIndex)
        {
            try
            {
                // Sets the order value of one record only; no other rows are renumbered in this
                // method.
                return articleCategoryObj.UpdateOrderIndex(RID, orderIndex);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "ArticleCategory.UpdateOrderIndex(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 检测指定的ID是否已经存在
        /// </summary>
        /// <param name="category_ID">记录的编号</param>
        public bool ExistsByID(int category_ID)
        {
            try
            {
                // Checks by numeric id; Add does not use it, since it computes the id itself.
                return articleCategoryObj.ExistsByID(category_ID);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "ArticleCategory.ExistsByID(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 检测指定的名称记录是否已经存在
        /// </summary>
        /// <param name="category_Name">分类的名称</param>
        public bool ExistsByName(string category_Name)
        {
            try
            {
                // Both Add and Update rely on this for name uniqueness.
                return articleCategoryObj.ExistsByName(category_Name);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "ArticleCategory.ExistsByName(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 根据编号获取对应的实体对象
        /// </summary>
        /// <param name="category_ID">记录的编号</param>
        public ArticleCategoryInfo GetEntity(int category_ID)
        {
            try
            {
                // Delete calls this wrapper, so its not-found check depends on the data layer
                // returning null or a Category_ID of 0.
                return articleCategoryObj.GetEntity(category_ID);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "ArticleCategory.GetEntity(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 返回DataTable
        /// </summary>
        /// <param name="sqlFilter">sql过滤语句</param>
        /// <param name="orderBy">排序语句</param>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter and orderBy are raw SQL fragments passed through unchanged.
                return articleCategoryObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "ArticleCategory.GetDataList(...):" + ex.Message));
            }
        }

        /// <summary>
        ///  返回分页的DataTable
        /// </summary>
        /// <param name="currPage">当前页数</param>
        /// <param name="pageSize">每页的记录数</param>
        /// <param name="sqlFilter">sql过滤语句</param>
        /// <param name="orderBy">排序语句</param>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Paging is done entirely by the data layer.
                return articleCategoryObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "ArticleCategory.GetDataList(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 根据条件，返回记录总数
        /// </summary>
        /// <param name="sqlFilter">sql过滤语句</param>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Counts rows matching the raw filter and is passed through unchanged.
                return articleCategoryObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "ArticleCategory.GetDataListCnt(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 返回泛型对象列表
        /// </summary>
        /// <param name="sqlFilter">sql过滤语句</param>
        /// <param name="orderBy">排序语句</param>
        public System.Collections.Generic.List<ArticleCategoryInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // Uses the local column-by-column mapper rather than a data-layer converter.
                DataTable dtb = articleCategoryObj.GetDataList(sqlFilter, orderBy);
                System.Collections.Generic.List<ArticleCategoryInfo> list = ConvertDataTableToEntityList(dtb);

                return list;
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "ArticleCategory.GetList(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 返回泛型对象列表
        /// </summary>
        /// <param name="currPage">当前页数</param>
        /// <param name="pageSize">每页的记录数</param>
        /// <param name="sqlFilter">sql过滤语句</param>
        /// <param name="orderBy">排序语句</param>
        public System.Collections.Generic.List<ArticleCategoryInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // One page of rows, mapped the same way as the unpaged list.
                DataTable dtb = articleCategoryObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                System.Collections.Generic.List<ArticleCategoryInfo> list = ConvertDataTableToEntityList(dtb);

                return list;
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "ArticleCategory.GetList(...):" + ex.Message));
            }
        }

        /// <summary>
        ///  返回指定“TopNum”，指定“sqlFilter”、“orderBy”的DataTable
        /// </summary>
        /// <param name="topNum">topNum</param>
        /// <param name="sqlFilter">sql过滤语句</param>
        /// <param name="orderBy">排序语句</param>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                // The row limit topNum is applied by the data layer.
                return articleCategoryObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "GetTopXDataList(...):" + ex.Message));
            }
        }

        /******************************以下内部方法**********************************/

        /// <summary>
        /// 将DataTable转换为泛型List
        /// </summary>
        /// <param name="dtb">源DataTable</param>
        private System.Collections.Generic.List<ArticleCategoryInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            // This mapper has no try/catch of its own, so its errors reach the calling method's
            // catch and are wrapped there.
            System.Collections.Generic.List<ArticleCategoryInfo> list = new System.Collections.Generic.List<ArticleCategoryInfo>();
            ArticleCategoryInfo entity = null;

            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                entity = new ArticleCategoryInfo();
                DataRow row = dtb.Rows[i];

                // A column is copied only when it is not DBNull, so a null column leaves the
                // property at whatever the ArticleCategoryInfo constructor set. Every listed
                // column must be in the table, because indexing a missing column name throws
                // ArgumentException.
                if (row["Category_ID"] != System.DBNull.Value)
                {
                    entity.Category_ID = Convert.ToInt32(row["Category_ID"]);
                }

                if (row["Parent_ID"] != System.DBNull.Value)
                {
                    entity.Parent_ID = Convert.ToInt32(row["Parent_ID"]);
                }

                if (row["Category_Path"] != System.DBNull.Value)
                {
                    entity.Category_Path = row["Category_Path"].ToString();
                }

                if (row["Category_Level"] != System.DBNull.Value)
                {
                    entity.Category_Level = Convert.ToInt32(row["Category_Level"]);
                }

                if (row["IsLastNode"] != System.DBNull.Value)
                {
                    // IsLastNode is stored as a byte, which matches the checks against 1 in Delete
                    // and Update.
                    entity.IsLastNode = Convert.ToByte(row["IsLastNode"]);
                }

                if (row["Category_Name"] != System.DBNull.Value)
                {
                    entity.Category_Name = row["Category_Name"].ToString();
                }

                if (row["Category_ENName"] != System.DBNull.Value)
                {
                    entity.Category_ENName = row["Category_ENName"].ToString();
                }

                if (row["Order_Index"] != System.DBNull.Value)
                {
                    entity.Order_Index = Convert.ToInt32(row["Order_Index"]);
                }

                if (row["Category_Image"] != System.DBNull.Value)
                {
                    entity.Category_Image = row["Category_Image"].ToString();
                }

                // An empty table gives an empty list.
                list.Add(entity);
            }

            return list;
        }

        /// <summary>
        /// 获取用于在DropDownList中显示的分类列表
        /// </summary>
        /// <param name="ddlList">DropDownList控件</param>
        /// <param name="firstItemText">第一项要显示的文本</param>
        /// <param name="firstItemValue">第一项要显示的值</param>
        public void GetDropdownList(DropDownList ddlList, string firstItemText, string firstItemValue)
        {
            // Loads every category once, ordered by Category_ID, so the recursion below works from
            // memory with no further queries.
            DataTable dtbArticleCategories = articleCategoryObj.GetDataList("", "Category_ID ASC");
            GetDropdownList(ddlList, dtbArticleCategories, firstItemText, firstItemValue);
        }

        /// <summary>
        /// 获取用于在DropDownList中显示的分类列表
        /// </summary>
        /// <param name="ddlList">DropDownList控件</param>
        /// <param name="firstItemText">第一项要显示的文本</param>
        /// <param name="firstItemValue">第一项要显示的值</param>
        /// <param name="srcCategoryDataTable">存储专区列表的DataTable数据源</param>
        public void GetDropdownList(DropDownList ddlList, DataTable srcCategoryDataTable, string firstItemText, string firstItemValue)
        {
            // ClearSelection only unselects items and does not remove them, so calling this twice
            // on the same control appends a second copy of the tree.
            if (ddlList.Items != null && ddlList.Items.Count > 0)
            {
                ddlList.ClearSelection();
            }
            // The caller's placeholder item is always added first, even when there are no root
            // categories.
            ddlList.Items.Add(new ListItem(firstItemText, firstItemValue));

            // Roots are the rows with Parent_ID 0, taken in Category_ID order.
            DataRow[] dr = srcCategoryDataTable.Select("Parent_ID=0", "Category_ID ASC");
            DataTable dt = null;

            // CopyToDataTable throws on an empty row array, so the empty case has to return before
            // it.
            if (dr == null || dr.Length == 0)
            {
                return;
            }

            dt = dr.CopyToDataTable();
            foreach (DataRow row in dt.Rows)
            {
                // Category_ID and IsLastNode must not be DBNull here, since Convert.ToInt32 throws
                // on DBNull.
                int id = Convert.ToInt32(row["Category_ID"]);
                int isLastNode = Convert.ToInt32(row["IsLastNode"]);
                string itemText = row["Category_Name"].ToString();

                // Roots are added with no indentation or marker.
                ddlList.Items.Add(new ListItem(itemText, id.ToString()));
                if (isLastNode != 1)
                {
                    // Children are added right after their parent, so the list reads in tree
                    // order.
                    GetDropdownItems(ddlList, srcCategoryDataTable, id);
                }
            }
        }

        /// <summary>
        /// 在DropDownList中添加记录（递归算法）
        /// </summary>
        /// <param name="ddlList">DropDownList控件</param>
        /// <param name="srcCategoryDataTable">存储专区列表的DataTable数据源</param>
        private void GetDropdownItems(DropDownList ddlList, DataTable srcCategoryDataTable, int parentID)
        {
            // Select filters the in-memory table, so each level costs no database call.
            DataRow[] dr = srcCategoryDataTable.Select("Parent_ID=" + parentID.ToString(), "Category_ID ASC");
            DataTable dt = null;

            if (dr == null || dr.Length == 0)
            {
                return;
            }

            dt = dr.CopyToDataTable();
            foreach (DataRow row in dt.Rows)
            {
                int id = Convert.ToInt32(row["Category_ID"]);
                // Category_Level drives the indentation below; it must not be DBNull, or
                // Convert.ToInt32 throws.
                int categoryLevel = Convert.ToInt32(row["Category_Level"]);
                int isLastNode = Convert.ToInt32(row["IsLastNode"]);
                string itemText = row["Category_Name"].ToString();

                // Each level adds two full-width spaces in front of the ├ marker: a level 2
                // category X becomes four full-width spaces followed by ├X.
                itemText = "├" + itemText;
                for (int i = 0; i < categoryLevel; i++)
                {
                    itemText = "　　" + itemText;
                }

                ddlList.Items.Add(new ListItem(itemText, id.ToString()));

                // Recursion goes deeper only for rows whose IsLastNode is not 1; a parent with no
                // matching children ends at the empty-result return above.
                if (isLastNode != 1)
                {
                    GetDropdownItems(ddlList, srcCategoryDataTable, id);
                }
            }
        }
    }
}
