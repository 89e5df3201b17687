using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using PluginInterface;
using PluginForms;
using Pos_Move_Butsaalt;
using Xunit;
using static Session;

public class PMainTests
{
    /// <summary>
    /// Reads the private grid view field by reflection through Get, so renaming the field in PMain
    /// breaks every test here.
    /// </summary>
    internal static GridView List(Session s) { return Get<GridView>(s.Main, "gvDocuments"); }
    internal static void Focus(Session s, string full_id)
    {
        GridView gvDocuments = List(s);
        // First throws InvalidOperationException when no row has that id. Settle then lets the
        // detail grids and button states follow the new focus before anything is asserted.
        gvDocuments.FocusedRowHandle = Enumerable.Range(0, gvDocuments.RowCount).First(h => gvDocuments.GetDataRow(h)["full_id"].ToString() == full_id);
        s.Settle();
    }
    /// <summary>
    /// Ids come in grid row order, so equality checks also pin the list's sort order.
    /// </summary>
    static string[] Ids(Session s) { GridView gvDocuments = List(s); return Enumerable.Range(0, gvDocuments.RowCount).Select(h => gvDocuments.GetDataRow(h)["full_id"].ToString()).ToArray(); }
    static void Press(Session s, string button) { Get<SimpleButton>(s.Main, button).PerformClick(); s.Settle(); }

    [Fact]
    public void Open_ShowsTheLastMonthWithPricesDetailAndButtons()
    {
        using (Session s = new Session())
        {
            // With price row 3 gone, the third price column must be hidden in both line grids
            // (checked below).
            s.Exec("DELETE FROM EwsPri WHERE EwsPri_id = 3");
            s.Show();
            DateTime from = Convert.ToDateTime(Get<BarEditItem>(s.Main, "txtFromDate").EditValue), to = Convert.ToDateTime(Get<BarEditItem>(s.Main, "txtToDate").EditValue);
            // The default range reaches exactly one month back from the end date.
            Assert.Equal(to.AddMonths(-1), from);
            Assert.Equal(new[] { "1", "2", "3" }, Ids(s));
            BandedGridView gvLines = Get<BandedGridView>(s.Main, "gvLines");
            Assert.Equal(2, gvLines.RowCount);
            Assert.Equal("Бөөний үнэ", gvLines.Columns["colEwsPri1"].Caption);
            Assert.True(gvLines.Columns["colEwsPri2"].Visible);
            Assert.False(gvLines.Columns["colEwsPri3"].Visible || Get<BandedGridView>(s.Main, "gvUnordered").Columns["colEwsPri3"].Visible);
            Assert.True(Get<GridBand>(s.Main, "bandLinePrices").Visible);
            Assert.True(Get<Bar>(s.Main, "unorderedBar").Visible);
            // Posted: create, delete and cancel-ordered are off.
            Assert.False(Get<BarItem>(s.Main, "btnCreate").Enabled || Get<BarItem>(s.Main, "btnDelete").Enabled || Get<SimpleButton>(s.Main, "btnCancelOrdered").Enabled);
            Assert.True(Get<BarItem>(s.Main, "btnEdit").Enabled && Get<SimpleButton>(s.Main, "btnPrint").Enabled);
            Focus(s, "3");
            // Document 3 turns all three buttons on, and the detail grid still holds two lines.
            Assert.True(Get<BarItem>(s.Main, "btnCreate").Enabled && Get<BarItem>(s.Main, "btnDelete").Enabled && Get<SimpleButton>(s.Main, "btnCancelOrdered").Enabled);
            Assert.Equal(2, gvLines.RowCount);
            // Another user's "кг" document: not allowed, and кг never gets delete or cancel.
            Focus(s, "2");
            Assert.False(Get<BarItem>(s.Main, "btnDelete").Enabled || Get<SimpleButton>(s.Main, "btnCancelOrdered").Enabled);
        }
    }

