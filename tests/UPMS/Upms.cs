/*
 * Shared helpers for the UPMS and SystemBasic tests. They log in with WebClientSession, post
 * forms, and scrape alert texts and grid-row buttons out of HTML. They also run SQL through
 * SQLHelper on Env.ConnectionString to create shops, employees, roles, users, modules and
 * privileges. Names and codes get fresh GUID suffixes so rows from different tests stay apart.
 * Login needs a session that is not yet logged in. PostBackWithout reads the session's LastBody
 * and LastUrl, so it acts on whatever page was fetched last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Enterprise.Tests.Support;
using PRINENOR.Utils;
using Xunit;

namespace Enterprise.Tests.UPMS
{
    /// <summary>Logins, page paths and test data (shops, employees, roles, users) for the UPMS pages.</summary>
    public static class Upms
    {
        /// <summary>
        /// This is a relative path prefix; privilege PageURL values store it with a leading "/".
        /// </summary>
        public const string Pages = "022_DalroraUPMSWeb/src/";
        public const string AdminPassword = "admin123";

        public static string Unique(string prefix)
        {
            // Keeps the first 8 hex digits of a fresh GUID after the prefix; "模块" becomes "模块"
            // plus 8 hex digits.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>Logs in through the login page (reached from a protected page when one is given).</summary>
        public static string Login(WebClientSession s, string userID, string password, string page = "UserEditList.aspx")
        {
            // The page must redirect to Login.aspx, so a session that is already logged in fails
            // this assert.
            s.Get(Pages + page);
            Assert.Contains("Login.aspx", s.LastUrl.AbsolutePath);
            return s.PostBack(new Dictionary<string, string> { { "txtUserID", userID }, { "txtPassword", password } }, "btnSubmit");
        }

        public static WebClientSession Admin()
        {
            WebClientSession s = new WebClientSession();
            Login(s, "administrator", AdminPassword);
            return s;
        }

        /// <summary>Posts the last page's form back without one of its fields (an unchecked box), with the fields and the button.</summary>
        public static string PostBackWithout(WebClientSession s, string removed, Dictionary<string, string> fields, string button)
        {
            // Starts from every field of the last page, hidden state included, so that the post
            // looks like a submit of that form.
            Dictionary<string, string> form = WebClientSession.FormFields(s.LastBody);
            form.Remove(removed);
            foreach (KeyValuePair<string, string> f in fields)
                form[f.Key] = f.Value;
            // Posting the button's name with itself as the value stands for clicking that submit
            // button.
            form[button] = button;
            return s.Post(s.LastUrl.PathAndQuery, form);
        }

        public static string Alert(string html)
        {
            // Takes the text of the first alert("...") in the page, up to the first inner double
            // quote, and returns null when there is none.
            Match m = Regex.Match(html, "alert\\(\"([^\"]*)\"\\)");
            return m.Success ? m.Groups[1].Value : null;
        }

        /// <summary>The name of the submit button with this caption in the table row that shows rowText.</summary>
        public static string RowButton(string html, string rowText, string caption)
        {
            // Singleline lets a row span several lines. The lazy match ends each row at its first
            // </tr>, and the first row containing rowText that also has such a button wins.
            foreach (Match row in Regex.Matches(html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
                if (row.Value.Contains(rowText))
                {
                    // The input tag must list type, name and value in this order, with the caption
                    // as the exact value.
                    Match b = Regex.Match(row.Value, "<input type=\"submit\" name=\"([^\"]+)\" value=\"" + caption + "\"");
                    if (b.Success)
                        return b.Groups[1].Value;
                }
            // Throwing ends the test with a message naming the caption and the row text.
            throw new Exception("no button " + caption + " in a row with " + rowText);
        }

        public static object Scalar(string sql, params object[] values)
        {
            return SQLHelper.ExecuteScalar(Env.ConnectionString, CommandType.Text, sql, Params(values));
        }

        public static int Execute(string sql, params object[] values)
        {
            return SQLHelper.ExecuteNonQuery(Env.ConnectionString, CommandType.Text, sql, Params(values));
        }

        private static System.Data.SqlClient.SqlParameter[] Params(object[] values)
        {
            System.Data.SqlClient.SqlParameter[] p = new System.Data.SqlClient.SqlParameter[values.Length];
            // The parameters are named @p0, @p1 … by position. Ints are sent as Int and every
            // other value as VarChar.
            for (int i = 0; i < values.Length; i++)
                p[i] = SQLHelper.MakeInParam("@p" + i, values[i] is int ? SqlDbType.Int : SqlDbType.VarChar, values[i]);
            return p;
        }

        /// <summary>A new shop with one employee; returns the employee code (the shop code is "S" + the same suffix).</summary>
        public static string NewEmployee(out string shopCode)
        {
            // One suffix links the two rows: shop "S"+suffix and employee "E"+suffix. These
            // employee codes are not numeric, unlike those from DataSrc.NewEmployee.
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            shopCode = "S" + suffix;
            Execute("INSERT INTO va_Shops(Shop_Code,Shop_Name,Status) VALUES(@p0,@p1,'1')", shopCode, "店" + suffix);
            Execute("INSERT INTO va_Employees(Employee_Code,Employee_Name,Shop_Code) VALUES(@p0,@p1,@p2)", "E" + suffix, "员工" + suffix, shopCode);
            return "E" + suffix;
        }

        /// <summary>A new role granted the given seeded page privileges (by page file name); returns its ID.</summary>
        public static int NewRole(params string[] pages)
        {
            string name = Unique("角色");
            // The role gets StateFlag 1 and no global data or export privileges. Its unique name
            // is then used to find its ID.
            Execute("INSERT INTO ys_UPMS_Roles(RoleName,RoleDesc,SortIndex,StateFlag,HasGlobalDataPrivs,HasDataExportPrivs) VALUES(@p0,'',100,1,'0','0')", name);
            int roleID = Convert.ToInt32(Scalar("SELECT RoleID FROM ys_UPMS_Roles WHERE RoleName=@p0", name));
            // Copies every privilege whose PageURL is "/" + Pages + page; a page with no such
            // privilege adds no rows.
            foreach (string page in pages)
                Execute("INSERT INTO ys_UPMS_Role_R_Privilege(RoleID,ModuleID,PrivilegeID) SELECT @p0,ModuleID,PrivilegeID FROM ys_UPMS_Privileges WHERE PageURL=@p1", roleID, "/" + Pages + page);
            return roleID;
        }

        /// <summary>A new user (with a new employee and shop) of the role, state 1, password "pwd123"; returns the user ID.</summary>
        public static string NewUser(int roleID)
        {
            string shop, employee = NewEmployee(out shop);
            // The user ID is "u" followed by the employee code, so it becomes "uE" plus the
            // suffix.
            string userID = "u" + employee;
            // The password is stored through SecurityHelper.Encrypt with MD5, while the tests log
            // in by posting "pwd123" as plain text.
            Execute("INSERT INTO ys_UPMS_Users(UserID,Password,Nickname,Email,CreateTime,Remark,LastLoginTime,LastLoginIP,LoginCount,[State],EmployeeNo,ShopPriv) "
                + "VALUES(@p0,@p1,'','','2026-01-01','','1900-01-01','',0,1,@p2,'1')", userID, SecurityHelper.Encrypt("pwd123", CryptProvider.MD5), employee);
            Execute("INSERT INTO ys_UPMS_User_R_Role(UserID,RoleID) VALUES(@p0,@p1)", userID, roleID);
            return userID;
        }

        public static int NewModule(out string name)
        {
            name = Unique("模块");
            Execute("INSERT INTO ys_UPMS_Modules(ModuleName,SortIndex,Icon) VALUES(@p0,9,'')", name);
            return Convert.ToInt32(Scalar("SELECT ModuleID FROM ys_UPMS_Modules WHERE ModuleName=@p0", name));
        }

        /// <summary>A privilege added through the schema's procedure (type 1 page, 2 button, 3 node); returns its ID.</summary>
        public static int NewPrivilege(int moduleID, int parentID, string name, int type, string pageURL = "")
        {
            // The privilege is added through the stored procedure, and only type 2 gets a BtnID.
            SQLHelper.ExecuteNonQuery(Env.ConnectionString, CommandType.StoredProcedure, "ys_UPMS_AddPrivilege",
                SQLHelper.MakeInParam("@ModuleID", SqlDbType.Int, moduleID), SQLHelper.MakeInParam("@ParentID", SqlDbType.Int, parentID),
                SQLHelper.MakeInParam("@PrivilegeName", SqlDbType.VarChar, name), SQLHelper.MakeInParam("@PrivilegeDesc", SqlDbType.VarChar, ""),
                SQLHelper.MakeInParam("@PageURL", SqlDbType.VarChar, pageURL), SQLHelper.MakeInParam("@BtnID", SqlDbType.VarChar, type == 2 ? "btn" : ""),
                SQLHelper.MakeInParam("@PrivilegeType", SqlDbType.TinyInt, type), SQLHelper.MakeInParam("@DefaultPageURL", SqlDbType.VarChar, ""),
                SQLHelper.MakeInParam("@Target", SqlDbType.VarChar, ""), SQLHelper.MakeInParam("@StateFlag", SqlDbType.Int, 1),
                SQLHelper.MakeInParam("@Icon", SqlDbType.VarChar, ""), SQLHelper.MakeInParam("@GroupNum", SqlDbType.Int, 1),
                SQLHelper.MakeInParam("@IsDevPriv", SqlDbType.Int, 0));
            // The ID is found by name, so each privilege name needs to be unique.
            return PrivilegeID(name);
        }

        public static int PrivilegeID(string name)
        {
            return Convert.ToInt32(Scalar("SELECT PrivilegeID FROM ys_UPMS_Privileges WHERE PrivilegeName=@p0", name));
        }

        /// <summary>A column of a privilege row, as text.</summary>
        public static string PrivilegeColumn(int privilegeID, string column)
        {
            // The column name goes into the SQL text, while the ID is passed as a parameter.
            return Convert.ToString(Scalar("SELECT " + column + " FROM ys_UPMS_Privileges WHERE PrivilegeID=@p0", privilegeID));
        }

        public static Dictionary<string, string> Fields(params string[] pairs)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            // Reads the arguments as key, value pairs; a later duplicate key overwrites the
            // earlier one, and an odd count makes the last key's value index run past the end.
            for (int i = 0; i < pairs.Length; i += 2)
                d[pairs[i]] = pairs[i + 1];
            return d;
        }
    }
}
