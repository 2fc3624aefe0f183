// SqlServer stand-in (a stand-in for Microsoft SQL Server, see Program.cs): SQL Server built-in functions (registered as SQLite functions).
using System;
using System.Buffers.Binary;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

/// <summary>Value conversions between T-SQL semantics and SQLite storage (long, double, string, byte[], null).</summary>
static class Values
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
    static readonly string[] DateFormats =
    {
        "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF",
        "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyy/MM/dd HH:mm:ss.FFFFFFF", "yyyy/MM/dd HH:mm:ss",
        "yyyy/MM/dd HH:mm", "yyyy/MM/dd", "yyyy.MM.dd", "yyyy.MM.dd HH:mm:ss", "yyyy-M-d H:m:s", "yyyy-M-d", "yyyy/M/d H:m:s", "yyyy/M/d",
    };

    public static object Norm(object v) => v is DBNull ? null : v;

    public static bool TryDate(object v, out DateTime d)
    {
        d = default;
        switch (Norm(v))
        {
            case string s:
                s = s.Trim();
                if (s.Length < 6 || !char.IsDigit(s[0])) return DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out d) && s.Length > 5;
                return DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.AllowWhiteSpaces, out d)
                    || DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out d);
            case byte[] b when b.Length == 8:   // binary datetime as SQL Server scripts it: days, then 1/300 s, big endian
                d = new DateTime(1900, 1, 1).AddDays(BinaryPrimitives.ReadInt32BigEndian(b)).AddMilliseconds(Math.Round(BinaryPrimitives.ReadUInt32BigEndian(b.AsSpan(4)) / 0.3));
                return true;
            case byte[] b when b.Length == 4:
                d = new DateTime(1900, 1, 1).AddDays(BinaryPrimitives.ReadUInt16BigEndian(b)).AddMinutes(BinaryPrimitives.ReadUInt16BigEndian(b.AsSpan(2)));
                return true;
            case long l: d = new DateTime(1900, 1, 1).AddDays(l); return true;
            case double x: d = new DateTime(1900, 1, 1).AddDays(x); return true;
        }
        return false;
    }

    public static string FormatDate(DateTime d) => d.ToString(DateTimeFormat, Inv);

    public static bool TryNumber(object v, out double d, out long l, out bool isLong)
    {
        d = 0; l = 0; isLong = false;
        switch (Norm(v))
        {
            case long x: l = x; d = x; isLong = true; return true;
            case double x: d = x; return true;
            case string s:
                s = s.Trim();
                if (long.TryParse(s, NumberStyles.AllowLeadingSign, Inv, out l)) { d = l; isLong = true; return true; }
                return s.Length > 0 && double.TryParse(s.TrimStart('$'), NumberStyles.Float, Inv, out d);
        }
        return false;
    }

    public static string ToText(object v) => Norm(v) switch
    {
        null => null,
        string s => s,
        long l => l.ToString(Inv),
        double d => FormatDouble(d),
        byte[] b => Encoding.UTF8.GetString(b),
        var o => Convert.ToString(o, Inv),
    };

    /// <summary>
    /// A float becomes text with up to ten decimals or round-trip digits. SQL Server's default
    /// float-to-varchar conversion keeps at most six significant digits and switches to exponent
    /// form, so 1234567.0 gives 1.23457e+006.
    /// </summary>
    public static string FormatDouble(double d) =>
        Math.Abs(d) < 1e17 ? d.ToString("0.##########", Inv) : d.ToString("R", Inv);

    static TsqlException ConversionError(object v, string type) =>
        new(245, $"Conversion failed when converting the value '{ToText(v)}' to data type {type}.");

    public static object ToInt(object v)
    {
        v = Norm(v);
        if (v == null) return null;
        if (v is string s && s.Trim().Length == 0) return 0L;
        if (!TryNumber(v, out double d, out long l, out bool isLong)) throw ConversionError(v, "int");
        // A string with a fraction, such as '1.5', is parsed as a double and truncated to 1 here,
        // whereas SQL Server fails to convert that varchar to int.
        return isLong ? l : (long)Math.Truncate(d);
    }

    public static object ToDecimal(object v, int scale)
    {
        v = Norm(v);
        if (v == null) return null;
        if (!TryNumber(v, out double d, out long l, out bool isLong)) throw ConversionError(v, "numeric");
        if (isLong) return scale == 0 ? l : (object)(double)l;
        double r = Math.Abs(d) < 7e27 ? (double)Math.Round((decimal)d, Math.Min(scale, 28), MidpointRounding.AwayFromZero) : d;
        return scale == 0 && Math.Abs(r) < 9e18 ? (long)r : (object)r;
    }

    public static object ToBit(object v)
    {
        v = Norm(v);
        if (v == null) return null;
        if (v is string s)
        {
            s = s.Trim();
            if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1L;
            if (s.Equals("false", StringComparison.OrdinalIgnoreCase)) return 0L;
        }
        if (!TryNumber(v, out double d, out _, out _)) throw ConversionError(v, "bit");
        return d != 0 ? 1L : 0L;
    }

    public static object ToDateTime(object v, string format = DateTimeFormat)
    {
        v = Norm(v);
        if (v == null) return null;
        if (v is string s && s.Trim().Length == 0) return new DateTime(1900, 1, 1).ToString(format, Inv);
        if (!TryDate(v, out DateTime d)) throw new TsqlException(241, $"Conversion failed when converting date and/or time from character string '{ToText(v)}'.");
        return d.ToString(format, Inv);
    }

    /// <summary>Coerces a value assigned to a variable or parameter of the given declared type.</summary>
    public static object Coerce(object v, SqlType t, bool truncate = true)
    {
        v = Norm(v);
        if (v == null || t == null) return v;
        if (t.IsInteger) return ToInt(v);
        if (t.Name == "bit") return ToBit(v);
        if (t.IsDecimal) return ToDecimal(v, t.Name is "money" or "smallmoney" ? 4 : Math.Max(t.Scale, 0));
        if (t.Name is "float" or "real") return TryNumber(v, out double d, out _, out _) ? d : throw ConversionError(v, "float");
        if (t.IsText)
        {
            string s = ToText(v);
            int len = t.Length == 0 && t.Name is "char" or "varchar" or "nchar" or "nvarchar" ? 1 : t.Length;
            return truncate && len > 0 && s.Length > len ? s.Substring(0, len) : s;
        }
        if (t.IsDateTime) return ToDateTime(v);
        if (t.Name == "date") return ToDateTime(v, "yyyy-MM-dd");
        if (t.Name == "time") return ToDateTime(v, "HH:mm:ss.fff");
        if (t.Name == "uniqueidentifier")
            return Guid.TryParse(ToText(v), out Guid g) ? g.ToString("D").ToUpperInvariant() : throw new TsqlException(8169, "Conversion failed when converting from a character string to uniqueidentifier.");
        if (t.IsBinary) return v is string str ? Encoding.UTF8.GetBytes(str) : v is long n ? BitConverter.GetBytes(n).Reverse().ToArray() : v;
        return v;
    }
}

