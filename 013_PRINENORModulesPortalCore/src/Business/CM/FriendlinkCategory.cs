/*
 * Business layer for link categories. Each method wraps one data-access FriendlinkCategory object
 * and rethrows any exception as a plain Exception tagged with CODE_PATH and a method name. Add and
 * Update keep category names unique, and Add assigns Category_ID itself from the current maximum
 * of the FriendlinkCategories table before inserting. Delete refuses while any link item still
 * belongs to the category, counting them through the FriendlinkItem business class. Unlike the
 * article classes, the list conversion maps its three columns itself and has no catch of its own.
 */
using System;
using System.Collections.Generic;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Models.CM;
 
using vaCM = PRINENOR.Modules.Portal.Core.DataAccess.CM;

namespace PRINENOR.Modules.Portal.Core.Business.CM
{
    /// <summary>
    /// 友情链接分类信息业务处理类，该类中所有方法抛出的异常类型均为Exception
    /// </summary>
    public class FriendlinkCategory
    {
        #region Variables

        //业务代码路径名称
        private const string CODE_PATH = "Core.FriendlinkCategory.";

        /// <summary>
        /// Created in the constructor and used by every method that reaches the data layer.
        /// </summary>
        private vaCM.FriendlinkCategory friendlinkCategoryObj;

        #endregion

        #region Constructors

        public FriendlinkCategory()
        {
            this.friendlinkCategoryObj = new vaCM.FriendlinkCategory();
        }

        #endregion

        #region Methods

        #region Add - bool Add(FriendlinkCategoryInfo entity, out string errorMsg, params object[] args)

        /// <summary>
        /// 添加友情链接分类信息
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">其他参数</param>
        /// <returns></returns>
        public bool Add(FriendlinkCategoryInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                //检查名称是否重复
                if (this.ExistsByName(entity.Category_Name))
                {
                    // The name check runs before ID allocation, so a duplicate never reaches the
                    // insert; unlike ArticleCategory.Add, the new ID is not handed back to the
                    // caller.
                    errorMsg = "系统中已经存在名称为[" + entity.Category_Name + "]的友情链接分类！";
                    return false;
                }
                // This table name has no CM_ segment, unlike the article category table; the
                // computed ID is set on the entity before Insert receives it.
                entity.Category_ID = PRINENOR.Modules.Portal.Core.DataAccess.DBUtils.GetMaxValue(Config.DBConfig.Tb_Prefix + "FriendlinkCategories", "Category_ID", true);
                return this.friendlinkCategoryObj.Insert(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.Add(...):" + ex.Message);
            }
        }

        #endregion

        #region Delete - bool Delete(int category_ID, out string errorMsg, params object[] args)

        /// <summary>
        /// 删除友情链接分类信息
        /// </summary>
        /// <param name="category_ID">友情链接分类信息ID</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">其他参数</param>
        /// <returns></returns>
        public bool Delete(int category_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                //检查是否存在
                FriendlinkItem friendlinkItemBiz = new FriendlinkItem();
                // A filter such as "Category_ID=3" counts the link items in this category, and one
                // or more refuses deletion.
                int friendlinkCnt = friendlinkItemBiz.GetDataListCnt("Category_ID=" + category_ID.ToString());
                if (friendlinkCnt > 0)
                {
                    errorMsg = "系统中存在属于该分类的链接项，暂时不能删除该分类！";
                    return false;
                }
                // No existence check comes first, so an unknown ID goes straight to the data
                // layer, and its bool result decides the outcome.
                return this.friendlinkCategoryObj.Delete(category_ID);//删除数据   
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.Delete(...):" + ex.Message);
            }
        }

        #endregion

        #region Update - bool Update(FriendlinkCategoryInfo entity, string oldName, out string errorMsg, params object[] args)

