namespace Pos_Move_Butsaalt
{
    partial class PMain
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ii = new System.ComponentModel.Container();
            this.barManager = new DevExpress.XtraBars.BarManager(this.ii);
            this.mainBar = new DevExpress.XtraBars.Bar();
            this.lz = new DevExpress.XtraBars.Bar();
            this.iu = new DevExpress.XtraBars.BarButtonItem();
            this.iv = new DevExpress.XtraBars.BarButtonItem();
            this.iw = new DevExpress.XtraBars.BarButtonItem();
            this.iy = new DevExpress.XtraBars.BarEditItem();
            this.ja = new DevExpress.XtraBars.BarEditItem();
            this.kf = new DevExpress.XtraBars.BarCheckItem();
            this.btnExport = new DevExpress.XtraBars.BarButtonItem();
            this.ji = new DevExpress.XtraBars.BarEditItem();
            this.jk = new DevExpress.XtraBars.BarEditItem();
            this.btnSearch = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportUnordered = new DevExpress.XtraBars.BarButtonItem();
            this.repositoryItemDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.barDockTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockRight = new DevExpress.XtraBars.BarDockControl();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.documentsTab = new DevExpress.XtraTab.XtraTabPage();
            this.unorderedTab = new DevExpress.XtraTab.XtraTabPage();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.buttonPanel = new DevExpress.XtraEditors.PanelControl();
            this.ka = new DevExpress.XtraEditors.SimpleButton();
            this.kb = new DevExpress.XtraEditors.SimpleButton();
            this.kq = new DevExpress.XtraEditors.SimpleButton();
            this.kw = new DevExpress.XtraEditors.SimpleButton();
            this.jy = new DevExpress.XtraGrid.GridControl();
            this.ky = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.jo = new DevExpress.XtraGrid.GridControl();
            this.jp = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.ke = new DevExpress.XtraGrid.GridControl();
            this.mk = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.bandLines = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.oe = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.bandUnordered = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.os = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridContextMenu = new System.Windows.Forms.ContextMenuStrip(this.ii);
            this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.colNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWarehouse = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPartner = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCost = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPosting = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTonnageType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTonnage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOrdered = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNotes = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLineCode = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colLineName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colLineCnt = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colLineAmount = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.op = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colLineEwsPri1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colLineEwsPri2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colLineEwsPri3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colUnorderedCode = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colUnorderedName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colUnorderedCnt = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colUnorderedAmount = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.ob = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colUnorderedEwsPri1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colUnorderedEwsPri2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colUnorderedEwsPri3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.nr = new System.Windows.Forms.Timer(this.ii);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ky)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ke)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mk)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.mainBar,
            this.lz});
            this.barManager.DockControls.Add(this.barDockTop);
            this.barManager.DockControls.Add(this.barDockBottom);
            this.barManager.DockControls.Add(this.barDockLeft);
            this.barManager.DockControls.Add(this.barDockRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.iu,
            this.iv,
            this.iw,
            this.iy,
            this.ja,
            this.kf,
            this.btnExport,
            this.ji,
            this.jk,
            this.btnSearch,
            this.btnExportUnordered});
            this.barManager.MaxItemId = 11;
            this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemDate});
            // 
            // mainBar
            // 
            this.mainBar.BarName = "Main menu";
            this.mainBar.DockCol = 0;
            this.mainBar.DockRow = 0;
            this.mainBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.mainBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.iu),
            new DevExpress.XtraBars.LinkPersistInfo(this.iv),
            new DevExpress.XtraBars.LinkPersistInfo(this.iw),
            new DevExpress.XtraBars.LinkPersistInfo(this.iy),
            new DevExpress.XtraBars.LinkPersistInfo(this.ja),
            new DevExpress.XtraBars.LinkPersistInfo(this.kf),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExport)});
            this.mainBar.Text = "Main menu";
            // 
            // lz
            // 
            this.lz.BarName = "Unordered tonnage";
            this.lz.DockCol = 0;
            this.lz.DockRow = 1;
            this.lz.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.lz.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.ji),
            new DevExpress.XtraBars.LinkPersistInfo(this.jk),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSearch),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExportUnordered)});
            this.lz.Text = "Захиалгагүй тонн";
            // 
            // iu
            // 
            this.iu.Caption = "Нэмэх";
            this.iu.Id = 0;
            this.iu.Name = "iu";
            this.iu.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.createClick);
            // 
            // iv
            // 
            this.iv.Caption = "Засах";
            this.iv.Id = 1;
            this.iv.Name = "iv";
            this.iv.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.editClick);
            // 
            // iw
            // 
            this.iw.Caption = "Устгах";
            this.iw.Id = 2;
            this.iw.Name = "iw";
            this.iw.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteClick);
            // 
            // iy
            // 
            this.iy.Caption = "Эхлэх";
            this.iy.Edit = this.repositoryItemDate;
            this.iy.Width = 110;
            this.iy.Id = 3;
            this.iy.Name = "iy";
            this.iy.HiddenEditor += new DevExpress.XtraBars.ItemClickEventHandler(this.txtFromDate_EditValueChanged);
            // 
            // ja
            // 
            this.ja.Caption = "Дуусах";
            this.ja.Edit = this.repositoryItemDate;
            this.ja.Width = 110;
            this.ja.Id = 4;
            this.ja.Name = "ja";
            this.ja.HiddenEditor += new DevExpress.XtraBars.ItemClickEventHandler(this.txtDate_EditValueChanged);
            // 
            // kf
            // 
            this.kf.Caption = "Өөрийн";
            this.kf.Id = 5;
            this.kf.Name = "kf";
            this.kf.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.txtDate_EditValueChanged);
            // 
            // btnExport
            // 
            this.btnExport.Caption = "Excel";
            this.btnExport.Id = 6;
            this.btnExport.Name = "btnExport";
            this.btnExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btn_Export2Excel_ItemClick);
            // 
            // ji
            // 
            this.ji.Caption = "Эхлэх";
            this.ji.Edit = this.repositoryItemDate;
            this.ji.Width = 110;
            this.ji.Id = 7;
            this.ji.Name = "ji";
            // 
            // jk
            // 
            this.jk.Caption = "Дуусах";
            this.jk.Edit = this.repositoryItemDate;
            this.jk.Width = 110;
            this.jk.Id = 8;
            this.jk.Name = "jk";
            // 
            // btnSearch
            // 
            this.btnSearch.Caption = "Хайх";
            this.btnSearch.Id = 9;
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Date_ItemClick);
            // 
            // btnExportUnordered
            // 
            this.btnExportUnordered.Caption = "Excel";
            this.btnExportUnordered.Id = 10;
            this.btnExportUnordered.Name = "btnExportUnordered";
            this.btnExportUnordered.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Export2ExcelClick);
            // 
            // repositoryItemDate
            // 
            this.repositoryItemDate.AutoHeight = false;
            this.repositoryItemDate.Name = "repositoryItemDate";
            // 
            // barDockTop
            // 
            this.barDockTop.CausesValidation = false;
            this.barDockTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockTop.Location = new System.Drawing.Point(0, 0);
            this.barDockTop.Size = new System.Drawing.Size(984, 50);
            // 
            // barDockBottom
            // 
            this.barDockBottom.CausesValidation = false;
            this.barDockBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockBottom.Location = new System.Drawing.Point(0, 561);
            this.barDockBottom.Size = new System.Drawing.Size(984, 0);
            // 
            // barDockLeft
            // 
            this.barDockLeft.CausesValidation = false;
            this.barDockLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockLeft.Location = new System.Drawing.Point(0, 50);
            this.barDockLeft.Size = new System.Drawing.Size(0, 511);
            // 
            // barDockRight
            // 
            this.barDockRight.CausesValidation = false;
            this.barDockRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockRight.Location = new System.Drawing.Point(984, 50);
            this.barDockRight.Size = new System.Drawing.Size(0, 511);
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 50);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.documentsTab;
            this.tabControl.Size = new System.Drawing.Size(984, 511);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.documentsTab,
            this.unorderedTab});
            // 
            // documentsTab
            // 
            this.documentsTab.Controls.Add(this.splitContainer);
            this.documentsTab.Controls.Add(this.buttonPanel);
            this.documentsTab.Name = "documentsTab";
            this.documentsTab.Text = "Буцаалт";
            // 
            // unorderedTab
            // 
            this.unorderedTab.Controls.Add(this.ke);
            this.unorderedTab.Name = "unorderedTab";
            this.unorderedTab.Text = "Захиалгагүй тонн";
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.jy);
            this.splitContainer.Panel2.Controls.Add(this.jo);
            this.splitContainer.Size = new System.Drawing.Size(978, 446);
            this.splitContainer.SplitterDistance = 280;
            this.splitContainer.TabIndex = 0;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.ka);
            this.buttonPanel.Controls.Add(this.kq);
            this.buttonPanel.Controls.Add(this.kb);
            this.buttonPanel.Controls.Add(this.kw);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(978, 36);
            this.buttonPanel.TabIndex = 1;
            // 
            // ka
            // 
            this.ka.Location = new System.Drawing.Point(6, 6);
            this.ka.Name = "ka";
            this.ka.Size = new System.Drawing.Size(124, 23);
            this.ka.TabIndex = 0;
            this.ka.Text = "Хэвлэх";
            this.ka.Click += new System.EventHandler(this.printClick);
            // 
            // kq
            // 
            this.kq.Location = new System.Drawing.Point(136, 6);
            this.kq.Name = "kq";
            this.kq.Size = new System.Drawing.Size(124, 23);
            this.kq.TabIndex = 1;
            this.kq.Text = "Кассын баримт";
            this.kq.Click += new System.EventHandler(this.http_cashClick);
            // 
            // kb
            // 
            this.kb.Location = new System.Drawing.Point(266, 6);
            this.kb.Name = "kb";
            this.kb.Size = new System.Drawing.Size(124, 23);
            this.kb.TabIndex = 2;
            this.kb.Text = "Захиалга цуцлах";
            this.kb.Click += new System.EventHandler(this.delete_orderedClick);
            // 
            // kw
            // 
            this.kw.Location = new System.Drawing.Point(396, 6);
            this.kw.Name = "kw";
            this.kw.Size = new System.Drawing.Size(124, 23);
            this.kw.TabIndex = 3;
            this.kw.Text = "Өргөөлөх";
            this.kw.Click += new System.EventHandler(this.occupationClick);
            // 
            // jy
            // 
            this.jy.ContextMenuStrip = this.gridContextMenu;
            this.jy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jy.MainView = this.ky;
            this.jy.MenuManager = this.barManager;
            this.jy.Name = "jy";
            this.jy.TabIndex = 0;
            this.jy.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ky});
            this.jy.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseDoubleClick);
            // 
            // gridContextMenu
            // 
            this.gridContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editMenuItem,
            this.deleteMenuItem});
            this.gridContextMenu.Name = "gridContextMenu";
            // 
            // editMenuItem
            // 
            this.editMenuItem.Name = "editMenuItem";
            this.editMenuItem.Text = "Засах";
            this.editMenuItem.Click += new System.EventHandler(this.refreshClick);
            // 
            // deleteMenuItem
            // 
            this.deleteMenuItem.Name = "deleteMenuItem";
            this.deleteMenuItem.Text = "Устгах";
            this.deleteMenuItem.Click += new System.EventHandler(this.deleteClick);
            // 
            // ky
            // 
            this.ky.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colNum,
            this.colDate,
            this.colWarehouse,
            this.colPartner,
            this.colCost,
            this.colPosting,
            this.colTonnageType,
            this.colTonnage,
            this.colOrdered,
            this.colNotes});
            this.ky.GridControl = this.jy;
            this.ky.Name = "ky";
            this.ky.OptionsBehavior.Editable = false;
            this.ky.OptionsView.ShowFooter = true;
            this.ky.OptionsView.ShowGroupPanel = false;
            this.ky.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            // 
            // colNum
            // 
            this.colNum.Caption = "Дугаар";
            this.colNum.FieldName = "Butsaalt1Num";
            this.colNum.Name = "colNum";
            this.colNum.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "Butsaalt1Num", "{0}")});
            this.colNum.Visible = true;
            this.colNum.VisibleIndex = 0;
            this.colNum.Width = 70;
            // 
            // colDate
            // 
            this.colDate.Caption = "Огноо";
            this.colDate.FieldName = "Butsaalt1DT";
            this.colDate.Name = "colDate";
            this.colDate.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm";
            this.colDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colDate.Visible = true;
            this.colDate.VisibleIndex = 1;
            this.colDate.Width = 120;
            // 
            // colWarehouse
            // 
            this.colWarehouse.Caption = "Агуулах";
            this.colWarehouse.FieldName = "cWhareHouse_name";
            this.colWarehouse.Name = "colWarehouse";
            this.colWarehouse.Visible = true;
            this.colWarehouse.VisibleIndex = 2;
            this.colWarehouse.Width = 120;
            // 
            // colPartner
            // 
            this.colPartner.Caption = "Харилцагч";
            this.colPartner.FieldName = "cPartner_name";
            this.colPartner.Name = "colPartner";
            this.colPartner.Visible = true;
            this.colPartner.VisibleIndex = 3;
            this.colPartner.Width = 120;
            // 
            // colCost
            // 
            this.colCost.Caption = "Өртөг";
            this.colCost.FieldName = "cost";
            this.colCost.Name = "colCost";
            this.colCost.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "cost", "{0:n2}")});
            this.colCost.Visible = true;
            this.colCost.VisibleIndex = 4;
            this.colCost.Width = 90;
            // 
            // colPosting
            // 
            this.colPosting.Caption = "Бичилт хийсэн";
            this.colPosting.FieldName = "Posting_date";
            this.colPosting.Name = "colPosting";
            this.colPosting.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm";
            this.colPosting.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colPosting.Visible = true;
            this.colPosting.VisibleIndex = 5;
            this.colPosting.Width = 110;
            // 
            // colTonnageType
            // 
            this.colTonnageType.Caption = "Тонны төрөл";
            this.colTonnageType.FieldName = "client_tonnage_type";
            this.colTonnageType.Name = "colTonnageType";
            this.colTonnageType.Visible = true;
            this.colTonnageType.VisibleIndex = 6;
            this.colTonnageType.Width = 70;
            // 
            // colTonnage
            // 
            this.colTonnage.Caption = "Тонн";
            this.colTonnage.FieldName = "Client_tonnage";
            this.colTonnage.Name = "colTonnage";
            this.colTonnage.Visible = true;
            this.colTonnage.VisibleIndex = 7;
            this.colTonnage.Width = 70;
            // 
            // colOrdered
            // 
            this.colOrdered.Caption = "Захиалсан дүн";
            this.colOrdered.FieldName = "orderedSum";
            this.colOrdered.Name = "colOrdered";
            this.colOrdered.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "orderedSum", "{0:n2}")});
            this.colOrdered.Visible = true;
            this.colOrdered.VisibleIndex = 8;
            this.colOrdered.Width = 90;
            // 
            // colNotes
            // 
            this.colNotes.Caption = "Тайлбар";
            this.colNotes.FieldName = "Notes";
            this.colNotes.Name = "colNotes";
            this.colNotes.Visible = true;
            this.colNotes.VisibleIndex = 9;
            this.colNotes.Width = 150;
            // 
            // jo
            // 
            this.jo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jo.MainView = this.jp;
            this.jo.MenuManager = this.barManager;
            this.jo.Name = "jo";
            this.jo.TabIndex = 0;
            this.jo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.jp});
            // 
            // jp
            // 
            this.jp.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.bandLines,
            this.oe});
            this.jp.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colLineCode,
            this.colLineName,
            this.colLineCnt,
            this.colLineAmount,
            this.op,
            this.colLineEwsPri1,
            this.colLineEwsPri2,
            this.colLineEwsPri3});
            this.jp.GridControl = this.jo;
            this.jp.Name = "jp";
            this.jp.OptionsBehavior.Editable = false;
            this.jp.OptionsView.ShowFooter = true;
            this.jp.OptionsView.ShowGroupPanel = false;
            // 
            // bandLines
            // 
            this.bandLines.Caption = "Бараа";
            this.bandLines.Columns.Add(this.colLineCode);
            this.bandLines.Columns.Add(this.colLineName);
            this.bandLines.Columns.Add(this.colLineCnt);
            this.bandLines.Columns.Add(this.colLineAmount);
            this.bandLines.Columns.Add(this.op);
            this.bandLines.Name = "bandLines";
            this.bandLines.VisibleIndex = 0;
            // 
            // oe
            // 
            this.oe.Caption = "Үнэ";
            this.oe.Columns.Add(this.colLineEwsPri1);
            this.oe.Columns.Add(this.colLineEwsPri2);
            this.oe.Columns.Add(this.colLineEwsPri3);
            this.oe.Name = "oe";
            this.oe.VisibleIndex = 1;
            // 
            // colLineCode
            // 
            this.colLineCode.Caption = "ДДТД";
            this.colLineCode.FieldName = "pos_bill_num";
            this.colLineCode.Name = "colLineCode";
            this.colLineCode.Visible = true;
            this.colLineCode.VisibleIndex = 0;
            this.colLineCode.Width = 80;
            // 
            // colLineName
            // 
            this.colLineName.Caption = "Бараа";
            this.colLineName.FieldName = "Notes";
            this.colLineName.Name = "colLineName";
            this.colLineName.Visible = true;
            this.colLineName.VisibleIndex = 1;
            this.colLineName.Width = 160;
            // 
            // colLineCnt
            // 
            this.colLineCnt.Caption = "Тоо";
            this.colLineCnt.FieldName = "Dinero";
            this.colLineCnt.Name = "colLineCnt";
            this.colLineCnt.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Dinero", "{0:n2}")});
            this.colLineCnt.Visible = true;
            this.colLineCnt.VisibleIndex = 2;
            this.colLineCnt.Width = 60;
            // 
            // colLineAmount
            // 
            this.colLineAmount.Caption = "Дүн";
            this.colLineAmount.FieldName = "TotalSum";
            this.colLineAmount.Name = "colLineAmount";
            this.colLineAmount.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "TotalSum", "{0:n2}")});
            this.colLineAmount.Visible = true;
            this.colLineAmount.VisibleIndex = 3;
            this.colLineAmount.Width = 90;
            // 
            // op
            // 
            this.op.Caption = "Өртөг";
            this.op.FieldName = "cost";
            this.op.Name = "op";
            this.op.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "cost", "{0:n2}")});
            this.op.Visible = true;
            this.op.VisibleIndex = 4;
            this.op.Width = 90;
            // 
            // colLineEwsPri1
            // 
            this.colLineEwsPri1.Caption = "Үнэ 1";
            this.colLineEwsPri1.FieldName = "colEwsPri1";
            this.colLineEwsPri1.Name = "colLineEwsPri1";
            this.colLineEwsPri1.Visible = true;
            this.colLineEwsPri1.VisibleIndex = 0;
            this.colLineEwsPri1.Width = 90;
            // 
            // colLineEwsPri2
            // 
            this.colLineEwsPri2.Caption = "Үнэ 2";
            this.colLineEwsPri2.FieldName = "colEwsPri2";
            this.colLineEwsPri2.Name = "colLineEwsPri2";
            this.colLineEwsPri2.Visible = true;
            this.colLineEwsPri2.VisibleIndex = 1;
            this.colLineEwsPri2.Width = 90;
            // 
            // colLineEwsPri3
            // 
            this.colLineEwsPri3.Caption = "Үнэ 3";
            this.colLineEwsPri3.FieldName = "colEwsPri3";
            this.colLineEwsPri3.Name = "colLineEwsPri3";
            this.colLineEwsPri3.Visible = true;
            this.colLineEwsPri3.VisibleIndex = 2;
            this.colLineEwsPri3.Width = 90;
            // 
            // ke
            // 
            this.ke.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ke.MainView = this.mk;
            this.ke.MenuManager = this.barManager;
            this.ke.Name = "ke";
            this.ke.TabIndex = 0;
            this.ke.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.mk});
            // 
            // mk
            // 
            this.mk.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.bandUnordered,
            this.os});
            this.mk.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colUnorderedCode,
            this.colUnorderedName,
            this.colUnorderedCnt,
            this.colUnorderedAmount,
            this.ob,
            this.colUnorderedEwsPri1,
            this.colUnorderedEwsPri2,
            this.colUnorderedEwsPri3});
            this.mk.GridControl = this.ke;
            this.mk.Name = "mk";
            this.mk.OptionsBehavior.Editable = false;
            this.mk.OptionsView.ShowFooter = true;
            this.mk.OptionsView.ShowGroupPanel = false;
            // 
            // bandUnordered
            // 
            this.bandUnordered.Caption = "Бараа";
            this.bandUnordered.Columns.Add(this.colUnorderedCode);
            this.bandUnordered.Columns.Add(this.colUnorderedName);
            this.bandUnordered.Columns.Add(this.colUnorderedCnt);
            this.bandUnordered.Columns.Add(this.colUnorderedAmount);
            this.bandUnordered.Columns.Add(this.ob);
            this.bandUnordered.Name = "bandUnordered";
            this.bandUnordered.VisibleIndex = 0;
            // 
            // os
            // 
            this.os.Caption = "Үнэ";
            this.os.Columns.Add(this.colUnorderedEwsPri1);
            this.os.Columns.Add(this.colUnorderedEwsPri2);
            this.os.Columns.Add(this.colUnorderedEwsPri3);
            this.os.Name = "os";
            this.os.VisibleIndex = 1;
            // 
            // colUnorderedCode
            // 
            this.colUnorderedCode.Caption = "Дугаар";
            this.colUnorderedCode.FieldName = "Butsaalt1Num";
            this.colUnorderedCode.Name = "colUnorderedCode";
            this.colUnorderedCode.Visible = true;
            this.colUnorderedCode.VisibleIndex = 0;
            this.colUnorderedCode.Width = 80;
            // 
            // colUnorderedName
            // 
            this.colUnorderedName.Caption = "Агуулах";
            this.colUnorderedName.FieldName = "cWhareHouse_name";
            this.colUnorderedName.Name = "colUnorderedName";
            this.colUnorderedName.Visible = true;
            this.colUnorderedName.VisibleIndex = 1;
            this.colUnorderedName.Width = 160;
            // 
            // colUnorderedCnt
            // 
            this.colUnorderedCnt.Caption = "Тонн";
            this.colUnorderedCnt.FieldName = "Client_tonnage";
            this.colUnorderedCnt.Name = "colUnorderedCnt";
            this.colUnorderedCnt.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Client_tonnage", "{0:n2}")});
            this.colUnorderedCnt.Visible = true;
            this.colUnorderedCnt.VisibleIndex = 2;
            this.colUnorderedCnt.Width = 60;
            // 
            // colUnorderedAmount
            // 
            this.colUnorderedAmount.Caption = "Дүн";
            this.colUnorderedAmount.FieldName = "TotalSum";
            this.colUnorderedAmount.Name = "colUnorderedAmount";
            this.colUnorderedAmount.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "TotalSum", "{0:n2}")});
            this.colUnorderedAmount.Visible = true;
            this.colUnorderedAmount.VisibleIndex = 3;
            this.colUnorderedAmount.Width = 90;
            // 
            // ob
            // 
            this.ob.Caption = "Өртөг";
            this.ob.FieldName = "cost";
            this.ob.Name = "ob";
            this.ob.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "cost", "{0:n2}")});
            this.ob.Visible = true;
            this.ob.VisibleIndex = 4;
            this.ob.Width = 90;
            // 
            // colUnorderedEwsPri1
            // 
            this.colUnorderedEwsPri1.Caption = "Үнэ 1";
            this.colUnorderedEwsPri1.FieldName = "colEwsPri1";
            this.colUnorderedEwsPri1.Name = "colUnorderedEwsPri1";
            this.colUnorderedEwsPri1.Visible = true;
            this.colUnorderedEwsPri1.VisibleIndex = 0;
            this.colUnorderedEwsPri1.Width = 90;
            // 
            // colUnorderedEwsPri2
            // 
            this.colUnorderedEwsPri2.Caption = "Үнэ 2";
            this.colUnorderedEwsPri2.FieldName = "colEwsPri2";
            this.colUnorderedEwsPri2.Name = "colUnorderedEwsPri2";
            this.colUnorderedEwsPri2.Visible = true;
            this.colUnorderedEwsPri2.VisibleIndex = 1;
            this.colUnorderedEwsPri2.Width = 90;
            // 
            // colUnorderedEwsPri3
            // 
            this.colUnorderedEwsPri3.Caption = "Үнэ 3";
            this.colUnorderedEwsPri3.FieldName = "colEwsPri3";
            this.colUnorderedEwsPri3.Name = "colUnorderedEwsPri3";
            this.colUnorderedEwsPri3.Visible = true;
            this.colUnorderedEwsPri3.VisibleIndex = 2;
            this.colUnorderedEwsPri3.Width = 90;
            // 
            // nr
            // 
            this.nr.Interval = 50;
            this.nr.Tick += new System.EventHandler(this.tim2_Tick);
            // 
            // PMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 561);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.barDockLeft);
            this.Controls.Add(this.barDockRight);
            this.Controls.Add(this.barDockBottom);
            this.Controls.Add(this.barDockTop);
            this.Name = "PMain";
            this.ShowIcon = false;
            this.Text = "Буцаалт";
            this.Activated += new System.EventHandler(this.PMain_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PMain_FormClosed);
            this.Load += new System.EventHandler(this.fillDefaultElements);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ky)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ke)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mk)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer ii;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar mainBar;
        private DevExpress.XtraBars.Bar lz;
        private DevExpress.XtraBars.BarButtonItem iu;
        private DevExpress.XtraBars.BarButtonItem iv;
        private DevExpress.XtraBars.BarButtonItem iw;
        private DevExpress.XtraBars.BarEditItem iy;
        private DevExpress.XtraBars.BarEditItem ja;
        private DevExpress.XtraBars.BarCheckItem kf;
        private DevExpress.XtraBars.BarButtonItem btnExport;
        private DevExpress.XtraBars.BarEditItem ji;
        private DevExpress.XtraBars.BarEditItem jk;
        private DevExpress.XtraBars.BarButtonItem btnSearch;
        private DevExpress.XtraBars.BarButtonItem btnExportUnordered;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDate;
        private DevExpress.XtraBars.BarDockControl barDockTop;
        private DevExpress.XtraBars.BarDockControl barDockBottom;
        private DevExpress.XtraBars.BarDockControl barDockLeft;
        private DevExpress.XtraBars.BarDockControl barDockRight;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage documentsTab;
        private DevExpress.XtraTab.XtraTabPage unorderedTab;
        private System.Windows.Forms.SplitContainer splitContainer;
        private DevExpress.XtraEditors.PanelControl buttonPanel;
        private DevExpress.XtraEditors.SimpleButton ka;
        private DevExpress.XtraEditors.SimpleButton kb;
        private DevExpress.XtraEditors.SimpleButton kq;
        private DevExpress.XtraEditors.SimpleButton kw;
        private DevExpress.XtraGrid.GridControl jy;
        private DevExpress.XtraGrid.Views.Grid.GridView ky;
        private DevExpress.XtraGrid.GridControl jo;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView jp;
        private DevExpress.XtraGrid.GridControl ke;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView mk;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandLines;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand oe;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandUnordered;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand os;
        private System.Windows.Forms.ContextMenuStrip gridContextMenu;
        private System.Windows.Forms.ToolStripMenuItem editMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteMenuItem;
        private DevExpress.XtraGrid.Columns.GridColumn colNum;
        private DevExpress.XtraGrid.Columns.GridColumn colDate;
        private DevExpress.XtraGrid.Columns.GridColumn colWarehouse;
        private DevExpress.XtraGrid.Columns.GridColumn colPartner;
        private DevExpress.XtraGrid.Columns.GridColumn colCost;
        private DevExpress.XtraGrid.Columns.GridColumn colPosting;
        private DevExpress.XtraGrid.Columns.GridColumn colTonnageType;
        private DevExpress.XtraGrid.Columns.GridColumn colTonnage;
        private DevExpress.XtraGrid.Columns.GridColumn colOrdered;
        private DevExpress.XtraGrid.Columns.GridColumn colNotes;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLineCode;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLineName;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLineCnt;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLineAmount;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn op;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLineEwsPri1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLineEwsPri2;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLineEwsPri3;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUnorderedCode;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUnorderedName;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUnorderedCnt;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUnorderedAmount;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn ob;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUnorderedEwsPri1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUnorderedEwsPri2;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUnorderedEwsPri3;
        private System.Windows.Forms.Timer nr;
    }
}
