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
            this.components = new System.ComponentModel.Container();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.mainBar = new DevExpress.XtraBars.Bar();
            this.unorderedBar = new DevExpress.XtraBars.Bar();
            this.btnCreate = new DevExpress.XtraBars.BarButtonItem();
            this.btnEdit = new DevExpress.XtraBars.BarButtonItem();
            this.btnDelete = new DevExpress.XtraBars.BarButtonItem();
            this.txtFromDate = new DevExpress.XtraBars.BarEditItem();
            this.txtToDate = new DevExpress.XtraBars.BarEditItem();
            this.chkOwnOnly = new DevExpress.XtraBars.BarCheckItem();
            this.btnExport = new DevExpress.XtraBars.BarButtonItem();
            this.txtUnorderedFromDate = new DevExpress.XtraBars.BarEditItem();
            this.txtUnorderedToDate = new DevExpress.XtraBars.BarEditItem();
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
            this.btnPrint = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancelOrdered = new DevExpress.XtraEditors.SimpleButton();
            this.btnCashSlip = new DevExpress.XtraEditors.SimpleButton();
            this.btnOccupation = new DevExpress.XtraEditors.SimpleButton();
            this.gcDocuments = new DevExpress.XtraGrid.GridControl();
            this.gvDocuments = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcLines = new DevExpress.XtraGrid.GridControl();
            this.gvLines = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.gcUnordered = new DevExpress.XtraGrid.GridControl();
            this.gvUnordered = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.bandLines = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.bandLinePrices = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.bandUnordered = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.bandUnorderedPrices = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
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
            this.colLineCost = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colLineEwsPri1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colLineEwsPri2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colLineEwsPri3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colUnorderedCode = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colUnorderedName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colUnorderedCnt = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colUnorderedAmount = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colUnorderedCost = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colUnorderedEwsPri1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colUnorderedEwsPri2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colUnorderedEwsPri3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.loadTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcUnordered)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvUnordered)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.mainBar,
            this.unorderedBar});
            this.barManager.DockControls.Add(this.barDockTop);
            this.barManager.DockControls.Add(this.barDockBottom);
            this.barManager.DockControls.Add(this.barDockLeft);
            this.barManager.DockControls.Add(this.barDockRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnCreate,
            this.btnEdit,
            this.btnDelete,
            this.txtFromDate,
            this.txtToDate,
            this.chkOwnOnly,
            this.btnExport,
            this.txtUnorderedFromDate,
            this.txtUnorderedToDate,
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
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCreate),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.txtFromDate),
            new DevExpress.XtraBars.LinkPersistInfo(this.txtToDate),
            new DevExpress.XtraBars.LinkPersistInfo(this.chkOwnOnly),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExport)});
            this.mainBar.Text = "Main menu";
            // 
            // unorderedBar
            // 
            this.unorderedBar.BarName = "Unordered tonnage";
            this.unorderedBar.DockCol = 0;
            this.unorderedBar.DockRow = 1;
            this.unorderedBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.unorderedBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.txtUnorderedFromDate),
            new DevExpress.XtraBars.LinkPersistInfo(this.txtUnorderedToDate),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSearch),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExportUnordered)});
            this.unorderedBar.Text = "Захиалгагүй тонн";
            // 
            // btnCreate
            // 
            this.btnCreate.Caption = "Нэмэх";
            this.btnCreate.Id = 0;
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.createClick);
            // 
            // btnEdit
            // 
            this.btnEdit.Caption = "Засах";
            this.btnEdit.Id = 1;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.editClick);
            // 
            // btnDelete
            // 
            this.btnDelete.Caption = "Устгах";
            this.btnDelete.Id = 2;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteClick);
            // 
            // txtFromDate
            // 
            this.txtFromDate.Caption = "Эхлэх";
            this.txtFromDate.Edit = this.repositoryItemDate;
            this.txtFromDate.Width = 110;
            this.txtFromDate.Id = 3;
            this.txtFromDate.Name = "txtFromDate";
            this.txtFromDate.HiddenEditor += new DevExpress.XtraBars.ItemClickEventHandler(this.txtFromDate_EditValueChanged);
            // 
            // txtToDate
            // 
            this.txtToDate.Caption = "Дуусах";
            this.txtToDate.Edit = this.repositoryItemDate;
            this.txtToDate.Width = 110;
            this.txtToDate.Id = 4;
            this.txtToDate.Name = "txtToDate";
            this.txtToDate.HiddenEditor += new DevExpress.XtraBars.ItemClickEventHandler(this.txtDate_EditValueChanged);
            // 
            // chkOwnOnly
            // 
            this.chkOwnOnly.Caption = "Өөрийн";
            this.chkOwnOnly.Id = 5;
            this.chkOwnOnly.Name = "chkOwnOnly";
            this.chkOwnOnly.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.txtDate_EditValueChanged);
            // 
            // btnExport
            // 
            this.btnExport.Caption = "Excel";
            this.btnExport.Id = 6;
            this.btnExport.Name = "btnExport";
            this.btnExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btn_Export2Excel_ItemClick);
            // 
            // txtUnorderedFromDate
            // 
            this.txtUnorderedFromDate.Caption = "Эхлэх";
            this.txtUnorderedFromDate.Edit = this.repositoryItemDate;
            this.txtUnorderedFromDate.Width = 110;
            this.txtUnorderedFromDate.Id = 7;
            this.txtUnorderedFromDate.Name = "txtUnorderedFromDate";
            // 
            // txtUnorderedToDate
            // 
            this.txtUnorderedToDate.Caption = "Дуусах";
            this.txtUnorderedToDate.Edit = this.repositoryItemDate;
            this.txtUnorderedToDate.Width = 110;
            this.txtUnorderedToDate.Id = 8;
            this.txtUnorderedToDate.Name = "txtUnorderedToDate";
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
            this.unorderedTab.Controls.Add(this.gcUnordered);
            this.unorderedTab.Name = "unorderedTab";
            this.unorderedTab.Text = "Захиалгагүй тонн";
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.gcDocuments);
            this.splitContainer.Panel2.Controls.Add(this.gcLines);
            this.splitContainer.Size = new System.Drawing.Size(978, 446);
            this.splitContainer.SplitterDistance = 280;
            this.splitContainer.TabIndex = 0;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.btnPrint);
            this.buttonPanel.Controls.Add(this.btnCashSlip);
            this.buttonPanel.Controls.Add(this.btnCancelOrdered);
            this.buttonPanel.Controls.Add(this.btnOccupation);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(978, 36);
            this.buttonPanel.TabIndex = 1;
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(6, 6);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(124, 23);
            this.btnPrint.TabIndex = 0;
            this.btnPrint.Text = "Хэвлэх";
            this.btnPrint.Click += new System.EventHandler(this.printClick);
            // 
            // btnCashSlip
            // 
            this.btnCashSlip.Location = new System.Drawing.Point(136, 6);
            this.btnCashSlip.Name = "btnCashSlip";
            this.btnCashSlip.Size = new System.Drawing.Size(124, 23);
            this.btnCashSlip.TabIndex = 1;
            this.btnCashSlip.Text = "Кассын баримт";
            this.btnCashSlip.Click += new System.EventHandler(this.http_cashClick);
            // 
            // btnCancelOrdered
            // 
            this.btnCancelOrdered.Location = new System.Drawing.Point(266, 6);
            this.btnCancelOrdered.Name = "btnCancelOrdered";
            this.btnCancelOrdered.Size = new System.Drawing.Size(124, 23);
            this.btnCancelOrdered.TabIndex = 2;
            this.btnCancelOrdered.Text = "Захиалга цуцлах";
            this.btnCancelOrdered.Click += new System.EventHandler(this.delete_orderedClick);
            // 
            // btnOccupation
            // 
            this.btnOccupation.Location = new System.Drawing.Point(396, 6);
            this.btnOccupation.Name = "btnOccupation";
            this.btnOccupation.Size = new System.Drawing.Size(124, 23);
            this.btnOccupation.TabIndex = 3;
            this.btnOccupation.Text = "Өргөөлөх";
            this.btnOccupation.Click += new System.EventHandler(this.occupationClick);
            // 
            // gcDocuments
            // 
            this.gcDocuments.ContextMenuStrip = this.gridContextMenu;
            this.gcDocuments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcDocuments.MainView = this.gvDocuments;
            this.gcDocuments.MenuManager = this.barManager;
            this.gcDocuments.Name = "gcDocuments";
            this.gcDocuments.TabIndex = 0;
            this.gcDocuments.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvDocuments});
            this.gcDocuments.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gcDocuments_MouseDoubleClick);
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
            this.editMenuItem.Click += new System.EventHandler(this.editClick);
            // 
            // deleteMenuItem
            // 
            this.deleteMenuItem.Name = "deleteMenuItem";
            this.deleteMenuItem.Text = "Устгах";
            this.deleteMenuItem.Click += new System.EventHandler(this.deleteClick);
            // 
            // gvDocuments
            // 
            this.gvDocuments.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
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
            this.gvDocuments.GridControl = this.gcDocuments;
            this.gvDocuments.Name = "gvDocuments";
            this.gvDocuments.OptionsBehavior.Editable = false;
            this.gvDocuments.OptionsView.ShowFooter = true;
            this.gvDocuments.OptionsView.ShowGroupPanel = false;
            this.gvDocuments.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvDocuments_FocusedRowChanged);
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
            // gcLines
            // 
            this.gcLines.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcLines.MainView = this.gvLines;
            this.gcLines.MenuManager = this.barManager;
            this.gcLines.Name = "gcLines";
            this.gcLines.TabIndex = 0;
            this.gcLines.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvLines});
            // 
            // gvLines
            // 
            this.gvLines.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.bandLines,
            this.bandLinePrices});
            this.gvLines.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colLineCode,
            this.colLineName,
            this.colLineCnt,
            this.colLineAmount,
            this.colLineCost,
            this.colLineEwsPri1,
            this.colLineEwsPri2,
            this.colLineEwsPri3});
            this.gvLines.GridControl = this.gcLines;
            this.gvLines.Name = "gvLines";
            this.gvLines.OptionsBehavior.Editable = false;
            this.gvLines.OptionsView.ShowFooter = true;
            this.gvLines.OptionsView.ShowGroupPanel = false;
            // 
            // bandLines
            // 
            this.bandLines.Caption = "Бараа";
            this.bandLines.Columns.Add(this.colLineCode);
            this.bandLines.Columns.Add(this.colLineName);
            this.bandLines.Columns.Add(this.colLineCnt);
            this.bandLines.Columns.Add(this.colLineAmount);
            this.bandLines.Columns.Add(this.colLineCost);
            this.bandLines.Name = "bandLines";
            this.bandLines.VisibleIndex = 0;
            // 
            // bandLinePrices
            // 
            this.bandLinePrices.Caption = "Үнэ";
            this.bandLinePrices.Columns.Add(this.colLineEwsPri1);
            this.bandLinePrices.Columns.Add(this.colLineEwsPri2);
            this.bandLinePrices.Columns.Add(this.colLineEwsPri3);
            this.bandLinePrices.Name = "bandLinePrices";
            this.bandLinePrices.VisibleIndex = 1;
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
            // colLineCost
            // 
            this.colLineCost.Caption = "Өртөг";
            this.colLineCost.FieldName = "cost";
            this.colLineCost.Name = "colLineCost";
            this.colLineCost.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "cost", "{0:n2}")});
            this.colLineCost.Visible = true;
            this.colLineCost.VisibleIndex = 4;
            this.colLineCost.Width = 90;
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
            // gcUnordered
            // 
            this.gcUnordered.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcUnordered.MainView = this.gvUnordered;
            this.gcUnordered.MenuManager = this.barManager;
            this.gcUnordered.Name = "gcUnordered";
            this.gcUnordered.TabIndex = 0;
            this.gcUnordered.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvUnordered});
            // 
            // gvUnordered
            // 
            this.gvUnordered.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.bandUnordered,
            this.bandUnorderedPrices});
            this.gvUnordered.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colUnorderedCode,
            this.colUnorderedName,
            this.colUnorderedCnt,
            this.colUnorderedAmount,
            this.colUnorderedCost,
            this.colUnorderedEwsPri1,
            this.colUnorderedEwsPri2,
            this.colUnorderedEwsPri3});
            this.gvUnordered.GridControl = this.gcUnordered;
            this.gvUnordered.Name = "gvUnordered";
            this.gvUnordered.OptionsBehavior.Editable = false;
            this.gvUnordered.OptionsView.ShowFooter = true;
            this.gvUnordered.OptionsView.ShowGroupPanel = false;
            // 
            // bandUnordered
            // 
            this.bandUnordered.Caption = "Бараа";
            this.bandUnordered.Columns.Add(this.colUnorderedCode);
            this.bandUnordered.Columns.Add(this.colUnorderedName);
            this.bandUnordered.Columns.Add(this.colUnorderedCnt);
            this.bandUnordered.Columns.Add(this.colUnorderedAmount);
            this.bandUnordered.Columns.Add(this.colUnorderedCost);
            this.bandUnordered.Name = "bandUnordered";
            this.bandUnordered.VisibleIndex = 0;
            // 
            // bandUnorderedPrices
            // 
            this.bandUnorderedPrices.Caption = "Үнэ";
            this.bandUnorderedPrices.Columns.Add(this.colUnorderedEwsPri1);
            this.bandUnorderedPrices.Columns.Add(this.colUnorderedEwsPri2);
            this.bandUnorderedPrices.Columns.Add(this.colUnorderedEwsPri3);
            this.bandUnorderedPrices.Name = "bandUnorderedPrices";
            this.bandUnorderedPrices.VisibleIndex = 1;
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
            // colUnorderedCost
            // 
            this.colUnorderedCost.Caption = "Өртөг";
            this.colUnorderedCost.FieldName = "cost";
            this.colUnorderedCost.Name = "colUnorderedCost";
            this.colUnorderedCost.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "cost", "{0:n2}")});
            this.colUnorderedCost.Visible = true;
            this.colUnorderedCost.VisibleIndex = 4;
            this.colUnorderedCost.Width = 90;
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
            // loadTimer
            // 
            this.loadTimer.Interval = 50;
            this.loadTimer.Tick += new System.EventHandler(this.loadTimer_Tick);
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
            ((System.ComponentModel.ISupportInitialize)(this.gcDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcUnordered)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvUnordered)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar mainBar;
        private DevExpress.XtraBars.Bar unorderedBar;
        private DevExpress.XtraBars.BarButtonItem btnCreate;
        private DevExpress.XtraBars.BarButtonItem btnEdit;
        private DevExpress.XtraBars.BarButtonItem btnDelete;
        private DevExpress.XtraBars.BarEditItem txtFromDate;
        private DevExpress.XtraBars.BarEditItem txtToDate;
        private DevExpress.XtraBars.BarCheckItem chkOwnOnly;
        private DevExpress.XtraBars.BarButtonItem btnExport;
        private DevExpress.XtraBars.BarEditItem txtUnorderedFromDate;
        private DevExpress.XtraBars.BarEditItem txtUnorderedToDate;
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
        private DevExpress.XtraEditors.SimpleButton btnPrint;
        private DevExpress.XtraEditors.SimpleButton btnCancelOrdered;
        private DevExpress.XtraEditors.SimpleButton btnCashSlip;
        private DevExpress.XtraEditors.SimpleButton btnOccupation;
        private DevExpress.XtraGrid.GridControl gcDocuments;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDocuments;
        private DevExpress.XtraGrid.GridControl gcLines;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView gvLines;
        private DevExpress.XtraGrid.GridControl gcUnordered;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView gvUnordered;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandLines;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandLinePrices;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandUnordered;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandUnorderedPrices;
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
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLineCost;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLineEwsPri1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLineEwsPri2;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLineEwsPri3;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUnorderedCode;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUnorderedName;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUnorderedCnt;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUnorderedAmount;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUnorderedCost;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUnorderedEwsPri1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUnorderedEwsPri2;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUnorderedEwsPri3;
        private System.Windows.Forms.Timer loadTimer;
    }
}
