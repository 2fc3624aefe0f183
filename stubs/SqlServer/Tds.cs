// SqlServer stand-in (a stand-in for Microsoft SQL Server, see Program.cs): the TDS 7.4 protocol.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Threading;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

/// <summary>Builds a TDS token stream (little endian, strings UTF-16).</summary>
sealed class TdsWriter
{
    public readonly MemoryStream Buffer = new();
    public void U8(int v) => Buffer.WriteByte((byte)v);
    public void U16(int v) { U8(v); U8(v >> 8); }
    public void I32(int v) => Buffer.Write(BitConverter.GetBytes(v));
    public void I64(long v) => Buffer.Write(BitConverter.GetBytes(v));
    public void Bytes(byte[] b) => Buffer.Write(b);
    public void BVarChar(string s) { s ??= ""; if (s.Length > 255) s = s.Substring(0, 255); U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { s ??= ""; if (s.Length > 32000) s = s.Substring(0, 32000); U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public long Position => Buffer.Position;

    /// <summary>A token with a USHORT length: writes the token byte, reserves the length and fills it in after body().</summary>
    public void Sized(byte token, Action body)
    {
        U8(token);
        long at = Buffer.Position;
        U16(0);
        body();
        long end = Buffer.Position;
        Buffer.Position = at;
        U16((int)(end - at - 2));
        Buffer.Position = end;
    }
}

/// <summary>How one result column goes over the wire.</summary>
enum ColKind { Int1, Int2, Int4, Int8, Bit, Decimal, Float, Real, DateTime, Guid, NVarChar, VarBinary }

sealed class Column
{
    public string Name;
    public ColKind Kind;
    public byte Scale;
}

static class ColumnTypes
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly Regex DateTimeText = new(@"^\d{4}-\d{2}-\d{2}[ T]\d{2}:\d{2}(:\d{2}(\.\d{1,7})?)?$", RegexOptions.Compiled);

    /// <summary>Picks the TDS type from the declared SQL Server type when the values fit it, else from the values.</summary>
    public static Column Decide(string name, string declType, List<object[]> rows, int index)
    {
        var col = new Column { Name = name };
        IEnumerable<object> values = rows.Select(r => r[index]).Where(v => v != null);
        SqlType t = null;
        if (!string.IsNullOrEmpty(declType))
        {
            try { t = SqlType.Parse(declType); } catch (TsqlException) { }
        }
        if (t != null && FromDeclared(col, t) && values.All(v => Fits(col, v))) return col;

        var list = values.ToList();
        // When no declared type fits, the wire type is guessed from the values, and a column that
        // is empty or all NULL goes out as nvarchar; SQL Server derives result column types from
        // the query itself, whatever the values.
        if (list.Count == 0) col.Kind = ColKind.NVarChar;
        else if (list.All(v => v is long)) col.Kind = list.All(v => (long)v is >= int.MinValue and <= int.MaxValue) ? ColKind.Int4 : ColKind.Int8;
        else if (list.All(v => v is long or double))
        {
            if (list.All(v => Fits(new Column { Kind = ColKind.Decimal, Scale = 6 }, v)))
            {
                col.Kind = ColKind.Decimal;
                col.Scale = (byte)list.Max(v => v is double d ? Scale(d) : 0);
            }
            else col.Kind = ColKind.Float;
        }
        else if (list.All(v => v is string s && DateTimeText.IsMatch(s) && Values.TryDate(s, out _))) col.Kind = ColKind.DateTime;
        else if (list.All(v => v is byte[])) col.Kind = ColKind.VarBinary;
        else col.Kind = ColKind.NVarChar;
        return col;
    }

    static int Scale(double d)
    {
        decimal m = Math.Round((decimal)d, 6, MidpointRounding.AwayFromZero) / 1.000000000000000000000000000000000m;
        return (decimal.GetBits(m)[3] >> 16) & 0xFF;
    }

    static bool FromDeclared(Column col, SqlType t)
    {
        switch (t.Name)
        {
            case "tinyint": col.Kind = ColKind.Int1; break;
            case "smallint": col.Kind = ColKind.Int2; break;
            case "int": case "integer": col.Kind = ColKind.Int4; break;
            case "bigint": col.Kind = ColKind.Int8; break;
            case "bit": col.Kind = ColKind.Bit; break;
            case "decimal": case "numeric": col.Kind = ColKind.Decimal; col.Scale = (byte)Math.Clamp(t.Scale, 0, 38); break;
            // Money and smallmoney columns go out as decimal with scale 4, not as the money types
            // SQL Server sends for them.
            case "money": case "smallmoney": col.Kind = ColKind.Decimal; col.Scale = 4; break;
            case "float": case "double": col.Kind = ColKind.Float; break;
            case "real": col.Kind = ColKind.Real; break;
            // Date and datetime2 columns are sent as datetime, and time and datetimeoffset as text
            // (the next case), while SQL Server sends each of them with its own TDS 7.4 type.
            case "datetime": case "smalldatetime": case "date": case "datetime2": col.Kind = ColKind.DateTime; break;
            case "uniqueidentifier": col.Kind = ColKind.Guid; break;
            case "char": case "varchar": case "nchar": case "nvarchar": case "text": case "ntext": case "xml": case "sysname": case "time":
            case "datetimeoffset":
                col.Kind = ColKind.NVarChar; break;
            case "binary": case "varbinary": case "image": case "timestamp": case "rowversion": case "blob": col.Kind = ColKind.VarBinary; break;
            default: return false;
        }
        return true;
    }

    static bool Fits(Column col, object v)
    {
        switch (col.Kind)
        {
            case ColKind.Int1: case ColKind.Int2: case ColKind.Int4: case ColKind.Int8:
            {
                if (!Values.TryNumber(v, out double d, out long l, out bool isLong) || double.IsNaN(d)) return false;
                if (!isLong) { if (Math.Abs(d) >= 9.2e18) return false; l = (long)Math.Truncate(d); }
                if (col.Kind == ColKind.Int1 && l is < 0 or > 255) col.Kind = l is >= short.MinValue and <= short.MaxValue ? ColKind.Int2 : ColKind.Int4;
                if (col.Kind == ColKind.Int2 && l is < short.MinValue or > short.MaxValue) col.Kind = ColKind.Int4;
                if (col.Kind == ColKind.Int4 && l is < int.MinValue or > int.MaxValue) col.Kind = ColKind.Int8;
                return true;
            }
            case ColKind.Bit: return v is long or double || (v is string s && (s is "0" or "1" || bool.TryParse(s, out _)));
            case ColKind.Decimal:
                try { ToDecimal(v); return true; } catch { return false; }
            case ColKind.Float: case ColKind.Real: return Values.TryNumber(v, out _, out _, out _);
            case ColKind.DateTime: return Values.TryDate(v, out _) && v is string;
            case ColKind.Guid: return v is string g ? Guid.TryParse(g, out _) : v is byte[] b && b.Length == 16;
            default: return true;
        }
    }

    static decimal ToDecimal(object v) => v switch
    {
        long l => l,
        double d => (decimal)d,
        string s => decimal.Parse(s.Trim(), NumberStyles.Float, Inv),
        _ => throw new InvalidCastException(),
    };

    public static void WriteMetadata(TdsWriter w, Column c)
    {
        w.I32(0);          // user type
        // Every column is flagged nullable whatever its definition, whereas SQL Server sends each
        // column's real nullability.
        w.U16(0x0001);     // nullable
        switch (c.Kind)
        {
            case ColKind.Int1: w.U8(0x26); w.U8(1); break;
            case ColKind.Int2: w.U8(0x26); w.U8(2); break;
            case ColKind.Int4: w.U8(0x26); w.U8(4); break;
            case ColKind.Int8: w.U8(0x26); w.U8(8); break;
            case ColKind.Bit: w.U8(0x68); w.U8(1); break;
            // Decimals always carry precision 38 and the decided scale, unlike SQL Server, which
            // sends the column's declared precision.
            case ColKind.Decimal: w.U8(0x6A); w.U8(17); w.U8(38); w.U8(c.Scale); break;
            case ColKind.Float: w.U8(0x6D); w.U8(8); break;
            case ColKind.Real: w.U8(0x6D); w.U8(4); break;
            case ColKind.DateTime: w.U8(0x6F); w.U8(8); break;
            case ColKind.Guid: w.U8(0x24); w.U8(16); break;
            // Every text column goes out as nvarchar(max) with one fixed collation, and every
            // binary column as varbinary(max), whereas SQL Server sends the declared length and
            // the column's own collation.
            case ColKind.NVarChar: w.U8(0xE7); w.U16(0xFFFF); w.Bytes(TdsConnection.Collation); break;
            case ColKind.VarBinary: w.U8(0xA5); w.U16(0xFFFF); break;
        }
        w.BVarChar(c.Name);
    }

    public static void WriteValue(TdsWriter w, Column c, object v)
    {
        if (v == null)
        {
            if (c.Kind is ColKind.NVarChar or ColKind.VarBinary) w.I64(-1);
            else w.U8(0);
            return;
        }
        switch (c.Kind)
        {
            case ColKind.Int1: case ColKind.Int2: case ColKind.Int4: case ColKind.Int8:
            {
                Values.TryNumber(v, out double d, out long l, out bool isLong);
                if (!isLong) l = (long)Math.Truncate(d);
                int size = c.Kind switch { ColKind.Int1 => 1, ColKind.Int2 => 2, ColKind.Int4 => 4, _ => 8 };
                w.U8(size);
                w.Bytes(BitConverter.GetBytes(l).AsSpan(0, size).ToArray());
                break;
            }
            case ColKind.Bit:
                w.U8(1);
                w.U8(v is string s ? (s == "1" || (bool.TryParse(s, out bool b) && b) ? 1 : 0) : Convert.ToDouble(v, Inv) != 0 ? 1 : 0);
                break;
            case ColKind.Decimal:
            {
                decimal m = Math.Round(ToDecimal(v), Math.Min((int)c.Scale, 28), MidpointRounding.AwayFromZero);
                int[] bits = decimal.GetBits(m);
                int scale = (bits[3] >> 16) & 0xFF;
                var mag = (new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64))
                          * BigInteger.Pow(10, c.Scale - scale);
                w.U8(17);
                w.U8(m < 0 ? 0 : 1);
                var bytes = new byte[16];
                mag.ToByteArray(isUnsigned: true).AsSpan().CopyTo(bytes);
                w.Bytes(bytes);
                break;
            }
            case ColKind.Float:
                Values.TryNumber(v, out double f, out _, out _);
                w.U8(8); w.I64(BitConverter.DoubleToInt64Bits(f));
                break;
            case ColKind.Real:
                Values.TryNumber(v, out double r, out _, out _);
                w.U8(4); w.I32(BitConverter.SingleToInt32Bits((float)r));
                break;
            case ColKind.DateTime:
            {
                Values.TryDate(v, out DateTime d);
                int days = (d.Date - new DateTime(1900, 1, 1)).Days;
                long ticks = (long)Math.Round(d.TimeOfDay.Ticks / (double)TimeSpan.TicksPerMillisecond * 0.3);
                if (ticks >= 25920000) { days++; ticks = 0; }
                w.U8(8); w.I32(days); w.I32((int)ticks);
                break;
            }
            case ColKind.Guid:
                w.U8(16);
                w.Bytes(v is byte[] g ? g : Guid.Parse((string)v).ToByteArray());
                break;
            case ColKind.NVarChar:
                Plp(w, Encoding.Unicode.GetBytes(Values.ToText(v)));
                break;
            case ColKind.VarBinary:
                Plp(w, v is byte[] bin ? bin : Encoding.UTF8.GetBytes(Values.ToText(v)));
                break;
        }
    }

