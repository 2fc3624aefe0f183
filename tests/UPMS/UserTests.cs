/*
 * Drives the user pages end to end through WebClientSession. Each test makes its own roles,
 * employees and users with the Upms helpers, walks a page with Get and PostBack, and then checks
 * three things: the alert text, the rendered HTML, and the rows Upms.Scalar reads back. RoleName
 * and RoleBox link the database to the page. RoleName reads the label a role is shown with, and
 * RoleBox finds the posted name of the check box carrying that label in the last response, so a
 * test can tick a role or leave it out. Within a test, steps follow the order a user moves through
 * the page.
 */
using System.Text.RegularExpressions;
using Enterprise.Tests.Support;
using PRINENOR.Utils;
using Xunit;

namespace Enterprise.Tests.UPMS
{
    /// <summary>UserEditList, UserEdit, UserEdit_WithEmployee, UserDel, ChangePassword and ChangeSelfPassword.</summary>
    public class UserTests
    {
        /// <summary>The name of the check box of a CheckBoxList item (it posts the item's value).</summary>
        private static string RoleBox(string html, string listID, string text)
        {
            // Captures the name attribute of a self-closing input whose next element is a label
            // with exactly this text, such as "cklRoles$2" for the third item. listID goes into
            // the pattern unescaped, and only the first match is used.
            Match m = Regex.Match(html, "name=\"(" + listID + "\\$\\d+)\"[^>]*/><label for=\"[^\"]+\">" + Regex.Escape(text) + "</label>");
            // An absent item fails the test here, naming the list and label, instead of returning
            // an empty field name that would post nothing useful.
            Assert.True(m.Success, "no " + listID + " item " + text);
            return m.Groups[1].Value;
        }

        private static string RoleName(int roleID)
        {
            // The returned name is the text the page shows as the check box label, which is how
            // RoleBox locates the box for a given role ID.
            return (string)Upms.Scalar("SELECT RoleName FROM ys_UPMS_Roles WHERE RoleID=@p0", roleID);
        }

        [Fact]
        public void UserListFiltersByShopAndPages()
        {
            // The shop is read through the user's employee, so filtering by it must show this
            // user.
            string userID = Upms.NewUser(Upms.NewRole());
            string shop = (string)Upms.Scalar("SELECT e.Shop_Code FROM va_Employees e, ys_UPMS_Users u WHERE u.EmployeeNo=e.Employee_Code AND u.UserID=@p0", userID), emptyShop;
            // The new employee gets a shop but no account, which gives a filter with no users.
            Upms.NewEmployee(out emptyShop);
            // Eleven more users make the unfiltered list reach a second page for the lbnNext check
            // at the end.
            for (int i = 0; i < 11; i++)
                Upms.NewUser(Upms.NewRole());
            using (WebClientSession s = Upms.Admin())
            {
                s.Get(Upms.Pages + "UserEditList.aspx");
                // Filtering by the user's shop must leave exactly one row: one delete link and a
                // count of one record on one page.
                string body = s.PostBack(Upms.Fields("ddlShops", shop), null, "ddlShops");
                Assert.Contains(userID, body);
                Assert.Single(Regex.Matches(body, "UserDel.aspx\\?UserID="));
                Assert.Contains("共 <b>1</b> 条记录，分 <b>1</b> 页", body);
                // A shop whose only employee has no account shows the empty-list message and no
                // delete links.
                body = s.PostBack(Upms.Fields("ddlShops", emptyShop), null, "ddlShops");
                Assert.Contains("没有操作员", body);
                Assert.DoesNotContain("UserDel.aspx?UserID=", body);

                // The page is reloaded so the next-page request starts from the unfiltered list.
                s.Get(Upms.Pages + "UserEditList.aspx");
                Assert.Contains("当前是第 <b>2</b> 页", s.PostBack(Upms.Fields(), null, "lbnNext"));
            }
        }

