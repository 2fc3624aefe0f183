// SqlServer stand-in (a stand-in for Microsoft SQL Server, see Program.cs): runs batches, procedures and transactions.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn;

sealed class ResultSet
{
    public string[] Names, Types;       // Types: declared SQL Server type of each column, or null (decided from the values)
    public List<object[]> Rows;
}

/// <summary>Where the interpreter sends what a client should see (implemented by the TDS writer).</summary>
interface IResultSink
{
    int ProcDepth { get; set; }
    void Rows(ResultSet rs);
    void Done(byte curCmd, long count);
    void Message(TsqlException e, bool error, string proc, int line);
    void TransactionChange(byte type, byte[] descriptor);
}

sealed class NullSink : IResultSink
{
    public int ProcDepth { get; set; }
    public void Rows(ResultSet rs) { }
    public void Done(byte curCmd, long count) { }
    public void Message(TsqlException e, bool error, string proc, int line) { if (error) throw e; }
    public void TransactionChange(byte type, byte[] descriptor) { }
}

sealed class QueryResult
{
    public string[] Names, DeclTypes;
    public List<object[]> Rows = new();
    public int Changes;
}

/// <summary>One SQLite connection used through the raw API (declared types, parameters by name, nesting inside functions).</summary>
sealed class SqliteDb : IDisposable
{
    public readonly SqliteConnection Connection;
    public readonly sqlite3 Handle;
    public Exception PendingError;     // thrown inside a SQLite function callback

    public SqliteDb(string path)
    {
        Connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
        Connection.Open();
        Handle = Connection.Handle;
        // A locked database waits at most ten seconds and then fails with error 1222 through
        // MapError, whereas SQL Server waits for locks without limit by default (LOCK_TIMEOUT -1).
        Run("PRAGMA busy_timeout = 10000");
        Run("PRAGMA journal_mode = WAL");
        Run("PRAGMA synchronous = NORMAL");
    }

    public QueryResult Run(string sql, Func<string, object> bind = null)
    {
        PendingError = null;
        int rc = raw.sqlite3_prepare_v2(Handle, sql, out sqlite3_stmt stmt, out string _);
        if (rc != raw.SQLITE_OK) throw Failure(sql);
        using (stmt)
        {
            int count = raw.sqlite3_bind_parameter_count(stmt);
            for (int i = 1; i <= count; i++)
            {
                string name = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
                switch (Values.Norm(bind?.Invoke(name)))
                {
                    case null: raw.sqlite3_bind_null(stmt, i); break;
                    case long l: raw.sqlite3_bind_int64(stmt, i, l); break;
                    case double d: raw.sqlite3_bind_double(stmt, i, d); break;
                    case byte[] b: raw.sqlite3_bind_blob(stmt, i, b); break;
                    case var v: raw.sqlite3_bind_text(stmt, i, Values.ToText(v)); break;
                }
            }
            var r = new QueryResult();
            int n = raw.sqlite3_column_count(stmt);
            if (n > 0)
            {
                r.Names = new string[n];
                r.DeclTypes = new string[n];
                for (int i = 0; i < n; i++)
                {
                    r.Names[i] = raw.sqlite3_column_name(stmt, i).utf8_to_string();
                    r.DeclTypes[i] = raw.sqlite3_column_decltype(stmt, i).utf8_to_string();
                }
            }
            while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
            {
                if (n == 0) continue;
                var row = new object[n];
                for (int i = 0; i < n; i++)
                {
                    row[i] = raw.sqlite3_column_type(stmt, i) switch
                    {
                        raw.SQLITE_INTEGER => raw.sqlite3_column_int64(stmt, i),
                        raw.SQLITE_FLOAT => raw.sqlite3_column_double(stmt, i),
                        raw.SQLITE_TEXT => raw.sqlite3_column_text(stmt, i).utf8_to_string(),
                        raw.SQLITE_BLOB => raw.sqlite3_column_blob(stmt, i).ToArray(),
                        _ => null,
                    };
                }
                r.Rows.Add(row);
            }
            if (rc != raw.SQLITE_DONE) throw Failure(sql);
            r.Changes = raw.sqlite3_changes(Handle);
            return r;
        }
    }