    static void Plp(TdsWriter w, byte[] data)
    {
        w.I64(data.Length);
        if (data.Length > 0) { w.I32(data.Length); w.Bytes(data); }
        w.I32(0);
    }
}

/// <summary>Writes what the interpreter produces as TDS tokens of the current response.</summary>
sealed class TdsSink : IResultSink
{
    public const int More = 0x01, Error = 0x02, Count = 0x10, Attention = 0x20;
    public TdsWriter W = new();
    public int ProcDepth { get; set; }
    public long LastDoneStatus = -1;       // position of the status of the DONE token written last, if it is the last token

    public void Reset() { W = new TdsWriter(); LastDoneStatus = -1; ProcDepth = 0; }

    public void Rows(ResultSet rs)
    {
        var cols = rs.Names.Select((n, i) => ColumnTypes.Decide(n, rs.Types[i], rs.Rows, i)).ToList();
        W.U8(0x81);
        W.U16(cols.Count);
        foreach (var c in cols) ColumnTypes.WriteMetadata(W, c);
        foreach (var row in rs.Rows)
        {
            W.U8(0xD1);
            for (int i = 0; i < cols.Count; i++) ColumnTypes.WriteValue(W, cols[i], row[i]);
        }
        LastDoneStatus = -1;
    }

    public void Done(byte curCmd, long count) => WriteDone(ProcDepth > 0 ? (byte)0xFF : (byte)0xFD, More | Count, curCmd, count);

