/*
 * Shows a Crystal report in a viewer that stays hidden until asked for. The caller sets
 * s_Parameter1; Show Report builds a DataGridReport, passes that string as its first parameter and
 * binds it to rptviewer, and the same button then hides the viewer again. The button caption is
 * the only show/hide state.
 */
using VALNOVEL.Common;
using CrystalDecisions.CrystalReports.Engine;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MIP_Core_Tool
{
    public class frmPrintDataGrid : Form
    {
        public DataSet ds1;
        /// <summary>
        /// Sent as report parameter index 0 on each Show Report click.
        /// </summary>
        public string s_Parameter1;

        public frmPrintDataGrid()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnShowReport_Click(object sender, EventArgs e)
        {
            // The comparison is exact, so a changed caption text would stop the toggle from ever
            // showing the report.
            if (btnShowReport.Text == "Show Report")
            {
                if (ShowReport())
                {
                    btnShowReport.Text = "Hide Report";
                }
            }
            else
            {
                rptviewer.Hide();
                btnShowReport.Text = "Show Report";
            }
        }

        private bool ShowReport()
        {
            return RunReport();
        }

        /// <summary>
        /// Returns true on every path, even when binding fails, so the caption always flips to Hide
        /// Report.
        /// </summary>
        private bool RunReport()
        {
            bool b_ret = true;
            // Shown before binding, so a failed bind still leaves the empty viewer visible.
            rptviewer.Show();

            // A new report each click, so it always carries the current s_Parameter1; the last one is
            // disposed first.
            (rptviewer.ReportSource as IDisposable)?.Dispose();
            DataGridReport rptDataGrid = new DataGridReport();
            rptDataGrid.SetParameterValue(0, s_Parameter1);
            rptDataGrid.SetDataSource(ds1);

            // Binding errors are reported in a message box rather than raised to the caller.
            try
            {
                rptviewer.ReportSource = rptDataGrid;
            }
            catch (FileNotFoundException r)
            {
                MessageBox.Show(r.Message);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
            return b_ret;
        }

        private void frmPrintDataGrid_Load(object sender, EventArgs e)
        {

        }

        private void rptviewer_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// components is never assigned; the report last shown is disposed with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                (rptviewer.ReportSource as IDisposable)?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnShowReport = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.rptviewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            this.SuspendLayout();
            // 
            // btnShowReport
            // 
            this.btnShowReport.Location = new System.Drawing.Point(13, 12);
            this.btnShowReport.Name = "btnShowReport";
            this.btnShowReport.Size = new System.Drawing.Size(121, 46);
            this.btnShowReport.TabIndex = 0;
            this.btnShowReport.Text = "Show Report";
            this.btnShowReport.UseVisualStyleBackColor = true;
            this.btnShowReport.Click += new System.EventHandler(this.btnShowReport_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(1159, 12);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(121, 46);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // rptviewer
            // 
            this.rptviewer.ActiveViewIndex = -1;
            this.rptviewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rptviewer.Cursor = System.Windows.Forms.Cursors.Default;
            this.rptviewer.EnableDrillDown = false;
            this.rptviewer.Location = new System.Drawing.Point(13, 65);
            this.rptviewer.Name = "rptviewer";
            this.rptviewer.ShowCloseButton = false;
            this.rptviewer.ShowCopyButton = false;
            this.rptviewer.ShowExportButton = false;
            this.rptviewer.ShowGotoPageButton = false;
            this.rptviewer.ShowGroupTreeButton = false;
            this.rptviewer.ShowParameterPanelButton = false;
            this.rptviewer.Size = new System.Drawing.Size(1267, 514);
            this.rptviewer.TabIndex = 2;
            this.rptviewer.Visible = false;
            this.rptviewer.Load += new System.EventHandler(this.rptviewer_Load);
            // 
            // frmPrintDataGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1308, 591);
            this.Controls.Add(this.rptviewer);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnShowReport);
            this.Name = "frmPrintDataGrid";
            this.Text = "Print Data Grid";
            this.Load += new System.EventHandler(this.frmPrintDataGrid_Load);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnShowReport;
        private System.Windows.Forms.Button btnClose;
        private CrystalDecisions.Windows.Forms.CrystalReportViewer rptviewer;

    }
}
