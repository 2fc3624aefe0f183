/*
 * Reads and writes rows in the modules table, whose name is the configured table prefix plus
 * "Modules", and adds modules through a stored procedure named with the configured procedure
 * prefix. Each write runs one ExecuteNonQuery against the configured connection string and turns
 * the affected-row count into a bool. Reads return the first table of a DataSet, a single module
 * name, or the number of privilege rows that still carry a given ModuleID. Every method shares the
 * parms and cmdText fields and reassigns the ones it uses right before its helper call.
 */
using System.Data.SqlClient;
using SqlHelper = PRINENOR.Utils.SQLHelper;
using System.Data;

namespace Dalrora.UPMS.Components.DAL
{
    /// <summary>
    /// 模块数据访问类
    /// </summary>
    public class Module
    {
        #region Constructor
        /// <summary>
        /// 初始化新的实例
        /// </summary>
        public Module()
        {
        }
        #endregion

        #region Variables & Properties
        /// <summary>
        /// Field initializers run when the instance is built, so the prefix in use at construction
        /// time is the one this name keeps.
        /// </summary>
        private string PROC_ADDMODULE = Config.DBConfig.Procfix + "AddModule";
        /// <summary>
        /// Scratch fields overwritten inside each method before use; no method reads a value left
        /// behind by another.
        /// </summary>
        private string cmdText;
        private SqlParameter[] parms;
        

        /// <summary>
        /// One statement rewrites name, sort position and icon together; ModuleID only selects the
        /// row and is never changed.
        /// </summary>
        private string SQL_UPDATE_ALL = "UPDATE "+ Config.DBConfig.Tbfix + "Modules SET ModuleName=@ModuleName,SortIndex=@SortIndex,Icon=@Icon where ModuleID=@ModuleID";
        private string SQL_DELETE = "DELETE FROM " + Config.DBConfig.Tbfix + "Modules where ModuleID=@ModuleID";
        private string SQL_SELECT_FIELDS = "ModuleID,ModuleName,SortIndex,ICON";
        /// <summary>
        /// Narrower column list for the single-name lookup; it has no icon column.
        /// </summary>
        private string SQL_SELECT_GETSINGLERECORDINFO_FIELDS = "ModuleID,ModuleName,SortIndex";
        #endregion

        #region 基本方法

        /// <summary>
        /// ADD SQL Server
        /// </summary>
        /// <param name="moduleName"></param>
        /// <returns></returns>
        public bool AddModule(string moduleName,string icon)
        {
            bool flag = true;

            // Only name and icon go to the procedure; no sort index or ID is sent.
            parms = new SqlParameter[] {
                 SqlHelper.MakeInParam("@ModuleName",SqlDbType.VarChar,50,moduleName),
                 SqlHelper.MakeInParam("@Icon",SqlDbType.VarChar,50,icon),};

            int i = SqlHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString,CommandType.StoredProcedure, PROC_ADDMODULE, parms);

            // Only a count of exactly zero means failure here, so a negative count from the helper
            // also returns true.
            if (i == 0)
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// DELETE SQL Server
        /// </summary>
        /// <param name="moduleID"></param>
        /// <returns></returns>
        public bool DeleteModule(int moduleID)
        {
            bool flag = true;

            parms = new SqlParameter[]{
                 SqlHelper.MakeInParam("@ModuleID",SqlDbType.Int,4, moduleID),  };

            cmdText = SQL_DELETE;

            // This statement touches only the modules table; GetModuleUsedCnt reports how many
            // privilege rows still use the ID.
            int i = SqlHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, cmdText, parms);

            if (i == 0)
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// UPDATE SQL Server
        /// </summary>
        /// <param name="moduleID"></param>
        /// <param name="moduleName"></param>
        /// <param name="sortIndex"></param>
        /// <returns></returns>
        public bool UpdateModule(int moduleID, string moduleName, int sortIndex, string icon)
        {
            bool flag = true;

            parms = new SqlParameter[]{
                 SqlHelper.MakeInParam("@ModuleID",SqlDbType.Int,4,moduleID),
                 SqlHelper.MakeInParam("@SortIndex",SqlDbType.Int,4,sortIndex),
                 SqlHelper.MakeInParam("@ModuleName",SqlDbType.VarChar,50,moduleName),
                 SqlHelper.MakeInParam("@Icon",SqlDbType.VarChar,50,icon)

                             };

            cmdText = SQL_UPDATE_ALL;

            int i = SqlHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, cmdText, parms);

            // Zero rows affected means no module has that ID, and false is returned.
            if (i == 0)
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// GetAllModuleDataList
        /// </summary>
        /// <returns></returns>
        public DataTable GetModuleDataList()
        {
            string orderBy = "SortIndex ASC";
            // No parameters are involved, and rows come back in ascending SortIndex order.
            cmdText = "SELECT " + SQL_SELECT_FIELDS + " FROM " + Config.DBConfig.Tbfix + "Modules ORDER BY " + orderBy;

            DataSet ds = SqlHelper.ExecuteDataset(Config.DBConfig.ConnectionString,CommandType.Text, cmdText);

            return ds.Tables[0];
        }

        /// <summary>
        /// GetAllModuleDataList
        /// </summary>
        /// <returns></returns>
        public DataTable GetModuleDataList(string sqlCondition)
        {
            string orderBy = "SortIndex ASC";
            // sqlCondition is pasted in verbatim, so it must be empty or a whole WHERE clause;
            // e.g. "WHERE ModuleID>3" gives SELECT ... FROM <prefix>Modules WHERE ModuleID>3 ORDER
            // BY SortIndex ASC.
            cmdText = "SELECT " + SQL_SELECT_FIELDS + " FROM " + Config.DBConfig.Tbfix + "Modules " + sqlCondition + " ORDER BY " + orderBy;

            DataSet ds = SqlHelper.ExecuteDataset(Config.DBConfig.ConnectionString,CommandType.Text, cmdText);

            return ds.Tables[0];
        }

        /// <summary>
        /// GetModuleNames
        /// </summary>
        /// <param name="moduleID"></param>
        /// <returns></returns>
        public string GetModuleNameByID(int moduleID)
        {
            string moduleName = string.Empty;

            parms = new SqlParameter[] {
                 SqlHelper.MakeInParam("@ModuleID",SqlDbType.Int,4,moduleID)
                 };
            cmdText = "SELECT " + SQL_SELECT_GETSINGLERECORDINFO_FIELDS + " FROM " + Config.DBConfig.Tbfix + "Modules where ModuleID=@ModuleID";

            SqlDataReader dr = SqlHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, cmdText, parms);
            // With no matching row, the empty string set above is returned, so a missing module
            // and an empty name look the same.
            if (dr.Read())
            {
                moduleName = dr["ModuleName"].ToString();
            }

            dr.Close();

            return moduleName;
        }

        /// <summary>
        /// DeleteModuleCheck
        /// </summary>
        /// <param name="moduleID"></param>
        /// <returns></returns>
        public int GetModuleUsedCnt(int moduleID)
        {
            parms = new SqlParameter[]{
                 SqlHelper.MakeInParam("@ModuleID",SqlDbType.Int,4, moduleID)  };

            cmdText = "SELECT COUNT(*) FROM " + Config.DBConfig.Tbfix + "Privileges where ModuleID=@ModuleID";

            // COUNT(*) always yields exactly one int row, so the cast holds even when nothing
            // matches, giving 0.
            return (int)SqlHelper.ExecuteScalar(Config.DBConfig.ConnectionString,CommandType.Text, cmdText, parms);
        }
        #endregion
    }
}