    public void WriteDone(byte token, int status, int curCmd, long count)
    {
        W.U8(token);
        LastDoneStatus = W.Position;
        W.U16(status);
        W.U16(curCmd);
        W.I64(count);
    }

    /// <summary>Ends a batch response: the last DONE loses its "more" flag.</summary>
    public void Finish(bool error)
    {
        if (!error && LastDoneStatus >= 0)
        {
            long end = W.Position;
            W.Buffer.Position = LastDoneStatus;
            int lo = W.Buffer.ReadByte();
            W.Buffer.Position = LastDoneStatus;
            W.U8(lo & ~More);
            W.Buffer.Position = end;
        }
        else WriteDone(0xFD, error ? Error : 0, 0, 0);
    }

    public void Message(TsqlException e, bool error, string proc, int line)
    {
        W.Sized(error ? (byte)0xAA : (byte)0xAB, () =>
        {
            W.I32(e.Number);
            W.U8(e.State);
            W.U8(error ? Math.Max(e.Severity, 11) : e.Severity);
            W.UsVarChar(e.Message);
            // The server name in every message is the fixed text localhost, not the name of the
            // host that runs the process.
            W.BVarChar("localhost");
            W.BVarChar(proc ?? "");
            W.I32(line);
        });
        LastDoneStatus = -1;
        if (error) Console.Error.WriteLine($"SqlServer stand-in: error {e.Number}: {e.Message}");
    }

