using System.Linq;
using System.Windows.Forms;
using Xunit;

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
            return Ui.Get<DataGridView>(frm, grid).Rows.Cast<DataGridViewRow>().Where(r => r.Visible)
                .Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
        }

        static void AddBill(Form frm, string estate, string name, string year, string month, string herbicide, string dusting)
        {
            Text(frm, "cboEstate", estate);
            Text(frm, "cboName", name);
            Text(frm, "cbYearSearch", year);
            Text(frm, "cbMonthSearch", month);
            Text(frm, "txtHerbicideApplied", herbicide);
            Ui.Call(frm, "txtHerbicideApplied_Leave", null, null);
            Text(frm, "txtDustingApplied", dusting);
            Ui.Call(frm, "txtDustingApplied_Leave", null, null);
            Assert.Empty(Ui.Run(() => Ui.Click(frm, "Button1_Click")));
        }

        [Fact]
        public void AddRefusesABillWithAFieldMissing()
        {
            frmCoreReconciliation frm = new frmCoreReconciliation();
            Text(frm, "cboEstate", "EST1");
            Text(frm, "cbYearSearch", "2026");
            Text(frm, "cbMonthSearch", "3");

            Assert.Equal(new[] { "Enter the Name of the bill." }, Ui.Run(() => Ui.Click(frm, "Button1_Click")));
            Assert.Empty(Rows(frm, "CorGridBills"));

            AddBill(frm, "EST1", "Ann", "2026", "3", "1.5", "2");
            Assert.Equal(new[] { "EST1 Ann 2026 3 3.500 1.500 2.000 " }, Rows(frm, "CorGridBills"));
            Assert.Equal("0.000", Ui.Get<TextBox>(frm, "txtHerbicideApplied").Text);
        }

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

            Ui.Click(frm, "btnYearView_Click");
            Assert.Equal(new[] { "3 33.500 11.500 22.000", "11 4.000 4.000 0.000" }, Rows(frm, "CorGridTable"));

            Text(frm, "txtSearch", "33.5");
            Assert.Equal(new[] { "3 33.500 11.500 22.000" }, Rows(frm, "CorGridTable"));
        }

        [Fact]
        public void AmountBoxesTakeDigitsAndOnePointAndTotalTheirSum()
        {
            frmCoreReconciliation frm = new frmCoreReconciliation();
            TextBox herbicide = Ui.Get<TextBox>(frm, "txtHerbicideApplied");
            herbicide.Text = "12";
            herbicide.SelectionStart = 2;
            foreach (char c in "7.\bx-")
            {
                KeyPressEventArgs e = new KeyPressEventArgs(c);
                Ui.Call(frm, "txtHerbicideApplied_KeyPress", herbicide, e);
                Assert.Equal(c == 'x' || c == '-', e.Handled);
            }
            herbicide.Text = "1.5";
            KeyPressEventArgs second = new KeyPressEventArgs('.');
            Ui.Call(frm, "txtHerbicideApplied_KeyPress", herbicide, second);
            Assert.True(second.Handled);

            Ui.Call(frm, "txtHerbicideApplied_Leave", null, null);
            Text(frm, "txtDustingApplied", "");
            Ui.Call(frm, "txtDustingApplied_Leave", null, null);

            Assert.Equal("1.500", herbicide.Text);
            Assert.Equal("0.000", Ui.Get<TextBox>(frm, "txtDustingApplied").Text);
            Assert.Equal("1.500", Ui.Get<TextBox>(frm, "txtTotalBilled").Text);
        }
    }
}
