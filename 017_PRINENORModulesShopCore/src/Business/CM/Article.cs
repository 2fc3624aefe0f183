/*
 * Business layer for articles that works on ArticleInfo, aliased from the Portal module's models,
 * while its data access comes from this Shop module. Most methods forward to one data-access
 * object and rethrow failures with a message starting "Core.Article.Article." and the method name.
 * Delete is the guarded path: it loads the record, refuses missing or locked articles through
 * errorMsg, removes the image files through ClearResources and only then deletes the row.
 * ClearResources can also be called on its own to remove the three image sizes while keeping the
 * record.
 */
using System;
using System.IO;
using System.Data;
using PRINENOR.Modules.Shop.Core.Models.CM;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Modules.Shop.Core.DataAccess.CM;
using ArticleInfo = PRINENOR.Modules.Portal.Core.Models.CM.ArticleInfo;

namespace PRINENOR.Modules.Shop.Core.Business.CM
{
    public class Article
    {
        private const string bizCodePath = "Core.Article.";

        /// <summary>
        /// Shared by every method, so Delete and ClearResources each reload the same record through
        /// it.
        /// </summary>
        private DataAccess.CM.Article articleObj = null;

        public Article()
        {
            articleObj = new DataAccess.CM.Article();
        }

        /// <summary>
        /// 添加一条记录
        /// </summary>
        /// <param name="entity">要添加的内容实体对象</param>
        /// <param name="errorMsg">出错信息</param>
        public bool Add(ArticleInfo entity, out string errorMsg, params object[] args)
        {
            // errorMsg stays null; a failure surfaces as an exception wrapped as
            // "Core.Article.Article.Add(...):" plus the inner message.
            errorMsg = null;

            try
            {
                // No validation is done here; the entity is inserted exactly as given.
                return articleObj.Insert(entity);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "Article.Add(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 附加ID删除一条记录
        /// </summary>
        /// <param name="article_ID">要删除的ID</param>
        /// <param name="errorMsg">出错信息</param>
        public bool Delete(int article_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;

            try
            {
                //检测要删除的记录是否存在（以及是否已经锁定）
                ArticleInfo entity = articleObj.GetEntity(article_ID);
                // Both a null result and an Article_ID of 0 count as not found, which covers a
                // data layer that returns either.
                if (entity == null || entity.Article_ID == 0)
                {
                    errorMsg = "该文章不存在或已删除！";
                    return false;
                }
                // Is_Locked is compared with the string "1"; any other value, null included, lets
                // the delete go ahead.
                if (entity.Is_Locked == "1")
                {
                    errorMsg = "该文章已经锁定，无法删除（如确需删除，请先解除锁定）！";
                    return false;
                }

                //清除该记录对应的资源
                ClearResources(article_ID,out errorMsg);

                // ClearResources runs before the row is deleted because it reads Article_Image
                // from the stored record. Its boolean result is not checked: if a file cannot be
                // removed, errorMsg keeps that message while the row is still deleted and the
                // return value comes from the data layer.
                return articleObj.Delete(article_ID);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "Article.Delete(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 清除记录对应的资源（保留记录，但清空图片）
        /// </summary>
        /// <param name="article_ID">记录的编号</param>
        /// <param name="errorMsg">出错信息</param>
        public bool ClearResources(int article_ID, out string errorMsg, params object[] args)
        {
            // Returns false with errorMsg set for a missing record or a file error; failures while
            // loading the record or building paths are thrown.
            errorMsg = null;

            try
            {
                ArticleInfo entity = articleObj.GetEntity(article_ID);
                // Loads the record itself, so when called from Delete the article is read a second
                // time.
                if (entity == null || entity.Article_ID == 0)
                {
                    errorMsg = "数据库记录不存在！";
                    return false;
                }

                //删除缩略图（s）、中等图（m）、大图（l）
                string imageSSize = ResourceConfig.GetArticleImagesPhyRootFolder() + "\\s\\" + entity.Article_Image;	//缩略图
                // Each size lives in its own subfolder under the configured root and keeps the
                // same file name: root C:\res with Article_Image a.jpg gives C:\res\s\a.jpg,
                // C:\res\m\a.jpg and C:\res\l\a.jpg. With an empty Article_Image the paths name
                // the folders themselves, and File.Exists is false for a folder, so nothing is
                // deleted.
                string imageMSize = ResourceConfig.GetArticleImagesPhyRootFolder() + "\\m\\" + entity.Article_Image;	//中等图
                string imageLSize = ResourceConfig.GetArticleImagesPhyRootFolder() + "\\l\\" + entity.Article_Image;	//大图

                // File errors are caught here and returned through errorMsg, while errors from
                // loading the record reach the outer catch and are thrown.
                try
                {
                    // Files are removed in the order s, m, l; a failure part way leaves the
                    // earlier sizes already deleted.
                    if (File.Exists(imageSSize))
                        PRINENOR.Utils.FSHelper.DeleteFile(imageSSize);
                    if (File.Exists(imageMSize))
                        PRINENOR.Utils.FSHelper.DeleteFile(imageMSize);
                    if (File.Exists(imageLSize))
                        PRINENOR.Utils.FSHelper.DeleteFile(imageLSize);

                    // Returns true even when none of the three files existed.
                    return true;
                }
                catch (Exception ex)
                {
                    // Only the message is kept, and the outer catch is not reached for file
                    // errors.
                    errorMsg = ex.Message;
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Produces "Core.Article.Article.ClearResources(...):" plus the inner message.
                throw (new Exception(bizCodePath + "Article.ClearResources(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 更新一条记录
        /// </summary>
        /// <param name="entity">更新后的内容实体对象</param>
        /// <param name="errorMsg">出错信息</param>
        public bool Update(ArticleInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;

            try
            {
                // Stored as given; no lock check is made in this method.
                return articleObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "Article.Update(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 更新指定Key的记录项的状态
        /// </summary>
        public bool UpdateStatus(string key, string value)
        {
            try
            {
                // Both key and value are strings passed straight to the data layer, which decides
                // how key selects records.
                return articleObj.UpdateStatus(key, value);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "Article.UpdateStatus(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 更新指定Key的记录项的锁定状态
        /// </summary>
        public bool UpdateLockedStatus(string key, string value)
        {
            try
            {
                // Delete refuses an article whose Is_Locked is "1"; this is the method here that
                // passes a new lock value to the data layer.
                return articleObj.UpdateLockedStatus(key, value);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "Article.UpdateLockedStatus(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 更新指定文章的点击数
        /// </summary>
        /// <param name="articleID">待更新的文章编号</param>
        public bool UpdateHits(int articleID)
        {
            try
            {
                // Takes the numeric article id, unlike the string-keyed status and image updates.
                return articleObj.UpdateHits(articleID);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "Article.UpdateHits(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 更新指定Key的记录项的图片列的图片
        /// </summary>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                // Only the stored value changes; image files under the s, m and l folders are not
                // touched here.
                return articleObj.UpdateImage(key, value);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "Article.UpdateImage(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 根据编号获取对应的实体对象
        /// </summary>
        /// <param name="article_ID">记录的编号</param>
        public ArticleInfo GetEntity(int article_ID)
        {
            try
            {
                // Returns whatever the data layer gives for a missing id; Delete and
                // ClearResources treat both null and Article_ID 0 as missing.
                return articleObj.GetEntity(article_ID);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "Article.GetEntity(...):" + ex.Message));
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
                // sqlFilter and orderBy are raw SQL fragments passed on unchanged.
                return articleObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "Article.GetDataList(...):" + ex.Message));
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
                return articleObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "Article.GetDataList(...):" + ex.Message));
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
                // ArticleCategory.Delete calls this with the filter "Category_ID=<id>" to see
                // whether a category still holds articles.
                return articleObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "Article.GetDataListCnt(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 返回泛型对象列表
        /// </summary>
        /// <param name="sqlFilter">sql过滤语句</param>
        /// <param name="orderBy">排序语句</param>
        public System.Collections.Generic.List<ArticleInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // Reads every matching row, then converts each one into an ArticleInfo.
                DataTable dtb = articleObj.GetDataList(sqlFilter, orderBy);
                System.Collections.Generic.List<ArticleInfo> list = ConvertDataTableToEntityList(dtb);

                return list;
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "Article.GetList(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 返回泛型对象列表
        /// </summary>
        /// <param name="currPage">当前页数</param>
        /// <param name="pageSize">每页的记录数</param>
        /// <param name="sqlFilter">sql过滤语句</param>
        /// <param name="orderBy">排序语句</param>
        public System.Collections.Generic.List<ArticleInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Converts one page of rows the same way as the unpaged list.
                DataTable dtb = articleObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                System.Collections.Generic.List<ArticleInfo> list = ConvertDataTableToEntityList(dtb);

                return list;
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "Article.GetList(...):" + ex.Message));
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
                // topNum limits the rows; the limit is applied in the data layer.
                return articleObj.GetTopXDataList(topNum, sqlFilter, orderBy);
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
        private System.Collections.Generic.List<ArticleInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            try
            {
                // An empty table gives an empty list.
                System.Collections.Generic.List<ArticleInfo> list = new System.Collections.Generic.List<ArticleInfo>();
                ArticleInfo entity = null;

                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    entity = new ArticleInfo();
                    DataRow row = dtb.Rows[i];
                    // The data-layer converter supplies each entity, replacing the instance
                    // created just before.
                    entity = articleObj.ConvertDataRowToEntity(row);

                    list.Add(entity);
                }

                return list;
            }
            catch (Exception ex)
            {
                // GetList wraps this message again, so a conversion error carries both method
                // names.
                throw (new Exception(bizCodePath + "ConvertDataTableToEntityList(...):" + ex.Message));
            }
        }

        /// <summary>
        /// 将DataRow转换为记录实体对象
        /// </summary>
        /// <param name="row">源DataRow</param>
        public ArticleInfo ConvertDataRowToEntity(DataRow row)
        {
            try
            {
                // Public so single rows from GetDataList can be converted the same way as in
                // GetList.
                return articleObj.ConvertDataRowToEntity(row);
            }
            catch (Exception ex)
            {
                throw (new Exception(bizCodePath + "ConvertDataRowToEntity(...):" + ex.Message));
            }
        }
    }
}
