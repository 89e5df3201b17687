/*
 * Lists documents for a date range through a stored procedure, shows the lines of the focused
 * document, and opens dialogs to create, edit, delete, print or settle them. fillAll saves the
 * focused row, clears isMainDataLoaded, starts loadTimer and runs LoadMainData under ShowLoading.
 * loadTimer_Tick binds the grid once that flag is set, restores focus, then calls FillGrid2 for
 * the lines and FillButtonStatus for the buttons. Every action that changes the database sets
 * IsDBChanged and calls fillAll again. All queries share dataSet and the DBRes parameter list, so
 * parameters must be added right before the Fill that uses them.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Pos_Move_Butsaalt
{
    public partial class PMain : PluginInterface.FormPlugin
    {
        /// <summary>
        /// Every DBRes.Fill in the form writes into this one DataSet under a table name; the
        /// "result" table is shared by deleteClick and delete_orderedClick, and "direction" and
        /// "ewsPri4" are each used by one method.
        /// </summary>
        System.Data.DataSet dataSet = new System.Data.DataSet();
        // Table names in dataSet: the document list, the focused document's lines and the
        // unordered tonnage.
        string documentsTable = "th_Move_Butsaalt";
        string linesTable = "th_Move_Butsaalt_lines";
        string unorderedTable = "unorderedTonn";
        // savedRowHandle: focused row handle saved before a reload; isMainDataLoaded: set once
        // LoadMainData has filled the list; focusFullId: full_id of the document to focus after
        // the next reload.
        int savedRowHandle = -1;
        bool isMainDataLoaded = false;
        string focusFullId = string.Empty;

        public PMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the five toolbar buttons from the focused document: whether it is posted, its
        /// per-row permission flag and its tonnage type, combined with the user's isEditable.
        /// </summary>
        void FillButtonStatus()
        {
            // A negative handle means no row is focused, for example an empty list, so only
            // creating a new document can be offered.
            if (gvDocuments.FocusedRowHandle < 0)
            {
                btnCreate.Enabled = isEditable;
                btnEdit.Enabled = false;
                btnDelete.Enabled = false;
                btnPrint.Enabled = false;
                btnCancelOrdered.Enabled = false;
                return;
            }

            // is_row_allowed stays false when the column holds a value that NULL.Contains matches,
            // which keeps btnDelete and btnCancelOrdered off for that row.
            bool is_row_allowed = false;
            if (!NULL.Contains(gvDocuments.GetFocusedDataRow()[StringTable.bt(-692830143)]))
            {
                is_row_allowed = Convert.ToBoolean(gvDocuments.GetFocusedDataRow()[StringTable.bt(-692830143)]);
            }

            // An empty Posting_date marks the document as unposted, and only then can it be
            // changed. Once posted, only btnEdit and btnPrint stay on.
            if (gvDocuments.GetFocusedDataRow()["Posting_date"].ToString().Length == 0)
            {
                btnCreate.Enabled = isEditable;
                btnEdit.Enabled = true;
                // For example, with isEditable true and the row flag false, the user can still
                // open and print the document but cannot delete it or cancel its ordered sum.
                btnDelete.Enabled = isEditable && is_row_allowed;
                btnPrint.Enabled = true;
                btnCancelOrdered.Enabled = isEditable && is_row_allowed;
                // Rows whose tonnage type is "кг" never get btnDelete or btnCancelOrdered, even for
                // a user who may edit.
                if (gvDocuments.GetFocusedDataRow()["client_tonnage_type"].ToString().ToLower() == "кг")
                {
                    btnDelete.Enabled = false;
                    btnCancelOrdered.Enabled = false;
                }
            }
            else
            {
                btnCreate.Enabled = false;
                btnEdit.Enabled = true;
                btnDelete.Enabled = false;
                btnPrint.Enabled = true;
                btnCancelOrdered.Enabled = false;
            }
        }
        /// <summary>
        /// Reloads the document list in the background; every database-changing action ends here.
        /// </summary>
        void fillAll()
        {
            // The handle is saved before the reload so loadTimer_Tick can put focus back near the
            // same row after the grid is rebound.
            savedRowHandle = gvDocuments.FocusedRowHandle;
            // Clear isMainDataLoaded before starting the timer so a tick cannot rebind the previous
            // result while the new load is still running.
            isMainDataLoaded = false;
            loadTimer.Start();
            ShowLoading(new PluginInterface.FLoadingForm.TheProcess(LoadMainData));
        }
        /// <summary>
        /// Runs inside ShowLoading, away from the form's controls except for reading the filter
        /// editors, and only fills documentsTable before raising isMainDataLoaded.
        /// </summary>
        void LoadMainData()
        {
            // Clearing DBRes.Params first keeps parameters left over from an earlier Fill out of
            // this stored procedure call.
            if (DBRes.Params != null)
            {
                DBRes.Params.Clear();
            }
            // The range comes from txtFromDate and txtToDate, which fillDefaultElements sets to
            // one month back from now.
            DBRes.AddParam(new SqlParameter("@fromdate", System.Data.SqlDbType.DateTime)).Value = txtFromDate.EditValue;
            DBRes.AddParam(new SqlParameter("@todate", System.Data.SqlDbType.DateTime)).Value = txtToDate.EditValue;
            // chkOwnOnly.Checked is passed as a bit, so unchecking it reloads with the flag false
            // on the next fillAll.
            DBRes.AddParam(new SqlParameter(StringTable.bt(-692824376), System.Data.SqlDbType.Bit)).Value = chkOwnOnly.Checked;
            DBRes.AddParam(new SqlParameter(StringTable.bt(-692846517), System.Data.SqlDbType.Int)).Value = UserID;
            DBRes.AddParam(new SqlParameter(StringTable.bt(-692824355), System.Data.SqlDbType.Bit)).Value = true;
            // Only fills the table. Binding happens in loadTimer_Tick because this runs inside
            // ShowLoading.
            DBRes.Fill(dataSet, StringTable.bt(-692824327), documentsTable, System.Data.CommandType.StoredProcedure);
            isMainDataLoaded = true;
        }
        /// <summary>
        /// Loads the lines of the focused document into linesTable and binds gcLines, keeping the
        /// line focus where it can.
        /// </summary>
        void FillGrid2()
        {
            string full_id = string.Empty;
            try
            {
                // With no focused row GetFocusedDataRow gives nothing to index, the exception is
                // caught and the lines are queried with an empty full_id.
                full_id = gvDocuments.GetFocusedDataRow()["full_id"].ToString();
            }
            catch
            {
                full_id = string.Empty;
            }

            // The line handle from the previous document is reused; for example handle 4 with only
            // 3 lines now focuses the last line, handle 2.
            int focusedHandle = gvLines.FocusedRowHandle;
            DBRes.AddParam(new SqlParameter("@full_id", System.Data.SqlDbType.NVarChar, 200)).Value = full_id;
            DBRes.Fill(dataSet, StringTable.bt(-692842562), linesTable, System.Data.CommandType.StoredProcedure);
            gcLines.DataSource = dataSet.Tables[linesTable];
            if (gvLines.RowCount > 0)
            {
                if (gvLines.RowCount > focusedHandle)
                {
                    gvLines.FocusedRowHandle = focusedHandle;
                }
                else
                {
                    gvLines.FocusedRowHandle = gvLines.RowCount - 1;
                }
            }
        }

        /// <summary>
        /// Prepares the form before its first activation: default date ranges, cost visibility,
        /// optional bars and the caller's result.
        /// </summary>
        void fillDefaultElements(object sender, EventArgs e)
        {
            // Permission fields such as is_can_see_cost are set here, so they must be read only
            // after this call.
            base.SetPermissionVars();
            txtToDate.EditValue = DateTime.Now;
            // AddMonths(-1) keeps the day of month where it can and clamps otherwise, so day 31
            // becomes the last day of a shorter previous month.
            txtFromDate.EditValue = Convert.ToDateTime(txtToDate.EditValue).AddMonths(-1);

            // The unordered-tonnage range starts equal to the main range but is edited separately
            // afterwards.
            txtUnorderedFromDate.EditValue = txtFromDate.EditValue;
            txtUnorderedToDate.EditValue = txtToDate.EditValue;

            // Without cost permission, cost columns in all three grids are hidden and the cash
            // slip button is disabled.
            if (!is_can_see_cost)
            {
                gvDocuments.Columns["cost"].Visible = false;
                colLineCost.Visible = false;
                colUnorderedCost.Visible = false;
                btnCashSlip.Enabled = false;
            }

            // The occupation button and the unordered bar appear only when
            // DefaultSettings.is_OF_DB is true.
            if (!DefaultSettings.is_OF_DB)
            {
                btnOccupation.Visible = false;
                unorderedBar.Visible = false;
            }

            // When the form was opened with parameters, resultList is preset to -1 and false
            // before any action takes place.
            if (paramList != null && paramList.Length > 0)
            {
                resultList = new object[] { -1, false };
            }
            // isLoading is cleared last, so gvDocuments_FocusedRowChanged ignores focus changes
            // made while the form was being set up.
            isLoading = false;
        }
        private void PMain_Activated(object sender, EventArgs e)
        {
            // The list loads on the first activation only; later reloads follow the form's own
            // changes and the date range.
            Activated -= PMain_Activated;
            // A first parameter that NULL.Contains does not match becomes focusFullId, so the
            // first reload focuses that document.
            if (paramList != null && paramList.Length > 0 && !NULL.Contains(paramList[0]))
            {
                focusFullId = paramList[0].ToString();
            }
            fillAll();
            // Runs right after fillAll has started the background load; it queries sel_ewsPri on
            // the UI thread to set the price columns.
            SetViewBandColumnVisible();
        }
        private void PMain_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        private void gcDocuments_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // When _MouseCheck rejects the click for gvDocuments, the double click does nothing.
            if (!PluginInterface._static._MouseCheck(e, gvDocuments))
            {
                return;
            }
            editMethod();
        }
        private void gvDocuments_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // During setup the handler returns early; after that each focus change reloads the
            // lines and the button states.
            if (isLoading)
            {
                return;
            }
            FillGrid2();
            FillButtonStatus();
        }

        private void createClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Manage gets no full_id here, so it opens for a new document; isDeletable is copied
            // from isEditable.
            Manage manage = new Manage();
            manage.isBatlah = this.isBatlah;
            manage.isEditable = this.isEditable;
            manage.isDeletable = this.isEditable;
            manage.is_can_see_cost = this.is_can_see_cost;
            manage.Conn = this.Conn;
            manage.ShowDialog();
            if (manage.IsDBChanged)
            {
                // manage.full_id is read before Dispose so the new document can be focused after
                // the reload.
                focusFullId = manage.full_id;
                IsDBChanged = true;
                fillAll();
            }
            manage.Dispose();
        }
        private void editClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            editMethod();
        }
        /// <summary>
        /// Opens the focused document in Manage, read-only once it is posted, and reloads the list
        /// if the dialog changed the database.
        /// </summary>
        void editMethod()
        {
            string full_id = string.Empty;
            try
            {
                full_id = gvDocuments.GetFocusedDataRow()["full_id"].ToString();
            }
            catch
            {
                return;
            }

            int CreatedUserID = -1;
            try
            {
                // When CreatedUserID is null or not numeric, the current UserID is used, treating
                // the document as the user's own.
                CreatedUserID = Convert.ToInt32(gvDocuments.GetFocusedDataRow()["CreatedUserID"]);
            }
            catch
            {
                CreatedUserID = UserID;
            }

            bool is_posted = false;
            if (gvDocuments.GetFocusedDataRow()["Posting_date"].ToString().Length > 0) { is_posted = true; }

            // A posted document turns isBatlah, isEditable and isDeletable off; for example an
            // editable user opening a posted document gets all three false.
            Manage manage = new Manage
            {
                full_id = full_id,
                Conn = this.Conn,
                isBatlah = this.isBatlah && !is_posted,
                isEditable = this.isEditable && !is_posted,
                isDeletable = this.isEditable && !is_posted,
                is_can_see_cost = this.is_can_see_cost,
                is_can_repair_others = this.is_can_repair_others,
                CreatedUserID = CreatedUserID
            };
            manage.ShowDialog();
            if (manage.IsDBChanged)
            {
                IsDBChanged = true;
                fillAll();
            }
            manage.Dispose();
        }
        /// <summary>
        /// Deletes the focused document after an ownership check, a journal lookup and a
        /// confirmation, then reloads the list.
        /// </summary>
        private void deleteClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string full_id = string.Empty;
            try
            {
                full_id = gvDocuments.GetFocusedDataRow()["full_id"].ToString();
            }
            catch
            {
                return;
            }

            int CreatedUserID = -1;
            try
            {
                CreatedUserID = Convert.ToInt32(gvDocuments.GetFocusedDataRow()["CreatedUserID"]);
            }
            catch
            {
                CreatedUserID = UserID;
            }

            // Users without is_can_repair_others may delete only documents whose CreatedUserID
            // equals their own UserID.
            if (is_can_repair_others == false && CreatedUserID != UserID)
            {
                MessageBox.Show(StringTable.bt(-692824385));
                return;
            }

            DBRes.AddParam(new SqlParameter("@full_id", System.Data.SqlDbType.NVarChar, 50)).Value = full_id;
            DBRes.Fill(dataSet, "SELECT is_adjustment FROM journal WITH (NOLOCK) WHERE full_id = @full_id", "result");
            // Deletion goes on only when the journal query returns no row for this full_id.
            if (dataSet.Tables["result"].Rows.Count > 0)
            {
                MessageBox.Show(StringTable.bt(-692824602));
                return;
            }

            if (MessageBox.Show(StringTable.bt(-692829298), StringTable.bt(-692841392), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // One batch runs upd_NoPosting for the document and then deletes its journal rows,
            // sending full_id as a parameter.
            SqlCommand command_deldet = new SqlCommand(@"
            exec upd_NoPosting
	            @LogedUser = " + UserID.ToString() + @"
	            ,@full_id  = @full_id

            DELETE FROM journal WHERE full_id = @full_id", Conn);
            command_deldet.Parameters.Add("@full_id", System.Data.SqlDbType.NVarChar, 50).Value = full_id;
            try
            {
                command_deldet.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // On failure the command is disposed, the error text is shown after a prefix and
                // the list is not reloaded.
                command_deldet.Dispose();
                SetOrShowErrMsg(StringTable.bt(-692824920) + ex.Message);
                return;

            }
            command_deldet.Dispose();
            IsDBChanged = true;
            fillAll();
        }
        /// <summary>
        /// Plain EventArgs handlers forward to the bar-item handlers with nulls, which is possible
        /// because those handlers read neither sender nor e.
        /// </summary>
        private void editClick(object sender, EventArgs e)
        {
            editClick(null, (DevExpress.XtraBars.ItemClickEventArgs)null);
        }
        private void deleteClick(object sender, EventArgs e)
        {
            deleteClick(null, (DevExpress.XtraBars.ItemClickEventArgs)null);
        }
        /// <summary>
        /// Prints the focused document through repBarimtByFull; with no focused row nothing is
        /// printed.
        /// </summary>
        private void printClick(object sender, EventArgs e)
        {
            string full_id = string.Empty;
            try
            {
                full_id = gvDocuments.GetFocusedDataRow()["full_id"].ToString();
            }
            catch
            {
                return;
            }
            ShowPrint(new repBarimtByFull()
            {
                full_id = full_id
            });

        }
        /// <summary>
        /// Prints a cash slip for the focused document from the row returned by
        /// http_giveDirecPermissCash46.
        /// </summary>
        private void http_cashClick(object sender, EventArgs e)
        {
            string full_id = string.Empty;
            try
            {
                full_id = gvDocuments.GetFocusedDataRow()["full_id"].ToString();
            }
            catch
            {
                return;
            }

            // A null or empty Client_tonnage stops the slip with a message before any query is
            // made.
            if (NULL.Contains(gvDocuments.GetFocusedDataRow()["Client_tonnage"]) || gvDocuments.GetFocusedDataRow()["Client_tonnage"].ToString() == string.Empty)
            {
                MessageBox.Show(StringTable.bt(-692824989));
                return;
            }

            DBRes.AddParam(new SqlParameter("@full_id", System.Data.SqlDbType.NVarChar, 50)).Value = full_id;
            DBRes.Fill(dataSet, "http_giveDirecPermissCash46", "direction");
            // No direction row means no slip can be built, so the method stops with a message.
            if (dataSet.Tables["direction"].Rows.Count == 0)
            {
                MessageBox.Show(StringTable.bt(-692823305));
                return;
            }

            System.Data.DataRow directRow = dataSet.Tables["direction"].Rows[0];
            // Only documents whose tonnage type is "кг" can print a cash slip, the opposite of the
            // rule that disables btnDelete and btnCancelOrdered.
            if (directRow["client_tonnage_type"].ToString() != "кг")
            {
                MessageBox.Show(StringTable.bt(-692823436));
                return;
            }
            int line_id = Convert.ToInt32(directRow[StringTable.bt(-692846108)]);
            bool is_ndat = true;
            int account_id_cash = Convert.ToInt32(directRow[StringTable.bt(-692823671)]);
            // Null amounts count as zero; for example sum_amount_sale 100 and amount_noat 10 give
            // PrintAmount 110.
            decimal PrintAmount = Convert.ToDecimal(NULL.Contains(directRow["sum_amount_sale"]) ? 0 : directRow["sum_amount_sale"]) +
                Convert.ToDecimal(NULL.Contains(directRow["amount_noat"]) ? 0 : directRow["amount_noat"]);
            // A non-zero amount_noat selects the repCashZarlaga reports; zero or null keeps the
            // repCashOrlogo reports.
            if (!NULL.Contains(directRow["amount_noat"]) && Convert.ToDecimal(directRow["amount_noat"]) != 0)
            {
                is_ndat = false;
            }
            if (is_ndat)
            {
                // PrinterPaperWidth 5, 56 or 76 picks one report variant; a width matching none of
                // the three prints no slip.
                if (DefaultSettings.PrinterPaperWidth == 5)
                {
                    ShowPrint(new PluginForms.repCashOrlogo()
                    {
                        line_id = line_id
                        ,account_id_cash = account_id_cash
                        ,PrintAmount = PrintAmount
                        ,Note = directRow["note"].ToString().Trim()
                        ,date = Convert.ToDateTime(directRow["ExecDate"])
                    });
                }
                if (DefaultSettings.PrinterPaperWidth == 56)
                {
                    ShowPrint(new PluginForms.repCashOrlogo56()
                    {
                        line_id = line_id
                        ,account_id_cash = account_id_cash
                        ,PrintAmount = PrintAmount
                        ,Note = directRow["note"].ToString().Trim()
                        ,date = Convert.ToDateTime(directRow["ExecDate"])
                    });
                }
                if (DefaultSettings.PrinterPaperWidth == 76)
                {
                    ShowPrint(new PluginForms.repCashOrlogo76()
                    {
                        line_id = line_id
                        ,account_id_cash = account_id_cash
                        ,PrintAmount = PrintAmount
                        ,Note = directRow["note"].ToString().Trim()
                        ,date = Convert.ToDateTime(directRow["ExecDate"])
                    });
                }
            }
            else
            {
                if (DefaultSettings.PrinterPaperWidth == 5)
                {
                    ShowPrint(new PluginForms.repCashZarlaga()
                    {
                        line_id = line_id
                        ,account_id_cash = account_id_cash
                        ,PrintAmount = PrintAmount
                        ,Note = directRow["note"].ToString().Trim()
                        ,date = Convert.ToDateTime(directRow["ExecDate"])
                    });
                }
                if (DefaultSettings.PrinterPaperWidth == 56)
                {
                    ShowPrint(new PluginForms.repCashZarlaga56()
                    {
                        line_id = line_id
                        ,account_id_cash = account_id_cash
                        ,PrintAmount = PrintAmount
                        ,Note = directRow["note"].ToString().Trim()
                        ,date = Convert.ToDateTime(directRow["ExecDate"])
                    });
                }
                if (DefaultSettings.PrinterPaperWidth == 76)
                {
                    ShowPrint(new PluginForms.repCashZarlaga76()
                    {
                        line_id = line_id
                        ,account_id_cash = account_id_cash
                        ,PrintAmount = PrintAmount
                        ,Note = directRow["note"].ToString().Trim()
                        ,date = Convert.ToDateTime(directRow["ExecDate"])
                    });
                }
            }
        }
        /// <summary>
        /// Opens the named module with full_id and UserID and shows a message when it returns no
        /// resultList.
        /// </summary>
        private void occupationClick(object sender, EventArgs e)
        {
            string full_id = string.Empty;
            try
            {
                full_id = gvDocuments.GetFocusedDataRow()["full_id"].ToString();
            }
            catch
            {
                return;
            }
            object[] paramsToSend = new object[2] { full_id, UserID };
            object[] paramsToReceive = ShowModule("Pos_OrguulehEsehJAgsaaltOD", paramsToSend).resultList;

            if (paramsToReceive == null)
            {
                MessageBox.Show("Мэдээлэл олдсонгүй");
                return;
            }
        }
        /// <summary>
        /// Settles the ordered sum of the focused document against an account the user chooses,
        /// then reloads the list.
        /// </summary>
        private void delete_orderedClick(object sender, EventArgs e)
        {
            string full_id = string.Empty;
            try
            {
                full_id = gvDocuments.GetFocusedDataRow()["full_id"].ToString();
            }
            catch
            {
                return;
            }
            System.Data.DataRow Row;
            Row = gvDocuments.GetFocusedDataRow();
            // A null, zero or negative orderedSum stops the method; for example orderedSum 0 shows
            // a message and nothing runs.
            if (NULL.Contains(Row["orderedSum"]) || Convert.ToDecimal(Row["orderedSum"]) <= 0)
            {
                MessageBox.Show(StringTable.bt(-692823863));
                return;
            }

            object account_id_cash = DBNull.Value;
            object iotherOrderId = DBNull.Value;

            // The lookup takes full_id and the row's line_id and must return a first row with a
            // non-null value in the checked column.
            DBRes.AddParam(new SqlParameter("@full_id", System.Data.SqlDbType.NVarChar, 50)).Value = full_id;
            DBRes.AddParam(new SqlParameter("@line_id", System.Data.SqlDbType.Int)).Value = Row["line_id"];
            DBRes.Fill(dataSet, "select_direction_by_fullid_for_cash", "result");
            if (dataSet.Tables["result"].Rows.Count > 0 && !NULL.Contains(dataSet.Tables["result"].Rows[0][StringTable.bt(-692846108)]))
            {
                // account_id_cash and otherOrderId stay DBNull until this row supplies them, and
                // both are passed to the command below.
                account_id_cash = dataSet.Tables["result"].Rows[0][StringTable.bt(-692823671)];
                iotherOrderId = dataSet.Tables["result"].Rows[0]["otherOrderId"];

            }
            else
            {
                MessageBox.Show(StringTable.bt(-692822333));
                return;
            }

            FChooseAccount choose_account;
            int choosed_account_id = -1;
            choose_account = new FChooseAccount();
            choose_account.Conn = this.Conn;
            // Any result other than OK, such as closing the dialog, ends the action with nothing
            // written.
            if (choose_account.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                choosed_account_id = choose_account.choosed_account_id;
                choose_account.Dispose();
            }
            else
            {
                choose_account.Dispose();
                return;
            }

            // Command text and most parameter names come from StringTable; the amount sent is
            // orderedSum from the grid row, not a value read again from the database.
            SqlCommand command = new SqlCommand(StringTable.bt(-692822352), Conn);
            command.Parameters.Add("@full_id", System.Data.SqlDbType.NVarChar, 50).Value = full_id;
            command.Parameters.Add("@choosed_account_id", System.Data.SqlDbType.Int).Value = choosed_account_id;
            command.Parameters.Add(StringTable.bt(-692821261), System.Data.SqlDbType.Int).Value = account_id_cash;
            command.Parameters.Add(StringTable.bt(-692821350), System.Data.SqlDbType.Decimal).Value = Row["orderedSum"];
            command.Parameters.Add(StringTable.bt(-692821359), System.Data.SqlDbType.Int).Value = iotherOrderId;
            command.Parameters.Add(StringTable.bt(-692846517), System.Data.SqlDbType.Int).Value = UserID;
            command.Parameters.Add("@ip", System.Data.SqlDbType.VarChar, 50).Value = StringTable.bt(-692833278);
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // On failure the parameters are cleared and the command disposed before the error
                // is shown, and the list is not reloaded.
                command.Parameters.Clear();
                command.Dispose();
                SetOrShowErrMsg(StringTable.bt(-692821340) + ex.Message);
                return;
            }
            command.Dispose();
            IsDBChanged = true;
            fillAll();
        }
        /// <summary>
        /// Changing either main date reloads the document list with the new range.
        /// </summary>
        private void txtFromDate_EditValueChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            fillAll();
        }
        private void txtDate_EditValueChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            fillAll();
        }
        private void Date_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // This lookup uses the second date range (txtUnorderedFromDate, txtUnorderedToDate), not
            // the main one.
            DBRes.AddParam(new SqlParameter("@fromdate", System.Data.SqlDbType.DateTime)).Value = txtUnorderedFromDate.EditValue;
            DBRes.AddParam(new SqlParameter("@todate", System.Data.SqlDbType.DateTime)).Value = txtUnorderedToDate.EditValue;
            DBRes.AddParam(new SqlParameter(StringTable.bt(-692846517), System.Data.SqlDbType.Int)).Value = UserID;
            // Unlike the main list this fill runs directly on the UI thread and binds gcUnordered
            // at once, without loadTimer.
            DBRes.Fill(dataSet, "sel_unorderedTonn", unorderedTable);
            gcUnordered.DataSource = dataSet.Tables[unorderedTable];
        }
        private void btn_Export2Excel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Exports the document grid; the export below uses the unordered grid instead.
            ToExcel(StringTable.bt(-692818639), gcDocuments);
        }
        private void Export2ExcelClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ToExcel(StringTable.bt(-692818729), gcUnordered);
        }
        /// <summary>
        /// Runs on the UI timer and only acts once LoadMainData has set isMainDataLoaded, so the grid
        /// is bound on the UI thread after the background load finishes. Stopping loadTimer here
        /// makes each fillAll produce exactly one rebind.
        /// </summary>
        private void loadTimer_Tick(object sender, EventArgs e)
        {
            // Until the flag is set the tick does nothing and the timer keeps running.
            if (isMainDataLoaded)
            {
                gcDocuments.DataSource = dataSet.Tables[documentsTable];
                // focusFullId holds the full_id of a document that should get focus, such as one
                // just created or one passed in by the caller. It is cleared after use so later
                // reloads fall back to the saved position.
                if (focusFullId != string.Empty)
                {
                    SetFocusNewRow_OnGrid(gvDocuments, dataSet.Tables[documentsTable], focusFullId, "full_id", true);
                    focusFullId = string.Empty;
                }
                else if (gvDocuments.RowCount > 0)
                {
                    // A saved handle past the end, for example 7 with 5 rows, moves focus to the
                    // last row, handle 4.
                    if (gvDocuments.RowCount > savedRowHandle)
                    {
                        gvDocuments.FocusedRowHandle = savedRowHandle;
                    }
                    else
                    {
                        gvDocuments.FocusedRowHandle = gvDocuments.RowCount - 1;
                    }                    
                }
                // Lines and buttons are refreshed here for whichever row ended up focused after
                // the rebind.
                FillGrid2();
                FillButtonStatus();
                loadTimer.Stop();
            }
        }

        #region View

        /// <summary>
        /// Sets up the price columns in gvLines and gvUnordered from the rows of sel_ewsPri.
        /// </summary>
        void SetViewBandColumnVisible()
        {
            // Хуучин колон band-уудыг харахгүй болгоно
            for (int i = 0; i < gvLines.Columns.Count; i++)
            {
                // Only names longer than 9 characters that start with "colEwsPri" match, so a
                // column named exactly "colEwsPri" is left alone.
                if (gvLines.Columns[i].FieldName.Length > 9 && gvLines.Columns[i].FieldName.Substring(0, 9) == "colEwsPri")
                {
                    gvLines.Columns[i].Visible = false;
                }
            }

            for (int i = 0; i < gvUnordered.Columns.Count; i++)
            {
                if (gvUnordered.Columns[i].FieldName.Length > 9 && gvUnordered.Columns[i].FieldName.Substring(0, 9) == "colEwsPri")
                {
                    gvUnordered.Columns[i].Visible = false;
                }
            }

            // Одоо байгаа колон band-уудыг, 
            // Анхны колонуудыг идэвхитэй болгож
            DBRes.Fill(dataSet, "sel_ewsPri", "ewsPri4");
            // With no price rows both price bands are hidden entirely.
            if (dataSet.Tables["ewsPri4"].Rows.Count == 0)
            {
                bandLinePrices.Visible = false;
                bandUnorderedPrices.Visible = false;
            }
            for (int i = 0; i < dataSet.Tables["ewsPri4"].Rows.Count; i++)
            {
                // Row i names column colEwsPri(i+1) and sets its VisibleIndex to i, which shows it
                // again; for example two rows show colEwsPri1 and colEwsPri2 in that order.
                gvLines.Columns["colEwsPri" + (i + 1).ToString()].Caption = dataSet.Tables["ewsPri4"].Rows[i]["EwsPriName"].ToString();
                gvLines.Columns["colEwsPri" + (i + 1).ToString()].VisibleIndex = i;

                gvUnordered.Columns["colEwsPri" + (i + 1).ToString()].Caption = dataSet.Tables["ewsPri4"].Rows[i]["EwsPriName"].ToString();
                gvUnordered.Columns["colEwsPri" + (i + 1).ToString()].VisibleIndex = i;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // The designer's container releases the form's components.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