    [Fact]
    public void Open_WithoutCostRightOnANonOfDatabaseWithoutPrices_HidesThoseItems()
    {
        // These overrides run after Session's defaults, so only these three keys change.
        using (Session s = new Session(c => { c["is_can_see_cost"] = "false"; c["is_OF_DB"] = "false"; c["isEditable"] = "false"; }))
        {
            // With no price rows at all, both price bands are hidden.
            s.Exec("DELETE FROM EwsPri");
            s.Show();
            Assert.False(List(s).Columns["cost"].Visible);
            Assert.False(Get<GridColumn>(s.Main, "colLineCost").Visible || Get<GridColumn>(s.Main, "colUnorderedCost").Visible || Get<SimpleButton>(s.Main, "btnCashSlip").Enabled);
            Assert.False(Get<SimpleButton>(s.Main, "btnOccupation").Visible || Get<Bar>(s.Main, "unorderedBar").Visible);
            Assert.False(Get<GridBand>(s.Main, "bandLinePrices").Visible || Get<GridBand>(s.Main, "bandUnorderedPrices").Visible);
            Focus(s, "3");
            Assert.False(Get<BarItem>(s.Main, "btnCreate").Enabled || Get<BarItem>(s.Main, "btnDelete").Enabled);
        }
    }

    [Fact]
    public void Reload_FollowsTheDateRangeAndTheCheckBox()
    {
        using (Session s = new Session().Show())
        {
            // The start-date picker is the first hosted control in the "Main menu" strip. Moving
            // focus back to the grid commits the typed value, like a user leaving the field.
            DateTimePicker from = (DateTimePicker)All(s.Main).OfType<ToolStrip>().First(t => t.Name == "Main menu").Items.OfType<ToolStripControlHost>().First().Control;
            from.Focus();
            from.Value = DateTime.Today.AddDays(-15);
            Get<GridControl>(s.Main, "gcDocuments").Focus();
            s.Settle();
            // A 15-day range keeps documents 2 and 3 and drops 1.
            Assert.Equal(new[] { "2", "3" }, Ids(s));
            // Only the user's own documents.
            ClickItem(s.Main, "chkOwnOnly");
            s.Settle();
            Assert.Equal(new[] { "3" }, Ids(s));
        }
    }

    [Fact]
    public void Create_OpensManageAndFocusesTheSavedDocument()
    {
        using (Session s = new Session().Show())
        {
            // Every module call made while Manage saves gets "B0001" back.
            FormPlugin.ModuleAnswerForTests = (name, p) => new object[] { "B0001" };
            s.When<Manage>(m =>
            {
                // A new document starts with an empty full_id.
                Assert.Equal("", m.full_id);
                Click(m, "Дуут тооцоо");
                Click(m, "Хадгалах");
            });
            // The answer is queued before the click because Manage opens modally, and the timer
            // acts while it blocks.
            ClickItem(s.Main, "btnCreate");
            s.Settle();
            Assert.Equal(4, List(s).RowCount);
            Assert.Equal("4", List(s).GetFocusedDataRow()["full_id"].ToString());
            // The saved document is new id 4. It is focused and shows its single line.
            Assert.Equal(1, Get<BandedGridView>(s.Main, "gvLines").RowCount);
        }
    }

    [Fact]
    public void Edit_OpensTheDocumentAndAPostedOneReadOnly()
    {
        using (Session s = new Session().Show())
        {
            Manage seen = null;
            s.When<Manage>(m => { seen = m; m.Close(); });
            ClickItem(s.Main, "btnEdit");
            Assert.Equal("1", seen.full_id);
            // Document 1 is posted, so the form opens with all three flags false.
            Assert.False(seen.isEditable || seen.isDeletable || seen.isBatlah);
            Focus(s, "3");
            s.When<Manage>(m => { seen = m; m.Close(); });
            Get<ToolStripMenuItem>(s.Main, "editMenuItem").PerformClick();
            Assert.Equal("3", seen.full_id);
            Assert.True(seen.isEditable);
            GridView gvDocuments = List(s);
            // This is the first cell's rectangle. The double click lands 5 pixels inside it.
            Rectangle cell = All(gvDocuments.GridControl).OfType<DataGridView>().First().GetCellDisplayRectangle(0, 0, false);
            s.When<Manage>(m => { seen = m; m.Close(); });
            // The handler is invoked directly with a synthetic two-click event.
            Call(s.Main, "gcDocuments_MouseDoubleClick", gvDocuments, new MouseEventArgs(MouseButtons.Left, 2, cell.X + 5, cell.Y + 5, 0));
            s.Settle();
            Assert.Equal("3", seen.full_id);
        }
    }

