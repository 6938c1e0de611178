/*
 * Loads two CORE rows with no MIP data, compares them, and drives the modal print window through
 * its show, hide, show-again and close steps. Every observation is captured inside the onModal
 * callback and asserted only after Ui.Run returns, since the window must be closed for the click
 * to finish.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MIP_Core_Tool.Tests
{
    public class PrintTests
    {
        [Fact]
        public void PrintShowsAndHidesTheComparedRows()
        {
            frmCoreReconciliation frm = CoreWorkbookTests.RetrieveCore(CoreWorkbookTests.MakeCoreWorkbook(
                new[] { new object[] { 'E', "1000", 'H', "NP01", 'I', "5100", 'K', 100.0 },
                    new object[] { 'E', "2000", 'H', "NP01", 'I', "5100", 'K', 4.0 } },
                new object[0][]));
            Ui.Click(frm, "buttonCompareData_Click");
            string[] a_Seen = null;
            bool b_HiddenAgain = false;
            List<string> a_Disposed = new List<string>();

            Ui.Run(() => Ui.Click(frm, "buttonPrintData_Click"), print =>
            {
                Button show = Ui.Get<Button>(print, "btnShowReport");
                Control viewer = Ui.Get<Control>(print, "rptviewer");
                show.PerformClick();
                // Lets the viewer build its controls before the grid and label are read.
                Application.DoEvents();
                DataGridView grid = viewer.Controls.OfType<DataGridView>().Single();
                a_Seen = new[] { show.Text, viewer.Controls.OfType<Label>().Single().Text }
                    .Concat(Ui.Rows(grid)).ToArray();
                ((IComponent)((dynamic)viewer).ReportSource).Disposed += (s, e) => a_Disposed.Add("first");
                show.PerformClick();
                b_HiddenAgain = viewer.Visible == false && show.Text == "Show Report";
                // Shown again, a new report takes the place of the first, which is disposed.
                show.PerformClick();
                // Added after the third click, so "first" must already come before it: the earlier
                // report is disposed during that click.
                a_Disposed.Add("shown again");
                ((IComponent)((dynamic)viewer).ReportSource).Disposed += (s, e) => a_Disposed.Add("last");
                Ui.Get<Button>(print, "btnClose").PerformClick();
            });

            // With no MIP data every row is CORE ONLY, with MIP 0 and a difference equal to the
            // CORE amount.
            Assert.Equal(new[] { "Hide Report", "2017-3", "CORE ONLY NP01 1000 5100 100 0 100", "CORE ONLY NP01 2000 5100 4 0 4" }, a_Seen);
            Assert.True(b_HiddenAgain);
            Assert.Equal(new[] { "first", "shown again", "last" }, a_Disposed);
        }
    }
}