    public void TransactionChange(byte type, byte[] descriptor)
    {
        W.Sized(0xE3, () =>
        {
            W.U8(type);
            if (type == 8) { W.U8(8); W.Bytes(descriptor); W.U8(0); }
            else { W.U8(0); W.U8(8); W.Bytes(descriptor); }
        });
        LastDoneStatus = -1;
    }
}

/// <summary>One client connection: packets, login, and the requests (SQL batch, RPC, transaction manager, attention).</summary>
sealed class TdsConnection
{
    // Chinese_PRC_CI_AS: LCID 0x0804, ignore case/kana/width, sort id 0
    public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
    static int nextSpid = 51;
    static readonly bool Log = Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_LOG") is "1" or "true";

    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly string dataPath;
    readonly int spid = Interlocked.Increment(ref nextSpid);
    readonly TdsSink sink = new();
    int packetSize = 4096;
    Session session;

    public TdsConnection(TcpClient client, string dataPath)
    {
        this.client = client;
        this.dataPath = dataPath;
        stream = client.GetStream();
        client.NoDelay = true;
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                byte[] msg = ReadMessage(out byte type, out byte status);
                if (msg == null) break;
                sink.Reset();
                if ((status & 0x18) != 0 && session != null)
                {
                    session.Sink = sink;
                    session.Reset(keepTransaction: (status & 0x08) == 0);
                }
                if (session == null && type is not (0x12 or 0x10)) break;
                switch (type)
                {
                    case 0x12: Prelogin(); continue;
                    case 0x10: Login(msg); break;
                    case 0x01: Batch(msg); break;
                    case 0x03: Rpc(msg); break;
                    case 0x0E: TransactionManager(msg); break;
                    case 0x06: sink.WriteDone(0xFD, TdsSink.Attention, 0, 0); break;
                    default:
                        sink.Message(new TsqlException(50000, $"Unsupported TDS packet type 0x{type:X2}."), true, "", 0);
                        sink.Finish(true);
                        break;
                }
                Send(0x04, sink.W.Buffer.ToArray());
            }
        }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine("SqlServer stand-in: connection failed: " + e); }
        finally
        {
            session?.Dispose();
            client.Dispose();
        }
    }

    // ---------------------------------------------------------------- packets

    byte[] ReadMessage(out byte type, out byte status)
    {
        type = 0; status = 0;
        var body = new MemoryStream();
        var header = new byte[8];
        bool first = true;
        while (true)
        {
            if (!ReadExact(header)) return null;
            if (first) { type = header[0]; status = header[1]; first = false; }
            int length = (header[2] << 8) | header[3];
            var data = new byte[Math.Max(length - 8, 0)];
            if (!ReadExact(data)) return null;
            body.Write(data);
            if ((header[1] & 0x01) != 0) return body.ToArray();
        }
    }

    bool ReadExact(byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n <= 0) return false;
            read += n;
        }
        return true;
    }

    void Send(byte type, byte[] data)
    {
        int max = packetSize - 8, offset = 0;
        byte id = 1;
        var packets = new MemoryStream();
        do
        {
            int n = Math.Min(max, data.Length - offset);
            bool last = offset + n >= data.Length;
            int length = n + 8;
            packets.Write(new byte[] { type, (byte)(last ? 1 : 0), (byte)(length >> 8), (byte)length, (byte)(spid >> 8), (byte)spid, id++, 0 });
            packets.Write(data, offset, n);
            offset += n;
        } while (offset < data.Length);
        stream.Write(packets.GetBuffer(), 0, (int)packets.Length);
    }

    readonly byte[] peek = new byte[1];

    /// <summary>True when the client sent an attention (cancel) packet or went away.</summary>
    bool AttentionWaiting()
    {
        try
        {
            if (!client.Client.Poll(0, SelectMode.SelectRead)) return false;
            if (client.Available == 0) return true;       // the client closed the connection
            return client.Client.Receive(peek, 0, 1, SocketFlags.Peek) == 1 && peek[0] == 0x06;
        }
        catch (SocketException) { return true; }
    }

    // ---------------------------------------------------------------- login

    void Prelogin()
    {
        // options: version, encryption (2 = not supported), instance ok, thread id, MARS off
        var options = new (byte token, byte[] data)[]
        {
            (0, new byte[] { 12, 0, 0x07, 0xD0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[4]), (4, new byte[] { 0 }),
        };
        var w = new MemoryStream();
        int offset = options.Length * 5 + 1;
        foreach (var (token, data) in options)
        {
            w.Write(new byte[] { token, (byte)(offset >> 8), (byte)offset, (byte)(data.Length >> 8), (byte)data.Length });
            offset += data.Length;
        }
        w.WriteByte(0xFF);
        foreach (var (_, data) in options) w.Write(data);
        Send(0x04, w.ToArray());
    }

    /// <summary>
    /// No user name or password is read or checked, so any login succeeds, whereas SQL Server
    /// rejects bad credentials.
    /// </summary>
    void Login(byte[] msg)
    {
        int requested = BitConverter.ToInt32(msg, 8);
        string database = ReadLoginString(msg, 68);
        if (string.IsNullOrEmpty(database)) database = "master";
        session ??= new Session(dataPath, spid) { Sink = sink, Cancelled = AttentionWaiting };
        var w = sink.W;
        // The requested database name is only echoed back; it is not checked, whereas SQL Server
        // fails the login for a database that does not exist.
        EnvChange(w, 1, database, "master");
        w.Sized(0xE3, () => { w.U8(7); w.U8(5); w.Bytes(Collation); w.U8(0); });
        EnvChange(w, 2, "us_english", "us_english");
        if (requested is >= 512 and <= 32767) packetSize = requested;
        EnvChange(w, 4, packetSize.ToString(CultureInfo.InvariantCulture), "4096");
        w.Sized(0xAD, () =>
        {
            w.U8(1);
            w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });   // TDS 7.4
            w.BVarChar("Microsoft SQL Server");
            w.Bytes(new byte[] { 12, 0, 0x07, 0xD0 });
        });
        sink.WriteDone(0xFD, 0, 0, 0);
    }

    static string ReadLoginString(byte[] msg, int at)
    {
        int offset = BitConverter.ToUInt16(msg, at), length = BitConverter.ToUInt16(msg, at + 2);
        return length == 0 || offset + length * 2 > msg.Length ? "" : Encoding.Unicode.GetString(msg, offset, length * 2);
    }

    static void EnvChange(TdsWriter w, byte type, string value, string old) =>
        w.Sized(0xE3, () => { w.U8(type); w.BVarChar(value); w.BVarChar(old); });

    // ---------------------------------------------------------------- requests

    static int SkipHeaders(byte[] msg) => msg.Length >= 4 ? BitConverter.ToInt32(msg, 0) : 0;

    void Batch(byte[] msg)
    {
        int start = SkipHeaders(msg);
        string text = Encoding.Unicode.GetString(msg, start, msg.Length - start);
        if (Log) Console.Error.WriteLine($"[{spid}] batch: {text}");
        bool error = Guarded(() => session.ExecuteBatch(text));
        sink.Finish(error);
    }

    void Rpc(byte[] msg)
    {
        var calls = new List<(string name, List<(string, object, bool)> args)>();
        bool error = Guarded(() =>
        {
            var r = new TdsReader(msg, SkipHeaders(msg));
            while (!r.AtEnd)
            {
                calls.Add(r.RpcCall());
                if (!r.AtEnd && r.PeekByte() is 0xFF or 0x80 or 0xFE) r.Skip(1);
            }
        });
        if (error) { sink.Finish(true); return; }
        for (int i = 0; i < calls.Count; i++)
        {
            var (name, args) = calls[i];
            if (Log) Console.Error.WriteLine($"[{spid}] rpc {name}: " + string.Join(", ", args.Select(a => $"{a.Item1}={Values.ToText(a.Item2)}")));
            int status = 0;
            bool failed = Guarded(() => status = session.ExecuteRpc(name, args));
            int more = i < calls.Count - 1 ? TdsSink.More : 0;
            // Only the return status follows each call; no RETURNVALUE tokens are written, so
            // OUTPUT parameters never get values back, unlike SQL Server.
            if (!failed) { sink.W.U8(0x79); sink.W.I32(status); }
            sink.WriteDone(0xFE, more | (failed ? TdsSink.Error : 0), 0, 0);
        }
    }

    void TransactionManager(byte[] msg)
    {
        var r = new TdsReader(msg, SkipHeaders(msg));
        bool error = Guarded(() =>
        {
            int request = r.U16();
            switch (request)
            {
                case 5: r.Skip(1); r.BVarChar(); session.Begin(); break;
                case 7:
                case 8:
                {
                    string name = r.BVarChar();
                    int flags = r.AtEnd ? 0 : r.U8();
                    if (request == 7) { session.TranCount = Math.Min(session.TranCount, 1); session.Commit(); }
                    else session.Rollback(string.IsNullOrEmpty(name) ? null : name);
                    if ((flags & 1) != 0) session.Begin();
                    break;
                }
                case 9: session.Save(r.BVarChar()); break;
                // Only begin, commit, rollback and save requests are handled here; other
                // transaction manager requests, such as the distributed-transaction ones SQL
                // Server supports, end in this error.
                default: throw new TsqlException(50000, $"Transaction manager request {request} is not supported by the SQL Server stand-in.");
            }
        });
        sink.Finish(error);
    }

    /// <summary>Runs a request; an error becomes an ERROR token. Returns true if it failed.</summary>
    bool Guarded(Action action)
    {
        try
        {
            session.Sink = sink;
            action();
            return false;
        }
        catch (TsqlException e)
        {
            sink.Message(e, true, "", session.Line);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("SqlServer stand-in: internal error: " + e);
            sink.Message(new TsqlException(50000, e.Message), true, "", session.Line);
        }
        try { session.SyncTransaction(); } catch { }
        return true;
    }
}

