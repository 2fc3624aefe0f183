using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Hosting;
using Enterprise.Tests.Support;
using PRINENOR.Utils;

namespace Enterprise.Tests.ShopCore
{
    /// <summary>
    /// Runs the shop core (017) in the test process as the site runs it: its connection string is the site's
    /// (root Web.config), and a request context maps the shop's resource folders under the site root.
    /// </summary>
    public abstract class ShopTestBase
    {
        protected readonly string Tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        protected static readonly string Cs = Env.ConnectionString;

        static ShopTestBase()
        {
            typeof(PRINENOR.FX.Core.Config.DBConfig).GetField("_ConnectionString", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Cs);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", Env.Root + "/");
        }

        protected ShopTestBase()
        {
            HttpContext.Current = new HttpContext(new SiteRequest());
        }

        private class SiteRequest : SimpleWorkerRequest
        {
            public SiteRequest() : base("/", Env.Root + "/", "default.aspx", "", new StringWriter()) { }
            public override string MapPath(string virtualPath) { return Path.Combine(Env.Root, virtualPath.TrimStart('/')); }
        }

        protected static object Scalar(string sql)
        {
            return SQLHelper.ExecuteScalar(Cs, CommandType.Text, sql);
        }

        protected static int Count(string sql)
        {
            return Convert.ToInt32(Scalar(sql));
        }

        /// <summary>Creates a file (and its folder) under the site root, as an upload would leave it.</summary>
        protected static string MakeFile(string virtualFolder, string fileName)
        {
            string dir = Path.Combine(Env.Root, virtualFolder.TrimStart('/'));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, fileName);
            File.WriteAllText(path, "x");
            return path;
        }
    }
}
