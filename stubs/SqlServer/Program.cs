// SqlServer stand-in: a stand-in for Microsoft SQL Server that speaks enough TDS 7.4 for Mono's
// System.Data.SqlClient (Encrypt=false, any login), translates T-SQL to SQLite and keeps the data in a SQLite file.
//
//   dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --port 14330 --data <file.sqlite> --schema <dir>
//
// On an empty store it first runs <dir>/*.sql (UTF-8) in name order, batches split at lines that are just GO;
// a failing batch is reported with file and line, and no store is left behind. SQLSERVER_STANDIN_LOG=1 logs requests.
//
// T-SQL that database/*.sql and the application may use:
//  - CREATE TABLE with int/smallint/tinyint/bigint/bit/decimal(p,s)/numeric/money/float/real/[n]char/[n]varchar(n|max)/
//    [n]text/datetime/smalldatetime/date/uniqueidentifier/varbinary/image; IDENTITY(seed,1); NULL/NOT NULL;
//    DEFAULT constant|getdate()|newid()|expr; PRIMARY KEY/UNIQUE/CHECK (column or [CONSTRAINT x] table constraint).
//    CLUSTERED, WITH (...), ON [PRIMARY], TEXTIMAGE_ON, COLLATE and FOREIGN KEY/REFERENCES are accepted (FKs not enforced).
//  - ALTER TABLE ADD column | ADD [CONSTRAINT x] DEFAULT v FOR col | ADD PRIMARY KEY/UNIQUE (a unique index) | DROP COLUMN;
//    CREATE [UNIQUE] INDEX, CREATE VIEW, DROP TABLE/VIEW/INDEX/PROCEDURE/FUNCTION [IF EXISTS], TRUNCATE TABLE,
//    #temp tables, SELECT ... INTO, SET IDENTITY_INSERT (explicit identity values are always allowed);
//    CREATE SYNONYM name FOR table (kept in __tsql_objects; queries and DML on the name use the table).
//  - SELECT [DISTINCT] [TOP n|(expr)] with INNER/LEFT/RIGHT/FULL/CROSS and comma joins, derived tables, subqueries,
//    IN/EXISTS/BETWEEN/LIKE, CASE, GROUP BY/HAVING, UNION [ALL]/EXCEPT/INTERSECT, ROW_NUMBER()/RANK() OVER (...),
//    WITH cte, OFFSET/FETCH; INSERT VALUES/SELECT; UPDATE and DELETE, also with FROM/JOIN; WITH (NOLOCK) is ignored.
//  - Functions: ISNULL COALESCE NULLIF IIF CAST CONVERT(type, x[, style]) LEN DATALENGTH SUBSTRING LEFT RIGHT CHARINDEX
//    PATINDEX REPLACE STUFF REPLICATE SPACE REVERSE LTRIM RTRIM UPPER LOWER STR CHAR ASCII CONCAT GETDATE GETUTCDATE
//    DATEADD DATEDIFF DATEPART DATENAME YEAR MONTH DAY EOMONTH ISNUMERIC ISDATE ROUND FLOOR CEILING ABS POWER SQRT
//    NEWID SCOPE_IDENTITY @@IDENTITY @@ROWCOUNT @@TRANCOUNT OBJECT_ID COUNT SUM AVG MIN MAX STRING_AGG ERROR_MESSAGE;
//    catalog views sys.objects/sysobjects/sys.tables/sys.columns, INFORMATION_SCHEMA.TABLES/COLUMNS/ROUTINES.
//    + concatenates strings and adds numbers; text columns compare case-insensitively.
//  - CREATE [OR ALTER] PROCEDURE p @a type [= default] [OUTPUT], ... AS ...; CREATE FUNCTION f(@a type, ...) RETURNS
//    scalar-type AS BEGIN ... RETURN expr END, usable in queries as dbo.f(x). In bodies and batches: DECLARE, SET,
//    SELECT @v = ... (also @s = @s + col), IF/ELSE, WHILE/BREAK/CONTINUE, BEGIN/END, BEGIN TRY/CATCH, EXEC p @a = x,
//    EXEC(@sql), EXEC sp_executesql, RETURN [n], RAISERROR(msg, sev, state, args), THROW, PRINT,
//    BEGIN TRAN/COMMIT/ROLLBACK/SAVE TRAN. Definitions live in the table __tsql_objects of the store.
//  - SET NOCOUNT/ANSI_*/XACT_ABORT/TRANSACTION ISOLATION LEVEL, USE, GO: accepted, no effect (row counts always sent).
//  Not supported: table variables, cursors, triggers, table-valued functions, MERGE, OUTPUT, APPLY, PIVOT, FOR XML,
//  values of OUTPUT parameters. Differences: datetimes are stored as 'yyyy-MM-dd HH:mm:ss.fff' text, x/0 gives NULL,
//  char(n) is not padded, Chinese sorts by code point, a failing statement ends the batch (not RAISERROR).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

static class Program
{
    static int Main(string[] args)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        int port = 14330;
        string data = null, schema = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--port": port = int.Parse(args[i + 1]); break;
                case "--data": data = args[i + 1]; break;
                case "--schema": schema = args[i + 1]; break;
                default: return Usage();
            }
        }
        if (data == null) return Usage();
        if (schema != null && !Directory.Exists(schema))
        {
            Console.Error.WriteLine($"SqlServer stand-in: schema directory {schema} does not exist");
            return 2;
        }
        data = Path.GetFullPath(data);
        Directory.CreateDirectory(Path.GetDirectoryName(data));

        if (!Initialize(data, schema)) return 1;

        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SqlServer stand-in listening on 127.0.0.1:{port}");
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => new TdsConnection(client, data).Run()) { IsBackground = true }.Start();
        }
    }

    static int Usage()
    {
        Console.Error.WriteLine("usage: SqlServer --port 14330 --data <file.sqlite> [--schema <dir of *.sql>]");
        return 2;
    }

    /// <summary>Runs the schema scripts when the store has no tables yet. A failing script leaves no store behind.</summary>
    static bool Initialize(string data, string schema)
    {
        using (var session = new Session(data, 50))
        {
            long tables = (long)session.Db.Scalar("SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%' AND name <> '__tsql_objects'");
            long routines = (long)session.Db.Scalar("SELECT count(*) FROM __tsql_objects");
            if (tables > 0 || routines > 0 || schema == null) return true;
            foreach (string file in Directory.GetFiles(schema, "*.sql").OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal))
            {
                string text = File.ReadAllText(file);
                int start = 0, firstLine = 1;
                foreach (Match go in Regex.Matches(text + "\nGO", @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    string batch = text.Substring(start, Math.Min(go.Index, text.Length) - start);
                    int batchLine = firstLine;
                    firstLine += batch.Count(c => c == '\n');
                    start = Math.Min(go.Index + go.Length, text.Length);
                    if (batch.Trim().Length == 0) continue;
                    try { session.ExecuteBatch(batch); }
                    catch (TsqlException e)
                    {
                        int line = batchLine + (e.Line > 0 ? e.Line : session.Line) - 1;
                        Console.Error.WriteLine($"SqlServer stand-in: {Path.GetFileName(file)} line {line}: error {e.Number}: {e.Message}");
                        session.Dispose();
                        foreach (string f in new[] { data, data + "-wal", data + "-shm" }) File.Delete(f);
                        return false;
                    }
                }
            }
        }
        return true;
    }
}
