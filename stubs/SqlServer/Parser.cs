// SqlServer stand-in (a stand-in for Microsoft SQL Server, see Program.cs): parses procedural T-SQL.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServerStandIn;

// Procedural T-SQL statements; expressions inside them are already SQLite SQL (see Translator.cs).
abstract class Stmt { public int Line; }

/// <summary>One SQLite statement: a query, DML or DDL.</summary>
sealed class SqlStmt : Stmt
{
    public string Sql;
    public byte CurCmd;                 // 0: no DONE token (DDL)
    public Dictionary<string, string> Hints;
    public string[] AssignVars;         // SELECT @a = ..., @b = ...: slot i assigns AssignVars[i]
}

sealed class DeclareStmt : Stmt { public List<(string Name, SqlType Type, string Init)> Vars = new(); }
sealed class SetStmt : Stmt { public string Var, Value; }
sealed class IfStmt : Stmt { public string Cond; public Stmt Then, Else; }
sealed class WhileStmt : Stmt { public string Cond; public Stmt Body; }
sealed class BlockStmt : Stmt { public List<Stmt> Body = new(); }
sealed class TryStmt : Stmt { public BlockStmt Try, Catch; }
sealed class ReturnStmt : Stmt { public string Value; }
sealed class BreakStmt : Stmt { public bool Continue; }
sealed class PrintStmt : Stmt { public string Value; }
sealed class RaiseStmt : Stmt { public string Message, Severity, State, Number; public List<string> Args = new(); public bool Throw; }
sealed class TranStmt : Stmt { public string Kind, Name; }   // BEGIN, COMMIT, ROLLBACK, SAVE
sealed class NoopStmt : Stmt { }
sealed class AlterDefaultStmt : Stmt { public string Table, Column, Default; }

sealed class ExecStmt : Stmt
{
    public string Dynamic;              // EXEC (expr)
    public string Proc;                 // EXEC name ...
    public string ResultVar;            // EXEC @r = name ...
    public List<(string Name, string Value, bool Output)> Args = new();   // Value null = DEFAULT
}

sealed class RoutineStmt : Stmt { public string Name, Kind, Source; public bool Create, Alter; }   // Kind: P, FN or SN (synonym, Source: its table)
sealed class DropRoutineStmt : Stmt { public List<string> Names = new(); public string Kind; public bool IfExists; }

/// <summary>A parsed stored procedure or scalar function.</summary>
sealed class Routine
{
    public string Name, Kind;
    public List<(string Name, SqlType Type, string Default, bool Output)> Params = new();
    public SqlType Returns;
    public List<Stmt> Body;
}

sealed partial class Parser
{
    static readonly HashSet<string> StatementWords = new(StringComparer.OrdinalIgnoreCase)
    {
        "SELECT","INSERT","UPDATE","DELETE","DECLARE","SET","IF","ELSE","WHILE","BEGIN","END","RETURN","BREAK","CONTINUE",
        "EXEC","EXECUTE","PRINT","RAISERROR","THROW","COMMIT","ROLLBACK","SAVE","CREATE","ALTER","DROP","TRUNCATE","GO","USE",
        "WITH","GOTO","WAITFOR","MERGE","GRANT","DENY","REVOKE","DBCC","CHECKPOINT",
    };

    bool IsStatementStart() => Cur.Kind == TokenKind.Ident && StatementWords.Contains(Cur.Text);

    public List<Stmt> ParseBatch()
    {
        var list = new List<Stmt>();
        while (!AtEnd)
        {
            if (AcceptOp(";")) continue;
            list.Add(Statement(list.Count == 0));
        }
        return list;
    }

    Stmt Statement(bool first = false)
    {
        int line = Cur.Line;
        Hints = new(StringComparer.OrdinalIgnoreCase);
        Stmt s = StatementCore(first);
        s.Line = line;
        return s;
    }

    SqlStmt Sql(string sql, byte cmd) => new() { Sql = sql, CurCmd = cmd, Hints = Hints };

