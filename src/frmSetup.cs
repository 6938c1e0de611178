using System;
using System.Configuration;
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
            // Mono writes a setting that still holds its default as an empty value, so each one is
            // set to itself before saving.
            foreach (SettingsProperty sp in Properties.Settings.Default.Properties)
            {
                Properties.Settings.Default[sp.Name] = Properties.Settings.Default[sp.Name];
            }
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