        /// <summary>
        /// 更新友情链接分类信息
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="oldName">旧名称（用于检查名称唯一性）</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">其他参数</param>
        /// <returns></returns>
        public bool Update(FriendlinkCategoryInfo entity, string oldName, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                //检查名称是否重复
                if (entity.Category_Name != oldName)
                {
                    // The name is checked only when it changed, and the comparison is ordinal, so
                    // keeping the same name never collides with the category's own row.
                    if (this.ExistsByName(entity.Category_Name))
                    {
                        errorMsg = "系统中已经存在名称为[" + entity.Category_Name + "]的友情链接分类！";
                        return false;
                    }
                }
                // Unlike ArticleCategory.Update, there is no parent or leaf rule, and only the
                // entity is passed on.
                return this.friendlinkCategoryObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.Update(...):" + ex.Message);
            }
        }

        #endregion

        #region ExistsByName - bool ExistsByName(string category_Name)

        /// <summary>
        /// 判断指定名称的友情链接分类是否存在
        /// </summary>
        /// <param name="category_Name">友情链接分类名称</param>
        /// <returns></returns>
        public bool ExistsByName(string category_Name)
        {
            try
            {
                // Add and Update call this wrapper, so a failure carries both tags, for example
                // "Core.FriendlinkCategory.FriendlinkCategory.Add(...):Core.FriendlinkCategory.FriendlinkCategory.ExistsByName(...):"
                // plus the original text.
                return this.friendlinkCategoryObj.ExistsByName(category_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.ExistsByName(...):" + ex.Message);
            }
        }

        #endregion

        #region GetEntity - FriendlinkCategoryInfo GetEntity(int category_ID)

        /// <summary>
        /// 获取指定ID的友情链接分类信息
        /// </summary>
        /// <param name="category_ID">友情链接分类信息ID</param>
        /// <returns></returns>
        public FriendlinkCategoryInfo GetEntity(int category_ID)
        {
            try
            {
                // An unknown ID returns whatever the data layer gives, with no not-found message
                // at this layer.
                return this.friendlinkCategoryObj.GetEntity(category_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.GetEntity(...):" + ex.Message);
            }
        }

        #endregion

        #region GetDataList

        #region GetDataList - DataTable GetDataList(string sqlFilter, string orderBy)

        /// <summary>
        /// 获取友情链接分类信息集合
        /// </summary>
        /// <param name="sqlFilter">查询条件</param>
        /// <param name="orderBy">排序依据</param>
        /// <returns></returns>
        public System.Data.DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                return this.friendlinkCategoryObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.GetDataList(...):" + ex.Message);
            }
        }

        #endregion

        #region GetDataList - System.Data.DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)

        /// <summary>
        /// 分页获取指定范围内的友情链接分类信息集合
        /// </summary>
        /// <param name="currPage">指定当前页数</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="sqlFilter">查询条件</param>
        /// <param name="orderBy">排序依据</param>
        /// <returns></returns>
        public System.Data.DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                return this.friendlinkCategoryObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                // Both GetDataList overloads share this tag, so the message does not show which
                // one failed.
                throw new Exception(CODE_PATH + "FriendlinkCategory.GetDataList(...):" + ex.Message);
            }
        }

        #endregion

        #region GetDataListCnt - int GetDataListCnt(string sqlFilter)

        /// <summary>
        ///  获取友情链接分类信息集合记录数
        /// </summary>
        /// <param name="sqlFilter">子查询条件</param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                return this.friendlinkCategoryObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.GetDataListCnt(...):" + ex.Message);
            }
        }

        #endregion

        #endregion

        #region GetList

        #region GetList - List<FriendlinkCategoryInfo> GetList(string sqlFilter, string orderBy)

        /// <summary>
        /// 获取友情链接分类信息集合
        /// </summary>
        /// <param name="sqlFilter">查询条件</param>
        /// <param name="orderBy">排序依据</param>
        /// <returns></returns>
        public List<FriendlinkCategoryInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // The DataTable is converted by the local mapper below; an empty table gives an
                // empty list.
                System.Data.DataTable dtb = friendlinkCategoryObj.GetDataList(sqlFilter, orderBy);
                List<FriendlinkCategoryInfo> list = this.ConvertDataTableToEntityList(dtb);

                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.GetList(...):" + ex.Message);
            }
        }

        #endregion

        #region GetList - List<FriendlinkCategoryInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)

        /// <summary>
        /// 分页获取指定范围内的友情链接分类信息集合
        /// </summary>
        /// <param name="currPage">指定当前页数</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="sqlFilter">查询条件</param>
        /// <param name="orderBy">排序依据</param>
        /// <returns></returns>
        public List<FriendlinkCategoryInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                System.Data.DataTable dtb = friendlinkCategoryObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                // Paging is left to the data layer, and only the returned page is converted.
                List<FriendlinkCategoryInfo> list = this.ConvertDataTableToEntityList(dtb);

                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "FriendlinkCategory.GetList(...):" + ex.Message);
            }
        }

        #endregion

        #region ConvertDataTableToEntityList - List<FriendlinkCategoryInfo> ConvertDataTableToEntityList(System.Data.DataTable dtb)

        /// <summary>
        /// 根据转化数据表为实体对象集合
        /// </summary>
        /// <param name="dtb"></param>
        /// <returns></returns>
        private List<FriendlinkCategoryInfo> ConvertDataTableToEntityList(System.Data.DataTable dtb)
        {
            // There is no try/catch here, so errors reach the calling GetList and get its tag; a
            // null table, or a table without one of the three mapped columns, makes this code
            // throw.
            List<FriendlinkCategoryInfo> list = new List<FriendlinkCategoryInfo>();
            FriendlinkCategoryInfo info = null;
            // Rows are read in table order, so the list keeps the order given by orderBy.
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                info = new FriendlinkCategoryInfo();
                System.Data.DataRow row = dtb.Rows[i];

                // Each column is copied only when it is not DBNull, so a null column leaves the
                // property as new FriendlinkCategoryInfo set it.
                if (row["Category_ID"] != DBNull.Value)
                {
                    info.Category_ID = Convert.ToInt32(row["Category_ID"]);
                }
                if (row["Category_Name"] != DBNull.Value)
                {
                    info.Category_Name = row["Category_Name"].ToString();
                }
                if (row["LinkType"] != DBNull.Value)
                {
                    info.LinkType = row["LinkType"].ToString();
                }
                // Only Category_ID, Category_Name and LinkType are mapped; any other columns in
                // the table are ignored.
                list.Add(info);
            }
            return list;
        }

        #endregion

        #endregion

        #endregion
    }
}