    Stmt Many(List<string> sqls) => new BlockStmt { Body = sqls.Select(s => (Stmt)Sql(s, 0)).ToList() };

    Stmt StatementCore(bool first)
    {
        if (Op("(")) return SelectStatement();
        if (Cur.Kind != TokenKind.Ident) throw Syntax();
        switch (Cur.Text.ToUpperInvariant())
        {
            case "SELECT": case "WITH": return SelectStatement();
            case "INSERT": return Sql(Insert(), CmdInsert);
            case "UPDATE": return Sql(Update(), CmdUpdate);
            case "DELETE": return Sql(Delete(), CmdDelete);
            case "TRUNCATE":
            {
                pos++;
                ExpectKw("TABLE");
                string t = ObjectName();
                return Many(new List<string> { $"DELETE FROM {Q(t)}", $"DELETE FROM sqlite_sequence WHERE name = {Lit(t)} COLLATE NOCASE" });
            }
            case "DECLARE": return Declare();
            case "SET": return Set();
            case "IF":
            {
                pos++;
                var s = new IfStmt { Cond = Expr() };
                s.Then = Statement();
                int save = pos;
                while (AcceptOp(";")) { }
                if (AcceptKw("ELSE")) s.Else = Statement();
                else pos = save;
                return s;
            }
            case "WHILE":
            {
                pos++;
                var s = new WhileStmt { Cond = Expr() };
                s.Body = Statement();
                return s;
            }
            case "BEGIN": return Begin();
            case "RETURN":
            {
                pos++;
                var s = new ReturnStmt();
                if (!AtEnd && !Op(";") && !(IsStatementStart() && !Kw("SELECT") && !Kw("WITH"))) s.Value = Expr();
                return s;
            }
            case "BREAK": pos++; return new BreakStmt();
            case "CONTINUE": pos++; return new BreakStmt { Continue = true };
            case "EXEC": case "EXECUTE": pos++; return Exec();
            case "PRINT": pos++; return new PrintStmt { Value = Expr() };
            case "RAISERROR": return Raiserror();
            case "THROW":
            {
                pos++;
                var s = new RaiseStmt { Throw = true };
                if (!AtEnd && !Op(";") && !IsStatementStart())
                {
                    s.Number = Expr(); ExpectOp(",");
                    s.Message = Expr(); ExpectOp(",");
                    s.State = Expr();
                }
                return s;
            }
            case "COMMIT": case "ROLLBACK": case "SAVE":
            {
                var s = new TranStmt { Kind = tokens[pos++].Text.ToUpperInvariant() };
                if (!AcceptKw("TRAN") && !AcceptKw("TRANSACTION")) AcceptKw("WORK");
                if (Cur.Kind is TokenKind.Ident or TokenKind.QuotedIdent or TokenKind.Variable && !IsStatementStart()) s.Name = tokens[pos++].Text;
                return s;
            }
            case "CREATE": case "ALTER": return CreateOrAlter();
            case "DROP": return Drop();
            // USE only consumes the database name and does not switch databases, unlike SQL
            // Server.
            case "USE": pos++; ObjectName(); return new NoopStmt();
            case "GO": pos++; return new NoopStmt();
            // Permission and maintenance commands are skipped token by token up to the next
            // statement, so they have no effect here.
            case "GRANT": case "DENY": case "REVOKE": case "DBCC": case "CHECKPOINT":
                pos++;
                while (!AtEnd && !Op(";") && !IsStatementStart()) pos++;
                return new NoopStmt();
        }
        if (first && Cur.IsName) return Exec();   // a procedure name alone as the first statement of a batch
        throw Syntax();
    }

