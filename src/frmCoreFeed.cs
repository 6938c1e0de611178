/*
 * Pulls one fiscal period's journal lines from the SQL database, writes them as a CORE feed file,
 * then flags them as sent. The buttons enforce the order: Retrieve fills a_CoreFeedTrans and the
 * grid and enables Create Feed File. A successful write disables that button and enables Mark
 * Sent, which runs the mark command over the same date range and then disables itself. The period
 * fields, set by CalcPeriod during Retrieve, are shared by all three steps. Retrieve and Mark Sent
 * open the connection through SQLConnectionOpen and close it when they finish.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace MIP_Core_Tool
{
    public partial class frmCoreFeed : Form
    {
        private SqlConnection sqlConn;
        /// <summary>
        /// Lets the open and close helpers return early instead of opening or closing the
        /// connection twice.
        /// </summary>
        private bool b_SQLOpen = false;
        private List<clsCoreFeedTrans> a_CoreFeedTrans = new List<clsCoreFeedTrans>();
        /// <summary>
        /// Create Feed File and Mark Sent reuse these, so they act on the period last retrieved,
        /// not on what the boxes show now.
        /// </summary>
        private DateTime dt_Start, dt_End, dt_FiscalDate;

        public frmCoreFeed()
        {
            InitializeComponent();
        }

        private bool SQLConnectionOpen()
        {
            bool return_ok = true;

            //  If the connection is already open, return
            if (b_SQLOpen == true)
            {
                return return_ok;
            }

            try
            {
                sqlConn = new SqlConnection("Initial Catalog=" + Properties.Settings.Default.Database + ";Data Source=" +
                    Properties.Settings.Default.ServerInstance + ";Integrated Security=SSPI;");
                sqlConn.Open();
                b_SQLOpen = true;
            }
            catch
            {
                // Any failure, including a bad connection string, returns false and leaves
                // b_SQLOpen false, so the next call tries again.
                MessageBox.Show("SQL Database Connection failed.");
                return_ok = false;
            }

            return return_ok;
        }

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
                b_SQLOpen = false;
            }
            catch
            {
                MessageBox.Show("SQL Database Close failed.");
                return_ok = false;
            }

            return return_ok;
        }

        /// <summary>
        /// The calendar month of the fiscal year and period: January of the year less
        /// FiscalPeriodAdj months, plus period - 1, from its first to its last day.
        /// </summary>
        private void CalcPeriod()
        {
            // Empty or non-numeric text throws FormatException here, before any query runs.
            int i_Year = Convert.ToInt32(textYear.Text);
            int i_Period = Convert.ToInt32(textPeriod.Text);

            // Example: if FiscalPeriodAdj were 6, period 1 of year Y moves January of Y by 1 - 1 -
            // 6 = -6 months, giving 1 July of Y-1.
            dt_Start = new DateTime(i_Year, 1, 1).AddMonths(i_Period - 1 - Properties.Settings.Default.FiscalPeriodAdj);
            // One month on, less a day, gives the month's last day whatever its length.
            dt_End = dt_Start.AddMonths(1).AddDays(-1);
            // The period is used as a calendar month here, so it must be 1 to 12 or this throws
            // ArgumentOutOfRangeException.
            dt_FiscalDate = new DateTime(i_Year, i_Period, 1);
        }

        private string ReadString(SqlDataReader rdr, int i)
        {
            return rdr.IsDBNull(i) ? "" : rdr.GetString(i).Trim();
        }

        private void buttonRetrieve_Click(object sender, EventArgs e)
        {
            clsCoreFeed cf = new clsCoreFeed();
            clsCoreFeedTrans cft;
            string s_Docs = "";
            decimal m_Amount;

            CalcPeriod();

            if (SQLConnectionOpen() == false)
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            SqlCommand sqlCmd = sqlConn.CreateCommand();

            // Collects documents before the period start that are still flagged for CORE; column 0
            // is the ID and column 3 the posting date.
            sqlCmd.CommandText = cf.GetQueryComGetDocBeforeStartQueryCommand(dt_Start.Year, dt_Start.Month, dt_Start.Day);
            using (SqlDataReader rdr = sqlCmd.ExecuteReader())
            {
                while (rdr.Read())
                {
                    s_Docs += ReadString(rdr, 0) + "  posted " + rdr.GetDateTime(3).ToString("yyyy-MM-dd") + Environment.NewLine;
                }
            }

            // Cleared only after the connection opened and the first query ran, so an earlier
            // failure keeps the previous retrieval.
            a_CoreFeedTrans.Clear();
            dataGridView.Rows.Clear();

            // The first reader must already be disposed, because a connection allows only one open
            // reader unless MARS is enabled.
            sqlCmd.CommandText = cf.GetQueryCommand(dt_Start.Year, dt_Start.Month, dt_Start.Day,
                dt_End.Year, dt_End.Month, dt_End.Day);
            using (SqlDataReader rdr = sqlCmd.ExecuteReader())
            {
                while (rdr.Read())
                {
                    cft = new clsCoreFeedTrans();
                    cft.s_DocID = ReadString(rdr, 0);
                    cft.dt_Doc_Date = rdr.GetDateTime(1);
                    cft.s_SessionNum = ReadString(rdr, 2);
                    cft.s_SourceID = ReadString(rdr, 3);
                    cft.s_DocDescription = ReadString(rdr, 4);
                    cft.m_DocAmount = rdr.GetDecimal(5);
                    cft.s_CORE_Flag = ReadString(rdr, 6);
                    m_Amount = rdr.GetDecimal(7);
                    // Example: 125.50 becomes a debit of 125.50, -40 a credit of 40, and 0 a
                    // credit of 0.
                    if (m_Amount > 0)
                    {
                        cft.m_Amount_DR = m_Amount;
                    }
                    else
                    {
                        cft.m_Amount_CR = -m_Amount;
                    }
                    cft.s_GL_ID = ReadString(rdr, 8);
                    cft.s_GL_Status = ReadString(rdr, 9);
                    cft.s_GL_Title = ReadString(rdr, 10);
                    cft.s_GL_ShortTitle = ReadString(rdr, 11);
                    cft.s_GL_Type = ReadString(rdr, 12);
                    cft.s_Fund_ID = ReadString(rdr, 13);
                    cft.s_Fund_Status = ReadString(rdr, 14);
                    cft.s_Fund_Title = ReadString(rdr, 15);
                    cft.s_Fund_ShortTitle = ReadString(rdr, 16);
                    cft.s_CostCenter_ID = ReadString(rdr, 17);
                    cft.s_CostCenter_Title = ReadString(rdr, 18);
                    cft.s_CostCenter_ShortTitle = ReadString(rdr, 19);
                    a_CoreFeedTrans.Add(cft);

                    dataGridView.Rows.Add(cft.s_DocID, cft.dt_Doc_Date.ToString("yyyy-MM-dd"), cft.s_CORE_Flag,
                        cft.s_GL_ID, cft.s_Fund_ID, cft.s_CostCenter_ID,
                        string.Format("{0:n2}", cft.m_Amount_DR), string.Format("{0:n2}", cft.m_Amount_CR));
                }
            }

            SQLConnectionClose();
            Cursor.Current = Cursors.Default;
            toolStripStatusLabel.Text = a_CoreFeedTrans.Count.ToString() + " lines retrieved for " +
                dt_Start.ToString("yyyy-MM-dd") + " to " + dt_End.ToString("yyyy-MM-dd") + ".";
            buttonCreateFeed.Enabled = true;

            if (s_Docs.Length > 0)
            {
                MessageBox.Show("Documents still flagged for CORE before " + dt_Start.ToString("yyyy-MM-dd") + ":" +
                    Environment.NewLine + s_Docs);
            }
        }

        private void buttonCreateFeed_Click(object sender, EventArgs e)
        {
            clsCoreFeed cf = new clsCoreFeed();
            uint u_ErrorCode = 0;
            string s_ErrMessage = "", s_FN = "";
            string s_Folder = Properties.Settings.Default.CoreFeedOutputFolder;

            // An empty setting creates no folder and passes the empty path on to WriteOutput.
            if (s_Folder.Length > 0)
            {
                Directory.CreateDirectory(s_Folder);
            }

            cf.Init();
            // On failure the error code and message are filled; on success s_FN receives the file
            // name shown below.
            if (cf.WriteOutput(a_CoreFeedTrans, dt_FiscalDate, ref u_ErrorCode, ref s_ErrMessage, s_Folder, ref s_FN) == false)
            {
                toolStripStatusLabel.Text = "Create Feed File failed.";
                MessageBox.Show("Create Feed File failed: " + ((CoreStructErrorCode)u_ErrorCode).ToErrorString() + " " + s_ErrMessage);
                return;
            }

            toolStripStatusLabel.Text = s_FN + " created.";
            // The same retrieval is written once unless Retrieve runs again.
            buttonCreateFeed.Enabled = false;
            buttonMarkSent.Enabled = true;
        }

        private void buttonMarkSent_Click(object sender, EventArgs e)
        {
            clsCoreFeed cf = new clsCoreFeed();

            if (SQLConnectionOpen() == false)
            {
                return;
            }

            SqlCommand sqlCmd = sqlConn.CreateCommand();
            sqlCmd.CommandText = cf.GetMarkCommand(dt_Start.Year, dt_Start.Month, dt_Start.Day,
                dt_End.Year, dt_End.Month, dt_End.Day);
            int i_Count = sqlCmd.ExecuteNonQuery();
            SQLConnectionClose();

            toolStripStatusLabel.Text = i_Count.ToString() + " documents marked as sent to CORE.";
            buttonMarkSent.Enabled = false;
        }
    }
}
