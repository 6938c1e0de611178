/*
 * Builds CORE workbooks through Excel interop, loads them into frmCoreReconciliation, and checks
 * both the reconciliation items read from them and the workbook the form exports. MakeCoreWorkbook
 * writes the two data sheets the form reads. RetrieveCore points a new form at the file for period
 * 3 of 2017 and clicks the retrieve handler. Row flattens an exported row into one string for
 * comparison. The export test also swaps the shared CoreFeedOutputFolder setting and restores it
 * in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace MIP_Core_Tool.Tests
{
    public class CoreWorkbookTests
    {
        /// <summary>
        /// A CORE workbook: rows of the two data sheets, values by column letter.
        /// </summary>
        internal static string MakeCoreWorkbook(object[][] a_NetPosition, object[][] a_RevenueExpense)
        {
            // The .xls extension matches the xlWorkbookNormal format used in SaveAs, and the Guid
            // keeps each workbook's name distinct.
            string s_FN = Path.Combine(Path.GetTempPath(), "core" + Guid.NewGuid().ToString("N") + ".xls");
            Excel.Application app = new Excel.Application();
            Excel.Workbook wb = app.Workbooks.Add(1);
            // The export later cites these sheet names in its cell references, as in Data-Net
            // Position:2.
            foreach (var sheet in new[] { Tuple.Create("Data-Net Position", a_NetPosition), Tuple.Create("Data-Revenue-Expense", a_RevenueExpense) })
            {
                Excel.Worksheet ws = (Excel.Worksheet)app.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                ws.Name = sheet.Item1;
                // Row 1 gets a header, so data starts at row 2, which is the row the export's cell
                // reference points back to.
                ws.Cells[1, 1] = "header";
                for (int r = 0; r < sheet.Item2.Length; r++)
                {
                    // Each row is a flat list of pairs, column letter then value, so c steps by
                    // two. For example, 'E' maps to column 'E' - 'A' + 1 = 5, and its value sits
                    // at c + 1.
                    for (int c = 0; c < sheet.Item2[r].Length; c += 2)
                    {
                        ws.Cells[r + 2, (char)sheet.Item2[r][c] - 'A' + 1] = sheet.Item2[r][c + 1];
                    }
                }
            }
            wb.SaveAs(s_FN, Excel.XlFileFormat.xlWorkbookNormal, null, null, null, null, Excel.XlSaveAsAccessMode.xlExclusive, null, null, null, null, null);
            return s_FN;
        }

        /// <summary>
        /// One row of a written workbook: the values of its first columns joined by |.
        /// </summary>
        internal static string Row(Excel.Worksheet ws, int r, int i_Columns)
        {
            // Cells are read as objects, so empty ones join as empty strings, giving the runs of |
            // seen in the assertions.
            return string.Join("|", Enumerable.Range(1, i_Columns).Select(c => (object)ws.Cells[r, c].Value));
        }

        internal static frmCoreReconciliation RetrieveCore(string s_FN)
        {
            frmCoreReconciliation frm = new frmCoreReconciliation();
            Ui.Get<TextBox>(frm, "textBoxFileName").Text = s_FN;
            Ui.Get<TextBox>(frm, "textYear").Text = "2017";
            Ui.Get<TextBox>(frm, "textPeriod").Text = "3";
            Ui.Click(frm, "buttonRetrieveCoreData_Click");
            return frm;
        }

        [Fact]
        public void RetrieveCoreDataReadsBothSheetsThroughTheirLastRow()
        {
            string s_FN = MakeCoreWorkbook(
                new[] {
                    new object[] { 'E', "1000", 'H', "NP01", 'I', "5100", 'K', 70.25 },
                    new object[] { 'E', "1000", 'H', "NP01", 'I', "5100", 'K', 29.75 },
                    new object[] { 'H', "NP01", 'I', "5300", 'K', 9.0 },
                    new object[] { 'E', "2000", 'H', "NP01", 'I', "5200", 'K', 12.0 } },
                new[] {
                    new object[] { 'E', "1000", 'G', "XX", 'H', "XX", 'J', "RE01", 'K', "4100", 'M', 5.0 },
                    new object[] { 'E', "1000", 'G', "RE02", 'H', "4200", 'M', -7.5 } });

            frmCoreReconciliation frm = RetrieveCore(s_FN);

            // Revenue rows take category and object from J and K, falling back to G and H when
            // those are empty. Row one gives RE01|4100 despite the XX in G and H, and row two
            // gives RE02|4200.
            clsRecon recon = Ui.Get<clsRecon>(frm, "recon");
            // Each entry reads key, sheet letter (B for Data-Net Position, R for
            // Data-Revenue-Expense) and CORE amount, in sheet order, then row order.
            Assert.Equal(new[] { "1000|NP01|5100 B 100.00", "2000|NP01|5200 B 12", "1000|RE01|4100 R 5", "1000|RE02|4200 R -7.5" },
                recon.a_ReconItem.Select(k => k.Key + " " + k.Value.s_Sheet_Appearance + " " + k.Value.m_CORE_Amount).ToArray());
            // A successful read enables the MIP step and disables reading CORE again.
            Assert.True(Ui.Get<Button>(frm, "buttonRetrieveMIPData").Enabled);
            Assert.False(Ui.Get<Button>(frm, "buttonRetrieveCoreData").Enabled);
        }

        [Fact]
        public void ExportWritesEachKeyUnderItsSheetAndStatus()
        {
            string s_Folder = Path.Combine(Path.GetTempPath(), "export" + Guid.NewGuid().ToString("N"));
            string s_Before = Properties.Settings.Default.CoreFeedOutputFolder;
            Properties.Settings.Default.CoreFeedOutputFolder = s_Folder;
            try
            {
                frmCoreReconciliation frm = RetrieveCore(MakeCoreWorkbook(
                    new[] { new object[] { 'E', "1000", 'H', "NP01", 'I', "5100", 'K', 100.0 } },
                    new[] { new object[] { 'E', "1000", 'J', "RE01", 'K', "4100", 'M', 5.0 } }));
                clsRecon recon = Ui.Get<clsRecon>(frm, "recon");
                // GetItem finds the CORE item with fund 1000, category NP01 and object 5100.
                // Adding a MIP amount of 100 to it makes it MIP & CORE with a difference of 0.
                recon.GetItem(new clsReconClassStruct("N", "1000", "NP01", "5100", "")).Add_or_Update_MIP_Account(new clsReconMIPAcct("5100", "1000", 100m));
                // This item exists only on the MIP side, so it is exported to the Unclassified
                // sheet as MIP ONLY.
                clsReconClassStruct mipOnly = new clsReconClassStruct("N", "3000", "NP09", "5900", "");
                mipOnly.Add_or_Update_MIP_Account(new clsReconMIPAcct("5900", "3000", 8m));
                recon.AddItem(mipOnly);

                Ui.Click(frm, "buttonExportExcel_Click");

                // The export names its file after year and period, 2017-3, followed by a varying
                // part that the wildcard matches.
                string s_FN = Directory.GetFiles(s_Folder, "CORE_Recon_2017-3_*.xls").Single();
                Excel.Application app = new Excel.Application();
                Excel.Workbook wb = app.Workbooks.Open(s_FN);
                Func<string, int, string> row = (sheet, r) => Row(wb.Sheets[sheet], r, 10);
                // Row 6 holds column headings. Items start at row 7, each followed by one row per
                // MIP account under the Fund, Object and MIP Value columns.
                Assert.Equal("Status|Fund|Category|Object|Cell Reference|CORE Value|Fund|Object|MIP Value|Difference", row("Balance Sheet", 6));
                // Difference is CORE minus MIP: 100 - 100 = 0 here, 5 - 0 = 5 for RE01 and 0 - 8 =
                // -8 for the MIP-only item.
                Assert.Equal("MIP & CORE|1000|NP01|5100|Data-Net Position:2|100.00|||100.00|0.00", row("Balance Sheet", 7));
                Assert.Equal("||||||1000|5100|100.00|", row("Balance Sheet", 8));
                Assert.Equal("CORE ONLY|1000|RE01|4100|Data-Revenue-Expense:2|5.00|||0.00|5.00", row("Revenue & Expense", 7));
                // A CORE-only item has no MIP account, so no row follows it and row 8 reads blank.
                Assert.Equal("|||||||||", row("Revenue & Expense", 8));
                Assert.Equal("MIP ONLY|3000|NP09|5900||0.00|||8.00|-8.00", row("Unclassified", 7));
            }
            finally
            {
                Properties.Settings.Default.CoreFeedOutputFolder = s_Before;
            }
        }
    }
}
