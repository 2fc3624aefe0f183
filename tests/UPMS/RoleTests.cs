/*
 * Tests the role pages: paging in RoleEditList through its link buttons, adding and editing with
 * RoleEdit, deleting with RoleDel, and granting through the checkbox tree of GrantPrivileges.
 * Roles and users come from Upms.NewRole and Upms.NewUser. The effects are checked through alert
 * texts and SQL on ys_UPMS_Roles and ys_UPMS_Role_R_Privilege. The grant test then logs in as the
 * role's user to show that the granted page opens and an ungranted one does not.
 */
using System.Text.RegularExpressions;
using Enterprise.Tests.Support;
using Xunit;

namespace Enterprise.Tests.UPMS
{
    /// <summary>RoleEditList (paging), RoleEdit, RoleDel and GrantPrivileges.</summary>
    public class RoleTests
    {
        [Fact]
        public void RoleListPagesThroughTheRoles()
        {
            // The 21 extra roles give the pager enough pages for the check that there are at least
            // three.
            for (int i = 0; i < 21; i++)
                Upms.NewRole();
            using (WebClientSession s = Upms.Admin())
            {
                string body = s.Get(Upms.Pages + "RoleEditList.aspx");
                Assert.Contains("当前是第 <b>1</b> 页", body);
                // The total page count is read from the pager text, so the jump to the last page
                // can be checked against it.
                int pages = int.Parse(Regex.Match(body, "分 <b>(\\d+)</b> 页").Groups[1].Value);
                Assert.True(pages >= 3);
                // The pager links are posted by name as the third argument, with no submit button.
                Assert.Contains("当前是第 <b>2</b> 页", s.PostBack(Upms.Fields(), null, "lbnNext"));
                Assert.Contains("当前是第 <b>" + pages + "</b> 页", s.PostBack(Upms.Fields(), null, "lbnLast"));
                Assert.Contains("当前是第 <b>1</b> 页", s.PostBack(Upms.Fields(), null, "lbnFirst"));
            }
        }

        [Fact]
        public void AddEditAndDeleteARole()
        {
            string name = Upms.Unique("角色");
            using (WebClientSession s = Upms.Admin())
            {
                s.Get(Upms.Pages + "RoleEdit.aspx");
                Assert.Equal("添加成功!", Upms.Alert(s.PostBack(Upms.Fields("txtRoleName", name, "txtRoleDesc", "说明"), "btnSubmit")));
                s.Get(Upms.Pages + "RoleEdit.aspx");
                // A second add with the same name is refused, and the page stays on the add form,
                // as its location line shows.
                Assert.Equal("添加失败：角色名[" + name + "]已经存在，请另换一个！", Upms.Alert(s.PostBack(Upms.Fields("txtRoleName", name), "btnSubmit")));
                Assert.Contains("当前位置：用户权限管理/角色管理/添加角色\n", s.LastBody.Replace("\r", ""));

                // The role's name is unique, so it finds the new role's ID.
                int roleID = (int)Upms.Scalar("SELECT RoleID FROM ys_UPMS_Roles WHERE RoleName=@p0", name);
                s.Get(Upms.Pages + "RoleEdit.aspx?RoleID=" + roleID);
                Assert.Contains("value=\"说明\"", s.LastBody);
                // Posting from the page opened with RoleID saves the existing role instead of
                // adding one. The renamed role's description is then checked in the table.
                Assert.Equal("保存成功!", Upms.Alert(s.PostBack(Upms.Fields("txtRoleName", name + "改", "txtRoleDesc", "新说明"), "btnSubmit")));
                Assert.Equal("新说明", Upms.Scalar("SELECT RoleDesc FROM ys_UPMS_Roles WHERE RoleName=@p0", name + "改"));

                // a role that a user holds stays
                int used = Upms.NewRole();
                Upms.NewUser(used);
                // A role that a user holds is not deleted, and RoleDel answers with an alert.
                Assert.Equal("删除失败！由于有其它用户正在使用该角色，所以暂时不能删除！", Upms.Alert(s.Get(Upms.Pages + "RoleDel.aspx?RoleID=" + used)));

                s.Get(Upms.Pages + "RoleDel.aspx?RoleID=" + roleID);
                // A successful delete redirects to the role list.
                Assert.EndsWith("RoleEditList.aspx", s.LastUrl.AbsolutePath);
                Assert.Equal(0, (int)Upms.Scalar("SELECT COUNT(*) FROM ys_UPMS_Roles WHERE RoleID=@p0", roleID));
            }
        }

        [Fact]
        public void GrantedPageOpensForTheRolesUserAndNoOther()
        {
            int roleID = Upms.NewRole();
            string userID = Upms.NewUser(roleID);
            using (WebClientSession s = Upms.Admin())
            {
                s.Get(Upms.Pages + "GrantPrivileges.aspx?RoleID=" + roleID + "&ModuleID=1");
                // Finds the tree checkbox whose node label is 角色管理; its field name starts with
                // TreeView1_cs_ followed by digits and underscores.
                Match box = Regex.Match(s.LastBody, "name=\"(TreeView1_cs_[\\d_]+)\" type=\"checkbox\" /><a [^>]*>角色管理<");
                Assert.True(box.Success);
                // Checking that node and ckbDataPriv must store one privilege row and set
                // HasGlobalDataPrivs to "1".
                string body = s.PostBack(Upms.Fields(box.Groups[1].Value, "on", "ckbDataPriv", "on"), "btnSubmit");
                Assert.Equal("保存成功！", Upms.Alert(body));
                Assert.Equal(1, (int)Upms.Scalar("SELECT COUNT(*) FROM ys_UPMS_Role_R_Privilege WHERE RoleID=@p0", roleID));
                Assert.Equal("1", Upms.Scalar("SELECT HasGlobalDataPrivs FROM ys_UPMS_Roles WHERE RoleID=@p0", roleID));
                Assert.Contains("checked=\"checked\"", s.Get(Upms.Pages + "GrantPrivileges.aspx?RoleID=" + roleID + "&ModuleID=1"));

                // Without RoleID the page answers with a message about that parameter.
                Assert.Contains("参数[RoleID]传递错误！", s.Get(Upms.Pages + "GrantPrivileges.aspx"));
            }
            using (WebClientSession u = new WebClientSession())
            {
                Assert.Contains("角色管理", Upms.Login(u, userID, "pwd123", "RoleEditList.aspx"));
                // RoleEdit was not granted, so the same user is refused there.
                Assert.StartsWith("权限不足", u.Get(Upms.Pages + "RoleEdit.aspx"));
            }
            // every node unchecked: the role keeps no privilege of the module
            using (WebClientSession s = Upms.Admin())
            {
                // The granted node's box is now rendered with checked="checked"; its name is what
                // gets left out of the next post.
                Match box = Regex.Match(s.Get(Upms.Pages + "GrantPrivileges.aspx?RoleID=" + roleID + "&ModuleID=1"), "name=\"(TreeView1_cs_[\\d_]+)\" type=\"checkbox\" checked=\"checked\"");
                // The checked box's field is left out, as a browser does for an unchecked box, so
                // the save must remove the role's only privilege row.
                Assert.Equal("保存成功！", Upms.Alert(Upms.PostBackWithout(s, box.Groups[1].Value, Upms.Fields(), "btnSubmit")));
                Assert.Equal(0, (int)Upms.Scalar("SELECT COUNT(*) FROM ys_UPMS_Role_R_Privilege WHERE RoleID=@p0", roleID));
            }
        }
    }
}