    public object Scalar(string sql, Func<string, object> bind = null)
    {
        var r = Run(sql, bind);
        return r.Rows.Count > 0 ? r.Rows[0][0] : null;
    }

    Exception Failure(string sql)
    {
        if (PendingError != null) { var e = PendingError; PendingError = null; return e; }
        string msg = raw.sqlite3_errmsg(Handle).utf8_to_string();
        return MapError(msg);
    }

    static TsqlException MapError(string msg)
    {
        Match m;
        if ((m = Regex.Match(msg, @"^no such table: (?:\w+\.)?(.+)$")).Success) return new(208, $"Invalid object name '{m.Groups[1].Value}'.");
        if ((m = Regex.Match(msg, @"^no such column: (.+)$")).Success) return new(207, $"Invalid column name '{m.Groups[1].Value.Trim('[', ']')}'.");
        if ((m = Regex.Match(msg, @"^table (\S+) has no column named (.+)$")).Success) return new(207, $"Invalid column name '{m.Groups[2].Value}'.");
        // The message omits the constraint name and the duplicate key value that SQL Server's 2627
        // message reports.
        if ((m = Regex.Match(msg, @"^UNIQUE constraint failed: ([^.]+)\.(.+)$")).Success)
            return new(2627, $"Violation of PRIMARY KEY or UNIQUE KEY constraint on ({m.Groups[2].Value}). Cannot insert duplicate key in object 'dbo.{m.Groups[1].Value}'.", 14);
        if ((m = Regex.Match(msg, @"^NOT NULL constraint failed: ([^.]+)\.(.+)$")).Success)
            return new(515, $"Cannot insert the value NULL into column '{m.Groups[2].Value}', table '{m.Groups[1].Value}'; column does not allow nulls.");
        if ((m = Regex.Match(msg, @"^(?:table|view|index) (\S+) already exists$")).Success) return new(2714, $"There is already an object named '{m.Groups[1].Value.Trim('[', ']', '"')}' in the database.");
        if ((m = Regex.Match(msg, @"^near ""(.*)"": syntax error$")).Success) return new(102, $"Incorrect syntax near '{m.Groups[1].Value}'.");
        if ((m = Regex.Match(msg, @"^no such function: (.+)$")).Success) return new(195, $"'{m.Groups[1].Value}' is not a recognized built-in function name.");
        if ((m = Regex.Match(msg, @"^ambiguous column name: (.+)$")).Success) return new(209, $"Ambiguous column name '{m.Groups[1].Value}'.");
        if (msg.StartsWith("CHECK constraint failed")) return new(547, "The statement conflicted with a CHECK constraint: " + msg);
        if (msg == "interrupted") return new(3617, "The query was cancelled.", 11);
        if (msg.Contains("database is locked") || msg.Contains("database table is locked")) return new(1222, "Lock request time out period exceeded (" + msg + ").");
        return new(50000, msg);
    }

    public void Dispose() => Connection.Dispose();
}

sealed class Variable
{
    public SqlType Type;
    public object Value;
}

sealed class Scope
{
    public readonly Dictionary<string, Variable> Vars = new(StringComparer.OrdinalIgnoreCase);
    public string Proc = "";
    public int Depth;
    public object ReturnValue;
    public bool InTry;
}

enum Flow { Normal, Break, Continue, Return }

/// <summary>A client connection's state: its SQLite connection, transaction and the executing interpreter.</summary>
sealed class Session : IDisposable
{
    public static int FunctionsVersion;                     // bumped whenever a scalar function is created or dropped
    static readonly ConcurrentDictionary<string, Routine> ParsedRoutines = new();
    const string ObjectsTable = "__tsql_objects";

    public readonly SqliteDb Db;
    public readonly int Spid;
    public IResultSink Sink = new NullSink();
    public Func<bool> Cancelled = () => false;        // the client sent an attention (cancel) packet
    readonly delegate_progress progress;
    public int TranCount, RowCount, Line;
    byte[] descriptor = new byte[8];
    readonly HashSet<string> savepoints = new(StringComparer.OrdinalIgnoreCase);
    long transactions;
    int functionsVersion = -1;
    readonly Stack<Variable[]> assignments = new();
    TsqlException caught;
    long schemaVersion = -1;
    Dictionary<string, string> columnTypes;

