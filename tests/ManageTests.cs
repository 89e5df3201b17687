using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using PluginInterface;
using Pos_Move_Butsaalt;
using Xunit;
using static Session;

public class ManageTests
{
    // Opened with the fields PMain's createClick and editMethod set.
    static Manage Open(Session s, string full_id = "", int creator = 1)
    {
        Manage m = new Manage { full_id = full_id, Conn = s.Conn, isBatlah = true, isEditable = true, isDeletable = true, is_can_see_cost = true, CreatedUserID = creator };
        m.Show();
        s.Settle();
        return m;
    }
    static void Press(Session s, Control form, string button) { Get<SimpleButton>(form, button).PerformClick(); s.Settle(); }
    static void Item(Session s, Control form, string item) { Get<BarItem>(form, item).PerformClick(); s.Settle(); }
    static void EditorButton(Session s, Control editor, string kind) { ((Button)All(editor).First(c => c.Name == "button" + kind)).PerformClick(); s.Settle(); }
    static decimal Calc(Control m, string name) { return Get<CalcEdit>(m, name).Value; }
    static Manage LoadBill(Session s, string bill, params string[] replies)
    {
        Manage m = Open(s);
        FormPlugin.ModuleAnswerForTests = (name, p) => name == "PW010008" ? new object[] { bill } : null;
        foreach (string r in replies) s.Reply(r);
        Press(s, m, "btnLoadBill");
        return m;
    }

    [Fact]
    public void New_DefaultsDateWarehouseStatusAndPartners()
    {
        using (Session s = new Session())
        {
            Manage m = Open(s);
            Assert.Equal("Ашиглалт - Нэмэх", m.Text);
            Assert.Equal(DateTime.Today.AddSeconds(61), m.deDate.EditValue);
            Assert.Equal(1, m.WarehouseSelector._choosed_id);
            Assert.Equal("Баталгаажаагүй", Get<LabelControl>(m, "lblStatus").Text);
            Assert.Equal(3, ((DataTable)Get<LookUpEdit>(m, "luePartner").Properties.DataSource).Rows.Count);
            s.Exec("UPDATE th_Move_Butsaalt_Portal_u_RenvoVik SET Butsaalt1DT = strftime('%Y-%m-%d 09:30:00.000', 'now', 'localtime') WHERE th_Move_Butsaalt_id = 3");
            Assert.Equal(DateTime.Today.AddHours(9).AddMinutes(31), Open(s).deDate.EditValue);
        }
        using (Session s = new Session(c => c["is_OF_DB"] = "false"))
        {
            Manage m = Open(s);
            Assert.False(m.deDateEndAU.Visible || Get<SimpleButton>(m, "btnCopyCredit").Visible);
            Assert.Equal(1, ((TabControl)Get<XtraTabControl>(m, "tabControl")).TabCount);
        }
    }

    [Fact]
    public void Saved_ShowsFieldsStateLinesAccountingAndCalcNames()
    {
        using (Session s = new Session())
        {
            Manage m = Open(s, "3");
            Assert.Equal("Ашиглалт - Засах", m.Text);
            Assert.Equal(20000m, Calc(m, "calcCashOut"));
            Assert.Equal(1, Get<LookUpEdit>(m, "luePartner").EditValue);
            Assert.True(m.chHasVAT.Checked);
            Assert.False(m.is_confirmed);
            Assert.Equal(2, m.gvGridLines.RowCount);
            Assert.False(Get<SimpleButton>(m, "btnLoadBill").Enabled);
            Assert.Equal(s.Scalar("SELECT cWhareHouse_name FROM calc_name"), m.gvGridLines.Columns["user_code1"].Caption);
            Manage posted = Open(s, "1");
            Assert.True(posted.is_confirmed);
            GridView acc = Get<GridView>(posted, "gvAccMoveLines");
            Assert.Equal(2, acc.RowCount);
            Assert.NotEqual("", acc.GetRowCellDisplayText(0, acc.Columns["acc_code"]));
            Assert.NotEqual("", acc.GetRowCellDisplayText(0, acc.Columns["acc_name"]));
            Assert.NotEqual("", acc.GetRowCellDisplayText(0, acc.Columns["Amount"]));
        }
    }

    [Fact]
    public void LoadReceipt_CopiesItsPeopleAndLinesAskingForAnotherCountAndBeforeReplacing()
    {
        using (Session s = new Session())
        {
            Manage m = LoadBill(s, "B0002", "Yes");
            Assert.Equal("Та баталж байна уу?", s.Messages.Last());
            Assert.Equal("Болд", Get<TextEdit>(m, "txtUser").EditValue);
            Assert.Equal(2, m.gvGridLines.RowCount);
            FormPlugin.ModuleAnswerForTests = (name, p) => new object[] { "B0003" };
            s.Reply("Yes"); s.Reply("Yes");
            Press(s, m, "btnLoadBill");
            Assert.Equal("Мөр мэдээлэл устана. Та үргэлжлүүлэх үү?", s.Messages[s.Messages.Count - 2]);
            Assert.True(m.chHasVAT.Checked && m.chHasVAT.Properties.ReadOnly);
            Assert.Equal(1, Get<LookUpEdit>(m, "luePartner").EditValue);
            Assert.Equal(2, m.gvGridLines.RowCount);
            Assert.Equal("B0003", m.gvGridLines.GetDataRow(0)["pos_bill_num"]);
            FormPlugin.ModuleAnswerForTests = (name, p) => null;
            s.Reply("Yes");
            Press(s, m, "btnLoadBill");
            Assert.StartsWith("Хэвлэгдсэн", s.Messages.Last());
            Assert.Equal(2, m.gvGridLines.RowCount);
        }
    }

