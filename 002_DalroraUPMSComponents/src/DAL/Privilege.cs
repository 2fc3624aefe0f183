/*
 * Reads and changes privilege rows in the prefixed privileges table, where each row names its
 * module and links to a parent through ParentID. Inserts, deletes, reordering, ancestor lookup and
 * moves between modules are delegated to stored procedures named with the configured procedure
 * prefix. List and single-row reads are built as text SQL. UpdatePrivilege opens its own
 * connection and transaction, so the row update and the follow-up change to child page URLs commit
 * or roll back together. As in the module class, every method overwrites the shared parms field,
 * and cmdText where it needs it, before its helper call.
 */
using System;
using System.Data.SqlClient;
using SqlHelper = PRINENOR.Utils.SQLHelper;
using Dalrora.UPMS.Components.Config;
using System.Data;

namespace Dalrora.UPMS.Components.DAL
{
    /// <summary>
    /// 功能数据访问类
    /// </summary>
    public class Privilege
    {
        #region Constructor
        /// <summary>
        /// 初始化新的实例
        /// </summary>
        public Privilege()
        {
        }
        #endregion

        #region Variables & Properties
        /// <summary>
        /// Procedure names are fixed from the prefix when the instance is constructed; all
        /// tree-changing work happens inside these procedures.
        /// </summary>
        private string PROC_ADDPRIVILEGE = DBConfig.Procfix + "AddPrivilege";
        private string PROC_UPDATEPRIVILEGE = DBConfig.Procfix + "UpdatePrivilege";
        private string PROC_DELETEPRIVILEGE = DBConfig.Procfix + "DeletePrivilege";
        private string PROC_GetPrivilegeAllParentNodes = DBConfig.Procfix + "GetPrivilegeAllParentNodes";
        private string PROC_PRIVILEGESORT = DBConfig.Procfix + "PrivilegeSort";
        private string PROC_MovePrivilegeBetweenModules = DBConfig.Procfix + "MovePrivilegeBetweenModules";
        private string cmdText;
        private SqlParameter[] parms;
        /// <summary>
        /// Both column lists are the same, so list reads and single-row reads return rows of the
        /// same shape.
        /// </summary>
        private string SQL_SELECT_FIELDS = "PrivilegeID,ModuleID,ParentID,PrivilegePath,PrivilegeDepth,IsLeaf,PrivilegeName,PrivilegeDesc,PageURL,BtnID,PrivilegeType,DefaultPageURL,Target,StateFlag,Icon,GroupNum,IsDevPriv";
        private string SQL_SELECT_GETSINGLERECORDINFO_FIELDS = "PrivilegeID,ModuleID,ParentID,PrivilegePath,PrivilegeDepth,IsLeaf,PrivilegeName,PrivilegeDesc,PageURL,BtnID,PrivilegeType,DefaultPageURL,Target,StateFlag,Icon,GroupNum,IsDevPriv";

        #endregion

        #region 基本方法

