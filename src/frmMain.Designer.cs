namespace MIP_Core_Tool
{
    partial class frmMain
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
            this.btnCoreFeed = new System.Windows.Forms.Button();
            this.btnCoreReconcilation = new System.Windows.Forms.Button();
            this.labelVersion = new System.Windows.Forms.Label();
            this.btnSetup = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnCoreFeed
            // 
            this.btnCoreFeed.Location = new System.Drawing.Point(40, 31);
            this.btnCoreFeed.Name = "btnCoreFeed";
            this.btnCoreFeed.Size = new System.Drawing.Size(138, 60);
            this.btnCoreFeed.TabIndex = 0;
            this.btnCoreFeed.Text = "Core Feed";
            this.btnCoreFeed.UseVisualStyleBackColor = true;
            this.btnCoreFeed.Click += new System.EventHandler(this.btnCoreFeed_Click);
            // 
            // btnCoreReconcilation
            // 
            this.btnCoreReconcilation.Location = new System.Drawing.Point(217, 31);
            this.btnCoreReconcilation.Name = "btnCoreReconcilation";
            this.btnCoreReconcilation.Size = new System.Drawing.Size(138, 60);
            this.btnCoreReconcilation.TabIndex = 1;
            this.btnCoreReconcilation.Text = "Core Reconciliation";
            this.btnCoreReconcilation.UseVisualStyleBackColor = true;
            this.btnCoreReconcilation.Click += new System.EventHandler(this.btnCoreReconcilation_Click);
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new System.Drawing.Point(204, 316);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(187, 17);
            this.labelVersion.TabIndex = 2;
            this.labelVersion.Text = "Version 1.4.12 31-Aug-2017";
            this.labelVersion.Click += new System.EventHandler(this.labelVersion_Click);
            // 
            // btnSetup
            // 
            this.btnSetup.Location = new System.Drawing.Point(40, 113);
            this.btnSetup.Name = "btnSetup";
            this.btnSetup.Size = new System.Drawing.Size(138, 60);
            this.btnSetup.TabIndex = 3;
            this.btnSetup.Text = "Setup";
            this.btnSetup.UseVisualStyleBackColor = true;
            this.btnSetup.Click += new System.EventHandler(this.btnSetup_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 342);
            this.Controls.Add(this.btnSetup);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.btnCoreReconcilation);
            this.Controls.Add(this.btnCoreFeed);
            this.Name = "frmMain";
            this.Text = "Main Menu - MIP-Core";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCoreFeed;
        private System.Windows.Forms.Button btnCoreReconcilation;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Button btnSetup;
    }
}
