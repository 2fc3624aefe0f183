/*
 * Works out an article category id, either from the CategoryID property set by the host or from
 * the categoryID query-string value, and loads that category for the markup. The markup reads it
 * through CategoryInfo, which never returns null. The load runs on every request, including
 * postbacks.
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
    public class ArticleCategory_Info : UserControlBase
    {
        #region 成员变量
        /// <summary>
        /// A value of 0 means "not set" and makes Page_Load fall back to the query string.
        /// </summary>
        public int _CategoryID = 0;
        private ArticleCategoryInfo _CategoryInfo;

        #endregion

        #region 是有方法
        public int CategoryID
        {
            get
            {
                return _CategoryID; 
            }
            set
            {
                _CategoryID = value;   
            }
        }
        /// <summary>
        /// If nothing was loaded, or the load gave null, an empty ArticleCategoryInfo is created
        /// and stored, so the markup can read its members without null checks.
        /// </summary>
        public ArticleCategoryInfo CategoryInfo
        {
            get 
            {
                if (_CategoryInfo == null)
                {
                    _CategoryInfo = new ArticleCategoryInfo();
                }
                return _CategoryInfo;
            }
        }
        #endregion  

        #region 前台成员
        #endregion

        #region 页面方法
        protected void Page_Load(object sender, EventArgs e)
        {
            // 得到 CategoryID 值
            if (CategoryID == 0)
            {
                // The check below treats -1 from this call as "no id", so no entity is loaded in
                // that case.
                CategoryID = context.GetIntFromQueryString("categoryID");
            }

            // 载入实体
            if (CategoryID != -1)
            {
                // Any id other than -1 is looked up, including one that was set explicitly by the
                // host.
                _CategoryInfo = new ArticleCategory().GetEntity(CategoryID);
            }
        }
        #endregion
    }
}
