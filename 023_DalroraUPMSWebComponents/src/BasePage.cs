/*
 * Base page that authenticates each request in OnInit by cookie and then by session, calling
 * Passport.Login when both fail, then asks Privilege.HasAccessPrivilege whether the page may be
 * shown, ending the response with a refusal message if not. After that check it loads the current
 * theme and a SiteConfig shared through the application cache. In OnLoad, before the base load
 * runs, it turns the first header control into title, keywords and description tags built from
 * SiteConfig, and inserts the theme's stylesheet link after it. AppTheme and siteConfig are set
 * only in OnInit, so later steps rely on initialization having run.
 */
using System;
using System.Web.UI.HtmlControls;
using Dalrora.UPMS.Components.Config;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using static Dalrora.UPMS.API;

namespace Dalrora.UPMS.WebComponents
{
    /// <summary>
    /// 基础页面类(所有页面的基类)，完成了主题处理，请求认证处理、样式表合并处理、动态设置网站数据、
    /// 处理页面某些标签ID或NmeValue的互操作......。
    /// </summary>
    public class BasePage : System.Web.UI.Page
    {
        #region 实现认证与授权
        
        //-----------------此部分不要修改-----------------------
        //相关的变量定义及详细说明，请参考数据模型说明文档

        /// <summary>
        /// 当前身份认证通过的用户身份类型（条件分支使用：网站管理员、普通用户）
        /// </summary>
        public bool isAdministrator;

        /// <summary>
        /// 当前文件所属模块是否可以访问（控制不同模块级点菜单的显示和隐藏）
        /// </summary>
        public bool canAccessThisPage = false;

        /// <summary>
        /// 当前页面是否属于公共界面
        /// </summary>
        public bool isCommonPage;

        /// <summary>
        /// 当前认证通过的用户ID
        /// </summary>
        public string userID;

        /// <summary>
        /// 当前认证通过的用户工号
        /// </summary>
        public string employeeNo;

        /// <summary>
        /// 当前认证通过的用户角色关联字符串（逗号分割）
        /// </summary>
        public string userRoleString;

        /// <summary>
        /// 是否自动在页头中包含公共的样式表文件（默认true）；
        /// </summary>
        protected virtual bool LoadCommonStylesheets
        {
            // Derived pages override this to return false when they do not want the theme's
            // main.css link inserted into their header.
            get { return true; }
        }

        /// <summary>
        /// 页面初始化：认证、授权、主题及网站配置
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // base.OnInit raises the Init event, so the page's own Init handlers run before the
            // fields below are filled and cannot yet read userID or isAdministrator.
            base.OnInit(e);

            //可能有两种登录方式：cookie认证、session认证，依次认证（以得到用户的详细信息，如果用户未登录，则显示提示）
            //认证：由平台提供统一的认证接口和方法，平台应用负责认证用户登录信息（平台通过认证头信息自动读取登录用户信息）
            //     数据需要转换为当前平台格式，程序或网站需要负责保存.....。
            Passport.AuthType rs = Passport.AuthType.Cookie;
            // Cookie authentication is tried first; rs stays Cookie unless the session attempt
            // succeeds, and rs is then passed to the privilege check.
            if (!Passport.Authenticate(Passport.AuthType.Cookie, ref  userID, ref  employeeNo, ref  userRoleString))
            {
                if (!Passport.Authenticate(Passport.AuthType.Session, ref  userID, ref  employeeNo,ref  userRoleString))
                {
                    //单点登录
                    Passport.Login();
                 }
                else
                {
                    rs = Passport.AuthType.Session;
                }
            }

            //权限过滤：根据当前页面的访问权限设置，结合授权权限码即基础信息判断用户是否可以访问该页面
            //授权：

            if (!Privilege.HasAccessPrivilege(rs, userID, ref  isAdministrator, ref  isCommonPage))
            {
                // The requested URL is HTML-encoded before being echoed into the refusal text.
                Response.Write("权限不足（页面地址：" + HttpUtility.HtmlEncode(Request.Url.ToString()) + "）！");
                // Response.End stops the request here, so canAccessThisPage becomes true only when
                // the privilege check passes.
                Response.End();
            }
            canAccessThisPage = true;

            //初始化当前应用使用的主题
            AppTheme = ThemeConfig.CurrentTheme;

            //获取网站配置（含网站数据模型和扩展字段设置、网站名称、背景图片等）
            siteConfig = (SiteConfig)Cache["SiteConfig_UPMS"];
            // The SiteConfig is built once and cached under a fixed key; the dependency on
            // web.config drops the entry when that file changes, so the next request builds a new
            // one.
            if (siteConfig == null)//假如没有缓存
            {
                siteConfig = new SiteConfig();
                Cache.Insert("SiteConfig_UPMS", siteConfig, new System.Web.Caching.CacheDependency(GetAppPhyPath() + "web.config"));
            }
        }
        #endregion
        //------------------------------------------------------

