/*
 * Base class for the DAOs. It holds the connection string they run against, taken from DBConfig by
 * the default constructor or passed in explicitly. It also relays DBConfig's name prefixes to
 * subclasses.
 */
using PRINENOR.Utils;
using Dalrora.CustomerCenter.ClassLibrary.Config;

namespace Dalrora.CustomerCenter.ClassLibrary.DataAccess
{
    /// <summary>
    /// DAO基础类。
    /// </summary>
    public class DAOBase
    {
        /// <summary>
        /// A public, writable field. The derived DAOs read it in several methods, so changing it
        /// after construction redirects those calls.
        /// </summary>
        public string ConnectionString = string.Empty;

        public DAOBase()
        {
            // Copied once, so a later change to the application setting does not reach an existing
            // DAO.
            this.ConnectionString = DBConfig.ConnectionString;
        }

        /// <summary>
        /// Lets a DAO target a different database than the configured one.
        /// </summary>
        public DAOBase(string connectionString)
        {
            this.ConnectionString = connectionString;
        }

        /// <summary>
        /// Stored exactly as set; the setter does not transform or check the value.
        /// </summary>
        public string _langVersion;
        /// <summary>
        /// 语言版本（必须G.大写）。
        /// </summary>
        public string LangVersion
        {
            get { return _langVersion; }
            set { _langVersion = value; }
        }

        /// <summary>
        /// 数据库Table前缀。
        /// </summary>
        protected string Tb_Prefix
        {
            get
            {
                // Each prefix property simply returns DBConfig's fixed value.
                return DBConfig.Tb_Prefix;
            }
        }

        /// <summary>
        /// 数据库View前缀。
        /// </summary>
        protected string View_Prefix
        {
            get
            {
                return DBConfig.View_Prefix;
            }
        }

        /// <summary>
        /// 数据库Function前缀。
        /// </summary>
        protected string Function_Prefix
        {
            get
            {
                return DBConfig.Function_Prefix;
            }
        }

        /// <summary>
        /// 数据库Sp前缀。
        /// </summary>
        protected string Sp_Prefix
        {
            get
            {
                return DBConfig.Sp_Prefix;
            }
        }


    }
}
