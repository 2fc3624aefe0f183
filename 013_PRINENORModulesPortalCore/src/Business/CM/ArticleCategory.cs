/*
 * Business layer for the article category tree. It wraps one data-access ArticleCategory object
 * and rethrows exceptions as a plain Exception tagged with CODE_PATH and a method name. Add and
 * Update keep category names unique, and Add assigns the new Category_ID itself from the table's
 * current maximum. Delete removes a category only when it has no articles, checked through the
 * Article business class, and no child categories. The GetDropdownList pair fills an ASP.NET
 * DropDownList by walking Parent_ID links from the root rows down, indenting each child by its
 * Category_Level; these two methods have no catch, so their exceptions reach the caller unwrapped.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Models.CM;
 
using vaCM = PRINENOR.Modules.Portal.Core.DataAccess.CM;

namespace PRINENOR.Modules.Portal.Core.Business.CM
{
    /// <summary>
    /// 资讯文章分类信息业务处理类，该类中所有方法抛出的异常类型均为Exception
    /// </summary>
    public class ArticleCategory
    {
        #region Variables

        //业务代码路径名称
        private const string CODE_PATH = "Core.ArticleCategory.";

        /// <summary>
        /// Shared by every method, including the dropdown builders, which read the whole category
        /// table through it.
        /// </summary>
        private vaCM.ArticleCategory articleCategoryObj;

        #endregion

        #region Constructors

        public ArticleCategory()
        {
            this.articleCategoryObj = new vaCM.ArticleCategory();
        }

        #endregion

        #region Methods

        #region Add - bool Add(ArticleCategoryInfo entity, out int categoryID, out string errorMsg, params object[] args)

        /// <summary>
        /// 添加资讯文章分类信息
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="categoryID">ID（主键）</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">其他参数</param>
        /// <returns></returns>
        public bool Add(ArticleCategoryInfo entity, out int categoryID, out string errorMsg, params object[] args)
        {
            // Both out values are set before any check, so a refused duplicate name gives the
            // caller categoryID 0 and a message.
            categoryID = 0;
            errorMsg = null;
            try
            {
                //检查名称是否重复
                if (this.ExistsByName(entity.Category_Name))
                {
                    // The name check runs before ID allocation, so a duplicate name never reaches
                    // the ID step or the insert.
                    errorMsg = "系统中已经存在名称为[" + entity.Category_Name + "]的分类！";
                    return false;
                }
                // The ID is computed here from the Category_ID column of the prefixed
                // CM_ArticleCategories table and written into the entity before Insert receives
                // it; the same value goes out through categoryID even when Insert then returns
                // false.
                entity.Category_ID = PRINENOR.Modules.Portal.Core.DataAccess.DBUtils.GetMaxValue(Config.DBConfig.Tb_Prefix + "CM_ArticleCategories", "Category_ID", true);
                categoryID = entity.Category_ID;
                return this.articleCategoryObj.Insert(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.Add(...):" + ex.Message);
            }
        }

        #endregion

        #region Delete - bool Delete(int category_ID, out string errorMsg, params object[] args)

        /// <summary>
        /// 删除资讯文章分类信息
        /// </summary>
        /// <param name="category_ID">资讯文章分类信息ID</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">其他参数</param>
        /// <returns></returns>
        public bool Delete(int category_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                //检查是否存在资讯文章
                Article articleBiz = new Article();
                // Builds a filter such as "Category_ID=7" and counts that category's articles
                // through a new Article business object; any count above zero refuses deletion
                // before the category itself is loaded.
                int articleCnt = articleBiz.GetDataListCnt("Category_ID=" + category_ID.ToString());
                if (articleCnt > 0)
                {
                    errorMsg = "系统中存在属于该分类的文章，暂时不能删除该分类！";
                    return false;
                }
                // Loaded after the article check, so an unknown ID with no articles ends with the
                // not-found message.
                ArticleCategoryInfo entity = this.GetEntity(category_ID);
                if (entity == null || entity.Category_ID == 0)
                {
                    errorMsg = "该分类不存在或已经删除！";
                    return false;
                }
                // Only IsLastNode equal to 1 allows deletion, so a branch has to be removed from
                // its leaves upward.
                if (entity.IsLastNode != 1)
                {
                    errorMsg = "该分类不是末级分类，请先删除该分类下的子分类！";
                    return false;
                }
                // By this point the category exists, has no articles and is a leaf, and only its
                // own row is deleted.
                return this.articleCategoryObj.Delete(category_ID);//删除数据   
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.Delete(...):" + ex.Message);
            }
        }

        #endregion

        #region Update - bool Update(ArticleCategoryInfo entity, int oldParentID, string oldName, out string errorMsg, params object[] args)

        /// <summary>
        /// 更新资讯文章分类信息
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="oldParentID">父级ID（主键）</param>
        /// <param name="oldName">旧名称（用于检查名称唯一性）</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">其他参数</param>
        /// <returns></returns>
        public bool Update(ArticleCategoryInfo entity, int oldParentID, string oldName, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                //检查名称是否重复
                if (entity.Category_Name != oldName)
                {
                    // The name is checked only when it changed, so saving a category under its
                    // unchanged name does not collide with its own row; the != test is an ordinal
                    // comparison, so a change in letter case alone counts as a new name.
                    if (this.ExistsByName(entity.Category_Name))
                    {
                        errorMsg = "系统中已经存在名称为[" + entity.Category_Name + "]的分类！";
                        return false;
                    }
                }
                // A move to another parent is allowed only for a leaf. The IsLastNode tested is
                // the value on the entity passed in, so it reflects whatever the caller loaded
                // into that entity.
                if (entity.Parent_ID != oldParentID)
                {
                    if (entity.IsLastNode != 1)
                    {
                        errorMsg = "由于该分类不是末级分类，暂时不能修改其所属的父分类！";
                        return false;
                    }
                }
                // oldParentID goes to the data layer together with the entity, so the data layer
                // has both the old and the new parent.
                return this.articleCategoryObj.Update(entity, oldParentID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.Update(...):" + ex.Message);
            }
        }

        #endregion

        #region UpdateOrderIndex - bool UpdateOrderIndex(int RID, int orderIndex)

        /// <summary>
        /// 更新资讯文章分类的排列序号
        /// </summary>
        /// <param name="RID"></param>
        /// <param name="orderIndex"></param>
        /// <returns></returns>
        public bool UpdateOrderIndex(int RID, int orderIndex)
        {
            try
            {
                // RID and orderIndex go to the data layer unchanged.
                return this.articleCategoryObj.UpdateOrderIndex(RID, orderIndex);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.UpdateOrderIndex(...):" + ex.Message);
            }
        }

        #endregion

        #region ExistsByID - bool ExistsByID(int category_ID)

        /// <summary>
        /// 判断指定ID的资讯文章分类是否存在
        /// </summary>
        /// <param name="category_ID">资讯文章分类ID</param>
        /// <returns></returns>
        public bool ExistsByID(int category_ID)
        {
            try
            {
                return this.articleCategoryObj.ExistsByID(category_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.ExistsByID(...):" + ex.Message);
            }
        }

        #endregion

        #region ExistsByName - bool ExistsByName(string category_Name)

        /// <summary>
        /// 判断指定名称的资讯文章分类是否存在
        /// </summary>
        /// <param name="category_Name">资讯文章分类名称</param>
        /// <returns></returns>
        public bool ExistsByName(string category_Name)
        {
            try
            {
                // Add and Update call this public wrapper, so a failure here is tagged twice, for
                // example
                // "Core.ArticleCategory.ArticleCategory.Add(...):Core.ArticleCategory.ArticleCategory.ExistsByName(...):"
                // plus the original text.
                return this.articleCategoryObj.ExistsByName(category_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.ExistsByName(...):" + ex.Message);
            }
        }

        #endregion

        #region GetEntity - ArticleCategoryInfo GetEntity(int category_ID)

        /// <summary>
        /// 获取指定ID的资讯文章分类信息
        /// </summary>
        /// <param name="category_ID">资讯文章分类信息ID</param>
        /// <returns></returns>
        public ArticleCategoryInfo GetEntity(int category_ID)
        {
            try
            {
                // Delete treats a null result, or one with Category_ID 0, as not found; this
                // wrapper passes the result through without checking it.
                return this.articleCategoryObj.GetEntity(category_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.GetEntity(...):" + ex.Message);
            }
        }

        #endregion

        #region GetDataList

        #region GetDataList - DataTable GetDataList(string sqlFilter, string orderBy)

        /// <summary>
        /// 获取资讯文章分类信息集合
        /// </summary>
        /// <param name="sqlFilter">查询条件</param>
        /// <param name="orderBy">排序依据</param>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                return this.articleCategoryObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.GetDataList(...):" + ex.Message);
            }
        }

        #endregion

        #region GetDataList - DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)

        /// <summary>
        /// 分页获取指定范围内的资讯文章分类信息集合
        /// </summary>
        /// <param name="currPage">指定当前页数</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="sqlFilter">查询条件</param>
        /// <param name="orderBy">排序依据</param>
        /// <returns></returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                return this.articleCategoryObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                // Both GetDataList overloads share this tag, so the message does not show which
                // one failed.
                throw new Exception(CODE_PATH + "ArticleCategory.GetDataList(...):" + ex.Message);
            }
        }

        #endregion

        #region GetDataListCnt - int GetDataListCnt(string sqlFilter)

        /// <summary>
        ///  获取资讯文章分类信息集合记录数
        /// </summary>
        /// <param name="sqlFilter">子查询条件</param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                return this.articleCategoryObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.GetDataListCnt(...):" + ex.Message);
            }
        }

        #endregion

        #endregion

        #region GetList

        #region GetList - List<ArticleCategoryInfo> GetList(string sqlFilter, string orderBy)

        /// <summary>
        /// 获取资讯文章分类信息集合
        /// </summary>
        /// <param name="sqlFilter">查询条件</param>
        /// <param name="orderBy">排序依据</param>
        /// <returns></returns>
        public List<ArticleCategoryInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // The same query as GetDataList, then converted row by row; an empty table gives
                // an empty list.
                DataTable dtb = articleCategoryObj.GetDataList(sqlFilter, orderBy);
                List<ArticleCategoryInfo> list = this.ConvertDataTableToEntityList(dtb);

                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.GetList(...):" + ex.Message);
            }
        }

        #endregion

        #region GetList - List<ArticleCategoryInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)

        /// <summary>
        /// 分页获取指定范围内的资讯文章分类信息集合
        /// </summary>
        /// <param name="currPage">指定当前页数</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="sqlFilter">查询条件</param>
        /// <param name="orderBy">排序依据</param>
        /// <returns></returns>
        public List<ArticleCategoryInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                DataTable dtb = articleCategoryObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<ArticleCategoryInfo> list = this.ConvertDataTableToEntityList(dtb);

                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ArticleCategory.GetList(...):" + ex.Message);
            }
        }

        #endregion

        #region GetTopXDataList - DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)

        /// <summary>
        /// 获取指定记录数的资讯文章分类信息集合
        /// </summary>
        /// <param name="topNum">指定记录数</param>
        /// <param name="sqlFilter">查询条件</param>
        /// <param name="orderBy">排序依据</param>
        /// <returns></returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                return this.articleCategoryObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                // This tag leaves out the class name, giving
                // "Core.ArticleCategory.GetTopXDataList(...):" plus the original text.
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }

        #endregion

        #region ConvertDataTableToEntityList - List<ArticleCategoryInfo> ConvertDataTableToEntityList(DataTable dtb)

        /// <summary>
        /// 根据转化数据表为实体对象集合
        /// </summary>
        /// <param name="dtb"></param>
        /// <returns></returns>
        private List<ArticleCategoryInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            try
            {
                List<ArticleCategoryInfo> list = new List<ArticleCategoryInfo>();
                ArticleCategoryInfo info = null;
                // Rows are converted in table order, and the mapping itself is done by the
                // data-access object; a failure is tagged here and again by the calling GetList.
                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    info = new ArticleCategoryInfo();
                    DataRow row = dtb.Rows[i];
                    info = this.articleCategoryObj.ConvertDataRowToEntity(row);
                    list.Add(info);
                }
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataTableToEntityList(...):" + ex.Message);
            }
        }

        #endregion

        #region ConvertDataRowToEntity - ArticleCategoryInfo ConvertDataRowToEntity(DataRow row)

        /// <summary>
        /// 转换资讯文章分类信息集合为实体对象
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public ArticleCategoryInfo ConvertDataRowToEntity(DataRow row)
        {
            try
            {
                // Exposes the same row mapping used by the list methods, for callers that already
                // hold a DataRow.
                return this.articleCategoryObj.ConvertDataRowToEntity(row);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataRowToEntity(...):" + ex.Message);
            }
        }

        #endregion

        #endregion

        #region GetDropdownList

        /// <summary>
        /// Loads every category (empty filter) ordered by Category_ID and passes the table to the
        /// overload below, so the whole tree comes from one query and is then walked in memory.
        /// </summary>
        public void GetDropdownList(DropDownList ddlList, string firstItemText, string firstItemValue)
        {
            DataTable categoryDataTable = articleCategoryObj.GetDataList("", "Category_ID ASC");
            this.GetDropdownList(ddlList, categoryDataTable, firstItemText, firstItemValue);
        }

        public void GetDropdownList(DropDownList ddlList, DataTable srcCategoryDataTable, string firstItemText, string firstItemValue)
        {
            // ClearSelection only deselects and does not remove items, so the first item below is
            // added after any items already in the list, and building the same control twice
            // repeats every entry.
            if (ddlList.Items != null && ddlList.Items.Count > 0)
            {
                ddlList.ClearSelection();
            }
            // The first item is added before the roots are looked up, so it is present even when
            // there are no root categories.
            ddlList.Items.Add(new ListItem(firstItemText, firstItemValue));
            // Roots are rows whose Parent_ID is 0, sorted by Category_ID; DataTable.Select filters
            // the in-memory table and does not query the database.
            DataRow[] drs = srcCategoryDataTable.Select("Parent_ID=0", "Category_ID ASC");
            DataTable dt = null;
            // Select gives an empty array when nothing matches, and CopyToDataTable throws on an
            // empty sequence, so this return has to come before it.
            if (drs == null || drs.Length == 0) return;
            dt = drs.CopyToDataTable();
            foreach (DataRow dr in dt.Rows)
            {
                // Convert.ToInt32 throws on DBNull, so Category_ID and IsLastNode have to be
                // filled in every row that is reached.
                int id = Convert.ToInt32(dr["Category_ID"]);
                int isLastNode = Convert.ToInt32(dr["IsLastNode"]);
                string itemText = dr["Category_Name"].ToString();
                // Root items show the bare name with no marker or indent, and their value is the
                // ID as text.
                ddlList.Items.Add(new ListItem(itemText, id.ToString()));
                ////如果非末级节点，则继续循环
                if (isLastNode != 1)
                {
                    // Children are added straight after their parent, depth-first, so the list
                    // reads as an indented tree.
                    GetDropdownItems(ddlList, srcCategoryDataTable, id);
                }
            }
        }

        private void GetDropdownItems(DropDownList ddlList, DataTable srcCategoryDataTable, int parentID)
        {
            // Children are rows whose Parent_ID equals the parent's ID in the same source table; a
            // non-leaf with no child rows simply returns here.
            DataRow[] drs = srcCategoryDataTable.Select("Parent_ID=" + parentID.ToString(), "Category_ID ASC");
            DataTable dt = null;
            if (drs == null || drs.Length == 0) return;
            dt = drs.CopyToDataTable();
            foreach (DataRow dr in dt.Rows)
            {
                int id = Convert.ToInt32(dr["Category_ID"]);
                // Category_Level, not the recursion depth, decides the indent; the two agree only
                // when the stored levels match the Parent_ID chain.
                int level = Convert.ToInt32(dr["Category_Level"]);
                int isLastNode = Convert.ToInt32(dr["IsLastNode"]);
                string itemText = dr["Category_Name"].ToString();
                itemText = "├" + itemText;
                // Example: a child named "B" at level 2 passes through this loop twice, and each
                // pass prepends two full-width spaces, giving four full-width spaces, then "├",
                // then "B".
                for (int i = 0; i < level; i++)
                {
                    itemText = "　　" + itemText;
                }
                ddlList.Items.Add(new ListItem(itemText, id.ToString()));
                ////如果非末级节点，则继续循环
                if (isLastNode != 1)
                {
                    // Each non-leaf's whole subtree is emitted before its next sibling, and every
                    // call searches the same table again.
                    GetDropdownItems(ddlList, srcCategoryDataTable, id);
                }
            }
        }

        #endregion

        #endregion
    }
}
