// Stand-in for DevExpress XtraTab (XtraTabControl, XtraTabPage), written from this code's calls.
// XtraTabControl is a TabControl; its TabPages collection keeps every page, and a page whose
// PageVisible is false is taken out of the underlying TabControl until it is shown again.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
        internal XtraTabControl owner;
        bool pageVisible = true;

        public XtraTabPage() { UseVisualStyleBackColor = true; }

        public bool PageVisible
        {
            get => pageVisible;
            set { if (pageVisible == value) return; pageVisible = value; owner?.SyncPages(); }
        }

    }

    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        readonly XtraTabControl owner;
        internal readonly List<XtraTabPage> pages = new List<XtraTabPage>();
        internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }

        public int Count => pages.Count;
        public XtraTabPage this[int index] => pages[index];
        public bool Contains(XtraTabPage page) => pages.Contains(page);
        public int IndexOf(XtraTabPage page) => pages.IndexOf(page);

        public void Add(XtraTabPage page)
        {
            if (page == null || pages.Contains(page)) return;
            pages.Add(page);
            page.owner = owner;
            owner.SyncPages();
        }
        public void AddRange(XtraTabPage[] pagesToAdd) { foreach (var p in pagesToAdd) Add(p); }
        public void Remove(XtraTabPage page)
        {
            if (!pages.Remove(page)) return;
            page.owner = null;
            owner.SyncPages();
        }

        public IEnumerator<XtraTabPage> GetEnumerator() => pages.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        XtraTabPage pendingSelected;

        public XtraTabControl() { TabPages = new XtraTabPageCollection(this); }

        public new XtraTabPageCollection TabPages { get; }

        public XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set
            {
                if (value != null && base.TabPages.Contains(value)) { SelectedTab = value; pendingSelected = null; }
                else pendingSelected = value;
            }
        }

        public int SelectedTabPageIndex
        {
            get => SelectedTabPage == null ? -1 : TabPages.IndexOf(SelectedTabPage);
            set { if (value >= 0 && value < TabPages.Count) SelectedTabPage = TabPages[value]; }
        }

        // Makes the underlying TabControl hold the visible pages, in collection order.
        internal void SyncPages()
        {
            var selected = SelectedTab;
            int i = 0;
            foreach (var p in TabPages)
            {
                if (!p.PageVisible) continue;
                int at = base.TabPages.IndexOf(p);
                if (at != i)
                {
                    if (at >= 0) base.TabPages.Remove(p);
                    base.TabPages.Insert(i, p);
                }
                i++;
            }
            var extra = new List<TabPage>();
            foreach (TabPage p in base.TabPages)
                if (!(p is XtraTabPage xp) || !TabPages.Contains(xp) || !xp.PageVisible) extra.Add(p);
            foreach (var p in extra) base.TabPages.Remove(p);
            if (pendingSelected != null && base.TabPages.Contains(pendingSelected)) { SelectedTab = pendingSelected; pendingSelected = null; }
            else if (selected != null && base.TabPages.Contains(selected) && SelectedTab != selected) SelectedTab = selected;
        }

        public void BeginInit() { }
        public void EndInit() => SyncPages();
    }
}
