/*
 * Exports the reconciliation held in recon.a_ReconItem to an Excel workbook through Office COM
 * interop. WriteReconSpreadsheet first clears the target path with DeleteFileIfExists, starts
 * Excel and adds three worksheets. It fills each sheet with a header block, a bold column-title
 * row and one bold summary row per item whose s_Sheet_Appearance code matches that sheet ("B", "R"
 * or "N"), each followed by plain rows for the item's MIP accounts. The matching/non-matching
 * radio buttons decide which items are listed, and textYear, textPeriod and toolStripStatusLabel
 * are read or updated along the way. After saving and quitting Excel, releaseObject frees the
 * sheet, workbook and application wrappers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;

namespace MIP_Core_Tool
{
    public partial class frmCoreReconciliation : Form
    {
        /// <summary>
        /// Returns false when an existing file at s_FN cannot be deleted, and true once the
        /// workbook has been saved and Excel closed. s_DateTimeFormatted is written as given into
        /// cell B1 of every sheet, and s_FN is both the save path and the text shown in D4.
        /// </summary>
        private bool WriteReconSpreadsheet(string s_FN, string s_DateTimeFormatted)
        {
            //create the spreadsheet
            bool b_RetVal = true;
            // r_r1 is the column-title row and r_r2 the first data row, so rows 1 to 4 hold the
            // header block and row 5 stays empty on every sheet.
            int r_r1 = 6;
            int r_r2 = 7;
            int i;
            int c_c1 = 1;
            int c_c2 = 2;
            int c_c3 = 3;
            int c_c4 = 4;            
            int c_c5 = 5;
            int c_c6 = 6;
            int c_c7 = 7;
            int c_c8 = 8;
            int c_c9 = 9;
            int c_c10 = 10;
            // These working variables are reused by all three sheet loops; each loop assigns
            // s_Status afresh for every item it writes.
            string s_Status;
            string s_Value;
            decimal m_Diff;

            // Deleting first leaves SaveAs with no file to overwrite. A failed delete stops here,
            // before Excel is started, so no COM objects exist yet that would need releasing.
            b_RetVal = DeleteFileIfExists(s_FN);
            if (!b_RetVal)
            {
                toolStripStatusLabel.Text = "Excel file cannot be opened for output.";
                MessageBox.Show("The output excel file cannot be opened for output:" + s_FN + " Is it open in Excel?");
                return b_RetVal;
            };

            // The wait cursor is set back to the default just before the normal return at the end
            // of the method.
            Cursor.Current = Cursors.WaitCursor;
            // o_missing fills the optional SaveAs parameters so Excel uses its defaults for them.
            object o_missing = System.Reflection.Missing.Value;
            Excel.Application xlsApp = new Excel.Application();
            if (xlsApp == null)
            {
                MessageBox.Show("Excel is not properly installed!!");
                toolStripStatusLabel.Text = "Excel Application could not be started.";
                b_RetVal = false;
            }
            if (!b_RetVal)
            {
                return b_RetVal;
            }
            // xlsApp.Worksheets refers to the active workbook, which is the one just added. Each
            // Add with no Before/After inserts the new sheet before the active sheet and makes it
            // active. The tab order therefore ends as Unclassified, Revenue & Expense, Balance
            // Sheet, then the workbook's initial sheet.
            Excel.Workbook XlsWorkBook = xlsApp.Workbooks.Add(1);
            Excel.Worksheet Balance_Sheet = (Excel.Worksheet)xlsApp.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            Balance_Sheet.Name = "Balance Sheet";
            Excel.Worksheet RevExp_Sheet = (Excel.Worksheet)xlsApp.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            RevExp_Sheet.Name = "Revenue & Expense";
            Excel.Worksheet Unclassified_Sheet = (Excel.Worksheet)xlsApp.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            Unclassified_Sheet.Name = "Unclassified";

            toolStripStatusLabel.Text = "Writing spreadsheet data.";
            // The same ten widths are applied to all three sheets so their layouts line up. Column
            // E, which holds the cell reference, is the widest at 30.
            RevExp_Sheet.Columns[c_c1, Type.Missing].ColumnWidth = 15;
            RevExp_Sheet.Columns[c_c2, Type.Missing].ColumnWidth = 18;
            RevExp_Sheet.Columns[c_c3, Type.Missing].ColumnWidth = 20;
            RevExp_Sheet.Columns[c_c4, Type.Missing].ColumnWidth = 10;
            RevExp_Sheet.Columns[c_c5, Type.Missing].ColumnWidth = 30;
            RevExp_Sheet.Columns[c_c6, Type.Missing].ColumnWidth = 20;
            RevExp_Sheet.Columns[c_c7, Type.Missing].ColumnWidth = 10;
            RevExp_Sheet.Columns[c_c8, Type.Missing].ColumnWidth = 10;
            RevExp_Sheet.Columns[c_c9, Type.Missing].ColumnWidth = 20;
            RevExp_Sheet.Columns[c_c10, Type.Missing].ColumnWidth = 20;

            Balance_Sheet.Columns[c_c1, Type.Missing].ColumnWidth = 15;
            Balance_Sheet.Columns[c_c2, Type.Missing].ColumnWidth = 18;
            Balance_Sheet.Columns[c_c3, Type.Missing].ColumnWidth = 20;
            Balance_Sheet.Columns[c_c4, Type.Missing].ColumnWidth = 10;
            Balance_Sheet.Columns[c_c5, Type.Missing].ColumnWidth = 30;
            Balance_Sheet.Columns[c_c6, Type.Missing].ColumnWidth = 20;
            Balance_Sheet.Columns[c_c7, Type.Missing].ColumnWidth = 10;
            Balance_Sheet.Columns[c_c8, Type.Missing].ColumnWidth = 10;
            Balance_Sheet.Columns[c_c9, Type.Missing].ColumnWidth = 20;
            Balance_Sheet.Columns[c_c10, Type.Missing].ColumnWidth = 20;

            Unclassified_Sheet.Columns[c_c1, Type.Missing].ColumnWidth = 15;
            Unclassified_Sheet.Columns[c_c2, Type.Missing].ColumnWidth = 18;
            Unclassified_Sheet.Columns[c_c3, Type.Missing].ColumnWidth = 20;
            Unclassified_Sheet.Columns[c_c4, Type.Missing].ColumnWidth = 10;
            Unclassified_Sheet.Columns[c_c5, Type.Missing].ColumnWidth = 30;
            Unclassified_Sheet.Columns[c_c6, Type.Missing].ColumnWidth = 20;
            Unclassified_Sheet.Columns[c_c7, Type.Missing].ColumnWidth = 10;
            Unclassified_Sheet.Columns[c_c8, Type.Missing].ColumnWidth = 10;
            Unclassified_Sheet.Columns[c_c9, Type.Missing].ColumnWidth = 20;
            Unclassified_Sheet.Columns[c_c10, Type.Missing].ColumnWidth = 20;

            // Header block: A1/B1 hold the run timestamp, C1 a fixed label and C2 the sheet title.
            // D3 joins textYear and textPeriod with a hyphen, and D4 shows the full output path.
            Balance_Sheet.Cells[1, 1] = "Run Date/Time:";
            Balance_Sheet.Cells[1, 2] = s_DateTimeFormatted;
            Balance_Sheet.Cells[1, 3] = "TORLERIO";
            Balance_Sheet.Cells[2, 3] = "Balance Sheet Accounts";
            Balance_Sheet.Cells[3, 3] = "JCORE Reconcilation:";
            Balance_Sheet.Cells[3, 4] = textYear.Text + "-" + textPeriod.Text;
            Balance_Sheet.Cells[4, 3] = "Spreadsheet Name:" ;
            Balance_Sheet.Cells[4, 4] = s_FN;

            // Every column title is bold. "Fund" and "Object" appear twice: columns B and D
            // describe the reconciliation item itself, while G and H describe each MIP account
            // line written beneath it.
            Balance_Sheet.Cells[r_r1, c_c1] = "Status";
            Balance_Sheet.Cells[r_r1, c_c1].Font.Bold = true;
            Balance_Sheet.Cells[r_r1, c_c2] = "Fund";
            Balance_Sheet.Cells[r_r1, c_c2].Font.Bold = true;
            Balance_Sheet.Cells[r_r1, c_c3] = "Category";
            Balance_Sheet.Cells[r_r1, c_c3].Font.Bold = true;
            Balance_Sheet.Cells[r_r1, c_c4] = "Object";
            Balance_Sheet.Cells[r_r1, c_c4].Font.Bold = true;
            Balance_Sheet.Cells[r_r1, c_c5] = "Cell Reference";
            Balance_Sheet.Cells[r_r1, c_c5].Font.Bold = true;
            Balance_Sheet.Cells[r_r1, c_c6] = "CORE Value";
            Balance_Sheet.Cells[r_r1, c_c6].Font.Bold = true;
            Balance_Sheet.Cells[r_r1, c_c7] = "Fund";
            Balance_Sheet.Cells[r_r1, c_c7].Font.Bold = true;
            Balance_Sheet.Cells[r_r1, c_c8] = "Object";
            Balance_Sheet.Cells[r_r1, c_c8].Font.Bold = true;
            Balance_Sheet.Cells[r_r1, c_c9] = "MIP Value";
            Balance_Sheet.Cells[r_r1, c_c9].Font.Bold = true;
            Balance_Sheet.Cells[r_r1, c_c10] = "Difference";
            Balance_Sheet.Cells[r_r1, c_c10].Font.Bold = true;

            // i is the next row to write. It restarts at r_r2 for each sheet because every sheet
            // numbers its own rows.
            i = r_r2;
            foreach (KeyValuePair<string, clsReconClassStruct> ReconPair in recon.a_ReconItem)
            {
                // Only items coded "B" go on this sheet. The two later loops take "R" and "N", so
                // an item with any other code appears on none of the three sheets.
                if (ReconPair.Value.s_Sheet_Appearance != "B") { continue; }; // go to the next one...
                //build column A 
                s_Status = "";
                // The filter compares the decimal totals exactly. With radioButtonMatching only
                // equal totals pass, with radioButtonNonMatching only unequal ones pass, and when
                // neither is checked every item of this sheet's code is listed.
                if ((radioButtonMatching.Checked) && (ReconPair.Value.m_CORE_Amount != ReconPair.Value.m_MIP_Amount)) { continue; }; //only list matching
                if ((radioButtonNonMatching.Checked) && (ReconPair.Value.m_CORE_Amount == ReconPair.Value.m_MIP_Amount)) { continue; }; //only list non-matching
                // The three checks are mutually exclusive. When neither found flag is set,
                // s_Status stays empty and the summary row is written with a blank column A.
                // Because "" is not "CORE ONLY", that item's MIP detail lines are still written.
                if ((ReconPair.Value.b_Found_In_CORE) && (ReconPair.Value.b_Found_In_MIP == false)) { s_Status = "CORE ONLY" ; };
                if ((ReconPair.Value.b_Found_In_CORE == false) && (ReconPair.Value.b_Found_In_MIP)) { s_Status = "MIP ONLY"; };
                if ((ReconPair.Value.b_Found_In_CORE) && (ReconPair.Value.b_Found_In_MIP)) { s_Status = "MIP & CORE"; };
                Balance_Sheet.Cells[i, c_c1] = s_Status;
                Balance_Sheet.Cells[i, c_c1].Font.Bold = true;
                Balance_Sheet.Cells[i, c_c2] = ReconPair.Value.s_Fund;
                Balance_Sheet.Cells[i, c_c2].Font.Bold = true;
                Balance_Sheet.Cells[i, c_c3] = ReconPair.Value.s_Category;
                Balance_Sheet.Cells[i, c_c3].Font.Bold = true;
                Balance_Sheet.Cells[i, c_c4] = ReconPair.Value.s_Object;
                Balance_Sheet.Cells[i, c_c4].Font.Bold = true;
                Balance_Sheet.Cells[i, c_c5] = ReconPair.Value.s_Cell_Reference;
                Balance_Sheet.Cells[i, c_c5].Font.Bold = true;
                // "n2" yields a culture-formatted string with group separators and two decimals,
                // e.g. 1234.5 becomes "1,234.50" under en-US, and that string is what goes into
                // the cell.
                s_Value = string.Format("{0:n2}", ReconPair.Value.m_CORE_Amount);
                Balance_Sheet.Cells[i, c_c6] = s_Value;
                Balance_Sheet.Cells[i, c_c6].Font.Bold = true;
                s_Value = string.Format("{0:n2}", ReconPair.Value.m_MIP_Amount);
                Balance_Sheet.Cells[i, c_c9] = s_Value;
                Balance_Sheet.Cells[i, c_c9].Font.Bold = true;
                // The difference is CORE minus MIP, e.g. CORE 100.00 and MIP 80.50 give "19.50".
                // It goes negative when the MIP total is larger.
                m_Diff = ReconPair.Value.m_CORE_Amount - ReconPair.Value.m_MIP_Amount;
                s_Value = string.Format("{0:n2}", m_Diff);
                Balance_Sheet.Cells[i, c_c10] = s_Value;
                Balance_Sheet.Cells[i, c_c10].Font.Bold = true;
                // The row advances past the summary row before any detail lines are written, so
                // the details sit directly beneath their item.
                i = i + 1;
                // CORE ONLY items have no detail lines. Every other item writes one plain row per
                // entry in a_MIP_Accts, filling only G, H and I. Example: a summary on row 7 with
                // two MIP accounts puts details on rows 8 and 9, and the next item starts on row
                // 10.
                if (s_Status == "CORE ONLY") 
                { 
                    continue; 
                }
                else
                {
                    foreach (KeyValuePair<string, clsReconMIPAcct> ReconPair_N in ReconPair.Value.a_MIP_Accts)
                    {
                        Balance_Sheet.Cells[i, c_c7] = ReconPair_N.Value.s_MIP_Fund;
                        Balance_Sheet.Cells[i, c_c8] = ReconPair_N.Value.s_MIP_GL_Object;
                        s_Value = string.Format("{0:n2}", ReconPair_N.Value.m_Amount);
                        Balance_Sheet.Cells[i, c_c9] = s_Value;
                        i = i + 1;
                    }
                    continue;
                }
            }

            // The Revenue & Expense sheet repeats the Balance Sheet layout exactly. Only its title
            // in C2 and the item code it selects differ.
            toolStripStatusLabel.Text = "Writing spreadsheet output.";
            RevExp_Sheet.Cells[1, 1] = "Run Date/Time:";
            RevExp_Sheet.Cells[1, 2] = s_DateTimeFormatted;
            RevExp_Sheet.Cells[1, 3] = "TORLERIO";
            RevExp_Sheet.Cells[2, 3] = "Revenue and Expense Accounts";
            RevExp_Sheet.Cells[3, 3] = "JCORE Reconcilation:";
            RevExp_Sheet.Cells[3, 4] = textYear.Text + "-" + textPeriod.Text;
            RevExp_Sheet.Cells[4, 3] = "Spreadsheet Name:";
            RevExp_Sheet.Cells[4, 4] = s_FN;
            
            RevExp_Sheet.Cells[r_r1, c_c1] = "Status";
            RevExp_Sheet.Cells[r_r1, c_c1].Font.Bold = true;
            RevExp_Sheet.Cells[r_r1, c_c2] = "Fund";
            RevExp_Sheet.Cells[r_r1, c_c2].Font.Bold = true;
            RevExp_Sheet.Cells[r_r1, c_c3] = "Category";
            RevExp_Sheet.Cells[r_r1, c_c3].Font.Bold = true;
            RevExp_Sheet.Cells[r_r1, c_c4] = "Object";
            RevExp_Sheet.Cells[r_r1, c_c4].Font.Bold = true;
            RevExp_Sheet.Cells[r_r1, c_c5] = "Cell Reference";
            RevExp_Sheet.Cells[r_r1, c_c5].Font.Bold = true;
            RevExp_Sheet.Cells[r_r1, c_c6] = "CORE Value";
            RevExp_Sheet.Cells[r_r1, c_c6].Font.Bold = true;
            RevExp_Sheet.Cells[r_r1, c_c7] = "Fund";
            RevExp_Sheet.Cells[r_r1, c_c7].Font.Bold = true;
            RevExp_Sheet.Cells[r_r1, c_c8] = "Object";
            RevExp_Sheet.Cells[r_r1, c_c8].Font.Bold = true;
            RevExp_Sheet.Cells[r_r1, c_c9] = "MIP Value";
            RevExp_Sheet.Cells[r_r1, c_c9].Font.Bold = true;
            RevExp_Sheet.Cells[r_r1, c_c10] = "Difference";
            RevExp_Sheet.Cells[r_r1, c_c10].Font.Bold = true;

            i = r_r2;
            foreach (KeyValuePair<string, clsReconClassStruct> ReconPair in recon.a_ReconItem)
            {
                // Only items coded "R" are written to this sheet.
                if (ReconPair.Value.s_Sheet_Appearance != "R") { continue; }; // go to the next one...
                //build column A
                if ((radioButtonMatching.Checked) && (ReconPair.Value.m_CORE_Amount != ReconPair.Value.m_MIP_Amount)) { continue; }; //only list matching
                if ((radioButtonNonMatching.Checked) && (ReconPair.Value.m_CORE_Amount == ReconPair.Value.m_MIP_Amount)) { continue; }; //only list non-matching
                // Here s_Status is reset after the filters rather than before them as in the first
                // loop; items that are skipped never read it, so the output is the same.
                s_Status = "";
                if ((ReconPair.Value.b_Found_In_CORE) && (ReconPair.Value.b_Found_In_MIP == false)) { s_Status = "CORE ONLY"; };
                if ((ReconPair.Value.b_Found_In_CORE == false) && (ReconPair.Value.b_Found_In_MIP)) { s_Status = "MIP ONLY"; };
                if ((ReconPair.Value.b_Found_In_CORE) && (ReconPair.Value.b_Found_In_MIP)) { s_Status = "MIP & CORE"; };
                RevExp_Sheet.Cells[i, c_c1] = s_Status;
                RevExp_Sheet.Cells[i, c_c1].Font.Bold = true;
                RevExp_Sheet.Cells[i, c_c2] = ReconPair.Value.s_Fund;
                RevExp_Sheet.Cells[i, c_c2].Font.Bold = true;
                RevExp_Sheet.Cells[i, c_c3] = ReconPair.Value.s_Category;
                RevExp_Sheet.Cells[i, c_c3].Font.Bold = true;
                RevExp_Sheet.Cells[i, c_c4] = ReconPair.Value.s_Object;
                RevExp_Sheet.Cells[i, c_c4].Font.Bold = true;
                RevExp_Sheet.Cells[i, c_c5] = ReconPair.Value.s_Cell_Reference;
                RevExp_Sheet.Cells[i, c_c5].Font.Bold = true;
                s_Value = string.Format("{0:n2}", ReconPair.Value.m_CORE_Amount);
                RevExp_Sheet.Cells[i, c_c6] = s_Value;
                RevExp_Sheet.Cells[i, c_c6].Font.Bold = true;
                s_Value = string.Format("{0:n2}", ReconPair.Value.m_MIP_Amount);
                RevExp_Sheet.Cells[i, c_c9] = s_Value;
                RevExp_Sheet.Cells[i, c_c9].Font.Bold = true;
                m_Diff = ReconPair.Value.m_CORE_Amount - ReconPair.Value.m_MIP_Amount;
                s_Value = string.Format("{0:n2}", m_Diff);
                RevExp_Sheet.Cells[i, c_c10] = s_Value;
                RevExp_Sheet.Cells[i, c_c10].Font.Bold = true;
                i = i + 1;
                // As on the Balance Sheet, every status except CORE ONLY, including the blank one,
                // is followed by its MIP account lines in columns G to I.
                if (s_Status == "CORE ONLY")
                {
                    continue;
                }
                else
                {
                    foreach (KeyValuePair<string, clsReconMIPAcct> ReconPair_N in ReconPair.Value.a_MIP_Accts)
                    {
                        RevExp_Sheet.Cells[i, c_c7] = ReconPair_N.Value.s_MIP_Fund;
                        RevExp_Sheet.Cells[i, c_c8] = ReconPair_N.Value.s_MIP_GL_Object;
                        s_Value = string.Format("{0:n2}", ReconPair_N.Value.m_Amount);
                        RevExp_Sheet.Cells[i, c_c9] = s_Value;
                        i = i + 1;
                    }
                    continue;
                }
            }

            // The Unclassified sheet uses the same layout for items coded "N". The status label is
            // not changed before this loop, so it keeps showing the previous message while these
            // rows are written.
            Unclassified_Sheet.Cells[1, 1] = "Run Date/Time:";
            Unclassified_Sheet.Cells[1, 2] = s_DateTimeFormatted;
            Unclassified_Sheet.Cells[1, 3] = "TORLERIO";
            Unclassified_Sheet.Cells[2, 3] = "Unclassified Accounts";
            Unclassified_Sheet.Cells[3, 3] = "JCORE Reconcilation:";
            Unclassified_Sheet.Cells[3, 4] = textYear.Text + "-" + textPeriod.Text;
            Unclassified_Sheet.Cells[4, 3] = "Spreadsheet Name:";
            Unclassified_Sheet.Cells[4, 4] = s_FN;

            Unclassified_Sheet.Cells[r_r1, c_c1] = "Status";
            Unclassified_Sheet.Cells[r_r1, c_c1].Font.Bold = true;
            Unclassified_Sheet.Cells[r_r1, c_c2] = "Fund";
            Unclassified_Sheet.Cells[r_r1, c_c2].Font.Bold = true;
            Unclassified_Sheet.Cells[r_r1, c_c3] = "Category";
            Unclassified_Sheet.Cells[r_r1, c_c3].Font.Bold = true;
            Unclassified_Sheet.Cells[r_r1, c_c4] = "Object";
            Unclassified_Sheet.Cells[r_r1, c_c4].Font.Bold = true;
            Unclassified_Sheet.Cells[r_r1, c_c5] = "Cell Reference";
            Unclassified_Sheet.Cells[r_r1, c_c5].Font.Bold = true;
            Unclassified_Sheet.Cells[r_r1, c_c6] = "CORE Value";
            Unclassified_Sheet.Cells[r_r1, c_c6].Font.Bold = true;
            Unclassified_Sheet.Cells[r_r1, c_c7] = "Fund";
            Unclassified_Sheet.Cells[r_r1, c_c7].Font.Bold = true;
            Unclassified_Sheet.Cells[r_r1, c_c8] = "Object";
            Unclassified_Sheet.Cells[r_r1, c_c8].Font.Bold = true;
            Unclassified_Sheet.Cells[r_r1, c_c9] = "MIP Value";
            Unclassified_Sheet.Cells[r_r1, c_c9].Font.Bold = true;
            Unclassified_Sheet.Cells[r_r1, c_c10] = "Difference";
            Unclassified_Sheet.Cells[r_r1, c_c10].Font.Bold = true;

            i = r_r2;
            foreach (KeyValuePair<string, clsReconClassStruct> ReconPair in recon.a_ReconItem)
            {
                // Only items coded "N" are written to this sheet.
                if (ReconPair.Value.s_Sheet_Appearance != "N") { continue; }; // go to the next one...
                //build column A
                if ((radioButtonMatching.Checked) && (ReconPair.Value.m_CORE_Amount != ReconPair.Value.m_MIP_Amount)) { continue; }; //only list matching
                if ((radioButtonNonMatching.Checked) && (ReconPair.Value.m_CORE_Amount == ReconPair.Value.m_MIP_Amount)) { continue; }; //only list non-matching
                s_Status = "";
                if ((ReconPair.Value.b_Found_In_CORE) && (ReconPair.Value.b_Found_In_MIP == false)) { s_Status = "CORE ONLY"; };
                if ((ReconPair.Value.b_Found_In_CORE == false) && (ReconPair.Value.b_Found_In_MIP)) { s_Status = "MIP ONLY"; };
                if ((ReconPair.Value.b_Found_In_CORE) && (ReconPair.Value.b_Found_In_MIP)) { s_Status = "MIP & CORE"; };
                Unclassified_Sheet.Cells[i, c_c1] = s_Status;
                Unclassified_Sheet.Cells[i, c_c1].Font.Bold = true;
                Unclassified_Sheet.Cells[i, c_c2] = ReconPair.Value.s_Fund;
                Unclassified_Sheet.Cells[i, c_c2].Font.Bold = true;
                Unclassified_Sheet.Cells[i, c_c3] = ReconPair.Value.s_Category;
                Unclassified_Sheet.Cells[i, c_c3].Font.Bold = true;
                Unclassified_Sheet.Cells[i, c_c4] = ReconPair.Value.s_Object;
                Unclassified_Sheet.Cells[i, c_c4].Font.Bold = true;
                Unclassified_Sheet.Cells[i, c_c5] = ReconPair.Value.s_Cell_Reference;
                Unclassified_Sheet.Cells[i, c_c5].Font.Bold = true;
                s_Value = string.Format("{0:n2}", ReconPair.Value.m_CORE_Amount);
                Unclassified_Sheet.Cells[i, c_c6] = s_Value;
                Unclassified_Sheet.Cells[i, c_c6].Font.Bold = true;
                s_Value = string.Format("{0:n2}", ReconPair.Value.m_MIP_Amount);
                Unclassified_Sheet.Cells[i, c_c9] = s_Value;
                Unclassified_Sheet.Cells[i, c_c9].Font.Bold = true;
                m_Diff = ReconPair.Value.m_CORE_Amount - ReconPair.Value.m_MIP_Amount;
                s_Value = string.Format("{0:n2}", m_Diff);
                Unclassified_Sheet.Cells[i, c_c10] = s_Value;
                Unclassified_Sheet.Cells[i, c_c10].Font.Bold = true;
                i = i + 1;
                // The same detail rule applies here: CORE ONLY items stop at the summary row, and
                // all others list their MIP accounts beneath it.
                if (s_Status == "CORE ONLY")
                {
                    continue;
                }
                else
                {
                    foreach (KeyValuePair<string, clsReconMIPAcct> ReconPair_N in ReconPair.Value.a_MIP_Accts)
                    {
                        Unclassified_Sheet.Cells[i, c_c7] = ReconPair_N.Value.s_MIP_Fund;
                        Unclassified_Sheet.Cells[i, c_c8] = ReconPair_N.Value.s_MIP_GL_Object;
                        s_Value = string.Format("{0:n2}", ReconPair_N.Value.m_Amount);
                        Unclassified_Sheet.Cells[i, c_c9] = s_Value;
                        i = i + 1;
                    }
                    continue;
                }
            }

            // SaveAs writes to s_FN in the xlWorkbookNormal format with exclusive access mode. The
            // code does not change the path or extension, so the name chosen by the caller is used
            // as given.
            toolStripStatusLabel.Text = "Saving excel spreadsheet.";
            XlsWorkBook.SaveAs(s_FN, Excel.XlFileFormat.xlWorkbookNormal, o_missing, o_missing, o_missing, o_missing, Excel.XlSaveAsAccessMode.xlExclusive, o_missing, o_missing, o_missing, o_missing, o_missing);
            toolStripStatusLabel.Text = "Excel spreadsheet saved.";
            // The workbook is closed without a SaveChanges argument after it has already been
            // saved, and Quit then ends the Excel application instance started above.
            XlsWorkBook.Close(Type.Missing, Type.Missing, Type.Missing);
            xlsApp.Quit();
            toolStripStatusLabel.Text = "Excel closed.";
            // Each sheet wrapper is released first, then the workbook, then the application, so
            // each object is released before the one it belongs to.
            releaseObject(Balance_Sheet);
            releaseObject(RevExp_Sheet);
            releaseObject(Unclassified_Sheet);
            releaseObject(XlsWorkBook);
            releaseObject(xlsApp);
            toolStripStatusLabel.Text = s_FN + " created.";

            Cursor.Current = Cursors.Default;

            return b_RetVal;
        }

        /// <summary>
        /// Returns true when no file exists at s_FN or it was deleted, and false when Exists or
        /// Delete throws any exception. File.Exists returns false rather than throwing for an
        /// invalid or inaccessible path, so such a path returns true here and the problem appears
        /// only later, at SaveAs.
        /// </summary>
        private bool DeleteFileIfExists(string s_FN)
        {
            bool b_ret = true;

            try
            {
                if (System.IO.File.Exists(s_FN))
                {
                    System.IO.File.Delete(s_FN);
                }
            }
            catch
            {
                b_ret = false;
            }

            return b_ret;
        }

        /// <summary>
        /// Null and non-COM arguments are skipped by the check, but GC.Collect still runs on every
        /// call. An export therefore forces five collections, one after each release.
        /// </summary>
        private void releaseObject(object obj)
        {
            if (obj != null && System.Runtime.InteropServices.Marshal.IsComObject(obj))
            {
                // ReleaseComObject decrements the reference count of the runtime callable wrapper
                // for obj; the wrapper must not be used after its count reaches zero.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
            }
            GC.Collect();
        }
    }
}
