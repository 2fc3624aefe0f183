/*
 * Drives the SQL command page of the maintenance console through a logged-in session. Each run
 * loads the page and posts its form back with the SQL text and an action type, and the tests then
 * read the returned HTML. A query (type 1) must render its rows in the grid and offer an export,
 * and the export's XML workbook is checked row by row. A statement (type 2) must report one
 * affected row, and a failing query must show the exception label in red with no export block.
 */
using Enterprise.Tests.Support;
using Enterprise.Tests.UPMS;
using Xunit;

namespace Enterprise.Tests.Maintenance
{
    /// <summary>sqlcmd_execute.aspx: a query into the grid, a statement's row count, an error in red, the grid exported as Excel.</summary>
    public class SqlCmdTests : MaintenanceModeTest
    {
        private static string Run(WebClientSession s, string sql, string actType)
        {
            // The page is fetched before each post back, so the post is made from a freshly loaded
            // form.
            s.Get(MaintenanceConsole.Pages + "sqlcmd_execute.aspx");
            return s.PostBack(Upms.Fields("txtSqlcmdText", sql, "rblActType", actType), "btnSubmit");
        }

        [Fact]
        public void QueryFillsTheGridAndExportsItAsExcel()
        {
            using (WebClientSession s = MaintenanceConsole.Login())
            {
                string body = Run(s, "SELECT ConfigKey, ConfigValue FROM va_Params WHERE ConfigKey='SYSTEM_RUN_MODE'", "1");
                Assert.Contains("<td>SYSTEM_RUN_MODE</td><td>2</td>", body);
                Assert.Contains("id=\"divExport\"", body);

                // The export posts back from the result page with no extra fields. Stripping the
                // ss: prefix lets the assertions match plain element and attribute names.
                string excel = s.PostBack(Upms.Fields(), "btnExport").Replace("ss:", "");
                Assert.StartsWith("<?xml", excel);
                Assert.EndsWith("</Workbook>", excel);
                Assert.Contains("xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\"", excel);
                Assert.Contains("<Row><Cell><Data Type=\"String\">ConfigKey</Data></Cell><Cell><Data Type=\"String\">ConfigValue</Data></Cell></Row>", excel);
                Assert.Contains("<Row><Cell><Data Type=\"String\">SYSTEM_RUN_MODE</Data></Cell><Cell><Data Type=\"String\">2</Data></Cell></Row>", excel);
            }
        }

        [Fact]
        public void StatementReportsTheRowsAffectedAndAnErrorShowsInRed()
        {
            string key = Upms.Unique("SQLCMD_");
            using (WebClientSession s = MaintenanceConsole.Login())
            {
                // The INSERT adds one row keyed by key and the DELETE removes that same row, so
                // va_Params2 ends as it began.
                Assert.Contains("命令执行完毕，受影响的行数为：1", Run(s, "INSERT INTO va_Params2(ConfigKey,ConfigValue) VALUES('" + key + "','x')", "2"));
                Assert.Equal("x", Upms.Scalar("SELECT ConfigValue FROM va_Params2 WHERE ConfigKey=@p0", key));
                Assert.Contains("命令执行完毕，受影响的行数为：1", Run(s, "DELETE FROM va_Params2 WHERE ConfigKey='" + key + "'", "2"));

                string body = Run(s, "SELECT * FROM no_such_table_" + key, "1");
                Assert.Contains("<span id=\"lblActResult\" style=\"color:Red;\">命令执行时发生异常：", body);
                Assert.DoesNotContain("id=\"divExport\"", body);
            }
        }
    }
}
