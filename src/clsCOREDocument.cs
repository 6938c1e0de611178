/*
 * Collects feed transactions for one document into a summary list keyed by GL, fund and
 * cost-center short titles, then nets each summary line to a single debit or credit and totals
 * them. Init must run first, since it creates the list that Reset, AddTrans, GetSummaryCount and
 * RecalcDocument use. AddTrans merges amounts into a matching line or appends a copy.
 * RecalcDocument drops lines whose debit equals credit and rebuilds the two totals from what
 * remains.
 */
using System.Collections.Generic;

namespace MIP_Core_Tool
{
    class clsCOREDocument
    {
        //Public variables
        public string s_DocID;

        public decimal d_CR_Total;
        public decimal d_DR_Total;
        public string s_Doc_Description;

        public List<clsCoreFeedTrans> a_CoreFeedSummary;

        /// <summary>
        /// Creates the list; without this call AddTrans, Reset and GetSummaryCount work on a null
        /// list.
        /// </summary>
        public void Init()
        {
            a_CoreFeedSummary = new List<clsCoreFeedTrans>();
            d_CR_Total = 0.00m;
            d_DR_Total = 0.00m;
        }

        /// <summary>
        /// Clears identity, lines and totals but keeps the same list object, so Init is still
        /// needed once beforehand.
        /// </summary>
        public void Reset()
        {
            s_DocID = "";
            s_Doc_Description = "";
            a_CoreFeedSummary.Clear();
            d_CR_Total = 0.00m;
            d_DR_Total = 0.00m;
        }

        /// <summary>
        /// Takes CoreFeedTransaction, if new CoreFeedTransaction is the same as in this core - it merges
        /// them in one CoreFeedTransaction, otherwise adds CoreFeedTransaction to list el
        /// </summary>
        public bool AddTrans(clsCoreFeedTrans cf)
        {
            bool bRet = true;

            bool bFound = false;
            // A match needs all three short titles equal; amounts are added to the existing line,
            // so DR 50 merged into DR 20 gives DR 70.
            foreach (clsCoreFeedTrans el in a_CoreFeedSummary)
            {
                if ((cf.s_GL_ShortTitle == el.s_GL_ShortTitle &&
                    cf.s_Fund_ShortTitle == el.s_Fund_ShortTitle &&
                    cf.s_CostCenter_ShortTitle == el.s_CostCenter_ShortTitle))
                {
                    el.m_Amount_DR += cf.m_Amount_DR;
                    el.m_Amount_CR += cf.m_Amount_CR;
                    bFound = true;
                }
            }

            if (bFound == false)
            {
                // Fields are copied into a new object so later merges change the summary line, not
                // the caller's transaction.
                clsCoreFeedTrans x = new clsCoreFeedTrans();
                x.s_DocID = cf.s_DocID;
                x.dt_Doc_Date = cf.dt_Doc_Date;
                x.s_SessionNum = cf.s_SessionNum;
                x.s_SourceID = cf.s_SourceID;
                x.s_DocDescription = cf.s_DocDescription;
                x.m_DocAmount = cf.m_DocAmount;
                x.s_CORE_Flag = cf.s_CORE_Flag;
                x.m_Amount_DR = cf.m_Amount_DR;
                x.m_Amount_CR = cf.m_Amount_CR;
                x.s_GL_ID = cf.s_GL_ID;
                x.s_GL_Status = cf.s_GL_Status;
                x.s_GL_Title = cf.s_GL_Title;
                x.s_GL_ShortTitle = cf.s_GL_ShortTitle;
                x.s_GL_Type = cf.s_GL_Type;
                x.s_Fund_ID = cf.s_Fund_ID;
                x.s_Fund_Status = cf.s_Fund_Status;
                x.s_Fund_Title = cf.s_Fund_Title;
                x.s_Fund_ShortTitle = cf.s_Fund_ShortTitle;
                x.s_CostCenter_ID = cf.s_CostCenter_ID;
                x.s_CostCenter_Title = cf.s_CostCenter_Title;
                x.s_CostCenter_ShortTitle = cf.s_CostCenter_ShortTitle;
                a_CoreFeedSummary.Add(x);
            }
            // No path sets this to false.
            return bRet;
        }
        
        //count all summary trans
        public int GetSummaryCount()
        {
            return a_CoreFeedSummary.Count; 
        }

        //For each summary trans debet and credit must be non-negative 
        //Recalculates all the summary transactions so that amounts are never negative
        public void RecalcDocument()
        {
            // Totals are rebuilt from zero on each call, so they reflect only the current lines.
            d_DR_Total = 0;
            d_CR_Total = 0;
            //early compensation flag for transactions that are 0 amount in total (already compensated internally)
            bool bTransCompesationLoop = true;
            bool bTransCompensationFound = false;
            // Removing inside foreach invalidates the enumerator, so each removal breaks out and
            // the scan restarts until a full pass finds no line with equal debit and credit.
            while (bTransCompesationLoop)
            {
                bTransCompensationFound = false;
                foreach (clsCoreFeedTrans el in a_CoreFeedSummary)
                {
                    if (el.m_Amount_DR == el.m_Amount_CR)
                    {
                        a_CoreFeedSummary.Remove(el);
                        bTransCompensationFound = true;
                        break;
                    }
                }
                if (!bTransCompensationFound)
                {
                    bTransCompesationLoop = false;
                }
            }
            //actual recalculation loop
            foreach (clsCoreFeedTrans el in a_CoreFeedSummary)
            {
                if (el.m_Amount_DR == el.m_Amount_CR)
                {
                    a_CoreFeedSummary.Remove(el);
                }
                else if (el.m_Amount_DR > el.m_Amount_CR)
                {
                    el.m_Amount_DR = el.m_Amount_DR - el.m_Amount_CR;
                    el.m_Amount_CR = 0.00m;
                    d_DR_Total = d_DR_Total + el.m_Amount_DR;
                }
                else
                {
                    el.m_Amount_CR = el.m_Amount_CR - el.m_Amount_DR;
                    el.m_Amount_DR = 0.00m;
                    d_CR_Total = d_CR_Total + el.m_Amount_CR;
                }
            }
        }
    }
}
