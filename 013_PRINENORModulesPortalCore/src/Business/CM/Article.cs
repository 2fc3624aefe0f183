/*
 * Business layer for news articles. Each public method forwards to one data-access Article object,
 * and any exception is rethrown as a plain Exception whose message is CODE_PATH, then a method
 * tag, then the original text, so callers get only that text and not the original exception or its
 * type. Delete is the one method with rules of its own: it refuses missing or locked articles,
 * then removes the image files through ClearResources before it deletes the row. The list methods
 * fetch a DataTable and turn each row into an ArticleInfo through that same data-access object.
 * The errorMsg out parameters start as null and carry business refusals, while unexpected failures
 * arrive as exceptions.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Models.CM;
using PRINENOR.Modules.Portal.Core.Config;
 
using vaCM = PRINENOR.Modules.Portal.Core.DataAccess.CM;

namespace PRINENOR.Modules.Portal.Core.Business.CM
{
    /// <summary>
    /// 资讯文章信息业务处理类，该类中所有方法抛出的异常类型均为Exception
    /// </summary>
    public class Article
    {
        #region Variables

        //业务代码路径名称
        private const string CODE_PATH = "Core.Article.";

        /// <summary>
        /// Data-access object that every method here goes through; it is created once in the
        /// constructor and never replaced, so one business instance reuses it for all its calls.
        /// </summary>
        private vaCM.Article articleObj;

        #endregion

        #region Constructors

        public Article()
        {
            this.articleObj = new vaCM.Article();
        }

        #endregion

        #region Methods

        #region Add

        /// <summary>
        /// 添加资讯文章信息
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">其他参数</param>
        /// <returns></returns>
        public bool Add(ArticleInfo entity, out string errorMsg, params object[] args)
        {
            // Add never sets errorMsg to anything but null, so a false result here can only come
            // from Insert.
            errorMsg = null;
            try
            {
                // No validation happens at this layer: the entity goes straight to the data layer,
                // and its bool result is passed back unchanged.
                return this.articleObj.Insert(entity);
            }
            catch (Exception ex)
            {
                // Example: a failing insert whose message is "timeout" becomes
                // "Core.Article.Article.Add(...):timeout"; the class name appears twice because
                // CODE_PATH already ends in it.
                throw new Exception(CODE_PATH + "Article.Add(...):" + ex.Message);
            }
        }

        #endregion
         
        #region Delete - bool Delete(int article_ID, out string errorMsg, params object[] args)

        /// <summary>
        /// 删除资讯文章信息
        /// </summary>
        /// <param name="article_ID">资讯文章信息ID</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">其他参数</param>
        /// <returns></returns>
        public bool Delete(int article_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // Loads the current row so the lock flag can be checked; a null entity, or one
                // whose Article_ID is 0, counts as not found.
                ArticleInfo entity = this.articleObj.GetEntity(article_ID);
                if (entity == null || entity.Article_ID == 0)
                {
                    errorMsg = "该文章不存在或已删除！";
                    return false;
                }
                // Is_Locked is a string flag, and only the exact value "1" blocks deletion; any
                // other value, including null, lets deletion go on.
                if (entity.Is_Locked == "1")
                {
                    errorMsg = "该文章已经锁定，无法删除（如确需删除，请先解除锁定）！";
                    return false;
                }
                // Files go first because ClearResources looks the article up again to read
                // Article_Image; if the row were deleted first, that lookup would find nothing and
                // the image files would stay on disk. Its bool result is not checked, so errorMsg
                // ends up holding whatever ClearResources set, and the row is deleted either way.
                this.ClearResources(article_ID, out errorMsg, new object[] { });//先清除资源
                // The data layer's result becomes the method's result, whatever the file step
                // returned.
                return this.articleObj.Delete(article_ID);//再删除数据   
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.Delete(...):" + ex.Message);
            }
        }

        #endregion

        #region ClearResources - bool ClearResources(int article_ID, out string errorMsg, params object[] args)

        /// <summary>
        /// 清除资讯文章信息的资源：图片
        /// </summary>
        /// <param name="article_ID">资讯文章信息ID</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">其他参数</param>
        /// <returns></returns>
        public bool ClearResources(int article_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // A missing row returns false with a message here instead of throwing; when called
                // from Delete, this is a second lookup of the row Delete has just loaded.
                ArticleInfo entity = this.articleObj.GetEntity(article_ID);
                if (entity == null || entity.Article_ID == 0)
                {
                    errorMsg = "数据库记录不存在！";
                    return false;
                }
                //删除缩略图 (s/m/l)
                string s_filePath = ResourceConfig.GetArticleImagesPhyRootFolder() + "\\s\\" + entity.Article_Image;
                // The s, m and l folders under the image root hold copies under the same file
                // name; for example, an image "a.jpg" maps to <root>\s\a.jpg, <root>\m\a.jpg and
                // <root>\l\a.jpg.
                string m_filePath = ResourceConfig.GetArticleImagesPhyRootFolder() + "\\m\\" + entity.Article_Image;
                string l_filePath = ResourceConfig.GetArticleImagesPhyRootFolder() + "\\l\\" + entity.Article_Image;
                // File errors are caught here, not by the outer handler, so they come back as
                // false plus errorMsg; lookup errors still reach the outer handler and are
                // rethrown with this method's tag.
                try
                {
                    // Each size is checked on its own, so a file missing from one folder does not
                    // stop the others; an exception part-way leaves the files already removed
                    // deleted.
                    if (File.Exists(s_filePath))
                    {
                        FSHelper.DeleteFile(s_filePath);
                    }
                    if (File.Exists(m_filePath))
                    {
                        FSHelper.DeleteFile(m_filePath);
                    }
                    if (File.Exists(l_filePath))
                    {
                        FSHelper.DeleteFile(l_filePath);
                    }
                    // True is also returned when none of the three files existed.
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
                throw new Exception(CODE_PATH + "Article.ClearResources(...):" + ex.Message);
            }
        }

        #endregion

        #region Update - bool Update(ArticleInfo entity, out string errorMsg, params object[] args)

        /// <summary>
        /// 更新资讯文章信息
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">其他参数</param>
        /// <returns></returns>
        public bool Update(ArticleInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // No checks happen at this layer, and the lock flag is not consulted, so a locked
                // article can still be changed through this method.
                return this.articleObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.Update(...):" + ex.Message);
            }
        }

        #endregion

        #region UpdateStatus - bool UpdateStatus(string key, string value)

        /// <summary>
        /// 更新资讯文章状态：审核/未审核状态
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool UpdateStatus(string key, string value)
        {
            try
            {
                // key and value go to the data layer as given; this layer neither parses nor
                // checks them, and the same holds for the other key/value update methods below.
                return this.articleObj.UpdateStatus(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.UpdateStatus(...):" + ex.Message);
            }
        }

        #endregion

        #region UpdateLockedStatus - bool UpdateLockedStatus(string key, string value)

        /// <summary>
        /// 更新资讯文章锁定状态:锁定、未锁定状态
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool UpdateLockedStatus(string key, string value)
        {
            try
            {
                return this.articleObj.UpdateLockedStatus(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.UpdateLockedStatus(...):" + ex.Message);
            }
        }

        #endregion

        #region UpdateHits - bool UpdateHits(int articleID)

        /// <summary>
        /// 更新资讯文章查看率
        /// </summary>
        /// <param name="articleID"></param>
        /// <returns></returns>
        public bool UpdateHits(int articleID)
        {
            try
            {
                // Only the ID is passed on; how the stored count changes is decided by the data
                // layer.
                return this.articleObj.UpdateHits(articleID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.UpdateHits(...):" + ex.Message);
            }
        }

        #endregion

        #region UpdateImage - bool UpdateImage(string key, string value)

        /// <summary>
        /// 更新资讯文章图片，如Article_Image
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                return this.articleObj.UpdateImage(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.UpdateImage(...):" + ex.Message);
            }
        }

        #endregion

        #region UpdateAttachment - bool UpdateAttachment(string key, string value)

        /// <summary>
        /// 更新资讯文章附件，如Article_Attachment
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool UpdateAttachment(string key, string value)
        {
            try
            {
                return this.articleObj.UpdateAttachment(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.UpdateAttachment(...):" + ex.Message);
            }
        }

        #endregion

        #region UpdateAttachmentDownloadCnt - bool UpdateAttachmentDownloadCnt(int articleID)

        /// <summary>
        /// 更新资讯文章附件下载次数
        /// </summary>
        /// <param name="articleID"></param>
        /// <returns></returns>
        public bool UpdateAttachmentDownloadCnt(int articleID)
        {
            try
            {
                return this.articleObj.UpdateAttachmentDownloadCnt(articleID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.UpdateAttachmentDownloadCnt(...):" + ex.Message);
            }
        }

        #endregion

        #region GetEntity - ArticleInfo GetEntity(int article_ID)

        /// <summary>
        /// 获取指定ID的资讯文章信息
        /// </summary>
        /// <param name="article_ID">资讯文章信息ID</param>
        /// <returns></returns>
        public ArticleInfo GetEntity(int article_ID)
        {
            try
            {
                // Unlike Delete, this returns whatever the data layer gives for an unknown ID,
                // without turning it into a message.
                return this.articleObj.GetEntity(article_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.GetEntity(...):" + ex.Message);
            }
        }

        #endregion

        #region GetDataList

        #region GetDataList - DataTable GetDataList(string sqlFilter, string orderBy)

        /// <summary>
        /// 获取资讯文章信息集合
        /// </summary>
        /// <param name="sqlFilter">查询条件</param>
        /// <param name="orderBy">排序依据</param>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter and orderBy are passed on unchanged; the filter is raw condition text,
                // for example ArticleCategory.Delete passes "Category_ID=7" to GetDataListCnt.
                return this.articleObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.GetDataList(...):" + ex.Message);
            }
        }

        #endregion

        #region GetDataList - DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)

        /// <summary>
        /// 分页获取指定范围内的资讯文章信息集合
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
                return this.articleObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                // Both GetDataList overloads use the same tag, so a wrapped message does not show
                // which overload failed.
                throw new Exception(CODE_PATH + "Article.GetDataList(...):" + ex.Message);
            }
        }

        #endregion

        #region GetDataListCnt - int GetDataListCnt(string sqlFilter)

        /// <summary>
        /// 获取资讯文章信息集合记录数
        /// </summary>
        /// <param name="sqlFilter">子查询条件</param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // ArticleCategory.Delete relies on this count to refuse deleting a category that
                // still has articles.
                return this.articleObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.GetDataListCnt(...):" + ex.Message);
            }
        }

        #endregion

        #endregion

        #region GetList

        #region GetList - List<ArticleInfo> GetList(string sqlFilter, string orderBy)

        /// <summary>
        /// 获取资讯文章信息集合
        /// </summary>
        /// <param name="sqlFilter">查询条件</param>
        /// <param name="orderBy">排序依据</param>
        /// <returns></returns>
        public List<ArticleInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // Same query as GetDataList(sqlFilter, orderBy), followed by row-by-row
                // conversion; an empty table gives an empty list, not null.
                DataTable dtb = articleObj.GetDataList(sqlFilter, orderBy);
                List<ArticleInfo> list = this.ConvertDataTableToEntityList(dtb);

                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.GetList(...):" + ex.Message);
            }
        }

        #endregion

        #region GetList - List<ArticleInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)

        /// <summary>
        /// 分页获取指定范围内的资讯文章信息集合
        /// </summary>
        /// <param name="currPage">指定当前页数</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="sqlFilter">查询条件</param>
        /// <param name="orderBy">排序依据</param>
        /// <returns></returns>
        public List<ArticleInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Paging is left to the data layer; this method only converts the page it returns.
                DataTable dtb = articleObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<ArticleInfo> list = this.ConvertDataTableToEntityList(dtb);

                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.GetList(...):" + ex.Message);
            }
        }

        #endregion

        #region GetTopXDataList - DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)

        /// <summary>
        /// 获取指定记录数的资讯文章信息集合
        /// </summary>
        /// <param name="topNum">指定记录数</param>
        /// <param name="sqlFilter">查询条件</param>
        /// <param name="orderBy">排序依据</param>
        /// <returns></returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                return this.articleObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                // This tag leaves out the class name, so the message reads
                // "Core.Article.GetTopXDataList(...):" followed by the original text.
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }

        #endregion

        #region ConvertDataTableToEntityList - List<ArticleInfo> ConvertDataTableToEntityList(DataTable dtb)

        /// <summary>
        /// 根据转化数据表为实体对象集合
        /// </summary>
        /// <param name="dtb"></param>
        /// <returns></returns>
        private List<ArticleInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            try
            {
                List<ArticleInfo> list = new List<ArticleInfo>();
                ArticleInfo info = null;
                // Rows are converted in table order, so the list keeps the order from orderBy. A
                // failure here is tagged by this method and then again by the calling GetList,
                // giving
                // "Core.Article.Article.GetList(...):Core.Article.ConvertDataTableToEntityList(...):"
                // plus the original text.
                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    info = new ArticleInfo();
                    DataRow row = dtb.Rows[i];
                    // The mapping from columns to properties lives in the data-access object, so a
                    // column change is handled there and not here.
                    info = this.articleObj.ConvertDataRowToEntity(row);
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

        #region ConvertDataRowToEntity - ArticleInfo ConvertDataRowToEntity(DataRow row)

        /// <summary>
        /// 转换资讯文章信息集合为实体对象
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public ArticleInfo ConvertDataRowToEntity(DataRow row)
        {
            try
            {
                // Exposes the same row mapping that the list methods use, for callers that already
                // hold a DataRow.
                return this.articleObj.ConvertDataRowToEntity(row);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataRowToEntity(...):" + ex.Message);
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
