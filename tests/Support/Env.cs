/*
 * Finds the repository root by walking up from the test binaries to the folder that holds
 * Enterprise.sln. From there it reads the site's connection string out of the root Web.config and
 * builds the site URL from environment variables.
 */
using System;
using System.IO;
using System.Xml;

namespace Enterprise.Tests.Support
{
    /// <summary>Where the site and the database stand-in that the test command started answer.</summary>
    public static class Env
    {
        /// <summary>
        /// Stays null when no parent folder holds the solution file. Every path and config read
        /// built on it then fails.
        /// </summary>
        public static readonly string Root = FindRoot();

        public static string SiteUrl
        {
            // SITE_URL takes precedence. Otherwise the URL is loopback on SITE_PORT, defaulting to
            // 8080. The trailing slash lets relative paths combine under it.
            get { return Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("SITE_PORT") ?? "8080") + "/"; }
        }

        /// <summary>The connection string the site itself uses (root Web.config).</summary>
        public static string ConnectionString
        {
            get
            {
                // Rereads Web.config on every access. If no connection string entry with that name
                // exists, SelectSingleNode returns null and the Value access throws.
                XmlDocument doc = new XmlDocument();
                doc.Load(Path.Combine(Root, "Web.config"));
                return doc.SelectSingleNode("/configuration/connectionStrings/add[@name='ConnectionString']/@connectionString").Value;
            }
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "Enterprise.sln")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }
}
