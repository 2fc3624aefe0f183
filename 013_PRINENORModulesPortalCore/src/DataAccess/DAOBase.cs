/*
 * Base for data-access classes: it exposes the database object-name prefixes from DBConfig and
 * holds the connection string that derived queries should use. The parameterless constructor
 * copies DBConfig.ConnectionString once, when the object is built, while the prefix properties
 * read DBConfig on every access, so a later change to DBConfig reaches the prefixes of an existing
 * instance but not its connection string.
 */
using PRINENOR.Utils;
using System.Data.SqlClient;


namespace PRINENOR.Modules.Portal.Core.DataAccess
{
    /// <summary>
    /// 数据访问基础类
    /// </summary>
    public class DAOBase
    {

        #region 成员

        public string _langVersion;
        public string LangVersion
        {
            get { return _langVersion; }
            set { _langVersion = value; }
        }

        /// <summary>
        /// 表前缀
        /// </summary>
        protected string Tb_Prefix { get { return PRINENOR.Modules.Portal.Core.Config.DBConfig.Tb_Prefix; } }

        /// <summary>
        /// 视图前缀
        /// </summary>
        protected string View_Prefix { get { return PRINENOR.Modules.Portal.Core.Config.DBConfig.View_Prefix; } }

        /// <summary>
        /// 函数前缀
        /// </summary>
        protected string Function_Prefix { get { return PRINENOR.Modules.Portal.Core.Config.DBConfig.Function_Prefix; } }

        /// <summary>
        /// 存储过程前缀
        /// </summary>
        protected string Sp_Prefix { get { return PRINENOR.Modules.Portal.Core.Config.DBConfig.Sp_Prefix; } }

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public string ConnectionString = string.Empty;

        #endregion

        #region  构造函数

        public DAOBase()
        {
            ConnectionString = PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString;
        }

        /// <summary>
        /// Lets a caller point an instance at another database; the table, view, function and
        /// procedure prefixes still come from DBConfig.
        /// </summary>
        public DAOBase(string connectionString)
        {
            ConnectionString = connectionString;
        }

        #endregion
    }
}
