/*
 * Builds a recon by hand, swaps it into the form's private field and checks how the compare fills
 * the grid and how the radio buttons filter it.
 */
using System.Windows.Forms;
using Xunit;

namespace MIP_Core_Tool.Tests
{
    public class ReconciliationTests
    {
        static string[] Rows(frmCoreReconciliation frm)
        {
            return Ui.Rows(Ui.Get<DataGridView>(frm, "dataGridView"));
        }

        [Fact]
        public void CompareMeetsSameKeyAndFilters()
        {
            frmCoreReconciliation frm = new frmCoreReconciliation();
            clsRecon recon = new clsRecon();
            clsReconClassStruct core = new clsReconClassStruct("B", "1000", "NP01", "5100", "Data-Net Position:2");
            core.Update_CORE_Amount(70m);
            recon.AddItem(core);
            // A new item with the same estate, class and GL but a different sheet returns the
            // existing item, so its CORE amount becomes 70 + 30 = 100.
            recon.GetItem(new clsReconClassStruct("B", "1000", "NP01", "5100", "Data-Net Position:3")).Update_CORE_Amount(30m);
            clsReconClassStruct coreOnly = new clsReconClassStruct("R", "1000", "RE01", "4100", "Data-Revenue-Expense:2");
            coreOnly.Update_CORE_Amount(5m);
            recon.AddItem(coreOnly);
            clsReconClassStruct mip = new clsReconClassStruct("N", "1000", "NP01", "5100", "");
            // The record type differs from the CORE item's, yet Exists finds it, so record type is
            // not part of the match.
            Assert.True(recon.Exists(mip));
            recon.GetItem(mip).Add_or_Update_MIP_Account(new clsReconMIPAcct("5100", "1000", 60m));
            // The two MIP accounts add up to 60 + 40 = 100, so the difference is 100 - 100 = 0.
            recon.GetItem(mip).Add_or_Update_MIP_Account(new clsReconMIPAcct("5101", "1000", 40m));
            clsReconClassStruct mipOnly = new clsReconClassStruct("N", "2000", "NP01", "5100", "");
            mipOnly.Add_or_Update_MIP_Account(new clsReconMIPAcct("5100", "2000", 12m));
            recon.AddItem(mipOnly);
            Ui.Set(frm, "recon", recon);

            Ui.Click(frm, "buttonCompareData_Click");

            // Difference is CORE minus MIP: the MIP-only item gives 0 - 12 = -12.
            Assert.Equal(new[] { "MIP & CORE NP01 1000 5100 100.00 100.00 0.00", "MIP ONLY NP01 2000 5100 0.00 12.00 -12.00",
                "CORE ONLY RE01 1000 4100 5.00 0.00 5.00" }, Rows(frm));
            // The data set keeps all three rows; the radio buttons below only change what the grid
            // shows.
            Assert.Equal(3, Ui.Get<DataSet>(frm, "recon_ds1").DataTable.Rows.Count);

            Ui.Get<RadioButton>(frm, "radioButtonMatching").Checked = true;
            Assert.Equal(new[] { "MIP & CORE NP01 1000 5100 100.00 100.00 0.00" }, Rows(frm));
            Ui.Get<RadioButton>(frm, "radioButtonNonMatching").Checked = true;
            Assert.Equal(2, Rows(frm).Length);
            Assert.DoesNotContain(Rows(frm), r => r.StartsWith("MIP & CORE"));
        }
    }
}
