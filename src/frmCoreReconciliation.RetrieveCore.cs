/*
 * Loads the CORE figures from the workbook named in textBoxFileName into a new clsRecon, using
 * Excel through COM interop. Two sheets are read row by row from row 2: "Data-Net Position" gives
 * items of kind "B" and "Data-Revenue-Expense" gives items of kind "R", each keyed by fund,
 * category and object and tagged with its sheet and row. A row lacking any of the three keys is
 * skipped. A row whose item recon.Exists already reports is passed to Update_CORE_Amount on the
 * stored item rather than added again. Finishing turns this button off and buttonRetrieveMIPData
 * on, which sets the order of the two retrieval steps.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Reflection;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace MIP_Core_Tool
{
    public partial class frmCoreReconciliation : Form
    {
        private void buttonRetrieveCoreData_Click(object sender, EventArgs e)
        {
            Workbook workbook;
            Worksheet worksheet;
            string s_Object;
            string s_Category;
            string s_Fund;
            string s_FN;
            Range range;
            int i_LastRow;
            decimal m_Amount;
            clsReconClassStruct item;
            int i;
            // A new clsRecon replaces any earlier one, so each retrieval starts from an empty set.
            this.recon = new clsRecon();
            Application application = new Application();
            if (application == null)
            {
                MessageBox.Show("Excel is not properly installed!!");
                this.toolStripStatusLabel.Text = "Excel Application could not be started.";
                return;
            }

            s_FN = this.textBoxFileName.Text;
            workbook = application.Workbooks.Open(s_FN, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            worksheet = workbook.Sheets["Data-Net Position"];
            worksheet.Activate();
            // Row 1 is skipped; data rows start at row 2.
            i = 2;
            range = worksheet.UsedRange;
            // The last row is counted from where UsedRange starts, e.g. a used range beginning at
            // row 3 with 10 rows ends at row 12.
            i_LastRow = range.Row + range.Rows.Count - 1;
            while (i <= i_LastRow)
            {
                try
                {
                    // An empty cell's Value is null, so ToString throws and the catch turns the
                    // field into "".
                    s_Fund = worksheet.Cells[i, 5].Value.ToString().Trim();
                }
                catch
                {
                    s_Fund = "";
                }
                try
                {
                    s_Category = worksheet.Cells[i, 8].Value.ToString().Trim();
                }
                catch
                {
                    s_Category = "";
                }
                try
                {
                    s_Object = worksheet.Cells[i, 9].Value.ToString().Trim();
                }
                catch
                {
                    s_Object = "";
                }
                try
                {
                    // The dynamic cell value is cast to decimal; a cell that can't be cast, such
                    // as an empty one, gives 0.
                    m_Amount = (decimal)worksheet.Cells[i, 11].Value;
                }
                catch (Exception)
                {
                    m_Amount = 0m;
                }
                // The source tag is the sheet name and row, e.g. "Data-Net Position:7".
                item = new clsReconClassStruct("B", s_Fund, s_Category, s_Object, worksheet.Name + ":" + i.ToString());
                // All three keys must be non-empty, otherwise the row is ignored, even if it has
                // an amount.
                if (s_Category.Length != 0 && s_Object.Length != 0 && s_Fund.Length != 0)
                {
                    if (!this.recon.Exists(item))
                    {
                        item.Update_CORE_Amount(m_Amount);
                        this.recon.AddItem(item);
                    }
                    else
                    {
                        this.recon.GetItem(item).Update_CORE_Amount(m_Amount);
                    }
                }
                i++;
            }

            worksheet = workbook.Sheets["Data-Revenue-Expense"];
            worksheet.Activate();
            i = 2;
            range = worksheet.UsedRange;
            i_LastRow = range.Row + range.Rows.Count - 1;
            while (i <= i_LastRow)
            {
                try
                {
                    s_Fund = worksheet.Cells[i, 5].Value.ToString().Trim();
                }
                catch
                {
                    s_Fund = "";
                }
                try
                {
                    s_Category = worksheet.Cells[i, 10].Value.ToString().Trim();
                }
                catch
                {
                    s_Category = "";
                }
                try
                {
                    s_Object = worksheet.Cells[i, 11].Value.ToString().Trim();
                }
                catch
                {
                    s_Object = "";
                }

                // Only when both category and object are empty in columns 10 and 11 are they taken
                // from columns 7 and 8.
                if (s_Category == "" && s_Object == "")
                {
                    try
                    {
                        s_Category = worksheet.Cells[i, 7].Value.ToString().Trim();
                    }
                    catch
                    {
                        s_Category = "";
                    }
                    try
                    {
                        s_Object = worksheet.Cells[i, 8].Value.ToString().Trim();
                    }
                    catch
                    {
                        s_Object = "";
                    }
                }
                try
                {
                    // On this sheet the amount comes from column 13, where the other sheet uses
                    // column 11.
                    m_Amount = (decimal)worksheet.Cells[i, 13].Value;
                }
                catch
                {
                    m_Amount = 0m;
                }
                if (s_Category.Length != 0 && s_Object.Length != 0 && s_Fund.Length != 0)
                {
                    item = new clsReconClassStruct("R", s_Fund, s_Category, s_Object, worksheet.Name + ":" + i.ToString());
                    if (!this.recon.Exists(item))
                    {
                        item.Update_CORE_Amount(m_Amount);
                        this.recon.AddItem(item);
                    }
                    else
                    {
                        this.recon.GetItem(item).Update_CORE_Amount(m_Amount);
                    }
                }

                i++;
            }

            // The workbook is closed and Excel quit before the COM objects are released.
            workbook.Close(Missing.Value, Missing.Value, Missing.Value);
            application.Quit();
            releaseObject(worksheet);
            releaseObject(workbook);
            releaseObject(application);
            Cursor.Current = Cursors.Default;
            this.toolStripStatusLabel.Text = "Retrieve CORE Feed Data Finished.";
            // The CORE data must be retrieved before the MIP step is enabled; a second CORE
            // retrieval needs the button re-enabled elsewhere.
            this.buttonRetrieveCoreData.Enabled = false;
            this.buttonRetrieveMIPData.Enabled = true;
        }
    }
}
