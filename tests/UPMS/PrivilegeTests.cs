/*
 * These xUnit tests drive the UPMS privilege admin pages through an admin WebClientSession and
 * check both the returned HTML or alert text and database columns read through Upms helpers. Each
 * test builds its own module and uniquely named privileges with Upms.NewModule, NewPrivilege and
 * Unique, so it does not depend on existing rows. Forms are loaded with Get before each PostBack,
 * and a fresh Get is issued whenever a second submit on the same form is needed. ImageButton
 * builds the posted fields for an image-button click in a table row, and Move runs the two
 * postbacks of the move form in order.
 */
using System.Text.RegularExpressions;
using Enterprise.Tests.Support;
using Xunit;

namespace Enterprise.Tests.UPMS
{
    /// <summary>Node privileges (PrivilegeEdit, PrivilegeEditList, Tree), page and button privileges (SubPrivilege*, SubTree),
    /// sorting (SortContainer, PrivilegeSortTrans, PrivilegeSort), moving (Privilege1/PrivilegeMove) and deleting (DelPrivilege).</summary>
    public class PrivilegeTests
    {
        [Fact]
        public void AddAndEditNodesThenListAndTreeShowThem()
        {
            // Names are found later by text in list pages and by Upms.PrivilegeID, so they are
            // taken from Upms.Unique to keep them apart from other rows.
            string moduleName, a = Upms.Unique("节点A"), b = Upms.Unique("节点B");
            int m = Upms.NewModule(out moduleName);
            using (WebClientSession s = Upms.Admin())
            {
                s.Get(Upms.Pages + "PrivilegeEdit.aspx?ModuleID=" + m);
                // Parent "0" in ddlPrivilegeList adds A at the root.
                Assert.Equal("添加成功！", Upms.Alert(s.PostBack(Upms.Fields("ddlPrivilegeList", "0", "txtPrivilegeName", a), "btnSubmit")));
                int idA = Upms.PrivilegeID(a);
                s.Get(Upms.Pages + "PrivilegeEdit.aspx?ModuleID=" + m);
                // B is added under A, so B's path is A's id followed by its own, for example
                // "10,11" when idA=10 and idB=11, and A stops being a leaf.
                Assert.Equal("添加成功！", Upms.Alert(s.PostBack(Upms.Fields("ddlPrivilegeList", idA.ToString(), "txtPrivilegeName", b), "btnSubmit")));
                int idB = Upms.PrivilegeID(b);
                Assert.Equal(idA + "," + idB, Upms.PrivilegeColumn(idB, "PrivilegePath"));
                Assert.Equal("1", Upms.PrivilegeColumn(idB, "PrivilegeDepth"));
                Assert.Equal("0", Upms.PrivilegeColumn(idA, "IsLeaf"));

                string list = s.Get(Upms.Pages + "PrivilegeEditList.aspx?ModuleID=" + m);
                Assert.Contains("[" + moduleName + "]模块下的节点权限数据", list);
                // B must come after A and be indented with three &nbsp; and the li.gif image,
                // which is how a child row is drawn.
                Assert.True(list.IndexOf(a) < list.IndexOf("&nbsp;&nbsp;&nbsp;<img src=\"../Images/Controls/AspTreeView/li.gif\" border=\"0\" align=\"absmiddle\" /> " + b));
                string tree = s.Get(Upms.Pages + "Tree.aspx?ModuleID=" + m);
                // The tree must offer every action link for B, keyed by its id.
                foreach (string action in new[] { "move", "edit", "setChildPrivileges", "sort", "del" })
                    Assert.Contains("javascript:" + action + "('" + idB + "')", tree);

                // edit: rename A; A cannot become a child of its own child B
                s.Get(Upms.Pages + "PrivilegeEdit.aspx?ModuleID=" + m + "&PrivilegeID=" + idA);
                Assert.Contains("value=\"" + a + "\"", s.LastBody);
                // Choosing B, a child of A, as A's parent is refused with a message in the page
                // rather than an alert, so the body is searched with Contains.
                Assert.Contains("上级权限不能是该权限自身或其下级权限！", s.PostBack(Upms.Fields("ddlPrivilegeList", idB.ToString()), "btnSubmit"));
                s.Get(Upms.Pages + "PrivilegeEdit.aspx?ModuleID=" + m + "&PrivilegeID=" + idA);
                // ddlState "2" is the state that the list then shows with the red [停用] suffix.
                Assert.Equal("保存成功！", Upms.Alert(s.PostBack(Upms.Fields("txtPrivilegeName", a + "改", "ddlState", "2"), "btnSubmit")));
                Assert.Equal(a + "改", Upms.PrivilegeColumn(idA, "PrivilegeName"));
                Assert.Contains(a + "改<font color='red'>[停用]</font>", s.Get(Upms.Pages + "PrivilegeEditList.aspx?ModuleID=" + m));

                // Without ModuleID the edit page asks for a module instead of showing the form.
                Assert.Contains("请选择一个系统模块！", s.Get(Upms.Pages + "PrivilegeEdit.aspx"));
            }
        }