    Stmt SelectStatement()
    {
        // SELECT @a = expr, @b = expr ...: each assignment runs per row through tsql_assign(slot, value)
        var vars = new List<string>();
        if (Kw("SELECT"))
        {
            int depth = 0;
            for (int i = pos; tokens[i].Kind != TokenKind.End; i++)
            {
                Token t = tokens[i];
                if (t.IsOp("(")) depth++;
                else if (t.IsOp(")")) depth--;
                else if (depth == 0 && i > pos && (t.Is("FROM") || t.Is("WHERE") || t.IsOp(";") || t.Is("INTO") || (StatementWords.Contains(t.Text) && t.Kind == TokenKind.Ident && !t.Is("SET")))) break;
                else if (depth == 0 && t.Kind == TokenKind.Variable && tokens[i + 1].IsOp("=") && (tokens[i - 1].IsOp(",") || tokens[i - 1].Is("SELECT") || tokens[i - 1].Is("DISTINCT") || tokens[i - 1].IsOp(")") || tokens[i - 1].Kind == TokenKind.Number))
                    vars.Add(ParamName(t.Text));
            }
        }
        if (vars.Count > 0) assignSlots = vars.Distinct().Select((v, i) => (v, i)).ToDictionary(x => x.v, x => x.i);
        try
        {
            selectInto = null;
            topOrderBy = assignmentAggregate = false;
            int start = pos;
            string sql = Query();
            if (vars.Count > 0 && topOrderBy && !assignmentAggregate)
            {
                pos = start;
                captured = new List<(string, string)>();
                string inner = Query();
                sql = $"SELECT {string.Join(", ", capturedItems)} FROM ({inner})";
                captured = null;
            }
            if (vars.Count > 0) return new SqlStmt { Sql = sql, CurCmd = 0, AssignVars = assignSlots.OrderBy(x => x.Value).Select(x => x.Key).ToArray() };
            if (selectInto != null)
            {
                string target = selectInto;
                return Sql($"CREATE {(target.StartsWith('#') ? "TEMP " : "")}TABLE {Q(target)} AS {sql}", 0);
            }
            return Sql(sql, CmdSelect);
        }
        finally { assignSlots = null; }
    }

    Stmt Declare()
    {
        ExpectKw("DECLARE");
        var s = new DeclareStmt();
        do
        {
            if (Cur.Kind != TokenKind.Variable) throw Syntax();
            string name = tokens[pos++].Text;
            AcceptKw("AS");
            // Table variables and cursors are rejected here as unsupported, whereas SQL Server
            // accepts both in DECLARE.
            if (Kw("TABLE")) throw Unsupported("table variables");
            if (Kw("CURSOR")) throw Unsupported("cursors");
            var type = TypeName();
            string init = AcceptOp("=") ? Expr() : null;
            s.Vars.Add((ParamName(name), type, init));
        } while (AcceptOp(","));
        return s;
    }

