/*
 * Checks SQLHelper and TransactionWrapper against a scratch table that each test instance creates
 * in its constructor and drops in Dispose, so every test starts with an empty table. Insert runs
 * an INSERT plus SCOPE_IDENTITY batch either on the connection string or inside a given
 * transaction. One test pages rows through the va_Pager201301 stored procedure, first with a table
 * name and then with a subquery in the table-name parameter. The other test checks that a rollback
 * discards an insert and a commit keeps it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Enterprise.Tests.Support;
using PRINENOR.Utils;
using Xunit;

namespace Enterprise.Tests.Foundation
{
    /// <summary>The one SQL helper against the SQL Server stand-in.</summary>
    public class SQLHelperTests : IDisposable
    {
        private readonly string cs = Env.ConnectionString;
        /// <summary>
        /// A Guid suffix gives each test instance its own table name.
        /// </summary>
        private readonly string table = "test_Notes_" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public SQLHelperTests()
        {
            SQLHelper.ExecuteNonQuery(cs, CommandType.Text,
                "CREATE TABLE " + table + " (RID int IDENTITY(1,1) PRIMARY KEY, Title varchar(50) NOT NULL, Price decimal(18,2), Create_Date datetime)");
        }

        public void Dispose()
        {
            SQLHelper.ExecuteNonQuery(cs, CommandType.Text, "DROP TABLE " + table);
        }

        private int Insert(string title, SqlTransaction trans = null)
        {
            string sql = "INSERT INTO " + table + "(Title,Price,Create_Date)VALUES(@Title,@Price,@Create_Date);SELECT SCOPE_IDENTITY() AS ID";
            SqlParameter[] parms = {
                SQLHelper.MakeInParam("@Title", SqlDbType.VarChar, title),
                SQLHelper.MakeInParam("@Price", SqlDbType.Decimal, 12.5m),
                SQLHelper.MakeInParam("@Create_Date", SqlDbType.DateTime, new DateTime(2026, 12, 13, 8, 30, 0)) };
            // With a transaction, the insert runs inside it, so the count made inside the same
            // transaction sees the row before commit.
            object id = trans == null ? SQLHelper.ExecuteScalar(cs, CommandType.Text, sql, parms) : SQLHelper.ExecuteScalar(trans, CommandType.Text, sql, parms);
            return Convert.ToInt32(id);
        }

        [Fact]
        public void PagerReturnsTheAskedPage()
        {
            for (int i = 1; i <= 7; i++)
                Insert("row" + i);
            SqlParameter[] parms = {
                SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, table),
                SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, "Title<>'row7'"),
                SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "RID"),
                SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, "RID DESC"),
                SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, 2),
                SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, 2) };
            // Six rows pass the filter (row7 is excluded); in RID DESC order they run row6 to
            // row1, so page 1 of size 2 holds rows 6 and 5, and page 2 holds rows 4 and 3.
            DataTable page = SQLHelper.ExecuteDataset(cs, CommandType.StoredProcedure, "va_Pager201301", parms).Tables[0];

            Assert.Equal(2, page.Rows.Count);
            Assert.Equal("row4", page.Rows[0]["Title"]);
            Assert.Equal("row3", page.Rows[1]["Title"]);

            // The table-name parameter also accepts a parenthesized subquery; the filter, key,
            // order and size parameters are reused as they are.
            parms[0].Value = "(SELECT RID, Title FROM " + table + " WHERE RID>0)";
            // Page 3 of the same six rows, RID DESC, holds rows 2 and 1, so row2 comes first.
            parms[4].Value = 3;
            page = SQLHelper.ExecuteDataset(cs, CommandType.StoredProcedure, "va_Pager201301", parms).Tables[0];
            Assert.Equal(2, page.Rows.Count);
            Assert.Equal("row2", page.Rows[0]["Title"]);
        }

        [Fact]
        public void RolledBackTransactionLeavesNoRow()
        {
            using (TransactionWrapper tw = new TransactionWrapper(cs, IsolationLevel.ReadCommitted))
            {
                tw.BeginTrans();
                Insert("kept back", tw.Transaction);
                // The uncommitted row is counted inside the open transaction.
                Assert.Equal(1, (int)SQLHelper.ExecuteScalar(tw.Transaction, CommandType.Text, "SELECT COUNT(*) FROM " + table));
                tw.Rollback();
            }
            // After Rollback, a new connection finds no rows.
            Assert.Equal(0, (int)SQLHelper.ExecuteScalar(cs, CommandType.Text, "SELECT COUNT(*) FROM " + table));

            using (TransactionWrapper tw = new TransactionWrapper(cs, IsolationLevel.ReadCommitted))
            {
                tw.BeginTrans();
                Insert("committed", tw.Transaction);
                // Complete rather than Rollback keeps the row, which is counted below from outside
                // the transaction.
                tw.Complete();
            }
            Assert.Equal(1, (int)SQLHelper.ExecuteScalar(cs, CommandType.Text, "SELECT COUNT(*) FROM " + table));
        }
    }
}