        [Fact]
        public void AddAndEditAUserWithRoleAndShops()
        {
            // NewEmployee returns the employee code and gives the employee's shop through the out
            // parameter.
            string shop, employee = Upms.NewEmployee(out shop);
            int role = Upms.NewRole(), role2 = Upms.NewRole();
            using (WebClientSession s = Upms.Admin())
            {
                s.Get(Upms.Pages + "UserEdit.aspx");
                // The shop is chosen before the employee, and the check after the next postback
                // confirms the employee is now an option.
                s.PostBack(Upms.Fields("ddlShops", shop), null, "ddlShops");
                s.PostBack(Upms.Fields("ddlEmployees", employee), null, "ddlEmployees");
                Assert.Contains("value=\"" + employee + "\"", s.LastBody);
                // The event target "rblShopPriv$2" is the third radio item, posted with value 3.
                s.PostBack(Upms.Fields("rblShopPriv", "3"), null, "rblShopPriv$2");
                // This response supplies the role and shop check box names used for the rest of
                // the add.
                string body = s.LastBody;
                string first = RoleBox(body, "cklRoles", RoleName(role)), second = RoleBox(body, "cklRoles", RoleName(role2));
                // Submitting with no role ticked is refused before anything is saved.
                Assert.Equal("必须为该用户指定至少一个角色！", Upms.Alert(s.PostBack(Upms.Fields("txtPassword", "p1"), "btnSubmit")));
                // Ticking both roles hits the one-role limit.
                Assert.Equal("只能为该用户指定1个角色！", Upms.Alert(s.PostBack(Upms.Fields("txtPassword", "p1", first, role.ToString(), second, role2.ToString()), "btnSubmit")));
                // Posts with only the first role and the shop's box, leaving the second role out.
                // The shop box is found by the label "店" plus the shop code without its first
                // character; for example, shop "0123" gives "店123".
                body = Upms.PostBackWithout(s, second, Upms.Fields("txtUserID", employee, "txtPassword", "p1", first, role.ToString(), RoleBox(body, "ckblShops", "店" + shop.Substring(1)), shop), "btnSubmit");
                Assert.Equal("添加成功！", Upms.Alert(body));
                // ShopPriv is stored and read back as the text "3", the value of the radio item
                // chosen above.
                Assert.Equal("3", Upms.Scalar("SELECT ShopPriv FROM ys_UPMS_Users WHERE UserID=@p0", employee));
                Assert.Equal(role, (int)Upms.Scalar("SELECT RoleID FROM ys_UPMS_User_R_Role WHERE UserID=@p0", employee));
                // the preselected first shop and the checked one
                Assert.Equal(2, (int)Upms.Scalar("SELECT COUNT(*) FROM va_Employee_CanLogin_Shops WHERE Employee_Code=@p0", employee));

                // A second add for the same employee is refused, because the account now exists.
                s.Get(Upms.Pages + "UserEdit.aspx");
                s.PostBack(Upms.Fields("ddlShops", shop), null, "ddlShops");
                s.PostBack(Upms.Fields("ddlEmployees", employee), null, "ddlEmployees");
                Assert.Equal("已经为该员工创建过登录账号，不能重复创建！", Upms.Alert(s.PostBack(Upms.Fields("txtPassword", "p1", first, role.ToString()), "btnSubmit")));

                // an edit checks the saved shops only: saved as it opens, the first shop is not added back
                Upms.Execute("DELETE FROM va_Employee_CanLogin_Shops WHERE Employee_Code=@p0 AND Shop_Code='001'", employee);
                // The edit page is opened by UserID, and the form is submitted unchanged.
                s.Get(Upms.Pages + "UserEdit.aspx?UserID=" + employee);
                Assert.Equal("保存成功！", Upms.Alert(s.PostBack(Upms.Fields(), "btnSubmit")));
                // Only the checked shop remains after deleting shop '001', so the save did not
                // re-add it.
                Assert.Equal(1, (int)Upms.Scalar("SELECT COUNT(*) FROM va_Employee_CanLogin_Shops WHERE Employee_Code=@p0", employee));

                body = s.Get(Upms.Pages + "UserEdit.aspx?UserID=" + employee);
                // The edit page shows at least one box checked for the saved user.
                Assert.Contains("checked=\"checked\"", body);
                // Swaps the first role for the second, and posts state 2 and shop privilege 2.
                body = Upms.PostBackWithout(s, first, Upms.Fields(second, role2.ToString(), "rbnUserState", "2", "rblShopPriv", "2"), "btnSubmit");
                Assert.Equal("保存成功！", Upms.Alert(body));
                Assert.Equal(role2, (int)Upms.Scalar("SELECT RoleID FROM ys_UPMS_User_R_Role WHERE UserID=@p0", employee));
                // CAST makes the state comparable with the string "2" whatever the column's type.
                Assert.Equal("2", Upms.Scalar("SELECT CAST([State] AS varchar(1)) FROM ys_UPMS_Users WHERE UserID=@p0", employee));
                // Saving with shop privilege 2 leaves the employee with no login shop rows.
                Assert.Equal(0, (int)Upms.Scalar("SELECT COUNT(*) FROM va_Employee_CanLogin_Shops WHERE Employee_Code=@p0", employee));
            }
        }