    Stmt Set()
    {
        ExpectKw("SET");
        if (Cur.Kind == TokenKind.Variable)
        {
            string name = ParamName(tokens[pos++].Text);
            string op = Cur.Text;
            if (Cur.Kind != TokenKind.Operator || !(op == "=" || (op.Length == 2 && op[1] == '='))) throw Syntax();
            pos++;
            if (Kw("CURSOR")) throw Unsupported("cursors");
            string e = Expr();
            if (op == "+=") e = $"tsql_add({name}, {e})";
            else if (op != "=") e = $"({name} {op[0]} {e})";
            return new SetStmt { Var = name, Value = e };
        }
        // SET options: NOCOUNT, ANSI_NULLS, XACT_ABORT, TRANSACTION ISOLATION LEVEL ..., IDENTITY_INSERT t ON ...
        if (AcceptKw("TRANSACTION"))
        {
            ExpectKw("ISOLATION"); ExpectKw("LEVEL");
            if (AcceptKw("READ")) { if (!AcceptKw("COMMITTED")) ExpectKw("UNCOMMITTED"); }
            else if (AcceptKw("REPEATABLE")) ExpectKw("READ");
            else if (!AcceptKw("SERIALIZABLE")) ExpectKw("SNAPSHOT");
            // The isolation level is checked for syntax and then dropped as a no-op, while SQL
            // Server changes the session's isolation level.
            return new NoopStmt();
        }
        // IDENTITY_INSERT is ignored, and the token after the table name (ON or OFF) is skipped.
        // In SQL Server this setting controls whether explicit identity values may be inserted.
        if (AcceptKw("IDENTITY_INSERT")) { ObjectName(); pos++; return new NoopStmt(); }
        string option = Name().ToUpperInvariant();
        // These options are ignored, and only the one token after the option name is consumed. SQL
        // Server applies each of them to the session.
        if (option is "ROWCOUNT" or "TEXTSIZE" or "LOCK_TIMEOUT" or "DATEFIRST" or "DATEFORMAT" or "LANGUAGE" or "DEADLOCK_PRIORITY" or "QUERY_GOVERNOR_COST_LIMIT" or "CONTEXT_INFO")
        {
            // Only SET ROWCOUNT 0 is accepted. Any other row limit raises Unsupported, whereas SQL
            // Server would cap the rows affected.
            if (option == "ROWCOUNT" && !(Cur.Kind == TokenKind.Number && Cur.Text == "0")) throw Unsupported("SET ROWCOUNT");
            pos++;
            return new NoopStmt();
        }
        while (AcceptOp(",")) Name();
        // Flag options such as NOCOUNT, ANSI_NULLS or XACT_ABORT are accepted as ON or OFF and
        // then discarded, unlike SQL Server, which applies them.
        if (!AcceptKw("ON") && !AcceptKw("OFF")) throw Syntax();
        return new NoopStmt();
    }

    Stmt Begin()
    {
        ExpectKw("BEGIN");
        // BEGIN DISTRIBUTED TRANSACTION produces the same local TranStmt as a plain BEGIN TRAN.
        if (AcceptKw("DISTRIBUTED") || Kw("TRAN") || Kw("TRANSACTION"))
        {
            if (!AcceptKw("TRAN")) ExpectKw("TRANSACTION");
            var t = new TranStmt { Kind = "BEGIN" };
            if (Cur.Kind is TokenKind.Ident or TokenKind.QuotedIdent or TokenKind.Variable && !IsStatementStart()) t.Name = tokens[pos++].Text;
            // The WITH MARK description is skipped and not kept, so no transaction mark is
            // recorded as SQL Server would record it.
            if (AcceptKw("WITH")) { ExpectKw("MARK"); if (Cur.Kind == TokenKind.String) pos++; }
            return t;
        }
        if (AcceptKw("TRY"))
        {
            var s = new TryStmt { Try = Block("TRY") };
            ExpectKw("BEGIN");
            ExpectKw("CATCH");
            s.Catch = Block("CATCH");
            return s;
        }
        return Block(null);
    }

    BlockStmt Block(string kind)
    {
        var b = new BlockStmt();
        while (true)
        {
            if (AcceptOp(";")) continue;
            if (AtEnd) throw new TsqlException(102, "Incorrect syntax: missing END.");
            if (Kw("END") && (kind == null || Peek().Is(kind))) break;
            b.Body.Add(Statement());
        }
        ExpectKw("END");
        if (kind != null) ExpectKw(kind);
        return b;
    }

