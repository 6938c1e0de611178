/*
 * Carries one retrieved journal line from the reader to the grid and the feed writer: document
 * details, the CORE flag, an amount split into debit or credit, and the GL, fund and cost-center
 * IDs, statuses and titles.
 */
using System;

namespace MIP_Core_Tool
{
    /// <summary>
    /// One MIP journal transaction line, as read by clsCoreFeed.GetQueryCommand.
    /// </summary>
    class clsCoreFeedTrans
    {
        public string s_DocID;
        public DateTime dt_Doc_Date;
        public string s_SessionNum;
        public string s_SourceID;
        public string s_DocDescription;
        public decimal m_DocAmount;
        public string s_CORE_Flag;
        /// <summary>
        /// Only one side gets the line's amount; the other stays 0.
        /// </summary>
        public decimal m_Amount_DR;
        public decimal m_Amount_CR;
        public string s_GL_ID;
        public string s_GL_Status;
        public string s_GL_Title;
        public string s_GL_ShortTitle;
        public string s_GL_Type;
        public string s_Fund_ID;
        public string s_Fund_Status;
        public string s_Fund_Title;
        public string s_Fund_ShortTitle;
        public string s_CostCenter_ID;
        public string s_CostCenter_Title;
        public string s_CostCenter_ShortTitle;
    }
}
