/*
 * Exercises the CORE feed writer and the document netting directly, without a form. Trans builds
 * one transaction from its fields, and F cuts a fixed-width field out of a line by the same
 * 1-based column positions the feed layout uses. One test writes a file from four transactions and
 * checks the header, LNG, detail and trailer fields. The other checks how clsCOREDocument merges
 * and nets transactions before totalling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace MIP_Core_Tool.Tests
{
    public class FeedFileTests
    {
        internal static clsCoreFeedTrans Trans(string s_Flag, string s_GL_ID, string s_GL_Short, string s_Type,
            string s_Fund, string s_CC, decimal m_DR, decimal m_CR)
        {
            return new clsCoreFeedTrans
            {
                s_CORE_Flag = s_Flag, s_GL_ID = s_GL_ID, s_GL_ShortTitle = s_GL_Short, s_GL_Type = s_Type,
                s_Fund_ShortTitle = s_Fund, s_CostCenter_ShortTitle = s_CC, m_Amount_DR = m_DR, m_Amount_CR = m_CR
            };
        }

        internal static string F(string line, int i_Start, int i_End)
        {
            // Columns are 1-based with both ends included, so F(line, 4, 11) takes Substring(3,
            // 8). Trim drops each field's padding.
            return line.Substring(i_Start - 1, i_End - i_Start + 1).Trim();
        }

        [Fact]
        public void WriteOutputLaysOutHeaderLinesAndTrailer()
        {
            string s_Folder = Path.Combine(Path.GetTempPath(), "feed" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(s_Folder);
            // Only the three flag 1 transactions become detail lines, and the flag 2 line with 999
            // is left out. The file therefore has 6 lines and totals of 100.
            List<clsCoreFeedTrans> a_Trans = new List<clsCoreFeedTrans>
            {
                Trans("1", "5100", "5100 P020 NP01", "EXP", "1000", "CC01 APPR00001", 100m, 0m),
                Trans("1", Properties.Settings.Default.CORECashGLObj, "1010 P040 NP03", "ASSET", "2000", "CC02 APPR00002", 0m, 40m),
                Trans("1", "4100", "4100 P030 NP02", "REV", "1000", "CC01 APPR00001", 0m, 60m),
                Trans("2", "5100", "5100 P020 NP01", "EXP", "1000", "CC01 APPR00001", 999m, 0m)
            };
            clsCoreFeed cf = new clsCoreFeed();
            cf.Init();
            // WriteOutput reports through ref parameters: a code, an error text, and the name of
            // the file it wrote, which the trailer check compares against.
            uint u_Code = 0;
            string s_Err = "", s_FN = "";

            Assert.True(cf.WriteOutput(a_Trans, new DateTime(2017, 3, 1), ref u_Code, ref s_Err, s_Folder, ref s_FN));

            string[] lines = File.ReadAllLines(Directory.GetFiles(s_Folder)[0]);
            Assert.Equal(6, lines.Length);
            Assert.Equal("HDR", F(lines[0], 1, 3));
            Assert.Equal("JVA1", F(lines[0], 4, 11));
            Assert.Equal("2017", F(lines[0], 113, 116));
            // The date 2017-03-01 gives year 2017 and the two-digit period 03.
            Assert.Equal("03", F(lines[0], 121, 122));
            // A header debit of 100 and a credit of 40 + 60 = 100 leave out the 999 of the flag 2
            // transaction.
            Assert.Equal("100.00", F(lines[0], 183, 197));
            Assert.Equal("100.00", F(lines[0], 198, 212));
            // The single LNG line carries 1 at 40-49 and the 100.00 total at 140-154.
            Assert.Equal("1", F(lines[1], 40, 49));
            Assert.Equal("100.00", F(lines[1], 140, 154));

            // EXP: object code; REV: resource code; cash GL: balance sheet code and bank account; each
            // line carries none of the codes of the line before it.
            Assert.Equal(new[] { "1", "P020", "100.00", "0.00", "", "5100", "", "", "1000", "APPR00001" },
                new[] { F(lines[2], 50, 59), F(lines[2], 80, 83), F(lines[2], 264, 278), F(lines[2], 279, 293), F(lines[2], 304, 307),
                    F(lines[2], 429, 432), F(lines[2], 437, 440), F(lines[2], 445, 448), F(lines[2], 400, 403), F(lines[2], 420, 428) });
            // Detail lines are numbered 1, 2, 3 at 50-59. The cash GL line carries 8 at 304-307,
            // GL 1010 at 445-448, fund 2000 at 400-403 and its 40.00 credit at 279-293.
            Assert.Equal(new[] { "2", "40.00", "8", "", "", "1010", "2000" },
                new[] { F(lines[3], 50, 59), F(lines[3], 279, 293), F(lines[3], 304, 307), F(lines[3], 429, 432), F(lines[3], 437, 440), F(lines[3], 445, 448), F(lines[3], 400, 403) });
            Assert.Equal(new[] { "3", "60.00", "", "", "4100", "" },
                new[] { F(lines[4], 50, 59), F(lines[4], 279, 293), F(lines[4], 304, 307), F(lines[4], 429, 432), F(lines[4], 437, 440), F(lines[4], 445, 448) });

            Assert.Equal("TRL", F(lines[5], 1, 3));
            // The trailer repeats the bare name of the file WriteOutput reported in s_FN.
            Assert.Equal(Path.GetFileName(s_FN.Replace('\\', '/')), F(lines[5], 4, 50));
            // The trailer counts all 6 lines, header and trailer included. Columns 61-70 hold 1,
            // and the totals at 71-87 and 88-104 repeat the header's 100.00.
            Assert.Equal("6", F(lines[5], 51, 60));
            Assert.Equal("1", F(lines[5], 61, 70));
            Assert.Equal("100.00", F(lines[5], 71, 87));
            Assert.Equal("100.00", F(lines[5], 88, 104));
        }

        [Fact]
        public void DocumentMergesSameKeyAndNetsDebitAgainstCredit()
        {
            clsCOREDocument cd = new clsCOREDocument();
            cd.Init();
            // Transactions with the same GL and fund merge. 5100/1000 nets 100 - 30 = 70 debit,
            // 5100/2000 nets 50 - 50 = 0, and 4100 nets 75 - 5 = 70 credit.
            cd.AddTrans(Trans("1", "5100", "5100 P020 NP01", "EXP", "1000", "CC01", 100m, 0m));
            cd.AddTrans(Trans("1", "5100", "5100 P020 NP01", "EXP", "1000", "CC01", 0m, 30m));
            cd.AddTrans(Trans("1", "5100", "5100 P020 NP01", "EXP", "2000", "CC01", 50m, 0m));
            cd.AddTrans(Trans("1", "5100", "5100 P020 NP01", "EXP", "2000", "CC01", 0m, 50m));
            cd.AddTrans(Trans("1", "4100", "4100 P030 NP02", "REV", "1000", "CC01", 5m, 75m));

            // RecalcDocument does the netting, so the summary and totals are only read after it
            // runs.
            cd.RecalcDocument();

            // The count is 2 because the fund 2000 pair nets to zero and leaves no summary line.
            Assert.Equal(2, cd.GetSummaryCount());
            Assert.Equal(new[] { 70m, 0m }, new[] { cd.a_CoreFeedSummary[0].m_Amount_DR, cd.a_CoreFeedSummary[0].m_Amount_CR });
            Assert.Equal(new[] { 0m, 70m }, new[] { cd.a_CoreFeedSummary[1].m_Amount_DR, cd.a_CoreFeedSummary[1].m_Amount_CR });
            // Both totals come from the netted summary, 70 each, not from the raw 155 debit and
            // 155 credit.
            Assert.Equal(70m, cd.d_DR_Total);
            Assert.Equal(70m, cd.d_CR_Total);
        }
    }
}
