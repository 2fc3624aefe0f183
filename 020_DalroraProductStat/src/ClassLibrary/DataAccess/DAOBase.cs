/*
 * Base class for the data-access objects, giving them a connection string, a language-version
 * value and read-only access to the DBConfig name prefixes. The parameterless constructor takes
 * the connection string from DBConfig; the other stores whatever string it is given.
 */
using Dalrora.ProductStat.ClassLibrary.Config;

namespace Dalrora.ProductStat.ClassLibrary.DataAccess
{
    public class DAOBase
    {
        /// <summary>
        /// Public backing field for LangVersion, so reads and writes through either one reach the
        /// same value.
        /// </summary>
        public string _langVersion;

        /// <summary>
        /// 当前站点语言版本
        /// </summary>
        public string LangVersion
        {
            set { _langVersion = value; }
            get { return _langVersion; }
        }

        /// <summary>
        /// 数据表前缀
        /// </summary>
        protected string Tb_Prefix
        {
            get { return DBConfig.Tb_Prefix; }
        }

        /// <summary>
        /// 视图前缀
        /// </summary>
        protected string View_Prefix
        {
            get { return DBConfig.View_Prefix; }
        }

        /// <summary>
        /// 函数前缀
        /// </summary>
        protected string Function_Prefix
        {
            get { return DBConfig.Function_Prefix; }
        }

        /// <summary>
        /// 存储过程前缀
        /// </summary>
        protected string Sp_Prefix
        {
            get { return DBConfig.Sp_Prefix; }
        }

        /// <summary>
        /// Set by whichever constructor runs. The data-access classes shown declare no
        /// constructors, so they get DBConfig.ConnectionString through the parameterless one.
        /// </summary>
        public string ConnectionString = string.Empty;

        /// <summary>
        /// 构造函数（默认数据库连接）
        /// </summary>
        public DAOBase()
        {
            this.ConnectionString = DBConfig.ConnectionString;
        }

        /// <summary>
        /// 构造函数（数据库连接参数）
        /// </summary>
        /// <param name="connectionString"></param>
        public DAOBase(string connectionString)
        {
            this.ConnectionString = connectionString;
        }
    }
}
