/*
 * Chooses a visual theme per request and exposes its folder paths and colours. CurrentTheme reads
 * the ThemeName cookie and builds one of three Theme subclasses. Each subclass only supplies its
 * folder name. The base constructor works out the root folder and fills the four colour properties
 * from a cached string array.
 */
using System;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

namespace Dalrora.UPMS.Components.Config
{
	public class ThemeConfig
	{
		public ThemeConfig()
		{
		}

		#region Property

		/// <summary>
		/// 当前主题
		/// </summary>
		public static Theme CurrentTheme
		{
			get
			{
				Theme theme=null;
				HttpCookie cookie=HttpContext.Current.Request.Cookies["ThemeName"];
				
				// Matching is case-insensitive. A missing or empty cookie and any unrecognised
				// value all fall back to the default theme.
				if (cookie!=null && !string.IsNullOrEmpty(cookie.Value)) 
				{
					if (cookie.Value.ToLower()=="default")
						theme=new Theme_Default();
					else if (cookie.Value.ToLower()=="orange")
						theme=new Theme_Orange();
					else if (cookie.Value.ToLower()=="spring")
						theme=new Theme_Spring();
					else
						theme=new Theme_Default();
				}
				if (theme==null)
				{
					theme=new Theme_Default() ;
				}
				return theme;
			}
		}
		#endregion

	}



	#region ThemeClass

	/// <summary>
	/// 主题类
	/// </summary>
	public class Theme
	{
		private string rootFolder="App_Themes/";

		public Theme()
		{
			#region ...
			// A relative name given to MapPath resolves against the folder of the current request.
			// When no Theme.config is found there, the root becomes ../App_Themes/, one level up.
			string path=HttpContext.Current.Server.MapPath("Theme.config");
			if (!File.Exists(path)){
				rootFolder="../"+rootFolder;
			}
			string[] theme=null;
			HttpContext cur=HttpContext.Current;
			string cacheKey="EVVILIO_CN_SYSMEMBERSHIP_THEMECONFIG";
			if (cur.Cache[cacheKey]!=null){
				theme=(string[])cur.Cache[cacheKey];
			}else{
				// Without a cached array, all four colours stay null. A cached array must hold at
				// least four entries, in the order border, background, text, comment text.
				theme=new string[4];
			} 
			this.MainBorderColor=theme[0];
			this.MainBgColor=theme[1];
			this.MainTextColor=theme[2];
			this.CommentTextColor=theme[3];
			#endregion
		}

		#region Property

		/// <summary>
		/// 主题名称
		/// </summary>
		public virtual string ThemeName
		{
			get {return String.Empty;}
		}

		/// <summary>
		/// 主题所在根文件夹
		/// </summary>
		public string ThemeFolder
		{
			// For the orange theme with the plain root this yields App_Themes/Orange, and
			// StylesheetsFolder becomes App_Themes/Orange/Css.
			get{return rootFolder+this.ThemeName;}
		}

		/// <summary>
		/// 样式表所在文件夹
		/// </summary>
		public string StylesheetsFolder
		{
			get {return ThemeFolder+"/Css";}
		}

		/// <summary>
		/// 图片所在文件夹
		/// </summary>
		public string ImagesFolder
		{
			get {return ThemeFolder+"/Images";}
		}

		/// <summary>
		/// 主要背景颜色
		/// </summary>
		public virtual string MainBgColor
		{
			get;
			set;
		}
		/// <summary>
		/// 主要边框颜色
		/// </summary>
		public virtual string MainBorderColor
		{
			get;
			set;
		}
		/// <summary>
		/// 主要文本颜色
		/// </summary>
		public virtual string MainTextColor
		{
			get;
			set;
		}
		/// <summary>
		/// 评论的文本颜色
		/// </summary>
		public virtual string CommentTextColor
        {
			get;
			set;
		}
		#endregion
	}


	/// <summary>
	/// 默认主题
	/// </summary>
	public class Theme_Default:Theme
	{
		public override string ThemeName
		{
			get {return "Default";}
		}
	}

	/// <summary>
	/// 浪漫橙黄主题
	/// </summary>
	public class Theme_Orange:Theme
	{
		public override string ThemeName
		{
			get {return "Orange";}
		}
	}

	/// <summary>
	/// 清新绿色泉水主题
	/// </summary>
	public class Theme_Spring:Theme
	{
		public override string ThemeName
		{
			get {return "Spring";}
		}
	}
	#endregion

}
