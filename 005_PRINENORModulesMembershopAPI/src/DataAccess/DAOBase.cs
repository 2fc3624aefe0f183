/*
 * Base class for data-access objects: it holds a connection string, taken from DBConfig by default
 * or passed to the constructor, plus prefixes for table, view, function and stored-procedure
 * names.
 */
using PRINENOR.Modules.Membershop.API.Config;

namespace PRINENOR.Modules.Membershop.API.DataAccess
{
    public class DAOBase
    {
        public string _langVersion;

        public string LangVersion
        {
            get { return _langVersion; }
            set { _langVersion = value; }
        }

        #region Properties

        /// <summary>
        /// Each prefix is read from DBConfig on every access rather than stored, so every instance
        /// sees the current configuration value.
        /// </summary>
        protected string Tb_Prefix
        {
            get { return DBConfig.Tb_Prefix;}
        }

        protected string View_Prefix
        {
            get { return DBConfig.View_Prefix; }
        }

        protected string Function_Prefix
        {
            get { return DBConfig.Function_Prefix; }
        }

        protected string Sp_Prefix
        {
            get { return DBConfig.Sp_Prefix; }
        }
               
        #endregion

        #region Conn DB

        /// <summary>
        /// This is a public field, so callers can replace it after construction.
        /// </summary>
        public string ConnectionString = string.Empty;

        #endregion

        #region 构造函数 Method

        public DAOBase()
        {
            ConnectionString = DBConfig.ConnectionString;
        }

        public DAOBase(string connectionString)
        {
            ConnectionString = connectionString;
        }

        #endregion
    }
}
