/*
 * Windows Forms screen that reconciles ledger balances by fund, category and object. The Retrieve
 * handler opens a SQL Server connection, sums MIP general-ledger balances from fiscal-year start
 * to the end of the chosen period, and merges each row into the shared recon collection.
 * LoadGridData then turns every recon item into a grid row and a row of recon_ds1, comparing its
 * CORE and MIP amounts. The grid is filtered by the radio buttons. The buttons enforce the order
 * Retrieve, then Compare, then Print. Export builds a time-stamped file name and hands it to
 * CreateReconOutput.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;

namespace MIP_Core_Tool
{
    public partial class frmCoreReconciliation : Form
    {
        private SqlConnection sqlConn;
        /// <summary>
        /// Set only after a successful open and cleared only after a successful close, so repeated
        /// open or close calls do nothing. It is not compared with the real state of sqlConn.
        /// </summary>
        private bool b_SQLOpen = false;
        /// <summary>
        /// Holds one item per fund/category/object key, each carrying its MIP accounts, CORE and
        /// MIP amounts and found flags. The Retrieve handler adds to it, and LoadGridData reads it,
        /// so it must already hold an instance before retrieval.
        /// </summary>
        private clsRecon recon;
        /// <summary>
        /// Rebuilt on every LoadGridData call and passed to the print form, so printing reflects
        /// the most recent compare or filter change.
        /// </summary>
        private DataSet recon_ds1;

        public frmCoreReconciliation()
        {
            // Grid setup must follow InitializeComponent, because the grid controls only exist
            // after it runs.
            InitializeComponent();
            SetupDataGridView();
            SetupBillsGrid();
        }

        /// <summary>
        /// Returns true at once when the flag says the connection is open. Otherwise it connects
        /// with Windows integrated security, using the database and server from application
        /// settings. Any exception shows a message and returns false, leaving the flag false so the
        /// next call tries again.
        /// </summary>
        private bool SQLConnectionOpen()
        {
            bool return_ok = true;
            string sDatabase, sServerInstance;

            //  If the connection is already open, return
            if (b_SQLOpen == true)
            {
                return return_ok;
            }

            sDatabase = Properties.Settings.Default.Database;
            sServerInstance = Properties.Settings.Default.ServerInstance;

            try
            {
                // Database and server are concatenated straight from the settings, so a wrong
                // value only surfaces as the failure message below.
                sqlConn = new SqlConnection("Initial Catalog=" + sDatabase + ";Data Source=" + sServerInstance + ";Integrated Security=SSPI;");
                sqlConn.Open();
            }
            catch
            {
                MessageBox.Show("SQL Database Connection failed.");
                return_ok = false;
            }

            if (return_ok == true)
            {
                b_SQLOpen = true;
            }

            return return_ok;
        }

        /// <summary>
        /// Mirrors SQLConnectionOpen. On a failed close the flag stays true, so a later open call
        /// returns true without reconnecting.
        /// </summary>
        private bool SQLConnectionClose()
        {
            bool return_ok = true;

            //  If the connection is already closed, return
            if (b_SQLOpen == false)
            {
                return return_ok;
            }

            try
            {
                sqlConn.Close();
            }
            catch
            {
                MessageBox.Show("SQL Database Close failed.");
                return_ok = false;
            }

            if (return_ok == true)
            {
                b_SQLOpen = false;
            }

            return return_ok;
        }

        /// <summary>
        /// Loads MIP balances into recon, then disables itself and enables Compare, so retrieval
        /// runs once per form.
        /// </summary>
        private void buttonRetrieveMIPData_Click(object sender, EventArgs e)
        {
            SqlDataReader rdr;

            string s_RecordType;
            decimal m_curDebit, m_curCredit;
            string s_CodeIDf_0, s_CodeIDf_1;

            string s_Category, s_Fund, s_Object;
            clsReconMIPAcct acct;
            clsReconClassStruct item;

            // Non-numeric year or period text makes Convert.ToInt32 throw before any query runs.
            DateTime dt_FiscalStart = new DateTime(Convert.ToInt32(textYear.Text), 1, 1);
            // Example: year 2024 with FiscalPeriodAdj 3 gives a fiscal start of 2023-10-01.
            dt_FiscalStart = dt_FiscalStart.AddMonths(Properties.Settings.Default.FiscalPeriodAdj * -1);
            // Continuing the example, period 2 adds one month, giving 2023-11-01. The next line
            // moves it to the last day, 2023-11-30, so the whole final month is included.
            DateTime dt_PeriodEnd = dt_FiscalStart.AddMonths(Convert.ToInt32(textPeriod.Text) - 1);
            dt_PeriodEnd = new DateTime(dt_PeriodEnd.Year, dt_PeriodEnd.Month, DateTime.DaysInMonth(dt_PeriodEnd.Year, dt_PeriodEnd.Month));

            // Sums debit and credit per fund short title, object (characters 1-4 of the GL short
            // title), category (characters 11-14), fund code and GL code. It excludes record types
            // B and E and GL codes titled NON-FEED. Because these filters sit in WHERE, rows whose
            // GL title or record type is NULL are also dropped. The reader below relies on the
            // column positions: 1 record type, 2 debit, 3 credit, 4 and 5 codes, 8 fund, 9
            // category, 10 object.
            string s_Query = "SELECT max(sEntryType) as sEntryType, max(sRecordType) as sRecordType, sum(curDebit) as curDebit, sum(curCredit) as curCredit, max(sCodeIDf_0) as sCodeIDf_0, max(sCodeIDf_1) as sCodeIDf_1, max(tblAcctCode_0.sShortTitle) as GL_ShortTitle, max(tblAcctCode_0.sType) as GL_Type, max(tblAcctCode_1.sShortTitle) as Fund_ShortTitle, max(substring(tblAcctCode_0.sShortTitle, 11, 4)) as GL_Category, max(substring(tblAcctCode_0.sShortTitle, 1, 4)) as GL_Object FROM tblGLBLBalance left outer join tblAcctCode_0 on tblAcctCode_0.sCodeID = sCodeIDf_0 left outer join tblAcctCode_1 on tblAcctCode_1.sCodeID = sCodeIDf_1 where tblGLBLBalance.dtmPostTo >= @dtmFrom and tblGLBLBalance.dtmPostTo  <= @dtmTo and tblAcctCode_0.sShortTitle <> 'NON-FEED' and  sRecordType <> 'B' and  sRecordType <> 'E' group by tblAcctCode_1.sShortTitle, substring(tblAcctCode_0.sShortTitle, 1, 4), substring(tblAcctCode_0.sShortTitle, 11, 4), sCodeIDf_1, sCodeIDf_0 order by tblAcctCode_1.sShortTitle, substring(tblAcctCode_0.sShortTitle, 1, 4), substring(tblAcctCode_0.sShortTitle, 11, 4), sCodeIDf_1, sCodeIDf_0";

            if (SQLConnectionOpen() == false)
            {
                return;
            }

            SqlCommand sqlCmd = sqlConn.CreateCommand();
            
            sqlCmd.CommandText = s_Query;
            sqlCmd.Parameters.AddWithValue("@dtmFrom", dt_FiscalStart.Date);
            sqlCmd.Parameters.AddWithValue("@dtmTo", dt_PeriodEnd.Date);
            sqlCmd.CommandTimeout = 300;            // Default is 30 seconds.

            // Only the query and row loop run under the wait cursor. It is reset after the loop.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            rdr = sqlCmd.ExecuteReader();
            
            while (rdr.Read())
            {
                s_Object = "";

                // Each column read has its own try, so a NULL value (for example a SUM over no
                // non-null amounts) becomes an empty string or zero instead of stopping the loop.
                try
                {
                    s_RecordType = rdr.GetString(1).Trim();
                }
                catch
                {
                    s_RecordType = "";
                }

                try
                {
                    m_curDebit = rdr.GetDecimal(2);
                }
                catch
                {
                    m_curDebit = 0;
                }

                try
                {
                    m_curCredit = rdr.GetDecimal(3);
                }
                catch
                {
                    m_curCredit = 0;
                }

                try
                {
                    s_CodeIDf_0 = rdr.GetString(4).Trim();
                }
                catch
                {
                    s_CodeIDf_0 = "";
                }

                try
                {
                    s_CodeIDf_1 = rdr.GetString(5).Trim();
                }
                catch
                {
                    s_CodeIDf_1 = "";
                }

                try
                {
                    s_Fund = rdr.GetString(8).Trim();
                }
                catch
                {
                    s_Fund = "";
                }

                try
                {
                    s_Category = rdr.GetString(9).Trim();
                }
                catch
                {
                    s_Category = "";
                }

                try
                {
                    s_Object = rdr.GetString(10).Trim();
                }
                catch
                {
                    s_Object = "";
                }

                // The key uses fund, category and object from the query, with "N" and an empty
                // string for the other two arguments. recon.Exists and GetItem use it to find an
                // existing entry.
                item = new clsReconClassStruct("N", s_Fund, s_Category, s_Object, "");

                // Net amount is debit minus credit, e.g. 500.00 debit and 200.00 credit gives
                // 300.00.
                acct = new clsReconMIPAcct(s_CodeIDf_0, s_CodeIDf_1, m_curDebit - m_curCredit);

                // Only rows of record type G are merged; all other rows are read and discarded.
                if (s_RecordType == "G")
                {
                    if (recon.Exists(item) == false)
                    {
                        // A new key gets its account before it is added to recon. An existing key
                        // receives the account through the stored instance returned by GetItem,
                        // not through the temporary item.
                        item.Add_or_Update_MIP_Account(acct);
                        recon.AddItem(item);
                    }
                    else
                    {
                        recon.GetItem(item).Add_or_Update_MIP_Account(acct);
                    }
                }
            }

            // The reader is closed before the connection, since the connection cannot be closed
            // cleanly while a reader is still open on it.
            rdr.Close();

            toolStripStatusLabel.Text = "Retrieve MIP Data Finished.";
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            SQLConnectionClose();

            buttonRetrieveMIPData.Enabled = false;
            buttonCompareData.Enabled = true;
        }

        private void frmCoreReconciliation_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds seven text columns in the order Status, Category, Fund, Object, CORE Value, MIP
        /// Value, Difference. LoadGridData fills them positionally from a_Line, so the two orders
        /// must stay in step. The three value columns are right-aligned for the formatted amounts.
        /// </summary>
        private void SetupDataGridView()
        {
            dataGridView.ColumnCount = 0;
            DataGridViewCell cellTemplate = new DataGridViewTextBoxCell();

            //  Set the style of the header row.

            dataGridView.ColumnHeadersDefaultCellStyle.BackColor = Color.Navy;
            dataGridView.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            dataGridView.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(dataGridView.Font, System.Drawing.FontStyle.Bold);

            //  Set the style of the rows.

            dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            dataGridView.GridColor = Color.Black;
            // Full-row, single selection is set at the end of this method, so one click highlights
            // a whole reconciliation line.
            dataGridView.RowHeadersVisible = false;

            DataGridViewColumn column = new DataGridViewColumn();

            column.HeaderText = "Status";
            column.DataPropertyName = "Status";
            column.Name = "Status";
            column.Width = 80;
            column.CellTemplate = cellTemplate;
            dataGridView.Columns.Add(column);

            column = new DataGridViewColumn();

            column.HeaderText = "Category";
            column.DataPropertyName = "Category";
            column.Name = "Category";
            column.Width = 80;
            column.CellTemplate = cellTemplate;
            dataGridView.Columns.Add(column);

            column = new DataGridViewColumn();

            column.HeaderText = "Fund";
            column.DataPropertyName = "Fund";
            column.Name = "Fund";
            column.Width = 80;
            column.CellTemplate = cellTemplate;
            dataGridView.Columns.Add(column);

            column = new DataGridViewColumn();

            column.HeaderText = "Object";
            column.DataPropertyName = "Object";
            column.Name = "Object";
            column.Width = 80;
            column.CellTemplate = cellTemplate;
            dataGridView.Columns.Add(column);

            column = new DataGridViewColumn();

            column.HeaderText = "CORE Value";
            column.DataPropertyName = "CORE Value";
            column.Name = "CORE Value";
            column.Width = 80;
            column.CellTemplate = cellTemplate;
            column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView.Columns.Add(column);

            column = new DataGridViewColumn();

            column.HeaderText = "MIP Value";
            column.DataPropertyName = "MIP Value";
            column.Name = "MIP Value";
            column.Width = 80;
            column.CellTemplate = cellTemplate;
            column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView.Columns.Add(column);

            column = new DataGridViewColumn();

            column.HeaderText = "Difference";
            column.DataPropertyName = "Difference";
            column.Name = "Difference";
            column.Width = 80;
            column.CellTemplate = cellTemplate;
            column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView.Columns.Add(column);

            dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView.MultiSelect = false;
        }

        /// <summary>
        /// Returns without touching the grid when recon is null or empty, so earlier rows stay
        /// visible. Otherwise it clears the grid and rebuilds recon_ds1 from scratch.
        /// </summary>
        private void LoadGridData()
        {
            decimal m_Difference = 0;
            // One array is reused for every row; each slot is overwritten before Rows.Add is
            // called.
            string[] a_Line = new string[7] {"1", "", "", "", "", "", "" };

            if (recon == null)
            {
                return;
            }

            if (recon.a_ReconItem == null)
            {
                return;
            }

            if (recon.a_ReconItem.Count == 0)
            {
                return;
            }

            dataGridView.Rows.Clear();

            recon_ds1 = new DataSet();

            string s_Amount;
            DataSet.DataTableRow row;
            bool b_Show;

            foreach (var kvp in recon.a_ReconItem)
            {
                // Status comes from the two found flags. An item found in neither source keeps "No
                // Status".
                a_Line[0] = "No Status";
                row = recon_ds1.DataTable.NewDataTableRow();

                if (kvp.Value.b_Found_In_CORE == true && kvp.Value.b_Found_In_MIP == false)
                {
                    a_Line[0] = "CORE ONLY";
                }

                if (kvp.Value.b_Found_In_CORE == false && kvp.Value.b_Found_In_MIP == true)
                {
                    a_Line[0] = "MIP ONLY";
                }

                if (kvp.Value.b_Found_In_CORE == true && kvp.Value.b_Found_In_MIP == true)
                {
                    a_Line[0] = "MIP & CORE";
                }

                row["s_Status"] = a_Line[0];

                a_Line[1] = kvp.Value.s_Category;
                row["s_Category"] = kvp.Value.s_Category;

                a_Line[2] = kvp.Value.s_Fund;
                row["s_Fund"] = kvp.Value.s_Fund;

                a_Line[3] = kvp.Value.s_Object;
                row["s_Object"] = kvp.Value.s_Object;

                // Grid cells hold "n2" text, e.g. 1234.5 as "1,234.50" with the current culture's
                // separators. The DataSet row keeps the raw decimal.
                s_Amount = string.Format("{0:n2}", kvp.Value.m_CORE_Amount);
                a_Line[4] = s_Amount;
                row["m_COREValue"] = kvp.Value.m_CORE_Amount;

                s_Amount = string.Format("{0:n2}", kvp.Value.m_MIP_Amount);
                a_Line[5] = s_Amount;
                row["m_MIPValue"] = kvp.Value.m_MIP_Amount;

                // Positive means CORE exceeds MIP, e.g. CORE 1000.00 and MIP 300.00 gives 700.00.
                // Matching rows have exactly zero.
                m_Difference = kvp.Value.m_CORE_Amount - kvp.Value.m_MIP_Amount;
                s_Amount = string.Format("{0:n2}", m_Difference);

                a_Line[6] = s_Amount;
                row["m_Difference"] = m_Difference;

                // All shows every row, Matching only zero differences, Non-Matching only non-zero
                // ones. If no radio button is checked, nothing is shown.
                b_Show = false;

                if (radioButtonAll.Checked == true)
                {
                    b_Show = true;
                }

                if (radioButtonMatching.Checked == true && m_Difference == 0)
                {
                    b_Show = true;
                }

                if (radioButtonNonMatching.Checked == true && m_Difference != 0)
                {
                    b_Show = true;
                }

                if (b_Show == true)
                {
                    dataGridView.Rows.Add(a_Line);
                }

                // Every item goes into the DataSet whatever the filter, so printed output covers
                // all items even when the grid is filtered.
                recon_ds1.DataTable.AddDataTableRow(row);
            }

            // Sorting happens after all rows are added, using the comparer's order, not recon's
            // enumeration order.
            dataGridView.Sort(new DGVComparer());
        }

        /// <summary>
        /// Disables itself and enables Print, so Print always has a recon_ds1 built by
        /// LoadGridData.
        /// </summary>
        private void buttonCompareData_Click(object sender, EventArgs e)
        {
            LoadGridData();

            buttonCompareData.Enabled = false;
            buttonPrintData.Enabled = true;
        }

        /// <summary>
        /// CheckedChanged fires for both the button losing and the button gaining the check.
        /// Reloading only on the checked one gives one rebuild per switch.
        /// </summary>
        private void radioButtonAll_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonAll.Checked == true)
            {
                LoadGridData();
            }
        }

        private void radioButtonMatching_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonMatching.Checked == true)
            {
                LoadGridData();
            }
        }

        private void radioButtonNonMatching_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonNonMatching.Checked == true)
            {
                LoadGridData();
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = openFileDialog1.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                textBoxFileName.Text = openFileDialog1.FileName;
            }

            System.Console.WriteLine(dialogResult);
        }

        /// <summary>
        /// The form receives the DataSet and a "year-period" label, e.g. "2024-2". It is disposed
        /// after its modal dialog closes.
        /// </summary>
        private void buttonPrintData_Click(object sender, EventArgs e)
        {
            frmPrintDataGrid frm = new frmPrintDataGrid();
            frm.ds1 = recon_ds1;
            frm.s_Parameter1 = textYear.Text + "-" + textPeriod.Text;
            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// Ensures the output folder exists, then builds the name
        /// CORE_Recon_&lt;year&gt;-&lt;period&gt;_&lt;yyyyMMddHHmmss&gt; in that folder with no
        /// extension. The seconds in the stamp keep successive exports distinct.
        /// </summary>
        private void buttonExportExcel_Click(object sender, EventArgs e)
        {
            string s_FN;
            bool b_ok;

            string s_Directory = Properties.Settings.Default.CoreFeedOutputFolder;
            DateTime dt_Now = DateTime.Now;
            b_ok = true;

            if (!Directory.Exists(s_Directory))
            {
                try
                {
                    Directory.CreateDirectory(s_Directory);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("Could not create folder: " + s_Directory);
                    toolStripStatusLabel.Text = "Could not create folder for output.";
                    b_ok = false;
                }
            }

            if (b_ok == false)
            {
                return;
            }

            string s_TimeStamp = dt_Now.ToString("yyyyMMddHHmmss");
            // This readable time stamp is passed on for use inside the output, while the compact
            // one goes into the file name.
            string s_DateTimeFormatted = dt_Now.ToString("yyyy-MM-dd HH:mm:ss");

            s_FN = s_Directory + "\\CORE_Recon_" + textYear.Text + "-" + textPeriod.Text + "_" + s_TimeStamp;

            // A successful write disables Print; a failure only updates the status label.
            if (CreateReconOutput(s_FN, s_DateTimeFormatted))
            {
                buttonPrintData.Enabled = false;
            }
            else
            {
                toolStripStatusLabel.Text = "Write spreadsheet failed.";
            }
        }

        /// <summary>
        /// Repeats the folder check so it works even if called without the export handler. The
        /// result comes from WriteReconSpreadsheet unless folder creation fails, in which case it
        /// returns false without writing.
        /// </summary>
        private bool CreateReconOutput(string s_FN, string s_DateTimeFormatted)
        {
            bool return_ok;
            string s_Directory;


            return_ok = true;
            s_Directory = Properties.Settings.Default.CoreFeedOutputFolder;

            if (!Directory.Exists(s_Directory))
            {
                try
                {
                    Directory.CreateDirectory(s_Directory);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("Could not create folder: " + s_Directory);
                    toolStripStatusLabel.Text = "Could not create folder for output.";
                    return_ok = false;
                }
            }


            if (return_ok == false)
            {
                return return_ok;
            }

            return_ok = WriteReconSpreadsheet(s_FN, s_DateTimeFormatted);

            return return_ok;
        }
    }
}