    public Session(string path, int spid)
    {
        Db = new SqliteDb(path);
        Spid = spid;
        progress = _ => Cancelled() ? 1 : 0;
        raw.sqlite3_progress_handler(Db.Handle, 50000, progress, null);
        Db.Run($"CREATE TABLE IF NOT EXISTS {ObjectsTable} (name TEXT PRIMARY KEY COLLATE NOCASE, type TEXT NOT NULL, source TEXT NOT NULL)");
        foreach (var row in Db.Run($"SELECT name, source FROM {ObjectsTable} WHERE type = 'SN'").Rows) Parser.Synonyms[(string)row[0]] = (string)row[1];
        Functions.Register(Db.Connection);
        var c = Db.Connection;
        c.CreateFunction("tsql_identity", (object[] a) => { long id = raw.sqlite3_last_insert_rowid(Db.Handle); return id == 0 ? null : (object)id; }, false);
        c.CreateFunction("tsql_var", (object[] a) => assignments.Peek()[(int)(long)a[0]].Value, false);
        c.CreateFunction("tsql_assign", (object[] a) => Guard(() =>
        {
            var v = assignments.Peek()[(int)(long)a[0]];
            v.Value = Values.Coerce(a[1], v.Type);
            return null;
        }), false);
        c.CreateFunction("tsql_object_id", (object[] a) => ObjectId(Values.ToText(Values.Norm(a[0])), a.Length > 1 ? Values.ToText(Values.Norm(a[1])) : null), false);
    }

    object Guard(Func<object> f)
    {
        try { return f(); }
        catch (Exception e) { Db.PendingError = e; throw; }
    }

    public void Dispose()
    {
        try { if (TranCount > 0) Db.Run("ROLLBACK"); } catch { }
        Db.Dispose();
    }

    /// <summary>Pooled connection reuse: roll back and forget the previous user's state.</summary>
    public void Reset(bool keepTransaction)
    {
        if (!keepTransaction && (TranCount > 0 || raw.sqlite3_get_autocommit(Db.Handle) == 0))
        {
            try { Db.Run("ROLLBACK"); } catch { }
            TranCount = 0;
        }
        foreach (var row in Db.Run("SELECT name FROM sqlite_temp_master WHERE type = 'table'").Rows)
            Db.Run("DROP TABLE temp." + Parser.Q((string)row[0]));
        savepoints.Clear();
        caught = null;
        RowCount = 0;
    }

    // ---------------------------------------------------------------- transactions

    public void Begin()
    {
        if (TranCount == 0)
        {
            // BEGIN IMMEDIATE takes SQLite's single database-wide write lock at once, so
            // transactions from other sessions run one at a time. SQL Server instead locks rows or
            // pages only as statements touch them.
            Db.Run("BEGIN IMMEDIATE");
            descriptor = BitConverter.GetBytes(((long)Spid << 32) | ++transactions);
            Sink.TransactionChange(8, descriptor);
        }
        TranCount++;
    }

