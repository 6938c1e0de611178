namespace MIP_Core_Tool
{
    partial class frmCoreFeed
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
            this.labelYear = new System.Windows.Forms.Label();
            this.textYear = new System.Windows.Forms.TextBox();
            this.labelPeriod = new System.Windows.Forms.Label();
            this.textPeriod = new System.Windows.Forms.TextBox();
            this.buttonRetrieve = new System.Windows.Forms.Button();
            this.buttonCreateFeed = new System.Windows.Forms.Button();
            this.buttonMarkSent = new System.Windows.Forms.Button();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.colDocID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDocDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCOREFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGL = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFund = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCostCenter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDebit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCredit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelYear
            // 
            this.labelYear.AutoSize = true;
            this.labelYear.Location = new System.Drawing.Point(16, 22);
            this.labelYear.Name = "labelYear";
            this.labelYear.TabIndex = 0;
            this.labelYear.Text = "Year";
            // 
            // textYear
            // 
            this.textYear.Location = new System.Drawing.Point(60, 19);
            this.textYear.Name = "textYear";
            this.textYear.Size = new System.Drawing.Size(70, 22);
            this.textYear.TabIndex = 1;
            // 
            // labelPeriod
            // 
            this.labelPeriod.AutoSize = true;
            this.labelPeriod.Location = new System.Drawing.Point(145, 22);
            this.labelPeriod.Name = "labelPeriod";
            this.labelPeriod.TabIndex = 2;
            this.labelPeriod.Text = "Period";
            // 
            // textPeriod
            // 
            this.textPeriod.Location = new System.Drawing.Point(200, 19);
            this.textPeriod.Name = "textPeriod";
            this.textPeriod.Size = new System.Drawing.Size(50, 22);
            this.textPeriod.TabIndex = 3;
            // 
            // buttonRetrieve
            // 
            this.buttonRetrieve.Location = new System.Drawing.Point(280, 12);
            this.buttonRetrieve.Name = "buttonRetrieve";
            this.buttonRetrieve.Size = new System.Drawing.Size(150, 36);
            this.buttonRetrieve.TabIndex = 4;
            this.buttonRetrieve.Text = "Retrieve";
            this.buttonRetrieve.UseVisualStyleBackColor = true;
            this.buttonRetrieve.Click += new System.EventHandler(this.buttonRetrieve_Click);
            // 
            // buttonCreateFeed
            // 
            this.buttonCreateFeed.Location = new System.Drawing.Point(440, 12);
            this.buttonCreateFeed.Name = "buttonCreateFeed";
            this.buttonCreateFeed.Size = new System.Drawing.Size(150, 36);
            this.buttonCreateFeed.TabIndex = 5;
            this.buttonCreateFeed.Text = "Create Feed File";
            this.buttonCreateFeed.Enabled = false;
            this.buttonCreateFeed.UseVisualStyleBackColor = true;
            this.buttonCreateFeed.Click += new System.EventHandler(this.buttonCreateFeed_Click);
            // 
            // buttonMarkSent
            // 
            this.buttonMarkSent.Location = new System.Drawing.Point(600, 12);
            this.buttonMarkSent.Name = "buttonMarkSent";
            this.buttonMarkSent.Size = new System.Drawing.Size(150, 36);
            this.buttonMarkSent.TabIndex = 6;
            this.buttonMarkSent.Text = "Mark Sent";
            this.buttonMarkSent.Enabled = false;
            this.buttonMarkSent.UseVisualStyleBackColor = true;
            this.buttonMarkSent.Click += new System.EventHandler(this.buttonMarkSent_Click);
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDocID,
            this.colDocDate,
            this.colCOREFlag,
            this.colGL,
            this.colFund,
            this.colCostCenter,
            this.colDebit,
            this.colCredit});
            this.dataGridView.Location = new System.Drawing.Point(16, 60);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.Size = new System.Drawing.Size(960, 440);
            this.dataGridView.TabIndex = 7;
            // 
            // colDocID
            // 
            this.colDocID.HeaderText = "Doc ID";
            this.colDocID.Name = "colDocID";
            // 
            // colDocDate
            // 
            this.colDocDate.HeaderText = "Doc Date";
            this.colDocDate.Name = "colDocDate";
            // 
            // colCOREFlag
            // 
            this.colCOREFlag.HeaderText = "CORE Flag";
            this.colCOREFlag.Name = "colCOREFlag";
            // 
            // colGL
            // 
            this.colGL.HeaderText = "GL";
            this.colGL.Name = "colGL";
            // 
            // colFund
            // 
            this.colFund.HeaderText = "Fund";
            this.colFund.Name = "colFund";
            // 
            // colCostCenter
            // 
            this.colCostCenter.HeaderText = "Cost Center";
            this.colCostCenter.Name = "colCostCenter";
            // 
            // colDebit
            // 
            this.colDebit.HeaderText = "Debit";
            this.colDebit.Name = "colDebit";
            // 
            // colCredit
            // 
            this.colCredit.HeaderText = "Credit";
            this.colCredit.Name = "colCredit";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 511);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(992, 22);
            this.statusStrip1.TabIndex = 8;
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // frmCoreFeed
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 533);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.buttonMarkSent);
            this.Controls.Add(this.buttonCreateFeed);
            this.Controls.Add(this.buttonRetrieve);
            this.Controls.Add(this.textPeriod);
            this.Controls.Add(this.labelPeriod);
            this.Controls.Add(this.textYear);
            this.Controls.Add(this.labelYear);
            this.Name = "frmCoreFeed";
            this.Text = "Core Feed";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelYear;
        private System.Windows.Forms.TextBox textYear;
        private System.Windows.Forms.Label labelPeriod;
        private System.Windows.Forms.TextBox textPeriod;
        private System.Windows.Forms.Button buttonRetrieve;
        private System.Windows.Forms.Button buttonCreateFeed;
        private System.Windows.Forms.Button buttonMarkSent;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDocID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDocDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCOREFlag;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGL;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFund;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCostCenter;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDebit;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCredit;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
    }
}
