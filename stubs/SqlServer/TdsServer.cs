// Stands in for SQL Server: a small TDS 7.x server on 127.0.0.1 for Mono's System.Data.SqlClient (Encrypt=false).
// Usage: mono SqlServerStandIn.exe <port> <schema.sql> [<data.sql> ...]
// Loads the files into one in-memory SQLite database (Engine.cs), prints "listening on <port>", then serves each
// connection on its own thread, one request at a time: PRELOGIN (no encryption), LOGIN7 (any SQL login), SQL
// batches, RPC (sp_executesql and procedures by name), transaction manager requests and ATTENTION.
using System;
using System.Collections.Concurrent;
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
            eng.Validate();
            var listener = new TcpListener(IPAddress.Loopback, port);
            try { listener.Start(); }
            catch (SocketException e) { Console.Error.WriteLine("error: cannot listen on 127.0.0.1:" + port + ": " + e.Message); return 1; }
            Console.WriteLine("listening on " + port);
            Console.Out.Flush();
            int spid = 51;
            for (; ; )
            {
                var client = listener.AcceptTcpClient();
                var s = new Session(client, eng, spid++);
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
        public void BVar(string s) { s = s ?? ""; if (s.Length > 255) s = s.Substring(0, 255); B(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
        public void USVar(string s) { U16(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

        public void Done(int token, int status, int cmd, long count) { B(token); U16(status); U16(cmd); I64(count); }
        public void EnvStr(int type, string nv, string ov) { B(0xE3); U16(3 + 2 * nv.Length + 2 * ov.Length); B(type); BVar(nv); BVar(ov); }
        public void EnvBytes(int type, byte[] nv, byte[] ov) { B(0xE3); U16(3 + nv.Length + ov.Length); B(type); B(nv.Length); Raw(nv); B(ov.Length); Raw(ov); }
        public void ReturnStatus(int v) { B(0x79); I32(v); }
        public void Error(string msg, int number = 50000, int cls = 16)
        {
            if (msg.Length > 4000) msg = msg.Substring(0, 4000);
            const string server = "SQLSTANDIN";
            B(0xAA); U16(4 + 1 + 1 + 2 + 2 * msg.Length + 1 + 2 * server.Length + 1 + 4);
            I32(number); B(1); B(cls); USVar(msg); BVar(server); BVar(""); I32(1);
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
                    case ColType.BigInt: B(0x26); B(8); break;
                    case ColType.SmallInt: B(0x26); B(2); break;
                    case ColType.TinyInt: B(0x26); B(1); break;
                    case ColType.Bit: B(0x68); B(1); break;
                    case ColType.Dec: B(0x6A); B(17); B(c.Prec); B(c.Scale); break;
                    case ColType.Float: B(0x6D); B(8); break;
                    case ColType.DateTime: B(0x6F); B(8); break;
                    default: B(0xE7); U16(c.Max ? 0xFFFF : 8000); Raw(Collation); break;
                }
                BVar(c.Name);
            }
            foreach (var row in rs.Rows)
            {
                B(0xD1);
                for (int i = 0; i < rs.Cols.Count; i++)
                {
                    var c = rs.Cols[i]; object v = row[i];
                    switch (c.T)
                    {
                        case ColType.Int: case ColType.BigInt: case ColType.SmallInt: case ColType.TinyInt:
                            {
                                if (v == null) { B(0); break; }
                                long l = (long)v;
                                if (c.T == ColType.TinyInt) { B(1); B((int)l); }
                                else if (c.T == ColType.SmallInt) { B(2); U16((int)l); }
                                else if (c.T == ColType.Int) { B(4); I32((int)l); }
                                else { B(8); I64(l); }
                                break;
                            }
                        case ColType.Bit: if (v == null) B(0); else { B(1); B((bool)v ? 1 : 0); } break;
                        case ColType.Dec:
                            {
                                if (v == null) { B(0); break; }
                                var m = (decimal)v; var bits = DecimalBits(m, c.Scale);
                                B(17); B(m < 0 ? 0 : 1); I32(bits[0]); I32(bits[1]); I32(bits[2]); I32(0);
                                break;
                            }
                        case ColType.Float: if (v == null) B(0); else { B(8); I64(BitConverter.DoubleToInt64Bits((double)v)); } break;
                        case ColType.DateTime:
                            {
                                if (v == null) { B(0); break; }
                                var dt = (DateTime)v;
                                int days = (int)(dt.Date - new DateTime(1900, 1, 1)).TotalDays;
                                long t300 = (long)Math.Round((dt - dt.Date).Ticks * 300.0 / TimeSpan.TicksPerSecond);
                                if (t300 >= 25920000) { days++; t300 = 0; }
                                B(8); I32(days); I32((int)t300);
                                break;
                            }
                        default:
                            {
                                var s = (string)v;
                                if (!c.Max) { if (s == null) U16(0xFFFF); else { U16(s.Length * 2); Raw(Encoding.Unicode.GetBytes(s)); } }
                                else if (s == null) I64(-1);
                                else { I64(s.Length * 2L); if (s.Length > 0) { I32(s.Length * 2); Raw(Encoding.Unicode.GetBytes(s)); } I32(0); }
                                break;
                            }
                    }
                }
            }
            Done(InProc || depth > 0 ? 0xFF : 0xFD, 0x11, 0xC1, rs.Rows.Count);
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
        public Rd(byte[] b, int p = 0) { this.b = b; P = p; }
        public int Left => b.Length - P;
        void Need(int n) { if (P + n > b.Length) throw new SqlErr("Malformed TDS request (truncated)."); }
        public byte U8() { Need(1); return b[P++]; }
        public int U16() { Need(2); int v = b[P] | (b[P + 1] << 8); P += 2; return v; }
        public int I32() { Need(4); int v = BitConverter.ToInt32(b, P); P += 4; return v; }
        public long I64() { Need(8); long v = BitConverter.ToInt64(b, P); P += 8; return v; }
        public byte[] Take(int n) { Need(n); var r = new byte[n]; Array.Copy(b, P, r, 0, n); P += n; return r; }
        public string Str(int chars) => Encoding.Unicode.GetString(Take(chars * 2));
        public string BVar() => Str(U8());
        public long UIntN(int n) { long v = 0; for (int i = 0; i < n; i++) v |= (long)U8() << (8 * i); return v; }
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

        // A reader thread queues the requests, so that an ATTENTION (cancel) or a closed connection is seen while a
        // request still waits for the database; the request is then dropped and the ATTENTION acknowledged.
        readonly BlockingCollection<(byte type, byte[] msg)> inbox = new BlockingCollection<(byte, byte[])>();
        volatile bool cancel;

        public void Run()
        {
            new Thread(ReadLoop) { IsBackground = true }.Start();
            try { foreach (var (type, msg) in inbox.GetConsumingEnumerable()) Handle(type, msg); }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine("[standin] session " + spid + " failed: " + e); }
            finally { eng.Gone(this); try { client.Close(); } catch { } }
        }

        void ReadLoop()
        {
            try
            {
                for (; ; )
                {
                    var msg = ReadMessage(out byte type);
                    if (msg == null) break;
                    if (type == 6) { cancel = true; if (Trace) Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " [tds] session " + spid + ": ATTENTION received"); }
                    inbox.Add((type, msg));
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
            finally { cancel = true; inbox.CompleteAdding(); }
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

        void Reply(Tds t) { if (!cancel) Send(t.M.ToArray()); }

        void Send(byte[] data, byte type = 4)
        {
            int max = packetSize - 8, off = 0; var o = new MemoryStream();
            do
            {
                int n = Math.Min(max, data.Length - off); bool last = off + n >= data.Length;
                o.WriteByte(type); o.WriteByte((byte)(last ? 1 : 0)); o.WriteByte((byte)((n + 8) >> 8)); o.WriteByte((byte)(n + 8));
                o.WriteByte((byte)(spid >> 8)); o.WriteByte((byte)spid); o.WriteByte(++packetId); o.WriteByte(0);
                o.Write(data, off, n); off += n;
            } while (off < data.Length);
            var all = o.ToArray(); net.Write(all, 0, all.Length); net.Flush();
        }

        static readonly bool Trace = Environment.GetEnvironmentVariable("SQLSTANDIN_TRACE") == "1";

        void Handle(byte type, byte[] msg)
        {
            if (Trace) Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " [tds] session " + spid + ": packet type 0x" + type.ToString("X2") + ", " + msg.Length + " bytes");
            switch (type)
            {
                case 0x12: PreLogin(); return;
                case 0x10: Login(msg); return;
                case 0x01: Batch(msg); return;
                case 0x03: Rpc(msg); return;
                case 0x0E: Transaction(msg); return;
                case 0x06: { cancel = false; var t = new Tds(); t.Done(0xFD, 0x20, 0, 0); Send(t.M.ToArray()); return; }   // attention: acknowledge
                default:
                    {
                        Console.Error.WriteLine("[standin] unsupported TDS packet type 0x" + type.ToString("X2") + " (" + msg.Length + " bytes)");
                        var t = new Tds(); t.Error("The SQL Server stand-in does not support TDS packet type 0x" + type.ToString("X2") + ".");
                        t.Done(0xFD, 0x02, 0, 0); Send(t.M.ToArray()); return;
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

        void Login(byte[] msg)
        {
            var r = new Rd(msg);
            uint tdsVersion = (uint)BitConverter.ToInt32(msg, 4);
            int requested = BitConverter.ToInt32(msg, 8);
            byte flags2 = msg[25];
            string Field(int at) { int o = msg[at] | (msg[at + 1] << 8), n = msg[at + 2] | (msg[at + 3] << 8); return n == 0 || o + n * 2 > msg.Length ? "" : Encoding.Unicode.GetString(msg, o, n * 2); }
            string database = Field(68);
            var t = new Tds();
            if ((flags2 & 0x80) != 0)
            {
                t.Error("Login failed: the SQL Server stand-in accepts only SQL logins (Integrated Security=false).", 18456, 14);
                t.Done(0xFD, 0x02, 0, 0); Send(t.M.ToArray()); return;
            }
            if (tdsVersion != 0x74000004 && tdsVersion != 0x730B0003 && tdsVersion != 0x730A0003 && tdsVersion != 0x72090002) tdsVersion = 0x74000004;
            int size = requested <= 0 ? 4096 : Math.Max(512, Math.Min(32767, requested));
            t.EnvStr(1, database.Length > 0 ? database : "master", "master");
            t.EnvBytes(7, Tds.Collation, new byte[0]);
            t.EnvStr(2, "us_english", "");
            t.LoginAck(tdsVersion);
            t.EnvStr(4, size.ToString(), packetSize.ToString());
            t.Done(0xFD, 0, 0, 0);
            Send(t.M.ToArray());
            packetSize = size;
        }

        // Runs a request under the engine's lock; an error ends it with an ERROR token.
        bool Guard(Tds t, Action a)
        {
            try { eng.Locked(this, a, () => cancel); return true; }
            catch (SqlErr e) { t.Error(e.Message); }
            catch (Exception e) { Console.Error.WriteLine("[standin] internal error: " + e); t.Error("SQL Server stand-in internal error: " + e.Message); }
            return false;
        }

        void Batch(byte[] msg)
        {
            var r = new Rd(msg); r.SkipAllHeaders();
            string sql = Encoding.Unicode.GetString(msg, r.P, (msg.Length - r.P) & ~1);
            var t = new Tds();
            bool ok = Guard(t, () => eng.RunBatch(sql, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), t, false));
            t.Done(0xFD, ok ? 0 : 0x02, 0, 0);
            Reply(t);
        }

        void Rpc(byte[] msg)
        {
            var r = new Rd(msg); r.SkipAllHeaders();
            var t = new Tds { InProc = true };
            while (r.Left > 0)
            {
                string proc = null; int procId = 0;
                bool ok;
                var ps = new List<(string name, object value)>();
                try
                {
                    int nameLen = r.U16();
                    if (nameLen == 0xFFFF) procId = r.U16(); else proc = r.Str(nameLen);
                    r.U16();                                              // option flags
                    while (r.Left > 0)
                    {
                        if (r.Left > 0 && (PeekIsBatchEnd(r))) break;
                        string name = r.BVar(); r.U8();                   // status flags (output etc.)
                        ps.Add((name, ReadValue(r)));
                    }
                    ok = true;
                }
                catch (SqlErr e) { t.Error(e.Message); ok = false; }
                if (ok)
                {
                    if (procId == 10 || (proc != null && proc.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase)))
                        ok = Guard(t, () => ExecuteSql(ps, t));
                    else if (proc != null)
                        ok = Guard(t, () => eng.RunProc(proc, ps, t));
                    else { t.Error("The SQL Server stand-in supports only sp_executesql among system procedures (got proc id " + procId + ")."); ok = false; }
                }
                if (ok) t.ReturnStatus(0);
                bool more = ok && r.Left > 0;
                t.Done(0xFE, (more ? 0x01 : 0) | (ok ? 0 : 0x02), 0xE0, 0);
                if (!ok || !more) break;
            }
            Reply(t);
        }

        static bool PeekIsBatchEnd(Rd r)
        {
            int p = r.P; byte b = r.U8();
            if (b == 0xFF || b == 0xFE) return true;
            r.P = p; return false;
        }

        void ExecuteSql(List<(string name, object value)> ps, Tds t)
        {
            if (ps.Count == 0 || !(ps[0].value is string stmt)) throw new SqlErr("sp_executesql: the statement parameter is missing.");
            var env = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 1; i < ps.Count; i++)
            {
                string n = ps[i].name;
                if (i == 1 && (string.IsNullOrEmpty(n) || n.Equals("@params", StringComparison.OrdinalIgnoreCase))) continue;   // the declarations
                if (string.IsNullOrEmpty(n)) throw new SqlErr("sp_executesql: unnamed parameter " + i + ".");
                env[n.StartsWith("@") ? n : "@" + n] = ps[i].value;
            }
            eng.RunBatch(stmt, env, t, true);
        }

        // A parameter value: TYPE_INFO then the value, as Mono's SqlClient sends them.
        object ReadValue(Rd r)
        {
            byte type = r.U8();
            switch (type)
            {
                case 0x1F: return null;                                   // NULLTYPE
                case 0x30: return r.U8();                                  // INT1
                case 0x32: return r.U8() != 0;                             // BIT
                case 0x34: return (short)r.U16();                          // INT2
                case 0x38: return r.I32();                                 // INT4
                case 0x7F: return r.I64();                                 // INT8
                case 0x3B: return (double)BitConverter.ToSingle(r.Take(4), 0);
                case 0x3E: return BitConverter.Int64BitsToDouble(r.I64());
                case 0x3C: return Money8(r);
                case 0x7A: return r.I32() / 10000m;
                case 0x3D: return DateTime8(r);
                case 0x3A: return SmallDateTime(r);
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                    {
                        r.U8(); int len = r.U8();
                        if (len == 0) return null;
                        switch (type)
                        {
                            case 0x26: return len == 1 ? r.U8() : len == 2 ? (short)r.U16() : len == 4 ? r.I32() : (object)r.I64();
                            case 0x68: return r.U8() != 0;
                            case 0x6D: return len == 4 ? (double)BitConverter.ToSingle(r.Take(4), 0) : BitConverter.Int64BitsToDouble(r.I64());
                            case 0x6E: return len == 4 ? r.I32() / 10000m : Money8(r);
                            case 0x6F: return len == 4 ? SmallDateTime(r) : DateTime8(r);
                            default: return new Guid(r.Take(16)).ToString();
                        }
                    }
                case 0x6A: case 0x6C:
                    {
                        r.U8(); r.U8(); int scale = r.U8(); int len = r.U8();
                        if (len == 0) return null;
                        bool pos = r.U8() != 0; var mag = r.Take(len - 1);
                        var w = new int[4]; for (int i = 0; i < mag.Length; i++) w[i / 4] |= mag[i] << (8 * (i % 4));
                        if (w[3] == 0 && scale <= 28) return new decimal(w[0], w[1], w[2], !pos, (byte)scale);
                        double d = 0; for (int i = mag.Length - 1; i >= 0; i--) d = d * 256 + mag[i];
                        return (pos ? d : -d) / Math.Pow(10, scale);
                    }
                case 0x28: { int len = r.U8(); if (len == 0) return null; return new DateTime(1, 1, 1).AddDays(r.UIntN(3)); }
                case 0x29: case 0x2A: case 0x2B:
                    {
                        int scale = r.U8(); int len = r.U8();
                        if (len == 0) return null;
                        int tlen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                        long ticks = r.UIntN(tlen); for (int i = scale; i < 7; i++) ticks *= 10;
                        if (type == 0x29) return new TimeSpan(ticks);
                        var dt = new DateTime(1, 1, 1).AddDays(r.UIntN(3)).AddTicks(ticks);
                        if (type == 0x2B) dt = dt.AddMinutes((short)r.U16());    // offset: UTC to the given local time
                        return dt;
                    }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                    {
                        int max = r.U16();
                        bool text = type != 0xA5 && type != 0xAD;
                        if (text) r.Take(5);                              // collation
                        byte[] data;
                        if (max == 0xFFFF)
                        {
                            long total = r.I64();
                            if (total == -1) return null;
                            var m = new MemoryStream();
                            for (int c; (c = r.I32()) != 0;) m.Write(r.Take(c), 0, c);
                            data = m.ToArray();
                        }
                        else { int len = r.U16(); if (len == 0xFFFF) return null; data = r.Take(len); }
                        if (!text) return data;
                        return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(data) : Ansi.GetString(data);
                    }
                case 0x63: case 0x23: case 0x22:
                    {
                        r.I32(); if (type != 0x22) r.Take(5);
                        int len = r.I32(); if (len == -1) return null;
                        var data = r.Take(len);
                        return type == 0x63 ? Encoding.Unicode.GetString(data) : type == 0x23 ? (object)Ansi.GetString(data) : data;
                    }
                default:
                    Console.Error.WriteLine("[standin] unsupported RPC parameter type 0x" + type.ToString("X2"));
                    throw new SqlErr("The SQL Server stand-in does not support parameter type 0x" + type.ToString("X2") + ".");
            }
        }
        static decimal Money8(Rd r) { long hi = (uint)r.I32(); long lo = (uint)r.I32(); return ((hi << 32) | lo) / 10000m; }
        static DateTime DateTime8(Rd r) { int days = r.I32(); uint t = (uint)r.I32(); return new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round(t * (TimeSpan.TicksPerSecond / 300.0))); }
        static DateTime SmallDateTime(Rd r) { int days = r.U16(); int mins = r.U16(); return new DateTime(1900, 1, 1).AddDays(days).AddMinutes(mins); }

        // Transaction manager request: begin / commit / rollback / save, answered with ENVCHANGE transaction descriptors.
        void Transaction(byte[] msg)
        {
            var r = new Rd(msg); r.SkipAllHeaders();
            var t = new Tds();
            bool ok = Guard(t, () =>
            {
                int req = r.U16();
                switch (req)
                {
                    case 5:                                                  // TM_BEGIN_XACT
                        if (r.Left > 0) r.U8();
                        BeginTx(t); break;
                    case 7: case 8:                                          // TM_COMMIT_XACT / TM_ROLLBACK_XACT
                        {
                            string name = r.Left > 0 ? TmName(r, 1) : "";
                            int flags = r.Left > 0 ? r.U8() : 0;
                            if (req == 8 && name.Length > 0) { eng.RollbackTo(this, name); break; }
                            eng.End(this, req == 7);
                            t.EnvBytes(req == 7 ? 9 : 10, new byte[0], BitConverter.GetBytes(txDescriptor));
                            txDescriptor = 0;
                            if ((flags & 1) != 0) { if (r.Left > 0) r.U8(); BeginTx(t); }
                            break;
                        }
                    case 9: eng.Save(this, TmName(r, 0)); break;             // TM_SAVE_XACT
                    default: throw new SqlErr("The SQL Server stand-in does not support transaction manager request " + req + ".");
                }
            });
            t.Done(0xFD, ok ? 0 : 0x02, 0, 0);
            Reply(t);
        }

        // a transaction name: SqlClient sends its length in bytes, the spec (B_VARCHAR) in characters
        static string TmName(Rd r, int trailing)
        {
            int n = r.U8();
            return Encoding.Unicode.GetString(r.Take(r.Left - trailing == n ? n : 2 * n));
        }

        void BeginTx(Tds t)
        {
            eng.Begin(this);
            txDescriptor = Interlocked.Increment(ref txCounter);
            t.EnvBytes(8, BitConverter.GetBytes(txDescriptor), new byte[0]);
        }
    }
}