/// <summary>SQLite functions that give T-SQL built-ins their SQL Server behaviour.</summary>
static class Functions
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly Random Rng = new();

    static object N(object[] a, int i) => i < a.Length ? Values.Norm(a[i]) : null;
    static string S(object[] a, int i) => Values.ToText(N(a, i));
    static long? L(object[] a, int i) => N(a, i) == null ? null : (long?)(long)Values.ToInt(N(a, i));
    static double? D(object[] a, int i) => Values.TryNumber(N(a, i), out double d, out _, out _) ? d : null;
    static object Num(double d) => d == Math.Floor(d) && Math.Abs(d) < 9e18 ? (long)d : (object)d;

    public static void Register(SqliteConnection c)
    {
        void F(string name, Func<object[], object> f, bool det = true) => c.CreateFunction(name, f, det);

        F("tsql_add", a => Add(N(a, 0), N(a, 1)));
        F("tsql_xor", a => L(a, 0) is long x && L(a, 1) is long y ? x ^ y : null);
        F("tsql_int", a => Values.ToInt(N(a, 0)));
        F("tsql_bit", a => Values.ToBit(N(a, 0)));
        F("tsql_decimal", a => Values.ToDecimal(N(a, 0), (int)(L(a, 1) ?? 0)));
        F("tsql_string", a =>
        {
            string s = S(a, 0);
            long len = L(a, 1) ?? 0;
            return s != null && len > 0 && s.Length > len ? s.Substring(0, (int)len) : s;
        });
        F("tsql_datetime", a => Values.ToDateTime(N(a, 0)));
        F("tsql_date", a => Values.ToDateTime(N(a, 0), "yyyy-MM-dd"));
        F("tsql_time", a => Values.ToDateTime(N(a, 0), "HH:mm:ss.fff"));
        F("tsql_convert", a => Convert(N(a, 0), (int)(L(a, 1) ?? 0), (int)(L(a, 2) ?? 0)));
        F("tsql_right", a =>
        {
            string s = S(a, 0);
            long? n = L(a, 1);
            if (s == null || n == null) return null;
            return n <= 0 ? "" : n >= s.Length ? s : s.Substring(s.Length - (int)n);
        });
        F("tsql_charindex", a =>
        {
            string find = S(a, 0), s = S(a, 1);
            if (find == null || s == null) return null;
            int start = (int)Math.Max((L(a, 2) ?? 1) - 1, 0);
            if (start > s.Length) return 0L;
            return (long)(s.IndexOf(find, start, StringComparison.OrdinalIgnoreCase) + 1);
        });
        F("tsql_patindex", a =>
        {
            string pat = S(a, 0), s = S(a, 1);
            if (pat == null || s == null) return null;
            var m = Regex.Match(s, LikeToRegex(pat), RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return m.Success ? m.Index + 1L : 0L;
        });
        F("tsql_replace", a =>
        {
            string s = S(a, 0), from = S(a, 1), to = S(a, 2);
            if (s == null || from == null || to == null) return null;
            return from.Length == 0 ? s : s.Replace(from, to, StringComparison.OrdinalIgnoreCase);
        });
        F("tsql_stuff", a =>
        {
            string s = S(a, 0), ins = S(a, 3) ?? "";
            long? start = L(a, 1), len = L(a, 2);
            if (s == null || start == null || len == null || start < 1 || start > s.Length || len < 0) return null;
            int st = (int)start - 1;
            return s.Substring(0, st) + ins + s.Substring(Math.Min(s.Length, st + (int)len));
        });
        F("tsql_replicate", a =>
        {
            string s = S(a, 0);
            long? n = L(a, 1);
            return s == null || n == null || n < 0 ? null : string.Concat(Enumerable.Repeat(s, (int)n));
        });
        F("tsql_reverse", a => S(a, 0) is string s ? new string(s.Reverse().ToArray()) : null);
        F("tsql_str", a =>
        {
            double? d = D(a, 0);
            if (d == null) return null;
            int len = (int)(L(a, 1) ?? 10), dec = (int)(L(a, 2) ?? 0);
            string s = Math.Round(d.Value, dec, MidpointRounding.AwayFromZero).ToString("F" + dec, Inv);
            return s.Length > len ? new string('*', len) : s.PadLeft(len);
        });
        F("tsql_dateadd", a => DateAdd(S(a, 0), L(a, 1), N(a, 2)));
        F("tsql_datediff", a => DateDiff(S(a, 0), N(a, 1), N(a, 2)));
        F("tsql_datepart", a => Values.TryDate(N(a, 1), out DateTime d) ? DatePart(S(a, 0), d) : null);
        F("tsql_datename", a =>
        {
            if (!Values.TryDate(N(a, 1), out DateTime d)) return null;
            return Canon(S(a, 0)) switch
            {
                "month" => d.ToString("MMMM", Inv),
                "weekday" => d.ToString("dddd", Inv),
                var p => DatePart(p, d).ToString(),
            };
        });
        F("tsql_eomonth", a =>
        {
            if (!Values.TryDate(N(a, 0), out DateTime d)) return null;
            d = d.AddMonths((int)(L(a, 1) ?? 0));
            return new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month)).ToString("yyyy-MM-dd", Inv);
        });
        // ISNUMERIC here accepts only what TryNumber parses, so '$' alone or '1,000' give 0, while
        // SQL Server returns 1 for both.
        F("tsql_isnumeric", a => N(a, 0) is long or double || (N(a, 0) is string s && Values.TryNumber(s, out _, out _, out _)) ? 1L : 0L);
        F("tsql_isdate", a => N(a, 0) is string s && Values.TryDate(s, out _) ? 1L : 0L);
        F("tsql_round", a =>
        {
            object v = N(a, 0);
            long n = L(a, 1) ?? 0;
            bool truncate = (L(a, 2) ?? 0) != 0;
            if (v == null) return null;
            if (v is long l && n >= 0) return l;
            if (!Values.TryNumber(v, out double d, out _, out _)) return null;
            double f = Math.Pow(10, n);
            double r = truncate ? Math.Truncate(d * f) / f : n >= 0 && n <= 15 ? Math.Round(d, (int)n, MidpointRounding.AwayFromZero) : Math.Round(d * f, MidpointRounding.AwayFromZero) / f;
            return v is long ? Num(r) : r;
        });
        // For a float argument the result comes back as an integer when it is whole, whereas SQL
        // Server's FLOOR and CEILING keep the argument's float type.
        F("tsql_floor", a => N(a, 0) is long l ? l : D(a, 0) is double d ? Num(Math.Floor(d)) : null);
        F("tsql_ceiling", a => N(a, 0) is long l ? l : D(a, 0) is double d ? Num(Math.Ceiling(d)) : null);
        F("tsql_power", a => D(a, 0) is double x && D(a, 1) is double y ? (N(a, 0) is long ? Num(Math.Pow(x, y)) : Math.Pow(x, y)) : null);
        // Input outside the domain gives NaN or infinity from Math here, as with SQRT of a
        // negative or LOG of zero, where SQL Server raises an invalid floating point operation
        // error.
        F("tsql_sqrt", a => D(a, 0) is double x ? Math.Sqrt(x) : null);
        F("tsql_exp", a => D(a, 0) is double x ? Math.Exp(x) : null);
        F("tsql_log", a => D(a, 0) is double x ? (D(a, 1) is double b ? Math.Log(x, b) : Math.Log(x)) : null);
        F("tsql_log10", a => D(a, 0) is double x ? Math.Log10(x) : null);
        // Always returns an integer, while SQL Server's SIGN returns the argument's own type, such
        // as float for a float.
        F("tsql_sign", a => D(a, 0) is double x ? (object)(long)Math.Sign(x) : null);
        F("tsql_pi", a => Math.PI);
        // Any seed argument is ignored, whereas SQL Server's RAND(seed) reseeds the generator and
        // returns a repeatable value.
        F("tsql_rand", a => { lock (Rng) return Rng.NextDouble(); }, false);
        F("tsql_choose", a => L(a, 0) is long i && i >= 1 && i < a.Length ? N(a, (int)i) : null);
        F("tsql_objname", a => S(a, 0) is string s ? ObjectName(s) : null);
    }

    public static string ObjectName(string s)
    {
        string last = s.Split('.').Last().Trim();
        return last.Trim('[', ']', '"');
    }

    /// <summary>T-SQL +: adds numbers, concatenates strings (a numeric string next to a number is added).</summary>
    public static object Add(object a, object b)
    {
        if (a == null || b == null) return null;
        if (a is long x && b is long y)
        {
            long r = x + y;
            // Overflow of two integers silently becomes a double here, while SQL Server raises an
            // arithmetic overflow error instead.
            return ((x ^ r) & (y ^ r)) < 0 ? (double)x + y : (object)r;
        }
        if (a is string sa && b is string sb) return sa + sb;
        if (a is byte[] ba && b is byte[] bb) return ba.Concat(bb).ToArray();
        if (a is string || b is string)
        {
            object num = a is string ? b : a;
            string str = (a as string) ?? (string)b;
            if (Values.TryNumber(str, out double sd, out long sl, out bool sIsLong))
                return Add(a is string ? (sIsLong ? sl : sd) : a, b is string ? (sIsLong ? sl : sd) : b);
            // A date-like string next to a number gets days added here, and below any other string
            // is concatenated. SQL Server instead converts the string to the number's type and
            // raises conversion error 245 when it is not numeric.
            if (num is long or double && Values.TryDate(str, out DateTime dt) && str.Contains('-'))
                return Values.FormatDate(dt.AddDays(System.Convert.ToDouble(num, Inv)));
            return Values.ToText(a) + Values.ToText(b);
        }
        return System.Convert.ToDouble(a, Inv) + System.Convert.ToDouble(b, Inv);
    }

    static object Convert(object v, int style, int len)
    {
        if (v == null) return null;
        string s;
        if (v is string && Values.TryDate(v, out DateTime d) && DateStyle(style) is string fmt) s = d.ToString(fmt, Inv);
        else s = Values.ToText(v);
        if (len == 0) len = 30;
        return len > 0 && s.Length > len ? s.Substring(0, len) : s;
    }

    /// <summary>
    /// Styles 0 and 100 here print the day and hour without padding, while SQL Server pads each to
    /// two characters with a space, as in 'Jan  1 2020  1:05PM'.
    /// </summary>
    static string DateStyle(int style) => style switch
    {
        0 or 100 => "MMM d yyyy h:mmtt",
        1 => "MM/dd/yy", 101 => "MM/dd/yyyy",
        2 => "yy.MM.dd", 102 => "yyyy.MM.dd",
        3 => "dd/MM/yy", 103 => "dd/MM/yyyy",
        4 => "dd.MM.yy", 104 => "dd.MM.yyyy",
        5 => "dd-MM-yy", 105 => "dd-MM-yyyy",
        6 => "dd MMM yy", 106 => "dd MMM yyyy",
        7 => "MMM dd, yy", 107 => "MMM dd, yyyy",
        8 or 24 or 108 => "HH:mm:ss",
        10 => "MM-dd-yy", 110 => "MM-dd-yyyy",
        11 => "yy/MM/dd", 111 => "yyyy/MM/dd",
        12 => "yyMMdd", 112 => "yyyyMMdd",
        20 or 120 => "yyyy-MM-dd HH:mm:ss",
        21 or 25 or 121 => "yyyy-MM-dd HH:mm:ss.fff",
        23 => "yyyy-MM-dd",
        126 or 127 => "yyyy-MM-ddTHH:mm:ss.fff",
        _ => null,
    };

    static string LikeToRegex(string pattern)
    {
        var sb = new StringBuilder("^");
        for (int i = 0; i < pattern.Length; i++)
        {
            char c = pattern[i];
            if (c == '%') sb.Append(".*");
            else if (c == '_') sb.Append('.');
            else if (c == '[')
            {
                int end = pattern.IndexOf(']', i + 1);
                if (end < 0) { sb.Append("\\["); continue; }
                string set = pattern.Substring(i + 1, end - i - 1);
                sb.Append('[').Append(set.StartsWith('^') ? "^" + Regex.Escape(set.Substring(1)).Replace("\\-", "-") : Regex.Escape(set).Replace("\\-", "-")).Append(']');
                i = end;
            }
            else sb.Append(Regex.Escape(c.ToString()));
        }
        string r = sb.ToString();
        if (r.StartsWith("^.*")) r = r.Substring(3);
        if (r.EndsWith(".*")) r = r.Substring(0, r.Length - 2);
        else r += "$";
        return r;
    }

    /// <summary>
    /// Parts such as iso_week, microsecond and nanosecond are rejected with error 155 here, though
    /// SQL Server accepts them.
    /// </summary>
    static string Canon(string part) => part?.ToLowerInvariant() switch
    {
        "yy" or "yyyy" or "year" => "year",
        "qq" or "q" or "quarter" => "quarter",
        "mm" or "m" or "month" => "month",
        "dy" or "y" or "dayofyear" => "dayofyear",
        "dd" or "d" or "day" => "day",
        "wk" or "ww" or "week" => "week",
        "dw" or "w" or "weekday" => "weekday",
        "hh" or "hour" => "hour",
        "mi" or "n" or "minute" => "minute",
        "ss" or "s" or "second" => "second",
        "ms" or "millisecond" => "millisecond",
        _ => throw new TsqlException(155, $"'{part}' is not a recognized datepart option."),
    };

    static object DateAdd(string part, long? n, object date)
    {
        if (n == null || !Values.TryDate(date, out DateTime d)) return null;
        int k = (int)n.Value;
        d = Canon(part) switch
        {
            "year" => d.AddYears(k),
            "quarter" => d.AddMonths(3 * k),
            "month" => d.AddMonths(k),
            "dayofyear" or "day" or "weekday" => d.AddDays(k),
            "week" => d.AddDays(7 * k),
            "hour" => d.AddHours(k),
            "minute" => d.AddMinutes(k),
            "second" => d.AddSeconds(k),
            _ => d.AddMilliseconds(k),
        };
        return Values.FormatDate(d);
    }

    static object DateDiff(string part, object a, object b)
    {
        if (!Values.TryDate(a, out DateTime x) || !Values.TryDate(b, out DateTime y)) return null;
        long Floor(DateTime t, long unit) => t.Ticks / unit;
        return Canon(part) switch
        {
            "year" => (long)(y.Year - x.Year),
            "quarter" => (long)((y.Year * 4 + (y.Month - 1) / 3) - (x.Year * 4 + (x.Month - 1) / 3)),
            "month" => (long)((y.Year * 12 + y.Month) - (x.Year * 12 + x.Month)),
            "dayofyear" or "day" or "weekday" => (long)(y.Date - x.Date).TotalDays,
            "week" => (Floor(y.Date.AddDays(-(int)y.DayOfWeek), TimeSpan.TicksPerDay) - Floor(x.Date.AddDays(-(int)x.DayOfWeek), TimeSpan.TicksPerDay)) / 7,
            "hour" => Floor(y, TimeSpan.TicksPerHour) - Floor(x, TimeSpan.TicksPerHour),
            "minute" => Floor(y, TimeSpan.TicksPerMinute) - Floor(x, TimeSpan.TicksPerMinute),
            "second" => Floor(y, TimeSpan.TicksPerSecond) - Floor(x, TimeSpan.TicksPerSecond),
            _ => Floor(y, TimeSpan.TicksPerMillisecond) - Floor(x, TimeSpan.TicksPerMillisecond),
        };
    }

    /// <summary>
    /// Weekday is fixed at Sunday = 1, which matches SQL Server only under its default DATEFIRST 7.
    /// </summary>
    static long DatePart(string part, DateTime d) => Canon(part) switch
    {
        "year" => d.Year,
        "quarter" => (d.Month - 1) / 3 + 1,
        "month" => d.Month,
        "dayofyear" => d.DayOfYear,
        "day" => d.Day,
        "week" => (d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1,
        "weekday" => (int)d.DayOfWeek + 1,
        "hour" => d.Hour,
        "minute" => d.Minute,
        "second" => d.Second,
        _ => d.Millisecond,
    };
}