    [Fact]
    public void AddLine_CopiesTheChosenReceiptLineOrRefuses()
    {
        using (Session s = new Session())
        {
            Manage m = Open(s);
            Item(s, m, "btnAddLine");
            Assert.Equal("Татах ДДТД-гээ оруулна уу!", s.Messages.Last());
            m = LoadBill(s, "B0001");
            Assert.Equal(1, m.gvGridLines.RowCount);
            s.When<FChooseProduct>(f => { Assert.Equal(1, f.gvGridLines.RowCount); Click(f, "Сонгох"); });
            Item(s, m, "btnAddLine");
            Assert.Equal(2, m.gvGridLines.RowCount);
            m.WarehouseSelector._choosed_id = -1;
            Item(s, m, "btnAddLine");
            Assert.Equal("Агуулах сонгоно уу", s.Messages.Last());
            Manage other = Open(s, "2", 2);
            Item(s, other, "btnAddLine");
            Assert.Equal("Та ажилтны бусдын бичилтийг устгах эрхгүй байна!", s.Messages.Last());
        }
    }

    [Fact]
    public void EditLine_GivesTheLineEditorItsParametersAndReloadsOnAChange()
    {
        using (Session s = new Session())
        {
            Manage m = Open(s, "3");
            object[] got = null;
            FormPlugin.ModuleAnswerForTests = (name, p) => { Assert.Equal("Pos_Move_Butsaalt_Mongol_account", name); got = p; return new object[] { true }; };
            s.Exec("UPDATE th_Move_Butsaalt_Portal_u_1_u_RenvoVik SET Notes = 'changed' WHERE th_Move_Butsaalt_id = 3");
            Item(s, m, "btnEditLine");
            Assert.Equal(new object[] { m.gvGridLines.GetDataRow(0)["id"], "3", 1, true, 1 }, new[] { got[0], got[1], got[3], got[6], got[9] });
            Assert.Equal("changed", m.gvGridLines.GetDataRow(0)["Notes"]);
            Assert.True(m.IsDBChanged);
            FormPlugin.ModuleAnswerForTests = (name, p) => null;
            Get<ToolStripMenuItem>(m, "editMenuItem").PerformClick();
            Call(m, "gvGridLines_KeyDown", m.gvGridLines, new KeyEventArgs(Keys.Return));
            s.Settle();
            Assert.Equal(new[] { "Өгөгдөл мөр дарцагласан байна", "Өгөгдөл мөр дарцагласан байна" }, s.Messages.ToArray());
        }
    }

    [Fact]
    public void DeleteLine_ChecksRightsAsksAndDeletes()
    {
        using (Session s = new Session())
        {
            Manage other = Open(s, "2", 2);
            Item(s, other, "btnDeleteLine");
            Assert.Equal("Та ажилтны бусдын бичилтийг устгах эрхгүй байна!", s.Messages.Last());
            Manage m = Open(s, "3");
            s.Reply("No");
            Item(s, m, "btnDeleteLine");
            Assert.Equal(2, m.gvGridLines.RowCount);
            s.Reply("Yes");
            Get<ToolStripMenuItem>(m, "deleteMenuItem").PerformClick();
            s.Settle();
            Assert.Equal("Мөрийг устга ?", s.Messages.Last());
            Assert.Equal(1, m.gvGridLines.RowCount);
        }
    }

    [Fact]
    public void Save_ValidatesThenInsertsAndClosesWithTheNewId()
    {
        using (Session s = new Session(c => c["IsRequirePartnerOnZeeleer"] = "true"))
        {
            Manage m = Open(s);
            m.deDate.EditValue = DateTime.Now.AddDays(12);
            m.deDateVATwriten.EditValue = DateTime.Today;
            Get<CalcEdit>(m, "calcBalance").Value = 10;
            m.WarehouseSelector._choosed_id = -1;
            Press(s, m, "btnSave");
            string[] msg = s.Messages.Last().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(5, msg.Length);
            Assert.StartsWith("Төлбөр, суудлын дугаар", msg[4]);
            m.Close();
            m = LoadBill(s, "B0003", "Yes");
            Press(s, m, "btnSave");
            Assert.Equal("4", m.full_id);
            Assert.Equal(DialogResult.OK, m.DialogResult);
            Assert.Equal("B0003", s.Scalar("SELECT bill_num FROM th_Move_Butsaalt_Portal_u_RenvoVik WHERE th_Move_Butsaalt_id = 4"));
            Assert.Equal(2, Open(s, "4").gvGridLines.RowCount);
        }
    }
}
