namespace MIP_Core_Tool
{
    /// <summary>
    /// One MIP GL balance under a reconciliation key.
    /// </summary>
    class clsReconMIPAcct
    {
        public string s_MIP_GL_Object;
        public string s_MIP_Fund;
        public decimal m_Amount;

        public clsReconMIPAcct(string s_GL_Code, string s_Fund_Code, decimal m_Amt)
        {
            s_MIP_GL_Object = s_GL_Code;
            s_MIP_Fund = s_Fund_Code;
            m_Amount = m_Amt;
        }
    }
}
