namespace Pos_Move_Butsaalt
{
    partial class FChooseProduct
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.bOk = new DevExpress.XtraEditors.SimpleButton();
            this.bCancel = new DevExpress.XtraEditors.SimpleButton();
            this.gcGridLines = new DevExpress.XtraGrid.GridControl();
            this.gvGridLines = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGoodCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGoodName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCnt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcGridLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvGridLines)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.bOk);
            this.panel1.Controls.Add(this.bCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 301);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(793, 37);
            this.panel1.TabIndex = 0;
            // 
            // bOk
            // 
            this.bOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bOk.Location = new System.Drawing.Point(573, 6);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(116, 23);
            this.bOk.TabIndex = 1;
            this.bOk.Text = "Сонгох";
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(695, 6);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(90, 23);
            this.bCancel.TabIndex = 0;
            this.bCancel.Text = "Болих";
            // 
            // gcGridLines
            // 
            this.gcGridLines.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcGridLines.Location = new System.Drawing.Point(0, 0);
            this.gcGridLines.MainView = this.gvGridLines;
            this.gcGridLines.Name = "gcGridLines";
            this.gcGridLines.Size = new System.Drawing.Size(793, 301);
            this.gcGridLines.TabIndex = 2;
            this.gcGridLines.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvGridLines});
            this.gcGridLines.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gcGridLines_MouseDoubleClick);
            // 
            // gvGridLines
            // 
            this.gvGridLines.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colNum,
            this.colGoodCode,
            this.colGoodName,
            this.colCnt,
            this.colAmount});
            this.gvGridLines.GridControl = this.gcGridLines;
            this.gvGridLines.Name = "gvGridLines";
            this.gvGridLines.OptionsBehavior.Editable = false;
            this.gvGridLines.OptionsView.ShowGroupPanel = false;
            // 
            // colNum
            // 
            this.colNum.Caption = "№";
            this.colNum.FieldName = "num";
            this.colNum.Name = "colNum";
            this.colNum.Visible = true;
            this.colNum.VisibleIndex = 0;
            this.colNum.Width = 50;
            // 
            // colGoodCode
            // 
            this.colGoodCode.Caption = "Код";
            this.colGoodCode.FieldName = "good_code";
            this.colGoodCode.Name = "colGoodCode";
            this.colGoodCode.Visible = true;
            this.colGoodCode.VisibleIndex = 1;
            this.colGoodCode.Width = 90;
            // 
            // colGoodName
            // 
            this.colGoodName.Caption = "Нэр";
            this.colGoodName.FieldName = "good_name";
            this.colGoodName.Name = "colGoodName";
            this.colGoodName.Visible = true;
            this.colGoodName.VisibleIndex = 2;
            this.colGoodName.Width = 250;
            // 
            // colCnt
            // 
            this.colCnt.Caption = "Тоо";
            this.colCnt.FieldName = "Cnt";
            this.colCnt.Name = "colCnt";
            this.colCnt.Visible = true;
            this.colCnt.VisibleIndex = 3;
            this.colCnt.Width = 70;
            // 
            // colAmount
            // 
            this.colAmount.Caption = "Дүн";
            this.colAmount.FieldName = "Amount";
            this.colAmount.Name = "colAmount";
            this.colAmount.Visible = true;
            this.colAmount.VisibleIndex = 4;
            this.colAmount.Width = 100;
            // 
            // FChooseProduct
            // 
            this.AcceptButton = this.bOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(793, 338);
            this.Controls.Add(this.gcGridLines);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FChooseProduct";
            this.ShowIcon = false;
            this.Text = "Бараа сонгох";
            this.Shown += new System.EventHandler(this.FChooseProduct_Shown);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcGridLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvGridLines)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.SimpleButton bOk;
        private DevExpress.XtraEditors.SimpleButton bCancel;
        private DevExpress.XtraGrid.GridControl gcGridLines;
        public DevExpress.XtraGrid.Views.Grid.GridView gvGridLines;
        private DevExpress.XtraGrid.Columns.GridColumn colNum;
        private DevExpress.XtraGrid.Columns.GridColumn colGoodCode;
        private DevExpress.XtraGrid.Columns.GridColumn colGoodName;
        private DevExpress.XtraGrid.Columns.GridColumn colCnt;
        private DevExpress.XtraGrid.Columns.GridColumn colAmount;
    }
}
