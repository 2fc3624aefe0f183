/*
 * Base for data-access classes: holds a connection string, taken from DBConfig.ConnectionString by
 * the parameterless constructor or supplied to the other constructor, plus a LangVersion value and
 * protected shortcuts to DBConfig's table, view, function and stored-procedure name prefixes.
 */
using System;using System.Collections.Generic;using System.Collections;using System.Linq;using System.Text;using PRINENOR.Modules.Shop.Core.Config;namespace PRINENOR.Modules.Shop.Core.DataAccess{    public class DAOBase    {        public string _langVersion;          public string  LangVersion
        {
            get { return _langVersion; }
            set { _langVersion = value; }
        }
        /// <summary>
        /// 数据表名称的前缀
        /// </summary>
        protected string Tb_Prefix { get { return DBConfig.Tb_Prefix; } }        protected string View_Prefix { get { return DBConfig.View_Prefix; } }        protected string Function_Prefix { get { return DBConfig.Function_Prefix; } }        protected string Sp_Prefix { get { return DBConfig.Sp_Prefix; } }        public  string ConnectionString = String.Empty;        public DAOBase()        {            ConnectionString = DBConfig.ConnectionString;        }        public DAOBase(string connectionString)        {            this.ConnectionString = connectionString;        }    }
}