        [Fact]
        public void AddAndEditAUserWithEmployeePage()
        {
            // The user ID comes from Upms.Unique, separate from the employee code, because this
            // page takes the employee from its own drop-down.
            string userID = Upms.Unique("w"), shop, employee = Upms.NewEmployee(out shop);
            int role = Upms.NewRole(), role2 = Upms.NewRole();
            using (WebClientSession s = Upms.Admin())
            {
                // This first body supplies the role check box name used in the second submit.
                string body = s.Get(Upms.Pages + "UserEdit_WithEmployee.aspx");
                // A submit without a role is refused even with an ID and password.
                Assert.Equal("必须为该用户指定至少一个角色！", Upms.Alert(s.PostBack(Upms.Fields("txtUserID", userID, "txtPassword", "p1"), "btnSubmit")));
                // A fresh form is loaded before the valid submit.
                s.Get(Upms.Pages + "UserEdit_WithEmployee.aspx");
                body = s.PostBack(Upms.Fields("ddLstEmployee", employee, "txtUserID", userID, "txtPassword", "p1", RoleBox(body, "cklRoles", RoleName(role)), role.ToString()), "btnSubmit");
                Assert.Equal("保存成功！", Upms.Alert(body));
                // The stored password equals SecurityHelper.Encrypt with MD5 of the plain text, so
                // the test computes the expected value the same way.
                Assert.Equal(SecurityHelper.Encrypt("p1", CryptProvider.MD5), Upms.Scalar("SELECT Password FROM ys_UPMS_Users WHERE UserID=@p0", userID));
                // A user added through this page gets shop privilege "1".
                Assert.Equal("1", Upms.Scalar("SELECT ShopPriv FROM ys_UPMS_Users WHERE UserID=@p0", userID));

                // an operator with 指定门店 keeps its shops: the page does not edit them
                Upms.Execute("UPDATE ys_UPMS_Users SET ShopPriv='3' WHERE UserID=@p0;INSERT INTO va_Employee_CanLogin_Shops(Employee_Code,Shop_Code)VALUES(@p1,@p2)", userID, employee, shop);
                // The edit page must preselect the user's employee.
                body = s.Get(Upms.Pages + "UserEdit_WithEmployee.aspx?UserID=" + userID);
                Assert.Contains("selected=\"selected\" value=\"" + employee + "\"", body);
                // Unticks the first role and ticks the second, leaving every other field as the
                // page rendered it.
                body = Upms.PostBackWithout(s, RoleBox(body, "cklRoles", RoleName(role)), Upms.Fields(RoleBox(body, "cklRoles", RoleName(role2)), role2.ToString()), "btnSubmit");
                Assert.Equal("保存成功！", Upms.Alert(body));
                Assert.Equal(role2, (int)Upms.Scalar("SELECT RoleID FROM ys_UPMS_User_R_Role WHERE UserID=@p0", userID));
                Assert.Equal(employee, Upms.Scalar("SELECT EmployeeNo FROM ys_UPMS_Users WHERE UserID=@p0", userID));
                // The shop row written directly above survives the save.
                Assert.Equal(shop, Upms.Scalar("SELECT Shop_Code FROM va_Employee_CanLogin_Shops WHERE Employee_Code=@p0", employee));
            }
        }