        [Fact]
        public void AddAndEditPageAndButtonPrivilegesUnderANode()
        {
            string moduleName, node = Upms.Unique("节点"), page = Upms.Unique("页面"), button = Upms.Unique("按钮");
            int m = Upms.NewModule(out moduleName);
            // The last argument 3 is the privilege type used for nodes in these tests; 1 is used
            // for pages and 2 for buttons.
            int n = Upms.NewPrivilege(m, 0, node, 3);
            string query = "ModuleID=" + m + "&ParentID=" + n;
            using (WebClientSession s = Upms.Admin())
            {
                // The container frame must point its tree at SubTree.aspx with the same query.
                Assert.Contains("SubTree.aspx?" + query, s.Get(Upms.Pages + "SubPrivilegeContainer.aspx?" + query));
                Assert.Contains(moduleName + "/" + node + "/设置页面及按钮权限", s.Get(Upms.Pages + "SubPrivilege.aspx?" + query));

                s.Get(Upms.Pages + "SubPrivilegeEdit.aspx?" + query);
                string body = s.PostBack(Upms.Fields("txtPrivilegeName", page, "txtPageURL", "/x/p.aspx"), "btnSubmit");
                Assert.Contains("操作成功！[权限名称：" + page + "]", body);
                // After a save, the response reloads the left frame's SubTree so the new page
                // shows up there.
                Assert.Contains("window.parent.leftFrame.location='SubTree.aspx?" + query, body);
                int p = Upms.PrivilegeID(page);

                // a button goes under one of the node's pages and takes that page's address
                s.Get(Upms.Pages + "SubPrivilegeEdit.aspx?" + query);
                // Selecting type "2" is posted as a change event of rbnPrivilegeType$1, with no
                // button, and the form then shows the 所属页面 list.
                s.PostBack(Upms.Fields("rbnPrivilegeType", "2"), null, "rbnPrivilegeType$1");
                Assert.Contains("所属页面", s.LastBody);
                Assert.Contains("操作成功！", s.PostBack(Upms.Fields("ddlPrivilegeList", p.ToString(), "txtPrivilegeName", button, "txtBtnID", "btnSave"), "btnSubmit"));
                int btn = Upms.PrivilegeID(button);
                // The button is stored with the URL of the page chosen as its parent, not one
                // typed in.
                Assert.Equal("/x/p.aspx", Upms.PrivilegeColumn(btn, "PageURL"));
                Assert.Equal("2", Upms.PrivilegeColumn(btn, "PrivilegeType"));

                string tree = s.Get(Upms.Pages + "SubTree.aspx?" + query);
                Assert.Contains("icon-page.gif", tree);
                Assert.Contains("javascript:del('" + btn + "')", tree);
                // The node that the subtree is opened on gets no delete link of its own.
                Assert.DoesNotContain("javascript:del('" + n + "')", tree);

                // editing the button (SubTree's edit link) offers the node's pages and keeps it under its page
                s.Get(Upms.Pages + "SubPrivilegeEdit.aspx?" + query + "&PrivilegeID=" + btn);
                // Submitting with no changed fields must leave the button's parent and URL as they
                // were.
                Assert.Contains("操作成功！", s.PostBack(Upms.Fields(), "btnSubmit"));
                Assert.Equal(p.ToString(), Upms.PrivilegeColumn(btn, "ParentID"));
                Assert.Equal("/x/p.aspx", Upms.PrivilegeColumn(btn, "PageURL"));

                // editing the page moves its buttons to the new address and keeps its group number
                Upms.Execute("UPDATE ys_UPMS_Privileges SET GroupNum=3 WHERE PrivilegeID=@p0", p);
                s.Get(Upms.Pages + "SubPrivilegeEdit.aspx?" + query + "&PrivilegeID=" + p);
                Assert.Contains("value=\"/x/p.aspx\"", s.LastBody);
                Assert.Contains("操作成功！", s.PostBack(Upms.Fields("txtPageURL", "/x/q.aspx"), "btnSubmit"));
                Assert.Equal("/x/q.aspx", Upms.PrivilegeColumn(p, "PageURL"));
                // Changing the page's URL also rewrites the URL of its button.
                Assert.Equal("/x/q.aspx", Upms.PrivilegeColumn(btn, "PageURL"));
                Assert.Equal("3", Upms.PrivilegeColumn(p, "GroupNum"));

                // Leaving out ParentID gives the parameter error instead of a form.
                Assert.Contains("参数[ParentID]传递错误！", s.Get(Upms.Pages + "SubPrivilegeEdit.aspx?ModuleID=" + m));
            }
        }

