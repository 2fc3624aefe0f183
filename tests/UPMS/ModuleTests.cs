/*
 * Drives ModuleEdit's grid. A module is added with btnSubmit, then each change goes row by row
 * from Edit to Save. Upms.RowButton finds a button by caption in the row that shows the module's
 * name. The Save button's name, up to its last '$', is the prefix of that row's text boxes.
 * Results are checked both in the returned HTML and in ys_UPMS_Modules.
 */
using Enterprise.Tests.Support;
using Xunit;

namespace Enterprise.Tests.UPMS
{
    /// <summary>ModuleEdit: add, rename, delete; a module that still holds privileges is not deleted.</summary>
    public class ModuleTests
    {
        [Fact]
        public void AddRenameAndDeleteAModule()
        {
            string name = Upms.Unique("模块"), renamed = Upms.Unique("改名");
            using (WebClientSession s = Upms.Admin())
            {
                s.Get(Upms.Pages + "ModuleEdit.aspx");
                Assert.Contains(name, s.PostBack(Upms.Fields("txtModuleName", name, "txtIcon", "m.gif"), "btnSubmit"));

                // Clicking Edit turns the row into edit mode, so its Save button is read from the
                // page that comes back.
                s.PostBack(Upms.Fields(), Upms.RowButton(s.LastBody, name, "编辑"));
                string row = Upms.RowButton(s.LastBody, name, "保存");
                // Keeps everything up to the last '$'; for a name a$b$c the prefix is a$b$.
                string prefix = row.Substring(0, row.LastIndexOf('$') + 1);
                string body = s.PostBack(Upms.Fields(prefix + "txtModuleName", renamed, prefix + "txtSortIndex", "7"), row);
                Assert.Contains(renamed, body);
                // The new sort index is read back from the table, found by the new name.
                Assert.Equal(7, (int)Upms.Scalar("SELECT SortIndex FROM ys_UPMS_Modules WHERE ModuleName=@p0", renamed));
                // a sort index that is not a number is refused, and the module keeps its own
                s.PostBack(Upms.Fields(), Upms.RowButton(body, renamed, "编辑"));
                row = Upms.RowButton(s.LastBody, renamed, "保存");
                prefix = row.Substring(0, row.LastIndexOf('$') + 1);
                Assert.Equal("排序索引应为正整数！", Upms.Alert(s.PostBack(Upms.Fields(prefix + "txtSortIndex", "x"), row)));
                Assert.Equal(7, (int)Upms.Scalar("SELECT SortIndex FROM ys_UPMS_Modules WHERE ModuleName=@p0", renamed));
                // Reloads the page so that the Delete button is read from a fresh grid rather than
                // from the refused edit's answer.
                body = s.Get(Upms.Pages + "ModuleEdit.aspx");

                body = s.PostBack(Upms.Fields(), Upms.RowButton(body, renamed, "删除"));
                Assert.Equal("已删除！", Upms.Alert(body));
                Assert.DoesNotContain(renamed, body);
            }
        }

        [Fact]
        public void ModuleWithPrivilegesIsNotDeleted()
        {
            using (WebClientSession s = Upms.Admin())
            {
                // the seeded module 系统管理 holds the UPMS pages
                string body = s.Get(Upms.Pages + "ModuleEdit.aspx");
                // The seeded module still holds privileges, so Delete is refused. The COUNT check
                // confirms that its row is still there.
                body = s.PostBack(Upms.Fields(), Upms.RowButton(body, "系统管理", "删除"));
                Assert.Equal("该模块下还有权限，请先删除或转移这些权限！", Upms.Alert(body));
                Assert.Equal(1, (int)Upms.Scalar("SELECT COUNT(*) FROM ys_UPMS_Modules WHERE ModuleName='系统管理'"));
            }
        }
    }
}
