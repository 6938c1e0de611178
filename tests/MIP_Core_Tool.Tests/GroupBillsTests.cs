/*
 * Drives the group-bills part of the reconciliation form through its private handlers. Bills are
 * added by typing into the entry boxes, calling the Leave handlers and clicking Add, then read
 * back from the grids, from a saved workbook and from an emailed message. AddBill is the shared
 * path for adding; its Leave calls must come before the Add click so the amount boxes hold
 * formatted values and the total is filled in. The email test points the SMTP settings at
 * SmtpSink, a one-message listener on the loopback address, and restores them afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace MIP_Core_Tool.Tests
{
    public class GroupBillsTests
    {
        static void Text(Form frm, string control, string text)
        {
            Ui.Get<Control>(frm, control).Text = text;
        }

        static string[] Rows(Form frm, string grid)
        {
            return Ui.Rows(Ui.Get<DataGridView>(frm, grid));
        }

        /// <summary>
        /// Fills every field Add checks, then clicks Add inside Ui.Run so any message box is
        /// caught; an empty result means Add accepted the bill without complaint.
        /// </summary>
        static void AddBill(Form frm, string estate, string name, string year, string month, string herbicide, string dusting)
        {
            Text(frm, "cboEstate", estate);
            Text(frm, "cboName", name);
            Text(frm, "cbYearSearch", year);
            Text(frm, "cbMonthSearch", month);
            Text(frm, "txtHerbicideApplied", herbicide);
            // The Leave handler formats the box and refreshes the total billed, as the amount-box
            // test shows; setting Text alone does not run it.
            Ui.Call(frm, "txtHerbicideApplied_Leave", null, null);
            Text(frm, "txtDustingApplied", dusting);
            Ui.Call(frm, "txtDustingApplied_Leave", null, null);
            Assert.Empty(Ui.Run(() => Ui.Click(frm, "btnAdd_Click")));
        }

        [Fact]
        public void AddRefusesABillWithAFieldMissing()
        {
            frmCoreReconciliation frm = new frmCoreReconciliation();
            Text(frm, "cboEstate", "EST1");
            Text(frm, "cbYearSearch", "2026");
            Text(frm, "cbMonthSearch", "3");

            // Name is left blank, so Add answers with one message box and the bills grid stays
            // empty.
            Assert.Equal(new[] { "Enter the Name of the bill." }, Ui.Run(() => Ui.Click(frm, "btnAdd_Click")));
            Assert.Empty(Rows(frm, "CorGridBills"));

            AddBill(frm, "EST1", "Ann", "2026", "3", "1.5", "2");
            // Total billed is herbicide plus dusting, 1.5 + 2 = 3.500; the trailing space comes
            // from a last cell with no value.
            Assert.Equal(new[] { "EST1 Ann 2026 3 3.500 1.500 2.000 " }, Rows(frm, "CorGridBills"));
            // After a successful add the amount box is reset to zero.
            Assert.Equal("0.000", Ui.Get<TextBox>(frm, "txtHerbicideApplied").Text);
        }

        /// <summary>
        /// EST1 in month 3 holds Ann's two bills, 1+2 and 10+20, giving 33.000 with 11.000
        /// herbicide and 22.000 dusting, plus Bob's 0.5; the month-11 bill and the EST2 bill fall
        /// outside the month view.
        /// </summary>
        [Fact]
        public void MonthAndYearViewsSumTheBillsAndSearchNarrows()
        {
            frmCoreReconciliation frm = new frmCoreReconciliation();
            AddBill(frm, "EST1", "Ann", "2026", "3", "1", "2");
            AddBill(frm, "EST1", "Ann", "2026", "3", "10", "20");
            AddBill(frm, "EST1", "Bob", "2026", "3", "0.5", "0");
            AddBill(frm, "EST1", "Ann", "2026", "11", "4", "0");
            AddBill(frm, "EST2", "Ann", "2026", "3", "100", "0");
            Text(frm, "cbEstateMonthView", "EST1");
            Text(frm, "cboEstateYearView", "EST1");
            Text(frm, "cbYearGroup", "2026");
            Text(frm, "cbMonthGroup", "3");

            Ui.Click(frm, "btnMonthView_Click");
            Assert.Equal(new[] { "Ann 33.000 11.000 22.000", "Bob 0.500 0.500 0.000" }, Rows(frm, "CorGridTable"));

            // The year view groups EST1's bills by month: month 3 is 33 + 0.5 = 33.500 and month
            // 11 is 4.000, while EST2's 100 stays out.
            Ui.Click(frm, "btnYearView_Click");
            Assert.Equal(new[] { "3 33.500 11.500 22.000", "11 4.000 4.000 0.000" }, Rows(frm, "CorGridTable"));

            // No click follows, so changing the search text alone refilters the grid; only the row
            // whose values contain 33.5 remains.
            Text(frm, "txtSearch", "33.5");
            Assert.Equal(new[] { "3 33.500 11.500 22.000" }, Rows(frm, "CorGridTable"));
        }

        [Fact]
        public void AmountBoxesTakeDigitsAndOnePointAndTotalTheirSum()
        {
            frmCoreReconciliation frm = new frmCoreReconciliation();
            TextBox herbicide = Ui.Get<TextBox>(frm, "txtHerbicideApplied");
            herbicide.Text = "12";
            // The caret is put at the end of "12" so each key is judged as typed after the
            // existing text.
            herbicide.SelectionStart = 2;
            // Digits, one point and backspace pass with Handled left false; a letter and a minus
            // sign are refused.
            foreach (char c in "7.\bx-")
            {
                KeyPressEventArgs e = new KeyPressEventArgs(c);
                Ui.Call(frm, "txtHerbicideApplied_KeyPress", herbicide, e);
                Assert.Equal(c == 'x' || c == '-', e.Handled);
            }
            herbicide.Text = "1.5";
            // The box already holds a point, so a second one is refused.
            KeyPressEventArgs second = new KeyPressEventArgs('.');
            Ui.Call(frm, "txtHerbicideApplied_KeyPress", herbicide, second);
            Assert.True(second.Handled);

            // Leave pads "1.5" to three decimals, an empty dusting box becomes 0.000, and the
            // total is 1.500 + 0.000.
            Ui.Call(frm, "txtHerbicideApplied_Leave", null, null);
            Text(frm, "txtDustingApplied", "");
            Ui.Call(frm, "txtDustingApplied_Leave", null, null);

            Assert.Equal("1.500", herbicide.Text);
            Assert.Equal("0.000", Ui.Get<TextBox>(frm, "txtDustingApplied").Text);
            Assert.Equal("1.500", Ui.Get<TextBox>(frm, "txtTotalBilled").Text);
        }

        /// <summary>
        /// An SMTP sink on this machine for one message: answers each command and returns what
        /// came after DATA, its lines joined.
        /// </summary>
        static Task<string> SmtpSink(out int i_Port)
        {
            // Port 0 lets the system pick a free port, which is read back from the bound endpoint
            // so the caller can aim the client at it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            i_Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The exchange runs on a worker thread so the test thread stays free to send the mail
            // through the form.
            return Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (StreamReader reader = new StreamReader(client.GetStream()))
                using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                {
                    StringBuilder data = new StringBuilder();
                    writer.WriteLine("220 sink");
                    // Every command other than QUIT gets 250; the loop also ends if the client
                    // closes the stream.
                    for (string line = reader.ReadLine(); line != null && line != "QUIT"; line = reader.ReadLine())
                    {
                        if (line == "DATA")
                        {
                            writer.WriteLine("354 go on");
                            // Message lines are appended with no separator, so base64 wrapped
                            // across lines comes out as one unbroken string that a single Contains
                            // check can find.
                            for (line = reader.ReadLine(); line != "."; line = reader.ReadLine())
                            {
                                data.Append(line);
                            }
                        }
                        // This 250 also acknowledges the message after its closing dot.
                        writer.WriteLine("250 ok");
                    }
                    writer.WriteLine("221 bye");
                    // Only one connection is accepted; the listener is stopped once it ends.
                    listener.Stop();
                    return data.ToString();
                }
            });
        }

        [Fact]
        public void SaveWritesTheBillsWorkbookAndEmailSendsIt()
        {
            frmCoreReconciliation frm = new frmCoreReconciliation();
            AddBill(frm, "EST1", "Ann", "2026", "3", "1", "2");
            AddBill(frm, "EST2", "Bob", "2026", "4", "0.5", "0");
            // A fresh temp path per run, so a workbook left from an earlier run cannot be opened
            // by mistake.
            string s_FN = Path.Combine(Path.GetTempPath(), "bills" + Guid.NewGuid().ToString("N") + ".xls");

            // The save dialog is modal, so it is filled in from Ui.Run's onModal callback while
            // btnSave_Click waits on it.
            Ui.Run(() => Ui.Click(frm, "btnSave_Click"), dlg =>
            {
                // Mono's save dialog: the file name box (the empty one), then its Save button.
                Func<Control, Control[]> all = null;
                // Flattens the dialog's nested control tree depth first so the boxes and buttons
                // can be found wherever they sit.
                all = c => c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(all(k))).ToArray();
                Control[] controls = all(dlg);
                controls.OfType<ComboBox>().First(c => c.Text == "").Text = s_FN;
                controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
            });

            Excel.Workbook wb = new Excel.Application().Workbooks.Open(s_FN);
            Excel.Worksheet ws = wb.Sheets["Group Bills"];
            // Each sheet row is read as its first eight cells joined by "|"; the Manual column is
            // empty for bills entered through Add.
            Func<int, string> row = r => CoreWorkbookTests.Row(ws, r, 8);
            Assert.Equal("Estate|Name|Year|Month|Total Billed|Herbicide Applied|Dusting Applied|Manual", row(1));
            // Total billed here is 1 + 2 = 3, stored as a number rather than the formatted 3.000
            // of the grid.
            Assert.Equal("EST1|Ann|2026|3|3|1|2|", row(2));
            Assert.Equal("EST2|Bob|2026|4|0.5|0.5|0|", row(3));

            int i_Port;
            Task<string> sink = SmtpSink(out i_Port);
            string s_Server = Properties.Settings.Default.SmtpServer;
            // The current server and port are kept and restored in finally, since the settings
            // object is shared by every test.
            int i_Before = Properties.Settings.Default.SmtpPort;
            Properties.Settings.Default.SmtpServer = "127.0.0.1";
            Properties.Settings.Default.SmtpPort = i_Port;
            try
            {
                Ui.Click(frm, "btnSend_Click");
            }
            finally
            {
                Properties.Settings.Default.SmtpServer = s_Server;
                Properties.Settings.Default.SmtpPort = i_Before;
            }

            Assert.Equal("Email sent to " + Properties.Settings.Default.EmailRecipient + ".", Ui.Get<ToolStripStatusLabel>(frm, "toolStripStatusLabel").Text);
            // Waits up to ten seconds for the sink to see QUIT or a closed stream.
            Assert.True(sink.Wait(10000));
            // The attachment name is found in the raw message, and the file of that name in the
            // temp folder must match the base64 that was sent.
            string s_Attached = Regex.Match(sink.Result, @"GroupBills_\d{14}\.xls").Value;
            Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(Path.Combine(Path.GetTempPath(), s_Attached))), sink.Result);
        }
    }
}
