/*
 * Checks that CommonPagesEdit opens a listed page to any logged-in user. Session u is a user whose
 * role has no privileges, and session s is the administrator, who adds, edits and then deletes the
 * common page entry. After each change, u's access to RoleEditList is checked. Because the mark
 * query makes each URL distinct, only the URL currently listed opens.
 */
using Enterprise.Tests.Support;
using Xunit;

namespace Enterprise.Tests.UPMS
{
    /// <summary>CommonPagesEdit: a common page opens for any logged-in user while it is listed.</summary>
    public class CommonPageTests
    {
        [Fact]
        public void CommonPageOpensForAnyLoggedInUserWhileListed()
        {
            string mark = Upms.Unique("cp"), mark2 = Upms.Unique("cp");
            // Each mark gives a different listed URL. The access checks below show that the whole
            // path and query must match the list.
            string page = "RoleEditList.aspx?mark=";
            string userID = Upms.NewUser(Upms.NewRole());
            using (WebClientSession s = Upms.Admin())
            using (WebClientSession u = new WebClientSession())
            {
                Upms.Login(u, userID, "pwd123", "RoleEditList.aspx");
                // NewRole() with no pages grants nothing, so after the login redirect RoleEditList
                // answers with the refusal text.
                Assert.StartsWith("权限不足", u.LastBody);

                s.Get(Upms.Pages + "CommonPagesEdit.aspx");
                string body = s.PostBack(Upms.Fields("txtPageURL", "/" + Upms.Pages + page + mark), "btnSubmit");
                Assert.Contains(mark, body);
                Assert.Contains("角色管理", u.Get(Upms.Pages + page + mark));

                s.PostBack(Upms.Fields(), Upms.RowButton(body, mark, "编辑"));
                string save = Upms.RowButton(s.LastBody, mark, "保存");
                // The Save button's name, up to and including its last '$', is the row's control
                // prefix. It is used to address that row's txtPageURL box.
                body = s.PostBack(Upms.Fields(save.Substring(0, save.LastIndexOf('$') + 1) + "txtPageURL", "/" + Upms.Pages + page + mark2), save);
                Assert.Contains(mark2, body);
                // After the edit, the old mark is refused again and only the new one opens.
                Assert.StartsWith("权限不足", u.Get(Upms.Pages + page + mark));
                Assert.Contains("角色管理", u.Get(Upms.Pages + page + mark2));

                Assert.Equal("已删除！", Upms.Alert(s.PostBack(Upms.Fields(), Upms.RowButton(body, mark2, "删除"))));
                Assert.StartsWith("权限不足", u.Get(Upms.Pages + page + mark2));
            }
        }
    }
}
