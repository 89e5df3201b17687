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
    /// <summary>
    /// Executes T-SQL batches and procedure calls on a single in-memory SQLite database. A batch is
    /// lexed, split into statements, and translated token by token into SQLite text, with variables
    /// bound as numbered parameters. The result rows are then given SQL Server column types. Unlike
    /// SQL Server, every request takes one shared gate, so requests never run concurrently.
    /// Procedure and trigger bodies are stored as token lists and replayed one statement at a time.
    /// Failures surface as SqlErr carrying SQL Server-like messages.
    /// </summary>
    public class SqlErr : Exception { public SqlErr(string m) : base(m) { } }

    public enum ColType { Int, Bit, Dec, DateTime, NVarChar }
    public class Col { public string Name; public ColType T; public byte Prec = 18, Scale; }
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
        static bool IdChar(char c) => char.IsLetterOrDigit(c) || c == '_';

        public static List<Tok> Lex(string s)
        {
            var l = new List<Tok>(); int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i], d = i + 1 < n ? s[i + 1] : '\0'; int j = i + 1;
                if (char.IsWhiteSpace(c)) { while (j < n && char.IsWhiteSpace(s[j])) j++; l.Add(new Tok(K.Ws, s.Substring(i, j - i))); }
                else if (c == '-' && d == '-') { while (j < n && s[j] != '\n') j++; l.Add(new Tok(K.Ws, " ")); }
                else if (c == '\'' || c == '[')
                {
                    char close = c == '[' ? ']' : '\''; var sb = new StringBuilder();
                    for (; ; j++)
                    {
                        if (j >= n) throw new SqlErr("Unclosed quotation mark after the character string '" + sb + "'.");
                        if (s[j] == close) { if (j + 1 < n && s[j + 1] == close) { sb.Append(close); j++; } else { j++; break; } }
                        else sb.Append(s[j]);
                    }
                    l.Add(new Tok(c == '[' ? K.QId : K.Str, sb.ToString()));
                }
                else if (c == '@') { while (j < n && IdChar(s[j])) j++; l.Add(new Tok(K.Var, s.Substring(i, j - i))); }
                else if (char.IsDigit(c)) { while (j < n && (char.IsDigit(s[j]) || s[j] == '.')) j++; l.Add(new Tok(K.Num, s.Substring(i, j - i))); }
                else if (char.IsLetter(c) || c == '_') { while (j < n && IdChar(s[j])) j++; l.Add(new Tok(K.Word, s.Substring(i, j - i))); }
                else
                {
                    string two = s.Substring(i, Math.Min(2, n - i));
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=") j = i + 2;
                    l.Add(new Tok(K.Op, s.Substring(i, j - i)));
                }
                i = j;
            }
            return l;
        }

        public static int Nx(List<Tok> t, int i, int end) { do i++; while (i < end && t[i].K == K.Ws); return i; }

        static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "SELECT", "INSERT", "UPDATE", "DELETE", "EXEC", "CREATE" };

        // Splits a batch into statements: at ';' outside parentheses, and where a new statement's first keyword
        // appears at parenthesis depth 0 (so "exec p @a=@x <newline> DELETE ..." gives two statements).
        // CREATE PROCEDURE, CREATE VIEW and CREATE TRIGGER take the rest of the batch, as in T-SQL.
        public static List<List<Tok>> Split(List<Tok> t, int a, int b)
        {
            var res = new List<List<Tok>>(); var cur = new List<Tok>();
            string first = null; bool seenBody = false, rest = false; int depth = 0;
            void Flush() { if (first != null) { while (cur[cur.Count - 1].K == K.Ws) cur.RemoveAt(cur.Count - 1); res.Add(cur); } cur = new List<Tok>(); first = null; seenBody = rest = false; depth = 0; }
            for (int i = a; i < b; i++)
            {
                var k = t[i];
                if (k.K == K.Ws) { if (first != null) cur.Add(k); continue; }
                if (!rest && depth == 0 && first != null)
                {
                    if (k.IsOp(";")) { Flush(); continue; }
                    if (k.K == K.Word && Starters.Contains(k.S))
                    {
                        if (k.Is("SELECT") && first == "INSERT" && !seenBody) seenBody = true;    // INSERT ... SELECT
                        else Flush();
                    }
                    else if (k.Is("VALUES")) seenBody = true;
                }
                if (k.IsOp(";") && first == null) continue;
                if (first == null)
                {
                    first = k.K == K.Word ? k.U : "?";
                    int j = Nx(t, i, b);
                    rest = first == "CREATE" && j < b && (t[j].Is("PROC") || t[j].Is("PROCEDURE") || t[j].Is("VIEW") || t[j].Is("TRIGGER"));
                }
                if (k.IsOp("(")) depth++; else if (k.IsOp(")")) depth--;
                cur.Add(k);
            }
            Flush();
            return res;
        }
    }

    // Translates one statement's tokens to SQLite text; variables become numbered parameters ?N bound from env.
    sealed class Tr
    {
        readonly List<Tok> t; readonly Dictionary<string, object> env;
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
        public string Run(int a, int b) { var sb = new StringBuilder(); Emit(a, b, sb); return sb.ToString().Trim(); }

        static readonly HashSet<string> ListEnd = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "FROM", "WHERE", "GROUP", "ORDER" };

        // Declared types for the items of the statement's first SELECT list written CAST(x AS type) [[AS] alias],
        // which SQLite leaves untyped; null = unknown.
        public List<string> SelectTypes()
        {
            int d = 0, s = -1, b = t.Count;
            for (int i = 0; i < b && s < 0; i++) { if (t[i].IsOp("(")) d++; else if (t[i].IsOp(")")) d--; else if (d == 0 && t[i].Is("SELECT")) s = i; }
            if (s < 0) return null;
            var res = new List<string>(); int start = s + 1; d = 0;
            for (int i = start; i <= b; i++)
            {
                bool end = i == b || (d == 0 && t[i].K == K.Word && ListEnd.Contains(t[i].S));
                if (end || (d == 0 && t[i].IsOp(",")))
                {
                    res.Add(CastType(start, i)); start = i + 1;
                    if (end) break;
                }
                else if (t[i].IsOp("(")) d++; else if (t[i].IsOp(")")) d--;
            }
            return res;
        }
        string CastType(int a, int b)
        {
            var sig = Enumerable.Range(a, b - a).Where(i => t[i].K != K.Ws).ToList();
            if (sig.Count < 2 || !t[sig[0]].Is("CAST") || !t[sig[1]].IsOp("(")) return null;
            int close = Match(sig[1], b), after = sig.FindIndex(i => i > close), n = after < 0 ? 0 : sig.Count - after;
            if (!(n == 0 || (n == 1 && t[sig[after]].K != K.Op) || (n == 2 && t[sig[after]].Is("AS")))) return null;   // followed by an alias only
            int asI = -1, d = 0;
            for (int i = sig[1] + 1; i < close; i++) { if (t[i].IsOp("(")) d++; else if (t[i].IsOp(")")) d--; else if (d == 0 && t[i].Is("AS")) asI = i; }
            return asI < 0 ? null : string.Concat(t.Skip(asI + 1).Take(close - asI - 1).Where(x => x.K != K.Ws).Select(x => x.ToString()));
        }

        string Var(string name)
        {
            if (!env.TryGetValue(name, out var v)) throw new SqlErr("Must declare the scalar variable \"" + name + "\".");
            if (!slot.TryGetValue(name, out int n)) { Binds.Add(v); n = Binds.Count; slot[name] = n; }
            return "?" + n;
        }

        static readonly HashSet<string> Funcs = new HashSet<string> { "ISNULL", "GETDATE", "SCOPE_IDENTITY", "DATEDIFF" };

        string Func(string u, int open, int close)
        {
            var args = Args(open, close);
            string A(int k) { if (k >= args.Count) throw new SqlErr("The " + u.ToLowerInvariant() + " function requires more arguments."); return Run(args[k].a, args[k].b); }
            switch (u)
            {
                case "ISNULL": return "ifnull(" + A(0) + ", " + A(1) + ")";
                case "GETDATE": return "(strftime('%Y-%m-%d %H:%M:%f','now','localtime'))";
                // last_insert_rowid() is per connection, so an INSERT made by a trigger body
                // (replayed as separate statements after the INSERT in Generic) changes what a
                // later SCOPE_IDENTITY returns, whereas SQL Server's SCOPE_IDENTITY ignores
                // identities created by triggers.
                case "SCOPE_IDENTITY": return "last_insert_rowid()";
            }
            string from = A(1), to = A(2);    // DATEDIFF(DAY, from, to): whole days
            if (!t[Nx(args[0].a - 1, args[0].b)].Is("DAY")) throw new SqlErr("datediff: the SQL Server stand-in supports only the DAY date part.");
            return "CAST(round(julianday(strftime('%Y-%m-%d', " + to + ")) - julianday(strftime('%Y-%m-%d', " + from + "))) AS INTEGER)";
        }

        void Emit(int a, int b, StringBuilder sb)
        {
            for (int i = a; i < b; i++)
            {
                // Table hints such as WITH (NOLOCK) are dropped unread, so they have no locking
                // effect here.
                var k = t[i]; int nx = Nx(i, b);
                if (k.K == K.Var) sb.Append(Var(k.S));
                else if (k.K != K.Word) sb.Append(k.ToString());
                else if (k.Is("WITH") && nx < b && t[nx].IsOp("(")) i = Match(nx, b);          // table hints: WITH (NOLOCK)
                else if (nx < b && t[nx].IsOp("(") && Funcs.Contains(k.U)) { int close = Match(nx, b); sb.Append(Func(k.U, nx, close)); i = close; }
                else sb.Append(k.S);
            }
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
        [DllImport(L)] public static extern int sqlite3_bind_int64(IntPtr st, int i, long v);
        [DllImport(L)] public static extern int sqlite3_bind_double(IntPtr st, int i, double v);
        [DllImport(L, CharSet = CharSet.Unicode)] public static extern int sqlite3_bind_text16(IntPtr st, int i, string v, int nBytes, IntPtr destructor);
        [DllImport(L)] public static extern int sqlite3_bind_null(IntPtr st, int i);
    }

    public sealed class Engine
    {
        sealed class Proc { public string Name; public List<(string name, object value)> Params = new List<(string, object)>(); public List<List<Tok>> Body; }

        readonly IntPtr db;
        readonly Dictionary<string, Proc> procs = new Dictionary<string, Proc>(StringComparer.OrdinalIgnoreCase);
        // AFTER INSERT triggers: the table's name and the trigger's body
        readonly Dictionary<string, List<List<Tok>>> triggers = new Dictionary<string, List<List<Tok>>>(StringComparer.OrdinalIgnoreCase);
        public static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        public static Dictionary<string, object> NewEnv() => new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public Engine()
        {
            if (Sq.sqlite3_open_v2(Encoding.UTF8.GetBytes(":memory:\0"), out db, 0x06, IntPtr.Zero) != 0) throw new Exception("cannot open SQLite");
        }

        // ---------- sessions and transactions: one request at a time; an open transaction excludes other connections
        readonly object gate = new object(); object owner;
        /// <summary>
        /// A connection other than the one holding an open transaction polls every 100 ms and fails
        /// after 10 seconds, where SQL Server would let it run alongside under row and page locks.
        /// </summary>
        public void Locked(object who, Action a)
        {
            lock (gate)
            {
                var until = DateTime.UtcNow.AddSeconds(10);
                while (owner != null && owner != who)
                {
                    if (DateTime.UtcNow >= until)
                        throw new SqlErr("Lock request time out period exceeded: another connection holds an open transaction (the SQL Server stand-in runs one transaction at a time).");
                    Monitor.Wait(gate, 100);
                }
                a();
            }
        }
        // Begin and End run under Locked.
        public void Begin(object who) { Exec("BEGIN"); owner = who; }
        public void End(object who, bool commit)
        {
            if (owner != who) throw new SqlErr("The " + (commit ? "COMMIT" : "ROLLBACK") + " TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            try { Exec(commit ? "COMMIT" : "ROLLBACK"); }
            catch (SqlErr) { if (commit) throw; }
            owner = null; Monitor.PulseAll(gate);
        }
        public void Gone(object who) { lock (gate) { if (owner == who) { try { Exec("ROLLBACK"); } catch (SqlErr) { } owner = null; Monitor.PulseAll(gate); } } }

        // ---------- SQLite
        string Err() => Marshal.PtrToStringUni(Sq.sqlite3_errmsg16(db));
        void Exec(string sql) => Run(sql, null, out _);

        // hints: declared types for result columns SQLite leaves untyped (see Tr.SelectTypes)
        ResultSet Run(string sql, IList<object> binds, out long changes, List<string> hints = null)
        {
            changes = 0;
            if (Sq.sqlite3_prepare16_v2(db, sql, -1, out IntPtr st, IntPtr.Zero) != 0) throw new SqlErr(Err());
            if (st == IntPtr.Zero) return null;
            try
            {
                for (int i = 0; binds != null && i < binds.Count; i++)
                {
                    object v = ToBindable(binds[i]); int rc;
                    if (v == null) rc = Sq.sqlite3_bind_null(st, i + 1);
                    else if (v is long l) rc = Sq.sqlite3_bind_int64(st, i + 1, l);
                    else if (v is double d) rc = Sq.sqlite3_bind_double(st, i + 1, d);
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
                            default: row[c] = null; break;
                        }
                    }
                    rows.Add(row);
                }
                return Typing.Resolve(names, decls, rows);
            }
            finally { Sq.sqlite3_finalize(st); }
        }

        // Values bound to SQLite: integers (and bit as 0/1), REAL for decimal, datetime as text 'yyyy-MM-dd HH:mm:ss.fff'.
        public static object ToBindable(object v)
        {
            // Decimals are bound as doubles, so values past about 15 significant digits lose
            // precision, unlike SQL Server's exact decimal arithmetic.
            switch (v)
            {
                case null: case DBNull _: return null;
                case bool b: return b ? 1L : 0L;
                case long _: case double _: case string _: return v;
                case int i: return (long)i;
                case decimal m: return (double)m;
                case DateTime dt: return dt.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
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
                try { RunBatch(batch.ToString(), NewEnv(), NullSink.I); }
                catch (SqlErr e) { throw new SqlErr(file + ": batch starting at line " + start + ": " + e.Message); }
                batch.Clear(); start = i + 2;
            }
        }
        sealed class NullSink : ISink { public static readonly NullSink I = new NullSink(); public void Rows(ResultSet r, int d) { } public void Count(long n, ushort c, int d) { } public void ProcDone(int d) { } }

        // ---------- batches
        // env: the request's parameters (name with '@').
        public void RunBatch(string sql, Dictionary<string, object> env, ISink sink)
        {
            var toks = Lexer.Lex(sql);
            var stmts = Lexer.Split(toks, 0, toks.Count);
            for (int i = 0; i < stmts.Count; i++) Stmt(stmts[i], env, 0, i == 0, sink);
        }

        // An RPC by procedure name: args are (name, value).
        public void RunProc(string name, List<(string name, object value)> args, ISink sink) => Call(name, args, null, 0, sink);

        static string Name(List<Tok> t, int i)
        {
            if (i >= t.Count || (t[i].K != K.Word && t[i].K != K.QId)) throw new SqlErr("Incorrect syntax near '" + (i < t.Count ? t[i].S : "end of statement") + "'.");
            return t[i].S;
        }

        void Stmt(List<Tok> st, Dictionary<string, object> env, int depth, bool batchFirst, ISink sink)
        {
            int a = Lexer.Nx(st, -1, st.Count); if (a >= st.Count) return;
            var f = st[a]; int b = Lexer.Nx(st, a, st.Count);
            if (f.Is("EXEC")) ExecStmt(st, b, env, depth, sink);
            else if (f.Is("CREATE") && b < st.Count && (st[b].Is("PROC") || st[b].Is("PROCEDURE"))) DefineProc(st, Lexer.Nx(st, b, st.Count));
            else if (f.Is("CREATE") && b < st.Count && st[b].Is("TRIGGER")) DefineTrigger(st, Lexer.Nx(st, b, st.Count));
            // a batch that starts with a procedure's name runs it (with the request's parameters when no arguments follow)
            else if (batchFirst && depth == 0 && f.K == K.Word && procs.ContainsKey(f.S)) ExecStmt(st, a, env, depth, sink);
            else Generic(st, a, env, depth, sink);
        }

        void Generic(List<Tok> st, int a, Dictionary<string, object> env, int depth, ISink sink)
        {
            var tr = new Tr(st, env); string sql = tr.Run(0, st.Count);
            // Only the exact form int IDENTITY(1,1) PRIMARY KEY is rewritten; other seeds,
            // increments or spellings are left untranslated.
            if (st[a].Is("CREATE"))   // CREATE TABLE: an IDENTITY key column becomes SQLite's autoincrementing rowid
                sql = Regex.Replace(sql, @"\bint\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s+PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            var rs = Run(sql, tr.Binds, out long changes, tr.SelectTypes());
            int into = Lexer.Nx(st, a, st.Count);
            // The trigger body runs with an empty variable set and its output is discarded; only
            // one trigger per table is kept (a later definition replaces it), whereas SQL Server
            // allows several.
            if (st[a].Is("INSERT") && triggers.TryGetValue(Name(st, st[into].Is("INTO") ? Lexer.Nx(st, into, st.Count) : into), out var body))
                foreach (var s in body) Stmt(s, NewEnv(), depth + 1, false, NullSink.I);
            if (rs != null) sink.Rows(rs, depth);
            else if (st[a].Is("INSERT")) sink.Count(changes, 0xC3, depth);
            else if (st[a].Is("DELETE")) sink.Count(changes, 0xC4, depth);
            else if (st[a].Is("UPDATE")) sink.Count(changes, 0xC5, depth);
        }

        // literal or variable at t[j] (exec argument, parameter default); j moves past it
        object Value(List<Tok> t, ref int j, Dictionary<string, object> env)
        {
            int end = t.Count;
            bool neg = j < end && t[j].IsOp("-");
            if (neg) j = Lexer.Nx(t, j, end);
            if (j >= end) throw new SqlErr("Incorrect syntax near the end of the statement.");
            var k = t[j]; j = Lexer.Nx(t, j, end);
            switch (k.K)
            {
                case K.Var:
                    if (!env.TryGetValue(k.S, out var v)) throw new SqlErr("Must declare the scalar variable \"" + k.S + "\".");
                    return v;
                case K.Num:
                    if (long.TryParse(k.S, NumberStyles.None, Inv, out long l)) return neg ? -l : l;
                    double d = double.Parse(k.S, NumberStyles.Float, Inv); return neg ? -d : d;
                case K.Str: return k.S;
            }
            if (k.Is("NULL")) return null;
            throw new SqlErr("Incorrect syntax near '" + k.S + "'.");
        }

        // EXEC name [@p =] value, ...   (i: index of the name)
        void ExecStmt(List<Tok> st, int i, Dictionary<string, object> env, int depth, ISink sink)
        {
            string name = Name(st, i); int j = Lexer.Nx(st, i, st.Count);
            var args = new List<(string name, object value)>();
            while (j < st.Count)
            {
                string pname = null;
                if (st[j].K == K.Var) { int e = Lexer.Nx(st, j, st.Count); if (e < st.Count && st[e].IsOp("=")) { pname = st[j].S; j = Lexer.Nx(st, e, st.Count); } }
                args.Add((pname, Value(st, ref j, env)));
                if (j < st.Count) { if (!st[j].IsOp(",")) throw new SqlErr("Incorrect syntax near '" + st[j].S + "'."); j = Lexer.Nx(st, j, st.Count); }
            }
            // A procedure called with no arguments at depth 0 receives same-named request
            // parameters as its values; SQL Server passes nothing implicitly to a procedure
            // executed this way.
            Call(name, args, depth == 0 && args.Count == 0 ? env : null, depth, sink);
            sink.ProcDone(depth);
        }

        // args: (name, or null when positional; value). implicitFrom: the batch's parameters, passed by name to a
        // procedure called without arguments. Values stay as given; binding converts them (ToBindable).
        void Call(string name, List<(string name, object value)> args, Dictionary<string, object> implicitFrom, int depth, ISink sink)
        {
            if (!procs.TryGetValue(name, out var p)) throw new SqlErr("Could not find stored procedure '" + name + "'.");
            var penv = NewEnv();
            // A parameter without a default starts as null, so a missing argument runs the body
            // with NULL, where SQL Server raises an error for a parameter that was expected but
            // not supplied.
            foreach (var (pn, def) in p.Params) penv[pn] = implicitFrom != null && implicitFrom.TryGetValue(pn, out var v) ? v : def;
            for (int k = 0; k < args.Count; k++)
            {
                string an = args[k].name;
                if (string.IsNullOrEmpty(an))
                {
                    if (k >= p.Params.Count) throw new SqlErr("Procedure or function " + p.Name + " has too many arguments specified.");
                    an = p.Params[k].name;
                }
                else if (!penv.ContainsKey(an)) throw new SqlErr(an + " is not a parameter for procedure " + p.Name + ".");
                // Arguments keep their .NET type; unlike SQL Server, the parameter's declared type
                // is never applied to them.
                penv[an] = args[k].value;
            }
            foreach (var s in p.Body) Stmt(s, penv, depth + 1, false, sink);
        }

        // CREATE PROC[EDURE] name @p type [= default], ... AS body (the rest of the batch)
        void DefineProc(List<Tok> st, int i)
        {
            int n = st.Count;
            var p = new Proc { Name = Name(st, i) };
            int j = Lexer.Nx(st, i, n);
            while (j < n && st[j].K == K.Var)
            {
                string pn = st[j].S; object def = null;
                // The declared type is skipped unread; a parameter marked OUTPUT ends the
                // parameter loop and the AS check below then fails.
                j = Lexer.Nx(st, Lexer.Nx(st, j, n), n);                                      // past the type name
                if (j < n && st[j].IsOp("(")) { while (j < n && !st[j].IsOp(")")) j++; j = Lexer.Nx(st, j, n); }   // (n) or (p,s)
                if (j < n && st[j].IsOp("=")) { j = Lexer.Nx(st, j, n); def = Value(st, ref j, NewEnv()); }
                p.Params.Add((pn, def));
                if (j < n && st[j].IsOp(",")) j = Lexer.Nx(st, j, n);
            }
            if (j >= n || !st[j].Is("AS")) throw new SqlErr("Incorrect syntax near '" + (j < n ? st[j].S : p.Name) + "': expected AS in procedure " + p.Name + ".");
            p.Body = Lexer.Split(st, Lexer.Nx(st, j, n), n);
            procs[p.Name] = p;
        }

        // CREATE TRIGGER name ON table AFTER INSERT AS body (the rest of the batch)
        void DefineTrigger(List<Tok> st, int i)
        {
            // Only AFTER INSERT triggers are accepted; FOR INSERT, INSTEAD OF, UPDATE and DELETE
            // triggers, all valid in SQL Server, raise a syntax error.
            int n = st.Count, on = Lexer.Nx(st, i, n), table = Lexer.Nx(st, on, n), after = Lexer.Nx(st, table, n), insert = Lexer.Nx(st, after, n), body = Lexer.Nx(st, insert, n);
            if (body >= n || !st[on].Is("ON") || !st[after].Is("AFTER") || !st[insert].Is("INSERT") || !st[body].Is("AS"))
                throw new SqlErr("Incorrect syntax in trigger " + Name(st, i) + ": expected ON table AFTER INSERT AS.");
            triggers[Name(st, table)] = Lexer.Split(st, Lexer.Nx(st, body, n), n);
        }
    }

    // Result column types: from the declared type; for expressions, from the values.
    public static class Typing
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" };
        static readonly Regex DateLike = new Regex(@"^\d{4}-\d{2}-\d{2}( \d{2}:\d{2}:\d{2}(\.\d{1,7})?)?$");

        public static ResultSet Resolve(string[] names, string[] decls, List<object[]> rows)
        {
            var rs = new ResultSet { Rows = rows };
            for (int c = 0; c < names.Length; c++)
            {
                var col = new Col { Name = names[c] };
                if (!Declared(decls[c], col)) Infer(rows, c, col);
                // SQLite can store any value in any column, so a value that does not fit the
                // column type turns the whole column into text instead of raising a conversion
                // error.
                if (!ConvertColumn(rows, c, col)) { col.T = ColType.NVarChar; ConvertColumn(rows, c, col); }
                rs.Cols.Add(col);
            }
            return rs;
        }

        static bool Declared(string decl, Col col)
        {
            if (string.IsNullOrWhiteSpace(decl)) return false;
            string b = decl.Trim().ToLowerInvariant(); int p = b.IndexOf('('); if (p >= 0) b = b.Substring(0, p).Trim();
            var m = Regex.Match(decl, @"\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\)");
            // bigint, smallint, float, money and any other type not listed fall to the default and
            // come back as text, where SQL Server keeps their own types.
            switch (b)
            {
                case "int": case "integer": col.T = ColType.Int; break;
                case "bit": col.T = ColType.Bit; break;
                // A bare decimal or numeric gets precision 18 and scale 4 here; SQL Server's
                // default scale is 0.
                case "decimal": case "numeric":
                    col.T = ColType.Dec;
                    if (m.Success) { col.Prec = (byte)Math.Min(38, int.Parse(m.Groups[1].Value)); col.Scale = (byte)(m.Groups[2].Success ? Math.Min(col.Prec, int.Parse(m.Groups[2].Value)) : 0); }
                    else { col.Prec = 18; col.Scale = 4; }
                    break;
                case "datetime": col.T = ColType.DateTime; break;
                default: col.T = ColType.NVarChar; break;
            }
            return true;
        }

        static void Infer(List<object[]> rows, int c, Col col)
        {
            var vals = rows.Select(r => r[c]).Where(v => v != null).ToList();
            // Expression columns are typed from the rows returned, so one query can yield int,
            // decimal or text columns depending on its data, and an empty or all-NULL column gives
            // text; SQL Server types them from the expression itself.
            if (vals.Count == 0) col.T = ColType.NVarChar;
            else if (vals.All(v => v is long l && l >= int.MinValue && l <= int.MaxValue)) col.T = ColType.Int;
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

        // Converts a column's values to its type; false when one does not fit (the column then becomes text).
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
                        case ColType.Int:
                            if (v is double d && d == Math.Floor(d)) v = (long)d;
                            if (!(v is long l) || l < int.MinValue || l > int.MaxValue) return false;
                            outv[r] = l; break;
                        case ColType.Bit:
                            if (!(v is long || v is double)) return false;
                            outv[r] = Convert.ToDouble(v) != 0; break;
                        case ColType.Dec:
                            {
                                if (!(v is long || v is double)) return false;
                                decimal m = Math.Round(Convert.ToDecimal(v), col.Scale, MidpointRounding.AwayFromZero);
                                Tds.DecimalBits(m, col.Scale);   // throws when it does not fit
                                int digits = decimal.Truncate(Math.Abs(m)).ToString(Inv).Length + col.Scale;
                                if (digits > col.Prec) col.Prec = (byte)Math.Min(38, digits);
                                outv[r] = m; break;
                            }
                        case ColType.DateTime:
                            if (!(v is string s) || !DateTime.TryParseExact(s.Trim(), DateFormats, Inv, DateTimeStyles.None, out var dt)) return false;
                            outv[r] = dt; break;
                        default:
                            outv[r] = v is double dd ? dd.ToString("R", Inv) : Convert.ToString(v, Inv); break;
                    }
                }
                catch (OverflowException) { return false; }
            }
            for (int r = 0; r < rows.Count; r++) rows[r][c] = outv[r];
            return true;
        }
    }
}
