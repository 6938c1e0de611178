/*
 * Loads CORE amounts from a generated workbook, then retrieves MIP amounts from a SQL Server
 * process started by StandIn and reads back the form's recon items. A second test aims the
 * settings at an unreachable instance. Every setting changed is restored in finally so later tests
 * see the configured values.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MIP_Core_Tool.Tests
{
    public class MipDataTests
    {
        /// <summary>
        /// The recon items, each as its key, sheet appearance, CORE amount and MIP amount.
        /// </summary>
        static string[] Items(frmCoreReconciliation frm)
        {
            // Reads the form's private recon field; amounts are written with two decimals so they
            // compare as text.
            return Ui.Get<clsRecon>(frm, "recon").a_ReconItem.Select(k => k.Key + " " + k.Value.s_Sheet_Appearance + " " +
                k.Value.m_CORE_Amount.ToString("0.00") + " " + k.Value.m_MIP_Amount.ToString("0.00")).ToArray();
        }

        [Fact]
        public void RetrieveMipDataSumsGeneralBalancesUpToThePeriodEnd()
        {
            using (new StandIn())
            {
                frmCoreReconciliation frm = CoreWorkbookTests.RetrieveCore(CoreWorkbookTests.MakeCoreWorkbook(
                    new[] { new object[] { 'E', "1000", 'H', "NP01", 'I', "5100", 'K', 3760.30 },
                        new object[] { 'E', "2000", 'H', "NP02", 'I', "5200", 'K', 300.30 } },
                    new object[0][]));
                // The period typed before retrieval bounds which postings are summed.
                Ui.Get<TextBox>(frm, "textPeriod").Text = "9";

                Ui.Click(frm, "buttonRetrieveMIPData_Click");

                // Record types B and E, the NON-FEED GL and what lies after March 2017 stay out.
                Assert.Equal(new[] { "1000|NP01|5100 B 3760.30 3760.30", "2000|NP02|5200 B 300.30 305.30",
                        "1000|BS01|1010 N 0.00 -3750.30", "1000|RV01|4100 N 0.00 -20000.00" },
                    Items(frm));
                // A successful retrieval enables the compare button.
                Assert.True(Ui.Get<Button>(frm, "buttonCompareData").Enabled);

                // A year starting in June: period 3 runs to 31 August, so the cash posting of that day counts.
                int i_Before = Properties.Settings.Default.FiscalPeriodAdj;
                Properties.Settings.Default.FiscalPeriodAdj = 7;
                try
                {
                    // The form is rebuilt from the same workbook file so only the fiscal
                    // adjustment differs; the CORE amounts stay the same while the MIP amounts
                    // move.
                    frm = CoreWorkbookTests.RetrieveCore(Ui.Get<TextBox>(frm, "textBoxFileName").Text);
                    Ui.Click(frm, "buttonRetrieveMIPData_Click");

                    Assert.Equal(new[] { "1000|NP01|5100 B 3760.30 3750.30", "2000|NP02|5200 B 300.30 0.00",
                            "1000|BS01|1010 N 0.00 -3750.30", "1000|RV01|4100 N 0.00 -12000.00" },
                        Items(frm));
                }
                finally
                {
                    Properties.Settings.Default.FiscalPeriodAdj = i_Before;
                }
            }
        }

        [Fact]
        public void RetrieveMipDataSaysWhenTheDatabaseCannotBeReached()
        {
            string s_Before = Properties.Settings.Default.ServerInstance;
            // Port 1 on this machine, in the same host,port form StandIn uses, so the connection
            // attempt fails.
            Properties.Settings.Default.ServerInstance = "localhost,1";
            try
            {
                frmCoreReconciliation frm = new frmCoreReconciliation();
                Ui.Get<TextBox>(frm, "textYear").Text = "2017";
                Ui.Get<TextBox>(frm, "textPeriod").Text = "3";

                Assert.Equal(new[] { "SQL Database Connection failed." }, Ui.Run(() => Ui.Click(frm, "buttonRetrieveMIPData_Click")));
                // After the failure the compare button stays disabled.
                Assert.False(Ui.Get<Button>(frm, "buttonCompareData").Enabled);
            }
            finally
            {
                Properties.Settings.Default.ServerInstance = s_Before;
            }
        }
    }
}
