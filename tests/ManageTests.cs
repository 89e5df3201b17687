/*
 * Exercises the Manage form and its FChooseAccount and FChooseProduct dialogs through a Session,
 * which supplies the connection, the list of messages shown, queued replies to questions, and
 * direct SQL through Exec and Scalar. Each test opens a form with Open or LoadBill, acts through
 * Press, Item or EditorButton (each calls Settle after the click), then checks controls, the
 * messages and the stored rows. Module calls the form makes are answered by the static
 * FormPlugin.ModuleAnswerForTests hook, which tests set to a function of the module name and its
 * parameters. A Session can be built with a callback that sets values such as is_OF_DB,
 * is_enable_VAT or IsRequirePartnerOnZeeleer.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.XtraEditors.Controls;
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
    /// <summary>
    /// Finds the editor's child control named "button" plus the kind, so "Ellipsis" and "Delete"
    /// reach buttonEllipsis and buttonDelete.
    /// </summary>
    static void EditorButton(Session s, Control editor, string kind) { ((Button)All(editor).First(c => c.Name == "button" + kind)).PerformClick(); s.Settle(); }
    static decimal Calc(Control m, string name) { return Get<CalcEdit>(m, name).Value; }
    /// <summary>
    /// The hook answers only module PW010008, with the bill number, and null for any other module.
    /// The replies are queued before the button is pressed, so they answer the questions that
    /// loading asks.
    /// </summary>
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
            // A new document's date defaults to today plus 61 seconds with the seeded data.
            Assert.Equal(DateTime.Today.AddSeconds(61), m.deDate.EditValue);
            Assert.Equal(1, m.WarehouseSelector._choosed_id);
            Assert.Equal("Баталгаажаагүй", Get<LabelControl>(m, "lblStatus").Text);
            Assert.Equal(3, ((DataTable)Get<LookUpEdit>(m, "luePartner").Properties.DataSource).Rows.Count);
            // After document 3's Butsaalt1DT is moved to 09:30 today, a newly opened form defaults
            // to 09:31, one minute later.
            s.Exec("UPDATE th_Move_Butsaalt_Portal_u_RenvoVik SET Butsaalt1DT = strftime('%Y-%m-%d 09:30:00.000', 'now', 'localtime') WHERE th_Move_Butsaalt_id = 3");
            Assert.Equal(DateTime.Today.AddHours(9).AddMinutes(31), Open(s).deDate.EditValue);
        }
        // A fresh Session with is_OF_DB false hides deDateEndAU and btnCopyCredit and leaves the
        // tab control with one page.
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
            // Document 3 is an unconfirmed saved document with two lines, and btnLoadBill is then
            // disabled.
            Assert.Equal(2, m.gvGridLines.RowCount);
            Assert.False(Get<SimpleButton>(m, "btnLoadBill").Enabled);
            Assert.Equal(s.Scalar("SELECT cWhareHouse_name FROM calc_name"), m.gvGridLines.Columns["user_code1"].Caption);
            // Document 1 is confirmed and already has two accounting lines, each with a code, name
            // and amount shown.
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
            // Loading B0002 with one "Yes" shows a confirmation question and copies the receipt's
            // user and its two lines.
            Manage m = LoadBill(s, "B0002", "Yes");
            Assert.Equal("Та баталж байна уу?", s.Messages.Last());
            Assert.Equal("Болд", Get<TextEdit>(m, "txtUser").EditValue);
            Assert.Equal(2, m.gvGridLines.RowCount);
            // The second load answers every module with B0003 and needs two replies; the
            // second-to-last message is the question about replacing the existing lines. After it,
            // the grid holds B0003's two lines, VAT is checked and locked, and partner 1 is
            // chosen.
            FormPlugin.ModuleAnswerForTests = (name, p) => new object[] { "B0003" };
            s.Reply("Yes"); s.Reply("Yes");
            Press(s, m, "btnLoadBill");
            Assert.Equal("Мөр мэдээлэл устана. Та үргэлжлүүлэх үү?", s.Messages[s.Messages.Count - 2]);
            Assert.True(m.chHasVAT.Checked && m.chHasVAT.Properties.ReadOnly);
            Assert.Equal(1, Get<LookUpEdit>(m, "luePartner").EditValue);
            Assert.Equal(2, m.gvGridLines.RowCount);
            Assert.Equal("B0003", m.gvGridLines.GetDataRow(0)["pos_bill_num"]);
            // With the hook returning null, the load gives a message starting with "Хэвлэгдсэн"
            // and leaves the two lines in place.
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
            // Without a loaded receipt the form refuses to add a line and asks for one.
            Item(s, m, "btnAddLine");
            Assert.Equal("Татах ДДТД-гээ оруулна уу!", s.Messages.Last());
            m = LoadBill(s, "B0002", "Yes");
            // The registered handler picks row 1 of the two receipt lines in the FChooseProduct
            // dialog, so the grid grows from two lines to three, the third a copy of the second
            // ("Будаг").
            s.When<FChooseProduct>(f => { Assert.Equal(2, f.gvGridLines.RowCount); f.gvGridLines.FocusedRowHandle = 1; Click(f, "Сонгох"); });
            Item(s, m, "btnAddLine");
            Assert.Equal(new[] { "Төмөр хийц", "Будаг", "Будаг" }, Enumerable.Range(0, 3).Select(h => m.gvGridLines.GetDataRow(h)["Notes"].ToString()));
            // A warehouse id of -1 counts as no warehouse chosen and gives its own refusal
            // message.
            m.WarehouseSelector._choosed_id = -1;
            Item(s, m, "btnAddLine");
            Assert.Equal("Агуулах сонгоно уу", s.Messages.Last());
            // Document 2 opened by user 2 belongs to another user, so adding a line is refused for
            // lack of rights.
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
            // The hook checks that the line editor is the Pos_Move_Butsaalt_Mongol_account module,
            // keeps its parameters and answers true, which counts as a change.
            FormPlugin.ModuleAnswerForTests = (name, p) => { Assert.Equal("Pos_Move_Butsaalt_Mongol_account", name); got = p; return new object[] { true }; };
            // The row is changed directly in the database so that the reload after the editor
            // returns true shows "changed" in the grid.
            s.Exec("UPDATE th_Move_Butsaalt_Portal_u_1_u_RenvoVik SET Notes = 'changed' WHERE th_Move_Butsaalt_id = 3");
            Item(s, m, "btnEditLine");
            // Parameters 0, 1, 3, 6 and 9 are the first line's id, the document id "3", 1, true
            // and 1.
            Assert.Equal(new object[] { m.gvGridLines.GetDataRow(0)["id"], "3", 1, true, 1 }, new[] { got[0], got[1], got[3], got[6], got[9] });
            Assert.Equal("changed", m.gvGridLines.GetDataRow(0)["Notes"]);
            Assert.True(m.IsDBChanged);
            FormPlugin.ModuleAnswerForTests = (name, p) => null;
            Get<ToolStripMenuItem>(m, "editMenuItem").PerformClick();
            Call(m, "gvGridLines_KeyDown", m.gvGridLines, new KeyEventArgs(Keys.Return));
            s.Settle();
            // With the hook returning null, the edit menu item and the Enter key each give the
            // same message, and these two are the only messages of the test.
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
            // Answering "No" keeps both lines; answering "Yes" through the context menu's delete
            // item asks the same question and removes one, leaving 1 of 2.
            s.Reply("No");
            Item(s, m, "btnDeleteLine");
            Assert.Equal(2, m.gvGridLines.RowCount);
            s.Reply("Yes");
            Get<ToolStripMenuItem>(m, "deleteMenuItem").PerformClick();
            s.Settle();
            Assert.Equal("Мөрийг устга ?", s.Messages.Last());
            Assert.Equal(1, m.gvGridLines.RowCount);
            // A draft line of a new document.
            m = LoadBill(s, "B0002", "Yes");
            // On an unsaved document loaded from B0002, deleting after "Yes" takes its two lines
            // down to one.
            s.Reply("Yes");
            Item(s, m, "btnDeleteLine");
            Assert.Equal(1, m.gvGridLines.RowCount);
        }
    }

    [Fact]
    public void Save_ValidatesThenInsertsAndClosesWithTheNewId()
    {
        // IsRequirePartnerOnZeeleer is switched on so that a missing partner adds to the
        // validation errors.
        using (Session s = new Session(c => c["IsRequirePartnerOnZeeleer"] = "true"))
        {
            Manage m = Open(s);
            // A date 12 days ahead, a VAT date, a balance of 10 and no warehouse make Save refuse;
            // the message holds five non-empty lines, the last starting with "Төлбөр, суудлын
            // дугаар".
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
            // Saving the document loaded from B0003 is expected to insert id 4, store bill_num
            // B0003 with two lines, and close the form with OK.
            Assert.Equal("4", m.full_id);
            Assert.Equal(DialogResult.OK, m.DialogResult);
            Assert.Equal("B0003", s.Scalar("SELECT bill_num FROM th_Move_Butsaalt_Portal_u_RenvoVik WHERE th_Move_Butsaalt_id = 4"));
            Assert.Equal(2, Open(s, "4").gvGridLines.RowCount);
            m = Open(s, "3");
            // Setting calcCredit to 1000 on document 3 and saving is expected to store a TotalSum
            // of 12000.
            Get<CalcEdit>(m, "calcCredit").Value = 1000;
            Press(s, m, "btnSave");
            Assert.Equal(12000m, Convert.ToDecimal(s.Scalar("SELECT TotalSum FROM th_Move_Butsaalt_Portal_u_RenvoVik WHERE th_Move_Butsaalt_id = 3")));
        }
    }

    [Fact]
    public void ConfirmOnOf_PostsWithTheChosenAccountsAndUnconfirmUnlocks()
    {
        using (Session s = new Session())
        {
            Manage m = Open(s, "3");
            // The handler checks the two account options and presses the button labelled "Буцаалт
            // хийх" in the dialog.
            s.When<FChooseAccount>(f => { Assert.Equal(new[] { "Буцаалтын зардал", "Бусад зардал" }, All(f).OfType<RadioButton>().Select(r => r.Text)); Click(f, "Буцаалт хийх"); });
            // Confirming posts one accounting line, sets Posting_date, keeps document 3's two
            // lines and disables btnSave.
            Press(s, m, "btnConfirm");
            Assert.True(m.is_confirmed);
            Assert.Equal("Баталгаажсан", Get<LabelControl>(m, "lblStatus").Text);
            Assert.False(Get<SimpleButton>(m, "btnSave").Enabled);
            Assert.Equal(1, Get<GridView>(m, "gvAccMoveLines").RowCount);
            Assert.NotNull(s.Scalar("SELECT Posting_date FROM th_Move_Butsaalt_Portal_u_RenvoVik WHERE th_Move_Butsaalt_id = 3"));
            Assert.Equal(2L, Convert.ToInt64(s.Scalar("SELECT count(*) FROM th_Move_Butsaalt_Portal_u_1_u_RenvoVik WHERE th_Move_Butsaalt_id = 3")));
            // A second press of btnConfirm unconfirms: the accounting lines go and the stored
            // confirmed column reads "Баталжаагүй".
            Press(s, m, "btnConfirm");
            Assert.False(m.is_confirmed);
            Assert.Equal(0, Get<GridView>(m, "gvAccMoveLines").RowCount);
            Assert.Equal("Баталжаагүй", s.Scalar("SELECT confirmed FROM th_Move_Butsaalt_Portal_u_RenvoVik WHERE th_Move_Butsaalt_id = 3"));
            // Confirming a document loaded from B0001 and never saved stores it as id 4 with one
            // line.
            m = LoadBill(s, "B0001");
            s.When<FChooseAccount>(f => Click(f, "Буцаалт хийх"));
            Press(s, m, "btnConfirm");
            Assert.Equal(1L, Convert.ToInt64(s.Scalar("SELECT count(*) FROM th_Move_Butsaalt_Portal_u_1_u_RenvoVik WHERE th_Move_Butsaalt_id = 4")));
        }
    }

    [Fact]
    public void PostAccounting_SavesANewDocumentFirstAsksBothAccountsAndPostsOnce()
    {
        using (Session s = new Session())
        {
            Manage m = LoadBill(s, "B0001");
            // A total of 5000 with 2000 of credit leads to two account dialogs; the handlers are
            // registered for them in turn, and the second checks that its options are the transfer
            // accounts.
            Get<CalcEdit>(m, "calcTotal").Value = 5000;
            Get<CalcEdit>(m, "calcCredit").Value = 2000;
            s.When<FChooseAccount>(f => Click(f, "Буцаалт хийх"));
            s.When<FChooseAccount>(f => { Assert.Equal(new[] { "Шилжүүлэх данс", "Авлагын шилжүүлэг" }, All(f).OfType<RadioButton>().Select(r => r.Text)); Click(f, "Буцаалт хийх"); });
            // The accounting tab is selected before btnPostAccounting is pressed.
            Get<XtraTabControl>(m, "tabControl").SelectedTabPage = Get<XtraTabPage>(m, "accountingTab");
            Press(s, m, "btnPostAccounting");
            // Posting first saves the new document as id 4, then creates two accounting lines; a
            // second post is refused because the entries already exist.
            Assert.Equal("4", m.full_id);
            Assert.Equal(2, Get<GridView>(m, "gvAccMoveLines").RowCount);
            Press(s, m, "btnPostAccounting");
            Assert.Equal("Санхүүгийн бичилт аль хэдийн үүссэн байна", s.Messages.Last());
        }
    }

    [Fact]
    public void Partner_ModuleChoosesAndReloadsAndDeleteButtonsClear()
    {
        using (Session s = new Session())
        {
            Manage m = Open(s, "3");
            LookUpEdit partner = Get<LookUpEdit>(m, "luePartner");
            // Partner 4 is inserted directly so that the lookup reload after the module can find
            // it.
            s.Exec("INSERT INTO cPartner (cPartner_id, cPartner_code, cPartner_name) VALUES (4, 'P004', 'Шинэ')");
            // The Pos_Move_Butsaalt_Partner module answers partner 4 and true; the lookup then
            // holds 4 rows, the 3 seeded partners plus the new one.
            FormPlugin.ModuleAnswerForTests = (name, p) => name == "Pos_Move_Butsaalt_Partner" ? new object[] { 4, true } : null;
            EditorButton(s, partner, "Ellipsis");
            Assert.Equal(4, partner.EditValue);
            Assert.Equal(4, ((DataTable)partner.Properties.DataSource).Rows.Count);
            // The editor's Delete button clears the partner, and the VAT date editor's Delete
            // button clears that date in the same way.
            EditorButton(s, partner, "Delete");
            Assert.Null(partner.EditValue);
            m.deDateVATwriten.EditValue = DateTime.Today;
            EditorButton(s, m.deDateVATwriten, "Delete");
            Assert.Null(m.deDateVATwriten.EditValue);
        }
    }

    [Fact]
    public void ReturnVat_ChecksSettingAndSumThenAsksAndReturns()
    {
        // With is_enable_VAT false, returning VAT is refused with a message starting "Компани".
        using (Session s = new Session(c => c["is_enable_VAT"] = "false"))
        {
            Press(s, Open(s, "3"), "btnReturnVat");
            Assert.StartsWith("Компани", s.Messages.Last());
        }
        using (Session s = new Session())
        {
            Manage m = Open(s, "3");
            // A CashAmount of 999999 on receipt B0003 makes the sum check refuse the return.
            s.Exec("UPDATE th_IncomeM_Portal_u_RenvoVik SET CashAmount = 999999 WHERE bill_num = 'B0003'");
            Press(s, m, "btnReturnVat");
            Assert.Equal("Нууц данс ДДТД-н хүндрэлтэй", s.Messages.Last());
            // With CashAmount 1 and "Yes", the return succeeds and sets vat_returned; a second
            // attempt on the same receipt ends in an error message starting "Алдаа гарлаа: ".
            s.Exec("UPDATE th_IncomeM_Portal_u_RenvoVik SET CashAmount = 1 WHERE bill_num = 'B0003'");
            s.Reply("Yes");
            Press(s, m, "btnReturnVat");
            Assert.Equal("Амжилттай!", s.Messages.Last());
            Assert.Equal(true, s.Scalar("SELECT vat_returned FROM th_IncomeM_Portal_u_RenvoVik WHERE bill_num = 'B0003'"));
            s.Reply("Yes");
            Press(s, m, "btnReturnVat");
            Assert.StartsWith("Алдаа гарлаа: ", s.Messages.Last());
        }
    }

    [Fact]
    public void Totals_StayLinkedAndCopyButtonsFillCreditAndPartner()
    {
        using (Session s = new Session())
        {
            Manage m = Open(s, "3");
            // The totals stay linked: balance = total − cash out − credit, so 100000 − 30000 −
            // 50000 gives 20000.
            Get<CalcEdit>(m, "calcTotal").Value = 100000;
            Get<CalcEdit>(m, "calcCashOut").Value = 30000;
            Get<CalcEdit>(m, "calcCredit").Value = 50000;
            Assert.Equal(20000m, Calc(m, "calcBalance"));
            // Setting the balance moves the credit instead: 100000 − 30000 − 15000 gives 55000.
            Get<CalcEdit>(m, "calcBalance").Value = 15000;
            Assert.Equal(55000m, Calc(m, "calcCredit"));
            Assert.False(m.deDateEndAU.Properties.ReadOnly);
            // Copy credit puts all of total − cash out (100000 − 30000 = 70000) into credit, sets
            // the balance to 0, clears deDateEndAU and makes it read-only.
            Press(s, m, "btnCopyCredit");
            Assert.Equal(70000m, Calc(m, "calcCredit"));
            Assert.Equal(0m, Calc(m, "calcBalance"));
            Assert.True(m.deDateEndAU.Properties.ReadOnly);
            Assert.Null(m.deDateEndAU.EditValue);
            Get<LookUpEdit>(m, "luePartner").EditValue = null;
            // With the partner cleared, btnCopyPartner is expected to fill it back with partner 1.
            Press(s, m, "btnCopyPartner");
            Assert.Equal(1, Get<LookUpEdit>(m, "luePartner").EditValue);
        }
    }

    [Fact]
    public void WarehouseAndVat_SetTheRightsAndEnableTheVatItems()
    {
        using (Session s = new Session())
        {
            Manage m = Open(s, "3");
            // Warehouse 2 allows saving but not confirming; warehouse 3 disables saving and adding
            // lines.
            m.WarehouseSelector._choosed_id = 2;
            Assert.True(Get<SimpleButton>(m, "btnSave").Enabled);
            Assert.False(Get<SimpleButton>(m, "btnConfirm").Enabled);
            m.WarehouseSelector._choosed_id = 3;
            Assert.False(Get<SimpleButton>(m, "btnSave").Enabled || Get<BarItem>(m, "btnAddLine").Enabled);
            // Unchecking VAT disables the VAT date and btnCopyPartner, and checking it enables
            // both again.
            m.chHasVAT.Checked = false;
            Assert.False(m.deDateVATwriten.Enabled || Get<SimpleButton>(m, "btnCopyPartner").Enabled);
            m.chHasVAT.Checked = true;
            Assert.True(m.deDateVATwriten.Enabled && Get<SimpleButton>(m, "btnCopyPartner").Enabled);
            // On confirmed document 1, warehouse 2 still leaves saving, adding lines and returning
            // VAT disabled.
            Manage confirmed = Open(s, "1");
            confirmed.WarehouseSelector._choosed_id = 2;
            Assert.False(Get<SimpleButton>(confirmed, "btnSave").Enabled || Get<BarItem>(confirmed, "btnAddLine").Enabled || Get<SimpleButton>(confirmed, "btnReturnVat").Enabled);
        }
    }

    [Fact]
    public void SearchAndCopy_ShowTheFilterRowAndCopySelectedCells()
    {
        using (Session s = new Session())
        {
            Manage m = Open(s, "3");
            // Turning searchToggle on shows filter text boxes named "filter_" plus the column name
            // inside the lines grid control.
            Get<BarEditItem>(m, "searchToggle").EditValue = true;
            TextBox filter = All(m.gcGridLines).OfType<TextBox>().First(t => t.Name == "filter_Notes");
            // Filtering Notes by the second line's text leaves one row; clearing the filter
            // restores both lines before the copy.
            filter.Text = m.gvGridLines.GetDataRow(1)["Notes"].ToString();
            Assert.Equal(1, m.gvGridLines.RowCount);
            filter.Text = "";
            // The lines grid selects whole rows: Ctrl+C copies the focused row's cells.
            m.gvGridLines.SelectCell(1, m.gvGridLines.Columns["Notes"]);
            Call(m, "gvGridLines_KeyDown", m.gvGridLines, new KeyEventArgs(Keys.Control | Keys.C));
            string[] copied = Clipboard.GetText().Split('\t');
            // The copied text is the row's cells joined by tabs with no line break, B0003 first.
            Assert.Equal("B0003", copied[0]);
            Assert.Contains(m.gvGridLines.GetDataRow(1)["Notes"].ToString(), copied);
            Assert.DoesNotContain("\n", Clipboard.GetText());
        }
    }

    [Fact]
    public void CancelNeverSaved_DeletesTheUsersSameDayDraftLinesOnly()
    {
        using (Session s = new Session())
        {
            // Document 3 is marked as modified today so that the cleanup on cancel has a same-day
            // document of this user that it must leave alone.
            s.Exec("UPDATE th_Move_Butsaalt_Portal_u_RenvoVik SET ModifiedDate = GETDATE() WHERE th_Move_Butsaalt_id = 3");
            Manage m = LoadBill(s, "B0002", "Yes");
            // Cancelling a document that was never saved removes its draft lines, those with a
            // null th_Move_Butsaalt_id, while document 3 stays.
            Get<SimpleButton>(m, "btnCancel").PerformClick();
            m.Close();
            Assert.Equal(1L, Convert.ToInt64(s.Scalar("SELECT count(*) FROM th_Move_Butsaalt_Portal_u_RenvoVik WHERE th_Move_Butsaalt_id = 3")));
            Assert.Equal(0L, Convert.ToInt64(s.Scalar("SELECT count(*) FROM th_Move_Butsaalt_Portal_u_1_u_RenvoVik WHERE th_Move_Butsaalt_id IS NULL")));
        }
    }

    [Fact]
    public void AsModule_ReturnsTheIdAndWhetherTheDatabaseChanged()
    {
        using (Session s = new Session())
        {
            // As a module the form takes the document id from paramList and sets no CreatedUserID.
            Manage m = new Manage { Conn = s.Conn, isEditable = true, isBatlah = true, paramList = new object[] { "3" } };
            m.Show();
            s.Settle();
            Assert.Equal("3", m.full_id);
            // The creator comes from the document, so its own user may change it (the question is answered No).
            Item(s, m, "btnDeleteLine");
            Assert.Equal("Мөрийг устга ?", s.Messages.Last());
            // The line editor answers true, so the form's resultList on closing is the id "3" and
            // true.
            FormPlugin.ModuleAnswerForTests = (name, p) => new object[] { true };
            Item(s, m, "btnEditLine");
            m.Close();
            Assert.Equal(new object[] { "3", true }, m.resultList);
        }
    }

    [Fact]
    public void ChooseAccount_PreselectsAndReturnsByOkOrDoubleClick()
    {
        using (Session s = new Session())
        {
            // The dialog is opened with account 2 chosen, so the second of the two options starts
            // checked.
            FChooseAccount f = new FChooseAccount { Conn = s.Conn, choosed_account_id = 2 };
            f.Show();
            s.Settle();
            RadioButton[] options = All(f).OfType<RadioButton>().ToArray();
            Assert.Equal(new[] { "Касс", "Харилцах данс" }, options.Select(r => r.Text));
            Assert.True(options[1].Checked);
            // Checking the first option and clicking the button gives account 1 and DialogResult
            // OK.
            options[0].Checked = true;
            Click(f, "Буцаалт хийх");
            Assert.Equal(1, f.choosed_account_id);
            Assert.Equal(DialogResult.OK, f.DialogResult);
            // A double click on the second option with null event arguments leaves the chosen
            // account at 1.
            Call(f, "r_MouseDoubleClick", options[1], null);
            Assert.Equal(1, f.choosed_account_id);
        }
    }
}
