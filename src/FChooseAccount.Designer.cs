namespace Pos_Move_Butsaalt
{
    partial class FChooseAccount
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
            this.r1 = new System.Windows.Forms.RadioButton();
            this.pReports = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.pReports.SuspendLayout();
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
            this.bOk.Text = "Буцаалт хийх";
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
            // r1
            // 
            this.r1.AutoSize = true;
            this.r1.Location = new System.Drawing.Point(42, 25);
            this.r1.Name = "r1";
            this.r1.Size = new System.Drawing.Size(100, 21);
            this.r1.TabIndex = 1;
            this.r1.TabStop = true;
            this.r1.Text = "radioButton1";
            this.r1.UseVisualStyleBackColor = true;
            // 
            // pReports
            // 
            this.pReports.AutoScroll = true;
            this.pReports.Controls.Add(this.r1);
            this.pReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pReports.Location = new System.Drawing.Point(0, 0);
            this.pReports.Name = "pReports";
            this.pReports.Size = new System.Drawing.Size(793, 301);
            this.pReports.TabIndex = 2;
            // 
            // FChooseAccount
            // 
            this.AcceptButton = this.bOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(793, 338);
            this.Controls.Add(this.pReports);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FChooseAccount";
            this.ShowIcon = false;
            this.Text = "Данс сонгох";
            this.Load += new System.EventHandler(this.FChooseAccount_Load);
            this.Shown += new System.EventHandler(this.FChooseAccount_Shown);
            this.panel1.ResumeLayout(false);
            this.pReports.ResumeLayout(false);
            this.pReports.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.SimpleButton bOk;
        private DevExpress.XtraEditors.SimpleButton bCancel;
        private System.Windows.Forms.RadioButton r1;
        private System.Windows.Forms.Panel pReports;
    }
}
