/*
 * Single source of the database connection string and of the name prefixes used to build table,
 * view, function and procedure names.
 */
namespace Dalrora.ProductStat.ClassLibrary.Config
{
    public class DBConfig
    {
        private static string _ConnectionString;

        public static string ConnectionString
        {
            get
            {
                // Read from the config file's "ConnectionString" entry on first use, then cached
                // in the static field. If no entry has that name, the indexer yields null and this
                // line throws.
                if (_ConnectionString == null)
                {
                    _ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString;
                }

                return _ConnectionString;
            }
        }

        public static string Tb_Prefix
        {
            get { return "va_"; }
        }

        public static string View_Prefix
        {
            get { return "va_"; }
        }

        public static string Function_Prefix
        {
            get { return "va_"; }
        }

        public static string Sp_Prefix
        {
            get { return "va_"; }
        }
    }
}