    [Fact]
    public void Delete_ChecksOwnerAndJournalAsksAndDeletes()
    {
        using (Session s = new Session().Show())
        {
            Focus(s, "2");
            Get<ToolStripMenuItem>(s.Main, "deleteMenuItem").PerformClick();
            // Another user's document is refused before any confirmation is asked.
            Assert.Equal("s692824385", s.Messages.Last());
            Focus(s, "3");
            // A journal row for the document blocks the delete.
            s.Exec("INSERT INTO journal (full_id, is_adjustment) VALUES ('3', 0)");
            ClickItem(s.Main, "btnDelete");
            Assert.Equal("s692824602", s.Messages.Last());
            s.Exec("DELETE FROM journal WHERE full_id = '3'");
            // "No" is queued first, and the list must stay at three rows.
            s.Reply("No");
            ClickItem(s.Main, "btnDelete");
            s.Settle();
            Assert.Equal("s692829298", s.Messages.Last());
            Assert.Equal(3, List(s).RowCount);
            s.Reply("Yes");
            Get<ToolStripMenuItem>(s.Main, "deleteMenuItem").PerformClick();
            s.Settle();
            Assert.Equal(new[] { "1", "2" }, Ids(s));
            // The saved position (the deleted last row) is clamped to the new last row.
            Assert.Equal("2", List(s).GetFocusedDataRow()["full_id"].ToString());
            // Child rows of the deleted document go with it.
            Assert.Equal(0L, Convert.ToInt64(s.Scalar("SELECT count(*) FROM th_Move_Butsaalt_Portal_u_1_u_RenvoVik WHERE th_Move_Butsaalt_id = 3")));
        }
    }

    [Fact]
    public void Delete_FailingShowsItsMessageAndKeepsTheList()
    {
        using (Session s = new Session().Show())
        {
            Focus(s, "3");
            // Dropping a table the delete touches makes it fail partway through.
            s.Exec("DROP TABLE direction_cash");
            s.Reply("Yes");
            ClickItem(s.Main, "btnDelete");
            s.Settle();
            // StartsWith because the message carries more text after its key.
            Assert.StartsWith("s692824920", s.Messages.Last());
            Assert.Equal(3, List(s).RowCount);
        }
    }

    [Fact]
    public void Print_PreviewsTheDocumentReport()
    {
        using (Session s = new Session().Show())
        {
            Focus(s, "3");
            // This closes whatever modal form appears, here the print preview.
            s.When(f => true, f => f.Close());
            Press(s, "btnPrint");
            Assert.Equal("3", ((repBarimtByFull)FormPlugin.LastPrintDocument).full_id);
        }
    }

    [Fact]
    public void CashSlip_PrintsTheOrlogoSlipOfTheDirectionForTheRollWidth()
    {
        using (Session s = new Session().Show())
        {
            Focus(s, "3");
            Press(s, "btnCashSlip");
            // Document 3 gets a message instead of a slip, while document 2 prints.
            Assert.Equal("s692823436", s.Messages.Last());
            Focus(s, "2");
            s.When(f => true, f => f.Close());
            Press(s, "btnCashSlip");
            // The default paper width of 76 selects the 76 slip.
            repCashOrlogo76 slip = Assert.IsType<repCashOrlogo76>(FormPlugin.LastPrintDocument);
            Assert.Equal(5000m, slip.PrintAmount);
            Assert.Equal(201, slip.line_id);
        }
    }

    [Fact]
    public void CashSlip_WithANoatAmountPrintsZarlagaAndNeedsTonnageAndDirection()
    {
        // Width 56 selects the 56 variants.
        using (Session s = new Session(c => c["PrinterPaperWidth"] = "56").Show())
        {
            // An amount_noat value with no sale sum switches to the zarlaga slip for that amount.
            s.Exec("UPDATE direction_cash SET amount_noat = 500, sum_amount_sale = NULL WHERE full_id = '2'");
            Focus(s, "2");
            s.When(f => true, f => f.Close());
            Press(s, "btnCashSlip");
            Assert.Equal(500m, Assert.IsType<repCashZarlaga56>(FormPlugin.LastPrintDocument).PrintAmount);
            // Without a direction row, the slip is refused with a message.
            s.Exec("DELETE FROM direction_cash WHERE full_id = '2'");
            Press(s, "btnCashSlip");
            Assert.Equal("s692823305", s.Messages.Last());
            s.Exec("UPDATE th_Move_Butsaalt_Portal_u_RenvoVik SET Client_tonnage = NULL WHERE th_Move_Butsaalt_id = 2");
            // Toggling twice reloads the list so the cleared tonnage is read, and leaves the
            // filter as it was. Document 2 has to be refocused after the reload.
            ClickItem(s.Main, "chkOwnOnly"); ClickItem(s.Main, "chkOwnOnly");
            Focus(s, "2");
            Press(s, "btnCashSlip");
            Assert.Equal("s692824989", s.Messages.Last());
        }
    }

