using System.Collections.Generic;

namespace MIP_Core_Tool
{
    /// <summary>
    /// One reconciliation key (fund, category, object): its CORE amount, its MIP amount and the
    /// MIP accounts that make it up. The sheet appearance names the output sheet: B (Balance
    /// Sheet), R (Revenue &amp; Expense) or N (Unclassified).
    /// </summary>
    class clsReconClassStruct
    {
        public string s_Sheet_Appearance;
        public string s_Fund;
        public string s_Category;
        public string s_Object;
        public string s_Cell_Reference;
        public decimal m_CORE_Amount;
        public decimal m_MIP_Amount;
        public bool b_Found_In_CORE;
        public bool b_Found_In_MIP;
        public Dictionary<string, clsReconMIPAcct> a_MIP_Accts = new Dictionary<string, clsReconMIPAcct>();

        public clsReconClassStruct(string s_Sheet, string s_Fund_Code, string s_Category_Code,
            string s_Object_Code, string s_Cell_Ref)
        {
            s_Sheet_Appearance = s_Sheet;
            s_Fund = s_Fund_Code;
            s_Category = s_Category_Code;
            s_Object = s_Object_Code;
            s_Cell_Reference = s_Cell_Ref;
        }

        public void Update_CORE_Amount(decimal m_Amount)
        {
            m_CORE_Amount += m_Amount;
            b_Found_In_CORE = true;
        }

        public void Add_or_Update_MIP_Account(clsReconMIPAcct acct)
        {
            string s_Key = acct.s_MIP_Fund + "|" + acct.s_MIP_GL_Object;

            if (a_MIP_Accts.ContainsKey(s_Key) == false)
            {
                a_MIP_Accts.Add(s_Key, acct);
            }
            else
            {
                a_MIP_Accts[s_Key].m_Amount += acct.m_Amount;
            }

            m_MIP_Amount += acct.m_Amount;
            b_Found_In_MIP = true;
        }
    }
}
