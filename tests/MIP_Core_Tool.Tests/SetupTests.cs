/*
 * Checks that the setup form's save handler persists a changed setting without touching others,
 * and that its close handler discards an unsaved change. Reload first drops changes left in
 * memory, and finally restores the folder and saves it.
 */
using Xunit;

namespace MIP_Core_Tool.Tests
{
    public class SetupTests
    {
        [Fact]
        public void SaveKeepsTheChangedSettingAndCloseDropsIt()
        {
            Properties.Settings settings = Properties.Settings.Default;
            settings.Reload();
            string s_Before = settings.CoreFeedOutputFolder, s_Database = settings.Database;
            try
            {
                frmSetup frm = new frmSetup();
                settings.CoreFeedOutputFolder = "/tmp/saved-by-setup";
                Ui.Click(frm, "btnSave_Click");
                settings.Reload();
                Assert.Equal("/tmp/saved-by-setup", settings.CoreFeedOutputFolder);
                Assert.Equal(s_Database, settings.Database);

                frm = new frmSetup();
                settings.CoreFeedOutputFolder = "/tmp/not-saved";
                Ui.Click(frm, "btnClose_Click");
                // Close brought the in-memory value back to the saved one.
                Assert.Equal("/tmp/saved-by-setup", settings.CoreFeedOutputFolder);
            }
            finally
            {
                settings.CoreFeedOutputFolder = s_Before;
                settings.Save();
            }
        }
    }
}
