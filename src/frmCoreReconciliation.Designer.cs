/*
 * Lays out the core reconciliation form: an entry row of estate, name, work year and month pickers
 * with read-only total billed, herbicide, dusting and manual boxes plus an ADD button, two grids,
 * and a footer of group-view pickers with Save, Email, Month View, Year View and a search box. All
 * behaviour lives in the handlers wired here and defined elsewhere in the partial class.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace MIP_Core_Tool
{ 
    public partial class frmCoreReconciliation : Form
    {
        /// <summary>
        /// Every control field below stays null until this runs, so it must run before any handler
        /// or other code touches them.
        /// </summary>
        private void InitializeComponent()
        {
            this.CorGridTable = new System.Windows.Forms.DataGridView();
            this.Label8 = new System.Windows.Forms.Label();
            this.Label13 = new System.Windows.Forms.Label();
            this.Label17 = new System.Windows.Forms.Label();
            this.Label18 = new System.Windows.Forms.Label();
            this.Label19 = new System.Windows.Forms.Label();
            this.Label24 = new System.Windows.Forms.Label();
            this.Label9 = new System.Windows.Forms.Label();
            this.CorGridBills = new System.Windows.Forms.DataGridView();
            this.Label23 = new System.Windows.Forms.Label();
            this.Label22 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.txtTotalBilled = new System.Windows.Forms.TextBox();
            this.txtHerbicideApplied = new System.Windows.Forms.TextBox();
            this.txtDustingApplied = new System.Windows.Forms.TextBox();
            this.txtManual = new System.Windows.Forms.TextBox();
            this.cbMonthSearch = new System.Windows.Forms.ComboBox();
            this.cbYearSearch = new System.Windows.Forms.ComboBox();
            this.cboName = new System.Windows.Forms.ComboBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnMonthView = new System.Windows.Forms.Button();
            this.btnYearView = new System.Windows.Forms.Button();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.cboEstate = new System.Windows.Forms.ComboBox();
            this.Label5 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.cboEstateYearView = new System.Windows.Forms.ComboBox();
            this.cbMonthGroup = new System.Windows.Forms.ComboBox();
            this.cbYearGroup = new System.Windows.Forms.ComboBox();
            this.cbEstateMonthView = new System.Windows.Forms.ComboBox();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.labelYear = new System.Windows.Forms.Label();
            this.textYear = new System.Windows.Forms.TextBox();
            this.labelPeriod = new System.Windows.Forms.Label();
            this.textPeriod = new System.Windows.Forms.TextBox();
            this.buttonRetrieveCoreData = new System.Windows.Forms.Button();
            this.buttonRetrieveMIPData = new System.Windows.Forms.Button();
            this.buttonCompareData = new System.Windows.Forms.Button();
            this.buttonPrintData = new System.Windows.Forms.Button();
            this.buttonExportExcel = new System.Windows.Forms.Button();
            this.radioButtonAll = new System.Windows.Forms.RadioButton();
            this.radioButtonMatching = new System.Windows.Forms.RadioButton();
            this.radioButtonNonMatching = new System.Windows.Forms.RadioButton();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1.SuspendLayout();
            // 
            // CorGridTable
            // 
            this.CorGridTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CorGridTable.Location = new System.Drawing.Point(62, 466);
            this.CorGridTable.Name = "CorGridTable";
            this.CorGridTable.Size = new System.Drawing.Size(1430, 200);
            this.CorGridTable.TabIndex = 16;
            // 
            // Label8
            // 
            this.Label8.Location = new System.Drawing.Point(102, 21);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(192, 16);
            this.Label8.TabIndex = 27;
            this.Label8.Text = "Name";
            // 
            // Label13
            // 
            this.Label13.Location = new System.Drawing.Point(307, 21);
            this.Label13.Name = "Label13";
            this.Label13.Size = new System.Drawing.Size(115, 13);
            this.Label13.TabIndex = 56;
            this.Label13.Text = "Major Workyear";
            // 
            // Label17
            // 
            this.Label17.Location = new System.Drawing.Point(502, 21);
            this.Label17.Name = "Label17";
            this.Label17.Size = new System.Drawing.Size(109, 16);
            this.Label17.TabIndex = 56;
            this.Label17.Text = "Major Workmonth";
            // 
            // Label18
            // 
            this.Label18.Location = new System.Drawing.Point(653, 21);
            this.Label18.Name = "Label18";
            this.Label18.Size = new System.Drawing.Size(88, 16);
            this.Label18.TabIndex = 64;
            this.Label18.Text = "Total Billed";
            // 
            // Label19
            // 
            this.Label19.Location = new System.Drawing.Point(849, 21);
            this.Label19.Name = "Label19";
            this.Label19.Size = new System.Drawing.Size(109, 16);
            this.Label19.TabIndex = 65;
            this.Label19.Text = "Herbicde Applied";
            // 
            // Label24
            // 
            this.Label24.Location = new System.Drawing.Point(993, 21);
            this.Label24.Name = "Label24";
            this.Label24.Size = new System.Drawing.Size(115, 16);
            this.Label24.TabIndex = 68;
            this.Label24.Text = "Dusting Applied";
            // 
            // Label9
            // 
            this.Label9.Location = new System.Drawing.Point(21, 21);
            this.Label9.Name = "Label9";
            this.Label9.Size = new System.Drawing.Size(71, 16);
            this.Label9.TabIndex = 72;
            this.Label9.Text = "Estate";
            // 
            // CorGridBills
            // 
            this.CorGridBills.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CorGridBills.Location = new System.Drawing.Point(16, 210);
            this.CorGridBills.Name = "CorGridBills";
            this.CorGridBills.Size = new System.Drawing.Size(1477, 242);
            this.CorGridBills.TabIndex = 15;
            // 
            // Label23
            // 
            this.Label23.Location = new System.Drawing.Point(1150, 21);
            this.Label23.Name = "Label23";
            this.Label23.Size = new System.Drawing.Size(88, 16);
            this.Label23.TabIndex = 68;
            this.Label23.Text = "Spraying Work";
            // 
            // Label22
            // 
            this.Label22.Location = new System.Drawing.Point(1310, 21);
            this.Label22.Name = "Label22";
            this.Label22.Size = new System.Drawing.Size(45, 16);
            this.Label22.TabIndex = 62;
            this.Label22.Text = "Manual";
            // 
            // Label1
            // 
            this.Label1.Location = new System.Drawing.Point(401, 21);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(88, 16);
            this.Label1.TabIndex = 64;
            this.Label1.Text = "Major Code";
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.Label2.Location = new System.Drawing.Point(22, 11);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(476, 17);
            this.Label2.TabIndex = 73;
            this.Label2.Text = "Core Reconciliation - Group Bills || Note:Work In Progress - Click ADD only for t" +
    "hose requiring movement.";
            // 
            // txtTotalBilled
            // 
            this.txtTotalBilled.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTotalBilled.Location = new System.Drawing.Point(653, 40);
            this.txtTotalBilled.Name = "txtTotalBilled";
            this.txtTotalBilled.ReadOnly = true;
            this.txtTotalBilled.Size = new System.Drawing.Size(88, 20);
            this.txtTotalBilled.TabIndex = 71;
            this.txtTotalBilled.Text = "0.000";
            this.txtTotalBilled.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTotalBilled.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTotalBilled_KeyPress);
            // 
            // txtHerbicideApplied
            // 
            this.txtHerbicideApplied.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtHerbicideApplied.Location = new System.Drawing.Point(849, 40);
            this.txtHerbicideApplied.Name = "txtHerbicideApplied";
            this.txtHerbicideApplied.Size = new System.Drawing.Size(122, 20);
            this.txtHerbicideApplied.TabIndex = 74;
            this.txtHerbicideApplied.Text = "0.000";
            this.txtHerbicideApplied.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtHerbicideApplied.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHerbicideApplied_KeyPress);
            this.txtHerbicideApplied.Leave += new System.EventHandler(this.txtHerbicideApplied_Leave);
            // 
            // txtDustingApplied
            // 
            this.txtDustingApplied.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDustingApplied.Location = new System.Drawing.Point(993, 40);
            this.txtDustingApplied.Name = "txtDustingApplied";
            this.txtDustingApplied.Size = new System.Drawing.Size(115, 20);
            this.txtDustingApplied.TabIndex = 75;
            this.txtDustingApplied.Text = "0.000";
            this.txtDustingApplied.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDustingApplied.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDustingApplied_KeyPress);
            this.txtDustingApplied.Leave += new System.EventHandler(this.txtDustingApplied_Leave);
            // 
            // txtManual
            // 
            this.txtManual.Location = new System.Drawing.Point(1310, 40);
            this.txtManual.Name = "txtManual";
            this.txtManual.Size = new System.Drawing.Size(173, 20);
            this.txtManual.TabIndex = 76;
            // 
            // cbMonthSearch
            // 
            this.cbMonthSearch.FormattingEnabled = true;
            this.cbMonthSearch.Location = new System.Drawing.Point(502, 37);
            this.cbMonthSearch.Name = "cbMonthSearch";
            this.cbMonthSearch.Size = new System.Drawing.Size(115, 21);
            this.cbMonthSearch.TabIndex = 78;
            this.cbMonthSearch.DropDown += new System.EventHandler(this.cbMonthSearch_DropDown);
            this.cbMonthSearch.Leave += new System.EventHandler(this.cbMonthSearch_Leave);
            // 
            // cbYearSearch
            // 
            this.cbYearSearch.FormattingEnabled = true;
            this.cbYearSearch.Location = new System.Drawing.Point(299, 37);
            this.cbYearSearch.Name = "cbYearSearch";
            this.cbYearSearch.Size = new System.Drawing.Size(103, 21);
            this.cbYearSearch.TabIndex = 79;
            this.cbYearSearch.DropDown += new System.EventHandler(this.cbYearSearch_DropDown);
            // 
            // cboName
            // 
            this.cboName.FormattingEnabled = true;
            this.cboName.Location = new System.Drawing.Point(104, 37);
            this.cboName.Name = "cboName";
            this.cboName.Size = new System.Drawing.Size(191, 21);
            this.cboName.TabIndex = 81;
            this.cboName.DropDown += new System.EventHandler(this.cboName_DropDown);
            this.cboName.SelectedIndexChanged += new System.EventHandler(this.cboName_SelectedIndexChanged);
            this.cboName.Leave += new System.EventHandler(this.cboName_Leave);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(1363, 69);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(126, 34);
            this.btnAdd.TabIndex = 82;
            this.btnAdd.Text = "ADD";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnMonthView
            // 
            this.btnMonthView.Location = new System.Drawing.Point(939, 672);
            this.btnMonthView.Name = "btnMonthView";
            this.btnMonthView.Size = new System.Drawing.Size(90, 32);
            this.btnMonthView.TabIndex = 83;
            this.btnMonthView.Text = "Month View";
            this.btnMonthView.UseVisualStyleBackColor = true;
            this.btnMonthView.Click += new System.EventHandler(this.btnMonthView_Click);
            // 
            // btnYearView
            // 
            this.btnYearView.Location = new System.Drawing.Point(1044, 672);
            this.btnYearView.Name = "btnYearView";
            this.btnYearView.Size = new System.Drawing.Size(90, 32);
            this.btnYearView.TabIndex = 84;
            this.btnYearView.Text = "Year View";
            this.btnYearView.UseVisualStyleBackColor = true;
            this.btnYearView.Click += new System.EventHandler(this.btnYearView_Click);
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(1291, 689);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(316, 20);
            this.txtSearch.TabIndex = 85;
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            // 
            // cboEstate
            // 
            this.cboEstate.FormattingEnabled = true;
            this.cboEstate.Location = new System.Drawing.Point(19, 37);
            this.cboEstate.Name = "cboEstate";
            this.cboEstate.Size = new System.Drawing.Size(85, 21);
            this.cboEstate.TabIndex = 89;
            this.cboEstate.DropDown += new System.EventHandler(this.cboEstate_DropDown);
            this.cboEstate.SelectedIndexChanged += new System.EventHandler(this.cboEstate_SelectedIndexChanged);
            this.cboEstate.Leave += new System.EventHandler(this.cboEstate_Leave);
            // 
            // Label5
            // 
            this.Label5.Location = new System.Drawing.Point(1180, 74);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(20, 16);
            this.Label5.TabIndex = 90;
            this.Label5.Text = "OR";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(838, 672);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 32);
            this.btnSave.TabIndex = 91;
            this.btnSave.Text = "Save...";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(733, 672);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(90, 32);
            this.btnSend.TabIndex = 92;
            this.btnSend.Text = "Email ...";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // cboEstateYearView
            // 
            this.cboEstateYearView.FormattingEnabled = true;
            this.cboEstateYearView.Location = new System.Drawing.Point(109, 691);
            this.cboEstateYearView.Name = "cboEstateYearView";
            this.cboEstateYearView.Size = new System.Drawing.Size(98, 21);
            this.cboEstateYearView.TabIndex = 93;
            this.cboEstateYearView.DropDown += new System.EventHandler(this.cboEstateYearView_DropDown);
            this.cboEstateYearView.Leave += new System.EventHandler(this.cboEstateYearView_Leave);
            // 
            // cbMonthGroup
            // 
            this.cbMonthGroup.FormattingEnabled = true;
            this.cbMonthGroup.Location = new System.Drawing.Point(213, 691);
            this.cbMonthGroup.Name = "cbMonthGroup";
            this.cbMonthGroup.Size = new System.Drawing.Size(100, 21);
            this.cbMonthGroup.TabIndex = 94;
            this.cbMonthGroup.DropDown += new System.EventHandler(this.cbMonthGroup_DropDown);
            this.cbMonthGroup.Leave += new System.EventHandler(this.cbMonthGroup_Leave);
            // 
            // cbYearGroup
            // 
            this.cbYearGroup.FormattingEnabled = true;
            this.cbYearGroup.Location = new System.Drawing.Point(16, 691);
            this.cbYearGroup.Name = "cbYearGroup";
            this.cbYearGroup.Size = new System.Drawing.Size(87, 21);
            this.cbYearGroup.TabIndex = 95;
            this.cbYearGroup.DropDown += new System.EventHandler(this.cbYearGroup_DropDown);
            // 
            // cbEstateMonthView
            // 
            this.cbEstateMonthView.FormattingEnabled = true;
            this.cbEstateMonthView.Location = new System.Drawing.Point(599, 678);
            this.cbEstateMonthView.Name = "cbEstateMonthView";
            this.cbEstateMonthView.Size = new System.Drawing.Size(126, 21);
            this.cbEstateMonthView.TabIndex = 96;
            this.cbEstateMonthView.DropDown += new System.EventHandler(this.cbEstateMonthView_DropDown);
            this.cbEstateMonthView.Leave += new System.EventHandler(this.cbEstateMonthView_Leave);
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Location = new System.Drawing.Point(16, 727);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(560, 20);
            this.textBoxFileName.TabIndex = 101;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(585, 722);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(90, 30);
            this.btnBrowse.TabIndex = 102;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Excel workbooks|*.xls;*.xlsx|All files|*.*";
            // 
            // labelYear
            // 
            this.labelYear.AutoSize = true;
            this.labelYear.Location = new System.Drawing.Point(690, 730);
            this.labelYear.Name = "labelYear";
            this.labelYear.TabIndex = 103;
            this.labelYear.Text = "Year";
            // 
            // textYear
            // 
            this.textYear.Location = new System.Drawing.Point(735, 727);
            this.textYear.Name = "textYear";
            this.textYear.Size = new System.Drawing.Size(60, 20);
            this.textYear.TabIndex = 104;
            // 
            // labelPeriod
            // 
            this.labelPeriod.AutoSize = true;
            this.labelPeriod.Location = new System.Drawing.Point(805, 730);
            this.labelPeriod.Name = "labelPeriod";
            this.labelPeriod.TabIndex = 105;
            this.labelPeriod.Text = "Period";
            // 
            // textPeriod
            // 
            this.textPeriod.Location = new System.Drawing.Point(855, 727);
            this.textPeriod.Name = "textPeriod";
            this.textPeriod.Size = new System.Drawing.Size(40, 20);
            this.textPeriod.TabIndex = 106;
            // 
            // buttonRetrieveCoreData
            // 
            this.buttonRetrieveCoreData.Location = new System.Drawing.Point(16, 756);
            this.buttonRetrieveCoreData.Name = "buttonRetrieveCoreData";
            this.buttonRetrieveCoreData.Size = new System.Drawing.Size(150, 30);
            this.buttonRetrieveCoreData.TabIndex = 107;
            this.buttonRetrieveCoreData.Text = "Retrieve CORE Data";
            this.buttonRetrieveCoreData.UseVisualStyleBackColor = true;
            this.buttonRetrieveCoreData.Click += new System.EventHandler(this.buttonRetrieveCoreData_Click);
            // 
            // buttonRetrieveMIPData
            // 
            this.buttonRetrieveMIPData.Location = new System.Drawing.Point(176, 756);
            this.buttonRetrieveMIPData.Name = "buttonRetrieveMIPData";
            this.buttonRetrieveMIPData.Size = new System.Drawing.Size(150, 30);
            this.buttonRetrieveMIPData.TabIndex = 108;
            this.buttonRetrieveMIPData.Text = "Retrieve MIP Data";
            this.buttonRetrieveMIPData.Enabled = false;
            this.buttonRetrieveMIPData.UseVisualStyleBackColor = true;
            this.buttonRetrieveMIPData.Click += new System.EventHandler(this.buttonRetrieveMIPData_Click);
            // 
            // buttonCompareData
            // 
            this.buttonCompareData.Location = new System.Drawing.Point(336, 756);
            this.buttonCompareData.Name = "buttonCompareData";
            this.buttonCompareData.Size = new System.Drawing.Size(150, 30);
            this.buttonCompareData.TabIndex = 109;
            this.buttonCompareData.Text = "Compare";
            this.buttonCompareData.Enabled = false;
            this.buttonCompareData.UseVisualStyleBackColor = true;
            this.buttonCompareData.Click += new System.EventHandler(this.buttonCompareData_Click);
            // 
            // buttonPrintData
            // 
            this.buttonPrintData.Location = new System.Drawing.Point(496, 756);
            this.buttonPrintData.Name = "buttonPrintData";
            this.buttonPrintData.Size = new System.Drawing.Size(150, 30);
            this.buttonPrintData.TabIndex = 110;
            this.buttonPrintData.Text = "Print";
            this.buttonPrintData.Enabled = false;
            this.buttonPrintData.UseVisualStyleBackColor = true;
            this.buttonPrintData.Click += new System.EventHandler(this.buttonPrintData_Click);
            // 
            // buttonExportExcel
            // 
            this.buttonExportExcel.Location = new System.Drawing.Point(656, 756);
            this.buttonExportExcel.Name = "buttonExportExcel";
            this.buttonExportExcel.Size = new System.Drawing.Size(150, 30);
            this.buttonExportExcel.TabIndex = 111;
            this.buttonExportExcel.Text = "Export to Excel";
            this.buttonExportExcel.UseVisualStyleBackColor = true;
            this.buttonExportExcel.Click += new System.EventHandler(this.buttonExportExcel_Click);
            // 
            // radioButtonAll
            // 
            this.radioButtonAll.AutoSize = true;
            this.radioButtonAll.Checked = true;
            this.radioButtonAll.Location = new System.Drawing.Point(830, 761);
            this.radioButtonAll.Name = "radioButtonAll";
            this.radioButtonAll.TabIndex = 112;
            this.radioButtonAll.TabStop = true;
            this.radioButtonAll.Text = "All";
            this.radioButtonAll.UseVisualStyleBackColor = true;
            this.radioButtonAll.CheckedChanged += new System.EventHandler(this.radioButtonAll_CheckedChanged);
            // 
            // radioButtonMatching
            // 
            this.radioButtonMatching.AutoSize = true;
            this.radioButtonMatching.Location = new System.Drawing.Point(900, 761);
            this.radioButtonMatching.Name = "radioButtonMatching";
            this.radioButtonMatching.TabIndex = 113;
            this.radioButtonMatching.Text = "Matching";
            this.radioButtonMatching.UseVisualStyleBackColor = true;
            this.radioButtonMatching.CheckedChanged += new System.EventHandler(this.radioButtonMatching_CheckedChanged);
            // 
            // radioButtonNonMatching
            // 
            this.radioButtonNonMatching.AutoSize = true;
            this.radioButtonNonMatching.Location = new System.Drawing.Point(1000, 761);
            this.radioButtonNonMatching.Name = "radioButtonNonMatching";
            this.radioButtonNonMatching.TabIndex = 114;
            this.radioButtonNonMatching.Text = "Non-matching";
            this.radioButtonNonMatching.UseVisualStyleBackColor = true;
            this.radioButtonNonMatching.CheckedChanged += new System.EventHandler(this.radioButtonNonMatching_CheckedChanged);
            // 
            // dataGridView
            // 
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Location = new System.Drawing.Point(16, 794);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Size = new System.Drawing.Size(1477, 205);
            this.dataGridView.TabIndex = 115;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 1006);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1511, 22);
            this.statusStrip1.TabIndex = 116;
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // frmCoreReconciliation
            // 
            this.ClientSize = new System.Drawing.Size(1511, 1028);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.radioButtonNonMatching);
            this.Controls.Add(this.radioButtonMatching);
            this.Controls.Add(this.radioButtonAll);
            this.Controls.Add(this.buttonExportExcel);
            this.Controls.Add(this.buttonPrintData);
            this.Controls.Add(this.buttonCompareData);
            this.Controls.Add(this.buttonRetrieveMIPData);
            this.Controls.Add(this.buttonRetrieveCoreData);
            this.Controls.Add(this.textPeriod);
            this.Controls.Add(this.labelPeriod);
            this.Controls.Add(this.textYear);
            this.Controls.Add(this.labelYear);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.textBoxFileName);
            this.Controls.Add(this.cbEstateMonthView);
            this.Controls.Add(this.cbYearGroup);
            this.Controls.Add(this.cbMonthGroup);
            this.Controls.Add(this.cboEstateYearView);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.Label5);
            this.Controls.Add(this.cboEstate);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.btnYearView);
            this.Controls.Add(this.btnMonthView);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.cboName);
            this.Controls.Add(this.cbYearSearch);
            this.Controls.Add(this.cbMonthSearch);
            this.Controls.Add(this.txtManual);
            this.Controls.Add(this.txtDustingApplied);
            this.Controls.Add(this.txtHerbicideApplied);
            this.Controls.Add(this.txtTotalBilled);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label24);
            this.Controls.Add(this.Label23);
            this.Controls.Add(this.Label22);
            this.Controls.Add(this.Label19);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.Label18);
            this.Controls.Add(this.Label17);
            this.Controls.Add(this.Label9);
            this.Controls.Add(this.Label13);
            this.Controls.Add(this.Label8);
            this.Controls.Add(this.CorGridBills);
            this.Controls.Add(this.CorGridTable);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Core Reconciliation";
            ((System.ComponentModel.ISupportInitialize)(this.CorGridTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CorGridBills)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Lower grid, placed under CorGridBills at the same width band.
        /// </summary>
        private System.Windows.Forms.DataGridView CorGridTable;

        private System.Windows.Forms.Label Label9;
        private System.Windows.Forms.Label Label8;
        private System.Windows.Forms.Label Label13;
        private System.Windows.Forms.Label Label17;
        private System.Windows.Forms.Label Label18;
        private System.Windows.Forms.Label Label19;
        private System.Windows.Forms.Label Label24;
        private System.Windows.Forms.DataGridView CorGridBills;
        private System.Windows.Forms.Label Label23;
        private System.Windows.Forms.Label Label22;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.Label Label2;
        /// <summary>
        /// Read-only, so it only changes through code, never by typing.
        /// </summary>
        private System.Windows.Forms.TextBox txtTotalBilled;
        /// <summary>
        /// Both applied boxes start at 0.000 and have KeyPress and Leave handlers.
        /// </summary>
        private System.Windows.Forms.TextBox txtHerbicideApplied;
        private System.Windows.Forms.TextBox txtDustingApplied;
        private System.Windows.Forms.TextBox txtManual;
        /// <summary>
        /// Month and year pickers of the entry row are filled when their lists drop down.
        /// </summary>
        private System.Windows.Forms.ComboBox cbMonthSearch;
        private System.Windows.Forms.ComboBox cbYearSearch;
        private System.Windows.Forms.ComboBox cboName;
        /// <summary>
        /// The ADD button of the entry row.
        /// </summary>
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnMonthView;
        private System.Windows.Forms.Button btnYearView;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.ComboBox cboEstate;
        private System.Windows.Forms.Label Label5;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnSend;
        /// <summary>
        /// The footer year, estate and month pickers supply the choices for the group views.
        /// </summary>
        private System.Windows.Forms.ComboBox cboEstateYearView;
        private System.Windows.Forms.ComboBox cbMonthGroup;
        private System.Windows.Forms.ComboBox cbYearGroup;
        private System.Windows.Forms.ComboBox cbEstateMonthView;
        private System.Windows.Forms.TextBox textBoxFileName;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label labelYear;
        private System.Windows.Forms.TextBox textYear;
        private System.Windows.Forms.Label labelPeriod;
        private System.Windows.Forms.TextBox textPeriod;
        private System.Windows.Forms.Button buttonRetrieveCoreData;
        private System.Windows.Forms.Button buttonRetrieveMIPData;
        private System.Windows.Forms.Button buttonCompareData;
        private System.Windows.Forms.Button buttonPrintData;
        private System.Windows.Forms.Button buttonExportExcel;
        private System.Windows.Forms.RadioButton radioButtonAll;
        private System.Windows.Forms.RadioButton radioButtonMatching;
        private System.Windows.Forms.RadioButton radioButtonNonMatching;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;

    }
}