    Stmt Exec()
    {
        var s = new ExecStmt();
        if (AcceptOp("("))
        {
            s.Dynamic = Expr();
            ExpectOp(")");
            if (AcceptKw("AS")) { pos++; AcceptOp("="); pos++; }
            // EXEC (...) AT a linked server is parsed, but the server name is discarded and the
            // string is not sent to any remote server.
            if (AcceptKw("AT")) Name();
            return s;
        }
        if (Cur.Kind == TokenKind.Variable && Peek().IsOp("=")) { s.ResultVar = ParamName(Cur.Text); pos += 2; }
        // EXEC through a procedure-name variable raises Unsupported, whereas SQL Server allows it.
        if (Cur.Kind == TokenKind.Variable) throw Unsupported("EXEC @procedure_name_variable");
        s.Proc = ObjectName();
        if (AcceptOp(";")) { pos--; return s; }
        bool ArgStart() => Cur.Kind is TokenKind.Variable or TokenKind.String or TokenKind.Number or TokenKind.Binary or TokenKind.SystemVariable
                           || Op("-") || Op("+") || Kw("DEFAULT") || Kw("NULL") || (Cur.Kind is TokenKind.Ident or TokenKind.QuotedIdent && !IsStatementStart() && !Reserved.Contains(Cur.Text));
        if (!ArgStart()) return s;
        do
        {
            string name = null;
            if (Cur.Kind == TokenKind.Variable && Peek().IsOp("=")) { name = ParamName(Cur.Text); pos += 2; }
            string value;
            if (AcceptKw("DEFAULT")) value = null;
            else if (Cur.Kind is TokenKind.Ident or TokenKind.QuotedIdent && !Peek().IsOp("(") && !Peek().IsOp(".") && !Kw("NULL")) value = Lit(tokens[pos++].Text);
            else value = Expr();
            bool output = AcceptKw("OUTPUT") || AcceptKw("OUT");
            s.Args.Add((name, value, output));
        } while (AcceptOp(","));
        if (AcceptKw("WITH")) { AcceptKw("RECOMPILE"); AcceptKw("RESULT"); }
        return s;
    }

    Stmt Raiserror()
    {
        ExpectKw("RAISERROR");
        var s = new RaiseStmt();
        ExpectOp("(");
        s.Message = Expr(); ExpectOp(",");
        s.Severity = Expr(); ExpectOp(",");
        s.State = Expr();
        while (AcceptOp(",")) s.Args.Add(Expr());
        ExpectOp(")");
        // RAISERROR options such as LOG, NOWAIT and SETERROR are read and dropped, not stored in
        // the statement.
        if (AcceptKw("WITH")) do Name(); while (AcceptOp(","));
        return s;
    }

    Stmt CreateOrAlter()
    {
        var start = Cur;
        bool alter = Kw("ALTER");
        pos++;
        bool orAlter = false;
        if (!alter && Kw("OR") && Peek().Is("ALTER")) { pos += 2; orAlter = true; }
        if (Kw("PROC") || Kw("PROCEDURE") || Kw("FUNCTION"))
        {
            bool fn = Kw("FUNCTION");
            pos++;
            string name = ObjectName();
            try { new Parser(source.Substring(start.Pos)).Routine(); }   // validates the whole definition now, like SQL Server does
            catch (TsqlException e) when (e.Line > 0) { e.Line += start.Line - 1; throw; }
            pos = tokens.Count - 1;
            return new RoutineStmt { Name = name, Kind = fn ? "FN" : "P", Source = source.Substring(start.Pos), Create = !alter, Alter = alter || orAlter };
        }
        if (alter)
        {
            if (AcceptKw("TABLE")) return AlterTable();
            if (AcceptKw("VIEW"))
            {
                string v = ObjectName();
                ExpectKw("AS");
                return Many(new List<string> { $"DROP VIEW IF EXISTS {Q(v)}", $"CREATE VIEW {Q(v)} AS {Query()}" });
            }
            // Only ALTER TABLE, VIEW, PROCEDURE and FUNCTION are handled. SQL Server supports many
            // more ALTER targets.
            throw Unsupported("this ALTER statement");
        }
        if (AcceptKw("TABLE")) return Many(CreateTable());
        if (Kw("UNIQUE") || Kw("CLUSTERED") || Kw("NONCLUSTERED") || Kw("INDEX")) return Sql(CreateIndex(), 0);
        if (AcceptKw("VIEW"))
        {
            string v = ObjectName();
            if (AcceptKw("WITH")) Name();
            ExpectKw("AS");
            return Sql($"CREATE VIEW {Q(v)} AS {Query()}", 0);
        }
        if (AcceptKw("SYNONYM"))
        {
            string n = ObjectName();
            ExpectKw("FOR");
            return new RoutineStmt { Name = n, Kind = "SN", Source = ObjectName(), Create = true };
        }
        // CREATE SCHEMA and CREATE DATABASE are skipped as no-ops and create nothing.
        if (AcceptKw("SCHEMA") || AcceptKw("DATABASE")) { while (!AtEnd && !Op(";") && !IsStatementStart()) pos++; return new NoopStmt(); }
        throw Unsupported("CREATE " + Cur.Text);
    }