        [Fact]
        public void SortMovesANodeDownAndUpAmongItsSiblings()
        {
            string moduleName, a = Upms.Unique("甲"), b = Upms.Unique("乙");
            int m = Upms.NewModule(out moduleName);
            int idA = Upms.NewPrivilege(m, 0, a, 3);
            // A is created before B, so the sort page lists A first.
            Upms.NewPrivilege(m, 0, b, 3);
            using (WebClientSession s = Upms.Admin())
            {
                Assert.Contains("PrivilegeSortTrans.aspx?ModuleID=" + m + "&PrivilegeID=" + idA, s.Get(Upms.Pages + "SortContainer.aspx?ModuleID=" + m + "&PrivilegeID=" + idA));
                string body = s.Get(Upms.Pages + "PrivilegeSortTrans.aspx?ModuleID=" + m + "&PrivilegeID=" + idA);
                // The trans page ends on PrivilegeSort.aspx, which LastUrl shows after the
                // redirect.
                Assert.EndsWith("PrivilegeSort.aspx", s.LastUrl.AbsolutePath);
                Assert.True(body.IndexOf(a) < body.IndexOf(b));

                // Moving A down puts B first, and moving it up again restores the order, each read
                // from the body of the postback.
                body = s.PostBack(ImageButton(body, a, "imgBtnDown"));
                Assert.True(body.IndexOf(b) < body.IndexOf(a));
                body = s.PostBack(ImageButton(body, a, "imgBtnUp"));
                Assert.True(body.IndexOf(a) < body.IndexOf(b));

                // An id with no record gives the not-found message.
                Assert.Contains("该记录不存在或已经删除！", s.Get(Upms.Pages + "PrivilegeSortTrans.aspx?ModuleID=" + m + "&PrivilegeID=999999"));
            }
        }

