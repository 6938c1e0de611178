using System;
using System.Windows.Forms;

namespace MIP_Core_Tool
{
    public partial class frmSetup : Form
    {
        public frmSetup()
        {
            InitializeComponent();
            propertyGrid.SelectedObject = Properties.Settings.Default;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.Save();
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.Reload();
            this.Close();
        }
    }
}