/// <summary>Reads RPC requests: procedure name or id, then parameters with their TDS type info and values.</summary>
sealed class TdsReader
{
    readonly byte[] b;
    int p;

    public TdsReader(byte[] data, int start) { b = data; p = start; }
    public bool AtEnd => p >= b.Length;
    public int PeekByte() => b[p];
    public void Skip(int n) => p += n;
    public int U8() => b[p++];
    public int U16() { int v = BitConverter.ToUInt16(b, p); p += 2; return v; }
    public int I32() { int v = BitConverter.ToInt32(b, p); p += 4; return v; }
    public long I64() { long v = BitConverter.ToInt64(b, p); p += 8; return v; }
    byte[] Take(int n) { var r = b.AsSpan(p, n).ToArray(); p += n; return r; }
    public string BVarChar() { int n = U8(); return Encoding.Unicode.GetString(Take(n * 2)); }

    static readonly string[] ProcIds = { null, "sp_cursor", "sp_cursoropen", "sp_cursorprepare", "sp_cursorexecute", "sp_cursorprepexec", "sp_cursorunprepare", "sp_cursorfetch", "sp_cursoroption", "sp_cursorclose", "sp_executesql", "sp_prepare", "sp_execute", "sp_prepexec", "sp_prepexecrpc", "sp_unprepare" };