        #region 页面加载

        //-----------------此部分不要修改-----------------------
        public void Page_PreRender1(object sender, EventArgs e)
        {
            if (!this.canAccessThisPage) return;

            
        }

        public string GetAppPhyPath()
        {
            string appPhyPath = this.Context.Request.PhysicalApplicationPath;
            // Ensures a trailing backslash so appending a file name forms a path, e.g. C:\site
            // becomes C:\site\ and then C:\site\web.config.
            if (!appPhyPath.EndsWith("\\"))
            {
                appPhyPath += "\\";
            }
            return appPhyPath;
        }
        #endregion
        //------------------------------------------------------

        //当前应用使用的主题
        protected Theme AppTheme;

        protected override void OnLoad(EventArgs e)
        {

            #region 动态载入网站部分数据到页面相关标签，并合并各类页面样式表文件，只需要在页面的HtmlHeader标签中添加一个<literal runat="server" id="plPageMetas"..空标签


            // Header tags are registered before base.OnLoad, so they are already in place when the
            // page's own Load handlers run.
            RegisterHtmlMetas();

            #endregion
            base.OnLoad(e);
        }

        #region 动态载入网站部分数据到页面相关标签，并合并各类页面样式表文件，只需要在页面的HtmlHeader标签中添加一个<%# plPageMetas %>

        protected HttpContext context = HttpContext.Current;

        //网站配置
        protected SiteConfig siteConfig;

        //注册html输出meta内容
        private void RegisterHtmlMetas()
        {


            //载入本页的样式表
            Literal pageStylesheets = new Literal();

            //仅页面第一次执行时执行
            if (!this.Page.IsPostBack)
            {
                //写入网站配置数据
                try
                {
                    //动态设置页面<head runat="server" >标签，设置标题和keywords;
                    Literal plPageMetas = (Literal)this.Page.Header.Controls[0];
                    //保存原来的标题，如“通知公告 - 个人办公系统”
                    string currentPage = plPageMetas.Text;
                    //新的标题
                    this.Page.Title = currentPage + " - " + siteConfig.WebSiteName;
                    // The Literal's original text is already folded into Page.Title above; its
                    // content is now replaced by a title element. If the first header control is
                    // missing or not a Literal, the cast fails before any change and the empty
                    // catch leaves the header as it was.
                    plPageMetas.Text = "<title>" + this.Page.Title + "</title>";

                    plPageMetas.Text = plPageMetas.Text + "\n";
                    // Keywords and description come from the cached SiteConfig, each meta tag
                    // followed by a newline.
                    plPageMetas.Text = plPageMetas.Text + "<meta name=\"keywords\" content=\"" + siteConfig.WebSiteKeyWords + "\" />";
                    plPageMetas.Text = plPageMetas.Text + "\n";

                    plPageMetas.Text = plPageMetas.Text + "<meta name=\"description\" content=\"" + siteConfig.WebSiteDescription + "\" />";
                    plPageMetas.Text = plPageMetas.Text + "\n";
                }
                catch
                {

                }
            }

            // Unlike the meta block, this also runs on postbacks, because dynamically added
            // controls are not kept between requests.
            if (LoadCommonStylesheets)
            {
                try
                {
                    pageStylesheets = new Literal();
                    pageStylesheets.Text = BasePageHelper.GetCommonStylesheetsMustbeLoaded(AppTheme);
                    // Index 1 puts the link right after the metas Literal; if the header has no
                    // controls, AddAt throws and the empty catch skips the stylesheet.
                    this.Page.Header.Controls.AddAt(1, pageStylesheets);
                }
                catch
                {

                }
            }
        }
        #endregion


        protected void ResetControl()
        {
        }
        /// <summary>
        /// 当前应用使用的主题的图像文件夹
        /// </summary>
        protected string AppImagesFolder
        {
            // Depends on AppTheme, which is assigned in OnInit, so use this only after
            // initialization.
            get { return AppTheme.ImagesFolder; }
        }

        /// <summary>
        /// 获取当前应用使用的主题的图像文件夹里的某个图像，参数应为图像文件名
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        protected string GetAppImagesPath(string img)
        {
            // Joins with a forward slash, e.g. folder "themes/blue/images" and "logo.gif" give
            // "themes/blue/images/logo.gif".
            return AppImagesFolder + "/" + img;
        }

        ///生成相对路径指向img目录下的图片...
        public string AttachImage(string image)
        {
            // The path is relative to the requesting page's parent folder, not to the theme's
            // images folder.
            return "<img src='../Images/" + image+ "' border='0' />";
        }
        /// <summary>
        /// 生成图片Image控件（相对路径指向img目录下的图片），attribute为属性追加
        /// </summary>
        public string AttachImage(string image, string attribute)
        {
            // attribute is placed verbatim inside the tag, so it must already be attribute markup
            // such as width='16'.
            return "<img src='../Images/" + image + "' border='0' " + attribute + " />";
        }
    }
}
