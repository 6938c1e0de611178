/*
 * Stand-in for Crystal Reports (CrystalDecisions.*), a Windows report renderer that no registry
 * here serves. It has only the members the program calls: a report keeps its parameter values and
 * data source, and the viewer shows them, the parameters above a read-only grid of the rows of
 * the data source's first table.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : Component
    {
        public readonly SortedDictionary<int, object> ParameterValues = new SortedDictionary<int, object>();
        public DataSet DataSource { get; private set; }

        public void SetParameterValue(int index, object value)
        {
            ParameterValues[index] = value;
        }

        public void SetDataSource(DataSet dataSet)
        {
            DataSource = dataSet;
        }
    }

    public class ReportClass : ReportDocument
    {
    }
}

namespace CrystalDecisions.Windows.Forms
{
    using CrystalDecisions.CrystalReports.Engine;

    public class CrystalReportViewer : UserControl
    {
        private readonly Label parameters = new Label { Dock = DockStyle.Top, Height = 24 };
        private readonly DataGridView rows = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        private object reportSource;

        public CrystalReportViewer()
        {
            Controls.Add(rows);
            Controls.Add(parameters);
        }

        public int ActiveViewIndex { get; set; }
        public bool EnableDrillDown { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ShowCopyButton { get; set; }
        public bool ShowExportButton { get; set; }
        public bool ShowGotoPageButton { get; set; }
        public bool ShowGroupTreeButton { get; set; }
        public bool ShowParameterPanelButton { get; set; }

        public object ReportSource
        {
            get { return reportSource; }
            set
            {
                reportSource = value;
                ReportDocument report = (ReportDocument)value;
                parameters.Text = string.Join("   ", report.ParameterValues.Values);
                rows.DataSource = report.DataSource != null && report.DataSource.Tables.Count > 0 ? report.DataSource.Tables[0] : null;
            }
        }
    }
}
