using Microsoft.Office.Interop.Excel;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace MIP_Core_Tool
{
    public partial class frmCoreReconciliation : Form
    {
        private void buttonRetrieveCoreData_Click(object sender, EventArgs e)
        {
            object missing = Missing.Value;
            Workbook workbook;
            Worksheet worksheet;
            string text;
            string text2;
            string text3;
            string text4;
            Range range;
            int num4;
            decimal num5;
            clsReconClassStruct clsReconClassStruct;
            int i;
            this.recon = new clsRecon();
            Application application = new Application();
            if (application == null)
            {
                MessageBox.Show("Excel is not properly installed!!");
                this.toolStripStatusLabel.Text = "Excel Application could not be started.";
                return;
            }

            text4 = this.textBoxFileName.Text;
            workbook = application.Workbooks.Open(text4, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            worksheet = null;
            worksheet = workbook.Sheets["Data-Net Position"];
            worksheet.Activate();
            i = 2;
            range = (Range)worksheet.UsedRange;
            num4 = range.Row + range.Rows.Count - 1;
            while (i <= num4)
            {
                try
                {
                    text3 = worksheet.Cells[i, 5].Value.ToString().Trim();
                }
                catch
                {
                    text3 = "";
                }
                try
                {
                    text2 = worksheet.Cells[i, 8].Value.ToString().Trim();
                }
                catch
                {
                    text2 = "";
                }
                try
                {
                    text = worksheet.Cells[i, 9].Value.ToString().Trim();
                }
                catch
                {
                    text = "";
                }
                try
                {
                    num5 = (decimal)worksheet.Cells[i, 11].Value;
                }
                catch (Exception)
                {
                    num5 = 0m;
                }
                clsReconClassStruct = new clsReconClassStruct("B", text3, text2, text, worksheet.Name + ":" + i.ToString());
                if (text2.Length != 0 && text.Length != 0 && text3.Length != 0)
                {
                    if (!this.recon.Exists(clsReconClassStruct))
                    {
                        clsReconClassStruct.Update_CORE_Amount(num5);
                        this.recon.AddItem(clsReconClassStruct);
                    }
                    else
                    {
                        this.recon.GetItem(clsReconClassStruct).Update_CORE_Amount(num5);
                    }
                }
                i++;
            }

            worksheet = workbook.Sheets["Data-Revenue-Expense"];
            worksheet.Activate();
            i = 2;
            range = (Range)worksheet.UsedRange;
            num4 = range.Row + range.Rows.Count - 1;
            while (i <= num4)
            {
                try
                {
                    text3 = worksheet.Cells[i, 5].Value.ToString().Trim();
                }
                catch
                {
                    text3 = "";
                }
                try
                {
                    text2 = worksheet.Cells[i, 10].Value.ToString().Trim();
                }
                catch
                {
                    text2 = "";
                }
                try
                {
                    text = worksheet.Cells[i, 11].Value.ToString().Trim();
                }
                catch
                {
                    text = "";
                }

                if (text2 == "" && text == "")
                {
                    try
                    {
                        text2 = worksheet.Cells[i, 7].Value.ToString().Trim();
                    }
                    catch
                    {
                        text2 = "";
                    }
                    try
                    {
                        text = worksheet.Cells[i, 8].Value.ToString().Trim();
                    }
                    catch
                    {
                        text = "";
                    }
                }
                try
                {
                    num5 = (decimal)worksheet.Cells[i, 13].Value;
                }
                catch
                {
                    num5 = 0m;
                }
                if (text2.Length != 0 && text.Length != 0 && text3.Length != 0)
                {
                    clsReconClassStruct = new clsReconClassStruct("R", text3, text2, text, worksheet.Name + ":" + i.ToString());
                    if (!this.recon.Exists(clsReconClassStruct))
                    {
                        clsReconClassStruct.Update_CORE_Amount(num5);
                        this.recon.AddItem(clsReconClassStruct);
                    }
                    else
                    {
                        this.recon.GetItem(clsReconClassStruct).Update_CORE_Amount(num5);
                    }
                }

                i++;
            }

            workbook.Close(Missing.Value, Missing.Value, Missing.Value);
            application.Quit();
            releaseObject(worksheet);
            releaseObject(workbook);
            releaseObject(application);
            Cursor.Current = Cursors.Default;
            this.toolStripStatusLabel.Text = "Retrieve CORE Feed Data Finished.";
            this.buttonRetrieveCoreData.Enabled = false;
            this.buttonRetrieveMIPData.Enabled = true;
        }
    }
}
