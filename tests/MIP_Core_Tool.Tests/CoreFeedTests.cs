/*
 * Drives frmCoreFeed end to end through its button handlers. Retrieve lists the period's lines,
 * create feed writes one fixed-width file into the configured output folder, and mark sent changes
 * the flagged documents so that a later feed carries no detail. Each test uses a new form set to
 * year 2017 and period 1, and swaps the shared CoreFeedOutputFolder setting for a fresh temp
 * folder. The steps run in that order because retrieve enables create feed, and create feed
 * enables mark sent.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MIP_Core_Tool.Tests
{
    public class CoreFeedTests : IDisposable
    {
        /// <summary>
        /// A random folder name is made per instance, and xUnit builds one instance per test, so
        /// tests do not share a feed folder.
        /// </summary>
        readonly string s_Folder = Path.Combine(Path.GetTempPath(), "corefeed" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Settings.Default is shared by the whole process, so the old value is captured here and
        /// put back in Dispose.
        /// </summary>
        readonly string s_Before = Properties.Settings.Default.CoreFeedOutputFolder;
        readonly frmCoreFeed frm = new frmCoreFeed();

        public CoreFeedTests()
        {
            Properties.Settings.Default.CoreFeedOutputFolder = s_Folder;
            Ui.Get<TextBox>(frm, "textYear").Text = "2017";
            Ui.Get<TextBox>(frm, "textPeriod").Text = "1";
        }

        public void Dispose()
        {
            Properties.Settings.Default.CoreFeedOutputFolder = s_Before;
        }

        string[] Grid()
        {
            return Ui.Rows(Ui.Get<DataGridView>(frm, "dataGridView"));
        }

        /// <summary>
        /// Single throws unless the folder holds exactly one file, so each call also checks that no
        /// second feed file sits beside the first.
        /// </summary>
        string[] FeedFile()
        {
            return File.ReadAllLines(Directory.GetFiles(s_Folder).Single());
        }

        string Status()
        {
            return Ui.Get<StatusStrip>(frm, "statusStrip1").Items[0].Text;
        }

        [Fact]
        public void RetrieveWarnsOfEarlierDocumentsAndListsThePeriodsLines()
        {
            using (new StandIn())
            {
                // Ui.Run returns the messages raised while the click ran: exactly one here, the
                // warning naming an earlier document.
                string[] a_Messages = Ui.Run(() => Ui.Click(frm, "buttonRetrieve_Click")).ToArray();

                Assert.Single(a_Messages);
                Assert.Contains("JV16-0099  posted 2016-06-28", a_Messages[0]);
                Assert.Equal(9, Grid().Length);
                // Grid rows show amounts with a thousands separator, while the feed file writes
                // the same 1,200.30 as 1200.30.
                Assert.Contains("CR17-0001 2016-07-12 1 1010 1000 200 1,200.30 0.00", Grid());
                Assert.Contains("CR17-0001 2016-07-12 1 4100 1000 200 0.00 1,200.30", Grid());
                Assert.True(Ui.Get<Button>(frm, "buttonCreateFeed").Enabled);
            }
        }

        [Fact]
        public void CreateFeedFileWritesTheFlaggedLinesNettedPerAccount()
        {
            using (new StandIn())
            {
                Ui.Run(() => Ui.Click(frm, "buttonRetrieve_Click"));
                Ui.Click(frm, "buttonCreateFeed_Click");

                string[] lines = FeedFile();
                Assert.Equal(new[] { "HDR", "LNG", "ACT", "ACT", "ACT", "ACT", "ACT", "ACT", "TRL" }, lines.Select(l => l.Substring(0, 3)));
                // Header columns 183-197 and 198-212 hold the debit and credit totals, both
                // 2750.60 here.
                Assert.Equal("2750.60", FeedFileTests.F(lines[0], 183, 197));
                Assert.Equal("2750.60", FeedFileTests.F(lines[0], 198, 212));
                // A value of 8 in columns 304-307 marks the cash GL line, so the line is picked
                // out by that code rather than by its position.
                string cash = lines.Single(l => l.StartsWith("ACT") && FeedFileTests.F(l, 304, 307) == "8");
                Assert.Equal("1010", FeedFileTests.F(cash, 445, 448));
                Assert.Equal("1200.30", FeedFileTests.F(cash, 264, 278));
                // Trailer columns 51-60 count every line of the file, header and trailer included:
                // 9 here.
                Assert.Equal("9", FeedFileTests.F(lines[8], 51, 60));
                Assert.StartsWith(s_Folder, Status());
                Assert.True(Ui.Get<Button>(frm, "buttonMarkSent").Enabled);

                // With an empty folder setting the handler refuses to write, and its message comes
                // back through Ui.Run.
                Properties.Settings.Default.CoreFeedOutputFolder = "";
                Assert.Contains("Invalid output folder name.", Ui.Run(() => Ui.Click(frm, "buttonCreateFeed_Click")).Single());
            }
        }

        [Fact]
        public void MarkSentTurnsThePeriodsFlaggedDocumentsToSent()
        {
            using (new StandIn())
            {
                Ui.Run(() => Ui.Click(frm, "buttonRetrieve_Click"));
                Ui.Click(frm, "buttonCreateFeed_Click");
                Ui.Click(frm, "buttonMarkSent_Click");

                Assert.Equal("3 documents marked as sent to CORE.", Status());
                Ui.Run(() => Ui.Click(frm, "buttonRetrieve_Click"));
                // After marking, a new retrieve shows every row with flag 2. Since only flag 1
                // lines are written, the next feed holds just header, LNG and trailer.
                Assert.All(Grid(), row => Assert.Contains(" 2 ", row));
                Ui.Click(frm, "buttonCreateFeed_Click");
                // FeedFile's Single only passes if the folder still holds one file after this
                // second feed.
                Assert.Equal(new[] { "HDR", "LNG", "TRL" }, FeedFile().Select(l => l.Substring(0, 3)));
            }
        }
    }
}
