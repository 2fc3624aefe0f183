/*
 * Serves as the base page for the maintenance site. OnInit takes a per-request copy of the cached
 * site settings and sets the theme from the ThemeName cookie, or to "default". It then either
 * redirects to the install page when no connection string is set, or loads the system settings and
 * stops unless the run mode permits. OnPreRender appends an HTML comment with software details to
 * the form, and ResponseOk and ResponseError end the response after writing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections;
using System.Text;
using System.Security.Cryptography;

//新增命名空间

using PRINENOR.FX.Core;
using PRINENOR.FX.Core.Config;
using PRINENOR.Utils;


namespace PRINENOR.FX.Maintenance.WebBase
{
	public class BasePage : System.Web.UI.Page
	{
		#region //属性 修改

		private string companyName="XXX";
		protected string CompanyName
		{
			get { return this.companyName; }
		}

		private string companyShortName="XXX";
		protected string CompanyShortName
		{
			get { return this.companyShortName; }
		}

		private string companyPhone="";
		protected string CompanyPhone
		{
			get { return this.companyPhone; }
		}
		#endregion


 		//新增	
		private PRINENOR.FX.Core.Config.SystemConfig _SystemConfig;
		protected SystemLogHelper SystemLogHelper;
		public System.Collections.Hashtable Resource;
		public PRINENOR.Utils.ContextHelper context = new ContextHelper();
		public PRINENOR.FX.Core.Config.WebSiteProperties webSiteConfig;
		public string phyAppPath = string.Empty;
		public string appPath = string.Empty;
      
        public PRINENOR.FX.Core.Config.SystemConfig SystemConfig
		{
			get{ return this._SystemConfig;}
		}
		public string _PageTitle;
		public string PageTitle
		{
			get{ return _PageTitle;}
			set{_PageTitle = value;}
		}

		//初始页
		protected override void OnInit(EventArgs e)
		{
			this.SystemLogHelper = SystemLogHelper.GetInstance();
			string cacherandekey = "WebSiteConfig";           
            // The cached object is shared by every request, so the theme below is written to this
            // request's copy of it.
            webSiteConfig = (WebSiteProperties)this.Cache[cacherandekey];
            if (webSiteConfig == null)
            {
				webSiteConfig = new WebSiteProperties();
                // Later requests read this same cached instance and clone it on the next line.
                this.Cache.Insert(cacherandekey, webSiteConfig);
            }
            webSiteConfig = webSiteConfig.Clone();

     		// MapPath("/") gives the physical folder of the site root, not of any virtual
     		// application below it.
     		this.phyAppPath = Server.MapPath("/");

			HttpCookie ThemeCookie = Request.Cookies["ThemeName"];
			if (ThemeCookie != null && !string.IsNullOrEmpty(ThemeCookie.Value))
			{
				webSiteConfig.ThemeName = ThemeCookie.Value;
			}
			else
			{
				webSiteConfig.ThemeName = "default";
			}

            // With no connection string the request is redirected to install/default.aspx; passing
            // true ends the response, so base.OnInit is not reached.
            if (!string.IsNullOrEmpty(DBConfig.ConnectionString))
            {
 
                // Load fills _SystemConfig through the ref argument; the checks below read it back
                // through the SystemConfig property.
                SystemConfig.Load(ref _SystemConfig);

				// Only run modes "2", "3" and "4" let the page continue; any other value, null
				// included, writes the notice and Response.End stops the request.
				if (this.SystemConfig.BizConfigInfo.System_Run_Mode != "2"
					&& this.SystemConfig.BizConfigInfo.System_Run_Mode != "3"
					&& this.SystemConfig.BizConfigInfo.System_Run_Mode != "4"
					)
				{ Response.Write("系统未开启维护模式！");Response.End();}
            }
            else
            {
                Response.Redirect("install/default.aspx",true);
            }

			base.OnInit(e);
		}

		//重写父类的OnPreRender方法，来显示软件信息
		protected override void OnPreRender(EventArgs e)
		{
            try
            {
				// If the page has no server form, Page.Form is null and Add throws; the empty
				// catch swallows that and the page renders without the comment.
				LiteralControl showMessageCtrl = new LiteralControl();
				System.Text.StringBuilder strInfo = new System.Text.StringBuilder();
				strInfo.AppendLine("<!*******************************************************************");
				strInfo.AppendLine("-                                                                   ");
				strInfo.AppendLine("- " + SystemInfo.SoftInfo.SoftName + " -");
				strInfo.AppendLine("- Copyright : http://www.vendor.example");
				strInfo.AppendLine("- QQ : 10000000");
				strInfo.AppendLine("- Email : contact@vendor.example");
				strInfo.AppendLine("-");
				strInfo.AppendLine("******************************************************************-->");
				showMessageCtrl.Text = strInfo.ToString();
				this.Page.Form.Controls.Add(showMessageCtrl);
			}
            catch (Exception)
            {
			}
			base.OnPreRender(e);
		}

		/// <summary>
		/// Response.End ends the request by throwing ThreadAbortException, so code after these
		/// calls never runs.
		/// </summary>
		protected void ResponseOk()
		{
			Response.Write("ok");
			Response.End();
		}
		protected void ResponseError(string errorInfo)
		{
			Response.Write(errorInfo);
			Response.End();
		}
		protected void ResponseError()
		{
			Response.Write("error");
			Response.End();
		}

 
	}
}
