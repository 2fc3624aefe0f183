/*
 * Snapshot of four site-wide text settings (site name, short name, keywords, description), read
 * from appSettings when an instance is built. Later config edits are not seen by an instance that
 * already exists.
 */
using System.Configuration;

namespace Dalrora.UPMS.Components.Config {
    public class SiteConfig {
        public SiteConfig() {
            // A key absent from appSettings yields null, so each property may be null. The setters
            // let a caller override values on this instance only.
            WebSiteName = ConfigurationManager.AppSettings["WebSiteName"];
            SimpleWebSiteName = ConfigurationManager.AppSettings["SimpleWebSiteName"];
            WebSiteKeyWords = ConfigurationManager.AppSettings["WebSiteKeyWords"];
            WebSiteDescription = ConfigurationManager.AppSettings["WebSiteDescription"];
        }

        protected string simpleWebSiteName;

        public string SimpleWebSiteName {
            get { return simpleWebSiteName; }
            set { simpleWebSiteName = value; }
        }

        protected string webSiteDescription;

        public string WebSiteDescription
        {
            get { return webSiteDescription; }
            set { webSiteDescription = value; }
        }

        protected string webSiteKeyWords;

        public string WebSiteKeyWords
        {
            get { return webSiteKeyWords; }
            set { webSiteKeyWords = value; }
        }

        protected string webSiteName;

        public string WebSiteName
        {
            get { return webSiteName; }
            set { webSiteName = value; }
        }
    }
}