    public (string, List<(string, object, bool)>) RpcCall()
    {
        int nameLength = U16();
        string name = nameLength == 0xFFFF ? ProcIds.ElementAtOrDefault(U16()) ?? "unknown" : Encoding.Unicode.GetString(Take(nameLength * 2));
        U16();   // option flags
        var args = new List<(string, object, bool)>();
        while (!AtEnd && b[p] is not (0xFF or 0x80 or 0xFE))
        {
            string pname = BVarChar();
            int status = U8();
            object value = TypedValue();
            args.Add((pname.Length == 0 ? null : pname, value, (status & 1) != 0));
        }
        return (name, args);
    }

    static Encoding CodePage(byte[] collation)
    {
        int lcid = collation[0] | (collation[1] << 8) | ((collation[2] & 0x0F) << 16);
        int cp = collation[4] != 0 ? 1252 : (lcid & 0x3FF) switch
        {
            0x04 => (lcid >> 10) is 2 or 4 ? 936 : 950,
            0x11 => 932, 0x12 => 949, 0x1E => 874, 0x2A => 1258, 0x08 => 1253, 0x0D => 1255, 0x1F or 0x2C => 1254,
            0x19 or 0x22 or 0x23 or 0x02 or 0x2F or 0x3F or 0x40 or 0x43 or 0x44 or 0x50 => 1251,
            0x05 or 0x15 or 0x0E or 0x1B or 0x24 or 0x18 or 0x1C or 0x1A => 1250,
            0x01 or 0x20 or 0x29 => 1256, 0x25 or 0x26 or 0x27 => 1257,
            _ => 1252,
        };
        return Encoding.GetEncoding(cp);
    }