        /// <summary>
        /// ADD SQL Server
        /// </summary>
        /// <param name="moduleID"></param>
        /// <param name="privilegeTypeValue"></param>
        /// <param name="parentPrivilegeID"></param>
        /// <param name="privilegeName"></param>
        /// <param name="pageURL"></param>
        /// <param name="defaultPageURL"></param>
        /// <param name="stateFlag"></param>
        /// <returns></returns>
        public bool AddPrivilege(int moduleID, int parentPrivilegeID, string privilegeName, string privilegeDesc, string pageURL, string btnID, int privilegeTypeValue, string defaultPageURL,
                                 string target, int stateFlag, string icon,string groupNum,string isDevPriv)
        {

            // PrivilegePath, PrivilegeDepth and IsLeaf are not among the parameters, and neither
            // is an ID, so the procedure sets these itself.
            parms = new SqlParameter[] {
                                     SqlHelper.MakeInParam("@ModuleID",SqlDbType.Int,4,moduleID),
                                     SqlHelper.MakeInParam("@ParentID",SqlDbType.Int,4,parentPrivilegeID),
                                     SqlHelper.MakeInParam("@PrivilegeName",SqlDbType.VarChar,50,privilegeName),
                                     SqlHelper.MakeInParam("@PrivilegeDesc",SqlDbType.VarChar,200,privilegeDesc),
                                     SqlHelper.MakeInParam("@PageURL",SqlDbType.VarChar,300,pageURL),
                                     SqlHelper.MakeInParam("@BtnID",SqlDbType.VarChar,200,btnID),
                                     SqlHelper.MakeInParam("@PrivilegeType",SqlDbType.TinyInt,1,privilegeTypeValue),
                                     SqlHelper.MakeInParam("@DefaultPageURL",SqlDbType.VarChar,300,defaultPageURL),
                                     SqlHelper.MakeInParam("@Target",SqlDbType.VarChar,50,target),
                                     SqlHelper.MakeInParam("@StateFlag",SqlDbType.Int,4,stateFlag),
                                     SqlHelper.MakeInParam("@Icon",SqlDbType.VarChar,50,icon),
                                     SqlHelper.MakeInParam("@GroupNum",SqlDbType.Int,50,groupNum),
                                     SqlHelper.MakeInParam("@IsDevPriv",SqlDbType.Int,1,isDevPriv),
                };


            int i = SqlHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString,CommandType.StoredProcedure, PROC_ADDPRIVILEGE, parms);

            // Any count of zero or below means failure, so a negative count from the helper
            // returns false here, unlike the module class.
            if (i <= 0)
                return false;


            return true;


        }

        /// <summary>
        /// DELETE SQL Server
        /// </summary>
        /// <param name="privilegeID"></param>
        /// <returns></returns>
        public bool DeletePrivilege(int privilegeID)
        {


            parms = new SqlParameter[] {
                 SqlHelper.MakeInParam("@PrivilegeID",SqlDbType.Int,4, privilegeID) };


            // This method only reports whether the procedure affected a row; what happens to child
            // rows is decided inside the procedure.
            int i = SqlHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString,CommandType.StoredProcedure, PROC_DELETEPRIVILEGE, parms);

