/*
 * Edits one header record of the th_Move_Butsaalt tables together with its lines, which are copied
 * in from an existing bill chosen by bill number. frmManage_Load takes the record id from
 * paramList, where none means a new record, fills the header controls, then loads lines,
 * accounting rows and grid captions. Until SaveHeader inserts the header, lines are tied only to
 * the current user and the day held in openedAt. Saving, confirming and unconfirming run
 * SaveHeader, ClearLines, UnlockAccountRows or RecalculateStock in an SqlTransaction on the shared
 * Conn, and confirming also posts accounting when DefaultSettings.is_OF_DB is set. The
 * is_confirmed setter, canEdit and canConfirm decide which buttons are enabled, while the cash,
 * credit and balance editors keep balance equal to total minus cash minus credit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using EBarimt_Staffs;
using PluginInterface;

namespace Pos_Move_Butsaalt
{
    public partial class Manage : FormPlugin
    {
        #region start
        /// <summary>
        /// Shared by every query on the form. Results land in named tables such as Partners, Table,
        /// LastDate, BillLines, calName, tMainTable and accMoveLineTable, and the grids and the
        /// partner lookup bind directly to those tables.
        /// </summary>
        public DataSet dataSet = new DataSet();
        /// <summary>
        /// Id of the header record as text, where empty means not yet saved. It comes from
        /// paramList[0] on load or from the SCOPE_IDENTITY returned by the insert in SaveHeader.
        /// Most branches in the form test it to choose between new-record and existing-record
        /// behaviour.
        /// </summary>
        public string full_id = String.Empty;
        /// <summary>
        /// Base name from which SQL names are built by concatenation. Headers are written to
        /// tMainTable + _Portal_u_RenvoVik, lines live in tMainTable + _Portal_u_1_u_RenvoVik, and
        /// tMainTable + "_id" is the key column. It is also the DataSet table name the line grid
        /// binds to.
        /// </summary>
        public string tMainTable = "th_Move_Butsaalt";
        #endregion
        #region user code

        /// <summary>
        /// Used only as the DataSet table name for the rows loaded by LoadAccMoveLine. The SQL
        /// there reads from a different table, so renaming this changes nothing in the database.
        /// </summary>
        private string accMoveLineTable = "f_ConsumeM_Portal_McState_Order_Pic_u_RenvoVik";
        /// <summary>
        /// Set from the is_can_edit column of the chosen warehouse row in
        /// WarehouseSelector_EditValueChanged and combined with isEditable in the enable and
        /// disable decisions. It keeps its previous value when that column is null.
        /// </summary>
        private bool canEdit = true; //is can edit
        /// <summary>
        /// Set from the selected warehouse's is_batlah column and combined with isBatlah to enable
        /// btnConfirm.
        /// </summary>
        private bool canConfirm = true; //is batlah

        /// <summary>
        /// Author of the loaded record, or UserID right after an insert. It is compared with UserID
        /// to refuse save, confirm, add and delete when is_can_repair_others is false. It stays -1
        /// when the stored column is null, which differs from UserID unless UserID is also -1.
        /// </summary>
        public int CreatedUserID = -1;

        /// <summary>
        /// Bill number the lines are copied from. It is loaded from bill_num, replaced by
        /// btnLoadBill_Click, and required by ValidateInput and ButtonAdd_Click; an empty value is
        /// saved as NULL.
        /// </summary>
        private string billNumber = String.Empty;

        /// <summary>
        /// True for a record opened without an id and not yet inserted, and SaveHeader clears it
        /// after a successful insert. ValidateInput and SaveHeader use it to put full_id back to
        /// empty after a failure.
        /// </summary>
        private bool isNewRecord;
        /// <summary>
        /// Time the form loaded. It serves as CreatedDate of a new header, as the day that ties
        /// unsaved draft lines to this session in every draft query, and as the reference passed to
        /// ReviseDateTime.
        /// </summary>
        private DateTime openedAt;
        /// <summary>
        /// Backing field of is_confirmed. Set it through the property so that the button states
        /// follow.
        /// </summary>
        private bool confirmedValue;
        /// <summary>
        /// Outcome flag for ConfirmProcess, UnconfirmProcess, PostAccounting and UnlockAccountRows.
        /// btnApply_Click clears it before ShowLoading and reads it afterwards, because those
        /// processes return nothing.
        /// </summary>
        private bool hasError;
        /// <summary>
        /// Guard shared by the credit and balance handlers, each of which assigns the other editor.
        /// While one handler is writing, the other skips its write-back, so balance is derived from
        /// credit or credit from balance but not both in one change.
        /// </summary>
        private bool isRecalcEnabled = true;

        #endregion
        #region form

        /// <summary>
        /// All controls and event wiring come from InitializeComponent. Data loading happens later,
        /// in frmManage_Load.
        /// </summary>
        public Manage()
        {
            InitializeComponent();
        }
        private IContainer components;
        private PanelControl bottomPanel;
        private SimpleButton btnCancel;
        private SimpleButton btnSave;
        private LabelControl lblStatus;
        private LabelControl lblNotes;
        private MemoEdit txtNotes;
        private LabelControl lblDate;
        private BarDockControl barDockBottom;
        private BarDockControl barDockLeft;
        private BarDockControl barDockTop;
        private BarManager barManager;
        private Bar mainBar;
        private BarButtonItem btnAddLine;
        private BarButtonItem btnEditLine;
        private BarButtonItem btnDeleteLine;
        private LabelControl lblWarehouse;
        private LabelControl lblPartner;
        private SimpleButton btnConfirm;
        private BarDockControl barDockRight;
        private TextEdit txtNumber;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colAmount;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colWarehouseName;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colDinero;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colConfirmedDate;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colAmountDiscount;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTotalSum;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colNotes;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUserCode1;
        private ContextMenuStrip gridContextMenu;
        private ToolStripMenuItem editMenuItem;
        private ToolStripMenuItem deleteMenuItem;
        public DevExpress.XtraGrid.GridControl gcGridLines;
        public DevExpress.XtraGrid.Views.BandedGrid.BandedGridView gvGridLines;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colResultDiscount;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colResultTotal;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLeft;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLeftChild;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colBillNum;
        private DevExpress.XtraEditors.LookUpEdit luePartner;
        public _btnEdit WarehouseSelector;
        public RepositoryItemComboBox repositoryItemComboBox1;
        private LabelControl lblTotal;
        /// <summary>
        /// Read-only sum of the TotalSum footer, set by LoadTable. Its change handler recomputes
        /// calcBalance.
        /// </summary>
        private CalcEdit calcTotal;
        private LabelControl lblBalance;
        /// <summary>
        /// Remaining amount, equal to calcTotal minus calcCashOut minus calcCredit. It is saved
        /// into the header's TotalSum column. A non-zero value unlocks deDateEndAU and can make a
        /// partner mandatory in ValidateInput.
        /// </summary>
        private CalcEdit calcBalance;
        private LabelControl lblCredit;
        /// <summary>
        /// Credit amount. Editing it recomputes calcBalance, and btnCopyCredit_Click adds the
        /// balance into it.
        /// </summary>
        private CalcEdit calcCredit;
        private BarButtonItem btnAddFile;
        public DevExpress.XtraEditors.DateEdit deDate;
        public DevExpress.XtraEditors.CheckEdit chHasVAT;
        private BarButtonItem btnChange;
        private DevExpress.XtraTab.XtraTabPage linesTab;
        private System.Windows.Forms.Panel summaryPanel;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage accountingTab;
        private System.Windows.Forms.Panel headerPanel;
        private DevExpress.XtraGrid.GridControl gcAccMoveLines;
        private DevExpress.XtraGrid.Views.Grid.GridView gvAccMoveLines;
        private DevExpress.XtraGrid.Columns.GridColumn colGoodCode;
        private DevExpress.XtraGrid.Columns.GridColumn colGoodName;
        private DevExpress.XtraGrid.Columns.GridColumn colQty;
        private DevExpress.XtraGrid.Columns.GridColumn colCost;
        private DevExpress.XtraEditors.PanelControl accountingButtonPanel;
        private SimpleButton btnPostAccounting;
        private LabelControl lblVatDate;
        public DevExpress.XtraEditors.DateEdit deDateVATwriten;
        private LabelControl lblEndDate;
        public DevExpress.XtraEditors.DateEdit deDateEndAU;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUsmTotalSum;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colShiljiltUsm;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colShiljiltCommon;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTUsmTotalSum;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTShiljiltUsm;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTShiljiltCommon;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colMglholtUsm;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTmglholtUsm;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colSend;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colConfirm;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandMain;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandDiscount;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandResult;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandLeft;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandCalc;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandOther;
        private SimpleButton btnCopyPartner;
        private SimpleButton btnCopyCredit;
        private LabelControl lblBillInfo;
        private TextEdit txtCashier;
        private SimpleButton btnLoadBill;
        private SimpleButton btnReturnVat;
        private DevExpress.XtraBars.BarEditItem searchToggle;
        private RepositoryItemCheckEdit repositoryItemCheckSearch;
        private LabelControl lblUser;
        private TextEdit txtUser;
        private LabelControl lblCashier;
        private DevExpress.XtraGrid.Columns.GridColumn colUPC;
        /// <summary>
        /// Cash amount, saved as CashAmount. Editing it recomputes calcBalance.
        /// </summary>
        private CalcEdit calcCashOut;
        private LabelControl lblCashOut;
        /// <summary>
        /// Confirmation flag for the opened record that also drives the controls. Setting true on
        /// an unsaved record (empty full_id) is refused and the value stays false. Setting true
        /// locks adding, deleting, saving and VAT editing and turns btnConfirm into a cancel
        /// button. Setting false on a saved record restores those controls according to isEditable
        /// and canEdit, and setting false while full_id is empty changes no control.
        /// </summary>
        public bool is_confirmed
        {
            get { return confirmedValue; }
            set
            {
                confirmedValue = value;
                if (confirmedValue == true && full_id == String.Empty)
                {
                    confirmedValue = false;
                    return;
                }
                else if (confirmedValue == true)
                {
                    // The same button now runs UnconfirmProcess, because btnApply_Click branches
                    // on is_confirmed.
                    btnConfirm.Text = "Цуцлах";
                    btnConfirm.Image = (Image)_static.rm.GetObject("cancel_16x16");
                    lblStatus.Text = "Баталгаажсан";

                    btnAddLine.Enabled = false;
                    btnDeleteLine.Enabled = false;
                    deleteMenuItem.Enabled = false;
                    btnSave.Enabled = false;
                    gvGridLines.OptionsBehavior.Editable = false;
                    chHasVAT.Properties.ReadOnly = true;
                    btnReturnVat.Enabled = false;
                }
                else if (full_id != String.Empty)
                {
                    btnConfirm.Text = "Батлах";
                    btnConfirm.Image = (Image)_static.rm.GetObject("apply_16x16");
                    lblStatus.Text = "Баталгаажаагүй";

                    // Each control here is enabled only when both isEditable and canEdit hold. A
                    // warehouse without edit rights therefore keeps the record read-only even
                    // after it is unconfirmed.
                    btnAddLine.Enabled = (isEditable && canEdit);
                    btnDeleteLine.Enabled = (isEditable && canEdit);
                    deleteMenuItem.Enabled = (isEditable && canEdit);
                    btnSave.Enabled = (isEditable && canEdit);
                    gvGridLines.OptionsBehavior.Editable = (isEditable && canEdit);
                    chHasVAT.Properties.ReadOnly = !(isEditable && canEdit);
                    btnReturnVat.Enabled = (isEditable && canEdit);
                }
            }
        }

        /// <summary>
        /// Registered as WarehouseSelector._topmost in frmManage_Load. Whenever the selector
        /// invokes that callback, the form drops its TopMost setting.
        /// </summary>
        private void ClearTopMost()
        {
            this.TopMost = false;
        }

        #endregion

        #region events

        /// <summary>
        /// Attached to gvGridLines in frmManage_Load. It paints selected cells white on blue,
        /// overriding the AliceBlue even-row appearance set in the designer.
        /// </summary>
        private void gvGridLines_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            GridView view = (sender as GridView);
            if (view.IsCellSelected(e.RowHandle, e.Column))
            {
                e.Appearance.BackColor = Color.Blue;
                e.Appearance.ForeColor = Color.White;
            }
        }

        /// <summary>
        /// Builds clipboard text from the view's selected cells, with tabs between cells and CRLF
        /// between rows. It uses display text, so formatted values are copied as shown. For
        /// example, cells A and B in one row and C in the next give "A\tB\r\nC".
        /// </summary>
        string GetSelectedText(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            string clipboard = string.Empty;
            string columnBreak = "\t";
            string rowBreak = "\r\n";
            // For each of the selected indices...
            for (int selectionIndex = 0; selectionIndex < view.SelectedRowsCount; selectionIndex++)
            {
                int rowHandle = view.GetSelectedRows()[selectionIndex];
                string rowValue = string.Empty;
                // Get all the selected columns
                DevExpress.XtraGrid.Columns.GridColumn[] columns = view.GetSelectedCells(rowHandle);
                for (int cellIndex = 0; cellIndex < columns.Length; cellIndex++)
                {
                    string value = view.GetRowCellDisplayText(rowHandle, columns[cellIndex]);
                    // Add a column break before every cell but the first
                    if (cellIndex > 0)
                        rowValue += columnBreak;
                    // Add the copied text
                    rowValue += value;
                }

                // Add a row break before every row but the first
                if (selectionIndex > 0)
                    clipboard += rowBreak;
                // Add the new row
                clipboard += rowValue;
            }
            return clipboard;
        }

        /// <summary>
        /// Ctrl+C or Ctrl+Insert copies the selected cells and marks the key handled, but not while
        /// a cell editor is open, so the editor's own copy still works. Enter opens the focused
        /// line through ButtonEdit_Click whatever modifier is held.
        /// </summary>
        private void gvGridLines_KeyDown(object sender, KeyEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as GridView;
            if (e.Control == true)
            {
                if (e.KeyCode == Keys.C || e.KeyCode == Keys.Insert)
                {
                    if (!view.IsEditing)
                    {
                        Clipboard.SetDataObject(GetSelectedText(view));
                        e.Handled = true;
                        return;
                    }
                }
            }
            if (e.KeyCode == Keys.Return)
            {
                // ButtonEdit_Click ignores its sender and event arguments, so passing nulls is
                // enough here and in the menu and double-click handlers.
                ButtonEdit_Click(null, null);
            }
        }

        /// <summary>
        /// Order matters here. full_id must be known before the header branch, and the header
        /// values and WarehouseSelector._choosed_id must be set before LoadTable queries lines with
        /// them; isLoading is cleared only at the very end.
        /// </summary>
        private void frmManage_Load(object sender, EventArgs e)
        {
            openedAt = DateTime.Now;

            // The caller passes the record id as the first parameter. resultList gets two slots,
            // -1 and false, which frmManage_FormClosed overwrites with full_id and IsDBChanged; a
            // new record opened without parameters gets no resultList here.
            if (paramList != null && paramList.Length > 0)
            {
                full_id = paramList[0].ToString();
                resultList = new object[] { -1, false };
            }

            btnSave.Image = (Image)_static.rm.GetObject("remove_16x16");
            btnCancel.Image = (Image)_static.rm.GetObject("undo_16x16");
            btnConfirm.Image = (Image)_static.rm.GetObject("apply_16x16");
            btnCopyPartner.Image = (Image)_static.rm.GetObject("zoom_16x16");
            btnCopyCredit.Image = (Image)_static.rm.GetObject("zoom_16x16");

            btnAddLine.Glyph = (Image)_static.rm.GetObject("AddRecord");
            btnEditLine.Glyph = (Image)_static.rm.GetObject("Edit");
            btnDeleteLine.Glyph = (Image)_static.rm.GetObject("Delete");
            editMenuItem.Image = (Image)_static.rm.GetObject("Edit");
            deleteMenuItem.Image = (Image)_static.rm.GetObject("Delete");

            // The selector lists only warehouses linked to the current user. The query also
            // returns the is_can_edit and is_batlah columns that
            // WarehouseSelector_EditValueChanged reads, and UserID is appended into the query as
            // text.
            WarehouseSelector._moduleName = "PW010051";
            WarehouseSelector._sSQL = " select f_User_List_u1_u_RenvoVik.cWhareHouse_id, f_User_List_u1_u_RenvoVik.cWhareHouse_id id, cWhareHouse.cWhareHouse_name, cWhareHouse.cWhareHouse_code, f_User_List_u1_u_RenvoVik.is_can_edit, f_User_List_u1_u_RenvoVik.is_batlah from f_User_List_u1_u_RenvoVik left join cWhareHouse on cWhareHouse.cWhareHouse_id=f_User_List_u1_u_RenvoVik.cWhareHouse_id where user_id=" + UserID.ToString() + " order by cWhareHouse.cWhareHouse_name";
            WarehouseSelector._sViewValue = "cWhareHouse_name";
            WarehouseSelector._topmost += new _btnEdit.topmost(ClearTopMost);

            // These grid handlers are attached here rather than in the designer, so they take
            // effect only once the form has loaded.
            gvGridLines.RowCellStyle += new RowCellStyleEventHandler(gvGridLines_RowCellStyle);
            gvGridLines.KeyDown += new KeyEventHandler(gvGridLines_KeyDown);

            // Source of the partner lookup, which shows cPartner_name and stores id as configured
            // in the designer.
            PluginInterface.FormPlugin.DBRes.Fill(dataSet, "sp_01_ItemPartnersR1_Portal_u_RenvoVik", "Partners");
            luePartner.Properties.DataSource = dataSet.Tables["Partners"];

            // Without is_OF_DB, the end date, the credit copy button and the accounting tab are
            // removed, which also leaves btnPostAccounting_Click without a visible button.
            // LoadAccMoveLine likewise does nothing in that mode.
            if (PluginInterface.FormPlugin.DefaultSettings.is_OF_DB == false)
            {
                lblEndDate.Visible = false;
                deDateEndAU.Visible = false;
                btnCopyCredit.Visible = false;

                tabControl.TabPages.Remove(accountingTab);
            }

            // New record. The default transaction time is now, unless the branch setting read
            // below asks for the start-of-day rule.
            if (full_id == String.Empty)
            {
                this.Text = "Ашиглалт - Нэмэх";

                deDate.EditValue = DateTime.Now;

                // isnull turns a missing setting into 0. The code reads Rows[0], so the branch
                // table is expected to hold at least one row.
                PluginInterface.FormPlugin.DBRes.Fill(dataSet, " select isnull(Butsaalt1DT,0) Butsaalt1DT from t_BranchData_Portal_u_t1_u_RenvoVik", "Table");
                if (!NULL.Contains(dataSet.Tables["Table"].Rows[0][0]))
                {

                    if (Convert.ToBoolean(dataSet.Tables["Table"].Rows[0][0]) == true)
                    {
                        // With the setting on, the date starts at 00:01:01 today and is then moved
                        // to one minute after the last stored time the procedure returns; for
                        // example, a last time of 14:30 gives 14:31. With no row or a null value,
                        // the 00:01:01 default stands.
                        deDate.EditValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 1, 1);

                        PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@th_DT", SqlDbType.DateTime)).Value
                            = deDate.EditValue;
                        PluginInterface.FormPlugin.DBRes.Fill(dataSet, "sp_SelectButsaalt1DateTime_Portal_u_RenvoVik", "LastDate");
                        if (dataSet.Tables["LastDate"].Rows.Count > 0 && !NULL.Contains(dataSet.Tables["LastDate"].Rows[0][0]))
                        {
                            deDate.EditValue = Convert.ToDateTime(dataSet.Tables["LastDate"].Rows[0][0]).AddMinutes(1d);
                        }
                    }
                }

                // Marks the record as new, so that ValidateInput and a failed SaveHeader reset
                // full_id to empty.
                isNewRecord = true;

                // full_id is still empty here, so this only stores false and leaves the controls
                // as the designer set them.
                is_confirmed = false;

                // Preselects the active warehouse if the user's list contains it, which requires
                // WarehouseSelector.ds to already hold the selector's rows. No match leaves
                // _choosed_id at -1, and ValidateInput then rejects the record.
                DataRow[] dr = WarehouseSelector.ds.Tables[0].Select("cWhareHouse_id=" + PluginInterface.FormPlugin.DefaultSettings.active_warehouse_id.ToString());
                if (dr.Length > 0)
                {
                    WarehouseSelector._choosed_id = Convert.ToInt32(dr[0]["id"]);
                }
            }
            else
            {
                this.Text = "Ашиглалт - Засах";

                // Existing record. With is_OF_DB the header is read from the _Portal_u_RenvoVik
                // table, otherwise from tMainTable itself; only the id is parameterised, while the
                // table name is concatenated.
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@th_id", SqlDbType.NVarChar, 200)).Value = full_id;
                if (PluginInterface.FormPlugin.DefaultSettings.is_OF_DB)
                    PluginInterface.FormPlugin.DBRes.Fill(dataSet, "select * from " + tMainTable + "_Portal_u_RenvoVik l where l.[" + tMainTable + "_id]=@th_id", "Table");
                else
                    PluginInterface.FormPlugin.DBRes.Fill(dataSet, "select * from " + tMainTable + " l where l.[" + tMainTable + "_id]=@th_id", "Table");

                // Expects the header to exist, because Rows[0] is read without a count check.
                DataRow r = dataSet.Tables["Table"].Rows[0];

                txtNumber.EditValue = r["Butsaalt1Num"];
                if (!NULL.Contains(r["Butsaalt1DT"]))
                    deDate.EditValue = r["Butsaalt1DT"];

                txtNotes.Text = r["Notes"].ToString();

                if (!NULL.Contains(r["partner_id"]))
                    luePartner.EditValue = r["partner_id"];

                // cWhareHouse_id is converted without a null check, so the stored header must have
                // a warehouse.
                WarehouseSelector._choosed_id = Convert.ToInt32(r["cWhareHouse_id"]);

                if (!NULL.Contains(r["CreatedUserID"]))
                    CreatedUserID = Convert.ToInt32(r["CreatedUserID"]);

                // billNumber drives ButtonAdd_Click, btnReturnVat_Click and btnCopyPartner_Click
                // for this record.
                billNumber = r["bill_num"].ToString();

                txtUser.EditValue = r["User"];
                txtCashier.EditValue = r["Cashier"];

                calcCashOut.EditValue = r["CashAmount"];
                calcCredit.EditValue = r["Credit"];

                // EndDateAU is loaded only in is_OF_DB mode, matching SaveHeader, which writes it
                // only there. VATwriten is saved in both modes but loaded only in this one.
                if (PluginInterface.FormPlugin.DefaultSettings.is_OF_DB == true)
                    deDateEndAU.EditValue = r["EndDateAU"];

                if (!NULL.Contains(r["HasVAT"]))
                    chHasVAT.Checked = Convert.ToBoolean(r["HasVAT"]);
                if (PluginInterface.FormPlugin.DefaultSettings.is_OF_DB == true)
                    if (!NULL.Contains(r["VATwriten"]))
                        deDateVATwriten.EditValue = r["VATwriten"];

                // Only the exact text compared here counts as unconfirmed. Any other value,
                // including an empty or null column, marks the record confirmed.
                if (r["confirmed"].ToString() == "Баталжаагүй")
                {
                    is_confirmed = false;
                }
                else
                {
                    is_confirmed = true;
                }

                // Replacing the lines from a bill is offered only for new records.
                btnLoadBill.Enabled = false;
            }

            // LoadTable binds the line grid and sets calcTotal from its footer sum. The change
            // handler on calcTotal then recomputes calcBalance from the cash and credit loaded
            // above.
            LoadTable();

            LoadAccMoveLine();

            LoadGridLines();

            // Users who may not see costs lose the discount and remaining-balance bands. If they
            // also cannot edit, opening a line is disabled too.
            if (base.is_can_see_cost == false)
            {
                bandDiscount.Visible = false;
                bandLeft.Visible = false;

                if (isEditable == false)
                {
                    btnEditLine.Enabled = false;
                    editMenuItem.Enabled = false;
                }
            }

            // Runs the VAT handler once so that the VAT date editor and the copy-partner button
            // match the loaded checkbox, even if CheckedChanged did not fire while loading.
            chHasVAT_CheckedChanged(null, null);

            isLoading = false;
        }
        /// <summary>
        /// PostEditor commits any open cell edit before the form reports back. The caller then
        /// receives the final id and whether anything was written.
        /// </summary>
        private void frmManage_FormClosed(object sender, FormClosedEventArgs e)
        {
            gvGridLines.PostEditor();

            if (resultList != null && resultList.Length > 1)
            {
                resultList[0] = full_id;
                resultList[1] = IsDBChanged;
            }

            // Cancelling a never-saved record removes this user's same-day draft lines. The
            // match is by user and day, not by id, because no id was ever assigned.
            if (this.DialogResult == DialogResult.Cancel && this.full_id == String.Empty)
            {
                // datediff(DAY, ...)=0 compares calendar days. Lines created at 23:59 therefore do
                // not match a session opened at 00:05 on the next day.
                SqlCommand cmd = new SqlCommand("delete from " + tMainTable + "_Portal_u_1_u_RenvoVik where " + tMainTable + "_id is null and CreatedUserID=@cPerson_id and datediff(DAY, CreatedDate,@Date)=0", Conn);

                cmd.Parameters.Add("@Date", SqlDbType.DateTime).Value = openedAt;
                cmd.Parameters.Add("@cPerson_id", SqlDbType.Int).Value = UserID;

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (SqlException err)
                {
                    MessageBox.Show(err.Message);
                }
            }
        }

        /// <summary>
        /// Saves only the header, because lines are already in the database, written by
        /// CopyBillLine as they were added. On success, setting DialogResult to OK closes the form
        /// when it is shown modally.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (full_id != String.Empty && is_can_repair_others == false && CreatedUserID != UserID)
            {
                MessageBox.Show("Та ажилтны бусдын бичилтийг устгах эрхгүй байна!");
                return;
            }
            if (ValidateInput() == false) return;

            SqlTransaction trans;
            trans = Conn.BeginTransaction();

            // On failure SaveHeader has already rolled back and shown the error, so returning
            // leaves the form open for correction.
            if (SaveHeader(trans) == false) return;

            trans.Commit();

            IsDBChanged = true;

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Toggles confirmation. When the record is unconfirmed, it validates, runs ConfirmProcess
        /// (header save plus removal of this user's unattached draft lines) and, in is_OF_DB mode,
        /// unlocks and posts accounting rows. When the record is confirmed, it runs
        /// UnconfirmProcess.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            if (full_id != String.Empty && is_can_repair_others == false && CreatedUserID != UserID)
            {
                MessageBox.Show("Та ажилтны бусдын бичилтийг устгах эрхгүй байна!");
                return;
            }

            if (is_confirmed == false)
            {
                if (ValidateInput() == false) return;

                hasError = false;
                // ShowLoading receives the method to run. hasError is the only way the outcome
                // comes back, which is why it is reset just before.
                ShowLoading(ConfirmProcess);

                if (hasError == false)
                {
                    // The confirmation is committed before accounting runs. If the account dialog
                    // is cancelled or posting fails, the record stays confirmed without entries,
                    // and btnPostAccounting_Click can create them later while the accounting grid
                    // is empty.
                    is_confirmed = true;

                    if (PluginInterface.FormPlugin.DefaultSettings.is_OF_DB == true)
                    {
                        // Passing null makes UnlockAccountRows open and commit its own
                        // transaction, since the transaction from ConfirmProcess is already
                        // committed.
                        if (UnlockAccountRows(null) == false) return;
                        if (PostAccounting() == false) return;
                        LoadAccMoveLine();
                        return;
                    }
                }
            }
            else
            {
                hasError = false;
                ShowLoading(UnconfirmProcess);

                if (hasError == false)
                {
                    is_confirmed = false;

                    LoadAccMoveLine();
                }
            }
        }

        /// <summary>
        /// Replaces all lines with those of a bill picked in module PW010008. It copies user,
        /// cashier, partner and VAT flag from the bill header, deletes the current lines, then
        /// copies each line of the bill through CopyBillLine.
        /// </summary>
        private void btnLoadBill_Click(object sender, EventArgs e)
        {
            // Existing lines trigger a confirmation prompt first, because they are deleted below.
            if (dataSet.Tables[tMainTable].Rows.Count > 0)
                if (MessageBox.Show("Мөр мэдээлэл устана. Та үргэлжлүүлэх үү?", "Асуулт", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes) return;

            object[] result;

            object[] Pass = new object[2];

            Pass[0] = billNumber;
            Pass[1] = UserID;

            // The picker receives the current bill number and user. A null resultList is reported,
            // and an empty one does nothing.
            result = PluginInterface.FormPlugin.ShowModule("PW010008", Pass).resultList;
            if (result == null)
            {
                MessageBox.Show("Хэвлэгдсэн төлбөр суудлын дугаараар ДДТД харах боломж алга байна");
                return;
            }
            else if (result.Length > 0)
            {
                billNumber = result[0].ToString();
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@th_id", SqlDbType.NVarChar, 50)).Value = billNumber;

                // The bill header comes from th_IncomeM in is_OF_DB mode and from Slibrary
                // otherwise. btnCopyPartner_Click makes the same choice.
                if (PluginInterface.FormPlugin.DefaultSettings.is_OF_DB)
                    PluginInterface.FormPlugin.DBRes.Fill(dataSet, "select * from th_IncomeM_Portal_u_RenvoVik where bill_num=@th_id", "Table");
                else
                    PluginInterface.FormPlugin.DBRes.Fill(dataSet, "select * from Slibrary where bill_num=@th_id", "Table");

                if (dataSet.Tables["Table"].Rows.Count > 0)
                {
                    txtUser.EditValue = dataSet.Tables["Table"].Rows[0]["user"];
                    txtCashier.EditValue = dataSet.Tables["Table"].Rows[0]["cashier"];

                    if (!NULL.Contains(dataSet.Tables["Table"].Rows[0]["partner_id"]))
                        luePartner.EditValue = dataSet.Tables["Table"].Rows[0]["partner_id"];

                    // hasVAT is converted without a null check. A bill with VAT also locks the
                    // checkbox so it cannot be cleared afterwards.
                    chHasVAT.Checked = Convert.ToBoolean(dataSet.Tables["Table"].Rows[0]["hasVAT"]);
                    if (Convert.ToBoolean(dataSet.Tables["Table"].Rows[0]["hasVAT"]) == true)
                    {
                        chHasVAT.Properties.ReadOnly = true;
                    }

                    // Deletes this document's lines when it has an id, plus this user's same-day
                    // unattached lines. For a new record @th_id is NULL, and a comparison with
                    // NULL is never true in SQL, so only the draft half of the condition matches.
                    SqlCommand cmd = new SqlCommand("delete from " + tMainTable + "_Portal_u_1_u_RenvoVik where " + tMainTable + "_id=@th_id or (" + tMainTable + "_id is null and CreatedUserID=@cPerson_id and datediff(DAY, CreatedDate, @Date)=0)", Conn);

                    if (full_id != String.Empty)
                        cmd.Parameters.Add("@th_id", SqlDbType.NVarChar, 50).Value = full_id;
                    else
                        cmd.Parameters.Add("@th_id", SqlDbType.NVarChar, 50).Value = DBNull.Value;

                    cmd.Parameters.Add("@Date", SqlDbType.DateTime).Value = openedAt;
                    cmd.Parameters.Add("@cPerson_id", SqlDbType.Int).Value = UserID;

                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (SqlException err)
                    {
                        MessageBox.Show(err.Message);
                        return;
                    }

                    bool confirm = false;

                    // A bill whose Cnt is exactly 1 is copied without asking, and any other count
                    // asks first. Answering No leaves the old lines deleted with nothing copied.
                    if (Convert.ToInt32(dataSet.Tables["Table"].Rows[0]["Cnt"]) == 1)
                    {
                        confirm = true;
                    }
                    else
                    {
                        if (MessageBox.Show("Та баталж байна уу?", "Асуулт", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            confirm = true;
                        }
                    }

                    if (confirm == true)
                    {
                        PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@bill_num", SqlDbType.NVarChar, 50)).Value = billNumber;

                        // Returns one row per distinct line num of the bill. The constant columns
                        // are not read here.
                        PluginInterface.FormPlugin.DBRes.Fill(dataSet, "select distinct num num, 0 ctype_id,0 cperson_id,0 good_id from itm_ConsumeD_Portal_u_RenvoVik  where bill_num=@bill_num", "BillLines");

                        foreach (DataRow selectRow in dataSet.Tables["BillLines"].Rows)
                        {
                            // Stops at the first line that fails to copy. Lines copied before it
                            // stay, and LoadTable below shows the result either way.
                            if (CopyBillLine(Convert.ToInt32(selectRow["num"])) == false)
                            {
                                break;
                            }
                        }
                    }

                    LoadTable();
                }
            }
        }

        /// <summary>
        /// Checks that the loaded lines cover the bill's cash amount, then asks for confirmation
        /// and calls Actions.ReturnBill for billNumber on Conn. If the call fails, vco.msg is
        /// reported.
        /// </summary>
        private void btnReturnVat_Click(object sender, EventArgs e)
        {
            if (PluginInterface.FormPlugin.DefaultSettings.is_enable_VAT == false)
            {
                MessageBox.Show("Компани of Хууль удентгэл огноо зөвшөөрөгдөөгүй байна");
                return;
            }

            DBRes.AddParam(new SqlParameter("@th_id", SqlDbType.NVarChar, 50)).Value = billNumber;
            DBRes.Fill(dataSet, "select CashAmount from th_IncomeM_Portal_u_RenvoVik where bill_num=@th_id", "Table");

            if (dataSet.Tables["Table"].Rows.Count > 0)
            {
                decimal total;
                total = 0;

                // Sums AmountDiscount times Dinero over the loaded lines, treating nulls as 0, and
                // compares the result with CashAmount after rounding both to two decimals. For
                // example, lines (2, 1500) and (1, 3000) total 6000, and a CashAmount of 7000
                // stops the return because 6000 < 7000. When no bill row is found, the check is
                // skipped.
                foreach (DataRow r in dataSet.Tables[tMainTable].Rows)
                {
                    decimal lineRate = 0;
                    decimal lineAmount = 0;

                    if (!NULL.Contains(r["AmountDiscount"]))
                        lineRate = Convert.ToDecimal(r["AmountDiscount"]);

                    if (!NULL.Contains(r["Dinero"]))
                        lineAmount = Convert.ToDecimal(r["Dinero"]);

                    total = total + lineRate * lineAmount;
                }

                decimal cashAmount;
                cashAmount = 0;

                if (!NULL.Contains(dataSet.Tables["Table"].Rows[0]["CashAmount"]))
                    cashAmount = Convert.ToDecimal(dataSet.Tables["Table"].Rows[0]["CashAmount"]);

                if (Math.Round(total, 2) < Math.Round(cashAmount, 2))
                {
                    MessageBox.Show("Нууц данс ДДТД-н хүндрэлтэй");
                    return;
                }
            }

            if (MessageBox.Show("Та НӨАТ-ын баримтыг буцаахдаа итгэлтэй байна уу?", "Асуулт", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                EBarimt_Staffs.VAT_Common_Output vco = Actions.ReturnBill(billNumber, Conn, null, "Плагин нөгөөд өгч байгаа утга");

                if (vco.is_succeeded == false)
                {
                    MessageBox.Show(this, "Алдаа гарлаа: " + vco.msg);
                    return;
                }

                MessageBox.Show(this, "Амжилттай!");
            }
        }

        private void btnCopyPartner_Click(object sender, EventArgs e)
        {
            // The partner of the loaded receipt becomes the document's partner.
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@th_id", SqlDbType.NVarChar, 50)).Value = billNumber;
            if (PluginInterface.FormPlugin.DefaultSettings.is_OF_DB)
                PluginInterface.FormPlugin.DBRes.Fill(dataSet, "select partner_id from th_IncomeM_Portal_u_RenvoVik where bill_num=@th_id", "Table");
            else
                PluginInterface.FormPlugin.DBRes.Fill(dataSet, "select partner_id from Slibrary where bill_num=@th_id", "Table");
            // The partner is left unchanged when the bill is not found or has no partner.
            if (dataSet.Tables["Table"].Rows.Count > 0 && !NULL.Contains(dataSet.Tables["Table"].Rows[0]["partner_id"]))
                luePartner.EditValue = dataSet.Tables["Table"].Rows[0]["partner_id"];
        }

        private void btnCopyCredit_Click(object sender, EventArgs e)
        {
            // The remaining balance moves into the credit; the credit handler then zeroes the balance.
            calcCredit.Value = calcCredit.Value + calcBalance.Value;
        }

        #endregion

        #region section functions

        /// <summary>
        /// Saves the header and deletes this user's unattached draft lines in one transaction.
        /// Either failure sets hasError, and the failing method has already rolled back. Unlike the
        /// cleanup on close, ClearLines does not limit the delete to one day.
        /// </summary>
        private void ConfirmProcess()
        {
            SqlTransaction trans;
            trans = Conn.BeginTransaction();

            if (SaveHeader(trans) == false)
            {
                hasError = true;
                return;
            }

            if (ClearLines(trans) == false)
            {
                hasError = true;
                return;
            }

            trans.Commit();

            IsDBChanged = true;
        }

        /// <summary>
        /// Releases accounting rows (is_OF_DB only) and runs the recalculation procedure in one
        /// transaction. UnlockAccountRows sees a live outer transaction and leaves the commit to
        /// this method.
        /// </summary>
        private void UnconfirmProcess()
        {
            SqlTransaction trans;
            trans = Conn.BeginTransaction();

            if (PluginInterface.FormPlugin.DefaultSettings.is_OF_DB == true)
                if (UnlockAccountRows(trans) == false)
                {
                    hasError = true;
                    return;
                }

            if (RecalculateStock(trans) == false)
            {
                hasError = true;
                return;
            }

            trans.Commit();

            IsDBChanged = true;
        }

        #endregion

        /// <summary>
        /// Collects every problem into one message instead of stopping at the first, and returns
        /// true only when none is found.
        /// </summary>
        private bool ValidateInput()
        {
            string msg = String.Empty;

            if (deDate.Text == String.Empty)
                msg = msg + "Огноо оруулна уу!\n";

            if (WarehouseSelector._choosed_id == -1)
                msg = msg + "Барааны дугаар оруулна уу!\n";

            // A partner is required only when the IsRequirePartnerOnZeeleer setting is on and the
            // balance, rounded to two decimals, is not zero. For example, a balance of 0.004
            // rounds to 0 and needs no partner.
            if (PluginInterface.FormPlugin.DefaultSettings.IsRequirePartnerOnZeeleer == true && Math.Round(calcBalance.Value, 2) != decimal.Zero)
            {
                if (NULL.Contains(luePartner.EditValue))
                {
                    msg = msg + "П/Балансад нөлөөлөх бичилт хайлтаас партнер харилцагч сонгоно уу\n";
                }
            }

            if (chHasVAT.Checked == true)
            {
                if (NULL.Contains(luePartner.EditValue))
                {
                    msg = msg + "НӨАТ ДДТД Т хүчинтэй бол Харилцагч сонгоно уу\n";
                }
            }

            // TimeSpan.Days truncates, so a date 10 days and 23 hours ahead still passes while 11
            // days ahead fails. Past dates never trigger this check.
            if ((deDate.DateTime - DateTime.Now).Days > 10)
            {
                msg = msg + "ХАТАА!  АШИГЛАЛТ хэт урд байна, огноогоо шалгаарай\n";
            }

            // Without VAT the VAT date must be empty. The Delete button on deDateVATwriten clears
            // it.
            if (chHasVAT.Checked == false)
            {
                if (!NULL.Contains(deDateVATwriten.EditValue))
                {
                    msg = msg + "НӨАТ ДДТД Т биш бол 'Нэхэмжлэлдээ НӨАТын огнооны чагтын зөв эсэхийг нь шалгаарай.'\n";
                }
            }

            if (billNumber == String.Empty)
            {
                msg = msg + "Төлбөр, суудлын дугаар оруулна уу! \n";
            }

            if (msg != string.Empty)
            {
                // For a record not yet inserted, full_id is forced back to empty so that the next
                // save still takes the insert path.
                if (isNewRecord == true)
                    full_id = String.Empty;

                MessageBox.Show(msg);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Inserts the header when full_id is empty and updates it otherwise, on Conn inside the
        /// caller's transaction. The insert returns SCOPE_IDENTITY, which becomes full_id. The
        /// update also resets Cnt to 0 and stamps ModifiedDate with the server's GETDATE(), while
        /// an insert uses openedAt for both the created and modified dates.
        /// </summary>
        private bool SaveHeader(SqlTransaction trans)
        {
            SqlCommand sqlc_trans = new SqlCommand(string.Empty, Conn);
            sqlc_trans.Transaction = trans;

            if (full_id == String.Empty)
            {
                // The is_OF_DB variants add the EndDateAU column; the rest of each statement is
                // the same.
                if (PluginInterface.FormPlugin.DefaultSettings.is_OF_DB == true)
                    sqlc_trans.CommandText =
                        "insert into "
                        + tMainTable + "_Portal_u_RenvoVik ([Butsaalt1DT], [partner_id], [cWhareHouse_id], [Notes], [CreatedDate], [CreatedUserID], [ModifiedDate], [ModifiedUserID], [CashAmount], [Credit], [TotalSum], [hasVAT], [VATwriten], [EndDateAU], bill_num)"
                        + " values (@Butsaalt1DT, @partner_id, @cWhareHouse_id, @Notes, @Date, @cPerson_id, @Date, @cPerson_id, @CashAmount, @Credit, @TotalSum, @hasVAT, @VATwriten, @EndDateAU, @bill_num)"
                        + "; SELECT SCOPE_IDENTITY()";
                else
                    sqlc_trans.CommandText =
    "insert into "
    + tMainTable + "_Portal_u_RenvoVik ([Butsaalt1DT], [partner_id], [cWhareHouse_id], [Notes], [CreatedDate], [CreatedUserID], [ModifiedDate], [ModifiedUserID], [CashAmount], [Credit], [TotalSum], [hasVAT], [VATwriten], bill_num)"
    + " values (@Butsaalt1DT, @partner_id, @cWhareHouse_id, @Notes, @Date, @cPerson_id, @Date, @cPerson_id, @CashAmount, @Credit, @TotalSum, @hasVAT, @VATwriten, @bill_num)"
    + "; SELECT SCOPE_IDENTITY()";
                sqlc_trans.Parameters.Add("@Date", SqlDbType.DateTime).Value = openedAt;
            }
            else
            {
                if (PluginInterface.FormPlugin.DefaultSettings.is_OF_DB == true)
                    sqlc_trans.CommandText =
                        "update "
                        + tMainTable + "_Portal_u_RenvoVik"
                        + " set [Butsaalt1DT]=@Butsaalt1DT, [partner_id]=@partner_id, [cWhareHouse_id]=@cWhareHouse_id"
                        + ",[Notes]=@Notes, [ModifiedUserID]=@cPerson_id, [ModifiedDate]=GETDATE()"
                        + ",[CashAmount]=@CashAmount, [hasVAT]=@hasVAT"
                        + ", [Cnt]=0"
                        + ",[Credit]=@Credit,[TotalSum]=@TotalSum,[VATwriten]=@VATwriten,[EndDateAU]=@EndDateAU, bill_num=@bill_num"
                        + " where " + tMainTable
                        + "_id=@th_id";
                else
                    sqlc_trans.CommandText =
"update "
+ tMainTable + "_Portal_u_RenvoVik"
+ " set [Butsaalt1DT]=@Butsaalt1DT, [partner_id]=@partner_id, [cWhareHouse_id]=@cWhareHouse_id"
+ ",[Notes]=@Notes, [ModifiedUserID]=@cPerson_id, [ModifiedDate]=GETDATE()"
+ ",[CashAmount]=@CashAmount, [hasVAT]=@hasVAT"
+ ", [Cnt]=0"
+ ",[Credit]=@Credit,[TotalSum]=@TotalSum,[VATwriten]=@VATwriten, bill_num=@bill_num"
+ " where " + tMainTable
                        + "_id=@th_id";

                // Only the update statement references @th_id.
                sqlc_trans.Parameters.Add("@th_id", SqlDbType.NVarChar, 200).Value = full_id;
            }

            // The entered date passes through ReviseDateTime with openedAt before it is stored.
            // CopyBillLine, by contrast, sends deDate.EditValue unchanged.
            sqlc_trans.Parameters.Add("@Butsaalt1DT", SqlDbType.DateTime).Value = ReviseDateTime(Convert.ToDateTime(deDate.EditValue), openedAt, false);

            if (!NULL.Contains(luePartner.EditValue))
                sqlc_trans.Parameters.Add("@partner_id", SqlDbType.Int).Value = luePartner.EditValue;
            else
                sqlc_trans.Parameters.Add("@partner_id", SqlDbType.Int).Value = DBNull.Value;

            sqlc_trans.Parameters.Add("@cWhareHouse_id", SqlDbType.Int).Value = WarehouseSelector._choosed_id;
            sqlc_trans.Parameters.Add("@Notes", SqlDbType.NVarChar, 200).Value = txtNotes.Text.Trim();

            sqlc_trans.Parameters.Add("@cPerson_id", SqlDbType.Int).Value = UserID;

            // CashAmount takes the editor's Value, while Credit and TotalSum take EditValue. The
            // TotalSum column receives the balance from calcBalance, not calcTotal.
            sqlc_trans.Parameters.Add("@CashAmount", SqlDbType.Decimal).Value = calcCashOut.Value;
            sqlc_trans.Parameters.Add("@Credit", SqlDbType.Decimal).Value = calcCredit.EditValue;
            sqlc_trans.Parameters.Add("@TotalSum", SqlDbType.Decimal).Value = calcBalance.EditValue;
            sqlc_trans.Parameters.Add("@hasVAT", SqlDbType.Bit).Value = chHasVAT.Checked;

            if (!NULL.Contains(deDateVATwriten.EditValue))
                sqlc_trans.Parameters.Add("@VATwriten", SqlDbType.DateTime).Value = deDateVATwriten.EditValue;
            else
                sqlc_trans.Parameters.Add("@VATwriten", SqlDbType.DateTime).Value = DBNull.Value;

            // @EndDateAU is added in both modes; the non-is_OF_DB statements simply do not
            // reference it.
            if (!NULL.Contains(deDateEndAU.EditValue) && PluginInterface.FormPlugin.DefaultSettings.is_OF_DB == true)
                sqlc_trans.Parameters.Add("@EndDateAU", SqlDbType.DateTime).Value = deDateEndAU.EditValue;
            else
                sqlc_trans.Parameters.Add("@EndDateAU", SqlDbType.DateTime).Value = DBNull.Value;

            if (billNumber != String.Empty)
                sqlc_trans.Parameters.Add("@bill_num", SqlDbType.NVarChar, 50).Value = billNumber;
            else
                sqlc_trans.Parameters.Add("@bill_num", SqlDbType.NVarChar, 50).Value = DBNull.Value;

            try
            {
                if (full_id == String.Empty)
                {
                    // ExecuteScalar returns the new identity from SELECT SCOPE_IDENTITY(), and the
                    // current user becomes the author.
                    full_id = sqlc_trans.ExecuteScalar().ToString();
                    CreatedUserID = UserID;
                }
                else
                {
                    sqlc_trans.ExecuteNonQuery();
                }
            }
            catch (Exception err)
            {
                // Rollback can itself throw when the transaction has already ended, hence the
                // empty catch. The original error text still goes to SetOrShowErrMsg.
                try
                {
                    trans.Rollback();
                }
                catch
                {
                }
                if (isNewRecord == true)
                    full_id = String.Empty;
                SetOrShowErrMsg("Алдаа гарлаа : " + err.Message);
                return false;
            }

            sqlc_trans.Dispose();
            // From here on the record counts as saved, so a later failure no longer clears
            // full_id.
            isNewRecord = false;

            return true;
        }

        /// <summary>
        /// Deletes all of this user's lines whose header id is still NULL, on any day. It is called
        /// during confirmation, after the header has been saved.
        /// </summary>
        private bool ClearLines(SqlTransaction trans)
        {
            SqlCommand sqlc_trans = new SqlCommand(string.Empty, Conn);
            sqlc_trans.Transaction = trans;

            sqlc_trans.CommandText = "delete from " + tMainTable + "_Portal_u_1_u_RenvoVik where " + tMainTable + "_id is null and CreatedUserID=@cPerson_id";

            sqlc_trans.Parameters.Add("@cPerson_id", SqlDbType.Int).Value = UserID;

            try
            {
                sqlc_trans.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                try
                {
                    trans.Rollback();
                }
                catch
                {
                }
                SetOrShowErrMsg("Мөр устгахад алдаа гарлаа : " + err.Message);
                return false;
            }

            sqlc_trans.Dispose();

            return true;
        }

        /// <summary>
        /// Runs the recalculation procedure for this record and user inside the caller's
        /// transaction, and rolls that transaction back on error.
        /// </summary>
        private bool RecalculateStock(SqlTransaction trans)
        {
            SqlCommand sqlc_trans = new SqlCommand("exec sp_07_AddYHRecalc_sp_07_AddYHRecalc_u1_u_RenvoVik @th_id=@th_id, @cPerson_id=@cPerson_id", Conn);
            sqlc_trans.Transaction = trans;
            sqlc_trans.Parameters.Add("@th_id", SqlDbType.NVarChar, 200).Value = full_id;

            sqlc_trans.Parameters.Add("@cPerson_id", SqlDbType.Int).Value = UserID;

            try
            {
                sqlc_trans.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                try
                {
                trans.Rollback();
                }
                catch
                {
                }
                SetOrShowErrMsg("Дахин тооцоход алдаа гарлаа: " + err.Message);
                return false;
            }
            sqlc_trans.Dispose();

            return true;
        }

        /// <summary>
        /// Asks for the accounts the posting needs, then runs the posting procedure outside any
        /// transaction. An expense account (kinds 21 to 29) is requested only when the balance is
        /// positive, and a transfer account (kinds 10 and 11) only when the credit is positive. An
        /// account that was not requested is passed as -1, and cancelling a dialog returns false
        /// with nothing posted.
        /// </summary>
        private bool PostAccounting()
        {
            SqlCommand sqlc;

            int butsaalt_account_id = -1;
            int s_account_id = -1;

            // For example, a balance of 0 and a credit of 500 show only the transfer dialog and
            // send @butsaalt_account_id = -1.
            if (calcBalance.Value > 0)
            {
                bool expenseChosen;

                FChooseAccount expenseAccount = new FChooseAccount();
                expenseAccount.Conn = Conn;
                expenseAccount.kind_codes = "'21','22','23','24','25','26','27','28','29'";
                expenseAccount.Text = "Данс сонгоно уу (Зардал)";
                expenseChosen = expenseAccount.ShowDialog() == DialogResult.OK;
                butsaalt_account_id = expenseAccount.choosed_account_id;
                expenseAccount.Dispose();
                if (expenseChosen == false)
                {
                    return false;
                }
            }

            if (calcCredit.Value > 0)
            {
                bool transferChosen;

                FChooseAccount transferAccount = new FChooseAccount();
                transferAccount.Conn = Conn;
                transferAccount.kind_codes = "'10','11'";
                transferAccount.Text = "Данс сонгоно уу (Шилжих данс)";
                transferChosen = transferAccount.ShowDialog() == DialogResult.OK;
                s_account_id = transferAccount.choosed_account_id;
                transferAccount.Dispose();
                if (transferChosen == false)
                {
                    return false;
                }
            }

            sqlc = new SqlCommand("exec sp_08_ConsumeVs99_1Butsaalt_sp_08_ConsumeVs99_1Butsaalt_u1_u_RenvoVik @butsaalt_account_id=@butsaalt_account_id, @s_account_id=@s_account_id, @th_DT=@th_DT, @Notes=@Notes, @cPerson_id=@cPerson_id, @th_Src_Code=@th_Src_Code, @th_id=@th_id", Conn);
            sqlc.Parameters.Add("@butsaalt_account_id", SqlDbType.Int).Value = butsaalt_account_id;
            sqlc.Parameters.Add("@s_account_id", SqlDbType.Int).Value = s_account_id;

            sqlc.Parameters.Add("@th_DT", SqlDbType.DateTime).Value = ReviseDateTime(Convert.ToDateTime(deDate.EditValue), openedAt, false);
            sqlc.Parameters.Add("@cPerson_id", SqlDbType.Int).Value = UserID;

            // The posting is labelled with the record id and tagged Move_Butsaalt as its source
            // code.
            sqlc.Parameters.Add("@Notes", SqlDbType.NVarChar,300).Value = "Ашиглалт " + full_id;
            sqlc.Parameters.Add("@th_Src_Code", SqlDbType.VarChar, 50).Value = "Move_Butsaalt";
            sqlc.Parameters.Add("@th_id", SqlDbType.NVarChar, 50).Value = full_id;

            try
            {
                sqlc.ExecuteNonQuery();

            }
            catch (SqlException err)
            {
                hasError = true;

                SetOrShowErrMsg("Илгээж чадсангүй Алдаа гарлаа: " + err.Message);

                return false;
            }

            sqlc.Dispose();

            return true;
        }

        /// <summary>
        /// Calls the unlock procedure for this record. With a live outer transaction it joins that
        /// transaction and leaves the commit to the caller. With null, or with a transaction
        /// already committed or rolled back (whose Connection ADO.NET sets to null), it starts and
        /// commits its own. A failure rolls back whichever transaction is in use.
        /// </summary>
        private bool UnlockAccountRows(SqlTransaction trans)
        {
            bool hasOuterTransaction = false;
            if (trans != null && trans.Connection != null)
            {
                hasOuterTransaction = true;
            }

            if (!hasOuterTransaction)
            {
                trans = Conn.BeginTransaction();
            }

            SqlCommand sqlc_trans = new SqlCommand("exec sp_08_UnlockAccRow1Butsaalt_sp_08_UnlockAccRow1Butsaalt_u1_u_RenvoVik @th_id=@th_id, @cPerson_id=@cPerson_id", Conn);

            sqlc_trans.Transaction = trans;

            sqlc_trans.Parameters.Add("@th_id", SqlDbType.NVarChar, 200).Value = full_id;
            sqlc_trans.Parameters.Add("@cPerson_id", SqlDbType.Int).Value = UserID;

            try
            {
                sqlc_trans.ExecuteNonQuery();
            }
            catch (SqlException err)
            {
                try
                {
                trans.Rollback();
                }
                catch
                {
                }

                hasError = true;
                SetOrShowErrMsg("Хасаж чадсангүй Алдаа гарлаа : " + err.Message);

                return false;
            }
            sqlc_trans.Dispose();

            if (!hasOuterTransaction)
            {
                trans.Commit();
            }

            return true;
        }

        private bool CopyBillLine(int pHT_id)
        {
            SqlCommand sqlc = new SqlCommand("exec sp_pos_CopyHT_pHT_id_sp_pos_CopyHT_pHT_id_u1_u_RenvoVik @pHT_id=@pHT_id, @th_id=@th_id, @Date=@Date, @cPerson_id=@cPerson_id, @Butsaalt1DT=@Butsaalt1DT", Conn);
            sqlc.Parameters.Add("@pHT_id", SqlDbType.Int).Value = pHT_id;

            if (full_id != String.Empty)
                sqlc.Parameters.Add("@th_id", SqlDbType.NVarChar, 50).Value = full_id;
            else
                sqlc.Parameters.Add("@th_id", SqlDbType.NVarChar, 50).Value = DBNull.Value;

            sqlc.Parameters.Add("@Date", SqlDbType.DateTime).Value = openedAt;
            sqlc.Parameters.Add("@cPerson_id", SqlDbType.Int).Value = UserID;

            sqlc.Parameters.Add("@Butsaalt1DT", SqlDbType.DateTime).Value = deDate.EditValue;

            try
            {
                sqlc.ExecuteNonQuery();
            }
            catch (SqlException err)
            {
                SetOrShowErrMsg("Хуулж чадсангүй Алдаа гарлаа : " + err.Message);
                sqlc.Parameters.Clear();
                sqlc.Dispose();
                return false;
            }
            sqlc.Parameters.Clear();
            sqlc.Dispose();

            // Marks the database as changed even for a new record, so resultList reports a change
            // even if the dialog is later cancelled.
            IsDBChanged = true;
            return true;
        }

        /// <summary>
        /// Adds one line after the permission, warehouse and bill checks. FChooseProduct lists the
        /// lines of billNumber for this session, and on OK the focused row's num is copied with
        /// CopyBillLine.
        /// </summary>
        private void ButtonAdd_Click(object sender, ItemClickEventArgs e)
        {
            if (full_id != String.Empty && is_can_repair_others == false && CreatedUserID != UserID)
            {
                MessageBox.Show("Та ажилтны бусдын бичилтийг устгах эрхгүй байна!");
                return;
            }

            if (WarehouseSelector._choosed_id < 0)
            {
                MessageBox.Show("Агуулах сонгоно уу");
                return;
            }

            if (billNumber == String.Empty)
            {
                MessageBox.Show("Татах ДДТД-гээ оруулна уу!");
                return;
            }

            // The chooser receives the connection, the record id, openedAt and the bill number.
            FChooseProduct fChooseForEditing = new FChooseProduct();
            fChooseForEditing.Conn = Conn;
            fChooseForEditing.full_id = full_id;
            fChooseForEditing.systemdate = openedAt;
            fChooseForEditing.butsaalt_pos_full_id = billNumber;
            if (fChooseForEditing.ShowDialog() == DialogResult.OK)
            {
                DataRow dr = fChooseForEditing.gvGridLines.GetDataRow(fChooseForEditing.gvGridLines.FocusedRowHandle);

                if (CopyBillLine(Convert.ToInt32(dr["num"])) == true)
                {
                    LoadTable();
                }
            }

            fChooseForEditing.Dispose();
        }

        /// <summary>
        /// Opens the focused line in module Pos_Move_Butsaalt_Mongol_account. Values are passed by
        /// position: line id, record id, openedAt, warehouse, VAT flag, date, editable flag,
        /// repair-others right, a constant true, and the author id. A true first result reloads the
        /// lines and marks the database as changed.
        /// </summary>
        private void ButtonEdit_Click(object sender, ItemClickEventArgs e)
        {
            if (WarehouseSelector._choosed_id < 0)
            {
                MessageBox.Show("Агуулах сонгоно уу");
                return;
            }

            int temp_id = -1;
            if (gvGridLines.FocusedRowHandle >= 0)
            {
                temp_id = Convert.ToInt32(gvGridLines.GetFocusedDataRow()["id"]);
            }
            else return;

            // The module may edit only while the record is unconfirmed and both isEditable and
            // canEdit hold.
            object[] Param = { temp_id, full_id, openedAt, WarehouseSelector._choosed_id, chHasVAT.Checked, deDate.DateTime, isEditable && !is_confirmed && canEdit, is_can_repair_others, true, CreatedUserID};

            object[] r = PluginInterface.FormPlugin.ShowModule("Pos_Move_Butsaalt_Mongol_account", Param).resultList;

            if (r == null)
            {
                MessageBox.Show("Өгөгдөл мөр дарцагласан байна");
            }
            else if (r.Length > 0)
            {
                if (!NULL.Contains(r[0]))
                {
                    if (Convert.ToBoolean(r[0]) == true)
                    {
                        LoadTable();
                        IsDBChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the focused line after the permission check and a Yes/No prompt. The id-null
        /// branch lets the same statement remove an unattached draft line, since a new record has
        /// no id to match.
        /// </summary>
        private void ButtonDelete_Click(object sender, ItemClickEventArgs e)
        {
            int temp_id = -1;
            if (gvGridLines.FocusedRowHandle >= 0)
            {
                temp_id = Convert.ToInt32(gvGridLines.GetFocusedDataRow()["id"]);
            }
            else return;

            if (full_id != String.Empty && is_can_repair_others == false && CreatedUserID != UserID)
            {
                MessageBox.Show("Та ажилтны бусдын бичилтийг устгах эрхгүй байна!");
                return;
            }

            if (MessageBox.Show("Мөрийг устга ?", "Асуулт", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                return;

            SqlCommand sqlc_trans = new SqlCommand("delete from " + tMainTable + "_Portal_u_1_u_RenvoVik where num=@num and (" + tMainTable + "_id=@th_id or " + tMainTable + "_id is null)", Conn);

            sqlc_trans.Parameters.Add("@num", SqlDbType.Int).Value = temp_id;
            sqlc_trans.Parameters.Add("@th_id", SqlDbType.NVarChar, 200).Value = full_id;

            try
            {
                sqlc_trans.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                SetOrShowErrMsg("Устгахад алдаа гарлаа : " + err.Message);
                return;
            }
            sqlc_trans.Dispose();

            IsDBChanged = true;

            // Reloading also refreshes calcTotal from the footer sum.
            LoadTable();
        }

        /// <summary>
        /// Reloads lines into the tMainTable table of dataSet by record id, or for a new record by
        /// a NULL id together with openedAt, the user and the warehouse. The focused row index is
        /// kept but clamped to the last row, so focus on row 5 with 3 rows returned moves to row 2.
        /// Afterwards calcTotal takes the TotalSum footer sum, which recomputes the balance; a null
        /// sum leaves calcTotal unchanged.
        /// </summary>
        public void LoadTable()
        {
            int i = gvGridLines.FocusedRowHandle;

            if (full_id == String.Empty)
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@th_id", SqlDbType.NVarChar, 200)).Value = DBNull.Value;
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@Date", SqlDbType.DateTime)).Value = openedAt;
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@cPerson_id", SqlDbType.Int)).Value = PluginInterface.FormPlugin.UserID;

                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@cWhareHouse_id", SqlDbType.Int)).Value = WarehouseSelector._choosed_id;
            }
            else
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@th_id", SqlDbType.NVarChar, 200)).Value = full_id;
            }

            PluginInterface.FormPlugin.DBRes.Fill(dataSet, "fetch_sp_08_Select_Move_Butsaalt_u1_u_RenvoVik", tMainTable, CommandType.StoredProcedure);
            gcGridLines.DataSource = dataSet.Tables[tMainTable];

            if (i > -1)
            {
                if (gvGridLines.RowCount > i)
                {
                    gvGridLines.FocusedRowHandle = i;
                }
                else
                {
                    gvGridLines.FocusedRowHandle = gvGridLines.RowCount - 1;
                }
            }

            if (NULL.Contains(gvGridLines.Columns["TotalSum"].SummaryItem.SummaryValue) == false)
            {
                calcTotal.Value = Convert.ToDecimal(gvGridLines.Columns["TotalSum"].SummaryItem.SummaryValue);
            }
        }

        /// <summary>
        /// Fills the accounting grid for this record only in is_OF_DB mode. That is also the only
        /// mode in which the accounting tab, and with it btnPostAccounting_Click, remains on the
        /// form.
        /// </summary>
        public void LoadAccMoveLine()
        {
            if (PluginInterface.FormPlugin.DefaultSettings.is_OF_DB == true)
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@th_id", SqlDbType.NVarChar, 200)).Value = full_id;
                PluginInterface.FormPlugin.DBRes.Fill(dataSet, " select acm.acc_code, acm.acc_name, aml.cBranch_id ,b.cBranch_code, b.cBranch_name,aml.Amount,aml.AmountKind,aml.account_id,aml.PartnerKind_cCode,aml.cPartner_id, cc.cPartner_name , aml.PartnerKind_id,aml.Notes,aml.Notes_2, aml.cExpenseItem_id, ceit.cExpenseItem_name,aml.Qty from itm_Move_Butsaalt_Mongol_account_u_RenvoVik as aml left join Maccount as acm on acm.account_id=aml.account_id left join cBranch as b on b.cBranch_id=aml.cBranch_id left join cPartner as cc on cc.cPartner_id=aml.cPartner_id left join cExpenseItem ceit on ceit.cExpenseItem_id=aml.cExpenseItem_id where " + tMainTable + "_id=@th_id", accMoveLineTable);
                gcAccMoveLines.DataSource = dataSet.Tables[accMoveLineTable];
            }
        }

        /// <summary>
        /// Overload for a result array whose first item is a line id. It reloads the lines and
        /// focuses that row through SetFocusNewRow_OnGrid, and does nothing for a null or empty
        /// array or a null first item.
        /// </summary>
        private void LoadTable(object[] selectedParams)
        {
            if (selectedParams == null || selectedParams.Length == 0 || NULL.Contains(selectedParams[0])) return;

            IsDBChanged = true;
            LoadTable();

            SetFocusNewRow_OnGrid(gvGridLines, dataSet.Tables[tMainTable], Convert.ToInt32(selectedParams[0]), "id");
        }

        #region buttons events

        /// <summary>
        /// Posts accounting by hand. It is refused when the accounting grid already holds rows, and
        /// a new record is validated and saved first so that the posting has an id.
        /// </summary>
        private void btnPostAccounting_Click(object sender, EventArgs e)
        {
            if (dataSet.Tables[accMoveLineTable].Rows.Count > 0)
            {
                MessageBox.Show("Санхүүгийн бичилт аль хэдийн үүссэн байна");
                return;
            }

            if (full_id == String.Empty)
            {
                if (ValidateInput() == false) return;

                SqlTransaction trans;
                trans = Conn.BeginTransaction();

                if (SaveHeader(trans) == false) return;

                trans.Commit();
            }

            if (PostAccounting() == false) return;

            LoadAccMoveLine();

            // Index 1 is the accounting tab, the second page in tabControl.
            tabControl.SelectedTabPageIndex = 1;
        }

        #endregion

        private void editMenuItem_Click(object sender, EventArgs e)
        {
            ButtonEdit_Click(null, null);
        }

        private void deleteMenuItem_Click(object sender, EventArgs e)
        {
            ButtonDelete_Click(null, null);
        }

        /// <summary>
        /// Ellipsis opens the partner module with the current partner id and the user, and Delete
        /// clears the choice. Convert.ToInt32 turns a null value into 0, while a value that cannot
        /// convert, such as DBNull, leaves -1.
        /// </summary>
        private void luePartner_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                int temp_id = -1;
                try
                {
                    temp_id = Convert.ToInt32(luePartner.EditValue);
                }
                catch
                {
                }
                object[] Param = { temp_id, UserID };

                object[] r = PluginInterface.FormPlugin.ShowModule("Pos_Move_Butsaalt_Partner", Param).resultList;

                if (r == null)
                {
                    MessageBox.Show("Харилцагч хэсгээс информаци татаж чадсангүй");
                    return;
                }
                else if (r.Length > 1)
                {
                    // A true second result means the partner list changed, so it is reloaded. A
                    // positive first result is selected afterwards, so a newly created partner is
                    // already in the list.
                    if (!NULL.Contains(r[1]))
                    {
                        if (Convert.ToBoolean(r[1]) == true)
                        {
                            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@th_id", SqlDbType.NVarChar, 200)).Value = full_id;
                            PluginInterface.FormPlugin.DBRes.Fill(dataSet, "exec sp_01_ItemPartnersR1_Portal_u_RenvoVik @th_id", "Partners");
                            luePartner.Properties.DataSource = dataSet.Tables["Partners"];
                        }
                    }

                    if (!NULL.Contains(r[0]))
                    {
                        if (Convert.ToInt32(r[0]) > 0)
                        {
                            luePartner.EditValue = Convert.ToInt32(r[0]);
                        }
                    }
                }
            }

            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                luePartner.EditValue = null;
            }
        }

        private void deDateVATwriten_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                deDateVATwriten.EditValue = null;
            }
        }

        /// <summary>
        /// For example, a total of 10000, cash of 3000 and credit of 2000 give a balance of 5000.
        /// Setting the balance fires its handler, which recomputes credit as 10000 - 3000 - 5000 =
        /// 2000, the value it already had.
        /// </summary>
        private void calcTotal_EditValueChanged(object sender, EventArgs e)
        {
            calcBalance.Value = calcTotal.Value - calcCashOut.Value - calcCredit.Value;
        }

        /// <summary>
        /// Uses the same formula as the handler on calcTotal, run when the cash amount changes.
        /// </summary>
        private void calcCashOut_EditValueChanged(object sender, EventArgs e)
        {
            calcBalance.Value = calcTotal.Value - calcCashOut.Value - calcCredit.Value;
        }

        /// <summary>
        /// With the guard off, the balance handler triggered by this assignment only updates
        /// deDateEndAU and then returns, so credit is not written back.
        /// </summary>
        private void calcCredit_EditValueChanged(object sender, EventArgs e)
        {
            if (isRecalcEnabled == false) return;

            isRecalcEnabled = false;

            calcBalance.Value = calcTotal.Value - calcCashOut.Value - calcCredit.Value;

            isRecalcEnabled = true;
        }

        /// <summary>
        /// The deDateEndAU lock runs before the guard, so it follows every balance change, and a
        /// zero balance also clears the date. When the user edits the balance, credit absorbs the
        /// difference: a total of 10000, cash of 3000 and a typed balance of 1000 give a credit of
        /// 6000.
        /// </summary>
        private void calcBalance_EditValueChanged(object sender, EventArgs e)
        {
            if (calcBalance.Value != Decimal.Zero)
            {
                deDateEndAU.Properties.ReadOnly = false;
            }
            else
            {
                deDateEndAU.Properties.ReadOnly = true;
                deDateEndAU.EditValue = null;
            }

            if (isRecalcEnabled == false) return;

            isRecalcEnabled = false;

            calcCredit.Value = calcTotal.Value - calcCashOut.Value - calcBalance.Value;

            isRecalcEnabled = true;
        }

        /// <summary>
        /// Reads the chosen warehouse row's rights and recomputes the enabled states. isBatlah and
        /// canConfirm govern btnConfirm, while save, add, delete and VAT return also require the
        /// record to be unconfirmed. chHasVAT_CheckedChanged also sets btnCopyPartner, so whichever
        /// runs last decides its state.
        /// </summary>
        private void WarehouseSelector_EditValueChanged(object sender, EventArgs e)
        {
            if (!NULL.Contains(WarehouseSelector._GetColumnValue("is_can_edit")))
                canEdit = Convert.ToBoolean(WarehouseSelector._GetColumnValue("is_can_edit"));

            if (!NULL.Contains(WarehouseSelector._GetColumnValue("is_batlah")))
                canConfirm = Convert.ToBoolean(WarehouseSelector._GetColumnValue("is_batlah"));

            btnSave.Enabled = isEditable && canEdit && !is_confirmed;
            btnDeleteLine.Enabled = isEditable && canEdit && !is_confirmed;
            btnAddLine.Enabled = isEditable && canEdit && !is_confirmed;
            deleteMenuItem.Enabled = isEditable && canEdit && !is_confirmed;
            btnConfirm.Enabled = isBatlah && canConfirm;
            btnCopyPartner.Enabled = isEditable && canEdit;
            btnCopyCredit.Enabled = isEditable && canEdit;
            btnReturnVat.Enabled = isEditable && canEdit && !is_confirmed;
        }

        /// <summary>
        /// Hides the user_code columns and shows the ones named by the calName table.
        /// </summary>
        private void LoadGridLines()
        {
            for (int i = 0; i < gvGridLines.Columns.Count; i++)
            {
                // Field names must be longer than nine characters, so a column named exactly
                // user_code would stay visible while user_code1 is hidden.
                if (gvGridLines.Columns[i].FieldName.Length > 9)
                {
                    if (gvGridLines.Columns[i].FieldName.Substring(0, 9) == "user_code")
                        gvGridLines.Columns[i].Visible = false;
                }
            }

            // An empty calName result hides the whole calculation band. Otherwise row i names
            // column user_code(i+1), and setting VisibleIndex to i shows it again; for example,
            // row 0 gives user_code1 its cWhareHouse_name caption and places it first.
            PluginInterface.FormPlugin.DBRes.Fill(dataSet, "sp_pos_02_calNameR1_sp_pos_02_calNameR1_u1_u_RenvoVik", "calName");
            if (dataSet.Tables["calName"].Rows.Count == 0)
            {
                bandCalc.Visible = false;
            }
            for (int i = 0; i < dataSet.Tables["calName"].Rows.Count; i++)
            {
                gvGridLines.Columns["user_code" + (i + 1).ToString()].Caption = dataSet.Tables["calName"].Rows[i]["cWhareHouse_name"].ToString();
                gvGridLines.Columns["user_code" + (i + 1).ToString()].VisibleIndex = i;
            }
        }

        /// <summary>
        /// A double-click opens the line editor only when _static._MouseCheck accepts the event and
        /// btnEditLine is enabled, so the cost-visibility rule in frmManage_Load applies here too.
        /// </summary>
        private void gcGridLines_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (!_static._MouseCheck(e, gvGridLines))
                return;

            if (btnEditLine.Enabled == true)
                ButtonEdit_Click(null, null);
        }

        /// <summary>
        /// The VAT date and the copy-partner button are usable only with VAT ticked. A stored VAT
        /// date stays in the disabled editor, and ValidateInput rejects it in that case.
        /// </summary>
        private void chHasVAT_CheckedChanged(object sender, EventArgs e)
        {
            lblVatDate.Enabled = chHasVAT.Checked;

            deDateVATwriten.Enabled = chHasVAT.Checked;
            btnCopyPartner.Enabled = chHasVAT.Checked;
        }

        /// <summary>
        /// The search check item turns the grid's auto-filter row on or off.
        /// </summary>
        private void searchToggle_EditValueChanged(object sender, EventArgs e)
        {
            gvGridLines.OptionsView.ShowAutoFilterRow = Convert.ToBoolean(searchToggle.EditValue);
        }
    }
}
