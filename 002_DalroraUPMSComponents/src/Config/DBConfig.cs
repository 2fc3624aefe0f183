/*
 * Supplies table, view, procedure and function name prefixes, plus the database version and
 * connection string, for the data-access code. The two settings come from an XML file at the site
 * root. That file is parsed once and kept in the ASP.NET cache with a file dependency, so editing
 * the file makes the next access re-read it. DBVersion and ConnectionString call LoadDBConfig on
 * every read, so they need a live HttpContext and reflect whatever the cache currently holds.
 */
using System;
using System.Xml;
using System.Web;

namespace Dalrora.UPMS.Components.Config
{
    public class DBConfig
    {
        private HttpContext context;

        /// <summary>
        /// Prefix joined in front of table names when building SQL; for example, CommonPages
        /// becomes ys_UPMS_CommonPages.
        /// </summary>
        public static string Tbfix
        {
            get
            {
                return "ys_UPMS_";
            }
        }

        public static string Viewfix
        {
            get
            {
                return "ys_UPMS_";
            }
        }

        public static string Procfix
        {
            get
            {
                return "ys_UPMS_";
            }
        }

        public static string FNfix
        {
            get
            {
                return "ys_UPMS_";
            }
        }


        #region DB 配置文件信息

        /// <summary>
        /// Holds one parsed copy of the file's settings; this object is what gets stored in the
        /// cache.
        /// </summary>
        public class DBConfigInfo
        {
            /// <summary> 
            /// 数据库版本号
            /// </summary>
            public string DBVersion { get; set; }

            /// <summary>
            /// 数据库链接字符串
            /// </summary>
            public string ConnnectionString { get; set; }
        }

        private static string _DBVersion;
        private static string _ConnectionString;

        /// <summary>
        /// Returns the cached settings when present. Otherwise it loads the file, reads the
        /// children of the configuration element and caches the result. Throws when the
        /// configuration element is missing or has no child nodes.
        /// </summary>
        private static void LoadDBConfig(out string DBVersion, out string connectionString)
        {
            DBConfigInfo DB = null;
            HttpContext context = HttpContext.Current;
            string cachekey = "ValnonorMemberDBConfig_UPMS";
            if (context.Cache[cachekey] != null)
            {
                DB = (DBConfigInfo)context.Cache[cachekey];
            }
            else
            {

                DB = new DBConfigInfo();

                string path = HttpContext.Current.Server.MapPath("/yingsmember.config");
                XmlDocument doc = new XmlDocument();
                // A null resolver stops the parser from fetching external resources, such as DTDs
                // referenced by the file.
                doc.XmlResolver = null;
                doc.Load(path);

                string xpath = string.Empty;
                XmlNode node = null;
                XmlNodeList subNodes = null;


                xpath = "//configuration";
                node = doc.SelectSingleNode(xpath);
                if (node == null)
                    throw new Exception("未能读取到//configuration节点！");
                subNodes = node.ChildNodes;
                if (subNodes.Count <= 0)
                    throw new Exception("configuration节点下无配置信息！");


                string nodeName, innerText;
                foreach (XmlNode subNode in subNodes)
                {
                    // Element names are matched case-insensitively, so DBVersion and dbversion
                    // both count. A later duplicate element overwrites an earlier one, and a
                    // missing element leaves its value null.
                    nodeName = subNode.Name.ToLower();
                    innerText = subNode.InnerText.Trim();
                    if (nodeName == "dbversion")
                    {
                        DB.DBVersion = innerText;
                    }
                    else if (nodeName == "dbconnectionstring")
                    {
                        DB.ConnnectionString = innerText;
                    }
                }

                string filePath = path;
                // The file dependency evicts the entry when the file changes, so the next call
                // re-parses it.
                context.Cache.Insert(cachekey, DB, new System.Web.Caching.CacheDependency(filePath));

            }

            DBVersion = DB.DBVersion;
            connectionString = DB.ConnnectionString;
        }

        #endregion



        /// <summary>
        /// Reloads through the cache on each read and refreshes both static fields, not just the
        /// one returned.
        /// </summary>
        public static string DBVersion
        {
            get
            {
                LoadDBConfig(out _DBVersion, out _ConnectionString);
                return _DBVersion;
            }
        }

        public static string ConnectionString
        {
            get
            {
                LoadDBConfig(out _DBVersion, out _ConnectionString);
                return _ConnectionString;
            }
        }

    }
}