    /// <summary>TYPE_INFO followed by the value; returns long, double, string, byte[] or null.</summary>
    object TypedValue()
    {
        int type = U8();
        switch (type)
        {
            case 0x1F: return null;
            case 0x30: return (long)U8();
            case 0x32: return (long)(U8() != 0 ? 1 : 0);
            case 0x34: { long v = BitConverter.ToInt16(b, p); p += 2; return v; }
            case 0x38: return (long)I32();
            case 0x7F: return I64();
            case 0x3B: { float f = BitConverter.ToSingle(b, p); p += 4; return (double)f; }
            case 0x3E: { double d = BitConverter.ToDouble(b, p); p += 8; return d; }
            case 0x3C: return Money(8);
            case 0x7A: return Money(4);
            case 0x3D: return DateTimeValue(8);
            case 0x3A: return DateTimeValue(4);
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
            {
                U8();
                int len = U8();
                if (len == 0) return null;
                int at = p;
                p += len;
                return type switch
                {
                    0x26 => len switch { 1 => (long)b[at], 2 => BitConverter.ToInt16(b, at), 4 => BitConverter.ToInt32(b, at), _ => BitConverter.ToInt64(b, at) },
                    0x68 => b[at] != 0 ? 1L : 0L,
                    0x6D => len == 4 ? BitConverter.ToSingle(b, at) : BitConverter.ToDouble(b, at),
                    0x6E => MoneyAt(at, len),
                    0x6F => DateTimeAt(at, len),
                    _ => new Guid(b.AsSpan(at, 16)).ToString("D").ToUpperInvariant(),
                };
            }
            case 0x6A: case 0x6C:
            {
                U8();
                U8();
                int scale = U8();
                int len = U8();
                if (len == 0) return null;
                bool positive = U8() == 1;
                var mag = new BigInteger(Take(len - 1), isUnsigned: true);
                decimal m = (decimal)mag / (decimal)Math.Pow(10, scale);
                if (!positive) m = -m;
                return scale == 0 && Math.Abs(m) < long.MaxValue ? (long)m : (object)(double)m;
            }
            case 0x28:
            {
                int len = U8();
                if (len == 0) return null;
                int days = b[p] | (b[p + 1] << 8) | (b[p + 2] << 16);
                p += 3;
                return new DateTime(1, 1, 1).AddDays(days).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            case 0x29: case 0x2A: case 0x2B:
            {
                int scale = U8();
                int len = U8();
                if (len == 0) return null;
                int timeLen = type == 0x29 ? len : type == 0x2A ? len - 3 : len - 5;
                var timeBytes = new byte[8];
                Array.Copy(b, p, timeBytes, 0, timeLen);
                long units = BitConverter.ToInt64(timeBytes, 0);
                p += timeLen;
                var time = TimeSpan.FromTicks(units * (long)Math.Pow(10, 7 - scale));
                if (type == 0x29) return new DateTime(1, 1, 1).Add(time).ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture);
                int days = b[p] | (b[p + 1] << 8) | (b[p + 2] << 16);
                p += 3;
                if (type == 0x2B) p += 2;
                return Values.FormatDate(new DateTime(1, 1, 1).AddDays(days).Add(time));
            }
            case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF:
            {
                int max = U16();
                byte[] collation = type is 0xA7 or 0xAF or 0xE7 or 0xEF ? Take(5) : null;
                byte[] data;
                if (max == 0xFFFF) data = Plp();
                else
                {
                    int len = U16();
                    data = len == 0xFFFF ? null : Take(len);
                }
                return Decode(type, collation, data);
            }
            case 0x22: case 0x23: case 0x63:
            {
                I32();
                byte[] collation = type != 0x22 ? Take(5) : null;
                int len = I32();
                byte[] data = len < 0 ? null : Take(len);
                return Decode(type, collation, data);
            }
            case 0x25: case 0x27: case 0x2D: case 0x2F:
            {
                U8();
                byte[] collation = type is 0x27 or 0x2F ? Take(5) : null;
                int len = U8();
                byte[] data = len == 0xFF ? null : Take(len);
                return Decode(type, collation, data);
            }
        }
        // TDS types not handled above, such as xml, CLR user-defined types and table-valued
        // parameters, are rejected here, while SQL Server accepts them as RPC parameters.
        throw new TsqlException(8009, $"The stand-in does not support RPC parameters of TDS type 0x{type:X2}.");
    }

