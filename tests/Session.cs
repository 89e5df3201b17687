// Test fixture: starts the SQL Server stand-in with the schema and the sample data, opens PMain as
// the example host does, and answers modal dialogs from a timer, as a user would.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using PluginInterface;
using Pos_Move_Butsaalt;

public sealed class Session : IDisposable
{
    public static readonly string Root = FindRoot();
    readonly Process server;
    readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 30 };
    readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> steps = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
    readonly HashSet<Form> handled = new HashSet<Form>();
    /// <summary>Texts of the message boxes shown, in order.</summary>
    public readonly List<string> Messages = new List<string>();
    public readonly PMain Main;
    public readonly SqlConnection Conn;

    public Session(Action<NameValueCollection> settings = null)
    {
        int port;
        // Binding port 0 gets a free loopback port. It is released again for the server to take.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start(); port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
        server = Process.Start(new ProcessStartInfo("mono", string.Join(" ", '"' + Path.Combine(Root, "stubs/SqlServer/bin/Debug/net48/SqlServerStandIn.exe") + '"', port,
            '"' + Path.Combine(Root, "db/schema.sql") + '"', '"' + Path.Combine(Root, "stubs/SqlServer/sample.sql") + '"'))
        { UseShellExecute = false, RedirectStandardOutput = true });
        // This blocks until the server prints its first line. Anything other than "listening"
        // aborts the session.
        if (!server.StandardOutput.ReadLine().StartsWith("listening")) throw new Exception("the SQL Server stand-in did not start");
        NameValueCollection s = new NameValueCollection();
        // These are the defaults. The settings callback runs after them and can override any key.
        foreach (string k in new[] { "isEditable", "isBatlah", "isDeletable", "is_can_see_cost", "is_OF_DB", "is_enable_VAT" }) s[k] = "true";
        s["is_can_repair_others"] = s["IsRequirePartnerOnZeeleer"] = "false";
        s["UserID"] = s["active_warehouse_id"] = "1";
        s["PrinterPaperWidth"] = "76";
        s["ConnectionString"] = "Data Source=127.0.0.1," + port + ";Initial Catalog=erp;User ID=sa;Password=x;Encrypt=false;Pooling=false";
        settings?.Invoke(s);
        // FormPlugin hooks are static, so they are reset here or one test's answers would leak
        // into the next.
        FormPlugin.ModuleAnswerForTests = null;
        FormPlugin.LastPrintDocument = null;
        FormPlugin.ExportFolder = Path.GetTempPath();
        Main = Example.Program.Open(s);
        Conn = Main.Conn;
        // A Forms timer ticks on the UI thread even inside a modal loop, which is how dialogs get
        // answered while ShowDialog blocks the test.
        timer.Tick += Answer;
        timer.Start();
    }

    /// <summary>Shows PMain and waits until its list is bound.</summary>
    public Session Show()
    {
        Main.Show();
        Until(() => Get<DevExpress.XtraGrid.GridControl>(Main, "gcDocuments").DataSource != null && !Get<System.Windows.Forms.Timer>(Main, "loadTimer").Enabled);
        return this;
    }

    /// <summary>The next modal form that matches gets the action (run from the timer, so the action may block in its own dialogs).</summary>
    public void When(Func<Form, bool> match, Action<Form> action) { steps.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(match, action)); }
    public void When<T>(Action<T> action) where T : Form { When(f => f is T, f => action((T)f)); }
    /// <summary>The next message box is answered with the button of that text.</summary>
    public void Reply(string button) { When(f => f.GetType().Name == "MessageBoxForm", f => Click(f, button)); }

    void Answer(object sender, EventArgs e)
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
        {
            // Skips the main form, forms already acted on, and forms not yet visible.
            if (f == Main || handled.Contains(f) || !f.Visible) continue;
            if (f.GetType().Name == "MessageBoxForm")
            {
                // Every message box text is recorded exactly once, even one a queued step then
                // handles.
                handled.Add(f);
                Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
            }
            // Only the head of the queue is tried, so steps match strictly in order.
            if (steps.Count > 0 && steps.Peek().Key(f))
            {
                handled.Add(f);
                steps.Dequeue().Value(f);
                // One step per tick, because the action may open further forms and make this
                // snapshot stale.
                return;
            }
            // A message box nobody queued for is closed with OK if it has one, otherwise with No.
            if (f.GetType().Name == "MessageBoxForm") Click(f, All(f).Any(c => c.Text == "OK") ? "OK" : "No");
        }
    }

    public static void Click(Control parent, string text)
    {
        // "&" mnemonic markers are stripped before comparing. First throws if no button matches.
        Control c = All(parent).First(x => x is Button && x.Text.Replace("&", "") == text);
        ((Button)c).PerformClick();
    }

    public static IEnumerable<Control> All(Control parent)
    {
        // Depth-first, with each parent before its children.
        foreach (Control c in parent.Controls) { yield return c; foreach (Control d in All(c)) yield return d; }
    }

    public static void ClickItem(object form, string item) { Get<BarItem>(form, item).PerformClick(); }

    /// <summary>Runs the event loop until the condition holds, then lets pending reloads finish.</summary>
    public void Until(Func<bool> done, int ms = 15000)
    {
        Stopwatch w = Stopwatch.StartNew();
        while (!done())
        {
            if (w.ElapsedMilliseconds > ms) throw new TimeoutException();
            Application.DoEvents(); Thread.Sleep(10);
        }
        Settle();
    }

    public void Settle()
    {
        // Runs at least 20 rounds (about 200 ms), and longer while a reload is pending or steps
        // are unused. Past 1500 rounds (about 15 s) it throws.
        for (int i = 0; i < 20 || Get<System.Windows.Forms.Timer>(Main, "loadTimer").Enabled || steps.Count > 0; i++)
        {
            if (i > 1500) throw new TimeoutException("steps left: " + steps.Count);
            Application.DoEvents(); Thread.Sleep(10);
        }
    }

    public static T Get<T>(object o, string name)
    {
        // Walks base types, because GetField on a derived type does not return a base class's
        // private fields.
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            if (f != null) return (T)f.GetValue(o);
        }
        throw new MissingFieldException(name);
    }

    public static object Call(object o, string method, params object[] args)
    {
        // Matches by name and argument count only, not by parameter types.
        return o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
            .First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(o, args);
    }

    public object Scalar(string sql)
    {
        using (SqlCommand c = new SqlCommand(sql, Conn)) return c.ExecuteScalar();
    }

    public void Exec(string sql)
    {
        using (SqlCommand c = new SqlCommand(sql, Conn)) c.ExecuteNonQuery();
    }

    static string FindRoot()
    {
        string d = Path.GetDirectoryName(typeof(Session).Assembly.Location);
        while (!File.Exists(Path.Combine(d, "db/schema.sql"))) d = Path.GetDirectoryName(d);
        return d;
    }

    public void Dispose()
    {
        timer.Stop();
        // Forms are disposed while the connection is still open.
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
        Conn.Close();
        // Kill throws if the process has already exited. That is ignored.
        try { server.Kill(); } catch { }
        server.WaitForExit(5000);
    }
}
