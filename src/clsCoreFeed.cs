/*
 * Builds a fixed-width journal feed file from a list of transactions, plus the SQL text used to
 * read and mark them. A shared list of field definitions, filled by PopulateStructures, lays out
 * four record types (HDR, LNGRP, ACTGRP, TRL) by column, position, constant flag, value and
 * justification. Every record follows one sequence: ResetRecordValues clears non-constant values,
 * InitRecord makes a blank string of record length, AssignRecordValue stores named values, and
 * BuildRecord splices them into place. WriteOutput drives this for a header, one line group, the
 * accounting lines and a trailer fed by running sums. Init must run first.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace MIP_Core_Tool
{
    /// <summary>
    /// One instance carries mutable state between calls: the layout list with its current values,
    /// the file name of the last WriteOutput and the running amount sums, so the records for one
    /// file have to be built on one instance in sequence.
    /// </summary>
    class clsCoreFeed
    {
        /// <summary>
        /// File name without folder, set by WriteOutput and written into the trailer's FILE_NAME
        /// field; it stays empty until WriteOutput has run.
        /// </summary>
        string s_OutputFN = "";

        /// <summary>
        /// Does nothing, so the layout list stays null until Init is called.
        /// </summary>
        public clsCoreFeed()
        {

        }

        /// <summary>
        /// Field definitions for every record type, found by record type and column name with a
        /// linear scan; the values stored here are overwritten record by record.
        /// </summary>
        List<clsCOREStruct> a_corestruct;
        /// <summary>
        /// Running totals of ACTGRP credit and debit amounts, added to by
        /// BuildOutputAccountingLineRec and written by the trailer; only Init sets them back to
        /// zero.
        /// </summary>
        decimal d_Sum_CR_AM = 0, d_Sum_DR_AM = 0; 

        /// <summary>
        /// Always returns true. Calling it again discards the old list and its values and starts a
        /// fresh layout with zero sums.
        /// </summary>
        public bool Init()
        {
            bool b_ret = true;

            // The list must exist before PopulateStructures, which only appends to it; building a
            // new list here also keeps a second Init from doubling every field.
            a_corestruct = new List<clsCOREStruct>();

            PopulateStructures();

            // Without this reset a second file built on the same instance would carry the first
            // file's amounts into its trailer sums.
            d_Sum_CR_AM = 0;
            d_Sum_DR_AM = 0;

            return b_ret;
        }

        /// <summary>
        /// Derives the document ID from the local time to the minute and the file name from that
        /// ID; always returns true. A run at 14:05 gives an ID ending in 1405, and two runs in the
        /// same minute get the same name.
        /// </summary>
        public bool CalcFileName(ref string s_F, ref string s_CalcDocID)
        {
            bool b_ret = true;

            DateTime dt_Now = DateTime.Now;
            // Twelve digits (year, month, day, hour, minute), which fits the 20-character DOC_ID
            // fields.
            s_CalcDocID = dt_Now.ToString("yyyyMMddHHmm");

            // The name is 36 characters plus the length of the Dept setting; the trailer's
            // FILE_NAME field holds 47, so a Dept longer than 11 characters is cut off there.
            s_F = "CORE_" + Properties.Settings.Default.Dept + "_JVA1_ABILAMIP_" + s_CalcDocID + ".txt";

            return b_ret;
        }

        /// <summary>
        /// Writes one complete feed file and returns the full path in s_FN. Only transactions whose
        /// CORE flag is "1" go to the document object, which sums them into summary lines; the file
        /// then holds a header, a single line group, one accounting line per summary line and a
        /// trailer. Returns false when the folder name is empty, when there would be more than 300
        /// summary lines, or when any exception occurs inside the write block; otherwise the result
        /// is that of the last record built, the trailer.
        /// </summary>
        public bool WriteOutput(List<clsCoreFeedTrans> a_cft, DateTime dt_FiscalDate,
            ref uint u_ErrorCode, ref string s_ErrMessage, string s_Output_Folder, ref string s_FN)
        {
            bool b_ret = true;

            s_ErrMessage = "";

            string sData = "", s_File = "", s_CalcDocID;
            int i_Line_Group_No = 0, i_Line_No = 0, i_Record_Cnt = 0;

            // A new document object is created on each call and filled only from a_cft.
            clsCOREDocument cd = new clsCOREDocument();
            cd.Init();
            s_CalcDocID = "";
            // The file name and document ID are taken before the folder is checked, so every
            // record's DOC_ID and the trailer's file name share one timestamp.
            b_ret = CalcFileName(ref s_File, ref s_CalcDocID);

            // An empty folder is rejected before any file is opened; s_FN is left unchanged in
            // that case.
            if (s_Output_Folder.Length < 1)
            {
                s_ErrMessage = "Invalid output folder name.";
                b_ret = false;
                return b_ret;
            }

            // Appends a backslash when missing, so "out" and "out\" give the same full path.
            if (s_Output_Folder.Substring(s_Output_Folder.Length - 1, 1) != @"\")
            {
                s_Output_Folder += @"\";
            }

            s_FN = s_Output_Folder + s_File;
            // Only the bare name is kept, for the trailer record.
            s_OutputFN = s_File;
            try
            {
                // Opening with a path creates the file or overwrites an existing one of the same
                // name.
                using (StreamWriter outputFile = new StreamWriter(s_FN)) 
                {
                    sData = "";
                    i_Line_No = 0;

                    // The ID and description are set inside the loop, so with an empty list they
                    // are not set by this method at all.
                    foreach (clsCoreFeedTrans cft in a_cft)
                    {
                        cd.s_DocID = s_CalcDocID;
                        cd.s_Doc_Description = "MIP FEED" + s_CalcDocID;
                        // Only flag "1" transactions enter the feed; GetMarkCommand builds the
                        // update that changes that flag from 1 to 2.
                        if (cft.s_CORE_Flag == "1")
                        {
                            cd.AddTrans(cft);  
                        }
                    }

                    // Totals must be recalculated after all transactions are added and before the
                    // header and line group, which print the document's debit and credit totals.
                    cd.RecalcDocument();

                    // The record count rises before each record is built, so it covers header,
                    // line group, every accounting line and the trailer itself: with 5 summary
                    // lines the trailer reports 8.
                    i_Record_Cnt++;

                    b_ret = BuildOutputHeaderRec(ref sData, cd.d_DR_Total, cd.d_CR_Total,
                        s_CalcDocID, dt_FiscalDate, ref u_ErrorCode, ref s_ErrMessage);
                    // A record that fails to build is not written, but processing goes on with the
                    // next record.
                    if (b_ret)
                    {
                        outputFile.WriteLine(sData);
                    }

                    sData = "";
                    i_Record_Cnt++;
                    // The line group number is pre-incremented to 1; only one line group is
                    // written per file, so the accounting lines and the trailer's HDR_CNT all use
                    // 1.
                    b_ret = BuildOutputLineGroupRec(ref sData, cd, ++i_Line_Group_No, ref u_ErrorCode, ref s_ErrMessage);
                    if (b_ret)
                    {
                        outputFile.WriteLine(sData);
                    }
                    i_Line_No = 0;

                    // More than 300 summary lines aborts the run: the partly written file, which
                    // already holds the header and line group, is closed and deleted and false is
                    // returned. Exactly 300 is allowed.
                    if (cd.GetSummaryCount() > 300)
                    {
                        s_ErrMessage = "Core Feed will exceed 300 lines.";
                        System.Windows.Forms.MessageBox.Show(s_ErrMessage);
                        b_ret = false;
                        outputFile.Close();
                        File.Delete(s_FN);
                        return b_ret;
                    }
                    // Accounting lines are numbered from 1 in summary order; each call also adds
                    // its amounts to the instance's running sums read by the trailer.
                    foreach (clsCoreFeedTrans cft in cd.a_CoreFeedSummary)
                    {
                        sData = "";
                        i_Record_Cnt++;
                        b_ret = BuildOutputAccountingLineRec(ref sData, cft, i_Line_Group_No, ++i_Line_No, s_CalcDocID,
                            ref u_ErrorCode, ref s_ErrMessage);
                        if (b_ret)
                        {
                            outputFile.WriteLine(sData);
                        }
                    }
                    
                    sData = "";
                    i_Record_Cnt++;
                    // The trailer is built after all accounting lines so that the record count and
                    // the running sums are complete.
                    b_ret = BuildOutputTrailerRec(ref sData, i_Line_Group_No, i_Record_Cnt, ref s_ErrMessage);
                    if (b_ret)
                    {
                        outputFile.WriteLine(sData);
                    }
                }
            }
            catch (Exception ce)
            {
                // Any exception from opening or writing the file, or from building a record inside
                // the block, lands here; the full exception text is shown and a fixed message
                // returned.
                System.Windows.Forms.MessageBox.Show(ce.ToString());
                s_ErrMessage = "Could not open file.";
                b_ret = false;
            }
            return b_ret;
        }

        /// <summary>
        /// Builds the 501-character HDR record from the current date, the fiscal date and the
        /// document totals. Columns are assigned one by one and the method returns false at the
        /// first failing step; s is then still all spaces, since only BuildRecord writes into it.
        /// </summary>
        public bool BuildOutputHeaderRec(ref string s, decimal d_DR_AM, decimal d_CR_AM, string s_CalcDocID,
            DateTime dt_FiscalDate,
            ref uint u_ErrorCode, ref string s_ErrMessage)
        {
            bool b_ret = true;
            // Gives at least one integer digit and always two decimals: 1234.5 becomes "1234.50"
            // and 0 becomes "0.00".
            string s_Tbl = "", s_v = "", s_Amt_Format = "###########0.00"; // pattern to format amounts
            u_ErrorCode = 0;
            DateTime dt_Now = DateTime.Now;

            // Non-constant header fields are cleared first so values from an earlier header do not
            // carry over; constant fields keep theirs.
            b_ret = ResetRecordValues("HDR");
            if (b_ret == false)
            {
                return b_ret;
            }

            // Assignments only change the stored field values, not s, so the blank record can be
            // made before them.
            b_ret = InitRecord("HDR", ref s, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DOC_DEPT_CD";
            s_v = Properties.Settings.Default.Dept;
            b_ret = AssignRecordValue("HDR", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DOC_ID";
            s_v = s_CalcDocID;
            b_ret = AssignRecordValue("HDR", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DOC_NM";
            s_v = "TORLERIO TO CORE INTERFACE";
            b_ret = AssignRecordValue("HDR", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DOC_REC_DT_DC";
            // "yyy" prints at least three year digits, so a four-digit year is printed whole and
            // the value is eight characters, matching positions 105 to 112.
            s_v = dt_Now.ToString("MMddyyy");
            b_ret = AssignRecordValue("HDR", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DOC_BFY";
            // Budget and fiscal year both come from the fiscal date, not the current date; four
            // digits fill the 4-wide fields.
            s_v = dt_FiscalDate.ToString("yyy");
            b_ret = AssignRecordValue("HDR", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DOC_FY_DC";
            s_v = dt_FiscalDate.ToString("yyy");
            b_ret = AssignRecordValue("HDR", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DOC_PER_DC";
            // Two-digit month of the fiscal date, for the 2-wide period field.
            s_v = dt_FiscalDate.ToString("MM");
            b_ret = AssignRecordValue("HDR", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DR_TOT_AM";
            // Header totals come from the document object, while the trailer's sums are added up
            // line by line.
            s_v = d_DR_AM.ToString(s_Amt_Format);
            b_ret = AssignRecordValue("HDR", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "CR_TOT_AM";
            s_v = d_CR_AM.ToString(s_Amt_Format);
            b_ret = AssignRecordValue("HDR", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            // Only here are the assigned values placed into s.
            b_ret = BuildRecord("HDR", ref s, ref s_ErrMessage);

            return b_ret;
        }

        /// <summary>
        /// Builds the 104-character TRL record. It reads the instance's s_OutputFN and running
        /// sums, so it must follow WriteOutput's naming of the file and all accounting line builds
        /// for that file. Its error code is local, so a missing column is reported only through
        /// s_ErrMessage.
        /// </summary>
        public bool BuildOutputTrailerRec(ref string s, int i_Line_Group_No, int i_Record_Cnt,
            ref string s_ErrMessage)
        {
            bool b_ret = true;
            // The wider amount pattern matches the 17-character sum fields; "#########0" prints 0
            // as "0" rather than an empty string.
            string s_Tbl = "", s_v = "", s_Amt_Format = "#############0.00",
                s_Num_Format = "#########0";

            b_ret = ResetRecordValues("TRL");
            if (b_ret == false)
            {
                return b_ret;
            }

            uint u_ErrorCode = 0;

            b_ret = InitRecord("TRL", ref s, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "FILE_NAME";
            s_v = s_OutputFN;
            b_ret = AssignRecordValue("TRL", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "RCD_CNT";
            s_v = i_Record_Cnt.ToString(s_Num_Format);
            b_ret = AssignRecordValue("TRL", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "HDR_CNT";
            // HDR_CNT takes the line group count, which WriteOutput passes as 1.
            s_v = i_Line_Group_No.ToString(s_Num_Format);
            b_ret = AssignRecordValue("TRL", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "SUM_ACCT1";
            // SUM_ACCT1 receives the credit sum and SUM_ACCT2 the debit sum.
            s_v = d_Sum_CR_AM.ToString(s_Amt_Format);
            b_ret = AssignRecordValue("TRL", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "SUM_ACCT2";
            s_v = d_Sum_DR_AM.ToString(s_Amt_Format);
            b_ret = AssignRecordValue("TRL", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            b_ret = BuildRecord("TRL", ref s, ref s_ErrMessage);

            return b_ret;
        }

        /// <summary>
        /// Builds the 1086-character LNGRP record for one line group from the document's ID,
        /// description and totals; i_LineNo is the line group number. Most LNGRP columns are never
        /// assigned and start empty, so they come out as spaces.
        /// </summary>
        public bool BuildOutputLineGroupRec(ref string s, clsCOREDocument cd, int i_LineNo,
            ref uint u_ErrorCode, ref string s_ErrMessage)
        {
            bool b_ret = true;
            string s_Tbl = "", s_v = "", s_Amt_Format = "###########0.00"; // pattern to format amounts

            b_ret = ResetRecordValues("LNGRP");
            if (b_ret == false)
            {
                return b_ret;
            }

            u_ErrorCode = 0;

            b_ret = InitRecord("LNGRP", ref s, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DOC_CD";
            // DOC_CD is a constant field that starts empty, so this assignment is what fills it;
            // ResetRecordValues will not clear it afterwards.
            s_v = "JVA1";
            b_ret = AssignRecordValue("LNGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DOC_DEPT_CD";
            s_v = Properties.Settings.Default.Dept;
            b_ret = AssignRecordValue("LNGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DOC_ID";
            s_v = cd.s_DocID;
            b_ret = AssignRecordValue("LNGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DOC_LNGRP_LN_NO";
            s_v = i_LineNo.ToString("#########0");
            b_ret = AssignRecordValue("LNGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            // The description is forced to exactly 60 characters, the width of LNGRP_DSCR: "MIP
            // FEED" plus a 12-digit ID is 20 characters and gets 40 spaces, while anything over 60
            // is cut.
            string ds = cd.s_Doc_Description;
            s_Tbl = "LNGRP_DSCR";
            if (ds.Length < 60)
            {
                s_v = ds.PadRight(60);
            }
            else
            {
                s_v = ds.Substring(0, 60);
            }
            b_ret = AssignRecordValue("LNGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "LNGRP_DR_TOT_AM";
            s_v = cd.d_DR_Total.ToString(s_Amt_Format);
            b_ret = AssignRecordValue("LNGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "LNGRP_CR_TOT_AM";
            s_v = cd.d_CR_Total.ToString(s_Amt_Format);
            b_ret = AssignRecordValue("LNGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            b_ret = BuildRecord("LNGRP", ref s, ref s_ErrMessage);

            return b_ret;
        }

        /// <summary>
        /// Builds one 571-character ACTGRP record for a summary line, taking account codes from
        /// fixed character positions in the GL, fund and cost center short titles. It also adds the
        /// line's debit and credit to the running sums, each as soon as that amount is formatted,
        /// even if a later step fails.
        /// </summary>
        public bool BuildOutputAccountingLineRec(ref string s, clsCoreFeedTrans cft,
            int i_Line_Group_No, int i_Line_No, string s_CalcDocID,
            ref uint u_ErrorCode, ref string s_ErrMessage)
        {
            bool b_ret = true;
            string s_Tbl = "", s_v = "", s_Amt_Format = "###########0.00",
                s_Num_Format = "#########0";

            // BANK_ACCT_CD, OBJ_CD, RSRC_CD and BSA_CD are the only non-constant ACTGRP fields and
            // each is set for some lines only, so this reset keeps one line's value from leaking
            // into the next.
            b_ret = ResetRecordValues("ACTGRP");
            if (b_ret == false)
            {
                return b_ret;
            }

            u_ErrorCode = 0;

            b_ret = InitRecord("ACTGRP", ref s, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DOC_CD";
            s_v = "JVA1";
            b_ret = AssignRecordValue("ACTGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DOC_DEPT_CD";
            s_v = Properties.Settings.Default.Dept;
            b_ret = AssignRecordValue("ACTGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DOC_ID";
            s_v = s_CalcDocID;
            b_ret = AssignRecordValue("ACTGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DOC_LNGRP_LN_NO";
            s_v = i_Line_Group_No.ToString(s_Num_Format);
            b_ret = AssignRecordValue("ACTGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DOC_ACTG_LN_NO";
            s_v = i_Line_No.ToString(s_Num_Format);
            b_ret = AssignRecordValue("ACTGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "PSCD_ID";
            // Takes four characters from index 5 of the GL short title; shorter titles are padded
            // to 10 first so Substring cannot run past the end. "ABCDEFGHIJ" gives "FGHI", and
            // "ABCDEF" gives "F" and three spaces.
            if (cft.s_GL_ShortTitle.Length < 10)
            {
                s_v = cft.s_GL_ShortTitle.PadRight(10);
                s_v = s_v.Substring(5, 4); // starting char to length
            }
            else
            {
                s_v = cft.s_GL_ShortTitle.Substring(5, 4);
            }
            b_ret = AssignRecordValue("ACTGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DR_AM";
            // Each amount is added to its running sum before being assigned, so the trailer totals
            // are sums over every accounting line built.
            s_v = cft.m_Amount_DR.ToString(s_Amt_Format);
            d_Sum_DR_AM += cft.m_Amount_DR;
            b_ret = AssignRecordValue("ACTGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "CR_AM";
            s_v = cft.m_Amount_CR.ToString(s_Amt_Format);
            d_Sum_CR_AM += cft.m_Amount_CR;
            b_ret = AssignRecordValue("ACTGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            // Only a line whose GL ID equals the CORECashGLObj setting gets bank account code "8";
            // on other lines the field was cleared by the reset and stays blank.
            if (cft.s_GL_ID == Properties.Settings.Default.CORECashGLObj)
            {
                s_Tbl = "BANK_ACCT_CD";
                s_v = "8";
                b_ret = AssignRecordValue("ACTGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
                if (b_ret == false)
                {
                    return b_ret;
                }
            }

            s_Tbl = "FUND_CD";
            // First four characters of the fund short title, padded with spaces when shorter: "AB"
            // becomes "AB  ".
            if (cft.s_Fund_ShortTitle.Length < 4)
            {
                s_v = cft.s_Fund_ShortTitle.PadRight(4);
                s_v = s_v.Substring(0, 4);
            }
            else
            {
                s_v = cft.s_Fund_ShortTitle.Substring(0, 4);
            }
            b_ret = AssignRecordValue("ACTGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "DEPT_CD";
            s_v = Properties.Settings.Default.Dept;
            b_ret = AssignRecordValue("ACTGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            s_Tbl = "APPR_CD";
            // Nine characters from index 5 of the cost center short title, the width of APPR_CD;
            // titles under 15 characters are padded to 15 first. "ABCDEFGHIJKLMNO" gives
            // "FGHIJKLMN".
            if (cft.s_CostCenter_ShortTitle.Length < 15)
            {
                s_v = cft.s_CostCenter_ShortTitle.PadRight(15);
                s_v = s_v.Substring(5, 9); // starting char to length
            }
            else
            {
                s_v = cft.s_CostCenter_ShortTitle.Substring(5, 9);
            }
            b_ret = AssignRecordValue("ACTGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            // The same GL short title supplies the account code from its first four characters,
            // while PSCD_ID took characters 5 to 8.
            if (cft.s_GL_ShortTitle.Length < 4)
            {
                s_v = cft.s_GL_ShortTitle.PadRight(4);
                s_v = s_v.Substring(0, 4); // Must be 4 chars
            }
            else
            {
                s_v = cft.s_GL_ShortTitle.Substring(0, 4);
            }

            // The GL type picks the one column that receives the code: "EXP" goes to OBJ_CD, "REV"
            // to RSRC_CD, and any other value to BSA_CD. The other two stay blank after the reset.
            switch (cft.s_GL_Type)
            {
                case "EXP":
                    s_Tbl = "OBJ_CD";
                    break;
                case "REV":
                    s_Tbl = "RSRC_CD";
                    break;
                default:
                    s_Tbl = "BSA_CD";
                    break;
            }

            b_ret = AssignRecordValue("ACTGRP", s_Tbl, s_v, ref u_ErrorCode, ref s_ErrMessage);
            if (b_ret == false)
            {
                return b_ret;
            }

            b_ret = BuildRecord("ACTGRP", ref s, ref s_ErrMessage);

            return b_ret;
        }

        /// <summary>
        /// Sets the value on every field whose record type and column both match, scanning the
        /// whole list rather than stopping at the first match. When nothing matches it returns
        /// false with ColumnNotFound and a message naming column and table; a successful call
        /// leaves u_ErrorCode untouched.
        /// </summary>
        public bool AssignRecordValue(string s_Rectype, string s_Column, string s_Value, ref uint u_ErrorCode,
            ref string s_ErrMessage)
        {
            bool b_ret = true;
            bool b_found = false;

            foreach (clsCOREStruct cst in a_corestruct)
            {
                if  (s_Rectype == cst.s_TableName)
                {
                    if (s_Column == cst.s_ColumnName)
                    {
                        b_found = true;
                        cst.s_Value = s_Value;
                    }
                }
            }

            if (b_found == false)
            {
                b_ret = false;
                s_ErrMessage = "Cannot find column " + s_Column + " for table " + s_Rectype;
                u_ErrorCode = (uint)CoreStructErrorCode.ColumnNotFound;
            }

            return b_ret;
        }

        /// <summary>
        /// Clears only non-constant fields of the given record type, so constant fields, including
        /// anything assigned into one, keep their values between records. Always returns true, even
        /// for an unknown record type.
        /// </summary>
        public bool ResetRecordValues(string s_Rectype)
        {
            bool b_ret = true;

            foreach (clsCOREStruct cst in a_corestruct)
            {
                if (s_Rectype == cst.s_TableName)
                {
                    if (cst.b_Constant == false)
                    {
                        cst.s_Value = "";
                    }
                }
            }

            return b_ret;
        }

        /// <summary>
        /// Makes s a string of spaces as long as the largest end position among the record type's
        /// fields: 501 for HDR, 1086 for LNGRP, 571 for ACTGRP and 104 for TRL. An unknown record
        /// type gives 0 and fails with RecordLengthZero. BuildRecord relies on this length to
        /// splice fields in place.
        /// </summary>
        public bool InitRecord(string s_Rectype, ref string s, ref uint u_ErrorCode, ref string s_ErrMessage)
        {
            bool b_ret = true;
            int i_Max = 0;

            foreach (clsCOREStruct cst in a_corestruct)
            {
                if (s_Rectype == cst.s_TableName)
                {
                    if (cst.i_End_Field_Position > i_Max)
                    {
                        i_Max = cst.i_End_Field_Position;
                    }
                }
            }
            if (i_Max == 0)
            {
                u_ErrorCode = (uint)CoreStructErrorCode.RecordLengthZero;
                s_ErrMessage = "String Length for " + s_Rectype + " allocated 0 length.";
                b_ret = false;
            }

            if (b_ret == true)
            {
                try
                {
                    s = new string(' ', i_Max);
                }
                catch
                {
                    b_ret = false;
                    s_ErrMessage = "Could not allocate string of length " + i_Max.ToString();
                }
            }

            return b_ret;
        }

        /// <summary>
        /// Replaces each field's span in s with its formatted value, going through the record
        /// type's fields in list order. Because FieldFormat returns exactly end - start + 1
        /// characters, s keeps its length and field order does not matter. For DOC_CD at 4 to 11,
        /// characters 0 to 2 are kept, eight formatted characters follow, and the rest resumes at
        /// index 11. s must be at least as long as the largest end position, as InitRecord ensures.
        /// Always returns true.
        /// </summary>
        public bool BuildRecord(string s_Rectype, ref string s, ref string s_ErrMessage)
        {
            bool b_ret = true;


            foreach (clsCOREStruct cst in a_corestruct)
            {
                if (s_Rectype == cst.s_TableName)
                {
                    s = s.Substring(0, (cst.i_Start_Field_Position - 1)) +
                        FieldFormat(cst) +
                        s.Substring(cst.i_End_Field_Position, s.Length - cst.i_End_Field_Position);
                }
            }

            return b_ret;
        }

        /// <summary>
        /// Returns the value fitted to exactly the field's width: longer values are cut, shorter
        /// ones padded. "R" right-justifies by padding on the left; any other first letter
        /// left-justifies. For CR_TOT_AM at 183 to 197, n is 15 and "1234.50" gets eight leading
        /// spaces; "LNGRP" in the 3-wide RECORD_TYPE becomes "LNG".
        /// </summary>
        public string FieldFormat(clsCOREStruct cst)
        {
            int n = cst.i_End_Field_Position - cst.i_Start_Field_Position + 1;
            string s, v; // s = pattern for format, v = actual data
            v = cst.s_Value;

            // Truncation must happen here because composite format alignment only pads and never
            // shortens a value.
            if (v.Length > n)
            {
                v = v.Substring(0, n); // start, length
            }

            s = "{0,-" + n + "}";

            // s_Format must have at least one character, or Substring throws.
            switch (cst.s_Format.Substring(0, 1))
            {
                case "L": // Left Justified, pad right
                    s = "{0,-" + n + "}";
                    break;
                case "R": // Right Justified pad left
                    s = "{0,"  + n + "}";
                    break;
            }

            return String.Format(s, v);
        }

        /// <summary>
        /// Returns a SELECT joining each transaction to its document, session, document UDF row and
        /// three account code tables, for transactions whose post-to date lies between the start
        /// and end dates inclusive, ordered by CORE flag, session, source and document ID. The left
        /// joins keep transactions without matching rows. Date parts are inserted without zero
        /// padding, so month 1 and day 5 give "-1-5".
        /// </summary>
        public string GetQueryCommand(int i_Start_Year, int i_Start_Month, int i_Start_Day,
            int i_End_Year, int i_End_Month, int i_End_Day)
        {
            //Between '2016-01-01' and '2016-12-31'
            string[] s = { "select tblDLDocument.sDocNum as DocID, ",
                "tblDLDocument.dtmDocDate as DocDate, ",
                "tblDLDocument.sSessionNumIDf as SessionNum, ",
                "tblDLDocument.sTransSourceIDf as SourceID, ",
                "tblDLDocument.sDescription as DocDescription, ",
                "tblDLDocument.curAmount as DocAmt, ",
                "tblDLDocument_UDF.sCORE_udf as CORE_Flag,",
                "tblDLTrans.curAmount as Amount,",
                "tblDLTrans.sCodeIDf_0 as GL_ID,",
                "tblAcctCode_0.sStatus as GL_Status,",
                "tblAcctCode_0.sTitle as GL_Title,",
                "tblAcctCode_0.sShortTitle as GL_ShortTitle,",
                "tblAcctCode_0.sType as GL_Type, ",
                "tblDLTrans.sCodeIDf_1 as Fund_ID,",
                "tblAcctCode_1.sStatus as Fund_Status,",
                "tblAcctCode_1.sTitle as Fund_Title,",
                "tblAcctCode_1.sShortTitle as Fund_ShortTitle,",
                "tblDLTrans.sCodeIDf_2 as CostCenter_ID,",
                "tblAcctCode_2.sTitle as CostCenter_Title,",
                "tblAcctCode_2.sShortTitle as CostCenter_ShortTitle,",
                "tblDLTrans.dtmPostTo as EffectiveDate ",
                "from tblDLTrans ",
                "left join tblDLDocument on tblDLDocument.ctrDocID = tblDLTrans.dDocID ",
                "left join tblDLSession on tblDLSession.sSessionNumID = tblDLDocument.sSessionNumIDf and tblDLSession.sTransSourceID = tblDLDocument.sTransSourceIDf ",
                "left join tblDLDocument_UDF on tblDLDocument_UDF.ctrDocIDf = tblDLDocument.ctrDocID ",
                "left outer join tblAcctCode_0 on tblAcctCode_0.sCodeID = tblDLTrans.sCodeIDf_0 ",
                "left outer join tblAcctCode_1 on tblAcctCode_1.sCodeID = tblDLTrans.sCodeIDf_1 ",
                "left outer join tblAcctCode_2 on tblAcctCode_2.sCodeID = tblDLTrans.sCodeIDf_2 ",
                "where ",
                "tblDLTrans.dtmPostTo >= '" + 
                   i_Start_Year.ToString() + 
                   "-" + 
                   i_Start_Month.ToString() + 
                   "-" + 
                   i_Start_Day.ToString() + "' and ",
                   "tblDLTrans.dtmPostTo <= '" + 
                   i_End_Year.ToString() +
                   "-" +
                   i_End_Month.ToString() +
                   "-" +
                   i_End_Day.ToString() + "' ",
                "order by CORE_Flag, SessionNum, SourceID, DocID asc"
        };

        // Pieces are joined in array order; each piece carries its own trailing space or comma
        // where the SQL needs one.
        string sCommand = "";

            foreach (string t in s)
            {
                sCommand += t;
            }

            return sCommand;
        }

        /// <summary>
        /// Returns an UPDATE that sets sCORE_udf to 2 on document UDF rows flagged 1 whose document
        /// has a transaction posted in the same inclusive range GetQueryCommand uses. Marked
        /// documents then fail WriteOutput's flag "1" check and the '1' filter of
        /// GetQueryComGetDocBeforeStartQueryCommand. Date parts follow the same unpadded pattern.
        /// </summary>
        public string GetMarkCommand(int i_Start_Year, int i_Start_Month, int i_Start_Day,
            int i_End_Year, int i_End_Month, int i_End_Day)
        {
            //Between '2016-01-01' and '2016-12-31'
            string[] s = { "update tblDLDocument_UDF ",
                "set tblDLDocument_UDF.sCORE_udf = 2 ",
                "from tblDLDocument_UDF ",
                "left join tblDLDocument on tblDLDocument.ctrDocID = tblDLDocument_UDF.ctrDocIDf ",
                "left join tblDLTrans on tblDLTrans.dDocID = tblDLDocument.ctrDocID ",
                "left join tblDLSession on tblDLSession.sSessionNumID = tblDLDocument.sSessionNumIDf and tblDLSession.sTransSourceID = tblDLDocument.sTransSourceIDf ",
                "where tblDLDocument_UDF.SCORE_udf = 1 and ",
                "tblDLTrans.dtmPostTo >= '" + 
                   i_Start_Year.ToString() + 
                   "-" + 
                   i_Start_Month.ToString() + 
                   "-" + 
                   i_Start_Day.ToString() + "' and ",
                   "tblDLTrans.dtmPostTo <= '" + 
                   i_End_Year.ToString() +
                   "-" +
                   i_End_Month.ToString() +
                   "-" +
                   i_End_Day.ToString() + "';"
        };

            string sCommand = "";

            foreach (string t in s)
            {
                sCommand += t;
            }

            return sCommand;
        }

        /// <summary>
        /// Returns one row per document number for documents flagged '1' that have a transaction
        /// posted strictly before the given date; the MAX aggregates collapse each document's
        /// transactions into that single row.
        /// </summary>
        public string GetQueryComGetDocBeforeStartQueryCommand(int i_Year, int i_Month, int i_Day)
        {
            //"2014-01-01"
            string[] s = { "select  max(tblDLDocument.sDocNum) as DocID, max(tblDLDocument.dtmDocDate) as DocDate, ",
                "max(tblDLDocument_UDF.sCORE_udf) as CORE_Flag, ",
                "max(tblDLTrans.dtmPostTo) as EffectiveDate, ",
                "max(tblDLDocument.sSessionNumIDf) as SessionNum ",
                "from tblDLTrans ",
                "left join tblDLDocument on tblDLDocument.ctrDocID = tblDLTrans.dDocID ",
                "left join tblDLDocument_UDF on tblDLDocument_UDF.ctrDocIDf = tblDLDocument.ctrDocID ",
                "where tblDLTrans.dtmPostTo < '" + 
                    i_Year.ToString() + 
                    "-" + 
                    i_Month.ToString() +
                    "-" +
                    i_Day.ToString() +"' and tblDLDocument_UDF.sCORE_udf = '1' ",
                    "group by tblDLDocument.sDocNum"

            };

            string sCommand = "";

            foreach (string t in s)
            {
                sCommand += t;
            }

            return sCommand;
        }

        //Structure
        public void PopulateStructures()
        {
            // Builds the fixed layout of all four record types. The Init arguments read, in order,
            // as record type, column name, constant flag, start and end positions, initial value
            // and justification letter. Positions are 1-based and inclusive, so 4 and 11 describe
            // eight characters.
            clsCOREStruct cst = new clsCOREStruct();

            // Populate Document Structure

            cst.Init("HDR", "RECORD_TYPE", true, 1, 3, "HDR", "L");
            a_corestruct.Add(cst);

            // A new instance per entry is needed because the list holds references; reinitialising
            // the same object would change entries already added.
            cst = new clsCOREStruct();
            cst.Init("HDR", "DOC_CD", true, 4, 11, "JVA1", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("HDR", "DOC_DEPT_CD", true, 12, 15, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            // DOC_UNIT_CD and the other non-constant header fields that WriteOutput never assigns
            // are cleared on every reset and come out as spaces.
            cst.Init("HDR", "DOC_UNIT_CD", false, 16, 19, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("HDR", "DOC_ID", true, 20, 39, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            // Constant header values such as "0", "OE" and "1" are never cleared and appear in
            // every header.
            cst.Init("HDR", "AUTO_DOC_NUM", true, 40, 40, "0", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("HDR", "DOC_IMPORT_MODE", true, 41, 43, "OE", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("HDR", "DOC_VERS_NO", true, 44, 44, "1", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("HDR", "DOC_NM", true, 45, 104, "DOCUMENT DESCR", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("HDR", "DOC_REC_DT_DC", true, 105, 112, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("HDR", "DOC_BFY", false, 113, 116, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("HDR", "DOC_FY_DC", false, 117, 120, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("HDR", "DOC_PER_DC", false, 121, 122, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("HDR", "DOC_DSCR", false, 123, 182, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            // CR_TOT_AM sits before DR_TOT_AM in the record although the header assigns the debit
            // total first; position, not assignment order, decides placement.
            cst.Init("HDR", "CR_TOT_AM", false, 183, 197, "", "R");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("HDR", "DR_TOT_AM", false, 198, 212, "", "R");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("HDR", "BUD_ED_SKP_ALW_FL", false, 213, 215, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("HDR", "FBAL_ED_SKP_ALW_FL", false, 216, 218, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("HDR", "CBAL_ED_SKP_ALW_FL", false, 219, 221, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("HDR", "RVSL_DT", false, 222, 229, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("HDR", "RVRSL_HLD_FL", false, 230, 232, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("HDR", "EX_JV_DESC", false, 233, 482, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("HDR", "CNTAC_CD", false, 483, 501, "", "L");
            a_corestruct.Add(cst);
            // Finished Document Structure

            cst = new clsCOREStruct();
            // "LNGRP" is wider than the 3-character RECORD_TYPE field, so FieldFormat writes
            // "LNG". Every LNGRP field is constant, so ResetRecordValues clears nothing for this
            // type and only assigned columns change.
            cst.Init("LNGRP", "RECORD_TYPE", true, 1, 3, "LNGRP", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "DOC_CD", true, 4, 11, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "DOC_DEPT_CD", true, 12, 15, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "DOC_UNIT_CD", true, 16, 19, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "DOC_ID", true, 20, 39, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            // Line group number, right-justified in 10 characters: 1 is written as nine spaces and
            // "1".
            cst.Init("LNGRP", "DOC_LNGRP_LN_NO", true, 40, 49, "", "R");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "LNGRP_ID", true, 50, 59, "", "R");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "EVNT_TYPE_ID", true, 60, 63, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "PSTNG_PR_TYP", true, 64, 64, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "PST_PR_NM", true, 65, 79, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "LNGRP_DSCR", true, 80, 139, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "LNGRP_DR_TOT_AM", true, 140, 154, "", "R");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "LNGRP_CR_TOT_AM", true, 155, 169, "", "R");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "XAPPR_FL", true, 170, 172, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "VEND_CUST_CD", true, 173, 192, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "LGL_NM", true, 193, 252, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "ALIAS_NM", true, 253, 312, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "AD_ID", true, 313, 332, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "AD_LN_1", true, 333, 407, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "AD_LN2", true, 408, 482, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "CITY", true, 483, 542, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "ST", true, 543, 544, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "ZIP", true, 545, 554, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "CTRY", true, 555, 557, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "CNTY", true, 558, 632, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "CNTAC_NO", true, 633, 652, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "PRIN_CNTAC", true, 653, 712, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "VOICE_PH_NO", true, 713, 742, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "VOICE_PH_EXT", true, 743, 748, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "FAX_PH_NO", true, 749, 778, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "FAX_PH_EXT", true, 779, 784, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "EMAIL_AD", true, 785, 884, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "WEB_AD", true, 885, 984, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "TIN", true, 985, 993, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "TIN_TYP", true, 994, 994, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "RFED_DOC_CD", true, 995, 1002, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "RFED_DOC_DEPT_CD", true, 1003, 1006, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "RFED_DOC_ID", true, 1007, 1026, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "RFED_VEND_LN_NO", true, 1027, 1036, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "RFED_COMM_LN_NO", true, 1037, 1046, "", "R");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "RFED_ACTG_N_NO", true, 1047, 1056, "", "R");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("LNGRP", "RF_TYP_DV", true, 1057, 1086, "", "L");
            a_corestruct.Add(cst);

            // Finished LNGRP Structure

            cst = new clsCOREStruct();
            // Likewise "ACTGRP" is written as "ACT" in the 3-character RECORD_TYPE field.
            cst.Init("ACTGRP", "RECORD_TYPE", true, 1, 3, "ACTGRP", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "DOC_CD", true, 4, 11, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "DOC_DEPT_CD", true, 12, 15, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "DOC_UNIT_CD", true, 16, 19, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "DOC_ID", true, 20, 39, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "DOC_LNGRP_LN_NO", true, 40, 49, "", "R");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "DOC_ACTG_LN_NO", true, 50, 59, "", "R");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "EVNT_TYP_ID", true, 60, 63, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "PSTNG_PR_TYP", true, 64, 64, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "PST_PR_NM", true, 65, 79, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            // Four wide, matching the four characters taken from the GL short title.
            cst.Init("ACTGRP", "PSCD_ID", true, 80, 83, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "PSTNG_CD_NM", true, 84, 143, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "ACTG_TMPL_ID", true, 144, 163, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "ACTG_LN_DSCR", true, 164, 263, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "DR_AM", true, 264, 278, "", "R");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "CR_AM", true, 279, 293, "", "R");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            // BFY, FY_DC and PER_DC are constant with empty values and never assigned, so they
            // stay blank on every accounting line.
            cst.Init("ACTGRP", "BFY", true, 294, 297, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "FY_DC", true, 298, 301, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "PER_DC", true, 302, 303, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            // Non-constant, so it is blanked on each reset and holds "8" only on the cash GL line
            // being built.
            cst.Init("ACTGRP", "BANK_ACCT_CD", false, 304, 307, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "RFED_DOC_CD", true, 308, 315, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "RFED_DOC_DEPT_CD", true, 316, 319, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "RFED_DOC_ID", true, 320, 339, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "RFED_VEND_LN_NO", true, 340, 349, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "RFED_COMM_LN_NO", true, 350, 359, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "RFED_ACTG_LN_NO", true, 360, 369, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "RF_TYP_DV", true, 370, 399, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "FUND_CD", true, 400, 403, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "SFUND_CD", true, 404, 407, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "DEPT_CD", true, 408, 411, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "UNIT_CD", true, 412, 415, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "SUNIT_CD", true, 416, 419, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "APPR_CD", true, 420, 428, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "OBJ_CD", false, 429, 432, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "SOBJ_CD", true, 433, 436, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "RSRC_CD", false, 437, 440, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "SRSRC_CD", true, 441, 444, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "BSA_CD", false, 445, 448, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "SBSA_CD", true, 449, 452, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "OBSA_CD", true, 453, 456, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "OSBSA_CD", true, 457, 460, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "DOBJ_CD", true, 461, 465, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "DRSRC_CD", true, 466, 471, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "IG_FUND_CD", true, 472, 475, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "IG_SFUND_CD", true, 476, 479, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "IG_DEPT_CD", true, 480, 483, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "LOC_CD", true, 484, 487, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "SLOC_CD", true, 488, 491, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "ACTV_CD", true, 492, 495, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "SACTV_CD", true, 496, 499, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "FUNC_CD", true, 500, 509, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "SFUNC_CD", true, 510, 513, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "RPT_CD", true, 514, 523, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "SRPT_CD", true, 524, 527, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "TASK_CD", true, 528, 531, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "STASK_CD", true, 532, 535, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "TASK_ORD_CD", true, 536, 543, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "MJR_PROG_CD", true, 544, 549, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "PROG_CD", true, 550, 559, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "PHASE_CD", true, 560, 565, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("ACTGRP", "PPC_CD", true, 566, 571, "", "L");
            a_corestruct.Add(cst);

            // Finished ACTGRP Structure

            cst = new clsCOREStruct();
            // The trailer is 104 characters; RCD_CNT and HDR_CNT are right-justified counts and
            // the two 17-wide sum fields hold the running credit and debit totals.
            cst.Init("TRL", "RECORD_TYPE", true, 1, 3, "TRL", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("TRL", "FILE_NAME", true, 4, 50, "", "L");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("TRL", "RCD_CNT", true, 51, 60, "", "R");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("TRL", "HDR_CNT", true, 61, 70, "", "R");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("TRL", "SUM_ACCT1", true, 71, 87, "", "R");
            a_corestruct.Add(cst);

            cst = new clsCOREStruct();
            cst.Init("TRL", "SUM_ACCT2", true, 88, 104, "", "R");
            a_corestruct.Add(cst);

            // Finished TRL
        }
    }
}
