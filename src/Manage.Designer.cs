using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Pos_Move_Butsaalt
{
	public partial class Manage
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			
			base.Dispose(disposing);
		} 
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Manage));
			this.bottomPanel = new DevExpress.XtraEditors.PanelControl();
			this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnSave = new DevExpress.XtraEditors.SimpleButton();
			this.lblStatus = new DevExpress.XtraEditors.LabelControl();
			this.barManager = new DevExpress.XtraBars.BarManager();
			this.mainBar = new DevExpress.XtraBars.Bar();
			this.btnAddLine = new DevExpress.XtraBars.BarButtonItem();
			this.btnEditLine = new DevExpress.XtraBars.BarButtonItem();
			this.btnDeleteLine = new DevExpress.XtraBars.BarButtonItem();
			this.searchToggle = new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemCheckSearch = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.barDockTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockRight = new DevExpress.XtraBars.BarDockControl();
			this.linesTab = new DevExpress.XtraTab.XtraTabPage();
			this.gcGridLines = new DevExpress.XtraGrid.GridControl();
			this.gridContextMenu = new System.Windows.Forms.ContextMenuStrip();
			this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.gvGridLines = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
			this.bandMain = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colBillNum = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colAmount = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colWarehouseName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colDinero = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colConfirmedDate = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bandDiscount = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colAmountDiscount = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colTotalSum = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bandResult = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colResultDiscount = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colResultTotal = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bandLeft = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colLeft = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colLeftChild = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bandCalc = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colUsmTotalSum = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colShiljiltUsm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colShiljiltCommon = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colTUsmTotalSum = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colTShiljiltUsm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colTShiljiltCommon = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colMglholtUsm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colTmglholtUsm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colSend = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colConfirm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bandOther = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colNotes = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colUserCode1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.btnAddFile = new DevExpress.XtraBars.BarButtonItem();
			this.btnChange = new DevExpress.XtraBars.BarButtonItem();
			this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.summaryPanel = new System.Windows.Forms.Panel();
			this.btnCopyCredit = new DevExpress.XtraEditors.SimpleButton();
			this.lblEndDate = new DevExpress.XtraEditors.LabelControl();
			this.btnCopyPartner = new DevExpress.XtraEditors.SimpleButton();
			this.deDateEndAU = new DevExpress.XtraEditors.DateEdit();
			this.lblVatDate = new DevExpress.XtraEditors.LabelControl();
			this.txtNotes = new DevExpress.XtraEditors.MemoEdit();
			this.deDateVATwriten = new DevExpress.XtraEditors.DateEdit();
			this.lblNotes = new DevExpress.XtraEditors.LabelControl();
			this.calcCredit = new DevExpress.XtraEditors.CalcEdit();
			this.chHasVAT = new DevExpress.XtraEditors.CheckEdit();
			this.lblTotal = new DevExpress.XtraEditors.LabelControl();
			this.lblCredit = new DevExpress.XtraEditors.LabelControl();
			this.calcTotal = new DevExpress.XtraEditors.CalcEdit();
			this.calcBalance = new DevExpress.XtraEditors.CalcEdit();
			this.lblBalance = new DevExpress.XtraEditors.LabelControl();
			this.deDate = new DevExpress.XtraEditors.DateEdit();
			this.luePartner = new DevExpress.XtraEditors.LookUpEdit();
			this.txtNumber = new DevExpress.XtraEditors.TextEdit();
			this.lblPartner = new DevExpress.XtraEditors.LabelControl();
			this.lblWarehouse = new DevExpress.XtraEditors.LabelControl();
			this.WarehouseSelector = new PluginInterface._btnEdit();
			this.lblDate = new DevExpress.XtraEditors.LabelControl();
			this.tabControl = new DevExpress.XtraTab.XtraTabControl();
			this.accountingTab = new DevExpress.XtraTab.XtraTabPage();
			this.gcAccMoveLines = new DevExpress.XtraGrid.GridControl();
			this.gvAccMoveLines = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colGoodCode = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colGoodName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colUPC = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colQty = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCost = new DevExpress.XtraGrid.Columns.GridColumn();
			this.accountingButtonPanel = new DevExpress.XtraEditors.PanelControl();
			this.btnPostAccounting = new DevExpress.XtraEditors.SimpleButton();
			this.headerPanel = new System.Windows.Forms.Panel();
			this.lblUser = new DevExpress.XtraEditors.LabelControl();
			this.txtUser = new DevExpress.XtraEditors.TextEdit();
			this.lblCashier = new DevExpress.XtraEditors.LabelControl();
			this.btnReturnVat = new DevExpress.XtraEditors.SimpleButton();
			this.btnLoadBill = new DevExpress.XtraEditors.SimpleButton();
			this.lblBillInfo = new DevExpress.XtraEditors.LabelControl();
			this.txtCashier = new DevExpress.XtraEditors.TextEdit();
			this.calcCashOut = new DevExpress.XtraEditors.CalcEdit();
			this.lblCashOut = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).BeginInit();
			this.bottomPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckSearch)).BeginInit();
			this.linesTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcGridLines)).BeginInit();
			this.gridContextMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gvGridLines)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
			this.summaryPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.deDateEndAU.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.deDateEndAU.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNotes.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.deDateVATwriten.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.deDateVATwriten.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.calcCredit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chHasVAT.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.calcTotal.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.calcBalance.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.deDate.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.deDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.luePartner.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNumber.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.WarehouseSelector.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
			this.tabControl.SuspendLayout();
			this.accountingTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcAccMoveLines)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvAccMoveLines)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.accountingButtonPanel)).BeginInit();
			this.accountingButtonPanel.SuspendLayout();
			this.headerPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtUser.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCashier.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.calcCashOut.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// bottomPanel
			// 
			this.bottomPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.bottomPanel.Controls.Add(this.btnConfirm);
			this.bottomPanel.Controls.Add(this.btnCancel);
			this.bottomPanel.Controls.Add(this.btnSave);
			this.bottomPanel.Controls.Add(this.lblStatus);
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomPanel.Location = new System.Drawing.Point(0, 480);
			this.bottomPanel.Name = "panelControl1";
			this.bottomPanel.Size = new System.Drawing.Size(759, 40);
			this.bottomPanel.TabIndex = 0;
			// 
			// btnConfirm
			// 
			this.btnConfirm.Location = new System.Drawing.Point(8, 9);
			this.btnConfirm.Name = "btnConfirm";
			this.btnConfirm.Size = new System.Drawing.Size(108, 23);
			this.btnConfirm.TabIndex = 46;
			this.btnConfirm.Text = "Батлах";
			this.btnConfirm.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(660, 9);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(91, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Болих";
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.Location = new System.Drawing.Point(563, 9);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(91, 23);
			this.btnSave.TabIndex = 2;
			this.btnSave.Text = "Хадгалах";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(131, 13);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(50, 13);
			this.lblStatus.TabIndex = 25;
			this.lblStatus.Text = "Баталгаажаагүй";
			// 
			// barManager
			// 
			this.barManager.AllowCustomization = false;
			this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.mainBar});
			this.barManager.DockControls.Add(this.barDockTop);
			this.barManager.DockControls.Add(this.barDockBottom);
			this.barManager.DockControls.Add(this.barDockLeft);
			this.barManager.DockControls.Add(this.barDockRight);
			this.barManager.Form = this.linesTab;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnAddLine,
            this.btnEditLine,
            this.btnDeleteLine,
            this.btnAddFile,
            this.btnChange,
            this.searchToggle});
			this.barManager.MainMenu = this.mainBar;
			this.barManager.MaxItemId = 17;
			this.barManager.MdiMenuMergeStyle = DevExpress.XtraBars.BarMdiMenuMergeStyle.Never;
			this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox1,
            this.repositoryItemCheckSearch});
			this.barManager.ShowFullMenus = true;
			// 
			// mainBar
			// 
			this.mainBar.BarName = "Main menu";
			this.mainBar.DockCol = 0;
			this.mainBar.DockRow = 0;
			this.mainBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.mainBar.FloatSize = new System.Drawing.Size(0, 40);
			this.mainBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddLine),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEditLine),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDeleteLine),
            new DevExpress.XtraBars.LinkPersistInfo(this.searchToggle)});
			this.mainBar.OptionsBar.AllowQuickCustomization = false;
			this.mainBar.OptionsBar.DisableClose = true;
			this.mainBar.OptionsBar.DisableCustomization = true;
			this.mainBar.OptionsBar.DrawDragBorder = false;
			this.mainBar.OptionsBar.MultiLine = true;
			this.mainBar.OptionsBar.UseWholeRow = true;
			this.mainBar.Text = "Main menu";
			// 
			// btnAddLine
			// 
			this.btnAddLine.Caption = "ДДТД-г татах";
			this.btnAddLine.Id = 0;
			this.btnAddLine.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N);
			this.btnAddLine.Name = "barButtonItem1";
			this.btnAddLine.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.btnAddLine.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ButtonAdd_Click);
			// 
			// btnEditLine
			// 
			this.btnEditLine.Caption = "Засах";
			this.btnEditLine.Id = 1;
			this.btnEditLine.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F2);
			this.btnEditLine.Name = "barButtonItem2";
			this.btnEditLine.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.btnEditLine.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ButtonEdit_Click);
			// 
			// btnDeleteLine
			// 
			this.btnDeleteLine.Caption = "Устгах";
			this.btnDeleteLine.Id = 2;
			this.btnDeleteLine.Name = "barButtonItem3";
			this.btnDeleteLine.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.btnDeleteLine.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ButtonDelete_Click);
			// 
			// searchToggle
			// 
			this.searchToggle.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.searchToggle.Caption = "Хайлт";
			this.searchToggle.Edit = this.repositoryItemCheckSearch;
			this.searchToggle.EditValue = false;
			this.searchToggle.Id = 16;
			this.searchToggle.Name = "barEditItem7";
			this.searchToggle.EditValueChanged += new System.EventHandler(this.searchToggle_EditValueChanged);
			// 
			// repositoryItemCheckSearch
			// 
			this.repositoryItemCheckSearch.Appearance.BackColor = System.Drawing.SystemColors.Control;
			this.repositoryItemCheckSearch.Appearance.Options.UseBackColor = true;
			this.repositoryItemCheckSearch.AutoHeight = false;
			this.repositoryItemCheckSearch.Caption = "Хайлт";
			this.repositoryItemCheckSearch.Name = "repositoryItemCheckEdit5";
			// 
			// barDockTop
			// 
			this.barDockTop.CausesValidation = false;
			this.barDockTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockTop.Location = new System.Drawing.Point(0, 0);
			this.barDockTop.Size = new System.Drawing.Size(753, 22);
			// 
			// barDockBottom
			// 
			this.barDockBottom.CausesValidation = false;
			this.barDockBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockBottom.Location = new System.Drawing.Point(0, 263);
			this.barDockBottom.Size = new System.Drawing.Size(753, 0);
			// 
			// barDockLeft
			// 
			this.barDockLeft.CausesValidation = false;
			this.barDockLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockLeft.Location = new System.Drawing.Point(0, 22);
			this.barDockLeft.Size = new System.Drawing.Size(0, 241);
			// 
			// barDockRight
			// 
			this.barDockRight.CausesValidation = false;
			this.barDockRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockRight.Location = new System.Drawing.Point(753, 22);
			this.barDockRight.Size = new System.Drawing.Size(0, 241);
			// 
			// linesTab
			// 
			this.linesTab.Controls.Add(this.gcGridLines);
			this.linesTab.Controls.Add(this.barDockLeft);
			this.linesTab.Controls.Add(this.barDockRight);
			this.linesTab.Controls.Add(this.barDockBottom);
			this.linesTab.Controls.Add(this.barDockTop);
			this.linesTab.Name = "TphUnp";
			this.linesTab.Size = new System.Drawing.Size(753, 263);
			this.linesTab.Text = "Овог тусгамлууд";
			// 
			// gcGridLines
			// 
			this.gcGridLines.ContextMenuStrip = this.gridContextMenu;
			this.gcGridLines.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gcGridLines.Location = new System.Drawing.Point(0, 22);
			this.gcGridLines.MainView = this.gvGridLines;
			this.gcGridLines.MenuManager = this.barManager;
			this.gcGridLines.Name = "gcGridLines";
			this.gcGridLines.Size = new System.Drawing.Size(753, 241);
			this.gcGridLines.TabIndex = 13;
			this.gcGridLines.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvGridLines});
			this.gcGridLines.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gcGridLines_MouseDoubleClick);
			// 
			// gridContextMenu
			// 
			this.gridContextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.gridContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editMenuItem,
            this.deleteMenuItem});
			this.gridContextMenu.Name = "contextMenuStrip1";
			this.gridContextMenu.Size = new System.Drawing.Size(110, 48);
			// 
			// editMenuItem
			// 
			this.editMenuItem.Name = "барааToolStripMenuItem";
			this.editMenuItem.Size = new System.Drawing.Size(109, 22);
			this.editMenuItem.Text = "Засах";
			this.editMenuItem.Click += new System.EventHandler(this.editMenuItem_Click);
			// 
			// deleteMenuItem
			// 
			this.deleteMenuItem.Name = "идэвхтэйToolStripMenuItem";
			this.deleteMenuItem.Size = new System.Drawing.Size(109, 22);
			this.deleteMenuItem.Text = "Устгах";
			this.deleteMenuItem.Click += new System.EventHandler(this.deleteMenuItem_Click);
			// 
			// gvGridLines
			// 
			this.gvGridLines.Appearance.EvenRow.BackColor = System.Drawing.Color.AliceBlue;
			this.gvGridLines.Appearance.EvenRow.Options.UseBackColor = true;
			this.gvGridLines.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.bandMain,
            this.bandDiscount,
            this.bandResult,
            this.bandLeft,
            this.bandCalc,
            this.bandOther});
			this.gvGridLines.ColumnPanelRowHeight = 35;
			this.gvGridLines.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colBillNum,
            this.colAmount,
            this.colWarehouseName,
            this.colDinero,
            this.colConfirmedDate,
            this.colAmountDiscount,
            this.colTotalSum,
            this.colResultDiscount,
            this.colResultTotal,
            this.colLeft,
            this.colLeftChild,
            this.colNotes,
            this.colUserCode1,
            this.colUsmTotalSum,
            this.colShiljiltUsm,
            this.colShiljiltCommon,
            this.colTUsmTotalSum,
            this.colTShiljiltUsm,
            this.colTShiljiltCommon,
            this.colMglholtUsm,
            this.colTmglholtUsm,
            this.colSend,
            this.colConfirm});
			this.gvGridLines.GridControl = this.gcGridLines;
			this.gvGridLines.Name = "gridView1";
			this.gvGridLines.OptionsBehavior.Editable = false;
			this.gvGridLines.OptionsView.ColumnAutoWidth = false;
			this.gvGridLines.OptionsView.EnableAppearanceEvenRow = true;
			this.gvGridLines.OptionsView.ShowFooter = true;
			this.gvGridLines.OptionsView.ShowGroupPanel = false;
			// 
			// bandMain
			// 
			this.bandMain.Columns.Add(this.colBillNum);
			this.bandMain.Columns.Add(this.colAmount);
			this.bandMain.Columns.Add(this.colWarehouseName);
			this.bandMain.Columns.Add(this.colDinero);
			this.bandMain.Columns.Add(this.colConfirmedDate);
			this.bandMain.Name = "gridBand1";
			this.bandMain.VisibleIndex = 0;
			this.bandMain.Width = 405;
			// 
			// colBillNum
			// 
			this.colBillNum.AppearanceHeader.Options.UseTextOptions = true;
			this.colBillNum.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colBillNum.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colBillNum.Caption = "ДДТД";
			this.colBillNum.FieldName = "pos_bill_num";
			this.colBillNum.Name = "bandedGridColumn8";
			this.colBillNum.OptionsColumn.AllowEdit = false;
			this.colBillNum.Visible = true;
			this.colBillNum.Width = 80;
			// 
			// colAmount
			// 
			this.colAmount.AppearanceHeader.Options.UseTextOptions = true;
			this.colAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colAmount.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colAmount.Caption = "Үнэ";
			this.colAmount.FieldName = "Amount";
			this.colAmount.Name = "bandedGridColumn1";
			this.colAmount.OptionsColumn.AllowEdit = false;
			this.colAmount.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "ItemCount", "Х{0}")});
			this.colAmount.Visible = true;
			this.colAmount.Width = 100;
			// 
			// colWarehouseName
			// 
			this.colWarehouseName.AppearanceHeader.Options.UseTextOptions = true;
			this.colWarehouseName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colWarehouseName.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colWarehouseName.Caption = "Ашигласан газар";
			this.colWarehouseName.FieldName = "cWhareHouse_name";
			this.colWarehouseName.Name = "bandedGridColumn25";
			this.colWarehouseName.OptionsColumn.AllowEdit = false;
			this.colWarehouseName.Visible = true;
			this.colWarehouseName.Width = 100;
			// 
			// colDinero
			// 
			this.colDinero.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.colDinero.AppearanceCell.Options.UseBackColor = true;
			this.colDinero.AppearanceHeader.Options.UseTextOptions = true;
			this.colDinero.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colDinero.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colDinero.Caption = "Хөнгөлөлт";
			this.colDinero.DisplayFormat.FormatString = "{0:N0}";
			this.colDinero.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colDinero.FieldName = "Dinero";
			this.colDinero.Name = "bandedGridColumn3";
			this.colDinero.OptionsColumn.AllowEdit = false;
			this.colDinero.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Dinero", "{0:N0}")});
			this.colDinero.Visible = true;
			// 
			// colConfirmedDate
			// 
			this.colConfirmedDate.AppearanceHeader.Options.UseTextOptions = true;
			this.colConfirmedDate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colConfirmedDate.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colConfirmedDate.Caption = "Зөвшөөрсөн";
			this.colConfirmedDate.FieldName = "confirmed_date";
			this.colConfirmedDate.Name = "bandedGridColumn16";
			this.colConfirmedDate.OptionsColumn.AllowEdit = false;
			this.colConfirmedDate.Visible = true;
			this.colConfirmedDate.Width = 50;
			// 
			// bandDiscount
			// 
			this.bandDiscount.AppearanceHeader.Options.UseTextOptions = true;
			this.bandDiscount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.bandDiscount.Caption = "Ш-ны тооцоо /С/ ";
			this.bandDiscount.Columns.Add(this.colAmountDiscount);
			this.bandDiscount.Columns.Add(this.colTotalSum);
			this.bandDiscount.Name = "gridBand2";
			this.bandDiscount.VisibleIndex = 1;
			this.bandDiscount.Width = 200;
			// 
			// colAmountDiscount
			// 
			this.colAmountDiscount.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.colAmountDiscount.AppearanceCell.Options.UseBackColor = true;
			this.colAmountDiscount.AppearanceHeader.Options.UseTextOptions = true;
			this.colAmountDiscount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colAmountDiscount.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colAmountDiscount.Caption = "Ш-ны тооцоо /С/ ";
			this.colAmountDiscount.DisplayFormat.FormatString = "n0";
			this.colAmountDiscount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colAmountDiscount.FieldName = "AmountDiscount";
			this.colAmountDiscount.Name = "bandedGridColumn9";
			this.colAmountDiscount.OptionsColumn.AllowEdit = false;
			this.colAmountDiscount.Visible = true;
			this.colAmountDiscount.Width = 100;
			// 
			// colTotalSum
			// 
			this.colTotalSum.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.colTotalSum.AppearanceCell.Options.UseBackColor = true;
			this.colTotalSum.AppearanceHeader.Options.UseTextOptions = true;
			this.colTotalSum.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colTotalSum.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colTotalSum.Caption = "Хөнгөлөлт тооцоо";
			this.colTotalSum.DisplayFormat.FormatString = "n0";
			this.colTotalSum.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colTotalSum.FieldName = "TotalSum";
			this.colTotalSum.Name = "bandedGridColumn4";
			this.colTotalSum.OptionsColumn.AllowEdit = false;
			this.colTotalSum.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "TotalSum", "{0:n0}")});
			this.colTotalSum.Visible = true;
			this.colTotalSum.Width = 100;
			// 
			// bandResult
			// 
			this.bandResult.AppearanceHeader.Options.UseTextOptions = true;
			this.bandResult.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.bandResult.Caption = "Үр дүнгийн мэдээ /Р/";
			this.bandResult.Columns.Add(this.colResultDiscount);
			this.bandResult.Columns.Add(this.colResultTotal);
			this.bandResult.Name = "gridBand3";
			this.bandResult.VisibleIndex = 2;
			this.bandResult.Width = 200;
			// 
			// colResultDiscount
			// 
			this.colResultDiscount.AppearanceHeader.Options.UseTextOptions = true;
			this.colResultDiscount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colResultDiscount.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colResultDiscount.Caption = "Үр дүнгийн мэдээ /Р/";
			this.colResultDiscount.DisplayFormat.FormatString = "n0";
			this.colResultDiscount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colResultDiscount.FieldName = "results_AmountDiscount";
			this.colResultDiscount.Name = "bandedGridColumn13";
			this.colResultDiscount.OptionsColumn.AllowEdit = false;
			this.colResultDiscount.Visible = true;
			this.colResultDiscount.Width = 100;
			// 
			// colResultTotal
			// 
			this.colResultTotal.AppearanceHeader.Options.UseTextOptions = true;
			this.colResultTotal.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colResultTotal.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colResultTotal.Caption = "Хөнгөлөлт - Тооцоо";
			this.colResultTotal.DisplayFormat.FormatString = "n0";
			this.colResultTotal.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colResultTotal.FieldName = "COmsgNpck_date";
			this.colResultTotal.Name = "bandedGridColumn14";
			this.colResultTotal.OptionsColumn.AllowEdit = false;
			this.colResultTotal.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "COmsgNpck_date", "{0:n0}")});
			this.colResultTotal.Visible = true;
			this.colResultTotal.Width = 100;
			// 
			// bandLeft
			// 
			this.bandLeft.AppearanceHeader.Options.UseTextOptions = true;
			this.bandLeft.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.bandLeft.Caption = "Үлдэгдэл тооцоо";
			this.bandLeft.Columns.Add(this.colLeft);
			this.bandLeft.Columns.Add(this.colLeftChild);
			this.bandLeft.Name = "gridBand4";
			this.bandLeft.VisibleIndex = 3;
			this.bandLeft.Width = 110;
			// 
			// colLeft
			// 
			this.colLeft.AppearanceHeader.Options.UseTextOptions = true;
			this.colLeft.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colLeft.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colLeft.Caption = "Үлдэгдэл тооцоо";
			this.colLeft.DisplayFormat.FormatString = "n0";
			this.colLeft.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colLeft.FieldName = "Leftda";
			this.colLeft.Name = "bandedGridColumn18";
			this.colLeft.OptionsColumn.AllowEdit = false;
			this.colLeft.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Leftda", "{0:n0}")});
			this.colLeft.Visible = true;
			this.colLeft.Width = 70;
			// 
			// colLeftChild
			// 
			this.colLeftChild.AppearanceHeader.Options.UseTextOptions = true;
			this.colLeftChild.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colLeftChild.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colLeftChild.Caption = "хүүхдийн д/т";
			this.colLeftChild.DisplayFormat.FormatString = "#,##0";
			this.colLeftChild.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colLeftChild.FieldName = "LeftdaChild";
			this.colLeftChild.Name = "bandedGridColumn11";
			this.colLeftChild.OptionsColumn.AllowEdit = false;
			this.colLeftChild.Visible = true;
			this.colLeftChild.Width = 40;
			// 
			// bandCalc
			// 
			this.bandCalc.AppearanceHeader.Options.UseTextOptions = true;
			this.bandCalc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.bandCalc.Caption = "Тооцоо /ҮСМ - суурь мэдээ/";
			this.bandCalc.Columns.Add(this.colUsmTotalSum);
			this.bandCalc.Columns.Add(this.colShiljiltUsm);
			this.bandCalc.Columns.Add(this.colShiljiltCommon);
			this.bandCalc.Columns.Add(this.colTUsmTotalSum);
			this.bandCalc.Columns.Add(this.colTShiljiltUsm);
			this.bandCalc.Columns.Add(this.colTShiljiltCommon);
			this.bandCalc.Columns.Add(this.colMglholtUsm);
			this.bandCalc.Columns.Add(this.colTmglholtUsm);
			this.bandCalc.Columns.Add(this.colSend);
			this.bandCalc.Columns.Add(this.colConfirm);
			this.bandCalc.Name = "gridBand5";
			this.bandCalc.VisibleIndex = 4;
			this.bandCalc.Width = 800;
			// 
			// colUsmTotalSum
			// 
			this.colUsmTotalSum.AppearanceHeader.Options.UseTextOptions = true;
			this.colUsmTotalSum.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colUsmTotalSum.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colUsmTotalSum.Caption = "UsmTotalSum";
			this.colUsmTotalSum.FieldName = "UsmTotalSum";
			this.colUsmTotalSum.Name = "bandedGridColumn17";
			this.colUsmTotalSum.Visible = true;
			this.colUsmTotalSum.Width = 80;
			// 
			// colShiljiltUsm
			// 
			this.colShiljiltUsm.AppearanceHeader.Options.UseTextOptions = true;
			this.colShiljiltUsm.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colShiljiltUsm.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colShiljiltUsm.Caption = "ShiljiltUsm";
			this.colShiljiltUsm.FieldName = "ShiljiltUsm";
			this.colShiljiltUsm.Name = "bandedGridColumn15";
			this.colShiljiltUsm.Visible = true;
			this.colShiljiltUsm.Width = 80;
			// 
			// colShiljiltCommon
			// 
			this.colShiljiltCommon.AppearanceHeader.Options.UseTextOptions = true;
			this.colShiljiltCommon.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colShiljiltCommon.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colShiljiltCommon.Caption = "ShiljiltCommon";
			this.colShiljiltCommon.FieldName = "ShiljiltCommon";
			this.colShiljiltCommon.Name = "bandedGridColumn32";
			this.colShiljiltCommon.Visible = true;
			this.colShiljiltCommon.Width = 80;
			// 
			// colTUsmTotalSum
			// 
			this.colTUsmTotalSum.AppearanceHeader.Options.UseTextOptions = true;
			this.colTUsmTotalSum.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colTUsmTotalSum.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colTUsmTotalSum.Caption = "tUsmTotalSum";
			this.colTUsmTotalSum.FieldName = "tUsmTotalSum";
			this.colTUsmTotalSum.Name = "bandedGridColumn33";
			this.colTUsmTotalSum.Visible = true;
			this.colTUsmTotalSum.Width = 80;
			// 
			// colTShiljiltUsm
			// 
			this.colTShiljiltUsm.AppearanceHeader.Options.UseTextOptions = true;
			this.colTShiljiltUsm.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colTShiljiltUsm.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colTShiljiltUsm.Caption = "TShiljiltUsm";
			this.colTShiljiltUsm.FieldName = "TShiljiltUsm";
			this.colTShiljiltUsm.Name = "bandedGridColumn34";
			this.colTShiljiltUsm.Visible = true;
			this.colTShiljiltUsm.Width = 80;
			// 
			// colTShiljiltCommon
			// 
			this.colTShiljiltCommon.AppearanceHeader.Options.UseTextOptions = true;
			this.colTShiljiltCommon.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colTShiljiltCommon.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colTShiljiltCommon.Caption = "TShiljiltCommon";
			this.colTShiljiltCommon.FieldName = "TShiljiltCommon";
			this.colTShiljiltCommon.Name = "bandedGridColumn19";
			this.colTShiljiltCommon.Visible = true;
			this.colTShiljiltCommon.Width = 80;
			// 
			// colMglholtUsm
			// 
			this.colMglholtUsm.AppearanceHeader.Options.UseTextOptions = true;
			this.colMglholtUsm.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colMglholtUsm.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colMglholtUsm.Caption = "MglholtUsm";
			this.colMglholtUsm.FieldName = "MglholtUsm";
			this.colMglholtUsm.Name = "bandedGridColumn5";
			this.colMglholtUsm.Visible = true;
			this.colMglholtUsm.Width = 80;
			// 
			// colTmglholtUsm
			// 
			this.colTmglholtUsm.AppearanceHeader.Options.UseTextOptions = true;
			this.colTmglholtUsm.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colTmglholtUsm.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colTmglholtUsm.Caption = "TmglholtUsm";
			this.colTmglholtUsm.FieldName = "TmglholtUsm";
			this.colTmglholtUsm.Name = "bandedGridColumn7";
			this.colTmglholtUsm.Visible = true;
			this.colTmglholtUsm.Width = 80;
			// 
			// colSend
			// 
			this.colSend.AppearanceHeader.Options.UseTextOptions = true;
			this.colSend.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colSend.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colSend.Caption = "Send";
			this.colSend.FieldName = "Send";
			this.colSend.Name = "bandedGridColumn24";
			this.colSend.Visible = true;
			this.colSend.Width = 80;
			// 
			// colConfirm
			// 
			this.colConfirm.AppearanceHeader.Options.UseTextOptions = true;
			this.colConfirm.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colConfirm.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colConfirm.Caption = "Confirm";
			this.colConfirm.FieldName = "Confirm";
			this.colConfirm.Name = "bandedGridColumn26";
			this.colConfirm.Visible = true;
			this.colConfirm.Width = 80;
			// 
			// bandOther
			// 
			this.bandOther.AppearanceHeader.Options.UseTextOptions = true;
			this.bandOther.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.bandOther.Columns.Add(this.colNotes);
			this.bandOther.Columns.Add(this.colUserCode1);
			this.bandOther.Name = "gridBand6";
			this.bandOther.VisibleIndex = 5;
			this.bandOther.Width = 250;
			// 
			// colNotes
			// 
			this.colNotes.AppearanceHeader.Options.UseTextOptions = true;
			this.colNotes.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colNotes.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colNotes.Caption = "Барилга";
			this.colNotes.FieldName = "Notes";
			this.colNotes.Name = "bandedGridColumn30";
			this.colNotes.OptionsColumn.AllowEdit = false;
			this.colNotes.Visible = true;
			this.colNotes.Width = 150;
			// 
			// colUserCode1
			// 
			this.colUserCode1.AppearanceHeader.Options.UseTextOptions = true;
			this.colUserCode1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colUserCode1.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colUserCode1.Caption = "Хэрэглэгч";
			this.colUserCode1.FieldName = "user_code1";
			this.colUserCode1.Name = "bandedGridColumn31";
			this.colUserCode1.OptionsColumn.AllowEdit = false;
			this.colUserCode1.Visible = true;
			this.colUserCode1.Width = 100;
			// 
			// btnAddFile
			// 
			this.btnAddFile.Caption = "Файл нэмэх";
			this.btnAddFile.Id = 10;
			this.btnAddFile.Name = "barButtonItem10";
			// 
			// btnChange
			// 
			this.btnChange.Caption = "Өөрчлөх";
			this.btnChange.Id = 12;
			this.btnChange.Name = "Өөрчлөх";
			// 
			// repositoryItemComboBox1
			// 
			this.repositoryItemComboBox1.AutoHeight = false;
			this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemComboBox1.Items.AddRange(new object[] {
            "Заабл",
            "Утах"});
			this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
			this.repositoryItemComboBox1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			// 
			// summaryPanel
			// 
			this.summaryPanel.Controls.Add(this.calcCashOut);
			this.summaryPanel.Controls.Add(this.lblCashOut);
			this.summaryPanel.Controls.Add(this.btnCopyCredit);
			this.summaryPanel.Controls.Add(this.lblEndDate);
			this.summaryPanel.Controls.Add(this.btnCopyPartner);
			this.summaryPanel.Controls.Add(this.deDateEndAU);
			this.summaryPanel.Controls.Add(this.lblVatDate);
			this.summaryPanel.Controls.Add(this.txtNotes);
			this.summaryPanel.Controls.Add(this.deDateVATwriten);
			this.summaryPanel.Controls.Add(this.lblNotes);
			this.summaryPanel.Controls.Add(this.calcCredit);
			this.summaryPanel.Controls.Add(this.chHasVAT);
			this.summaryPanel.Controls.Add(this.lblTotal);
			this.summaryPanel.Controls.Add(this.lblCredit);
			this.summaryPanel.Controls.Add(this.calcTotal);
			this.summaryPanel.Controls.Add(this.calcBalance);
			this.summaryPanel.Controls.Add(this.lblBalance);
			this.summaryPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.summaryPanel.Location = new System.Drawing.Point(0, 374);
			this.summaryPanel.Name = "panel2";
			this.summaryPanel.Size = new System.Drawing.Size(759, 106);
			this.summaryPanel.TabIndex = 18;
			// 
			// btnCopyCredit
			// 
			this.btnCopyCredit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			this.btnCopyCredit.Location = new System.Drawing.Point(384, 52);
			this.btnCopyCredit.Name = "simpleButton3";
			this.btnCopyCredit.Size = new System.Drawing.Size(23, 20);
			this.btnCopyCredit.TabIndex = 90;
			this.btnCopyCredit.ToolTip = "Мөнгө хуулах";
			this.btnCopyCredit.Click += new System.EventHandler(this.btnCopyCredit_Click);
			// 
			// lblEndDate
			// 
			this.lblEndDate.Location = new System.Drawing.Point(186, 55);
			this.lblEndDate.Name = "labelControl14";
			this.lblEndDate.Size = new System.Drawing.Size(94, 13);
			this.lblEndDate.TabIndex = 81;
			this.lblEndDate.Text = "Зээлээ шилжүүлэх";
			// 
			// btnCopyPartner
			// 
			this.btnCopyPartner.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			this.btnCopyPartner.Location = new System.Drawing.Point(384, 30);
			this.btnCopyPartner.Name = "simpleButton2";
			this.btnCopyPartner.Size = new System.Drawing.Size(23, 20);
			this.btnCopyPartner.TabIndex = 89;
			this.btnCopyPartner.ToolTip = "Харилцагч хуулах";
			this.btnCopyPartner.Click += new System.EventHandler(this.btnCopyPartner_Click);
			// 
			// deDateEndAU
			// 
			this.deDateEndAU.EditValue = null;
			this.deDateEndAU.Location = new System.Drawing.Point(286, 52);
			this.deDateEndAU.MenuManager = this.barManager;
			this.deDateEndAU.Name = "deDateEndAU";
			this.deDateEndAU.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.deDateEndAU.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.deDateEndAU.Properties.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
			this.deDateEndAU.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.deDateEndAU.Properties.EditFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
			this.deDateEndAU.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.deDateEndAU.Properties.Mask.EditMask = "\\d{4}-\\d{2}-\\d{2} \\d{2}:\\d{2}:\\d{2}";
			this.deDateEndAU.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			this.deDateEndAU.Size = new System.Drawing.Size(96, 20);
			this.deDateEndAU.TabIndex = 5;
			// 
			// lblVatDate
			// 
			this.lblVatDate.Location = new System.Drawing.Point(192, 33);
			this.lblVatDate.Name = "labelControl23";
			this.lblVatDate.Size = new System.Drawing.Size(91, 13);
			this.lblVatDate.TabIndex = 85;
			this.lblVatDate.Text = "Нэхэмжлэхийн огноо";
			// 
			// txtNotes
			// 
			this.txtNotes.EditValue = "";
			this.txtNotes.Location = new System.Drawing.Point(487, 8);
			this.txtNotes.Name = "textBoxIndicatorName1";
			this.txtNotes.Size = new System.Drawing.Size(259, 63);
			this.txtNotes.TabIndex = 6;
			// 
			// deDateVATwriten
			// 
			this.deDateVATwriten.EditValue = null;
			this.deDateVATwriten.Location = new System.Drawing.Point(286, 30);
			this.deDateVATwriten.MenuManager = this.barManager;
			this.deDateVATwriten.Name = "deDateVATwriten";
			this.deDateVATwriten.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			this.deDateVATwriten.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.deDateVATwriten.Properties.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm";
			this.deDateVATwriten.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.deDateVATwriten.Properties.EditFormat.FormatString = "yyyy-MM-dd HH:mm";
			this.deDateVATwriten.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.deDateVATwriten.Properties.Mask.EditMask = "\\d{4}-\\d{2}-\\d{2} \\d{2}:\\d{2}";
			this.deDateVATwriten.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			this.deDateVATwriten.Size = new System.Drawing.Size(96, 20);
			this.deDateVATwriten.TabIndex = 3;
			this.deDateVATwriten.ToolTip = "ҮСМ дундаж бол Шилжилтийн огноо" +
    " ҮСМ энгийн бол Эцсийн огноо";
			this.deDateVATwriten.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.deDateVATwriten_ButtonClick);
			// 
			// lblNotes
			// 
			this.lblNotes.Location = new System.Drawing.Point(423, 11);
			this.lblNotes.Name = "labelControl12";
			this.lblNotes.Size = new System.Drawing.Size(58, 13);
			this.lblNotes.TabIndex = 5;
			this.lblNotes.Text = "Тэмдэглэл - 1";
			// 
			// calcCredit
			// 
			this.calcCredit.Location = new System.Drawing.Point(89, 52);
			this.calcCredit.Name = "numTextBox20";
			this.calcCredit.Properties.DisplayFormat.FormatString = "n0";
			this.calcCredit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.calcCredit.Properties.EditFormat.FormatString = "n0";
			this.calcCredit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.calcCredit.Properties.Mask.EditMask = "n0";
			this.calcCredit.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.calcCredit.Properties.NullText = "0";
			this.calcCredit.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
			this.calcCredit.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.calcCredit.Size = new System.Drawing.Size(91, 20);
			this.calcCredit.TabIndex = 1;
			this.calcCredit.EditValueChanged += new System.EventHandler(this.calcCredit_EditValueChanged);
			// 
			// chHasVAT
			// 
			this.chHasVAT.Location = new System.Drawing.Point(236, 8);
			this.chHasVAT.MenuManager = this.barManager;
			this.chHasVAT.Name = "checkEdit2";
			this.chHasVAT.Properties.Caption = "ҮСМ-тэй";
			this.chHasVAT.Size = new System.Drawing.Size(171, 19);
			this.chHasVAT.TabIndex = 80;
			this.chHasVAT.CheckedChanged += new System.EventHandler(this.chHasVAT_CheckedChanged);
			// 
			// lblTotal
			// 
			this.lblTotal.Location = new System.Drawing.Point(30, 11);
			this.lblTotal.Name = "labelControl15";
			this.lblTotal.Size = new System.Drawing.Size(53, 13);
			this.lblTotal.TabIndex = 71;
			this.lblTotal.Text = "Дүнгээ илэрүү";
			// 
			// lblCredit
			// 
			this.lblCredit.Location = new System.Drawing.Point(20, 55);
			this.lblCredit.Name = "labelControl2";
			this.lblCredit.Size = new System.Drawing.Size(63, 13);
			this.lblCredit.TabIndex = 67;
			this.lblCredit.Text = "Cash шилжүүлэгч";
			// 
			// calcTotal
			// 
			this.calcTotal.Location = new System.Drawing.Point(89, 8);
			this.calcTotal.Name = "numCashAmount";
			this.calcTotal.Properties.DisplayFormat.FormatString = "n0";
			this.calcTotal.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.calcTotal.Properties.EditFormat.FormatString = "n0";
			this.calcTotal.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.calcTotal.Properties.Mask.EditMask = "n0";
			this.calcTotal.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.calcTotal.Properties.NullText = "0";
			this.calcTotal.Properties.ReadOnly = true;
			this.calcTotal.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
			this.calcTotal.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.calcTotal.Size = new System.Drawing.Size(91, 20);
			this.calcTotal.TabIndex = 70;
			this.calcTotal.TabStop = false;
			this.calcTotal.EditValueChanged += new System.EventHandler(this.calcTotal_EditValueChanged);
			// 
			// calcBalance
			// 
			this.calcBalance.Location = new System.Drawing.Point(89, 74);
			this.calcBalance.Name = "numTextBox21";
			this.calcBalance.Properties.DisplayFormat.FormatString = "n0";
			this.calcBalance.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.calcBalance.Properties.EditFormat.FormatString = "n0";
			this.calcBalance.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.calcBalance.Properties.Mask.EditMask = "n0";
			this.calcBalance.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.calcBalance.Properties.NullText = "0";
			this.calcBalance.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
			this.calcBalance.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.calcBalance.Size = new System.Drawing.Size(91, 20);
			this.calcBalance.TabIndex = 2;
			this.calcBalance.EditValueChanged += new System.EventHandler(this.calcBalance_EditValueChanged);
			// 
			// lblBalance
			// 
			this.lblBalance.Location = new System.Drawing.Point(17, 77);
			this.lblBalance.Name = "labelControl4";
			this.lblBalance.Size = new System.Drawing.Size(66, 13);
			this.lblBalance.TabIndex = 69;
			this.lblBalance.Text = "Дүнгээс шилжих";
			// 
			// deDate
			// 
			this.deDate.EditValue = null;
			this.deDate.Location = new System.Drawing.Point(113, 10);
			this.deDate.MenuManager = this.barManager;
			this.deDate.Name = "deDate";
			this.deDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.deDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.deDate.Properties.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm";
			this.deDate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.deDate.Properties.EditFormat.FormatString = "yyyy-MM-dd HH:mm";
			this.deDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.deDate.Properties.Mask.EditMask = "\\d{4}-\\d{2}-\\d{2} \\d{2}:\\d{2}";
			this.deDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			this.deDate.Size = new System.Drawing.Size(131, 20);
			this.deDate.TabIndex = 0;
			// 
			// luePartner
			// 
			this.luePartner.Location = new System.Drawing.Point(113, 54);
			this.luePartner.MenuManager = this.barManager;
			this.luePartner.Name = "lushPartnerID";
			this.luePartner.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			this.luePartner.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("cPartner_name", 150, "Нэр"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Email", 100, "Цахим шуудан дансны нэр"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("cPartner_code", 100, "Харилцагчийн код")});
			this.luePartner.Properties.DisplayMember = "cPartner_name";
			this.luePartner.Properties.NullText = "";
			this.luePartner.Properties.PopupWidth = 350;
			this.luePartner.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
			this.luePartner.Properties.ValueMember = "id";
			this.luePartner.Size = new System.Drawing.Size(203, 20);
			this.luePartner.TabIndex = 2;
			this.luePartner.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.luePartner_ButtonClick);
			// 
			// txtNumber
			// 
			this.txtNumber.Location = new System.Drawing.Point(246, 10);
			this.txtNumber.MenuManager = this.barManager;
			this.txtNumber.Name = "textEdit4";
			this.txtNumber.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.txtNumber.Properties.Appearance.Options.UseFont = true;
			this.txtNumber.Properties.ReadOnly = true;
			this.txtNumber.Size = new System.Drawing.Size(70, 20);
			this.txtNumber.TabIndex = 0;
			// 
			// lblPartner
			// 
			this.lblPartner.Location = new System.Drawing.Point(47, 57);
			this.lblPartner.Name = "labelControl11";
			this.lblPartner.Size = new System.Drawing.Size(60, 13);
			this.lblPartner.TabIndex = 28;
			this.lblPartner.Text = "Харилцагч";
			// 
			// lblWarehouse
			// 
			this.lblWarehouse.Location = new System.Drawing.Point(65, 35);
			this.lblWarehouse.Name = "labelControl10";
			this.lblWarehouse.Size = new System.Drawing.Size(42, 13);
			this.lblWarehouse.TabIndex = 30;
			this.lblWarehouse.Text = "Агуулах";
			// 
			// WarehouseSelector
			// 
			this.WarehouseSelector._choosed_id = -1;
			this.WarehouseSelector._moduleName = "";
			this.WarehouseSelector._sSQL = "";
			this.WarehouseSelector._sViewValue = "";
			this.WarehouseSelector._user_id = -1;
			this.WarehouseSelector.IsForBarcode = false;
			this.WarehouseSelector.Location = new System.Drawing.Point(113, 32);
			this.WarehouseSelector.MenuManager = this.barManager;
			this.WarehouseSelector.Name = "lushWhField";
			this.WarehouseSelector.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			this.WarehouseSelector.Properties.NullText = "";
			this.WarehouseSelector.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
			this.WarehouseSelector.Properties.ShowHeader = false;
			this.WarehouseSelector.Size = new System.Drawing.Size(203, 20);
			this.WarehouseSelector.TabIndex = 1;
			this.WarehouseSelector.EditValueChanged += new System.EventHandler(this.WarehouseSelector_EditValueChanged);
			// 
			// lblDate
			// 
			this.lblDate.Location = new System.Drawing.Point(12, 13);
			this.lblDate.Name = "lblMonthlyYH9";
			this.lblDate.Size = new System.Drawing.Size(95, 13);
			this.lblDate.TabIndex = 8;
			this.lblDate.Text = "Гүйлгээний огноо *";
			// 
			// tabControl
			// 
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 83);
			this.tabControl.Name = "xtraTabControl1";
			this.tabControl.SelectedTabPage = this.linesTab;
			this.tabControl.Size = new System.Drawing.Size(759, 291);
			this.tabControl.TabIndex = 81;
			this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.linesTab,
            this.accountingTab});
			// 
			// accountingTab
			// 
			this.accountingTab.Controls.Add(this.gcAccMoveLines);
			this.accountingTab.Controls.Add(this.accountingButtonPanel);
			this.accountingTab.Name = "xtraTabPage3";
			this.accountingTab.Size = new System.Drawing.Size(753, 290);
			this.accountingTab.Text = "Дэлгэрэнгүй";
			// 
			// gcAccMoveLines
			// 
			this.gcAccMoveLines.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gcAccMoveLines.Location = new System.Drawing.Point(0, 0);
			this.gcAccMoveLines.MainView = this.gvAccMoveLines;
			this.gcAccMoveLines.MenuManager = this.barManager;
			this.gcAccMoveLines.Name = "gridControl3";
			this.gcAccMoveLines.Size = new System.Drawing.Size(753, 254);
			this.gcAccMoveLines.TabIndex = 64;
			this.gcAccMoveLines.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvAccMoveLines});
			// 
			// gvAccMoveLines
			// 
			this.gvAccMoveLines.Appearance.OddRow.BackColor = System.Drawing.Color.AliceBlue;
			this.gvAccMoveLines.Appearance.OddRow.Options.UseBackColor = true;
			this.gvAccMoveLines.ColumnPanelRowHeight = 35;
			this.gvAccMoveLines.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colGoodCode,
            this.colGoodName,
            this.colUPC,
            this.colQty,
            this.colCost});
			this.gvAccMoveLines.GridControl = this.gcAccMoveLines;
			this.gvAccMoveLines.Name = "gridView3";
			this.gvAccMoveLines.OptionsBehavior.Editable = false;
			this.gvAccMoveLines.OptionsLayout.Columns.StoreAllOptions = true;
			this.gvAccMoveLines.OptionsLayout.Columns.StoreAppearance = true;
			this.gvAccMoveLines.OptionsLayout.StoreAllOptions = true;
			this.gvAccMoveLines.OptionsLayout.StoreAppearance = true;
			this.gvAccMoveLines.OptionsMenu.EnableColumnMenu = false;
			this.gvAccMoveLines.OptionsMenu.EnableFooterMenu = false;
			this.gvAccMoveLines.OptionsMenu.EnableGroupPanelMenu = false;
			this.gvAccMoveLines.OptionsSelection.MultiSelect = true;
			this.gvAccMoveLines.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
			this.gvAccMoveLines.OptionsView.AnimationType = DevExpress.XtraGrid.Views.Base.GridAnimationType.AnimateAllContent;
			this.gvAccMoveLines.OptionsView.ColumnAutoWidth = false;
			this.gvAccMoveLines.OptionsView.EnableAppearanceOddRow = true;
			this.gvAccMoveLines.OptionsView.ShowFooter = true;
			this.gvAccMoveLines.OptionsView.ShowGroupPanel = false;
			// 
			// colGoodCode
			// 
			this.colGoodCode.AppearanceHeader.Options.UseTextOptions = true;
			this.colGoodCode.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colGoodCode.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colGoodCode.Caption = "Код";
			this.colGoodCode.FieldName = "acc_code";
			this.colGoodCode.Name = "colQty";
			this.colGoodCode.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.colGoodCode.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "good_code", "N={0:n0}", "")});
			this.colGoodCode.Visible = true;
			this.colGoodCode.VisibleIndex = 0;
			this.colGoodCode.Width = 60;
			// 
			// colGoodName
			// 
			this.colGoodName.AppearanceHeader.Options.UseTextOptions = true;
			this.colGoodName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colGoodName.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colGoodName.Caption = "Бүтээгдэхүүн";
			this.colGoodName.FieldName = "acc_name";
			this.colGoodName.Name = "colPrice";
			this.colGoodName.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.colGoodName.Visible = true;
			this.colGoodName.VisibleIndex = 1;
			this.colGoodName.Width = 300;
			// 
			// colUPC
			// 
			this.colUPC.AppearanceHeader.Options.UseTextOptions = true;
			this.colUPC.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colUPC.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colUPC.Caption = "UPC код";
			this.colUPC.FieldName = "UPC";
			this.colUPC.Name = "gridColumn11";
			this.colUPC.Visible = true;
			this.colUPC.VisibleIndex = 2;
			this.colUPC.Width = 150;
			// 
			// colQty
			// 
			this.colQty.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.colQty.AppearanceCell.Options.UseBackColor = true;
			this.colQty.AppearanceHeader.Options.UseTextOptions = true;
			this.colQty.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colQty.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colQty.Caption = "Тоо /DHR/";
			this.colQty.DisplayFormat.FormatString = "n2";
			this.colQty.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this.colQty.FieldName = "Qty";
			this.colQty.Name = "gridColumn5";
			this.colQty.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.colQty.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Qty", "{0:n0}", "")});
			this.colQty.Visible = true;
			this.colQty.VisibleIndex = 3;
			this.colQty.Width = 100;
			// 
			// colCost
			// 
			this.colCost.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.colCost.AppearanceCell.Options.UseBackColor = true;
			this.colCost.AppearanceHeader.Options.UseTextOptions = true;
			this.colCost.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colCost.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colCost.Caption = "Өртөг /CA/";
			this.colCost.DisplayFormat.FormatString = "n2";
			this.colCost.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this.colCost.FieldName = "Amount";
			this.colCost.Name = "gridColumn9";
			this.colCost.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.colCost.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Cost", "{0:n0}", "")});
			this.colCost.Visible = true;
			this.colCost.VisibleIndex = 4;
			this.colCost.Width = 100;
			// 
			// accountingButtonPanel
			// 
			this.accountingButtonPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.accountingButtonPanel.Controls.Add(this.btnPostAccounting);
			this.accountingButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.accountingButtonPanel.Location = new System.Drawing.Point(0, 254);
			this.accountingButtonPanel.Name = "panelControl16";
			this.accountingButtonPanel.Size = new System.Drawing.Size(753, 36);
			this.accountingButtonPanel.TabIndex = 65;
			// 
			// btnPostAccounting
			// 
			this.btnPostAccounting.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton10.Image")));
			this.btnPostAccounting.Location = new System.Drawing.Point(7, 6);
			this.btnPostAccounting.Name = "simpleButton10";
			this.btnPostAccounting.Size = new System.Drawing.Size(174, 23);
			this.btnPostAccounting.TabIndex = 51;
			this.btnPostAccounting.Text = "Харилцагч өөрчлөх хэргийг үүсгэх";
			this.btnPostAccounting.Click += new System.EventHandler(this.btnPostAccounting_Click);
			// 
			// headerPanel
			// 
			this.headerPanel.Controls.Add(this.lblUser);
			this.headerPanel.Controls.Add(this.txtUser);
			this.headerPanel.Controls.Add(this.lblCashier);
			this.headerPanel.Controls.Add(this.btnReturnVat);
			this.headerPanel.Controls.Add(this.btnLoadBill);
			this.headerPanel.Controls.Add(this.lblBillInfo);
			this.headerPanel.Controls.Add(this.txtCashier);
			this.headerPanel.Controls.Add(this.txtNumber);
			this.headerPanel.Controls.Add(this.lblDate);
			this.headerPanel.Controls.Add(this.WarehouseSelector);
			this.headerPanel.Controls.Add(this.deDate);
			this.headerPanel.Controls.Add(this.lblWarehouse);
			this.headerPanel.Controls.Add(this.lblPartner);
			this.headerPanel.Controls.Add(this.luePartner);
			this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.headerPanel.Location = new System.Drawing.Point(0, 0);
			this.headerPanel.Name = "panel1";
			this.headerPanel.Size = new System.Drawing.Size(759, 83);
			this.headerPanel.TabIndex = 0;
			// 
			// lblUser
			// 
			this.lblUser.Location = new System.Drawing.Point(344, 35);
			this.lblUser.Name = "labelControl16";
			this.lblUser.Size = new System.Drawing.Size(59, 13);
			this.lblUser.TabIndex = 96;
			this.lblUser.Text = "Ашиглалт ДДД";
			// 
			// txtUser
			// 
			this.txtUser.Location = new System.Drawing.Point(409, 32);
			this.txtUser.MenuManager = this.barManager;
			this.txtUser.Name = "textBoxBilliingNo2";
			this.txtUser.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtUser.Properties.AppearanceReadOnly.Options.UseBackColor = true;
			this.txtUser.Properties.ReadOnly = true;
			this.txtUser.Size = new System.Drawing.Size(172, 20);
			this.txtUser.TabIndex = 95;
			// 
			// lblCashier
			// 
			this.lblCashier.Location = new System.Drawing.Point(366, 57);
			this.lblCashier.Name = "labelControl17";
			this.lblCashier.Size = new System.Drawing.Size(37, 13);
			this.lblCashier.TabIndex = 94;
			this.lblCashier.Text = "Кассчин";
			// 
			// btnReturnVat
			// 
			this.btnReturnVat.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.btnReturnVat.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.btnReturnVat.Appearance.Options.UseBackColor = true;
			this.btnReturnVat.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			this.btnReturnVat.Location = new System.Drawing.Point(583, 54);
			this.btnReturnVat.Name = "simpleButton6";
			this.btnReturnVat.Size = new System.Drawing.Size(80, 20);
			this.btnReturnVat.TabIndex = 93;
			this.btnReturnVat.Text = "Чанарын бод";
			this.btnReturnVat.ToolTip = "Гараар ҮСМ-ийн чанарын бодлогын программын тулаарx хэвлээж оруулсан хэсгийг нөхн" +
    " оруулна";
			this.btnReturnVat.Click += new System.EventHandler(this.btnReturnVat_Click);
			// 
			// btnLoadBill
			// 
			this.btnLoadBill.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.btnLoadBill.Appearance.Options.UseBackColor = true;
			this.btnLoadBill.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			this.btnLoadBill.Location = new System.Drawing.Point(583, 32);
			this.btnLoadBill.Name = "simpleButton14";
			this.btnLoadBill.Size = new System.Drawing.Size(80, 20);
			this.btnLoadBill.TabIndex = 92;
			this.btnLoadBill.Text = "Дуут тооцоо";
			this.btnLoadBill.ToolTip = "http://10.0.1.105:9991/P0X/WebServices/HospScr - гаар өдрийн дуут тооцоо авч хэлб" +
    "эр үүсгэнэ";
			this.btnLoadBill.Click += new System.EventHandler(this.btnLoadBill_Click);
			// 
			// lblBillInfo
			// 
			this.lblBillInfo.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.lblBillInfo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lblBillInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblBillInfo.Location = new System.Drawing.Point(344, 13);
			this.lblBillInfo.Name = "labelControl25";
			this.lblBillInfo.Size = new System.Drawing.Size(319, 13);
			this.lblBillInfo.TabIndex = 91;
			this.lblBillInfo.Text = "Тооцоо хаалтын файл (өөрчилж болохгүй)     /зөвхөн харагдана/";
			// 
			// txtCashier
			// 
			this.txtCashier.Location = new System.Drawing.Point(409, 54);
			this.txtCashier.MenuManager = this.barManager;
			this.txtCashier.Name = "textBoxBilliingNo3";
			this.txtCashier.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtCashier.Properties.AppearanceReadOnly.Options.UseBackColor = true;
			this.txtCashier.Properties.ReadOnly = true;
			this.txtCashier.Size = new System.Drawing.Size(172, 20);
			this.txtCashier.TabIndex = 3;
			// 
			// calcCashOut
			// 
			this.calcCashOut.Location = new System.Drawing.Point(89, 30);
			this.calcCashOut.Name = "numTextBox2";
			this.calcCashOut.Properties.DisplayFormat.FormatString = "n0";
			this.calcCashOut.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.calcCashOut.Properties.EditFormat.FormatString = "n0";
			this.calcCashOut.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.calcCashOut.Properties.Mask.EditMask = "n0";
			this.calcCashOut.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.calcCashOut.Properties.NullText = "0";
			this.calcCashOut.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
			this.calcCashOut.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.calcCashOut.Size = new System.Drawing.Size(91, 20);
			this.calcCashOut.TabIndex = 0;
			this.calcCashOut.EditValueChanged += new System.EventHandler(this.calcCashOut_EditValueChanged);
			// 
			// lblCashOut
			// 
			this.lblCashOut.Location = new System.Drawing.Point(33, 33);
			this.lblCashOut.Name = "labelControl19";
			this.lblCashOut.Size = new System.Drawing.Size(51, 13);
			this.lblCashOut.TabIndex = 94;
			this.lblCashOut.Text = "Бэлэн мөнгө";
			// 
			// Manage
			// 
			this.AcceptButton = this.btnSave;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(759, 520);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.summaryPanel);
			this.Controls.Add(this.headerPanel);
			this.Controls.Add(this.bottomPanel);
			this.Name = "Ашиглалт";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ашиглалт";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmManage_FormClosed);
			this.Load += new System.EventHandler(this.frmManage_Load);
			((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).EndInit();
			this.bottomPanel.ResumeLayout(false);
			this.bottomPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckSearch)).EndInit();
			this.linesTab.ResumeLayout(false);
			this.linesTab.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcGridLines)).EndInit();
			this.gridContextMenu.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gvGridLines)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
			this.summaryPanel.ResumeLayout(false);
			this.summaryPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.deDateEndAU.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.deDateEndAU.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNotes.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.deDateVATwriten.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.deDateVATwriten.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.calcCredit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chHasVAT.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.calcTotal.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.calcBalance.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.deDate.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.deDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.luePartner.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNumber.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.WarehouseSelector.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
			this.tabControl.ResumeLayout(false);
			this.accountingTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcAccMoveLines)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvAccMoveLines)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.accountingButtonPanel)).EndInit();
			this.accountingButtonPanel.ResumeLayout(false);
			this.headerPanel.ResumeLayout(false);
			this.headerPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtUser.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCashier.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.calcCashOut.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