        [Fact]
        public void DeleteAUserButNeverTheAdministrator()
        {
            string userID = Upms.NewUser(Upms.NewRole());
            using (WebClientSession s = Upms.Admin())
            {
                // A successful delete redirects to the user list and removes both the user row and
                // its role rows.
                s.Get(Upms.Pages + "UserDel.aspx?UserID=" + userID);
                Assert.EndsWith("UserEditList.aspx", s.LastUrl.AbsolutePath);
                Assert.Equal(0, (int)Upms.Scalar("SELECT COUNT(*) FROM ys_UPMS_Users WHERE UserID=@p0", userID));
                Assert.Equal(0, (int)Upms.Scalar("SELECT COUNT(*) FROM ys_UPMS_User_R_Role WHERE UserID=@p0", userID));

                // Deleting the administrator is refused, and its row stays.
                Assert.Equal("删除失败！不允许删除系统管理员！", Upms.Alert(s.Get(Upms.Pages + "UserDel.aspx?UserID=administrator")));
                Assert.Equal(1, (int)Upms.Scalar("SELECT COUNT(*) FROM ys_UPMS_Users WHERE UserID='administrator'"));
            }
        }

        [Fact]
        public void AdministratorSetsAnotherUsersPassword()
        {
            // The role is made with RoleEditList.aspx, the page the final login lands on.
            string userID = Upms.NewUser(Upms.NewRole("RoleEditList.aspx"));
            using (WebClientSession s = Upms.Admin())
            {
                s.Get(Upms.Pages + "ChangePassword.aspx?UserID=" + userID);
                // Differing new and repeated passwords are refused before any change.
                Assert.Equal("两次输入的密码不一致!", Upms.Alert(s.PostBack(Upms.Fields("txtNewPassword", "new1", "txtReNewPassword", "new2"), "btnSubmit")));
                Assert.Equal("密码修改成功！", Upms.Alert(s.PostBack(Upms.Fields("txtNewPassword", "new1", "txtReNewPassword", "new1"), "btnSubmit")));
                // The administrator cannot be loaded on this page; it is answered as missing or
                // deleted.
                Assert.Equal("该用户不存在或已经删除!", Upms.Alert(s.Get(Upms.Pages + "ChangePassword.aspx?UserID=administrator")));
            }
            // A new session logs in with the new password, showing the change took effect.
            using (WebClientSession u = new WebClientSession())
                Assert.Contains("角色管理", Upms.Login(u, userID, "new1", "RoleEditList.aspx"));
        }

        [Fact]
        public void UserChangesOwnPassword()
        {
            // The role is made with ChangeSelfPassword.aspx, the page the login below lands on.
            string userID = Upms.NewUser(Upms.NewRole("ChangeSelfPassword.aspx"));
            using (WebClientSession u = new WebClientSession())
            {
                // "pwd123" is the password the user logs in with here and the value the page
                // accepts as the original below.
                Upms.Login(u, userID, "pwd123", "ChangeSelfPassword.aspx");
                // The page shows the logged-in user's own ID.
                Assert.Contains("value=\"" + userID + "\"", u.LastBody);
                // A wrong original password is refused even when the new pair matches.
                Assert.Equal("原密码不正确！", Upms.Alert(u.PostBack(Upms.Fields("txtPassword", "bad", "txtNewPassword", "n2", "txtReNewPassword", "n2"), "btnSubmit")));
                Assert.Equal("密码已修改！", Upms.Alert(u.PostBack(Upms.Fields("txtPassword", "pwd123", "txtNewPassword", "n2", "txtReNewPassword", "n2"), "btnSubmit")));
            }
            // After the change, the stored password is the MD5 form of the new one.
            Assert.Equal(SecurityHelper.Encrypt("n2", CryptProvider.MD5), Upms.Scalar("SELECT Password FROM ys_UPMS_Users WHERE UserID=@p0", userID));
        }
    }
}