    byte[] Plp()
    {
        long total = I64();
        if (total == -1) return null;
        var ms = new MemoryStream();
        while (true)
        {
            int chunk = I32();
            if (chunk == 0) break;
            ms.Write(b, p, chunk);
            p += chunk;
        }
        return ms.ToArray();
    }

    static object Decode(int type, byte[] collation, byte[] data)
    {
        if (data == null) return null;
        return type switch
        {
            0xE7 or 0xEF or 0x63 => Encoding.Unicode.GetString(data),
            0xA7 or 0xAF or 0x23 or 0x27 or 0x2F => CodePage(collation).GetString(data),
            _ => data,
        };
    }

    object Money(int len) { object v = MoneyAt(p, len); p += len; return v; }
    object DateTimeValue(int len) { object v = DateTimeAt(p, len); p += len; return v; }

    object MoneyAt(int at, int len)
    {
        long raw = len == 4 ? BitConverter.ToInt32(b, at) : ((long)BitConverter.ToInt32(b, at) << 32) | BitConverter.ToUInt32(b, at + 4);
        decimal m = raw / 10000m;
        return m == Math.Floor(m) ? (long)m : (object)(double)m;
    }

    object DateTimeAt(int at, int len)
    {
        DateTime d = len == 4
            ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, at)).AddMinutes(BitConverter.ToUInt16(b, at + 2))
            : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, at)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, at + 4) / 0.3));
        return Values.FormatDate(d);
    }
}
