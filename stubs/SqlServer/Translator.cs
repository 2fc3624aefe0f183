// SqlServer stand-in (a stand-in for Microsoft SQL Server, see Program.cs): translates T-SQL statements to SQLite.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn;

/// <summary>An error reported to the client as a SQL Server error token.</summary>
sealed class TsqlException : Exception
{
    public readonly int Number, Severity, State;
    public int Line;      // line in the batch where parsing failed, 0 if not known
    public TsqlException(int number, string message, int severity = 16, int state = 1) : base(message)
    {
        Number = number; Severity = severity; State = state;
    }
}

enum TokenKind { Ident, QuotedIdent, String, Number, Binary, Variable, SystemVariable, Operator, End }

sealed class Token
{
    public TokenKind Kind;
    public string Text;
    public int Pos, Line;
    public bool Is(string word) => Kind == TokenKind.Ident && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
    public bool IsOp(string op) => Kind == TokenKind.Operator && Text == op;
    public bool IsName => Kind == TokenKind.QuotedIdent || (Kind == TokenKind.Ident && !Parser.Reserved.Contains(Text));
    public override string ToString() => Text;
}

static class Lexer
{
    public static List<Token> Tokenize(string sql)
    {
        var list = new List<Token>();
        int i = 0, line = 1, n = sql.Length;
        while (true)
        {
            while (i < n)
            {
                char c = sql[i];
                if (c == '\n') { line++; i++; }
                else if (char.IsWhiteSpace(c)) i++;
                else if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; }
                else if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int depth = 0;
                    // An unclosed block comment silently runs to the end of the batch here. SQL
                    // Server rejects such a batch with a missing end comment mark error.
                    while (i < n)
                    {
                        if (sql[i] == '/' && i + 1 < n && sql[i + 1] == '*') { depth++; i += 2; }
                        else if (sql[i] == '*' && i + 1 < n && sql[i + 1] == '/') { depth--; i += 2; if (depth == 0) break; }
                        else { if (sql[i] == '\n') line++; i++; }
                    }
                }
                else break;
            }
            var tok = new Token { Pos = i, Line = line };
            list.Add(tok);
            if (i >= n) { tok.Kind = TokenKind.End; tok.Text = "end of batch"; return list; }
            char ch = sql[i];
            if (ch == '\'' || ((ch == 'N' || ch == 'n') && i + 1 < n && sql[i + 1] == '\''))
            {
                if (ch != '\'') i++;
                var sb = new StringBuilder();
                i++;
                while (true)
                {
                    if (i >= n) throw new TsqlException(105, "Unclosed quotation mark after the character string '" + sb + "'.");
                    if (sql[i] == '\'')
                    {
                        if (i + 1 < n && sql[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                        i++; break;
                    }
                    if (sql[i] == '\n') line++;
                    sb.Append(sql[i++]);
                }
                tok.Kind = TokenKind.String; tok.Text = sb.ToString();
            }
            else if (ch == '[' || ch == '"')
            {
                char close = ch == '[' ? ']' : '"';
                var sb = new StringBuilder();
                i++;
                while (true)
                {
                    if (i >= n) throw new TsqlException(105, "Unclosed quoted identifier.");
                    if (sql[i] == close)
                    {
                        if (i + 1 < n && sql[i + 1] == close) { sb.Append(close); i += 2; continue; }
                        i++; break;
                    }
                    sb.Append(sql[i++]);
                }
                tok.Kind = TokenKind.QuotedIdent; tok.Text = sb.ToString();
            }
            else if (ch == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
            {
                int s = i += 2;
                while (i < n && Uri.IsHexDigit(sql[i])) i++;
                tok.Kind = TokenKind.Binary; tok.Text = sql.Substring(s, i - s);
            }
            else if (char.IsDigit(ch) || (ch == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
            {
                int s = i;
                while (i < n && char.IsDigit(sql[i])) i++;
                if (i < n && sql[i] == '.') { i++; while (i < n && char.IsDigit(sql[i])) i++; }
                if (i + 1 < n && (sql[i] == 'e' || sql[i] == 'E') && (char.IsDigit(sql[i + 1]) || ((sql[i + 1] == '-' || sql[i + 1] == '+') && i + 2 < n && char.IsDigit(sql[i + 2]))))
                {
                    i += 2;
                    while (i < n && char.IsDigit(sql[i])) i++;
                }
                tok.Kind = TokenKind.Number; tok.Text = sql.Substring(s, i - s);
            }
            else if (ch == '@')
            {
                bool system = i + 1 < n && sql[i + 1] == '@';
                int s = i;
                i += system ? 2 : 1;
                while (i < n && IsNameChar(sql[i])) i++;
                tok.Kind = system ? TokenKind.SystemVariable : TokenKind.Variable;
                tok.Text = sql.Substring(s, i - s);
            }
            else if (IsNameChar(ch) && !char.IsDigit(ch))
            {
                int s = i;
                while (i < n && IsNameChar(sql[i])) i++;
                tok.Kind = TokenKind.Ident; tok.Text = sql.Substring(s, i - s);
            }
            else
            {
                tok.Kind = TokenKind.Operator;
                string two = i + 1 < n ? sql.Substring(i, 2) : "";
                if (two is "<>" or "!=" or "<=" or ">=" or "!<" or "!>" or "+=" or "-=" or "*=" or "/=" or "%=" or "&=" or "|=" or "^=" or "::")
                {
                    tok.Text = two; i += 2;
                }
                else { tok.Text = ch.ToString(); i++; }
            }
        }
    }

    static bool IsNameChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$' || c == '@';
}

/// <summary>A SQL Server type name: varchar(50), decimal(18,2), nvarchar(max) ...</summary>
sealed class SqlType
{
    public string Name = "sql_variant";
    public int Length;      // -1 = max, 0 = not given
    public int Scale = -1;

    public override string ToString() =>
        Length == 0 ? Name : Length < 0 ? Name + "(max)" : Scale >= 0 ? $"{Name}({Length},{Scale})" : $"{Name}({Length})";

    public bool IsText => Name is "char" or "varchar" or "nchar" or "nvarchar" or "text" or "ntext" or "xml" or "sysname";
    public bool IsInteger => Name is "int" or "bigint" or "smallint" or "tinyint" or "integer";
    public bool IsDecimal => Name is "decimal" or "numeric" or "money" or "smallmoney";
    public bool IsDateTime => Name is "datetime" or "smalldatetime" or "datetime2" or "datetimeoffset";
    public bool IsBinary => Name is "binary" or "varbinary" or "image" or "timestamp" or "rowversion";

    public static SqlType Parse(string text) => new Parser(text).TypeName();
}

/// <summary>
/// Recursive descent over T-SQL tokens. This part translates expressions, queries, DML and DDL to SQLite SQL;
/// Parser.cs builds the procedural statements around them.
/// </summary>
sealed partial class Parser
{
    public static readonly HashSet<string> Reserved = new(StringComparer.OrdinalIgnoreCase)
    {
        "SELECT","FROM","WHERE","GROUP","ORDER","HAVING","UNION","EXCEPT","INTERSECT","JOIN","INNER","LEFT","RIGHT","FULL",
        "OUTER","CROSS","ON","AND","OR","NOT","IN","IS","NULL","LIKE","BETWEEN","EXISTS","CASE","WHEN","THEN","ELSE","END",
        "AS","INTO","VALUES","SET","UPDATE","DELETE","INSERT","DECLARE","IF","WHILE","BEGIN","RETURN","EXEC","EXECUTE",
        "PRINT","RAISERROR","THROW","COMMIT","ROLLBACK","SAVE","CREATE","DROP","ALTER","TRUNCATE","GO","WITH","OPTION",
        "FOR","BREAK","CONTINUE","GOTO","USE","APPLY","OVER","TOP","DISTINCT","ALL","ASC","DESC","BY","COLLATE","ESCAPE",
        "OUTPUT","DEFAULT","PIVOT","UNPIVOT","WAITFOR","OFFSET","FETCH","MERGE","GRANT","REVOKE","DENY","DBCC","CHECKPOINT",
        "PRIMARY","FOREIGN","REFERENCES","CONSTRAINT","UNIQUE","CHECK","IDENTITY","CLUSTERED","NONCLUSTERED","PROCEDURE","PROC","FUNCTION",
    };

    static readonly HashSet<string> Contextual = new(StringComparer.OrdinalIgnoreCase) { "OFFSET", "APPLY", "THROW", "OUTPUT", "GO" };   // usable as column names

    public const byte CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;
    public const string GetDateSql = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
    const string NewIdSql = "upper(hex(randomblob(4))||'-'||hex(randomblob(2))||'-'||hex(randomblob(2))||'-'||hex(randomblob(2))||'-'||hex(randomblob(6)))";

    readonly string source;
    readonly List<Token> tokens;
    int pos;
    int exprCount;
    Dictionary<string, int> assignSlots;                 // variables assigned by the SELECT being translated
    public Dictionary<string, string> Hints = new(StringComparer.OrdinalIgnoreCase);   // result column -> type
    // SELECT @v = ... ORDER BY: the assignments must run in sorted order, so they move to an outer query over the
    // sorted rows; the column references they use are captured as columns of the inner query.
    int queryDepth;
    bool inAssignment, assignmentAggregate, topOrderBy;
    List<(string sql, string alias)> captured;
    List<string> capturedItems;
    (int start, int end, string type) lastHint;

    public Parser(string sql)
    {
        source = sql;
        tokens = Lexer.Tokenize(sql);
    }

    Token Cur => tokens[pos];
    Token Peek(int k = 1) => tokens[Math.Min(pos + k, tokens.Count - 1)];
    bool Kw(string w) => Cur.Is(w);
    bool Op(string o) => Cur.IsOp(o);
    bool AtEnd => Cur.Kind == TokenKind.End;
    bool AcceptKw(string w) { if (!Kw(w)) return false; pos++; return true; }
    bool AcceptOp(string o) { if (!Op(o)) return false; pos++; return true; }
    void ExpectKw(string w) { if (!AcceptKw(w)) throw Syntax(); }
    void ExpectOp(string o) { if (!AcceptOp(o)) throw Syntax(); }
    TsqlException Syntax() => new(102, $"Incorrect syntax near '{Cur.Text}'.") { Line = Cur.Line };
    static TsqlException Unsupported(string what) => new(50000, what + " is not supported by the SQL Server stand-in.");

    public static string Q(string name) => "[" + name.Replace("]", "]]") + "]";
    public static string Lit(string s) => "'" + s.Replace("'", "''") + "'";
    public static string ParamName(string variable)
    {
        var sb = new StringBuilder("@");
        foreach (char c in variable.TrimStart('@').ToLowerInvariant())
            sb.Append(c is >= 'a' and <= 'z' or >= '0' and <= '9' or '_' ? c.ToString() : "_" + ((int)c).ToString("x") + "_");
        return sb.ToString();
    }

    string Name()
    {
        if (!Cur.IsName && Cur.Kind != TokenKind.Ident) throw Syntax();
        return tokens[pos++].Text;
    }

    /// <summary>Synonyms (CREATE SYNONYM name FOR table, kept in __tsql_objects): name -> table.</summary>
    public static readonly ConcurrentDictionary<string, string> Synonyms = new(StringComparer.OrdinalIgnoreCase);
    static string BaseTable(string name) => Synonyms.TryGetValue(name, out string table) ? table : name;

    /// <summary>[db.][schema.]name: returns the last part (schemas are dropped).</summary>
    public string ObjectName() => ObjectName(out _);

    string ObjectName(out string schema)
    {
        schema = null;
        string name = Name();
        while (Op("."))
        {
            pos++;
            if (Op(".")) continue;
            schema = name;
            name = Name();
        }
        return name;
    }

    const string Objects = "SELECT tsql_object_id(name) AS object_id, tsql_object_id(name) AS id, name, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS type, "
        + "CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS xtype FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%' AND name <> '__tsql_objects' "
        + "UNION ALL SELECT tsql_object_id(name), tsql_object_id(name), name, type, type FROM __tsql_objects";
    const string Columns = "SELECT tsql_object_id(m.name) AS object_id, m.name AS TABLE_NAME, p.name AS COLUMN_NAME, p.name AS name, p.type AS DATA_TYPE, "
        + "p.cid + 1 AS ORDINAL_POSITION, CASE p.\"notnull\" WHEN 1 THEN 'NO' ELSE 'YES' END AS IS_NULLABLE FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type IN ('table', 'view')";

    /// <summary>The few catalog views scripts use to test whether something exists.</summary>
    static readonly Dictionary<string, string> Catalog = new(StringComparer.OrdinalIgnoreCase)
    {
        ["sys.objects"] = Objects, ["sysobjects"] = Objects,
        ["sys.tables"] = $"SELECT * FROM ({Objects}) WHERE type = 'U'",
        ["sys.views"] = $"SELECT * FROM ({Objects}) WHERE type = 'V'",
        ["sys.procedures"] = $"SELECT * FROM ({Objects}) WHERE type = 'P'",
        ["sys.columns"] = Columns, ["syscolumns"] = Columns,
        ["INFORMATION_SCHEMA.TABLES"] = "SELECT 'Enterprise' AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, CASE type WHEN 'table' THEN 'BASE TABLE' ELSE 'VIEW' END AS TABLE_TYPE "
            + "FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%' AND name <> '__tsql_objects'",
        ["INFORMATION_SCHEMA.COLUMNS"] = Columns,
        ["INFORMATION_SCHEMA.ROUTINES"] = "SELECT name AS ROUTINE_NAME, CASE type WHEN 'P' THEN 'PROCEDURE' ELSE 'FUNCTION' END AS ROUTINE_TYPE FROM __tsql_objects WHERE type <> 'SN'",
    };

    public SqlType TypeName()
    {
        var t = new SqlType();
        string name = ObjectName().ToLowerInvariant();
        if (name == "double" && AcceptKw("precision")) name = "float";
        if (name is "character" or "national") name = Kw("varying") ? "varchar" : "char";
        AcceptKw("varying");
        t.Name = name switch { "integer" => "int", "dec" => "decimal", "sysname" => "nvarchar", _ => name };
        if (name == "sysname") t.Length = 128;
        if (AcceptOp("("))
        {
            if (AcceptKw("max")) t.Length = -1;
            else t.Length = int.Parse(tokens[pos++].Text, CultureInfo.InvariantCulture);
            if (AcceptOp(",")) t.Scale = int.Parse(tokens[pos++].Text, CultureInfo.InvariantCulture);
            ExpectOp(")");
        }
        return t;
    }

    // ---------------------------------------------------------------- expressions

    public string Expr()
    {
        string s = AndExpr();
        while (AcceptKw("OR")) s += " OR " + AndExpr();
        return s;
    }

    string AndExpr()
    {
        string s = NotExpr();
        while (AcceptKw("AND")) s += " AND " + NotExpr();
        return s;
    }

    string NotExpr() => AcceptKw("NOT") ? "NOT " + NotExpr() : Predicate();

    string Predicate()
    {
        if (AcceptKw("EXISTS"))
        {
            ExpectOp("(");
            string q = Query();
            ExpectOp(")");
            return "EXISTS (" + q + ")";
        }
        string left = Additive();
        if (Cur.Kind == TokenKind.Operator && Cur.Text is "=" or "<>" or "!=" or "<" or ">" or "<=" or ">=" or "!<" or "!>")
        {
            string op = tokens[pos++].Text switch { "!=" => "<>", "!<" => ">=", "!>" => "<=", var o => o };
            if (Kw("ALL") || Kw("ANY") || Kw("SOME")) throw Unsupported("ALL/ANY/SOME comparison");
            return left + " " + op + " " + Additive();
        }
        bool not = AcceptKw("NOT");
        string neg = not ? "NOT " : "";
        if (AcceptKw("LIKE"))
        {
            string s = left + " " + neg + "LIKE " + Additive();
            if (AcceptKw("ESCAPE")) s += " ESCAPE " + Additive();
            return s;
        }
        if (AcceptKw("IN"))
        {
            ExpectOp("(");
            string inner = Kw("SELECT") || Kw("WITH") ? Query() : ExprList();
            ExpectOp(")");
            return left + " " + neg + "IN (" + inner + ")";
        }
        if (AcceptKw("BETWEEN"))
        {
            string a = Additive();
            ExpectKw("AND");
            return left + " " + neg + "BETWEEN " + a + " AND " + Additive();
        }
        if (not) throw Syntax();
        if (AcceptKw("IS"))
        {
            bool isNot = AcceptKw("NOT");
            ExpectKw("NULL");
            return left + (isNot ? " IS NOT NULL" : " IS NULL");
        }
        return left;
    }

    string ExprList()
    {
        var parts = new List<string> { Expr() };
        while (AcceptOp(",")) parts.Add(Expr());
        return string.Join(", ", parts);
    }

    string Additive()
    {
        string s = Multiplicative();
        while (Cur.Kind == TokenKind.Operator)
        {
            string op = Cur.Text;
            if (op == "+") { pos++; s = $"tsql_add({s}, {Multiplicative()})"; }
            else if (op is "-" or "&" or "|") { pos++; s = $"({s} {op} {Multiplicative()})"; }
            else if (op == "^") { pos++; s = $"tsql_xor({s}, {Multiplicative()})"; }
            else break;
        }
        return s;
    }

    string Multiplicative()
    {
        string s = Unary();
        while (Cur.Kind == TokenKind.Operator && Cur.Text is "*" or "/" or "%")
        {
            string op = tokens[pos++].Text;
            s = $"({s} {op} {Unary()})";
        }
        return s;
    }

    string Unary()
    {
        if (AcceptOp("-")) return "(- " + Unary() + ")";
        if (AcceptOp("+")) return Unary();
        if (AcceptOp("~")) return "(~ " + Unary() + ")";
        string s = Primary();
        // Any collation whose name lacks _CS or _BIN becomes SQLite NOCASE. Accent sensitivity,
        // kana and width settings and the code page are therefore ignored, unlike SQL Server,
        // which honors each part of the collation name.
        if (AcceptKw("COLLATE")) s = $"({s} COLLATE {Collation(Name())})";
        return s;
    }

    void Hint(int start, string type) => lastHint = (start, pos, type);

    /// <summary>SQL Server collation name to SQLite: case-sensitive and binary ones compare binary.</summary>
    static string Collation(string name) =>
        name.Contains("_CS", StringComparison.OrdinalIgnoreCase) || name.Contains("_BIN", StringComparison.OrdinalIgnoreCase) ? "BINARY" : "NOCASE";

    string Primary()
    {
        int start = pos;
        Token t = Cur;
        switch (t.Kind)
        {
            case TokenKind.Number:
                pos++;
                return t.Text.StartsWith('.') ? "0" + t.Text : t.Text;
            case TokenKind.String:
                pos++;
                Hint(start, "varchar");
                return Lit(t.Text);
            case TokenKind.Binary:
                pos++;
                return "X'" + (t.Text.Length % 2 == 1 ? "0" : "") + t.Text + "'";
            case TokenKind.Variable:
                pos++;
                if (assignSlots != null && assignSlots.TryGetValue(ParamName(t.Text), out int slot)) return $"tsql_var({slot})";
                return ParamName(t.Text);
            case TokenKind.SystemVariable:
                pos++;
                return SystemVariable(t.Text.Substring(2).ToUpperInvariant());
            case TokenKind.Operator:
                if (t.Text == "(")
                {
                    pos++;
                    string inner = Kw("SELECT") || Kw("WITH") ? Query() : Expr();
                    ExpectOp(")");
                    return "(" + inner + ")";
                }
                if (t.Text == "$") { pos++; return Primary(); }
                throw Syntax();
        }
        if (t.Is("NULL")) { pos++; return "NULL"; }
        if (t.Is("CASE")) return Case();
        if (t.Is("CURRENT_TIMESTAMP")) { pos++; Hint(start, "datetime"); return GetDateSql; }
        // These always give 'dbo', whoever is connected. SQL Server returns the user or login of
        // the current session.
        if (t.Is("CURRENT_USER") || t.Is("SESSION_USER") || t.Is("SYSTEM_USER") || t.Is("USER")) { pos++; return "'dbo'"; }
        if (t.Kind == TokenKind.Ident && Reserved.Contains(t.Text) && !Contextual.Contains(t.Text) && !(Peek().IsOp("(") && (t.Is("LEFT") || t.Is("RIGHT")))) throw Syntax();

        // name, qualified name or function call
        var parts = new List<string> { Name() };
        while (Op(".") && (Peek().Kind is TokenKind.Ident or TokenKind.QuotedIdent || Peek().IsOp(".")))
        {
            pos++;
            if (Op(".")) { parts.Add(""); continue; }
            parts.Add(Name());
        }
        if (Op("(") && t.Kind == TokenKind.Ident)
        {
            pos++;
            string sql = Function(parts[^1], start);
            if (Kw("OVER")) sql += Over();
            return sql;
        }
        if (parts.Count > 2) parts.RemoveRange(0, parts.Count - 2);
        string column = string.Join(".", parts.Select(Q));
        if (captured != null && inAssignment)
        {
            int i = captured.FindIndex(c => c.sql == column);
            if (i < 0) { captured.Add((column, "__c" + captured.Count)); i = captured.Count - 1; }
            return Q(captured[i].alias);
        }
        return column;
    }

    string Over()
    {
        ExpectKw("OVER");
        ExpectOp("(");
        var sb = new StringBuilder(" OVER (");
        if (AcceptKw("PARTITION")) { ExpectKw("BY"); sb.Append("PARTITION BY ").Append(ExprList()).Append(' '); }
        if (Kw("ORDER")) sb.Append(OrderBy().TrimStart());
        ExpectOp(")");
        return sb.Append(')').ToString();
    }

    string SystemVariable(string name) => name switch
    {
        "IDENTITY" => "tsql_identity()",
        "ROWCOUNT" => "@__rowcount",
        "TRANCOUNT" => "@__trancount",
        "ERROR" => "@__error",
        "SPID" => "@__spid",
        "VERSION" => "'Microsoft SQL Server 2014 (SQL Server stand-in on SQLite)'",
        "SERVERNAME" => "'localhost'",
        "SERVICENAME" => "'MSSQLSERVER'",
        "FETCH_STATUS" => "-1",
        "LANGUAGE" => "'简体中文'",
        "DATEFIRST" => "7",
        "MAX_PRECISION" => "38",
        _ => throw new TsqlException(137, $"Must declare the scalar variable \"@@{name}\"."),
    };

    string Case()
    {
        ExpectKw("CASE");
        var sb = new StringBuilder("CASE");
        if (!Kw("WHEN")) sb.Append(' ').Append(Expr());
        while (AcceptKw("WHEN"))
        {
            sb.Append(" WHEN ").Append(Expr());
            ExpectKw("THEN");
            sb.Append(" THEN ").Append(Expr());
        }
        if (AcceptKw("ELSE")) sb.Append(" ELSE ").Append(Expr());
        ExpectKw("END");
        return sb.Append(" END").ToString();
    }

    static readonly HashSet<string> DateParts = new(StringComparer.OrdinalIgnoreCase)
    {
        "year","yy","yyyy","quarter","qq","q","month","mm","m","dayofyear","dy","y","day","dd","d","week","wk","ww","weekday","dw","w",
        "hour","hh","minute","mi","n","second","ss","s","millisecond","ms",
    };

    string DatePart()
    {
        string part = Cur.Kind == TokenKind.String ? Cur.Text : Name();
        if (Cur.Kind == TokenKind.String) pos++;
        if (!DateParts.Contains(part)) throw new TsqlException(155, $"'{part}' is not a recognized datepart option.");
        return Lit(part.ToLowerInvariant());
    }

    /// <summary>Translates a function call; the opening parenthesis is already consumed.</summary>
    string Function(string name, int start)
    {
        string upper = name.ToUpperInvariant();
        List<string> Args()
        {
            var list = new List<string>();
            if (!Op(")")) { list.Add(Expr()); while (AcceptOp(",")) list.Add(Expr()); }
            ExpectOp(")");
            return list;
        }
        string Call(string fn, List<string> a) => fn + "(" + string.Join(", ", a) + ")";
        switch (upper)
        {
            case "CAST":
            case "TRY_CAST":
            {
                string e = Expr();
                ExpectKw("AS");
                var type = TypeName();
                ExpectOp(")");
                Hint(start, type.ToString());
                return CastSql(e, type);
            }
            case "CONVERT":
            case "TRY_CONVERT":
            {
                var type = TypeName();
                ExpectOp(",");
                string e = Expr();
                string style = AcceptOp(",") ? Expr() : null;
                ExpectOp(")");
                Hint(start, type.ToString());
                if (style != null && type.IsText)
                    return $"tsql_convert({e}, {style}, {type.Length})";
                return CastSql(e, type);
            }
            case "COUNT":
            case "COUNT_BIG":
            {
                if (inAssignment) assignmentAggregate = true;
                string inner;
                if (AcceptOp("*")) { inner = "*"; ExpectOp(")"); }
                else
                {
                    bool distinct = AcceptKw("DISTINCT");
                    AcceptKw("ALL");
                    inner = (distinct ? "DISTINCT " : "") + Expr();
                    ExpectOp(")");
                }
                Hint(start, upper == "COUNT" ? "int" : "bigint");
                return "count(" + inner + ")";
            }
            case "SUM": case "AVG": case "MIN": case "MAX":
            {
                if (inAssignment) assignmentAggregate = true;
                bool distinct = AcceptKw("DISTINCT");
                AcceptKw("ALL");
                int argStart = pos;
                string e = Expr();
                string col = ColumnOf(argStart);
                ExpectOp(")");
                if (col != null) Hint(start, "col:" + upper + ":" + col);
                return upper.ToLowerInvariant() + "(" + (distinct ? "DISTINCT " : "") + e + ")";
            }
            case "DATEADD":
            {
                string part = DatePart(); ExpectOp(",");
                string n = Expr(); ExpectOp(",");
                string d = Expr(); ExpectOp(")");
                Hint(start, "datetime");
                return $"tsql_dateadd({part}, {n}, {d})";
            }
            case "DATEDIFF":
            {
                string part = DatePart(); ExpectOp(",");
                string a = Expr(); ExpectOp(",");
                string b = Expr(); ExpectOp(")");
                Hint(start, "int");
                return $"tsql_datediff({part}, {a}, {b})";
            }
            case "DATEPART":
            case "DATENAME":
            {
                string part = DatePart(); ExpectOp(",");
                string d = Expr(); ExpectOp(")");
                return $"tsql_{upper.ToLowerInvariant()}({part}, {d})";
            }
            case "ISNULL":
            {
                int argStart = pos;
                var a = Args();
                string col = ColumnOf(argStart, a.Count > 0 ? 1 : 0);
                if (col != null) Hint(start, "col:MAX:" + col);
                return Call("coalesce", a);
            }
            case "STRING_AGG":
            {
                var a = Args();
                return Call("group_concat", a);
            }
        }
        var args = Args();
        if (Kw("WITHIN")) throw Unsupported("WITHIN GROUP");
        int argc = args.Count;
        string A(int i) => args[i];
        switch (upper)
        {
            case "GETDATE": case "SYSDATETIME": Hint(start, "datetime"); return GetDateSql;
            case "GETUTCDATE": case "SYSUTCDATETIME": Hint(start, "datetime"); return "strftime('%Y-%m-%d %H:%M:%f','now')";
            case "NEWID": Hint(start, "uniqueidentifier"); return NewIdSql;
            // SCOPE_IDENTITY() and @@IDENTITY both become tsql_identity() here. In SQL Server they
            // can differ: @@IDENTITY also sees identity values generated by triggers and other
            // scopes.
            case "SCOPE_IDENTITY": Hint(start, "decimal(38,0)"); return "tsql_identity()";
            case "IDENT_CURRENT": return $"(SELECT seq FROM sqlite_sequence WHERE name = tsql_objname({A(0)}) COLLATE NOCASE)";
            case "LEN": Hint(start, "int"); return $"length(rtrim({A(0)}))";
            case "DATALENGTH": Hint(start, "int"); return $"length(CAST({A(0)} AS BLOB))";
            case "SUBSTRING": return Call("substr", args);
            case "LEFT": return $"substr({A(0)}, 1, {A(1)})";
            case "RIGHT": return Call("tsql_right", args);
            case "CHARINDEX": Hint(start, "int"); return Call("tsql_charindex", args);
            case "PATINDEX": Hint(start, "int"); return Call("tsql_patindex", args);
            case "REPLACE": return Call("tsql_replace", args);
            case "STUFF": return Call("tsql_stuff", args);
            case "REPLICATE": return Call("tsql_replicate", args);
            case "SPACE": return $"tsql_replicate(' ', {A(0)})";
            case "REVERSE": return Call("tsql_reverse", args);
            case "STR": return Call("tsql_str", args);
            case "LTRIM": case "RTRIM": case "UPPER": case "LOWER": case "ABS": case "COALESCE": case "NULLIF": case "IIF":
            case "CONCAT": case "RANK": case "DENSE_RANK": case "NTILE": case "LAG": case "LEAD": case "FIRST_VALUE": case "LAST_VALUE":
                return Call(upper.ToLowerInvariant(), args);
            case "TRIM": return Call("trim", args);
            case "ROW_NUMBER": Hint(start, "bigint"); return "row_number()";
            case "CHAR": case "NCHAR": return Call("char", args);
            case "ASCII": case "UNICODE": return Call("unicode", args);
            case "YEAR": case "MONTH": case "DAY": Hint(start, "int"); return $"tsql_datepart('{upper.ToLowerInvariant()}', {A(0)})";
            case "EOMONTH": Hint(start, "date"); return Call("tsql_eomonth", args);
            case "ISNUMERIC": Hint(start, "int"); return Call("tsql_isnumeric", args);
            case "ISDATE": Hint(start, "int"); return Call("tsql_isdate", args);
            case "ROUND": return Call("tsql_round", args);
            case "FLOOR": case "CEILING": case "POWER": case "SQRT": case "SIGN": case "EXP": case "LOG": case "LOG10": case "PI": case "RAND":
                return Call("tsql_" + upper.ToLowerInvariant(), args);
            case "OBJECT_ID": Hint(start, "int"); return Call("tsql_object_id", args);
            // DB_NAME ignores its argument and returns one fixed name. HOST_NAME and APP_NAME give
            // empty strings, and the user-name functions give 'dbo'. SQL Server returns values for
            // the actual database, client and login.
            case "DB_NAME": return "'Enterprise'";
            case "HOST_NAME": case "APP_NAME": return "''";
            case "USER_NAME": case "SUSER_NAME": case "SUSER_SNAME": return "'dbo'";
            case "ERROR_MESSAGE": return "@__errmsg";
            case "ERROR_NUMBER": return "@__errnum";
            case "ERROR_SEVERITY": return "@__errsev";
            case "ERROR_STATE": return "@__errstate";
            case "ERROR_LINE": return "@__errline";
            case "ERROR_PROCEDURE": return "@__errproc";
            // This yields only 1 or 0. SQL Server also returns -1 when the transaction has become
            // uncommittable after an error.
            case "XACT_STATE": return "(CASE WHEN @__trancount > 0 THEN 1 ELSE 0 END)";
            case "CHOOSE": return Call("tsql_choose", args);
            case "FORMAT": throw Unsupported("FORMAT()");
        }
        return Call(name, args);   // user-defined scalar function (registered as a SQLite function)
    }

    /// <summary>If the tokens from argStart (after skipping `skip` commas' worth) are a plain column reference, its name.</summary>
    string ColumnOf(int argStart, int skip = 0)
    {
        int i = argStart;
        Token a = tokens[i];
        if (!(a.Kind == TokenKind.QuotedIdent || (a.Kind == TokenKind.Ident && !Reserved.Contains(a.Text)))) return null;
        while (tokens[i + 1].IsOp(".") && tokens[i + 2].Kind is TokenKind.Ident or TokenKind.QuotedIdent) i += 2;
        Token after = tokens[i + 1];
        if (after.IsOp(")") || (skip > 0 && after.IsOp(","))) return tokens[i].Text;
        return null;
    }

    public static string CastSql(string e, SqlType t)
    {
        if (t.IsInteger) return $"tsql_int({e})";
        if (t.Name == "bit") return $"tsql_bit({e})";
        if (t.IsDecimal)
        {
            int scale = t.Name is "money" or "smallmoney" ? 4 : t.Scale < 0 ? 0 : t.Scale;
            return $"tsql_decimal({e}, {scale})";
        }
        if (t.Name is "float" or "real") return $"CAST({e} AS REAL)";
        if (t.IsText) return $"tsql_string({e}, {(t.Length == 0 && t.Name is not ("text" or "ntext" or "xml") ? 30 : t.Length)})";
        if (t.IsDateTime) return $"tsql_datetime({e})";
        if (t.Name == "date") return $"tsql_date({e})";
        if (t.Name == "time") return $"tsql_time({e})";
        if (t.Name == "uniqueidentifier") return $"upper(CAST({e} AS TEXT))";
        if (t.IsBinary) return $"CAST({e} AS BLOB)";
        return e;
    }

    // ---------------------------------------------------------------- queries

    /// <summary>[WITH ctes] select {UNION select} [ORDER BY] [OFFSET/FETCH]</summary>
    public string Query()
    {
        queryDepth++;
        bool assigning = inAssignment;
        inAssignment = false;
        try { return QueryBody(); }
        finally { queryDepth--; inAssignment = assigning; }
    }

    string QueryBody()
    {
        var sb = new StringBuilder();
        if (AcceptKw("WITH"))
        {
            sb.Append("WITH ");
            do
            {
                sb.Append(Q(Name()));
                if (AcceptOp("("))
                {
                    var cols = new List<string> { Q(Name()) };
                    while (AcceptOp(",")) cols.Add(Q(Name()));
                    ExpectOp(")");
                    sb.Append(" (").Append(string.Join(", ", cols)).Append(')');
                }
                ExpectKw("AS");
                ExpectOp("(");
                sb.Append(" AS (").Append(Query()).Append(')');
                ExpectOp(")");
                if (Op(",")) sb.Append(", ");
            } while (AcceptOp(","));
            sb.Append(' ');
        }
        var cores = new List<(string sql, string limit)> { QueryTerm() };
        var ops = new List<string>();
        while (true)
        {
            if (AcceptKw("UNION")) ops.Add(AcceptKw("ALL") ? " UNION ALL " : " UNION ");
            else if (AcceptKw("EXCEPT")) ops.Add(" EXCEPT ");
            else if (AcceptKw("INTERSECT")) ops.Add(" INTERSECT ");
            else break;
            cores.Add(QueryTerm());
        }
        // ORDER BY is accepted in any nested query, and OFFSET is accepted with no ORDER BY. SQL
        // Server rejects both: ORDER BY in a subquery, derived table or CTE needs TOP, OFFSET or
        // FOR XML, and OFFSET needs ORDER BY.
        string order = Kw("ORDER") ? OrderBy() : "";
        if (queryDepth == 1 && order != "") topOrderBy = true;
        string limit = null, offset = null;
        if (AcceptKw("OFFSET"))
        {
            offset = Expr();
            if (!AcceptKw("ROWS")) AcceptKw("ROW");
            if (AcceptKw("FETCH"))
            {
                if (!AcceptKw("NEXT")) ExpectKw("FIRST");
                limit = Expr();
                if (!AcceptKw("ROWS")) AcceptKw("ROW");
                ExpectKw("ONLY");
            }
        }
        if (cores.Count == 1)
        {
            sb.Append(cores[0].sql).Append(order);
            limit ??= cores[0].limit;
        }
        else
        {
            for (int i = 0; i < cores.Count; i++)
            {
                if (i > 0) sb.Append(ops[i - 1]);
                sb.Append(cores[i].limit == null ? cores[i].sql : $"SELECT * FROM ({cores[i].sql} LIMIT {cores[i].limit})");
            }
            sb.Append(order);
        }
        if (limit != null || offset != null) sb.Append(" LIMIT ").Append(limit ?? "-1");
        if (offset != null) sb.Append(" OFFSET ").Append(offset);
        // OPTION (...) query hints are skipped without effect. SQL Server applies them, for
        // example MAXRECURSION or RECOMPILE.
        if (AcceptKw("OPTION")) SkipParens();
        if (Kw("FOR") && (Peek().Is("XML") || Peek().Is("JSON") || Peek().Is("BROWSE"))) throw Unsupported("FOR XML/JSON");
        return sb.ToString();
    }

    (string sql, string limit) QueryTerm()
    {
        if (Op("(") && (Peek().Is("SELECT") || Peek().Is("WITH")))
        {
            pos++;
            string q = Query();
            ExpectOp(")");
            return ("SELECT * FROM (" + q + ")", null);
        }
        return SelectCore();
    }

    string OrderBy()
    {
        ExpectKw("ORDER");
        ExpectKw("BY");
        var items = new List<string>();
        do
        {
            string e = Expr();
            if (AcceptKw("DESC")) e += " DESC";
            else if (AcceptKw("ASC")) e += " ASC";
            items.Add(e);
        } while (AcceptOp(","));
        return " ORDER BY " + string.Join(", ", items);
    }

    /// <summary>Set when translating SELECT ... INTO table.</summary>
    string selectInto;

    (string sql, string limit) SelectCore()
    {
        ExpectKw("SELECT");
        var sb = new StringBuilder("SELECT ");
        if (AcceptKw("DISTINCT")) sb.Append("DISTINCT ");
        else AcceptKw("ALL");
        string limit = null;
        if (AcceptKw("TOP"))
        {
            if (AcceptOp("(")) { limit = Expr(); ExpectOp(")"); }
            else limit = Primary();
            // TOP n PERCENT drops the limit, so every row is returned. WITH TIES is accepted but
            // has no effect, so rows tied with the last one are cut off at n. SQL Server returns
            // the given percentage of rows and includes ties.
            if (AcceptKw("PERCENT")) limit = null;
            if (AcceptKw("WITH")) ExpectKw("TIES");
        }
        var items = new List<string>();
        do items.Add(SelectItem()); while (AcceptOp(","));
        if (captured != null && queryDepth == 1)
        {
            capturedItems = items;
            items = captured.Count == 0 ? new List<string> { "1" } : captured.Select(c => c.sql + " AS " + Q(c.alias)).ToList();
        }
        sb.Append(string.Join(", ", items));
        if (AcceptKw("INTO")) selectInto = ObjectName();
        if (AcceptKw("FROM")) sb.Append(" FROM ").Append(FromClause(null));
        if (AcceptKw("WHERE")) sb.Append(" WHERE ").Append(Expr());
        if (Kw("GROUP") && Peek().Is("BY"))
        {
            pos += 2;
            // GROUP BY ALL loses its ALL here, so groups whose rows all fail the WHERE clause are
            // left out. SQL Server returns those groups with NULL aggregate values.
            AcceptKw("ALL");
            sb.Append(" GROUP BY ").Append(ExprList());
            if (Kw("WITH") && (Peek().Is("ROLLUP") || Peek().Is("CUBE"))) throw Unsupported("WITH ROLLUP/CUBE");
        }
        if (AcceptKw("HAVING")) sb.Append(" HAVING ").Append(Expr());
        return (sb.ToString(), limit);
    }

    string SelectItem()
    {
        if (AcceptOp("*")) return "*";
        int k = 0;
        while (tokens[pos + k].Kind is TokenKind.Ident or TokenKind.QuotedIdent && tokens[pos + k + 1].IsOp(".")) k += 2;
        if (k > 0 && tokens[pos + k].IsOp("*"))
        {
            string table = tokens[pos + k - 2].Text;
            pos += k + 1;
            return Q(table) + ".*";
        }
        if (Cur.Kind == TokenKind.Variable && Peek().IsOp("=") && assignSlots != null)
        {
            int slot = assignSlots[ParamName(Cur.Text)];
            pos += 2;
            inAssignment = queryDepth == 1;
            try { return $"tsql_assign({slot}, {Expr()})"; }
            finally { inAssignment = false; }
        }
        if (Cur.Kind == TokenKind.Variable && Peek().Kind == TokenKind.Operator && Peek().Text.Length == 2 && Peek().Text[1] == '=')
            throw Unsupported("compound assignment in SELECT");
        string alias = null;
        if ((Cur.IsName || Cur.Kind == TokenKind.String) && Peek().IsOp("="))
        {
            alias = Cur.Text;
            pos += 2;
        }
        int start = pos;
        lastHint = default;
        string e = Expr();
        var hint = lastHint.start == start && lastHint.end == pos ? lastHint.type : null;
        if (alias == null)
        {
            if (AcceptKw("AS")) { alias = Cur.Text; pos++; }
            else if (Cur.IsName || Cur.Kind == TokenKind.String) { alias = Cur.Text; pos++; }
        }
        bool plainColumn = tokens[start].Kind is TokenKind.Ident or TokenKind.QuotedIdent && e.StartsWith('[') && !e.Contains('(');
        if (alias == null && !plainColumn) alias = "__expr" + (++exprCount);
        if (alias != null && hint != null) Hints[alias] = hint;
        return alias == null ? e : e + " AS " + Q(alias);
    }

    sealed class Source { public string Table, Alias; }

    string FromClause(List<Source> sources)
    {
        var sb = new StringBuilder(TableSource(sources));
        while (true)
        {
            if (AcceptOp(",")) { sb.Append(", ").Append(TableSource(sources)); continue; }
            string join = null;
            if (AcceptKw("JOIN")) join = "JOIN";
            else if (Kw("INNER") && Peek().Is("JOIN")) { pos += 2; join = "JOIN"; }
            else if ((Kw("LEFT") || Kw("RIGHT") || Kw("FULL")) && (Peek().Is("JOIN") || Peek().Is("OUTER")))
            {
                join = Cur.Text.ToUpperInvariant() + " JOIN";
                pos++;
                AcceptKw("OUTER");
                ExpectKw("JOIN");
            }
            else if (Kw("CROSS") && Peek().Is("JOIN")) { pos += 2; join = "CROSS JOIN"; }
            else if ((Kw("CROSS") || Kw("OUTER")) && Peek().Is("APPLY")) throw Unsupported("APPLY");
            if (join == null) break;
            sb.Append(' ').Append(join).Append(' ').Append(TableSource(sources));
            if (join != "CROSS JOIN")
            {
                ExpectKw("ON");
                sb.Append(" ON ").Append(Expr());
            }
        }
        return sb.ToString();
    }

    string TableSource(List<Source> sources)
    {
        string sql, table = null, synonym = null;
        if (Op("("))
        {
            pos++;
            if (Kw("SELECT") || Kw("WITH")) sql = "(" + Query() + ")";
            else sql = "(" + FromClause(sources) + ")";
            ExpectOp(")");
        }
        else if (Cur.Kind == TokenKind.Variable) throw Unsupported("table variables");
        else
        {
            // The schema takes part only in the catalog-view lookup below; otherwise the table is
            // named by its last part. So s1.t and s2.t reach the same SQLite table, where SQL
            // Server keeps them apart.
            table = ObjectName(out string schema);
            if (Op("(")) throw Unsupported("table-valued functions");
            if (Synonyms.TryGetValue(table, out string baseTable)) { synonym = table; table = baseTable; }
            sql = Q(table);
            if (Catalog.TryGetValue(schema is null or "dbo" ? table : schema + "." + table, out string view))
            {
                sql = "(" + view + ")";
                if (!Kw("AS") && !Cur.IsName) sql += " AS " + Q(table);
                table = null;
            }
        }
        // Table hints such as NOLOCK, UPDLOCK or INDEX(...) are skipped, so they change neither
        // locking nor index choice as they would in SQL Server.
        SkipTableHints();
        string alias = null;
        if (AcceptKw("AS") || Cur.IsName) alias = Name();
        if (alias != null && Op("(") && table == null) throw Unsupported("derived table column lists");
        SkipTableHints();
        alias ??= synonym;      // synonym.column still names the base table's column
        if (alias != null) sql += " AS " + Q(alias);
        sources?.Add(new Source { Table = table, Alias = alias ?? table });
        return sql;
    }

    static readonly HashSet<string> TableHints = new(StringComparer.OrdinalIgnoreCase)
    { "NOLOCK", "READUNCOMMITTED", "UPDLOCK", "ROWLOCK", "HOLDLOCK", "TABLOCK", "TABLOCKX", "PAGLOCK", "READPAST", "XLOCK", "READCOMMITTED", "SERIALIZABLE", "REPEATABLEREAD", "NOWAIT", "INDEX" };

    void SkipTableHints()
    {
        if (Kw("WITH") && Peek().IsOp("(")) { pos++; SkipParens(); }
        else if (Op("(") && TableHints.Contains(Peek().Text)) SkipParens();
    }

    void SkipParens()
    {
        ExpectOp("(");
        for (int depth = 1; depth > 0; pos++)
        {
            if (AtEnd) throw Syntax();
            if (Op("(")) depth++;
            else if (Op(")")) depth--;
        }
    }

    // ---------------------------------------------------------------- DML

    string Insert()
    {
        ExpectKw("INSERT");
        AcceptKw("INTO");
        string table = BaseTable(ObjectName());
        SkipTableHints();
        var sb = new StringBuilder("INSERT INTO " + Q(table));
        if (Op("(") && !(Peek().Is("SELECT") || Peek().Is("WITH")))
        {
            pos++;
            var cols = new List<string>();
            do cols.Add(Q(ObjectName())); while (AcceptOp(","));
            ExpectOp(")");
            sb.Append(" (").Append(string.Join(", ", cols)).Append(')');
        }
        if (Kw("OUTPUT")) throw Unsupported("OUTPUT clause");
        if (AcceptKw("VALUES"))
        {
            var rows = new List<string>();
            do
            {
                ExpectOp("(");
                rows.Add("(" + ExprList() + ")");
                ExpectOp(")");
            } while (AcceptOp(","));
            sb.Append(" VALUES ").Append(string.Join(", ", rows));
        }
        else if (Kw("SELECT") || Kw("WITH") || Op("(")) sb.Append(' ').Append(Query());
        else if (AcceptKw("DEFAULT")) { ExpectKw("VALUES"); sb.Append(" DEFAULT VALUES"); }
        else if (Kw("EXEC") || Kw("EXECUTE")) throw Unsupported("INSERT ... EXEC");
        else throw Syntax();
        return sb.ToString();
    }

    string Update()
    {
        ExpectKw("UPDATE");
        if (Kw("TOP")) throw Unsupported("UPDATE TOP");
        string target = BaseTable(ObjectName());
        SkipTableHints();
        ExpectKw("SET");
        var sets = new List<(string col, string expr)>();
        do
        {
            if (Cur.Kind == TokenKind.Variable) throw Unsupported("assigning variables in UPDATE");
            string col = ObjectName();
            string op = Cur.Text;
            if (Cur.Kind != TokenKind.Operator || !(op == "=" || (op.Length == 2 && op[1] == '=' && op[0] is '+' or '-' or '*' or '/' or '%'))) throw Syntax();
            pos++;
            string e = Expr();
            if (op == "+=") e = $"tsql_add({Q(col)}, {e})";
            else if (op != "=") e = $"({Q(col)} {op[0]} {e})";
            sets.Add((col, e));
        } while (AcceptOp(","));
        if (Kw("OUTPUT")) throw Unsupported("OUTPUT clause");
        string from = null, where = null;
        var sources = new List<Source>();
        if (AcceptKw("FROM")) from = FromClause(sources);
        if (AcceptKw("WHERE")) where = Expr();
        if (from == null)
            return $"UPDATE {Q(target)} SET {string.Join(", ", sets.Select(s => Q(s.col) + " = " + s.expr))}" + (where == null ? "" : " WHERE " + where);
        var src = FindSource(sources, target);
        string cond = where == null ? "" : " AND (" + where + ")";
        if (src == null)
        {
            string w = where == null ? "" : " WHERE " + where;
            return $"UPDATE {Q(target)} SET {string.Join(", ", sets.Select(s => $"{Q(s.col)} = (SELECT {s.expr} FROM {from}{w} LIMIT 1)"))} WHERE EXISTS (SELECT 1 FROM {from}{w})";
        }
        string key = $"{Q(src.Alias)}.rowid";
        return $"UPDATE {Q(src.Table)} AS [__u] SET {string.Join(", ", sets.Select(s => $"{Q(s.col)} = (SELECT {s.expr} FROM {from} WHERE {key} = [__u].rowid{cond} LIMIT 1)"))} "
             + $"WHERE rowid IN (SELECT {key} FROM {from}" + (where == null ? ")" : " WHERE " + where + ")");
    }

    static Source FindSource(List<Source> sources, string target) =>
        sources.FirstOrDefault(s => s.Table != null && string.Equals(s.Alias, target, StringComparison.OrdinalIgnoreCase))
        ?? sources.FirstOrDefault(s => s.Table != null && string.Equals(s.Table, target, StringComparison.OrdinalIgnoreCase));

    string Delete()
    {
        ExpectKw("DELETE");
        if (Kw("TOP")) throw Unsupported("DELETE TOP");
        AcceptKw("FROM");
        string target = BaseTable(ObjectName());
        SkipTableHints();
        if (Kw("OUTPUT")) throw Unsupported("OUTPUT clause");
        string from = null, where = null;
        var sources = new List<Source>();
        if (AcceptKw("FROM")) from = FromClause(sources);
        if (AcceptKw("WHERE")) where = Expr();
        if (from == null) return $"DELETE FROM {Q(target)}" + (where == null ? "" : " WHERE " + where);
        var src = FindSource(sources, target);
        string w = where == null ? "" : " WHERE " + where;
        if (src == null) return $"DELETE FROM {Q(target)} WHERE EXISTS (SELECT 1 FROM {from}{w})";
        return $"DELETE FROM {Q(src.Table)} WHERE rowid IN (SELECT {Q(src.Alias)}.rowid FROM {from}{w})";
    }

    // ---------------------------------------------------------------- DDL

    /// <summary>CREATE TABLE (after the keywords): SQLite statements to run.</summary>
    List<string> CreateTable()
    {
        string table = ObjectName();
        bool temp = table.StartsWith('#');
        ExpectOp("(");
        var cols = new List<(string name, string def)>();
        var constraints = new List<string>();
        string identity = null;
        long seed = 1;
        List<string> primaryKey = null;
        do
        {
            if (Op(")")) break;
            // Inline INDEX definitions are parsed and not created. FOREIGN KEY constraints are
            // parsed and dropped, so references are never enforced, unlike in SQL Server.
            // CONSTRAINT names are discarded.
            if (Kw("CONSTRAINT") || Kw("PRIMARY") || Kw("UNIQUE") || Kw("FOREIGN") || Kw("CHECK") || Kw("INDEX"))
            {
                if (AcceptKw("CONSTRAINT")) Name();
                if (AcceptKw("PRIMARY")) { ExpectKw("KEY"); primaryKey = KeyColumns(); }
                else if (AcceptKw("UNIQUE")) constraints.Add("UNIQUE (" + string.Join(", ", KeyColumns().Select(Q)) + ")");
                else if (AcceptKw("CHECK")) { AcceptKw("NOT"); AcceptKw("FOR"); AcceptKw("REPLICATION"); ExpectOp("("); constraints.Add("CHECK (" + Expr() + ")"); ExpectOp(")"); }
                else if (AcceptKw("INDEX")) { Name(); AcceptKw("UNIQUE"); AcceptKw("CLUSTERED"); AcceptKw("NONCLUSTERED"); KeyColumns(); }
                else { ExpectKw("FOREIGN"); ExpectKw("KEY"); KeyColumns(); SkipReferences(); }
                continue;
            }
            string col = Name();
            if (AcceptKw("AS"))
            {
                cols.Add((col, Q(col) + " AS (" + Expr() + ")"));
                SkipColumnTail();
                continue;
            }
            var type = TypeName();
            string typeSql = type.Length < 0 ? type.Name : type.ToString();    // SQLite type names take no (max)
            bool notNull = false, pk = false, unique = false, isIdentity = false;
            string collate = type.IsText ? " COLLATE NOCASE" : "", def = null, check = null;
            while (!Op(",") && !Op(")") && !AtEnd)
            {
                if (AcceptKw("IDENTITY"))
                {
                    isIdentity = true;
                    if (AcceptOp("("))
                    {
                        string s = Expr();
                        seed = long.TryParse(s.Trim('(', ')', ' '), out long v) ? v : 1;
                        ExpectOp(",");
                        // The IDENTITY increment is parsed and ignored. AUTOINCREMENT always adds
                        // 1, so IDENTITY(100, 10) gives 100, 101, 102 here where SQL Server gives
                        // 100, 110, 120.
                        Expr();
                        ExpectOp(")");
                    }
                }
                else if (AcceptKw("NOT")) { if (AcceptKw("NULL")) notNull = true; else { ExpectKw("FOR"); ExpectKw("REPLICATION"); } }
                else if (AcceptKw("NULL")) { }
                else if (AcceptKw("COLLATE")) collate = " COLLATE " + Collation(Name());
                else if (AcceptKw("CONSTRAINT")) Name();
                else if (AcceptKw("DEFAULT")) def = DefaultValue(Expr());
                else if (AcceptKw("PRIMARY")) { ExpectKw("KEY"); AcceptKw("CLUSTERED"); AcceptKw("NONCLUSTERED"); pk = true; SkipIndexOptions(); }
                else if (AcceptKw("UNIQUE")) { AcceptKw("CLUSTERED"); AcceptKw("NONCLUSTERED"); unique = true; SkipIndexOptions(); }
                else if (AcceptKw("CHECK")) { ExpectOp("("); check = Expr(); ExpectOp(")"); }
                else if (Kw("REFERENCES") || Kw("FOREIGN")) { AcceptKw("FOREIGN"); AcceptKw("KEY"); SkipReferences(); }
                else if (AcceptKw("ROWGUIDCOL") || AcceptKw("SPARSE") || AcceptKw("FILESTREAM")) { }
                else throw Syntax();
            }
            if (isIdentity)
            {
                identity = col;
                // An identity column always becomes SQLite INTEGER PRIMARY KEY, whatever its
                // declared type and whether or not it was declared a key. SQL Server does not make
                // an identity column a key. A primary key declared on other columns is therefore
                // demoted to UNIQUE below, which allows NULLs where a SQL Server primary key would
                // not.
                cols.Add((col, $"{Q(col)} INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL"));
                continue;
            }
            if (pk) primaryKey = new List<string> { col };
            var sb = new StringBuilder(Q(col) + " " + typeSql);
            if (notNull) sb.Append(" NOT NULL");
            if (def != null) sb.Append(" DEFAULT ").Append(def);
            // A SQLite UNIQUE constraint lets many rows hold NULL in the column. A SQL Server
            // unique constraint treats NULLs as equal and allows only one.
            if (unique) sb.Append(" UNIQUE");
            if (check != null) sb.Append(" CHECK (").Append(check).Append(')');
            sb.Append(collate);
            cols.Add((col, sb.ToString()));
        } while (AcceptOp(","));
        ExpectOp(")");
        SkipStorageClauses();
        if (primaryKey != null)
        {
            if (identity == null) constraints.Insert(0, "PRIMARY KEY (" + string.Join(", ", primaryKey.Select(Q)) + ")");
            else if (!(primaryKey.Count == 1 && string.Equals(primaryKey[0], identity, StringComparison.OrdinalIgnoreCase)))
                constraints.Insert(0, "UNIQUE (" + string.Join(", ", primaryKey.Select(Q)) + ")");
        }
        var list = new List<string>
        {
            $"CREATE {(temp ? "TEMP " : "")}TABLE {Q(table)} (" + string.Join(", ", cols.Select(c => c.def).Concat(constraints)) + ")"
        };
        if (identity != null && seed != 1)
            list.Add($"INSERT INTO {(temp ? "temp." : "")}sqlite_sequence (name, seq) VALUES ({Lit(table)}, {seed - 1})");
        return list;
    }

    static string DefaultValue(string sql)
    {
        string s = sql;
        while (s.StartsWith('(') && s.EndsWith(')') && Balanced(s.Substring(1, s.Length - 2))) s = s.Substring(1, s.Length - 2).Trim();
        if (s == "NULL" || System.Text.RegularExpressions.Regex.IsMatch(s, @"^(\(- )?[0-9.]+\)?$|^'([^']|'')*'$"))
            return s.StartsWith("(- ") ? "-" + s.Substring(3, s.Length - 4) : s;
        return "(" + s + ")";
    }

    static bool Balanced(string s)
    {
        int depth = 0;
        bool inString = false;
        foreach (char c in s)
        {
            if (c == '\'') inString = !inString;
            else if (!inString && c == '(') depth++;
            else if (!inString && c == ')' && --depth < 0) return false;
        }
        return depth == 0;
    }

    List<string> KeyColumns()
    {
        AcceptKw("CLUSTERED");
        AcceptKw("NONCLUSTERED");
        ExpectOp("(");
        var list = new List<string>();
        do
        {
            list.Add(Name());
            if (!AcceptKw("ASC")) AcceptKw("DESC");
        } while (AcceptOp(","));
        ExpectOp(")");
        SkipIndexOptions();
        return list;
    }

    void SkipIndexOptions()
    {
        while (true)
        {
            if (Kw("WITH") && Peek().IsOp("(")) { pos++; SkipParens(); }
            else if (Kw("ON") && (Peek().Kind == TokenKind.QuotedIdent || Peek().Is("PRIMARY") || Peek().Kind == TokenKind.Ident && !Reserved.Contains(Peek().Text))) pos += 2;
            else if (Kw("ON") && Peek().Kind == TokenKind.Ident && Peek(2).IsOp("(")) { pos += 2; SkipParens(); }
            else return;
        }
    }

    void SkipStorageClauses()
    {
        while (true)
        {
            SkipIndexOptions();
            if (AcceptKw("TEXTIMAGE_ON") || AcceptKw("FILESTREAM_ON")) Name();
            else return;
        }
    }

    void SkipReferences()
    {
        if (!AcceptKw("REFERENCES")) return;
        ObjectName();
        if (Op("(")) SkipParens();
        while (Kw("ON") && (Peek().Is("DELETE") || Peek().Is("UPDATE")))
        {
            pos += 2;
            if (AcceptKw("NO")) ExpectKw("ACTION");
            else if (AcceptKw("SET")) { if (!AcceptKw("NULL")) ExpectKw("DEFAULT"); }
            else ExpectKw("CASCADE");
        }
        AcceptKw("NOT"); AcceptKw("FOR"); AcceptKw("REPLICATION");
    }

    void SkipColumnTail()
    {
        while (!Op(",") && !Op(")") && !AtEnd) pos++;
    }

    /// <summary>CREATE [UNIQUE] [CLUSTERED|NONCLUSTERED] INDEX (after CREATE).</summary>
    string CreateIndex()
    {
        bool unique = AcceptKw("UNIQUE");
        AcceptKw("CLUSTERED");
        AcceptKw("NONCLUSTERED");
        ExpectKw("INDEX");
        string name = Name();
        ExpectKw("ON");
        string table = ObjectName();
        ExpectOp("(");
        var cols = new List<string>();
        do
        {
            string c = Q(Name());
            if (AcceptKw("DESC")) c += " DESC"; else AcceptKw("ASC");
            cols.Add(c);
        } while (AcceptOp(","));
        ExpectOp(")");
        // INCLUDE columns are skipped and a filtered WHERE is passed through. Storage options are
        // skipped.
        if (AcceptKw("INCLUDE")) SkipParens();
        string where = AcceptKw("WHERE") ? " WHERE " + Expr() : "";
        SkipStorageClauses();
        // The SQLite index is named table_name, and IF NOT EXISTS makes a repeated CREATE INDEX a
        // silent no-op. SQL Server raises an error when the index already exists on the table.
        return $"CREATE {(unique ? "UNIQUE " : "")}INDEX IF NOT EXISTS {Q(table + "_" + name)} ON {Q(table)} ({string.Join(", ", cols)}){where}";
    }

    /// <summary>ALTER TABLE (after the keywords).</summary>
    Stmt AlterTable()
    {
        string table = ObjectName();
        var list = new List<Stmt>();
        if (AcceptKw("WITH")) { if (!AcceptKw("CHECK")) ExpectKw("NOCHECK"); }
        if ((Kw("CHECK") || Kw("NOCHECK")) && Peek().Is("CONSTRAINT"))
        {
            pos += 2;
            do Name(); while (AcceptOp(","));
            return new NoopStmt();
        }
        if (AcceptKw("ADD"))
        {
            do
            {
                if (Kw("CONSTRAINT") || Kw("PRIMARY") || Kw("FOREIGN") || Kw("UNIQUE") || Kw("CHECK") || Kw("DEFAULT")) list.Add(AddConstraint(table));
                else
                {
                    var p = new Parser("CREATE TABLE __x (" + ColumnDefinitionText() + ")") { pos = 2 };
                    string def = p.CreateTable()[0];
                    def = def.Substring(def.IndexOf('(') + 1, def.Length - def.IndexOf('(') - 2);
                    list.Add(Sql($"ALTER TABLE {Q(table)} ADD COLUMN {def}", 0));
                }
            } while (AcceptOp(","));
            return new BlockStmt { Body = list };
        }
        if (AcceptKw("DROP"))
        {
            // DROP CONSTRAINT does nothing here, so a UNIQUE or CHECK constraint created with the
            // table stays in force. SQL Server removes it.
            if (AcceptKw("CONSTRAINT")) { do Name(); while (AcceptOp(",")); return new NoopStmt(); }
            AcceptKw("COLUMN");
            do list.Add(Sql($"ALTER TABLE {Q(table)} DROP COLUMN {Q(Name())}", 0)); while (AcceptOp(","));
            return new BlockStmt { Body = list };
        }
        // ALTER COLUMN is skipped up to the next statement. The column keeps its old type, length
        // and nullability, where SQL Server would change them.
        if (AcceptKw("ALTER")) { while (!AtEnd && !Op(";") && !IsStatementStart()) pos++; return new NoopStmt(); }
        throw Syntax();
    }

    /// <summary>ALTER TABLE t ADD [CONSTRAINT x] DEFAULT|PRIMARY KEY|UNIQUE|CHECK|FOREIGN KEY ...</summary>
    Stmt AddConstraint(string table)
    {
        string name = AcceptKw("CONSTRAINT") ? Name() : null;
        if (AcceptKw("DEFAULT"))
        {
            string def = DefaultValue(Expr());
            ExpectKw("FOR");
            string column = Name();
            if (AcceptKw("WITH")) ExpectKw("VALUES");
            return new AlterDefaultStmt { Table = table, Column = column, Default = def };
        }
        if (AcceptKw("PRIMARY")) ExpectKw("KEY");
        else if (!AcceptKw("UNIQUE"))
        {
            // CHECK and FOREIGN KEY constraints added this way are parsed and discarded, so they
            // are never enforced. SQL Server enforces them from then on.
            if (AcceptKw("CHECK")) { AcceptKw("NOT"); AcceptKw("FOR"); AcceptKw("REPLICATION"); SkipParens(); }
            else { ExpectKw("FOREIGN"); ExpectKw("KEY"); KeyColumns(); SkipReferences(); }
            return new NoopStmt();
        }
        var cols = KeyColumns();
        // ADD PRIMARY KEY and ADD UNIQUE both become a unique index. NULLs remain allowed and may
        // repeat. A SQL Server primary key requires non-null columns, and a SQL Server unique
        // constraint allows only one NULL.
        return Sql($"CREATE UNIQUE INDEX IF NOT EXISTS {Q(table + "_" + (name ?? string.Join("_", cols)))} ON {Q(table)} ({string.Join(", ", cols.Select(Q))})", 0);
    }

    /// <summary>The CREATE TABLE text with a DEFAULT added to one column, or null if there is no such column.</summary>
    public static string WithColumnDefault(string createSql, string column, string def)
    {
        var toks = Lexer.Tokenize(createSql);
        int depth = 0;
        for (int i = 0; i < toks.Count; i++)
        {
            if (toks[i].IsOp("(")) depth++;
            else if (toks[i].IsOp(")")) depth--;
            else if (depth == 1 && (toks[i - 1].IsOp("(") || toks[i - 1].IsOp(",")) && toks[i].Kind is TokenKind.Ident or TokenKind.QuotedIdent
                     && string.Equals(toks[i].Text, column, StringComparison.OrdinalIgnoreCase))
            {
                int d = 1, j = i + 1;
                for (; j < toks.Count && toks[j].Kind != TokenKind.End; j++)
                {
                    if (toks[j].IsOp("(")) d++;
                    else if (toks[j].IsOp(")") && --d == 0) break;
                    else if (toks[j].IsOp(",") && d == 1) break;
                }
                return createSql.Insert(toks[j].Pos, " DEFAULT " + def + " ");
            }
        }
        return null;
    }

    string ColumnDefinitionText()
    {
        int start = Cur.Pos, depth = 0;
        while (!AtEnd && !(depth == 0 && (Op(",") || Op(";") || IsStatementStart())))
        {
            if (Op("(")) depth++;
            if (Op(")")) depth--;
            pos++;
        }
        return source.Substring(start, Cur.Pos - start);
    }
}
