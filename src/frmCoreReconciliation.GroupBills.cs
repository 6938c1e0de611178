/*
 * The Group Bills handlers that frmCoreReconciliation.Designer.cs wires: the bills are the rows of
 * CorGridBills, kept while the form is open; Month View and Year View sum them into CorGridTable.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace MIP_Core_Tool
{
    public partial class frmCoreReconciliation : Form
    {
        /// <summary>
        /// Column titles of CorGridBills, whose positions are also the cell indices used
        /// throughout: 0 Estate, 1 Name, 2 Year, 3 Month, 4 to 6 the three amounts and 7 Manual.
        /// The same entries name the empty field in btnAdd_Click and title the CorGridTable columns
        /// and the spreadsheet header row.
        /// </summary>
        private readonly string[] a_BillHeaders = { "Estate", "Name", "Year", "Month", "Total Billed",
            "Herbicide Applied", "Dusting Applied", "Manual" };

        /// <summary>
        /// The new-row placeholder is turned off because BillValues and ShowGroupView call ToString
        /// on the cells of every row, and the placeholder's empty cells would make that fail; it
        /// also keeps a blank row out of the exported sheet.
        /// </summary>
        private void SetupBillsGrid()
        {
            CorGridBills.AllowUserToAddRows = false;
            CorGridTable.AllowUserToAddRows = false;
            CorGridBills.ColumnCount = a_BillHeaders.Length;
            for (int i = 0; i < a_BillHeaders.Length; i++)
            {
                CorGridBills.Columns[i].HeaderText = a_BillHeaders[i];
            }
        }

        private decimal ParseAmount(string s_Amount)
        {
            decimal m_Amount;

            // NumberStyles.Number with the invariant culture accepts a sign, a '.' decimal point
            // and ',' group separators, so "1,234.5" gives 1234.5; empty or unparsable text gives
            // 0 instead of an error.
            if (decimal.TryParse(s_Amount, NumberStyles.Number, CultureInfo.InvariantCulture, out m_Amount) == false)
            {
                m_Amount = 0;
            }

            return m_Amount;
        }

        private void AmountKeyPress(TextBox txt, KeyPressEventArgs e)
        {
            // This is the text as it would be once the key replaces the selection, so a '.' is
            // refused only if the remainder already holds one; selecting the existing point and
            // typing '.' is therefore allowed.
            string s_Rest = txt.Text.Remove(txt.SelectionStart, txt.SelectionLength);

            // Only digits, backspace and a single decimal point get through; any other character
            // is swallowed by setting Handled.
            if (char.IsDigit(e.KeyChar) == false && e.KeyChar != '\b' &&
                (e.KeyChar != '.' || s_Rest.Contains(".")))
            {
                e.Handled = true;
            }
        }

        private void AmountLeave(TextBox txt)
        {
            // Normalises the field to three decimals, e.g. "12.5" becomes "12.500" and "" becomes
            // "0.000".
            txt.Text = ParseAmount(txt.Text).ToString("0.000", CultureInfo.InvariantCulture);
            // Total Billed is rederived from the two applied amounts whenever either of them loses
            // focus, so a value typed into it is overwritten, e.g. 12.5 and 3 give "15.500".
            txtTotalBilled.Text = (ParseAmount(txtHerbicideApplied.Text) + ParseAmount(txtDustingApplied.Text)).ToString("0.000", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Called after a bill is added and when another name is picked, so each new bill starts
        /// from zero amounts.
        /// </summary>
        private void ResetAmounts()
        {
            txtTotalBilled.Text = "0.000";
            txtHerbicideApplied.Text = "0.000";
            txtDustingApplied.Text = "0.000";
        }

        private void txtTotalBilled_KeyPress(object sender, KeyPressEventArgs e)
        {
            AmountKeyPress(txtTotalBilled, e);
        }

        private void txtHerbicideApplied_KeyPress(object sender, KeyPressEventArgs e)
        {
            AmountKeyPress(txtHerbicideApplied, e);
        }

        private void txtDustingApplied_KeyPress(object sender, KeyPressEventArgs e)
        {
            AmountKeyPress(txtDustingApplied, e);
        }

        private void txtHerbicideApplied_Leave(object sender, EventArgs e)
        {
            AmountLeave(txtHerbicideApplied);
        }

        private void txtDustingApplied_Leave(object sender, EventArgs e)
        {
            AmountLeave(txtDustingApplied);
        }

        /// <summary>
        /// The distinct values of one bills column, of the given estate only when one is given.
        /// </summary>
        private List<object> BillValues(int i_Column, string s_Estate)
        {
            List<object> a_Values = new List<object>();

            foreach (DataGridViewRow row in CorGridBills.Rows)
            {
                // Cells are compared as objects, so boxed Year and Month ints are deduplicated by
                // value. The estate match is an exact, case-sensitive string compare, and the list
                // keeps first-seen order without sorting.
                if ((s_Estate == null || row.Cells[0].Value.ToString() == s_Estate) &&
                    a_Values.Contains(row.Cells[i_Column].Value) == false)
                {
                    a_Values.Add(row.Cells[i_Column].Value);
                }
            }

            return a_Values;
        }

        private void FillList(ComboBox cbo, IEnumerable<object> a_Items)
        {
            cbo.Items.Clear();
            foreach (object o in a_Items)
            {
                cbo.Items.Add(o);
            }
        }

        private void FillYears(ComboBox cbo)
        {
            // Gives the current year and the four before it, newest first: for year Y the list is
            // Y, Y-1, down to Y-4.
            FillList(cbo, Enumerable.Range(0, 5).Select(i => (object)(DateTime.Now.Year - i)));
        }

        private void FillMonths(ComboBox cbo)
        {
            FillList(cbo, Enumerable.Range(1, 12).Cast<object>());
        }

        private void MonthLeave(ComboBox cbo)
        {
            int i_Month;

            cbo.Text = cbo.Text.Trim();
            // Trimmed text that isn't a whole number from 1 to 12 is cleared, e.g. " 7 " stays as
            // "7" and "13" becomes empty.
            if (int.TryParse(cbo.Text, out i_Month) == false || i_Month < 1 || i_Month > 12)
            {
                cbo.Text = "";
            }
        }

        private void cboEstate_DropDown(object sender, EventArgs e)
        {
            // The estate lists are rebuilt from the bills each time they open, so they offer only
            // estates already entered.
            FillList(cboEstate, BillValues(0, null));
        }

        private void cboEstateYearView_DropDown(object sender, EventArgs e)
        {
            FillList(cboEstateYearView, BillValues(0, null));
        }

        private void cbEstateMonthView_DropDown(object sender, EventArgs e)
        {
            FillList(cbEstateMonthView, BillValues(0, null));
        }

        private void cboName_DropDown(object sender, EventArgs e)
        {
            // Names are limited to bills of the estate currently in cboEstate.
            FillList(cboName, BillValues(1, cboEstate.Text.Trim()));
        }

        private void cbYearSearch_DropDown(object sender, EventArgs e)
        {
            FillYears(cbYearSearch);
        }

        private void cbYearGroup_DropDown(object sender, EventArgs e)
        {
            FillYears(cbYearGroup);
        }

        private void cbMonthSearch_DropDown(object sender, EventArgs e)
        {
            FillMonths(cbMonthSearch);
        }

        private void cbMonthGroup_DropDown(object sender, EventArgs e)
        {
            FillMonths(cbMonthGroup);
        }

        private void cbMonthSearch_Leave(object sender, EventArgs e)
        {
            MonthLeave(cbMonthSearch);
        }

        private void cbMonthGroup_Leave(object sender, EventArgs e)
        {
            MonthLeave(cbMonthGroup);
        }

        private void cboEstate_Leave(object sender, EventArgs e)
        {
            cboEstate.Text = cboEstate.Text.Trim();
        }

        private void cboName_Leave(object sender, EventArgs e)
        {
            cboName.Text = cboName.Text.Trim();
        }

        private void cboEstateYearView_Leave(object sender, EventArgs e)
        {
            cboEstateYearView.Text = cboEstateYearView.Text.Trim();
        }

        private void cbEstateMonthView_Leave(object sender, EventArgs e)
        {
            cbEstateMonthView.Text = cbEstateMonthView.Text.Trim();
        }

        private void cboEstate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The name is cleared because the name list depends on the estate, so a name from
            // another estate isn't kept.
            cboName.Text = "";
        }

        private void cboName_SelectedIndexChanged(object sender, EventArgs e)
        {
            ResetAmounts();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The fields are kept in the order of the first four headers so that an empty field at
            // index i is named by a_BillHeaders[i]; e.g. a blank month gives "Enter the Month of
            // the bill.".
            string[] a_Given = { cboEstate.Text.Trim(), cboName.Text.Trim(), cbYearSearch.Text.Trim(), cbMonthSearch.Text.Trim() };

            for (int i = 0; i < a_Given.Length; i++)
            {
                if (a_Given[i].Length == 0)
                {
                    MessageBox.Show("Enter the " + a_BillHeaders[i] + " of the bill.");
                    return;
                }
            }

            // Year and Month are stored as ints and the amounts as decimals. ShowGroupView unboxes
            // columns 4 to 6 with a decimal cast, so rows must carry decimal amounts as added
            // here. Manual is kept as the raw text.
            CorGridBills.Rows.Add(a_Given[0], a_Given[1], Convert.ToInt32(a_Given[2]), Convert.ToInt32(a_Given[3]),
                ParseAmount(txtTotalBilled.Text), ParseAmount(txtHerbicideApplied.Text),
                ParseAmount(txtDustingApplied.Text), txtManual.Text);
            ResetAmounts();
        }

        /// <summary>
        /// Shows in CorGridTable the bills of the estate and year (and month, when given) summed
        /// per value of the key column.
        /// </summary>
        private void ShowGroupView(int i_KeyColumn, string s_Estate, string s_Year, string s_Month)
        {
            // SortedDictionary orders keys with the default comparer, so rows come out
            // alphabetically by name in the month view and numerically by month in the year view.
            // Each value holds the three running sums for columns 4, 5 and 6.
            SortedDictionary<object, decimal[]> a_Sums = new SortedDictionary<object, decimal[]>();

            foreach (DataGridViewRow row in CorGridBills.Rows)
            {
                // Filters compare cell text with combo text: a bill counts only when estate and
                // year are equal as strings and, when s_Month isn't null, the month too. A null
                // month takes the whole year.
                if (row.Cells[0].Value.ToString() != s_Estate || row.Cells[2].Value.ToString() != s_Year ||
                    (s_Month != null && row.Cells[3].Value.ToString() != s_Month))
                {
                    continue;
                }

                object o_Key = row.Cells[i_KeyColumn].Value;
                if (a_Sums.ContainsKey(o_Key) == false)
                {
                    a_Sums.Add(o_Key, new decimal[3]);
                }
                for (int i = 0; i < 3; i++)
                {
                    // For example, two bills for one name with Total Billed 10 and 2.5 leave 12.5
                    // in slot 0.
                    a_Sums[o_Key][i] += (decimal)row.Cells[4 + i].Value;
                }
            }

            CorGridTable.Rows.Clear();
            CorGridTable.ColumnCount = 4;
            // The key column takes the title of the grouped field, and columns 1 to 3 take
            // a_BillHeaders[4] to [6].
            CorGridTable.Columns[0].HeaderText = a_BillHeaders[i_KeyColumn];
            for (int i = 1; i < 4; i++)
            {
                CorGridTable.Columns[i].HeaderText = a_BillHeaders[3 + i];
            }

            foreach (KeyValuePair<object, decimal[]> kvp in a_Sums)
            {
                // The sums are shown with three decimals, so 12.5 appears as "12.500".
                CorGridTable.Rows.Add(kvp.Key, kvp.Value[0].ToString("0.000"), kvp.Value[1].ToString("0.000"),
                    kvp.Value[2].ToString("0.000"));
            }
        }

        private void btnMonthView_Click(object sender, EventArgs e)
        {
            // Month view groups by Name (column 1) within one month; the year combo is shared with
            // the year view.
            ShowGroupView(1, cbEstateMonthView.Text.Trim(), cbYearGroup.Text.Trim(), cbMonthGroup.Text.Trim());
        }

        private void btnYearView_Click(object sender, EventArgs e)
        {
            // Year view groups by Month (column 3) over the whole year, so each row holds one
            // month's totals.
            ShowGroupView(3, cboEstateYearView.Text.Trim(), cbYearGroup.Text.Trim(), null);
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // A case-insensitive substring match over every cell of CorGridTable. An empty search
            // matches any row with a non-null cell, which shows the grid again. Rows built later
            // by ShowGroupView start visible whatever this box holds.
            string s_Search = txtSearch.Text.Trim().ToUpperInvariant();

            foreach (DataGridViewRow row in CorGridTable.Rows)
            {
                bool b_Found = false;
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell.Value != null && cell.Value.ToString().ToUpperInvariant().Contains(s_Search))
                    {
                        b_Found = true;
                    }
                }
                row.Visible = b_Found;
            }
        }

        private bool WriteBillsSpreadsheet(string s_FN)
        {
            bool b_RetVal = true;

            // When DeleteFileIfExists returns false, the user is told, nothing is written and
            // false is returned.
            b_RetVal = DeleteFileIfExists(s_FN);
            if (!b_RetVal)
            {
                MessageBox.Show("The output excel file cannot be opened for output:" + s_FN + " Is it open in Excel?");
                return b_RetVal;
            }

            object o_missing = System.Reflection.Missing.Value;
            Excel.Application xlsApp = new Excel.Application();
            Excel.Workbook XlsWorkBook = xlsApp.Workbooks.Add(1);
            Excel.Worksheet Bills_Sheet = (Excel.Worksheet)xlsApp.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            Bills_Sheet.Name = "Group Bills";

            // Excel indices start at 1: the header is in row 1, grid row r goes to sheet row r +
            // 2, and grid column c goes to sheet column c + 1.
            for (int c = 0; c < a_BillHeaders.Length; c++)
            {
                Bills_Sheet.Columns[c + 1, Type.Missing].ColumnWidth = 18;
                Bills_Sheet.Cells[1, c + 1] = a_BillHeaders[c];
                Bills_Sheet.Cells[1, c + 1].Font.Bold = true;
                for (int r = 0; r < CorGridBills.Rows.Count; r++)
                {
                    Bills_Sheet.Cells[r + 2, c + 1] = CorGridBills.Rows[r].Cells[c].Value;
                }
            }

            // xlWorkbookNormal writes the .xls format, which matches the save dialog filter and
            // the file name built in btnSend_Click.
            XlsWorkBook.SaveAs(s_FN, Excel.XlFileFormat.xlWorkbookNormal, o_missing, o_missing, o_missing, o_missing, Excel.XlSaveAsAccessMode.xlExclusive, o_missing, o_missing, o_missing, o_missing, o_missing);
            XlsWorkBook.Close(Type.Missing, Type.Missing, Type.Missing);
            // Quit ends the Excel instance started above; the COM references are then released in
            // the order sheet, workbook, application.
            xlsApp.Quit();
            releaseObject(Bills_Sheet);
            releaseObject(XlsWorkBook);
            releaseObject(xlsApp);
            toolStripStatusLabel.Text = s_FN + " created.";

            // True here means the old file was removed and the workbook saved; errors raised by
            // Excel go to the caller.
            return b_RetVal;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "Excel workbooks|*.xls";
                dlg.DefaultExt = "xls";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The result isn't needed here, since a failure has already shown a message
                    // and success shows on the status bar.
                    WriteBillsSpreadsheet(dlg.FileName);
                }
            }
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // The timestamp, down to the second, gives each send its own file in the temp folder.
            string s_FN = Path.Combine(Path.GetTempPath(), "GroupBills_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls");
            // The configured address is both the sender and the recipient of the message.
            string s_To = Properties.Settings.Default.EmailRecipient;

            if (WriteBillsSpreadsheet(s_FN) == false)
            {
                return;
            }

            try
            {
                // Only errors from building or sending the mail are caught and shown on the status
                // bar. Disposing the message also disposes its attachment, which lets go of the
                // temp file.
                using (MailMessage msg = new MailMessage(s_To, s_To, "Group Bills", "The group bills are attached."))
                using (SmtpClient smtp = new SmtpClient(Properties.Settings.Default.SmtpServer, Properties.Settings.Default.SmtpPort))
                {
                    msg.Attachments.Add(new Attachment(s_FN));
                    smtp.Send(msg);
                }
                toolStripStatusLabel.Text = "Email sent to " + s_To + ".";
            }
            catch (Exception ex)
            {
                toolStripStatusLabel.Text = "Email not sent: " + ex.Message;
            }
        }
    }
}
