// Stands in for SQL Server (with TdsServer.cs): runs the T-SQL subset the plug-in sends and db/schema.sql uses
// on ONE in-memory SQLite database (Debian's libsqlite3, called directly: Mono.Data.Sqlite converts values by the
// declared type and loses them). It splits batches into statements, translates each to SQLite, keeps stored
// procedures (name, parameters, body) and runs them, and types result columns from their declared SQL types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    public class SqlErr : Exception { public SqlErr(string m) : base(m) { } }

    public enum ColType { Int, BigInt, SmallInt, TinyInt, Bit, Dec, Float, DateTime, NVarChar }
    public class Col { public string Name; public ColType T; public byte Prec = 18, Scale; public bool Max; }
    public class ResultSet { public List<Col> Cols = new List<Col>(); public List<object[]> Rows; }

    // Receives what a batch produces; depth 0 = a statement of the batch itself, >0 = inside a procedure.
    public interface ISink
    {
        void Rows(ResultSet rs, int depth);
        void Count(long n, ushort curCmd, int depth);
        void ProcDone(int depth);
    }

    public enum K { Ws, Word, QId, Var, Str, Num, Op }
    public sealed class Tok
    {
        public K K; public string S;
        public Tok(K k, string s) { K = k; S = s; }
        public bool Is(string w) => K == K.Word && string.Equals(S, w, StringComparison.OrdinalIgnoreCase);
        public bool IsOp(string o) => K == K.Op && S == o;
        public string U => S.ToUpperInvariant();
        public override string ToString() => K == K.Str ? "'" + S.Replace("'", "''") + "'" : K == K.QId ? "[" + S + "]" : S;
    }

    public static class Lexer
    {
        static bool IdStart(char c) => char.IsLetter(c) || c == '_' || c == '#';
        static bool IdChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$';

        public static List<Tok> Lex(string s)
        {
            var l = new List<Tok>(); int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i], d = i + 1 < n ? s[i + 1] : '\0'; int j = i + 1;
                if (char.IsWhiteSpace(c)) { while (j < n && char.IsWhiteSpace(s[j])) j++; l.Add(new Tok(K.Ws, s.Substring(i, j - i))); }
                else if (c == '-' && d == '-') { while (j < n && s[j] != '\n') j++; l.Add(new Tok(K.Ws, " ")); }
                else if (c == '/' && d == '*')
                {
                    int depth = 1; j = i + 2;
                    while (j < n && depth > 0) { if (s[j] == '/' && j + 1 < n && s[j + 1] == '*') { depth++; j++; } else if (s[j] == '*' && j + 1 < n && s[j + 1] == '/') { depth--; j++; } j++; }
                    l.Add(new Tok(K.Ws, " "));
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && d == '\''))
                {
                    var sb = new StringBuilder(); j = c == '\'' ? i + 1 : i + 2;
                    for (; ; j++)
                    {
                        if (j >= n) throw new SqlErr("Unclosed quotation mark after the character string '" + sb + "'.");
                        if (s[j] == '\'') { if (j + 1 < n && s[j + 1] == '\'') { sb.Append('\''); j++; } else { j++; break; } }
                        else sb.Append(s[j]);
                    }
                    l.Add(new Tok(K.Str, sb.ToString()));
                }
                else if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"'; var sb = new StringBuilder();
                    for (; ; j++)
                    {
                        if (j >= n) throw new SqlErr("Unclosed identifier " + c + sb);
                        if (s[j] == close) { if (j + 1 < n && s[j + 1] == close) { sb.Append(close); j++; } else { j++; break; } }
                        else sb.Append(s[j]);
                    }
                    l.Add(new Tok(K.QId, sb.ToString()));
                }
                else if (c == '@') { while (j < n && (IdChar(s[j]) || s[j] == '@')) j++; l.Add(new Tok(K.Var, s.Substring(i, j - i))); }
                else if (c == '0' && (d == 'x' || d == 'X')) { j = i + 2; while (j < n && Uri.IsHexDigit(s[j])) j++; l.Add(new Tok(K.Num, s.Substring(i, j - i))); }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(d)))
                {
                    j = i; while (j < n && char.IsDigit(s[j])) j++;
                    if (j < n && s[j] == '.') { j++; while (j < n && char.IsDigit(s[j])) j++; }
                    if (j < n && (s[j] == 'e' || s[j] == 'E') && j + 1 < n && (char.IsDigit(s[j + 1]) || ((s[j + 1] == '+' || s[j + 1] == '-') && j + 2 < n && char.IsDigit(s[j + 2]))))
                    { j += 2; while (j < n && char.IsDigit(s[j])) j++; }
                    l.Add(new Tok(K.Num, s.Substring(i, j - i)));
                }
                else if (IdStart(c)) { while (j < n && IdChar(s[j])) j++; l.Add(new Tok(K.Word, s.Substring(i, j - i))); }
                else
                {
                    string two = s.Substring(i, Math.Min(2, n - i));
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>" || two == "||") j = i + 2;
                    l.Add(new Tok(K.Op, s.Substring(i, j - i)));
                }
                i = j;
            }
            return l;
        }

        public static int Nx(List<Tok> t, int i, int end) { do i++; while (i < end && t[i].K == K.Ws); return i; }

        static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "SELECT", "INSERT", "UPDATE", "DELETE", "EXEC", "EXECUTE", "SET", "DECLARE", "CREATE", "DROP", "ALTER", "WITH",
          "TRUNCATE", "RETURN", "PRINT", "IF", "WHILE", "BEGIN", "COMMIT", "ROLLBACK", "USE", "GRANT" };

        // Splits a batch into statements: at ';' outside parentheses, and where a new statement's first keyword
        // appears at parenthesis depth 0 (so "exec p @a=@x <newline> DELETE ..." gives two statements).
        // CREATE/ALTER PROCEDURE and CREATE VIEW take the rest of the batch, as in T-SQL.
        public static List<List<Tok>> Split(List<Tok> t, int a, int b)
        {
            var res = new List<List<Tok>>(); var cur = new List<Tok>();
            string first = null; bool seenSet = false, seenBody = false, rest = false; Tok prev = null; int depth = 0;
            void Flush() { if (first != null) { while (cur[cur.Count - 1].K == K.Ws) cur.RemoveAt(cur.Count - 1); res.Add(cur); } cur = new List<Tok>(); first = null; seenSet = seenBody = rest = false; prev = null; depth = 0; }
            for (int i = a; i < b; i++)
            {
                var k = t[i];
                if (k.K == K.Ws) { if (first != null) cur.Add(k); continue; }
                if (!rest && depth == 0 && first != null)
                {
                    if (k.IsOp(";")) { Flush(); continue; }
                    if (k.K == K.Word && Starters.Contains(k.S))
                    {
                        bool split = true; string u = k.U;
                        if (u == "SELECT")
                        {
                            if (prev != null && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT"))) split = false;
                            else if ((first == "INSERT" || first == "WITH") && !seenBody) { split = false; seenBody = true; }
                        }
                        else if (u == "INSERT" || u == "UPDATE" || u == "DELETE")
                        {
                            if (first == "WITH" && !seenBody) { split = false; seenBody = true; }
                            else if (prev != null && prev.Is("ON")) split = false;
                        }
                        else if (u == "SET") { if (first == "UPDATE" && !seenSet) { split = false; seenSet = true; } }
                        else if (u == "WITH") { int j = Nx(t, i, b); if (j < b && t[j].IsOp("(")) split = false; }
                        else if (u == "DROP" || u == "ALTER") { if (first == "ALTER") split = false; }
                        if (split) Flush();
                    }
                    else if (k.Is("VALUES") && first == "INSERT") seenBody = true;
                }
                if (k.IsOp(";") && first == null) continue;
                if (first == null)
                {
                    first = k.K == K.Word ? k.U : "?";
                    if (first == "CREATE" || first == "ALTER")
                    {
                        int j = Nx(t, i, b);
                        if (j < b && t[j].Is("OR")) j = Nx(t, Nx(t, j, b), b);
                        if (j < b && (t[j].Is("PROC") || t[j].Is("PROCEDURE") || t[j].Is("VIEW") || t[j].Is("FUNCTION") || t[j].Is("TRIGGER"))) rest = true;
                    }
                }
                if (k.IsOp("(")) depth++; else if (k.IsOp(")")) depth--;
                cur.Add(k); prev = k;
            }
            Flush();
            return res;
        }
    }

    // Translates one statement's tokens to SQLite text; variables become numbered parameters ?N bound from env.
    sealed class Tr
    {
        const string Fmt = "'%Y-%m-%d %H:%M:%f'";
        public const string Now = "(strftime('%Y-%m-%d %H:%M:%f','now','localtime'))";
        readonly List<Tok> t; readonly Dictionary<string, object> env; int first;
        public readonly List<object> Binds = new List<object>();
        readonly Dictionary<string, int> slot = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        public Tr(List<Tok> t, Dictionary<string, object> env) { this.t = t; this.env = env; }

        int Nx(int i, int b) => Lexer.Nx(t, i, b);
        int Match(int open, int b)
        {
            int d = 0;
            for (int i = open; i < b; i++) { if (t[i].IsOp("(")) d++; else if (t[i].IsOp(")") && --d == 0) return i; }
            throw new SqlErr("Incorrect syntax: missing ')'.");
        }
        List<(int a, int b)> Args(int open, int close)
        {
            var r = new List<(int, int)>(); int d = 0, s = open + 1;
            for (int i = open + 1; i < close; i++)
            {
                if (t[i].IsOp("(")) d++; else if (t[i].IsOp(")")) d--;
                else if (t[i].IsOp(",") && d == 0) { r.Add((s, i)); s = i + 1; }
            }
            if (r.Count > 0 || Nx(open, close) < close) r.Add((s, close));
            return r;
        }
        string Sub(int a, int b) { var sb = new StringBuilder(); Emit(a, b, sb); return sb.ToString().Trim(); }
        public string Run(int a, int b) { first = Nx(a - 1, b); return Sub(a, b); }

        // Declared types for the items of the statement's first SELECT list that SQLite cannot type:
        // CAST(x AS type) / CONVERT(type, x) [[AS] alias], and a bare @parameter (typed by its value). null = unknown.
        public List<string> SelectTypes(int a, int b)
        {
            int d = 0, s = -1;
            for (int i = a; i < b && s < 0; i++) { if (t[i].IsOp("(")) d++; else if (t[i].IsOp(")")) d--; else if (d == 0 && t[i].Is("SELECT")) s = i; }
            if (s < 0) return null;
            int i0 = Nx(s, b);
            if (i0 < b && (t[i0].Is("DISTINCT") || t[i0].Is("ALL"))) i0 = Nx(i0, b);
            if (i0 < b && t[i0].Is("TOP")) { i0 = Nx(i0, b); if (i0 < b && t[i0].IsOp("(")) i0 = Match(i0, b); i0 = Nx(i0, b); }
            var res = new List<string>(); int start = i0; d = 0;
            for (int i = i0; i <= b; i++)
            {
                bool end = i == b || (d == 0 && (t[i].Is("FROM") || t[i].Is("INTO") || t[i].Is("WHERE") || t[i].Is("UNION") || t[i].Is("ORDER") || t[i].Is("GROUP") || t[i].Is("HAVING") || t[i].Is("EXCEPT") || t[i].Is("INTERSECT")));
                if (end || (d == 0 && t[i].IsOp(",")))
                {
                    string ty = ItemType(start, i);
                    if (ty == "*") return null;
                    res.Add(ty); start = i + 1;
                    if (end) break;
                }
                else if (t[i].IsOp("(")) d++; else if (t[i].IsOp(")")) d--;
            }
            return res;
        }
        string ItemType(int a, int b)
        {
            var sig = Enumerable.Range(a, b - a).Where(i => t[i].K != K.Ws).ToList();
            if (sig.Count == 0) return null;
            var f = t[sig[0]];
            if (t[sig[sig.Count - 1]].IsOp("*")) return "*";
            bool AliasOnly(int from) { int n = sig.Count - from; return n == 0 || (n == 1 && t[sig[from]].K != K.Op) || (n == 2 && t[sig[from]].Is("AS")); }
            if (f.K == K.Var && !f.S.StartsWith("@@") && AliasOnly(1) && env.TryGetValue(f.S, out var v))
            {
                switch (v)
                {
                    case bool _: return "bit";
                    case DateTime _: case DateTimeOffset _: return "datetime";
                    case decimal m: return "decimal(38," + ((decimal.GetBits(m)[3] >> 16) & 0xFF) + ")";
                    case int _: return "int";
                    case short _: return "smallint";
                    case byte _: return "tinyint";
                    case long _: return "bigint";
                    case double _: case float _: return "float";
                    default: return null;
                }
            }
            if ((f.Is("CAST") || f.Is("CONVERT")) && sig.Count > 1 && t[sig[1]].IsOp("("))
            {
                int close = Match(sig[1], b), after = sig.FindIndex(i => i > close);
                if (!AliasOnly(after < 0 ? sig.Count : after)) return null;
                if (f.Is("CONVERT")) { var args = Args(sig[1], close); return args.Count > 0 ? TypeText(args[0].a, args[0].b) : null; }
                int asI = -1, d = 0;
                for (int i = sig[1] + 1; i < close; i++) { if (t[i].IsOp("(")) d++; else if (t[i].IsOp(")")) d--; else if (d == 0 && t[i].Is("AS")) asI = i; }
                return asI < 0 ? null : TypeText(asI + 1, close);
            }
            return null;
        }

        string Var(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "@@IDENTITY": return "last_insert_rowid()";
                case "@@ROWCOUNT": return "changes()";
            }
            if (name.StartsWith("@@") || !env.TryGetValue(name, out var v)) throw new SqlErr("Must declare the scalar variable \"" + name + "\".");
            if (!slot.TryGetValue(name, out int n)) { Binds.Add(v); n = Binds.Count; slot[name] = n; }
            return "?" + n;
        }

        string TypeText(int a, int b)
        {
            var s = string.Concat(t.Skip(a).Take(b - a).Where(x => x.K != K.Ws).Select(x => x.ToString()));
            return Regex.Replace(s, @"\(\s*max\s*\)", "", RegexOptions.IgnoreCase);
        }
        public static string BaseType(string type) { type = (type ?? "").Trim().Trim('[', ']').ToLowerInvariant(); int p = type.IndexOf('('); return (p >= 0 ? type.Substring(0, p) : type).Trim(); }
        public static bool IsDateType(string b) => b == "datetime" || b == "datetime2" || b == "smalldatetime" || b == "date";
        static string Conv(string x, string type)
        {
            string b = BaseType(type);
            if (b == "date") return "strftime('%Y-%m-%d 00:00:00.000', " + x + ")";
            if (IsDateType(b)) return "strftime(" + Fmt + ", " + x + ")";
            return "CAST(" + x + " AS " + type + ")";
        }

        static readonly HashSet<string> Funcs = new HashSet<string> { "ISNULL", "GETDATE", "SYSDATETIME", "SCOPE_IDENTITY", "LEN", "CHARINDEX", "LEFT", "RIGHT", "YEAR", "MONTH", "DAY", "CONCAT", "DATEDIFF", "DATEADD", "CAST", "CONVERT" };

        string Func(string u, int open, int close)
        {
            var args = Args(open, close);
            string A(int k) { if (k >= args.Count) throw new SqlErr("The " + u.ToLowerInvariant() + " function requires more arguments."); return Sub(args[k].a, args[k].b); }
            string Part() { int p = Nx(args[0].a - 1, args[0].b); return t[p].S.Trim('\'').ToLowerInvariant(); }
            switch (u)
            {
                case "ISNULL": return "ifnull(" + A(0) + ", " + A(1) + ")";
                case "GETDATE": case "SYSDATETIME": return Now;
                case "SCOPE_IDENTITY": return "last_insert_rowid()";
                case "LEN": return "length(rtrim(" + A(0) + "))";
                case "CHARINDEX": return "instr(" + A(1) + ", " + A(0) + ")";
                case "LEFT": return "substr(" + A(0) + ", 1, " + A(1) + ")";
                case "RIGHT": return "substr(" + A(0) + ", -(" + A(1) + "))";
                case "YEAR": return "CAST(strftime('%Y', " + A(0) + ") AS INTEGER)";
                case "MONTH": return "CAST(strftime('%m', " + A(0) + ") AS INTEGER)";
                case "DAY": return "CAST(strftime('%d', " + A(0) + ") AS INTEGER)";
                case "CONCAT": return "(" + string.Join(" || ", args.Select((x, k) => "ifnull(" + A(k) + ", '')")) + ")";
                case "CAST":
                    {
                        int asI = -1, d = 0;
                        for (int i = open + 1; i < close; i++) { if (t[i].IsOp("(")) d++; else if (t[i].IsOp(")")) d--; else if (d == 0 && t[i].Is("AS")) asI = i; }
                        if (asI < 0) throw new SqlErr("Incorrect syntax near 'CAST'.");
                        return Conv(Sub(open + 1, asI), TypeText(asI + 1, close));
                    }
                case "CONVERT": return Conv(A(1), TypeText(args[0].a, args[0].b));
                case "DATEDIFF":
                    {
                        string a = A(1), b = A(2), f; int m;
                        switch (Part())
                        {
                            case "year": case "yy": case "yyyy": return "(CAST(strftime('%Y', " + b + ") AS INTEGER) - CAST(strftime('%Y', " + a + ") AS INTEGER))";
                            case "month": case "mm": case "m":
                                return "((CAST(strftime('%Y', " + b + ") AS INTEGER) * 12 + CAST(strftime('%m', " + b + ") AS INTEGER)) - (CAST(strftime('%Y', " + a + ") AS INTEGER) * 12 + CAST(strftime('%m', " + a + ") AS INTEGER)))";
                            case "day": case "dd": case "d": f = "'%Y-%m-%d'"; m = 1; break;
                            case "hour": case "hh": f = "'%Y-%m-%d %H:00:00'"; m = 24; break;
                            case "minute": case "mi": case "n": f = "'%Y-%m-%d %H:%M:00'"; m = 1440; break;
                            case "second": case "ss": case "s": f = "'%Y-%m-%d %H:%M:%S'"; m = 86400; break;
                            default: throw new SqlErr("datediff: date part '" + Part() + "' is not supported by the SQL Server stand-in.");
                        }
                        return "CAST(round((julianday(strftime(" + f + ", " + b + ")) - julianday(strftime(" + f + ", " + a + "))) * " + m + ") AS INTEGER)";
                    }
                case "DATEADD":
                    {
                        string unit;
                        switch (Part())
                        {
                            case "year": case "yy": case "yyyy": unit = "years"; break;
                            case "month": case "mm": case "m": unit = "months"; break;
                            case "day": case "dd": case "d": unit = "days"; break;
                            case "hour": case "hh": unit = "hours"; break;
                            case "minute": case "mi": case "n": unit = "minutes"; break;
                            case "second": case "ss": case "s": unit = "seconds"; break;
                            default: throw new SqlErr("dateadd: date part '" + Part() + "' is not supported by the SQL Server stand-in.");
                        }
                        return "strftime(" + Fmt + ", " + A(2) + ", (" + A(1) + ") || ' " + unit + "')";
                    }
            }
            throw new InvalidOperationException(u);
        }

        void Emit(int a, int b, StringBuilder sb)
        {
            var limits = new Stack<(int depth, string lim)>(); int depth = 0;
            for (int i = a; i < b; i++)
            {
                var k = t[i]; int nx = Nx(i, b);
                switch (k.K)
                {
                    case K.Ws: sb.Append(k.S); continue;
                    case K.Str: case K.Num: sb.Append(k.ToString()); continue;
                    case K.Var: sb.Append(Var(k.S)); continue;
                    case K.QId:
                        if (k.S.Equals("dbo", StringComparison.OrdinalIgnoreCase) && nx < b && t[nx].IsOp(".")) { i = nx; continue; }
                        sb.Append(k.ToString()); continue;
                    case K.Op:
                        if (k.IsOp("("))
                        {
                            // "(max)" after a type name, and a bare "(NOLOCK)" table hint, are dropped
                            int n2 = nx < b ? Nx(nx, b) : b;
                            if (nx < b && n2 < b && t[n2].IsOp(")") && (t[nx].Is("MAX") || t[nx].Is("NOLOCK"))) { i = n2; continue; }
                            depth++;
                        }
                        else if (k.IsOp(")"))
                        {
                            if (limits.Count > 0 && limits.Peek().depth == depth) sb.Append(" LIMIT " + limits.Pop().lim);
                            depth--;
                        }
                        sb.Append(k.S); continue;
                }
                string u = k.U;
                if (u == "DBO" && nx < b && t[nx].IsOp(".")) { i = nx; continue; }
                if (u == "WITH" && nx < b && t[nx].IsOp("(")) { i = Match(nx, b); continue; }          // table hints
                if (u == "COLLATE" || u == "TEXTIMAGE_ON") { i = nx; continue; }
                if (u == "CLUSTERED" || u == "NONCLUSTERED") continue;
                if (u == "ON" && nx < b && (t[nx].Is("PRIMARY") || (t[nx].K == K.QId && t[nx].S.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase)))) { i = nx; continue; }
                if (u == "CURRENT_TIMESTAMP") { sb.Append(Now); continue; }
                if (i == first && u == "INSERT" && nx < b && !t[nx].Is("INTO")) { sb.Append(k.S + " INTO"); continue; }
                if (i == first && u == "DELETE" && nx < b && !t[nx].Is("FROM")) { sb.Append(k.S + " FROM"); continue; }
                if (nx < b && t[nx].IsOp("(") && Funcs.Contains(u)) { int close = Match(nx, b); sb.Append(Func(u, nx, close)); i = close; continue; }
                if (u == "SELECT")
                {
                    sb.Append(k.S);
                    int j = nx;
                    if (j < b && (t[j].Is("DISTINCT") || t[j].Is("ALL"))) { sb.Append(' ').Append(t[j].S); i = j; j = Nx(j, b); }
                    if (j < b && t[j].Is("TOP"))
                    {
                        int v = Nx(j, b); if (v >= b) throw new SqlErr("Incorrect syntax near 'TOP'.");
                        string lim; int end = v;
                        if (t[v].IsOp("(")) { end = Match(v, b); lim = "(" + Sub(v + 1, end) + ")"; }
                        else lim = t[v].K == K.Var ? Var(t[v].S) : t[v].S;
                        limits.Push((depth, lim)); i = end;
                    }
                    continue;
                }
                sb.Append(k.S);
            }
            while (limits.Count > 0) sb.Append(" LIMIT " + limits.Pop().lim);
        }
    }

    static class Sq
    {
        const string L = "sqlite3";   // Mono maps it to libsqlite3.so.0 (/etc/mono/config)
        [DllImport(L)] public static extern int sqlite3_open_v2(byte[] filename, out IntPtr db, int flags, IntPtr vfs);
        [DllImport(L, CharSet = CharSet.Unicode)] public static extern int sqlite3_prepare16_v2(IntPtr db, string sql, int nByte, out IntPtr stmt, IntPtr tail);
        [DllImport(L)] public static extern int sqlite3_step(IntPtr st);
        [DllImport(L)] public static extern int sqlite3_finalize(IntPtr st);
        [DllImport(L)] public static extern IntPtr sqlite3_errmsg16(IntPtr db);
        [DllImport(L)] public static extern int sqlite3_changes(IntPtr db);
        [DllImport(L)] public static extern int sqlite3_column_count(IntPtr st);
        [DllImport(L)] public static extern IntPtr sqlite3_column_name16(IntPtr st, int i);
        [DllImport(L)] public static extern IntPtr sqlite3_column_decltype16(IntPtr st, int i);
        [DllImport(L)] public static extern int sqlite3_column_type(IntPtr st, int i);
        [DllImport(L)] public static extern long sqlite3_column_int64(IntPtr st, int i);
        [DllImport(L)] public static extern double sqlite3_column_double(IntPtr st, int i);
        [DllImport(L)] public static extern IntPtr sqlite3_column_text16(IntPtr st, int i);
        [DllImport(L)] public static extern int sqlite3_column_bytes16(IntPtr st, int i);
        [DllImport(L)] public static extern IntPtr sqlite3_column_blob(IntPtr st, int i);
        [DllImport(L)] public static extern int sqlite3_column_bytes(IntPtr st, int i);
        [DllImport(L)] public static extern int sqlite3_bind_int64(IntPtr st, int i, long v);
        [DllImport(L)] public static extern int sqlite3_bind_double(IntPtr st, int i, double v);
        [DllImport(L, CharSet = CharSet.Unicode)] public static extern int sqlite3_bind_text16(IntPtr st, int i, string v, int nBytes, IntPtr destructor);
        [DllImport(L)] public static extern int sqlite3_bind_blob(IntPtr st, int i, byte[] v, int n, IntPtr destructor);
        [DllImport(L)] public static extern int sqlite3_bind_null(IntPtr st, int i);
    }

    public sealed class Engine
    {
        sealed class PParam { public string Name, Type; public object Default; }
        sealed class Proc { public string Name; public List<PParam> Params = new List<PParam>(); public List<List<Tok>> Body; }

        readonly IntPtr db;
        readonly Dictionary<string, Proc> procs = new Dictionary<string, Proc>(StringComparer.OrdinalIgnoreCase);
        static readonly bool Trace = Environment.GetEnvironmentVariable("SQLSTANDIN_TRACE") == "1";
        public static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        public const string DateFmt = "yyyy-MM-dd HH:mm:ss.fff";

        public Engine()
        {
            if (Sq.sqlite3_open_v2(Encoding.UTF8.GetBytes(":memory:\0"), out db, 0x06, IntPtr.Zero) != 0) throw new Exception("cannot open SQLite");
        }

        // ---------- sessions and transactions: one request at a time; an open transaction excludes other connections
        readonly object gate = new object(); object owner; public int LockWaitSeconds = 10;
        public void Locked(object who, Action a, Func<bool> cancelled = null)
        {
            lock (gate)
            {
                var until = DateTime.UtcNow.AddSeconds(LockWaitSeconds);
                while (owner != null && owner != who)
                {
                    if (cancelled != null && cancelled()) throw new SqlErr("Operation cancelled by user.");
                    if (DateTime.UtcNow >= until)
                        throw new SqlErr("Lock request time out period exceeded: another connection holds an open transaction (the SQL Server stand-in runs one transaction at a time).");
                    Monitor.Wait(gate, 100);
                }
                a();
            }
        }
        public void Begin(object who) { Locked(who, () => { if (owner == who) throw new SqlErr("The SQL Server stand-in does not support nested transactions."); Exec("BEGIN"); owner = who; }); }
        public void End(object who, bool commit)
        {
            lock (gate)
            {
                if (owner != who) throw new SqlErr("The " + (commit ? "COMMIT" : "ROLLBACK") + " TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                try { Exec(commit ? "COMMIT" : "ROLLBACK"); }
                catch (SqlErr) { if (commit) throw; }
                owner = null; Monitor.PulseAll(gate);
            }
        }
        public void Save(object who, string name) { lock (gate) { if (owner != who) throw new SqlErr("No transaction is active."); Exec("SAVEPOINT [" + name + "]"); } }
        public void RollbackTo(object who, string name) { lock (gate) { if (owner != who) throw new SqlErr("No transaction is active."); Exec("ROLLBACK TO [" + name + "]"); } }
        public void Gone(object who) { lock (gate) { if (owner == who) { try { Exec("ROLLBACK"); } catch (SqlErr) { } owner = null; Monitor.PulseAll(gate); } } }

        // ---------- SQLite
        string Err() => Marshal.PtrToStringUni(Sq.sqlite3_errmsg16(db));
        void Exec(string sql) => Run(sql, null, out _, false);

        ResultSet Run(string sql, IList<object> binds, out long changes, bool checkOnly, List<string> hints = null)
        {
            if (Trace) Console.Error.WriteLine("[sqlite] " + sql + (binds != null && binds.Count > 0 ? "   -- " + string.Join(", ", binds.Select(x => x == null ? "NULL" : x.ToString())) : ""));
            changes = 0;
            if (Sq.sqlite3_prepare16_v2(db, sql, -1, out IntPtr st, IntPtr.Zero) != 0) throw new SqlErr(Err());
            if (st == IntPtr.Zero) return null;
            try
            {
                if (checkOnly) return null;
                for (int i = 0; binds != null && i < binds.Count; i++)
                {
                    object v = ToBindable(binds[i]); int rc;
                    if (v == null) rc = Sq.sqlite3_bind_null(st, i + 1);
                    else if (v is long l) rc = Sq.sqlite3_bind_int64(st, i + 1, l);
                    else if (v is double d) rc = Sq.sqlite3_bind_double(st, i + 1, d);
                    else if (v is byte[] bl) rc = Sq.sqlite3_bind_blob(st, i + 1, bl, bl.Length, new IntPtr(-1));
                    else { var s = (string)v; rc = Sq.sqlite3_bind_text16(st, i + 1, s, s.Length * 2, new IntPtr(-1)); }
                    if (rc != 0) throw new SqlErr(Err());
                }
                int n = Sq.sqlite3_column_count(st);
                if (n == 0)
                {
                    int rc = Sq.sqlite3_step(st);
                    if (rc != 100 && rc != 101) throw new SqlErr(Err());
                    changes = Sq.sqlite3_changes(db); return null;
                }
                var names = new string[n]; var decls = new string[n];
                for (int c = 0; c < n; c++)
                {
                    names[c] = Marshal.PtrToStringUni(Sq.sqlite3_column_name16(st, c)) ?? "";
                    var p = Sq.sqlite3_column_decltype16(st, c); decls[c] = p == IntPtr.Zero ? "" : Marshal.PtrToStringUni(p);
                    if (decls[c] == "" && Typing.IsExpressionName(names[c])) names[c] = "";   // no alias: no name, as in SQL Server
                    if (decls[c] == "" && hints != null && hints.Count == n && hints[c] != null) decls[c] = hints[c];
                }
                var rows = new List<object[]>();
                for (; ; )
                {
                    int rc = Sq.sqlite3_step(st);
                    if (rc == 101) break;
                    if (rc != 100) throw new SqlErr(Err());
                    var row = new object[n];
                    for (int c = 0; c < n; c++)
                    {
                        switch (Sq.sqlite3_column_type(st, c))
                        {
                            case 1: row[c] = Sq.sqlite3_column_int64(st, c); break;
                            case 2: row[c] = Sq.sqlite3_column_double(st, c); break;
                            case 3: { var p = Sq.sqlite3_column_text16(st, c); row[c] = Marshal.PtrToStringUni(p, Sq.sqlite3_column_bytes16(st, c) / 2); break; }
                            case 4: { int len = Sq.sqlite3_column_bytes(st, c); var buf = new byte[len]; if (len > 0) Marshal.Copy(Sq.sqlite3_column_blob(st, c), buf, 0, len); row[c] = buf; break; }
                            default: row[c] = null; break;
                        }
                    }
                    rows.Add(row);
                }
                changes = rows.Count;
                return Typing.Resolve(names, decls, rows);
            }
            finally { Sq.sqlite3_finalize(st); }
        }

        // Values bound to SQLite: integers (and bit as 0/1), REAL for decimal/float, datetime as text 'yyyy-MM-dd HH:mm:ss.fff'.
        public static object ToBindable(object v)
        {
            switch (v)
            {
                case null: case DBNull _: return null;
                case bool b: return b ? 1L : 0L;
                case long _: case double _: case string _: case byte[] _: return v;
                case int i: return (long)i;
                case short s: return (long)s;
                case byte by: return (long)by;
                case decimal m: return (double)m;
                case float f: return (double)f;
                case DateTime dt: return dt.ToString(DateFmt, Inv);
                case DateTimeOffset o: return o.LocalDateTime.ToString(DateFmt, Inv);
                case TimeSpan ts: return ts.ToString("c", Inv);
                default: return Convert.ToString(v, Inv);
            }
        }

        // ---------- scripts (schema and data files): batches separated by lines holding only GO
        public void RunScript(string text, string file)
        {
            var lines = text.Replace("\r\n", "\n").Split('\n');
            var batch = new StringBuilder(); int start = 1;
            for (int i = 0; i <= lines.Length; i++)
            {
                bool go = i == lines.Length || Regex.IsMatch(lines[i], @"^\s*GO\s*(--.*)?$", RegexOptions.IgnoreCase);
                if (!go) { batch.Append(lines[i]).Append('\n'); continue; }
                try { RunBatch(batch.ToString(), new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), NullSink.I, false); }
                catch (SqlErr e) { throw new SqlErr(file + ": batch starting at line " + start + ": " + e.Message); }
                batch.Clear(); start = i + 2;
            }
        }
        sealed class NullSink : ISink { public static readonly NullSink I = new NullSink(); public void Rows(ResultSet r, int d) { } public void Count(long n, ushort c, int d) { } public void ProcDone(int d) { } }

        // Prepares every procedure statement once everything is loaded, and reports on stderr what SQLite rejects.
        public void Validate()
        {
            foreach (var p in procs.Values)
            {
                var env = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (var pp in p.Params) env[pp.Name] = null;
                for (int i = 0; i < p.Body.Count; i++)
                {
                    var st = p.Body[i]; int a = Lexer.Nx(st, -1, st.Count); string u = st[a].K == K.Word ? st[a].U : "";
                    try
                    {
                        if (u == "EXEC" || u == "EXECUTE") { string name = ReadName(st, Lexer.Nx(st, a, st.Count), out _); if (!procs.ContainsKey(name)) throw new SqlErr("Could not find stored procedure '" + name + "'."); }
                        else if (u != "SET" && u != "RETURN" && u != "PRINT") { var tr = new Tr(st, env); Run(tr.Run(0, st.Count), null, out _, true); }
                    }
                    catch (SqlErr e) { Console.Error.WriteLine("warning: procedure " + p.Name + ", statement " + (i + 1) + ": " + e.Message); }
                }
            }
        }

        // ---------- batches
        // env: the request's parameters (name with '@'). inRpc: the batch came through sp_executesql.
        public void RunBatch(string sql, Dictionary<string, object> env, ISink sink, bool inRpc)
        {
            var toks = Lexer.Lex(sql);
            var stmts = Lexer.Split(toks, 0, toks.Count);
            for (int i = 0; i < stmts.Count; i++) if (Stmt(stmts[i], env, 0, i == 0, sink)) break;
        }

        // An RPC by procedure name: args are (name or null for positional, value).
        public void RunProc(string name, List<(string name, object value)> args, ISink sink)
        {
            Call(StripName(name), args.Select(a => new Arg { Name = a.name, Value = a.value }).ToList(), null, 0, sink);
        }

        sealed class Arg { public string Name; public object Value; public bool IsDefault; }
        static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "SELECT", "INSERT", "UPDATE", "DELETE", "WITH", "VALUES" };

        static string StripName(string n)
        {
            var parts = n.Split('.'); var last = parts[parts.Length - 1].Trim();
            return last.StartsWith("[") && last.EndsWith("]") ? last.Substring(1, last.Length - 2) : last;
        }
        // reads a possibly dotted name (dbo.x, [x]) starting at i; returns its last part; j = index after it
        static string ReadName(List<Tok> t, int i, out int j)
        {
            if (i >= t.Count || (t[i].K != K.Word && t[i].K != K.QId)) throw new SqlErr("Incorrect syntax near '" + (i < t.Count ? t[i].S : "end of statement") + "'.");
            string name = t[i].S; j = i + 1;
            while (j + 1 < t.Count && t[j].IsOp(".") && (t[j + 1].K == K.Word || t[j + 1].K == K.QId)) { name = t[j + 1].S; j += 2; }
            return name;
        }

        // Returns true on RETURN.
        bool Stmt(List<Tok> st, Dictionary<string, object> env, int depth, bool batchFirst, ISink sink)
        {
            int a = Lexer.Nx(st, -1, st.Count); if (a >= st.Count) return false;
            var f = st[a]; string u = f.K == K.Word ? f.U : "";
            int b = Lexer.Nx(st, a, st.Count);
            switch (u)
            {
                case "EXEC": case "EXECUTE": ExecStmt(st, b, env, depth, sink); return false;
                case "SET":
                    if (b < st.Count && st[b].K == K.Var) throw new SqlErr("SET @variable is not supported by the SQL Server stand-in.");
                    return false;                                    // SET NOCOUNT ON and other options: no effect
                case "PRINT": case "USE": case "GRANT": return false;
                case "RETURN": return true;
                case "TRUNCATE":                                     // TRUNCATE TABLE t: DELETE FROM t
                    if (b < st.Count && st[b].Is("TABLE")) { var del = Lexer.Lex("DELETE FROM "); del.AddRange(st.Skip(Lexer.Nx(st, b, st.Count))); Generic(del, 0, env, depth, NullSink.I); return false; }
                    throw new SqlErr("Incorrect syntax near 'TRUNCATE'.");
                case "DECLARE": case "IF": case "WHILE": case "BEGIN": case "COMMIT": case "ROLLBACK":
                    throw new SqlErr("'" + f.S + "' is not supported by the SQL Server stand-in.");
                case "CREATE": case "ALTER":
                    {
                        int c = b; if (c < st.Count && st[c].Is("OR")) c = Lexer.Nx(st, Lexer.Nx(st, c, st.Count), st.Count);
                        if (c < st.Count && (st[c].Is("PROC") || st[c].Is("PROCEDURE"))) { DefineProc(st, Lexer.Nx(st, c, st.Count)); return false; }
                        if (u == "CREATE" && c < st.Count && st[c].Is("TABLE")) { CreateTable(st, Lexer.Nx(st, c, st.Count)); return false; }
                        break;
                    }
                case "DROP":
                    if (b < st.Count && (st[b].Is("PROC") || st[b].Is("PROCEDURE"))) { procs.Remove(ReadName(st, Lexer.Nx(st, b, st.Count), out _)); return false; }
                    break;
            }
            if (batchFirst && depth == 0 && (f.K == K.QId || (f.K == K.Word && !Keywords.Contains(f.S))))
            {
                // a batch that starts with a procedure's name runs it (with the request's parameters when no arguments follow)
                string name = ReadName(st, a, out int after);
                if (procs.ContainsKey(name) || Lexer.Nx(st, after - 1, st.Count) >= st.Count) { ExecStmt(st, a, env, depth, sink); return false; }
            }
            Generic(st, a, env, depth, sink);
            return false;
        }

        void Generic(List<Tok> st, int a, Dictionary<string, object> env, int depth, ISink sink)
        {
            var tr = new Tr(st, env); string sql = tr.Run(0, st.Count);
            var rs = Run(sql, tr.Binds, out long changes, false, tr.SelectTypes(0, st.Count));
            if (rs != null) { sink.Rows(rs, depth); return; }
            switch (st[a].K == K.Word ? st[a].U : "")
            {
                case "INSERT": sink.Count(changes, 0xC3, depth); break;
                case "DELETE": sink.Count(changes, 0xC4, depth); break;
                case "UPDATE": sink.Count(changes, 0xC5, depth); break;
            }
        }

        // literal or variable at t[j] (exec argument, parameter default); j moves past it
        object Value(List<Tok> t, ref int j, Dictionary<string, object> env, out bool isDefault)
        {
            isDefault = false; int end = t.Count;
            if (j >= end) throw new SqlErr("Incorrect syntax near the end of the statement.");
            bool neg = false;
            if (t[j].IsOp("-") || t[j].IsOp("+")) { neg = t[j].S == "-"; j = Lexer.Nx(t, j, end); if (j >= end || t[j].K != K.Num) throw new SqlErr("Incorrect syntax near '-'."); }
            var k = t[j]; j = Lexer.Nx(t, j, end);
            switch (k.K)
            {
                case K.Var:
                    if (!env.TryGetValue(k.S, out var v)) throw new SqlErr("Must declare the scalar variable \"" + k.S + "\".");
                    return v;
                case K.Num:
                    if (k.S.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) return Convert.ToInt64(k.S.Substring(2), 16);
                    if (k.S.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(k.S, NumberStyles.None, Inv, out long l)) return neg ? -l : l;
                    double d = double.Parse(k.S, NumberStyles.Float, Inv); return neg ? -d : d;
                case K.Str: case K.QId: return k.S;
                case K.Word:
                    if (k.Is("NULL")) return null;
                    if (k.Is("DEFAULT")) { isDefault = true; return null; }
                    return k.S;
            }
            throw new SqlErr("Incorrect syntax near '" + k.S + "'.");
        }

        // EXEC name [@p =] value [OUTPUT], ...   (i: index of the name)
        void ExecStmt(List<Tok> st, int i, Dictionary<string, object> env, int depth, ISink sink)
        {
            if (i < st.Count && st[i].K == K.Var) throw new SqlErr("EXEC @status = ... is not supported by the SQL Server stand-in.");
            string name = ReadName(st, i, out int j); j = Lexer.Nx(st, j - 1, st.Count);
            var args = new List<Arg>();
            while (j < st.Count)
            {
                string pname = null;
                if (st[j].K == K.Var) { int e = Lexer.Nx(st, j, st.Count); if (e < st.Count && st[e].IsOp("=")) { pname = st[j].S; j = Lexer.Nx(st, e, st.Count); } }
                object v = Value(st, ref j, env, out bool def);
                if (j < st.Count && (st[j].Is("OUTPUT") || st[j].Is("OUT"))) j = Lexer.Nx(st, j, st.Count);
                args.Add(new Arg { Name = pname, Value = v, IsDefault = def });
                if (j < st.Count) { if (!st[j].IsOp(",")) throw new SqlErr("Incorrect syntax near '" + st[j].S + "'."); j = Lexer.Nx(st, j, st.Count); }
            }
            Call(name, args, depth == 0 && args.Count == 0 ? env : null, depth, sink);
            sink.ProcDone(depth);
        }

        // implicitFrom: the batch's parameters, passed by name to a procedure called without arguments
        void Call(string name, List<Arg> args, Dictionary<string, object> implicitFrom, int depth, ISink sink)
        {
            if (!procs.TryGetValue(name, out var p)) throw new SqlErr("Could not find stored procedure '" + name + "'.");
            if (depth >= 32) throw new SqlErr("Maximum stored procedure nesting level exceeded (limit 32).");
            var penv = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase); var given = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var pp in p.Params) penv[pp.Name] = pp.Default;
            for (int k = 0; k < args.Count; k++)
            {
                var a = args[k]; PParam pp;
                if (string.IsNullOrEmpty(a.Name) || a.Name == "@")
                {
                    if (k >= p.Params.Count) throw new SqlErr("Procedure or function " + p.Name + " has too many arguments specified.");
                    pp = p.Params[k];
                }
                else
                {
                    string an = a.Name.StartsWith("@") ? a.Name : "@" + a.Name;
                    pp = p.Params.Find(x => string.Equals(x.Name, an, StringComparison.OrdinalIgnoreCase));
                    if (pp == null) throw new SqlErr(an + " is not a parameter for procedure " + p.Name + ".");
                }
                if (!a.IsDefault) penv[pp.Name] = a.Value;
                given.Add(pp.Name);
            }
            foreach (var pp in p.Params)
            {
                if (!given.Contains(pp.Name) && implicitFrom != null && implicitFrom.TryGetValue(pp.Name, out var v)) { penv[pp.Name] = v; given.Add(pp.Name); }
                if (!given.Contains(pp.Name) && pp.Default == null && Trace) Console.Error.WriteLine("[standin] " + p.Name + ": " + pp.Name + " not supplied, NULL");
                penv[pp.Name] = Coerce(penv[pp.Name], pp.Type, pp.Name, p.Name);
            }
            if (Trace) Console.Error.WriteLine("[standin] exec " + p.Name + " " + string.Join(", ", p.Params.Select(x => x.Name + "=" + (penv[x.Name] ?? "NULL"))));
            foreach (var s in p.Body) if (Stmt(s, penv, depth + 1, false, sink)) break;
        }

        // A parameter's value in the SQLite form of its declared type.
        static object Coerce(object v, string type, string pname, string proc)
        {
            v = ToBindable(v);
            if (v == null) return null;
            string b = Tr.BaseType(type);
            try
            {
                switch (b)
                {
                    case "int": case "integer": case "bigint": case "smallint": case "tinyint":
                        if (v is string s) { s = s.Trim(); return long.TryParse(s, NumberStyles.Integer, Inv, out long l) ? l : (long)Math.Truncate(double.Parse(s, NumberStyles.Float, Inv)); }
                        return v is double d ? (long)Math.Truncate(d) : Convert.ToInt64(v, Inv);
                    case "bit":
                        if (v is string bs) { bs = bs.Trim(); return bs == "1" || bs.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1L : bs == "0" || bs.Equals("false", StringComparison.OrdinalIgnoreCase) ? 0L : throw new FormatException(); }
                        return Convert.ToDouble(v, Inv) != 0 ? 1L : 0L;
                    case "decimal": case "numeric": case "money": case "smallmoney": case "float": case "real":
                        return v is string ds ? double.Parse(ds.Trim(), NumberStyles.Float, Inv) : Convert.ToDouble(v, Inv);
                    case "datetime": case "datetime2": case "smalldatetime": case "date":
                        if (v is string dts) { var dt = Typing.ParseDate(dts); if (dt == null) throw new FormatException(); return (b == "date" ? dt.Value.Date : dt.Value).ToString(DateFmt, Inv); }
                        throw new FormatException();
                    case "nvarchar": case "varchar": case "nchar": case "char": case "ntext": case "text": case "sysname":
                        return v is double dd ? dd.ToString("R", Inv) : v is byte[] ? v : Convert.ToString(v, Inv);
                    default: return v;
                }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                throw new SqlErr("Error converting '" + v + "' to " + type + " for parameter " + pname + " of procedure " + proc + ".");
            }
        }

        // CREATE [OR ALTER] PROC[EDURE] name [(] @p type [= default] [OUTPUT], ... [)] [WITH ...] AS [BEGIN] body [END]
        void DefineProc(List<Tok> st, int i)
        {
            int n = st.Count;
            var p = new Proc { Name = ReadName(st, i, out int j) };
            j = Lexer.Nx(st, j - 1, n);
            if (j < n && st[j].IsOp(";")) j = Lexer.Nx(st, Lexer.Nx(st, j, n), n);   // name;1
            bool paren = j < n && st[j].IsOp("(");
            if (paren) j = Lexer.Nx(st, j, n);
            while (j < n && st[j].K == K.Var)
            {
                var pp = new PParam { Name = st[j].S }; j = Lexer.Nx(st, j, n);
                if (j < n && st[j].Is("AS")) j = Lexer.Nx(st, j, n);
                int ts = j; j = Lexer.Nx(st, j, n);
                if (j < n && st[j].IsOp("(")) { int d = 0; for (; j < n; j++) { if (st[j].IsOp("(")) d++; else if (st[j].IsOp(")") && --d == 0) break; } j = Lexer.Nx(st, j, n); }
                pp.Type = string.Concat(st.Skip(ts).Take(j - ts).Where(x => x.K != K.Ws).Select(x => x.ToString()));
                if (j < n && st[j].Is("VARYING")) j = Lexer.Nx(st, j, n);
                if (j < n && st[j].IsOp("="))
                {
                    j = Lexer.Nx(st, j, n);
                    pp.Default = Coerce(Value(st, ref j, new Dictionary<string, object>(), out _), pp.Type, pp.Name, p.Name);
                }
                while (j < n && (st[j].Is("OUTPUT") || st[j].Is("OUT") || st[j].Is("READONLY"))) j = Lexer.Nx(st, j, n);
                p.Params.Add(pp);
                if (j < n && st[j].IsOp(",")) j = Lexer.Nx(st, j, n);
            }
            if (paren) { if (j >= n || !st[j].IsOp(")")) throw new SqlErr("Incorrect syntax in the parameters of procedure " + p.Name + "."); j = Lexer.Nx(st, j, n); }
            if (j < n && st[j].Is("WITH")) while (j < n && !st[j].Is("AS")) j = Lexer.Nx(st, j, n);
            if (j >= n || !st[j].Is("AS")) throw new SqlErr("Incorrect syntax near '" + (j < n ? st[j].S : p.Name) + "': expected AS in procedure " + p.Name + ".");
            int bs = Lexer.Nx(st, j, n), be = n;
            if (bs < n && st[bs].Is("BEGIN") && !(Lexer.Nx(st, bs, n) < n && (st[Lexer.Nx(st, bs, n)].Is("TRAN") || st[Lexer.Nx(st, bs, n)].Is("TRANSACTION"))))
            {
                int e = n - 1; while (e > bs && (st[e].K == K.Ws || st[e].IsOp(";"))) e--;
                if (!st[e].Is("END")) throw new SqlErr("Procedure " + p.Name + ": BEGIN without a closing END.");
                bs++; be = e;
            }
            p.Body = Lexer.Split(st, bs, be);
            procs[p.Name] = p;
        }

        // CREATE TABLE: "col int IDENTITY(1,1) [NOT NULL] [PRIMARY KEY]" becomes "col INTEGER PRIMARY KEY AUTOINCREMENT";
        // other columns keep their declared types. Datetime columns get triggers that store every text value as
        // 'yyyy-MM-dd HH:mm:ss.fff', so comparisons and date functions see one format.
        void CreateTable(List<Tok> st, int i)
        {
            int n = st.Count;
            string name = ReadName(st, i, out int j); j = Lexer.Nx(st, j - 1, n);
            if (j >= n || !st[j].IsOp("(")) { Generic(st, 0, new Dictionary<string, object>(), 0, NullSink.I); return; }
            int open = j, close = -1, d = 0;
            for (int k = open; k < n; k++) { if (st[k].IsOp("(")) d++; else if (st[k].IsOp(")") && --d == 0) { close = k; break; } }
            if (close < 0) throw new SqlErr("Incorrect syntax: missing ')' in CREATE TABLE " + name + ".");
            var parts = new List<(int a, int b)>(); d = 0; int s = open + 1;
            for (int k = open + 1; k < close; k++) { if (st[k].IsOp("(")) d++; else if (st[k].IsOp(")")) d--; else if (st[k].IsOp(",") && d == 0) { parts.Add((s, k)); s = k + 1; } }
            parts.Add((s, close));
            string identity = null; long seed = 1; var defs = new List<string>();
            foreach (var (pa, pb) in parts)
            {
                int f = Lexer.Nx(st, pa - 1, pb); if (f >= pb) continue;
                int idn = -1; for (int k = f; k < pb; k++) if (st[k].Is("IDENTITY")) { idn = k; break; }
                if (idn >= 0)
                {
                    identity = st[f].S;
                    int q = Lexer.Nx(st, idn, pb);
                    if (q < pb && st[q].IsOp("(")) { int v = Lexer.Nx(st, q, pb); if (v < pb && st[v].K == K.Num) seed = long.Parse(st[v].S, Inv); }
                    defs.Add("[" + identity + "] INTEGER PRIMARY KEY AUTOINCREMENT");
                    continue;
                }
                var sub = st.GetRange(pa, pb - pa);
                defs.Add(new Tr(sub, new Dictionary<string, object>()).Run(0, sub.Count));
            }
            if (identity != null)   // a table-level PRIMARY KEY on the identity column is already there
                defs.RemoveAll(x => Regex.IsMatch(x, @"^(CONSTRAINT\s+\S+\s+)?PRIMARY\s+KEY\s*\(\s*\[?" + Regex.Escape(identity) + @"\]?\s*(ASC|DESC)?\s*\)$", RegexOptions.IgnoreCase));
            Exec("CREATE TABLE [" + name + "] (" + string.Join(", ", defs) + ")");
            if (seed != 1) Exec("INSERT INTO sqlite_sequence(name, seq) VALUES ('" + name.Replace("'", "''") + "', " + (seed - 1) + ")");
            var info = Run("PRAGMA table_info([" + name + "])", null, out _, false);
            var dates = info.Rows.Where(r => Tr.IsDateType(Tr.BaseType(r[2] as string))).Select(r => "[" + r[1] + "]").ToList();
            if (dates.Count == 0) return;
            string set = string.Join(", ", dates.Select(c => c + " = CASE WHEN typeof(" + c + ") = 'text' THEN coalesce(strftime('%Y-%m-%d %H:%M:%f', " + c + "), " + c + ") ELSE " + c + " END"));
            Exec("CREATE TRIGGER [" + name + "__dt_ins] AFTER INSERT ON [" + name + "] BEGIN UPDATE [" + name + "] SET " + set + " WHERE rowid = NEW.rowid; END");
            Exec("CREATE TRIGGER [" + name + "__dt_upd] AFTER UPDATE OF " + string.Join(", ", dates) + " ON [" + name + "] BEGIN UPDATE [" + name + "] SET " + set + " WHERE rowid = NEW.rowid; END");
        }
    }

    // Result column types: from the declared type; for expressions, from the values.
    public static class Typing
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-ddTHH:mm", "yyyy-MM-dd" };
        static readonly Regex DateLike = new Regex(@"^\d{4}-\d{2}-\d{2}([ T]\d{2}:\d{2}(:\d{2}(\.\d{1,7})?)?)?$");
        public static bool IsExpressionName(string n) =>
            n.Length == 0 || char.IsDigit(n[0]) || n.IndexOfAny("()'\"*+-/%=<>|,!?@:.".ToCharArray()) >= 0 || n.Equals("NULL", StringComparison.OrdinalIgnoreCase);

        public static DateTime? ParseDate(string s) =>
            DateTime.TryParseExact(s.Trim(), DateFormats, Inv, DateTimeStyles.None, out var d) ? d : (DateTime?)null;

        public static ResultSet Resolve(string[] names, string[] decls, List<object[]> rows)
        {
            var rs = new ResultSet { Rows = rows };
            for (int c = 0; c < names.Length; c++)
            {
                var col = new Col { Name = names[c] };
                if (!Declared(decls[c], col)) Infer(rows, c, col);
                if (!ConvertColumn(rows, c, col))
                {
                    bool ok = false;
                    if (col.T == ColType.Int || col.T == ColType.BigInt || col.T == ColType.SmallInt || col.T == ColType.TinyInt) { col.T = ColType.Dec; col.Prec = 38; col.Scale = Scale(rows, c); ok = ConvertColumn(rows, c, col); }
                    if (!ok && col.T == ColType.Dec) { col.T = ColType.Float; ok = ConvertColumn(rows, c, col); }
                    if (!ok) { col.T = ColType.NVarChar; ConvertColumn(rows, c, col); }
                }
                rs.Cols.Add(col);
            }
            return rs;
        }

        static bool Declared(string decl, Col col)
        {
            if (string.IsNullOrWhiteSpace(decl)) return false;
            string b = Tr.BaseType(decl);
            var m = Regex.Match(decl, @"\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\)");
            switch (b)
            {
                case "int": case "integer": case "mediumint": col.T = ColType.Int; break;
                case "bigint": col.T = ColType.BigInt; break;
                case "smallint": col.T = ColType.SmallInt; break;
                case "tinyint": col.T = ColType.TinyInt; break;
                case "bit": case "bool": case "boolean": col.T = ColType.Bit; break;
                case "decimal": case "numeric":
                    col.T = ColType.Dec;
                    if (m.Success) { col.Prec = (byte)Math.Min(38, int.Parse(m.Groups[1].Value)); col.Scale = (byte)(m.Groups[2].Success ? Math.Min(col.Prec, int.Parse(m.Groups[2].Value)) : 0); }
                    else { col.Prec = 18; col.Scale = 4; }
                    break;
                case "money": col.T = ColType.Dec; col.Prec = 19; col.Scale = 4; break;
                case "smallmoney": col.T = ColType.Dec; col.Prec = 10; col.Scale = 4; break;
                case "float": case "real": case "double": col.T = ColType.Float; break;
                case "datetime": case "datetime2": case "smalldatetime": case "date": col.T = ColType.DateTime; break;
                default: col.T = ColType.NVarChar; break;
            }
            return true;
        }

        static void Infer(List<object[]> rows, int c, Col col)
        {
            var vals = rows.Select(r => r[c]).Where(v => v != null).ToList();
            if (vals.Count == 0) col.T = ColType.NVarChar;
            else if (vals.All(v => v is long)) col.T = vals.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? ColType.Int : ColType.BigInt;
            else if (vals.All(v => v is long || v is double)) { col.T = ColType.Dec; col.Prec = 38; col.Scale = Scale(rows, c); }
            else if (vals.All(v => v is string s && DateLike.IsMatch(s))) col.T = ColType.DateTime;
            else col.T = ColType.NVarChar;
        }

        // decimals needed by the REAL values of a column (15 significant digits, at most 10 decimals)
        static byte Scale(List<object[]> rows, int c)
        {
            int s = 0;
            foreach (var r in rows)
                if (r[c] is double d) { var txt = d.ToString("G15", Inv); int e = txt.IndexOfAny(new[] { 'E', 'e' }); int dot = txt.IndexOf('.'); if (e < 0 && dot >= 0) s = Math.Max(s, txt.Length - dot - 1); else if (e >= 0) s = 10; }
            return (byte)Math.Min(s, 10);
        }

        static bool ConvertColumn(List<object[]> rows, int c, Col col)
        {
            var outv = new object[rows.Count];
            for (int r = 0; r < rows.Count; r++)
            {
                object v = rows[r][c];
                if (v == null) continue;
                try
                {
                    switch (col.T)
                    {
                        case ColType.Int: case ColType.BigInt: case ColType.SmallInt: case ColType.TinyInt:
                            {
                                long l;
                                if (v is long x) l = x;
                                else if (v is double d) { if (d != Math.Floor(d) || Math.Abs(d) > 9e18) return false; l = (long)d; }
                                else if (v is string s && long.TryParse(s.Trim(), NumberStyles.Integer, Inv, out x)) l = x;
                                else return false;
                                if ((col.T == ColType.TinyInt && (l < 0 || l > 255)) || (col.T == ColType.SmallInt && (l < short.MinValue || l > short.MaxValue))) col.T = ColType.Int;
                                if (col.T == ColType.Int && (l < int.MinValue || l > int.MaxValue)) col.T = ColType.BigInt;
                                outv[r] = l; break;
                            }
                        case ColType.Bit:
                            if (v is long || v is double) outv[r] = Convert.ToDouble(v) != 0;
                            else if (v is string s) { s = s.Trim(); if (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase)) outv[r] = true; else if (s == "0" || s.Equals("false", StringComparison.OrdinalIgnoreCase)) outv[r] = false; else return false; }
                            else return false;
                            break;
                        case ColType.Dec:
                            {
                                decimal m;
                                if (v is long x) m = x;
                                else if (v is double d) m = (decimal)d;
                                else if (!(v is string s) || !decimal.TryParse(s.Trim(), NumberStyles.Float, Inv, out m)) return false;
                                m = Math.Round(m, col.Scale, MidpointRounding.AwayFromZero);
                                Tds.DecimalBits(m, col.Scale);   // throws when it does not fit
                                int digits = decimal.Truncate(Math.Abs(m)).ToString(Inv).Length + col.Scale;
                                if (digits > col.Prec) col.Prec = (byte)Math.Min(38, digits);
                                outv[r] = m; break;
                            }
                        case ColType.Float:
                            if (v is long || v is double) outv[r] = Convert.ToDouble(v);
                            else if (v is string s && double.TryParse(s.Trim(), NumberStyles.Float, Inv, out double d)) outv[r] = d;
                            else return false;
                            break;
                        case ColType.DateTime:
                            {
                                var dt = v is string s ? ParseDate(s) : null;
                                if (dt == null) return false;
                                outv[r] = dt.Value; break;
                            }
                        default:
                            string str = v is double dd ? dd.ToString("R", Inv) : v is byte[] bl ? "0x" + BitConverter.ToString(bl).Replace("-", "") : Convert.ToString(v, Inv);
                            if (str.Length > 4000) col.Max = true;
                            outv[r] = str; break;
                    }
                }
                catch (OverflowException) { return false; }
            }
            for (int r = 0; r < rows.Count; r++) rows[r][c] = outv[r];
            return true;
        }
    }
}