    Stmt Drop()
    {
        ExpectKw("DROP");
        string kind = Name().ToUpperInvariant();
        bool ifExists = false;
        if (Kw("IF") && Peek().Is("EXISTS")) { pos += 2; ifExists = true; }
        var names = new List<string>();
        var tables = new List<string>();
        do
        {
            string name = Name();
            if (kind == "INDEX")
            {
                if (AcceptOp(".")) name = name + "_" + Name();       // DROP INDEX table.index
                else if (AcceptKw("ON")) name = ObjectName() + "_" + name;
            }
            else while (AcceptOp(".")) name = Name();
            names.Add(name);
        } while (AcceptOp(","));
        string ie = ifExists ? "IF EXISTS " : "";
        switch (kind)
        {
            case "TABLE": return Many(names.Select(n => $"DROP TABLE {ie}{Q(n)}").ToList());
            case "VIEW": return Many(names.Select(n => $"DROP VIEW {ie}{Q(n)}").ToList());
            // DROP INDEX always emits IF EXISTS. A missing index is therefore silent here, whereas
            // SQL Server raises an error unless IF EXISTS was written.
            case "INDEX": return Many(names.Select(n => $"DROP INDEX IF EXISTS {Q(n)}").ToList());
            case "PROC": case "PROCEDURE": return new DropRoutineStmt { Names = names, Kind = "P", IfExists = ifExists };
            case "FUNCTION": return new DropRoutineStmt { Names = names, Kind = "FN", IfExists = ifExists };
            case "STATISTICS": case "SCHEMA": case "TRIGGER": case "TYPE": return new NoopStmt();
        }
        throw Unsupported("DROP " + kind);
    }

    /// <summary>Parses CREATE/ALTER PROCEDURE|FUNCTION ... to the end of the text.</summary>
    public Routine Routine()
    {
        pos++;
        if (AcceptKw("OR")) ExpectKw("ALTER");
        var r = new Routine();
        bool fn = AcceptKw("FUNCTION");
        if (!fn && !AcceptKw("PROC")) ExpectKw("PROCEDURE");
        r.Kind = fn ? "FN" : "P";
        r.Name = ObjectName();
        if (AcceptOp(";")) pos++;
        bool paren = AcceptOp("(");
        while (Cur.Kind == TokenKind.Variable)
        {
            string name = ParamName(tokens[pos++].Text);
            AcceptKw("AS");
            var type = TypeName();
            AcceptKw("VARYING");
            string def = AcceptOp("=") ? Expr() : null;
            bool output = AcceptKw("OUTPUT") || AcceptKw("OUT");
            AcceptKw("READONLY");
            r.Params.Add((name, type, def, output));
            if (!AcceptOp(",")) break;
        }
        if (paren) ExpectOp(")");
        if (fn)
        {
            ExpectKw("RETURNS");
            // Table-valued functions raise Unsupported, although SQL Server supports them.
            if (Kw("TABLE") || Cur.Kind == TokenKind.Variable) throw Unsupported("table-valued functions");
            r.Returns = TypeName();
        }
        if (AcceptKw("WITH")) do { if (AcceptKw("EXECUTE")) { ExpectKw("AS"); pos++; } else Name(); } while (AcceptOp(","));
        if (AcceptKw("FOR")) ExpectKw("REPLICATION");
        if (fn) AcceptKw("AS"); else ExpectKw("AS");
        r.Body = ParseBatch();
        return r;
    }
}
