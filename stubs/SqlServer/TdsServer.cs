// Stands in for SQL Server: a small TDS 7.x server on 127.0.0.1 for Mono's System.Data.SqlClient (Encrypt=false).
// Usage: mono SqlServerStandIn.exe <port> <schema.sql> [<data.sql> ...]
// Loads the files into one in-memory SQLite database (Engine.cs), prints "listening on <port>", then serves each
// connection on its own thread, one request at a time: PRELOGIN (no encryption), LOGIN7 (any SQL login), SQL
// batches, RPC (sp_executesql and procedures by name), transaction begin/commit/rollback and ATTENTION (acknowledged).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: mono SqlServerStandIn.exe <port> <schema.sql> [<data.sql> ...]");
                return 2;
            }
            var eng = new Engine();
            for (int i = 1; i < args.Length; i++)
            {
                try { eng.RunScript(File.ReadAllText(args[i]), args[i]); }
                catch (Exception e) when (e is SqlErr || e is IOException) { Console.Error.WriteLine("error: " + e.Message); return 1; }
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            try { listener.Start(); }
            catch (SocketException e) { Console.Error.WriteLine("error: cannot listen on 127.0.0.1:" + port + ": " + e.Message); return 1; }
            Console.WriteLine("listening on " + port);
            Console.Out.Flush();
            for (int spid = 51; ; spid++)
            {
                var s = new Session(listener.AcceptTcpClient(), eng, spid);
                new Thread(s.Run) { IsBackground = true }.Start();
            }
        }
    }

    // TDS token writer; also the sink that turns the engine's results into tokens.
    public sealed class Tds : ISink
    {
        public readonly MemoryStream M = new MemoryStream();
        public bool InProc;      // statements run inside an RPC: DONEINPROC instead of DONE
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // SQL_Latin1_General_CP1_CI_AS

        public void B(int b) => M.WriteByte((byte)b);
        public void U16(int v) { B(v); B(v >> 8); }
        public void I32(int v) { U16(v & 0xFFFF); U16((v >> 16) & 0xFFFF); }
        public void I64(long v) { I32((int)v); I32((int)(v >> 32)); }
        public void Raw(byte[] b) => M.Write(b, 0, b.Length);
        public void BVar(string s) { B(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

        public void Done(int token, int status, int cmd, long count) { B(token); U16(status); U16(cmd); I64(count); }
        public void EnvStr(int type, string nv, string ov) { B(0xE3); U16(3 + 2 * nv.Length + 2 * ov.Length); B(type); BVar(nv); BVar(ov); }
        public void EnvBytes(int type, byte[] nv, byte[] ov) { B(0xE3); U16(3 + nv.Length + ov.Length); B(type); B(nv.Length); Raw(nv); B(ov.Length); Raw(ov); }
        public void ReturnStatus(int v) { B(0x79); I32(v); }
        public void Error(string msg)
        {
            if (msg.Length > 4000) msg = msg.Substring(0, 4000);
            const string server = "SQLSTANDIN";
            B(0xAA); U16(4 + 1 + 1 + 2 + 2 * msg.Length + 1 + 2 * server.Length + 1 + 4);
            I32(50000); B(1); B(16); U16(msg.Length); Raw(Encoding.Unicode.GetBytes(msg)); BVar(server); BVar(""); I32(1);
        }
        public void LoginAck(uint tdsVersion)
        {
            const string prog = "Microsoft SQL Server";
            B(0xAD); U16(1 + 4 + 1 + 2 * prog.Length + 4);
            B(1); B((int)(tdsVersion >> 24)); B((int)(tdsVersion >> 16)); B((int)(tdsVersion >> 8)); B((int)tdsVersion);
            BVar(prog); B(13); B(0); B(2000 >> 8); B(2000 & 0xFF);      // 13.0.2000
        }

        // ---- ISink
        public void Count(long n, ushort cmd, int depth) => Done(InProc || depth > 0 ? 0xFF : 0xFD, 0x11, cmd, n);
        public void ProcDone(int depth) { if (InProc || depth > 0) return; ReturnStatus(0); Done(0xFE, 0x01, 0xE0, 0); }
        public void Rows(ResultSet rs, int depth)
        {
            B(0x81); U16(rs.Cols.Count);
            foreach (var c in rs.Cols)
            {
                I32(0); U16(0x0009);            // user type; flags: nullable, updatability unknown
                switch (c.T)
                {
                    case ColType.Int: B(0x26); B(4); break;
                    case ColType.Bit: B(0x68); B(1); break;
                    case ColType.Dec: B(0x6A); B(17); B(c.Prec); B(c.Scale); break;
                    case ColType.DateTime: B(0x6F); B(8); break;
                    // Every column that is not int, bit, decimal or datetime is described as
                    // nvarchar of 8000 bytes with one fixed collation, where SQL Server describes
                    // each column by its declared type.
                    default: B(0xE7); U16(8000); Raw(Collation); break;
                }
                BVar(c.Name);
            }
            foreach (var row in rs.Rows)
            {
                B(0xD1);
                for (int i = 0; i < rs.Cols.Count; i++)
                {
                    var c = rs.Cols[i]; object v = row[i];
                    if (v == null) { if (c.T == ColType.NVarChar) U16(0xFFFF); else B(0); continue; }
                    switch (c.T)
                    {
                        case ColType.Int: B(4); I32((int)(long)v); break;
                        case ColType.Bit: B(1); B((bool)v ? 1 : 0); break;
                        case ColType.Dec:
                            {
                                var m = (decimal)v; var bits = DecimalBits(m, c.Scale);
                                B(17); B(m < 0 ? 0 : 1); I32(bits[0]); I32(bits[1]); I32(bits[2]); I32(0);
                                break;
                            }
                        case ColType.DateTime:
                            {
                                var dt = (DateTime)v;
                                int days = (int)(dt.Date - new DateTime(1900, 1, 1)).TotalDays;
                                long t300 = (long)Math.Round((dt - dt.Date).Ticks * 300.0 / TimeSpan.TicksPerSecond);
                                if (t300 >= 25920000) { days++; t300 = 0; }
                                B(8); I32(days); I32((int)t300);
                                break;
                            }
                        default: { var s = (string)v; U16(s.Length * 2); Raw(Encoding.Unicode.GetBytes(s)); break; }
                    }
                }
            }
            Count(rs.Rows.Count, 0xC1, depth);
        }

        // the unscaled magnitude of m at the given scale, as 3 little-endian ints (throws if it does not fit)
        public static int[] DecimalBits(decimal m, int scale)
        {
            decimal a = Math.Abs(m);
            for (int i = 0; i < scale; i++) a *= 10m;
            return decimal.GetBits(decimal.Truncate(a));
        }
    }

    // Reads values from a request payload.
    sealed class Rd
    {
        readonly byte[] b; public int P;
        public Rd(byte[] b) { this.b = b; }
        public int Left => b.Length - P;
        void Need(int n) { if (P + n > b.Length) throw new SqlErr("Malformed TDS request (truncated)."); }
        public byte U8() { Need(1); return b[P++]; }
        public int U16() { Need(2); int v = b[P] | (b[P + 1] << 8); P += 2; return v; }
        public int I32() { Need(4); int v = BitConverter.ToInt32(b, P); P += 4; return v; }
        public byte[] Take(int n) { Need(n); var r = new byte[n]; Array.Copy(b, P, r, 0, n); P += n; return r; }
        public string Str(int chars) => Encoding.Unicode.GetString(Take(chars * 2));
        public void SkipAllHeaders()
        {
            if (Left < 4) return;
            int total = BitConverter.ToInt32(b, P);
            if (total >= 4 && total <= Left) P += total;
        }
    }

    sealed class Session
    {
        readonly TcpClient client; readonly NetworkStream net; readonly Engine eng; readonly int spid;
        int packetSize = 4096; byte packetId; long txDescriptor; static long txCounter;
        static readonly Encoding Ansi = GetAnsi();
        static Encoding GetAnsi() { try { return Encoding.GetEncoding(1252); } catch { return Encoding.GetEncoding(28591); } }

        public Session(TcpClient c, Engine e, int spid) { client = c; net = c.GetStream(); eng = e; this.spid = spid; client.NoDelay = true; }

        public void Run()
        {
            try
            {
                for (; ; )
                {
                    var msg = ReadMessage(out byte type);
                    if (msg == null) break;
                    Handle(type, msg);
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine("[standin] session " + spid + " failed: " + e); }
            finally { eng.Gone(this); try { client.Close(); } catch { } }
        }

        bool ReadFull(byte[] buf, int n)
        {
            int off = 0;
            while (off < n) { int r = net.Read(buf, off, n - off); if (r <= 0) return false; off += r; }
            return true;
        }

        byte[] ReadMessage(out byte type)
        {
            type = 0; var body = new MemoryStream(); var h = new byte[8];
            for (; ; )
            {
                if (!ReadFull(h, 8)) return null;
                type = h[0];
                int len = (h[2] << 8) | h[3];
                if (len < 8) throw new IOException("bad TDS packet length");
                var data = new byte[len - 8];
                if (!ReadFull(data, data.Length)) return null;
                body.Write(data, 0, data.Length);
                if ((h[1] & 0x01) != 0 || type == 6) return body.ToArray();
            }
        }

        void Send(byte[] data)
        {
            int max = packetSize - 8, off = 0; var o = new MemoryStream();
            do
            {
                int n = Math.Min(max, data.Length - off); bool last = off + n >= data.Length;
                o.WriteByte(4); o.WriteByte((byte)(last ? 1 : 0)); o.WriteByte((byte)((n + 8) >> 8)); o.WriteByte((byte)(n + 8));
                o.WriteByte((byte)(spid >> 8)); o.WriteByte((byte)spid); o.WriteByte(++packetId); o.WriteByte(0);
                o.Write(data, off, n); off += n;
            } while (off < data.Length);
            var all = o.ToArray(); net.Write(all, 0, all.Length); net.Flush();
        }

        // Ends a reply with the final DONE (error bit when it failed) and sends it.
        void Finish(Tds t, bool ok) { t.Done(0xFD, ok ? 0 : 0x02, 0, 0); Send(t.M.ToArray()); }

        void Handle(byte type, byte[] msg)
        {
            switch (type)
            {
                case 0x12: PreLogin(); return;
                case 0x10: Login(msg); return;
                case 0x01: Batch(msg); return;
                case 0x03: Rpc(msg); return;
                case 0x0E: Transaction(msg); return;
                case 0x06: { var t = new Tds(); t.Done(0xFD, 0x20, 0, 0); Send(t.M.ToArray()); return; }   // ATTENTION: the request already ended; acknowledge
                default:
                    {
                        var t = new Tds(); t.Error("The SQL Server stand-in does not support TDS packet type 0x" + type.ToString("X2") + ".");
                        Finish(t, false); return;
                    }
            }
        }

        void PreLogin()
        {
            // options: VERSION, ENCRYPTION = ENCRYPT_NOT_SUP, INSTOPT, THREADID, MARS = off
            var opts = new List<(byte token, byte[] data)>
            {
                (0, new byte[] { 13, 0, 0x07, 0xD0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[4]), (4, new byte[] { 0 })
            };
            var m = new MemoryStream(); int off = opts.Count * 5 + 1;
            foreach (var (tk, d) in opts) { m.WriteByte(tk); m.WriteByte((byte)(off >> 8)); m.WriteByte((byte)off); m.WriteByte((byte)(d.Length >> 8)); m.WriteByte((byte)d.Length); off += d.Length; }
            m.WriteByte(0xFF);
            foreach (var (_, d) in opts) m.Write(d, 0, d.Length);
            Send(m.ToArray());
        }

        /// <summary>
        /// Any login succeeds: neither the user name nor the password is read or checked, where SQL
        /// Server rejects a login it cannot authenticate.
        /// </summary>
        void Login(byte[] msg)
        {
            uint tdsVersion = (uint)BitConverter.ToInt32(msg, 4);
            int requested = BitConverter.ToInt32(msg, 8);
            int dbAt = msg[68] | (msg[69] << 8), dbLen = msg[70] | (msg[71] << 8);      // the database: offset and length in chars
            string database = dbLen == 0 ? "master" : Encoding.Unicode.GetString(msg, dbAt, dbLen * 2);
            int size = requested <= 0 ? 4096 : Math.Max(512, Math.Min(32767, requested));
            var t = new Tds();
            t.EnvStr(1, database, "master");
            t.EnvBytes(7, Tds.Collation, new byte[0]);
            t.EnvStr(2, "us_english", "");
            t.LoginAck(tdsVersion);
            t.EnvStr(4, size.ToString(), packetSize.ToString());
            Finish(t, true);
            packetSize = size;
        }

        // Runs a request under the engine's lock; an error ends it with an ERROR token.
        bool Guard(Tds t, Action a)
        {
            try { eng.Locked(this, a); return true; }
            catch (SqlErr e) { t.Error(e.Message); }
            catch (Exception e) { Console.Error.WriteLine("[standin] internal error: " + e); t.Error("SQL Server stand-in internal error: " + e.Message); }
            return false;
        }

        void Batch(byte[] msg)
        {
            var r = new Rd(msg); r.SkipAllHeaders();
            string sql = Encoding.Unicode.GetString(msg, r.P, (msg.Length - r.P) & ~1);
            var t = new Tds();
            Finish(t, Guard(t, () => eng.RunBatch(sql, Engine.NewEnv(), t)));
        }

        // One RPC: sp_executesql (by name or proc id 10) or a procedure by name.
        void Rpc(byte[] msg)
        {
            var r = new Rd(msg); r.SkipAllHeaders();
            var t = new Tds { InProc = true };
            bool ok = Guard(t, () =>
            {
                int nameLen = r.U16();
                // System procedures given by id are run only for id 10 (sp_executesql); any other
                // id is handed to RunProc under one shared name, where SQL Server runs the
                // procedure with that id.
                string proc = nameLen == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "(system procedure)") : r.Str(nameLen);
                r.U16();                                                  // option flags
                var ps = new List<(string name, object value)>();
                while (r.Left > 0) { string name = r.Str(r.U8()); r.U8(); ps.Add((name, ReadValue(r))); }   // name, status flags, value
                if (proc.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase)) ExecuteSql(ps, t);
                else eng.RunProc(proc, ps, t);
            });
            if (ok) t.ReturnStatus(0);
            t.Done(0xFE, ok ? 0 : 0x02, 0xE0, 0);
            Send(t.M.ToArray());
        }

        void ExecuteSql(List<(string name, object value)> ps, Tds t)
        {
            if (ps.Count == 0 || !(ps[0].value is string stmt)) throw new SqlErr("sp_executesql: the statement parameter is missing.");
            var env = Engine.NewEnv();
            for (int i = 1; i < ps.Count; i++)
            {
                string n = ps[i].name;
                if (i == 1 && (string.IsNullOrEmpty(n) || n.Equals("@params", StringComparison.OrdinalIgnoreCase))) continue;   // the declarations
                if (string.IsNullOrEmpty(n)) throw new SqlErr("sp_executesql: unnamed parameter " + i + ".");
                env[n.StartsWith("@") ? n : "@" + n] = ps[i].value;
            }
            eng.RunBatch(stmt, env, t);
        }

        // A parameter value: TYPE_INFO then the value, for the types this project sends (int, bit, decimal,
        // datetime, nvarchar and varchar; a null comes typed, with length 0).
        object ReadValue(Rd r)
        {
            byte type = r.U8();
            switch (type)
            {
                case 0x26: case 0x68: case 0x6F:                          // INTN, BITN, DATETIMN
                    {
                        r.U8(); int len = r.U8();
                        if (len == 0) return null;
                        if (type == 0x68) return r.U8() != 0;
                        if (type == 0x26 && len == 4) return r.I32();
                        if (type == 0x6F && len == 8) return new DateTime(1900, 1, 1).AddDays(r.I32()).AddTicks((long)Math.Round((uint)r.I32() * (TimeSpan.TicksPerSecond / 300.0)));
                        break;
                    }
                case 0x6A: case 0x6C:                                     // DECIMALN, NUMERICN: max length, precision, scale
                    {
                        r.U8(); r.U8(); int scale = r.U8(); int len = r.U8();
                        if (len == 0) return null;
                        bool pos = r.U8() != 0; var mag = r.Take(len - 1);
                        var w = new int[4]; for (int i = 0; i < mag.Length; i++) w[i / 4] |= mag[i] << (8 * (i % 4));
                        if (w[3] == 0 && scale <= 28) return new decimal(w[0], w[1], w[2], !pos, (byte)scale);
                        break;
                    }
                case 0xE7: case 0xA7:                                     // NVARCHAR, VARCHAR (not MAX)
                    {
                        if (r.U16() == 0xFFFF) break;
                        r.Take(5);                                        // collation
                        int len = r.U16();
                        if (len == 0xFFFF) return null;
                        var data = r.Take(len);
                        // varchar values are decoded with code page 1252 (or 28591 where 1252 is
                        // not available) whatever collation came with them; SQL Server decodes by
                        // the collation's code page.
                        return type == 0xE7 ? Encoding.Unicode.GetString(data) : Ansi.GetString(data);
                    }
            }
            throw new SqlErr("The SQL Server stand-in does not support parameter type 0x" + type.ToString("X2") + ".");
        }

        // Transaction manager request: begin / commit / rollback, answered with ENVCHANGE transaction descriptors.
        void Transaction(byte[] msg)
        {
            var r = new Rd(msg); r.SkipAllHeaders();
            var t = new Tds();
            Finish(t, Guard(t, () =>
            {
                int req = r.U16();
                if (req == 5)                                             // TM_BEGIN_XACT
                {
                    eng.Begin(this);
                    txDescriptor = Interlocked.Increment(ref txCounter);
                    t.EnvBytes(8, BitConverter.GetBytes(txDescriptor), new byte[0]);
                }
                else if (req == 7 || req == 8)                            // TM_COMMIT_XACT / TM_ROLLBACK_XACT
                {
                    eng.End(this, req == 7);
                    t.EnvBytes(req == 7 ? 9 : 10, new byte[0], BitConverter.GetBytes(txDescriptor));
                    txDescriptor = 0;
                }
                else throw new SqlErr("The SQL Server stand-in does not support transaction manager request " + req + ".");
            }));
        }
    }
}
