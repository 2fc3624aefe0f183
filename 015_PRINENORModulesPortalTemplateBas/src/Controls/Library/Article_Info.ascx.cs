/*
 * Works out an article id, either from the ArticleID property or from the articleID query-string
 * value, and loads that article for the markup through ArticleInfo. If UpdateHits is set it also
 * adds one to the article's hit count. A failed hit update is swallowed so the page still renders.
 * Both steps run on every load, postbacks included.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.Modules.Portal.Core.Business;
using PRINENOR.Modules.Portal.Core.Business.CM;
using PRINENOR.Modules.Portal.Core.Models.CM;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.TemplateBase.Controls.Library
{
    public class Article_Info : UserControlBase
    {
        #region 成员变量
        /// <summary>
        /// 0 means "not set" and makes Page_Load read the id from the query string.
        /// </summary>
        public int _ArticleID = 0;
        private ArticleInfo _ArticleInfo;
        private bool _UpdateHits;

        #endregion

        #region 是有方法
        public int ArticleID
        {
            get
            {
                return _ArticleID; 
            }
            set
            {
                _ArticleID = value;   
            }
        }
        /// <summary>
        /// Never returns null: with no loaded article, an empty ArticleInfo is created and stored,
        /// so the markup can bind without checks.
        /// </summary>
        public ArticleInfo ArticleInfo
        {
            get 
            {
                if (_ArticleInfo == null)
                {
                    _ArticleInfo = new ArticleInfo();
                }
                return _ArticleInfo;
            }
        }
        /// <summary>
        /// Defaults to false, so hits are counted only when the host turns this on.
        /// </summary>
        public bool UpdateHits
        {
            get { return _UpdateHits; }
            set { _UpdateHits = value; }
        }
        #endregion  

        #region 前台成员
        #endregion

        #region 页面方法
        protected void Page_Load(object sender, EventArgs e)
        {
            // 得到 ArticleID 值
            if (ArticleID == 0)
            {
                // A result of -1 is taken as "no id" by the check below, which then skips both the
                // load and the hit update.
                ArticleID = context.GetIntFromQueryString("articleID");
            }

            // 载入实体
            if (ArticleID != -1)
            {
                ArticleInfo articleInfo;
                // One Article instance is used for both the load and the hit update.
                Article article = new Article();
                articleInfo = article.GetEntity(ArticleID);
                _ArticleInfo = articleInfo;

                // No IsPostBack check wraps this, so every postback of the page also adds a hit.
                if (UpdateHits)
                {
                    try
                    {
                        article.UpdateHits(ArticleID);
                    }
                    catch
                    {
                        // 暂时压制错误, 以使页面正常浏览
                    }
                }
            }
        }
        #endregion
    }
}