            if (i <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Update SQL Server
        /// </summary>
        /// <param name="privilegeID"></param>
        /// <param name="parentPrivilegeID"></param>
        /// <param name="privilegeName"></param>
        /// <param name="privilegeDesc"></param>
        /// <param name="pageURL"></param>
        /// <param name="defaultPageURL"></param>
        /// <param name="stateFlag"></param>
        /// <returns></returns>
        public bool UpdatePrivilege(int moduleID, int privilegeID, int parentPrivilegeID, string privilegeName, string privilegeDesc, string pageURL, string btnID,
            int privilegeTypeValue, string defaultPageURL, string target, int stateFlag, int privilegeType_Page, string icon,string groupNum,string isDevPriv)
        {
            // The helper overloads that take tran run on this connection, which ties the procedure
            // call and the child update into one transaction.
            SqlConnection conn = new SqlConnection(DBConfig.ConnectionString);
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                bool flag = true;
                bool isSucceed = true;
                parms = new SqlParameter[] {
                                     SqlHelper.MakeInParam("@ModuleID",SqlDbType.Int,4,moduleID),
                                     SqlHelper.MakeInParam("@PrivilegeID",SqlDbType.Int,4,privilegeID),
                                     SqlHelper.MakeInParam("@ParentID",SqlDbType.Int,4,parentPrivilegeID),
                                     SqlHelper.MakeInParam("@PrivilegeName",SqlDbType.VarChar,50,privilegeName),
                                     SqlHelper.MakeInParam("@PrivilegeDesc",SqlDbType.VarChar,200,privilegeDesc),
                                     SqlHelper.MakeInParam("@PageURL",SqlDbType.VarChar,300,pageURL),
                                     SqlHelper.MakeInParam("@BtnID",SqlDbType.VarChar,200,btnID),
                                     SqlHelper.MakeInParam("@PrivilegeType",SqlDbType.TinyInt,1,privilegeTypeValue),
                                     SqlHelper.MakeInParam("@DefaultPageURL",SqlDbType.VarChar,300,defaultPageURL),
                                     SqlHelper.MakeInParam("@Target",SqlDbType.VarChar,50,target),
                                     SqlHelper.MakeInParam("@StateFlag",SqlDbType.Int,4,stateFlag),
                                     SqlHelper.MakeInParam("@Icon",SqlDbType.VarChar,50,icon),
                                     SqlHelper.MakeInParam("@GroupNum",SqlDbType.Int,50,groupNum),
                                     SqlHelper.MakeInParam("@IsDevPriv",SqlDbType.Int,1,isDevPriv),
                };


                // Success is judged only by the procedure's affected-row count; the child update
                // below has its result ignored.
                isSucceed = SqlHelper.ExecuteNonQuery(tran,CommandType.StoredProcedure, PROC_UPDATEPRIVILEGE, parms) > 0;

                // privilegeType_Page comes from the caller. For example, if both it and
                // privilegeTypeValue are 2, every direct child (ParentID = privilegeID) is given
                // the same PageURL, and grandchildren are left as they were.
                if (privilegeTypeValue == privilegeType_Page)
                {
                    parms = new SqlParameter[] {
                                     SqlHelper.MakeInParam("@PrivilegeID",SqlDbType.Int,4,privilegeID),
                                     SqlHelper.MakeInParam("@PageURL",SqlDbType.VarChar,300,pageURL) };
                    cmdText = "UPDATE " + DBConfig.Tbfix + "Privileges SET PageURL=@PageURL WHERE ParentID=@PrivilegeID";

                    SqlHelper.ExecuteNonQuery(tran,CommandType.Text, cmdText, parms);
                }
                if (!isSucceed)
                {
                    flag = false;
                }
                // The transaction is committed only when the procedure affected a row. Otherwise
                // the child PageURL change is rolled back as well, and false is returned.
                if (flag)
                {
                    tran.Commit();
                }
                else
                {
                    tran.Rollback();
                }

                return flag;

            }
            catch (Exception ex)
            {
                // A failure in either statement rolls back both. The error is then rethrown as a
                // plain Exception whose message holds the method name and the original message,
                // without the original exception as inner exception.
                if (tran != null)
                {
                    tran.Rollback();
                }
                throw new Exception("DAL.Privilege.UpdatePrivilege : " + ex.Message);
            }
            finally
            {
                // The connection is closed on every path, including the return after commit or
                // rollback and the rethrow.
                conn.Close();
            }
        }

        /// <summary>
        /// GetPrivilegeDataList : SQL Server
        /// </summary>
        /// <param name="sqlCondition"></param>
        /// <returns></returns>
        public DataTable GetPrivilegeDataList(string sqlCondition)
        {
            string orderBy = "SortIndex ASC";
            // Default ordering is SortIndex ascending.
            return GetPrivilegeDataList(sqlCondition, orderBy);
        }

        /// <summary>
        /// GetPrivilegeDataList : SQL Server
        /// </summary>
        /// <param name="sqlCondition"></param>
        /// <returns></returns>
        public DataTable GetPrivilegeDataList(string sqlCondition, string orderBy)
        {
            // Both strings are inserted verbatim, so sqlCondition must be empty or a full WHERE
            // clause and orderBy a valid ORDER BY list; e.g. ("WHERE ModuleID=1", "PrivilegePath")
            // sorts one module's rows by path.
            cmdText = "SELECT " + SQL_SELECT_FIELDS + " FROM " + Config.DBConfig.Tbfix + "Privileges " + sqlCondition + " ORDER BY " + orderBy;

            DataSet ds = SqlHelper.ExecuteDataset(Config.DBConfig.ConnectionString,CommandType.Text, cmdText);

            return ds.Tables[0];

        }
        