    [Fact]
    public void Occupation_ShowsTheModuleWithTheDocumentAndUser()
    {
        using (Session s = new Session().Show())
        {
            object[] given = null;
            // A null answer from the module produces the "not found" message.
            FormPlugin.ModuleAnswerForTests = (name, p) => { Assert.Equal("Pos_OrguulehEsehJAgsaaltOD", name); given = p; return null; };
            Focus(s, "3");
            Press(s, "btnOccupation");
            // The arguments are the document id and UserID 1 from the settings.
            Assert.Equal(new object[] { "3", 1 }, given);
            Assert.Equal("Мэдээлэл олдсонгүй", s.Messages.Last());
        }
    }

    [Fact]
    public void CancelOrdered_ChoosesAnAccountRunsTheCancelAndReloads()
    {
        using (Session s = new Session().Show())
        {
            Focus(s, "3");
            // Cancelling the chooser leaves the ordered sum untouched.
            s.When<FChooseAccount>(f => Click(f, "Болих"));
            Press(s, "btnCancelOrdered");
            Assert.Equal(33000m, List(s).GetFocusedDataRow()["orderedSum"]);
            s.When<FChooseAccount>(f => Click(f, "Буцаалт хийх"));
            Press(s, "btnCancelOrdered");
            Assert.Equal("3", List(s).GetFocusedDataRow()["full_id"].ToString());
            Assert.Equal(0m, List(s).GetFocusedDataRow()["orderedSum"]);
            // The full ordered amount is recorded in direction_cancel.
            Assert.Equal(33000m, Convert.ToDecimal(s.Scalar("SELECT amount FROM direction_cancel WHERE full_id = '3'")));
            Press(s, "btnCancelOrdered");
            // Once nothing is ordered, a further cancel is refused.
            Assert.Equal("s692823863", s.Messages.Last());
        }
    }

    [Fact]
    public void UnorderedTonnage_SearchesTheSecondRangeAndBothGridsExport()
    {
        using (Session s = new Session().Show())
        {
            // A fresh folder means only this test's two exports are listed.
            FormPlugin.ExportFolder = Path.Combine(Path.GetTempPath(), "export" + Guid.NewGuid().ToString("N"));
            ClickItem(s.Main, "btnSearch");
            BandedGridView gvUnordered = Get<BandedGridView>(s.Main, "gvUnordered");
            // The default unordered range holds two lines, both from document 1.
            Assert.Equal(new[] { "1", "1" }, Enumerable.Range(0, gvUnordered.RowCount).Select(h => gvUnordered.GetDataRow(h)["full_id"].ToString()));
            Get<BarEditItem>(s.Main, "txtUnorderedFromDate").EditValue = DateTime.Today.AddDays(-15);
            ClickItem(s.Main, "btnSearch");
            Assert.Equal(0, gvUnordered.RowCount);
            ClickItem(s.Main, "btnExportUnordered");
            ClickItem(s.Main, "btnExport");
            s.Settle();
            string[] files = Directory.GetFiles(FormPlugin.ExportFolder).OrderBy(f => f).ToArray();
            // The last two messages are the written file paths, compared ignoring order.
            Assert.Equal(new[] { files[0], files[1] }, s.Messages.Skip(s.Messages.Count - 2).Reverse().OrderBy(f => f));
            string[] list = File.ReadAllLines(files.First(f => Path.GetFileName(f).StartsWith("s692818639")));
            // One header line plus the three documents.
            Assert.Equal(4, list.Length);
            Assert.StartsWith("Дугаар,Огноо", list[0]);
            // An empty grid still exports its header line.
            Assert.Single(File.ReadAllLines(files.First(f => Path.GetFileName(f).StartsWith("s692818729"))));
        }
    }

    [Fact]
    public void OpenedWithADocumentId_FocusesItAfterTheFirstLoad()
    {
        using (Session s = new Session())
        {
            // Set before Show so the first load focuses this id.
            s.Main.paramList = new object[] { "3" };
            s.Show();
            Assert.Equal("3", List(s).GetFocusedDataRow()["full_id"].ToString());
            Assert.Equal(new object[] { -1, false }, s.Main.resultList);
            // Activated again (after another window): no reload, focus stays.
            Focus(s, "1");
            // OnActivated is invoked directly to mimic coming back from another window.
            Call(s.Main, "OnActivated", EventArgs.Empty);
            s.Settle();
            Assert.Equal("1", List(s).GetFocusedDataRow()["full_id"].ToString());
        }
    }
}
