using System.Collections.Generic;

namespace MIP_Core_Tool
{
    /// <summary>
    /// The reconciliation: one item per fund, category and object, so that a CORE row and a MIP
    /// balance of the same key meet in one item.
    /// </summary>
    class clsRecon
    {
        public Dictionary<string, clsReconClassStruct> a_ReconItem = new Dictionary<string, clsReconClassStruct>();

        private string GetKey(clsReconClassStruct item)
        {
            return item.s_Fund + "|" + item.s_Category + "|" + item.s_Object;
        }

        public bool Exists(clsReconClassStruct item)
        {
            return a_ReconItem.ContainsKey(GetKey(item));
        }

        public bool AddItem(clsReconClassStruct item)
        {
            bool b_ret = true;

            a_ReconItem.Add(GetKey(item), item);

            return b_ret;
        }

        public clsReconClassStruct GetItem(clsReconClassStruct item)
        {
            return a_ReconItem[GetKey(item)];
        }
    }
}