    public void Commit()
    {
        SyncTransaction();
        if (TranCount == 0) throw new TsqlException(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        if (TranCount == 1)
        {
            Db.Run("COMMIT");
            savepoints.Clear();
            Sink.TransactionChange(9, descriptor);
        }
        TranCount--;
    }

    public void Rollback(string savepoint = null)
    {
        SyncTransaction();
        if (TranCount == 0) throw new TsqlException(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        if (savepoint != null && savepoints.Contains(savepoint))
        {
            Db.Run("ROLLBACK TO " + Parser.Q(savepoint));
            return;
        }
        // A name that is not a known savepoint rolls back the whole transaction, while SQL Server
        // raises error 6401 for a name that matches neither a savepoint nor the outermost
        // transaction's name.
        Db.Run("ROLLBACK");
        savepoints.Clear();
        TranCount = 0;
        Sink.TransactionChange(10, descriptor);
    }

    public void Save(string name)
    {
        if (TranCount == 0) throw new TsqlException(628, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
        Db.Run("SAVEPOINT " + Parser.Q(name ?? "sp"));
        savepoints.Add(name ?? "sp");
    }

    /// <summary>SQLite may end a transaction by itself (e.g. after some errors): tell the client.</summary>
    public void SyncTransaction()
    {
        if (TranCount > 0 && raw.sqlite3_get_autocommit(Db.Handle) != 0)
        {
            TranCount = 0;
            Sink.TransactionChange(10, descriptor);
        }
    }

    // ---------------------------------------------------------------- entry points

    public void ExecuteBatch(string text)
    {
        EnsureFunctions();
        var stmts = new Parser(text).ParseBatch();
        Run(stmts, new Scope());
    }

    /// <summary>An RPC call: sp_executesql or a stored procedure. Returns the procedure's return status.</summary>
    public int ExecuteRpc(string name, List<(string Name, object Value, bool Output)> args)
    {
        EnsureFunctions();
        var scope = new Scope();
        Sink.ProcDepth++;
        try
        {
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                ExecuteSql(args, scope);
                return 0;
            }
            return CallProcedure(Functions.ObjectName(name), args, scope);
        }
        finally { Sink.ProcDepth--; }
    }

    void ExecuteSql(List<(string Name, object Value, bool Output)> args, Scope caller)
    {
        if (args.Count == 0) throw new TsqlException(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
        string text = Values.ToText(args[0].Value) ?? "";
        string decl = args.Count > 1 && args[1].Name is null or "@params" ? Values.ToText(args[1].Value) : null;
        var scope = new Scope { Proc = caller.Proc, Depth = caller.Depth + 1 };
        var declared = new List<(string name, SqlType type)>();
        if (!string.IsNullOrWhiteSpace(decl))
        {
            var p = new Parser("CREATE PROCEDURE x " + decl + " AS RETURN").Routine();
            foreach (var prm in p.Params) { declared.Add((prm.Name, prm.Type)); scope.Vars[prm.Name] = new Variable { Type = prm.Type }; }
        }
        int positional = 0;
        foreach (var a in args.Skip(decl == null ? 1 : 2))
        {
            string key = a.Name != null ? Parser.ParamName(a.Name) : positional < declared.Count ? declared[positional++].name : null;
            if (key == null) throw new TsqlException(8178, "The parameterized query expects more parameters than were supplied.");
            if (!scope.Vars.TryGetValue(key, out var v)) scope.Vars[key] = v = new Variable();
            v.Value = Values.Coerce(a.Value, v.Type, truncate: false);
        }
        var stmts = new Parser(text).ParseBatch();
        Run(stmts, scope);
    }

    // ---------------------------------------------------------------- routines

    Routine LoadRoutine(string name, string kind)
    {
        var r = Db.Run($"SELECT type, source FROM {ObjectsTable} WHERE name = @n", n => name);
        if (r.Rows.Count == 0 || (string)r.Rows[0][0] != kind)
            throw kind == "P" ? new TsqlException(2812, $"Could not find stored procedure '{name}'.") : new TsqlException(4121, $"Cannot find either column \"dbo\" or the user-defined function or aggregate \"dbo.{name}\", or the name is ambiguous.");
        string source = (string)r.Rows[0][1];
        return ParsedRoutines.GetOrAdd(source, s => new Parser(s).Routine());
    }

    void EnsureFunctions()
    {
        int version = Volatile.Read(ref FunctionsVersion);
        if (version == functionsVersion) return;
        foreach (var row in Db.Run($"SELECT name FROM {ObjectsTable} WHERE type = 'FN'").Rows)
        {
            string name = (string)row[0];
            Db.Connection.CreateFunction(name, (object[] a) => Guard(() => CallFunction(name, a)), false);
        }
        functionsVersion = version;
    }

    object CallFunction(string name, object[] args)
    {
        var r = LoadRoutine(name, "FN");
        var scope = new Scope { Proc = r.Name, Depth = 1 };
        for (int i = 0; i < r.Params.Count; i++)
        {
            var p = r.Params[i];
            // Missing function arguments fall back to the default or NULL here, while SQL Server
            // requires every argument, with the DEFAULT keyword standing for a default, and
            // otherwise reports an insufficient number of arguments.
            object v = i < args.Length ? Values.Norm(args[i]) : p.Default != null ? Eval(p.Default, scope) : null;
            scope.Vars[p.Name] = new Variable { Type = p.Type, Value = Values.Coerce(v, p.Type) };
        }
        var sink = Sink;
        int line = Line, rowCount = RowCount;
        Sink = new NullSink();
        try { Run(r.Body, scope); }
        finally { Sink = sink; Line = line; RowCount = rowCount; }
        return Values.Coerce(scope.ReturnValue, r.Returns);
    }

    int CallProcedure(string name, List<(string Name, object Value, bool Output)> args, Scope caller)
    {
        // Extended-property procedures do nothing and report success, whereas SQL Server stores
        // the property.
        if (name.StartsWith("sp_", StringComparison.OrdinalIgnoreCase) && name.Contains("extendedproperty", StringComparison.OrdinalIgnoreCase)) return 0;
        var r = LoadRoutine(name, "P");
        if (caller.Depth >= 32) throw new TsqlException(217, "Maximum stored procedure, function, trigger, or view nesting level exceeded (limit 32).");
        var scope = new Scope { Proc = r.Name, Depth = caller.Depth + 1 };
        var given = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        int positional = 0;
        foreach (var a in args)
        {
            if (a.Name == null)
            {
                if (positional >= r.Params.Count) throw new TsqlException(8144, $"Procedure or function {r.Name} has too many arguments specified.");
                given[r.Params[positional++].Name] = a.Value;
            }
            else
            {
                string key = Parser.ParamName(a.Name);
                if (!r.Params.Any(p => p.Name == key)) throw new TsqlException(8145, $"{a.Name} is not a parameter for procedure {r.Name}.");
                given[key] = a.Value;
            }
        }
        foreach (var p in r.Params)
        {
            // A parameter with no argument and no default gets NULL here, whereas SQL Server fails
            // with error 201 because the parameter was not supplied. The OUTPUT flags are never
            // read, so output values are not copied back to the caller as SQL Server does.
            object v = given.TryGetValue(p.Name, out var g) && g is not DefaultValue ? g : p.Default != null ? Eval(p.Default, scope) : null;
            scope.Vars[p.Name] = new Variable { Type = p.Type, Value = Values.Coerce(v, p.Type) };
        }
        Sink.ProcDepth++;
        try { Run(r.Body, scope); }
        finally { Sink.ProcDepth--; }
        return scope.ReturnValue == null ? 0 : (int)(long)Values.ToInt(scope.ReturnValue);
    }

    /// <summary>Marks an EXEC argument given as DEFAULT.</summary>
    sealed class DefaultValue { public static readonly DefaultValue Instance = new(); }

    object ObjectId(string name, string type)
    {
        if (name == null) return null;
        string n = Functions.ObjectName(name);
        type = type?.Trim().ToUpperInvariant();
        string[] kinds = type switch { "U" => new[] { "table" }, "V" => new[] { "view" }, null or "" => new[] { "table", "view" }, _ => Array.Empty<string>() };
        foreach (string master in new[] { "sqlite_master", "sqlite_temp_master" })
            foreach (var row in Db.Run($"SELECT type, rowid FROM {master} WHERE name = @n COLLATE NOCASE", _ => n).Rows)
                if (kinds.Contains((string)row[0])) return (master == "sqlite_master" ? 1000 : 500000) + (long)row[1];
        var r = Db.Run($"SELECT type, rowid FROM {ObjectsTable} WHERE name = @n", _ => n);
        if (r.Rows.Count > 0 && (type is null or "" || type == (string)r.Rows[0][0] || (type is "FN" or "IF" or "TF" && (string)r.Rows[0][0] == "FN")))
            return 900000 + (long)r.Rows[0][1];
        return null;
    }

    // ---------------------------------------------------------------- statements

    Flow Run(List<Stmt> stmts, Scope scope)
    {
        foreach (var s in stmts)
        {
            var f = Run(s, scope);
            if (f != Flow.Normal) return f;
        }
        return Flow.Normal;
    }

    Flow Run(Stmt stmt, Scope scope)
    {
        Line = stmt.Line;
        switch (stmt)
        {
            case SqlStmt s: RunSql(s, scope); break;
            case BlockStmt b: return Run(b.Body, scope);
            case DeclareStmt d:
                foreach (var (name, type, init) in d.Vars)
                    scope.Vars[name] = new Variable { Type = type, Value = init == null ? null : Values.Coerce(Eval(init, scope), type) };
                break;
            case SetStmt s:
            {
                var v = Var(scope, s.Var);
                v.Value = Values.Coerce(Eval(s.Value, scope), v.Type);
                break;
            }
            case IfStmt s:
                if (Condition(s.Cond, scope)) return Run(s.Then, scope);
                if (s.Else != null) return Run(s.Else, scope);
                break;
            case WhileStmt s:
                while (Condition(s.Cond, scope))
                {
                    if (Cancelled()) throw new TsqlException(3617, "The query was cancelled.", 11);
                    var f = Run(s.Body, scope);
                    if (f == Flow.Break) break;
                    if (f == Flow.Return) return f;
                }
                break;
            case BreakStmt s: return s.Continue ? Flow.Continue : Flow.Break;
            case ReturnStmt s:
                if (s.Value != null) scope.ReturnValue = Eval(s.Value, scope);
                return Flow.Return;
            case TryStmt s:
            {
                bool inTry = scope.InTry;
                scope.InTry = true;
                try { return Run(s.Try, scope); }
                catch (TsqlException e)
                {
                    scope.InTry = inTry;
                    SyncTransaction();
                    var saved = caught;
                    caught = e;
                    try { return Run(s.Catch, scope); }
                    finally { caught = saved; }
                }
                finally { scope.InTry = inTry; }
            }
            case PrintStmt s:
                Sink.Message(new TsqlException(0, Values.ToText(Eval(s.Value, scope)) ?? "", 0), false, scope.Proc, stmt.Line);
                break;
            case RaiseStmt s: Raise(s, scope); break;
            case TranStmt s:
                switch (s.Kind)
                {
                    case "BEGIN": Begin(); break;
                    case "COMMIT": Commit(); break;
                    case "ROLLBACK": Rollback(s.Name); break;
                    case "SAVE": Save(s.Name); break;
                }
                break;
            case ExecStmt s: Exec(s, scope); break;
            case RoutineStmt s: DefineRoutine(s); break;
            case DropRoutineStmt s:
                foreach (string name in s.Names)
                {
                    var r = Db.Run($"DELETE FROM {ObjectsTable} WHERE name = @n AND type = @t", p => p == "@n" ? name : s.Kind);
                    if (r.Changes == 0 && !s.IfExists)
                        throw new TsqlException(3701, $"Cannot drop the {(s.Kind == "P" ? "procedure" : "function")} '{name}', because it does not exist or you do not have permission.", 11);
                    if (s.Kind == "FN") Interlocked.Increment(ref FunctionsVersion);
                }
                break;
            case AlterDefaultStmt s: SetColumnDefault(s); break;
            case NoopStmt: break;
        }
        return Flow.Normal;
    }

    void RunSql(SqlStmt s, Scope scope)
    {
        if (s.AssignVars != null)
        {
            assignments.Push(s.AssignVars.Select(v => Var(scope, v)).ToArray());
            try { RowCount = Db.Run(s.Sql, p => Bind(p, scope)).Rows.Count; }
            finally { assignments.Pop(); }
            return;
        }
        QueryResult r;
        try { r = Db.Run(s.Sql, p => Bind(p, scope)); }
        catch (TsqlException) { SyncTransaction(); throw; }
        if (r.Names != null)
        {
            RowCount = r.Rows.Count;
            Sink.Rows(MakeResultSet(r, s.Hints));
            Sink.Done(Parser.CmdSelect, r.Rows.Count);
        }
        else if (s.CurCmd is Parser.CmdInsert or Parser.CmdUpdate or Parser.CmdDelete)
        {
            RowCount = r.Changes;
            Sink.Done(s.CurCmd, r.Changes);
        }
        else RowCount = 0;
    }

    object Bind(string name, Scope scope)
    {
        switch (name)
        {
            case "@__rowcount": return (long)RowCount;
            case "@__trancount": return (long)TranCount;
            case "@__spid": return (long)Spid;
            // @@ERROR reads the error being handled in a CATCH block and gives 0 elsewhere. SQL
            // Server sets it after every statement, including right after an error outside TRY,
            // and resets it to 0 on the next successful statement.
            case "@__error": return caught == null ? 0L : (long)caught.Number;
            case "@__errmsg": return caught?.Message;
            case "@__errnum": return caught == null ? null : (long)caught.Number;
            case "@__errsev": return caught == null ? null : (long)caught.Severity;
            case "@__errstate": return caught == null ? null : (long)caught.State;
            // ERROR_LINE gives the line of the statement now running in the CATCH block, not the
            // line where the error arose, as SQL Server reports.
            case "@__errline": return caught == null ? null : (long)Line;
            case "@__errproc": return caught == null ? null : scope.Proc;
        }
        return Var(scope, name).Value;
    }

    static Variable Var(Scope scope, string name) =>
        scope.Vars.TryGetValue(name, out var v) ? v : throw new TsqlException(137, $"Must declare the scalar variable \"{name}\".", 15);

    static readonly Regex Simple = new(@"^(?:(-?\d+)|(-?\d+\.\d+)|'((?:[^']|'')*)'|(@[a-z0-9_]+)|NULL)$", RegexOptions.Compiled);

    object Eval(string expr, Scope scope)
    {
        var m = Simple.Match(expr);
        if (m.Success && !expr.StartsWith("@__"))
        {
            if (m.Groups[1].Success && long.TryParse(m.Groups[1].Value, out long l)) return l;
            if (m.Groups[3].Success) return m.Groups[3].Value.Replace("''", "'");
            if (m.Groups[4].Success) return Var(scope, m.Groups[4].Value).Value;
            if (expr == "NULL") return null;
        }
        try { return Db.Scalar("SELECT " + expr, p => Bind(p, scope)); }
        catch (TsqlException) { SyncTransaction(); throw; }
    }

    bool Condition(string cond, Scope scope) => Eval($"CASE WHEN {cond} THEN 1 ELSE 0 END", scope) is long l && l == 1;

    void Raise(RaiseStmt s, Scope scope)
    {
        if (s.Throw)
        {
            if (s.Number == null) throw caught ?? new TsqlException(10704, "To rethrow an error, a THROW statement must be used inside a CATCH block.");
            // THROW accepts any error number here, while SQL Server requires 50000 or above and
            // otherwise raises error 35100.
            throw new TsqlException((int)(long)Values.ToInt(Eval(s.Number, scope)), Values.ToText(Eval(s.Message, scope)), 16, (int)(long)Values.ToInt(Eval(s.State, scope)));
        }
        object msg = Eval(s.Message, scope);
        int severity = (int)(long)(Values.ToInt(Eval(s.Severity, scope)) ?? 16L);
        int state = (int)(long)(Values.ToInt(Eval(s.State, scope)) ?? 1L);
        // A numeric message id yields the fixed text 'Error N.' here. SQL Server looks the id up
        // in sys.messages and reports error 18054 when no such message exists.
        int number = msg is long n ? (int)n : 50000;
        string text = msg is long ? $"Error {number}." : Format(Values.ToText(msg) ?? "", s.Args.Select(a => Eval(a, scope)).ToList());
        var e = new TsqlException(number, text, severity, state);
        if (severity < 11) { Sink.Message(e, false, scope.Proc, Line); return; }
        if (scope.InTry || severity >= 20) throw e;
        Sink.Message(e, true, scope.Proc, Line);
    }

    static string Format(string msg, List<object> args)
    {
        int i = 0;
        // Width, precision and flags in the RAISERROR format are matched but ignored, so '%5d'
        // prints the value unpadded, unlike SQL Server.
        return Regex.Replace(msg, @"%[-+ 0#]*(\d+|\*)?(\.\d+)?(?:h|l|I64)?([dDiIuUsSoxX%])", m =>
        {
            if (m.Value == "%%") return "%";
            return i < args.Count ? Values.ToText(args[i++]) ?? "(null)" : "(null)";
        });
    }

    void Exec(ExecStmt s, Scope scope)
    {
        if (s.Dynamic != null)
        {
            string text = Values.ToText(Eval(s.Dynamic, scope)) ?? "";
            var stmts = new Parser(text).ParseBatch();
            Run(stmts, new Scope { Proc = scope.Proc, Depth = scope.Depth + 1, InTry = scope.InTry });
            return;
        }
        var args = s.Args.Select(a => (a.Name, a.Value == null ? (object)DefaultValue.Instance : Eval(a.Value, scope), a.Output)).ToList();
        if (s.Proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            ExecuteSql(args, scope);
            return;
        }
        int status = CallProcedure(s.Proc, args, scope);
        if (s.ResultVar != null)
        {
            var v = Var(scope, s.ResultVar);
            v.Value = Values.Coerce((long)status, v.Type);
        }
    }

    void DefineRoutine(RoutineStmt s)
    {
        var existing = Db.Run($"SELECT type FROM {ObjectsTable} WHERE name = @n", _ => s.Name);
        if (existing.Rows.Count > 0 && !s.Alter)
            throw new TsqlException(2714, $"There is already an object named '{s.Name}' in the database.");
        if (existing.Rows.Count == 0 && s.Alter && !s.Create)
            throw new TsqlException(208, $"Invalid object name '{s.Name}'.");
        Db.Run($"INSERT OR REPLACE INTO {ObjectsTable} (name, type, source) VALUES (@n, @t, @s)",
            p => p switch { "@n" => s.Name, "@t" => s.Kind, _ => s.Source });
        if (s.Kind == "SN") Parser.Synonyms[s.Name] = s.Source;
        if (s.Kind == "FN")
        {
            Interlocked.Increment(ref FunctionsVersion);
            EnsureFunctions();
        }
    }

    /// <summary>ALTER TABLE ADD DEFAULT: SQLite documents editing the stored CREATE TABLE text for changing defaults.</summary>
    void SetColumnDefault(AlterDefaultStmt s)
    {
        string sql = Db.Scalar("SELECT sql FROM sqlite_master WHERE type = 'table' AND name = @t COLLATE NOCASE", _ => s.Table) as string
            ?? throw new TsqlException(4902, $"Cannot find the object \"{s.Table}\" because it does not exist or you do not have permissions.");
        string changed = Parser.WithColumnDefault(sql, s.Column, s.Default) ?? throw new TsqlException(1752, $"Column '{s.Column}' in table '{s.Table}' is invalid for creating a default constraint.");
        bool own = TranCount == 0;
        if (own) Db.Run("BEGIN IMMEDIATE");
        try
        {
            long version = (long)Db.Scalar("PRAGMA schema_version");
            Db.Run("PRAGMA writable_schema = ON");
            Db.Run("UPDATE sqlite_master SET sql = @s WHERE type = 'table' AND name = @t COLLATE NOCASE", p => p == "@s" ? changed : s.Table);
            Db.Run($"PRAGMA schema_version = {version + 1}");
            Db.Run("PRAGMA writable_schema = OFF");
            if (own) Db.Run("COMMIT");
        }
        catch
        {
            Db.Run("PRAGMA writable_schema = OFF");
            if (own) Db.Run("ROLLBACK");
            throw;
        }
    }

    // ---------------------------------------------------------------- result column types

    ResultSet MakeResultSet(QueryResult r, Dictionary<string, string> hints)
    {
        var rs = new ResultSet { Names = new string[r.Names.Length], Types = new string[r.Names.Length], Rows = r.Rows };
        for (int i = 0; i < r.Names.Length; i++)
        {
            string name = r.Names[i];
            rs.Names[i] = name.StartsWith("__expr") ? "" : name;
            string type = r.DeclTypes[i];
            if (type == null && hints != null && hints.TryGetValue(name, out string hint)) type = ResolveHint(hint);
            rs.Types[i] = type;
        }
        return rs;
    }

    string ResolveHint(string hint)
    {
        if (!hint.StartsWith("col:")) return hint;
        var parts = hint.Split(':', 3);
        long version = (long)Db.Scalar("PRAGMA schema_version");
        if (version != schemaVersion || columnTypes == null)
        {
            columnTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var row in Db.Run("SELECT p.name, p.type FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type = 'table'").Rows)
            {
                string col = (string)row[0], type = ((string)row[1]).ToLowerInvariant();
                if (type == "integer") type = "int";
                columnTypes[col] = columnTypes.TryGetValue(col, out string t) && t != type ? "" : type;
            }
            schemaVersion = version;
        }
        if (!columnTypes.TryGetValue(parts[2], out string colType) || colType == "") return null;
        var st = SqlType.Parse(colType);
        if (parts[1] == "SUM" && st.IsDecimal) return $"decimal(38,{(st.Name is "money" or "smallmoney" ? 4 : Math.Max(st.Scale, 0))})";
        if (parts[1] is "SUM" or "AVG" && st.Name is "tinyint" or "smallint" or "bit") return "int";
        return colType;
    }
}
