using System;
using System.Data;
using System.IO;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using PluginInterface;
using Pos_Move_Butsaalt;
using Xunit;
using static Session;

public class PMainTests
{
    static GridView List(Session s) { return Get<GridView>(s.Main, "ky"); }
    static void Focus(Session s, string full_id)
    {
        GridView ky = List(s);
        ky.FocusedRowHandle = Enumerable.Range(0, ky.RowCount).First(h => ky.GetDataRow(h)["full_id"].ToString() == full_id);
        s.Settle();
    }

    [Fact]
    public void Open_ShowsTheLastMonthWithPricesDetailAndButtons()
    {
        using (Session s = new Session().Show())
        {
            DateTime from = Convert.ToDateTime(Get<BarEditItem>(s.Main, "iy").EditValue), to = Convert.ToDateTime(Get<BarEditItem>(s.Main, "ja").EditValue);
            Assert.Equal(to.AddMonths(-1), from);
            Assert.Equal(3, List(s).RowCount);
            Assert.Equal("1", List(s).GetFocusedDataRow()["full_id"].ToString());
            BandedGridView jp = Get<BandedGridView>(s.Main, "jp");
            Assert.Equal(2, jp.RowCount);
            Assert.NotEqual("Үнэ 1", jp.Columns["colEwsPri1"].Caption);
            // posted: only edit and print
            Assert.False(Get<BarItem>(s.Main, "iu").Enabled);
            Assert.True(Get<BarItem>(s.Main, "iv").Enabled);
            Assert.False(Get<BarItem>(s.Main, "iw").Enabled);
            Focus(s, "3");
            Assert.True(Get<BarItem>(s.Main, "iw").Enabled);
            Assert.True(Get<SimpleButton>(s.Main, "kb").Enabled);
        }
    }
}
