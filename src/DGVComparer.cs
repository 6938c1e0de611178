using System.Collections;
using System.Windows.Forms;

namespace MIP_Core_Tool
{
    /// <summary>
    /// Orders the compared grid's rows by Category, then Fund, then Object.
    /// </summary>
    class DGVComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            DataGridViewRow row1 = (DataGridViewRow)x;
            DataGridViewRow row2 = (DataGridViewRow)y;
            int i_ret = 0;

            for (int i = 1; i <= 3 && i_ret == 0; i++)
            {
                i_ret = string.CompareOrdinal(row1.Cells[i].Value.ToString(), row2.Cells[i].Value.ToString());
            }

            return i_ret;
        }
    }
}
