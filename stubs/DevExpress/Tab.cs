// Stand-in for DevExpress XtraTab, written from this code's calls: a TabControl; a SelectedTabPage set
// before the page is added is selected once it is.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage { }

    /// <summary>
    /// Only AddRange and Remove exist here, while the DevExpress page collection also offers Add
    /// and Insert.
    /// </summary>
    public class XtraTabPageCollection
    {
        readonly XtraTabControl owner;
        internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }

        TabControl.TabPageCollection Pages => ((TabControl)owner).TabPages;

        public void AddRange(XtraTabPage[] pages)
        {
            Pages.AddRange(pages);
            owner.SelectPending();
        }
        public void Remove(XtraTabPage page) => Pages.Remove(page);
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        XtraTabPage pendingSelected;

        public XtraTabControl() { TabPages = new XtraTabPageCollection(this); }

        public new XtraTabPageCollection TabPages { get; }

        public XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set { pendingSelected = value; SelectPending(); }
        }

        public int SelectedTabPageIndex
        {
            get => SelectedIndex;
            set { if (value >= 0 && value < TabCount) SelectedIndex = value; }
        }

        internal void SelectPending()
        {
            if (pendingSelected == null || !base.TabPages.Contains(pendingSelected)) return;
            SelectedTab = pendingSelected;
            pendingSelected = null;
        }

        public void BeginInit() { }
        public void EndInit() => SelectPending();
    }
}
