/*
 * Each button opens its screen as a modal dialog, one at a time, so the main menu stays blocked
 * until that screen closes.
 */
using System;
using System.Windows.Forms;

namespace MIP_Core_Tool
{
    public partial class frmMain : Form
    {
       
        public frmMain()
        {
            InitializeComponent();
        }

        private void btnCoreFeed_Click(object sender, EventArgs e)
        {
            // A new form is created on every click, so the feed screen starts with fresh state
            // each time it opens.
            frmCoreFeed frm = new frmCoreFeed();
            frm.ShowDialog();
            frm.Dispose();
           
        }

        private void btnCoreReconcilation_Click(object sender, EventArgs e)
        {
            frmCoreReconciliation frm = new frmCoreReconciliation();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void btnSetup_Click(object sender, EventArgs e)
        {
            frmSetup frm = new frmSetup();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {

        }

        private void labelVersion_Click(object sender, EventArgs e)
        {

        }
    }
}