        /// <summary>
        /// GetPrivilegeRow : SQL Server. privilegeID searchWord
        /// </summary>
        /// <param name="privilegeID"></param>
        /// <returns></returns>
        public DataRow GetPrivilegeRow(int privilegeID)
        {




            parms = new SqlParameter[] {
                 SqlHelper.MakeInParam("@PrivilegeID",SqlDbType.Int,4,privilegeID)
                 };
            cmdText = "SELECT " + SQL_SELECT_GETSINGLERECORDINFO_FIELDS + " FROM " + Config.DBConfig.Tbfix + "Privileges where PrivilegeID=@PrivilegeID";

            DataTable dt = SqlHelper.ExecuteDataset(Config.DBConfig.ConnectionString,CommandType.Text, cmdText, parms).Tables[0];

            // Returns the first row, or null when no privilege has this ID; callers must check for
            // null.
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// GetPrivilegeNameOfPageByPageURL : SQL Server by pageURL
        /// </summary>
        /// <param name="pageURL"></param>
        /// <returns></returns>
        public string GetPrivilegeNameOfPageByPageURL(string pageURL, int privilegeType_Page)
        {
            string pageName = string.Empty;


            parms = new SqlParameter[] {
                 SqlHelper.MakeInParam("@PageURL",SqlDbType.NVarChar,300,pageURL)
                 };

            // Only the URL is a parameter; the page type number is written into the SQL text as
            // digits.
            cmdText = "SELECT " + SQL_SELECT_GETSINGLERECORDINFO_FIELDS + " FROM " + Config.DBConfig.Tbfix + "Privileges where PageURL=@PageURL AND PrivilegeType=" + privilegeType_Page;

            SqlDataReader dr = SqlHelper.ExecuteReader(Config.DBConfig.ConnectionString,CommandType.Text, cmdText, parms);
            // No ORDER BY is given, so when several page rows share the URL, whichever the server
            // returns first supplies the name; with no match the empty string is returned.
            if (dr.Read())
            {
                pageName = dr["PrivilegeName"].ToString();
            }

            dr.Close();

            return pageName;
        }

        /// <summary>
        /// GetPrivilegeAllParentNodes : SQL Server
        /// </summary>
        /// <param name="privilegeID"></param>
        /// <returns></returns>
        public DataTable GetPrivilegeAllParentNodes(int privilegeID)
        {

            parms = new SqlParameter[] {
                 SqlHelper.MakeInParam("@PrivilegeID",SqlDbType.Int,4,privilegeID)};

            // The ancestor rows are computed by the procedure; only its first result table is
            // returned.
            DataTable dt = SqlHelper.ExecuteDataset(Config.DBConfig.ConnectionString,CommandType.StoredProcedure, PROC_GetPrivilegeAllParentNodes, parms).Tables[0];

            return dt;
        }

        /// <summary>
        /// cmdName is passed through for the procedure to interpret. The affected-row count is
        /// discarded, and true is returned whenever the call completes without throwing.
        /// </summary>
        public bool PrivilegeSort(int privilegeID, int parentID, string cmdName)
        {

            parms = new SqlParameter[] {
                 SqlHelper.MakeInParam("@PrivilegeID",SqlDbType.Int,4, privilegeID),
                 SqlHelper.MakeInParam("@ParentID",SqlDbType.Int,4, parentID),
                 SqlHelper.MakeInParam("@CmdName",SqlDbType.VarChar,10, cmdName),
            };
            SqlHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString,CommandType.StoredProcedure, PROC_PRIVILEGESORT, parms);

            return true;
        }

        /// <summary>
        /// 将权限（连同其下级权限）转移到另一模块的某节点下
        /// </summary>
        /// <param name="privilegeID">权限ID</param>
        /// <param name="targetModuleID">目标模块ID</param>
        /// <param name="targetParentID">目标上级权限ID（0为根）</param>
        /// <returns></returns>
        public bool MovePrivilegeBetweenModules(int privilegeID, int targetModuleID, int targetParentID)
        {
            // The same ModuleID and ParentID parameter names as an add are used, but here they
            // name the destination; per the parameter note, targetParentID 0 puts the privilege at
            // the target module's root.
            parms = new SqlParameter[] {
                 SqlHelper.MakeInParam("@PrivilegeID",SqlDbType.Int,4, privilegeID),
                 SqlHelper.MakeInParam("@ModuleID",SqlDbType.Int,4, targetModuleID),
                 SqlHelper.MakeInParam("@ParentID",SqlDbType.Int,4, targetParentID),
            };

            // True only when the procedure reports at least one affected row.
            return SqlHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.StoredProcedure, PROC_MovePrivilegeBetweenModules, parms) > 0;
        }

        #endregion

    }
}