        /// <summary>
        /// Finds the first table row whose HTML contains rowText, takes the name attribute ending
        /// in id, and returns name.x and name.y set to 3, the form an image-button click is posted
        /// in; it throws when no row matches.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> ImageButton(string html, string rowText, string id)
        {
            foreach (Match row in Regex.Matches(html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
                if (row.Value.Contains(rowText))
                {
                    string name = Regex.Match(row.Value, "name=\"([^\"]*" + id + ")\"").Groups[1].Value;
                    return Upms.Fields(name + ".x", "3", name + ".y", "3");
                }
            throw new System.Exception("no row " + rowText);
        }

        [Fact]
        public void MoveANodeWithItsPagesToAnotherModule()
        {
            string m1Name, m2Name;
            int m1 = Upms.NewModule(out m1Name), m2 = Upms.NewModule(out m2Name);
            int a = Upms.NewPrivilege(m1, 0, Upms.Unique("节点"), 3);
            // The tree in m1 is node a, page p under a, and button btn under p; target is a root
            // node in m2.
            int p = Upms.NewPrivilege(m1, a, Upms.Unique("页面"), 1, "/x/m.aspx");
            int btn = Upms.NewPrivilege(m1, p, Upms.Unique("按钮"), 2);
            int target = Upms.NewPrivilege(m2, 0, Upms.Unique("目标"), 3);
            using (WebClientSession s = Upms.Admin())
            {
                // Buttons can't be moved at all, and pages can't be moved to the root "0".
                Assert.Contains("不能转移按钮权限", Move(s, btn, m2, "0"));
                Assert.Contains("不能将页面直接转移到根节点下", Move(s, p, m2, "0"));

                string body = Move(s, a, m2, target.ToString());
                Assert.Contains("alert('转移成功！');window.close();", body);
                Assert.Equal(m2.ToString(), Upms.PrivilegeColumn(a, "ModuleID"));
                Assert.Equal(target.ToString(), Upms.PrivilegeColumn(a, "ParentID"));
                // After the move, p's path starts with target, for example "20,10,11" when
                // target=20, a=10 and p=11, so its depth becomes 2 and btn follows into m2.
                Assert.Equal(target + "," + a + "," + p, Upms.PrivilegeColumn(p, "PrivilegePath"));
                Assert.Equal("2", Upms.PrivilegeColumn(p, "PrivilegeDepth"));
                Assert.Equal(m2.ToString(), Upms.PrivilegeColumn(btn, "ModuleID"));
            }
        }

        /// <summary>
        /// Opens the move page, posts the ddlModuleList change as its own event, and then submits
        /// the chosen parent with btnSubmit, returning that last response.
        /// </summary>
        private static string Move(WebClientSession s, int privilegeID, int moduleID, string parentID)
        {
            s.Get(Upms.Pages + "Privilege1/PrivilegeMove.aspx?PrivilegeID=" + privilegeID);
            s.PostBack(Upms.Fields("ddlModuleList", moduleID.ToString()), null, "ddlModuleList");
            return s.PostBack(Upms.Fields("ddlPrivilegeList", parentID), "btnSubmit");
        }

        [Fact]
        public void DeleteRemovesTheNodeWithItsChildrenAndReturns()
        {
            string moduleName, node = Upms.Unique("节点");
            int m = Upms.NewModule(out moduleName);
            int a = Upms.NewPrivilege(m, 0, node, 3);
            int p = Upms.NewPrivilege(m, a, Upms.Unique("页面"), 1, "/x/d.aspx");
            using (WebClientSession s = Upms.Admin())
            {
                // ReturnURL is sent with the delete so the response comes from the list page it
                // names.
                string body = s.Get(Upms.Pages + "DelPrivilege.aspx?PrivilegeID=" + a + "&ReturnURL=PrivilegeEditList.aspx?ModuleID=" + m);
                Assert.EndsWith("PrivilegeEditList.aspx", s.LastUrl.AbsolutePath);
                Assert.DoesNotContain(node, body);
                // Both the node and its child page must be gone from the table.
                Assert.Equal(0, (int)Upms.Scalar("SELECT COUNT(*) FROM ys_UPMS_Privileges WHERE PrivilegeID=@p0 OR PrivilegeID=@p1", a, p));
            }
        }
    }
}
