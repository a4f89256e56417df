using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Data.SqlClient;
using System.IO;
using System.Data.OleDb;
using System.Collections.Generic;

namespace Exports
{
    public partial class Form1 : Form
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.richTextBox_Summ = new System.Windows.Forms.RichTextBox();
            this.pdoc = new System.Drawing.Printing.PrintDocument();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.lblCountry = new System.Windows.Forms.Label();
            this.lblSelectedFile = new System.Windows.Forms.Label();
            this.lblSelectedDigit = new System.Windows.Forms.Label();
            this.lblSummComm = new System.Windows.Forms.Label();
            this.txtDocument = new System.Windows.Forms.TextBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.sdlgFile = new System.Windows.Forms.SaveFileDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.btnTotal = new System.Windows.Forms.Button();
            this.lblSelectedDesc = new System.Windows.Forms.Label();
            this.lblTotal = new System.Windows.Forms.Label();
            this.comboCommodity = new System.Windows.Forms.ComboBox();
            this.combo10 = new System.Windows.Forms.ComboBox();
            this.comboConcord = new System.Windows.Forms.ComboBox();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.btnResetSearch = new System.Windows.Forms.Button();
            this.mnuMain = new System.Windows.Forms.MainMenu(this.components);
            this.mnuFile = new System.Windows.Forms.MenuItem();
            this.menuSaveCommodity = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuopenFile = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.menuPrint = new System.Windows.Forms.MenuItem();
            this.menuSaveAs = new System.Windows.Forms.MenuItem();
            this.mnuExit = new System.Windows.Forms.MenuItem();
            this.menuSearch = new System.Windows.Forms.MenuItem();
            this.menuDetailFile = new System.Windows.Forms.MenuItem();
            this.menuSummaryFile = new System.Windows.Forms.MenuItem();
            this.menuDisplayRec = new System.Windows.Forms.MenuItem();
            this.menuRetBrowse = new System.Windows.Forms.MenuItem();
            this.menuReport = new System.Windows.Forms.MenuItem();
            this.btnReturn = new System.Windows.Forms.Button();
            this.comboChoice = new System.Windows.Forms.ComboBox();
            this.comboArea = new System.Windows.Forms.ComboBox();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.lblSelectedComm = new System.Windows.Forms.Label();
            this.lblSummCom = new System.Windows.Forms.Label();
            this.lblCategory = new System.Windows.Forms.Label();
            this.comboConLists = new System.Windows.Forms.ComboBox();
            this.btnSelectArea = new System.Windows.Forms.Button();
            this.comboCTYDIST = new System.Windows.Forms.ComboBox();
            this.lblArea = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(39, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 1;
            // 
            // richTextBox_Summ
            // 
            this.richTextBox_Summ.Location = new System.Drawing.Point(7, 86);
            this.richTextBox_Summ.Name = "richTextBox_Summ";
            this.richTextBox_Summ.Size = new System.Drawing.Size(941, 439);
            this.richTextBox_Summ.TabIndex = 2;
            this.richTextBox_Summ.Text = "";
            this.pdoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.pdoc_PrintPage);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomRight;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.Location = new System.Drawing.Point(9, 86);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.Size = new System.Drawing.Size(940, 439);
            this.dataGridView1.TabIndex = 29;
            this.dataGridView1.DoubleClick += new System.EventHandler(this.dataGridView1_DoubleClick);
            // 
            // lblCountry
            // 
            this.lblCountry.AutoSize = true;
            this.lblCountry.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblCountry.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblCountry.ForeColor = System.Drawing.SystemColors.Control;
            this.lblCountry.Location = new System.Drawing.Point(736, 36);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(0, 16);
            this.lblCountry.TabIndex = 121;
            this.lblCountry.Visible = false;
            // 
            // lblSelectedFile
            // 
            this.lblSelectedFile.AutoSize = true;
            this.lblSelectedFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectedFile.Location = new System.Drawing.Point(464, 9);
            this.lblSelectedFile.Name = "lblSelectedFile";
            this.lblSelectedFile.Size = new System.Drawing.Size(59, 16);
            this.lblSelectedFile.TabIndex = 2;
            this.lblSelectedFile.Text = "label17";
            // 
            // lblSelectedDigit
            // 
            this.lblSelectedDigit.AutoSize = true;
            this.lblSelectedDigit.ForeColor = System.Drawing.SystemColors.Control;
            this.lblSelectedDigit.Location = new System.Drawing.Point(736, 16);
            this.lblSelectedDigit.Name = "lblSelectedDigit";
            this.lblSelectedDigit.Size = new System.Drawing.Size(41, 13);
            this.lblSelectedDigit.TabIndex = 124;
            this.lblSelectedDigit.Text = "label17";
            this.lblSelectedDigit.Visible = false;
            // 
            // lblSummComm
            // 
            this.lblSummComm.AutoSize = true;
            this.lblSummComm.Location = new System.Drawing.Point(9, 52);
            this.lblSummComm.Name = "lblSummComm";
            this.lblSummComm.Size = new System.Drawing.Size(0, 13);
            this.lblSummComm.TabIndex = 131;
            // 
            // txtDocument
            // 
            this.txtDocument.AccessibleDescription = "TextBox to contain text for printing";
            this.txtDocument.AccessibleName = "TextBox for printing";
            this.txtDocument.Cursor = System.Windows.Forms.Cursors.Hand;
            this.txtDocument.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDocument.Location = new System.Drawing.Point(7, 86);
            this.txtDocument.Multiline = true;
            this.txtDocument.Name = "txtDocument";
            this.txtDocument.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDocument.Size = new System.Drawing.Size(941, 439);
            this.txtDocument.TabIndex = 132;
            this.txtDocument.Visible = false;
            this.txtDocument.WordWrap = false;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.InitialDirectory = "C:\\";
            // 
            // sdlgFile
            // 
            this.sdlgFile.InitialDirectory = "C:\\";
            // 
            // btnTotal
            // 
            this.btnTotal.AccessibleDescription = "Commodity totals button";
            this.btnTotal.Location = new System.Drawing.Point(905, 57);
            this.btnTotal.Name = "btnTotal";
            this.btnTotal.Size = new System.Drawing.Size(44, 23);
            this.btnTotal.TabIndex = 22;
            this.btnTotal.Text = "Totals";
            this.btnTotal.UseVisualStyleBackColor = true;
            this.btnTotal.Visible = false;
            this.btnTotal.Click += new System.EventHandler(this.btnTotal_Click);
            // 
            // lblSelectedDesc
            // 
            this.lblSelectedDesc.AutoSize = true;
            this.lblSelectedDesc.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblSelectedDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblSelectedDesc.Location = new System.Drawing.Point(124, 136);
            this.lblSelectedDesc.Name = "lblSelectedDesc";
            this.lblSelectedDesc.Size = new System.Drawing.Size(0, 13);
            this.lblSelectedDesc.TabIndex = 148;
            this.lblSelectedDesc.Visible = false;
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.Location = new System.Drawing.Point(473, 25);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(41, 13);
            this.lblTotal.TabIndex = 149;
            this.lblTotal.Text = "lblTotal";
            this.lblTotal.Visible = false;
            // 
            // comboCommodity
            // 
            this.comboCommodity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboCommodity.FormattingEnabled = true;
            this.comboCommodity.Location = new System.Drawing.Point(12, 59);
            this.comboCommodity.Name = "comboCommodity";
            this.comboCommodity.Size = new System.Drawing.Size(889, 21);
            this.comboCommodity.TabIndex = 20;
            this.comboCommodity.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.comboCommodity_PreviewKeyDown);
            this.comboCommodity.SelectionChangeCommitted += new System.EventHandler(this.comboCommodity_SelectionChangeCommitted);
            // 
            // combo10
            // 
            this.combo10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo10.FormattingEnabled = true;
            this.combo10.Location = new System.Drawing.Point(12, 59);
            this.combo10.Name = "combo10";
            this.combo10.Size = new System.Drawing.Size(889, 21);
            this.combo10.TabIndex = 21;
            this.combo10.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.combo10_PreviewKeyDown);
            this.combo10.SelectionChangeCommitted += new System.EventHandler(this.combo10_SelectionChangeCommitted);
            // 
            // comboConcord
            // 
            this.comboConcord.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboConcord.FormattingEnabled = true;
            this.comboConcord.Location = new System.Drawing.Point(10, 32);
            this.comboConcord.Name = "comboConcord";
            this.comboConcord.Size = new System.Drawing.Size(211, 21);
            this.comboConcord.TabIndex = 24;
            this.comboConcord.Visible = false;
            this.comboConcord.SelectionChangeCommitted += new System.EventHandler(this.comboConcord_SelectionChangeCommitted);
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.AccessibleDescription = "Enter search here";
            this.textBoxSearch.Location = new System.Drawing.Point(227, 32);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new System.Drawing.Size(183, 20);
            this.textBoxSearch.TabIndex = 26;
            this.textBoxSearch.Text = "Enter search here.";
            this.textBoxSearch.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBoxSearch_MouseDown);
            this.textBoxSearch.TextChanged += new System.EventHandler(this.textBoxSearch_TextChanged);
            // 
            // btnResetSearch
            // 
            this.btnResetSearch.AccessibleDescription = "Reset button";
            this.btnResetSearch.Location = new System.Drawing.Point(415, 30);
            this.btnResetSearch.Name = "btnResetSearch";
            this.btnResetSearch.Size = new System.Drawing.Size(43, 23);
            this.btnResetSearch.TabIndex = 27;
            this.btnResetSearch.Text = "Reset";
            this.btnResetSearch.UseVisualStyleBackColor = true;
            this.btnResetSearch.Click += new System.EventHandler(this.btnResetSearch_Click);
            // 
            // mnuMain
            // 
            this.mnuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFile,
            this.menuSearch,
            this.menuDetailFile,
            this.menuSummaryFile,
            this.menuDisplayRec,
            this.menuRetBrowse,
            this.menuReport});
            // 
            // mnuFile
            // 
            this.mnuFile.Index = 0;
            this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuSaveCommodity,
            this.menuopenFile,
            this.menuPrint,
            this.menuSaveAs,
            this.mnuExit});
            this.mnuFile.Text = "&File";
            this.mnuFile.Select += new System.EventHandler(this.mnuFile_Select);
            this.mnuFile.Click += new System.EventHandler(this.mnuFile_Click);
            // 
            // menuSaveCommodity
            // 
            this.menuSaveCommodity.Index = 0;
            this.menuSaveCommodity.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem2,
            this.menuItem3,
            this.menuItem4,
            this.menuItem5,
            this.menuItem6});
            this.menuSaveCommodity.Text = "Download Summary File";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 0;
            this.menuItem2.Text = "2-digit commodity";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 1;
            this.menuItem3.Text = "4-digit commodity";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.Text = "6-digit commodity";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 3;
            this.menuItem5.Text = "10-digit commodity";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 4;
            this.menuItem6.Text = "All commodities for a country/district";
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            // 
            // menuopenFile
            // 
            this.menuopenFile.Index = 1;
            this.menuopenFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem10,
            this.menuItem11,
            this.menuItem12});
            this.menuopenFile.Text = "Open...";
            this.menuopenFile.Click += new System.EventHandler(this.menuopenFile_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 0;
            this.menuItem10.Text = "Concordance";
            this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 1;
            this.menuItem11.Text = "Country";
            this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
            // 
            // menuItem12
            // 
            this.menuItem12.Index = 2;
            this.menuItem12.Text = "District";
            this.menuItem12.Click += new System.EventHandler(this.menuItem12_Click);
            // 
            // menuPrint
            // 
            this.menuPrint.Index = 2;
            this.menuPrint.Text = "Print...";
            this.menuPrint.Click += new System.EventHandler(this.menuPrint_Click);
            // 
            // menuSaveAs
            // 
            this.menuSaveAs.Index = 3;
            this.menuSaveAs.Text = "Save as...";
            this.menuSaveAs.Click += new System.EventHandler(this.menuSaveAs_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Index = 4;
            this.mnuExit.Text = "E&xit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // menuSearch
            // 
            this.menuSearch.Index = 1;
            this.menuSearch.Text = "&CommoditySearch";
            this.menuSearch.Click += new System.EventHandler(this.menuSearch_Click);
            // 
            // menuDetailFile
            // 
            this.menuDetailFile.Index = 2;
            this.menuDetailFile.Text = "Commodity&Detail";
            this.menuDetailFile.Click += new System.EventHandler(this.menuDetailFile_Click);
            // 
            // menuSummaryFile
            // 
            this.menuSummaryFile.Index = 3;
            this.menuSummaryFile.Text = "Commodity&Summary";
            this.menuSummaryFile.Click += new System.EventHandler(this.menuSummaryFile_Click);
            // 
            // menuDisplayRec
            // 
            this.menuDisplayRec.Index = 4;
            this.menuDisplayRec.Text = "D&isplayRecord";
            this.menuDisplayRec.Click += new System.EventHandler(this.menuDisplayRec_Click);
            // 
            // menuRetBrowse
            // 
            this.menuRetBrowse.Index = 5;
            this.menuRetBrowse.Text = "ReturnTo&Browse";
            this.menuRetBrowse.Click += new System.EventHandler(this.menuRetBrowse_Click);
            // 
            // menuReport
            // 
            this.menuReport.Index = 6;
            this.menuReport.Text = "&Reports";
            this.menuReport.Click += new System.EventHandler(this.menuReport_Click);
            // 
            // btnReturn
            // 
            this.btnReturn.AccessibleDescription = "Return browsing records";
            this.btnReturn.Location = new System.Drawing.Point(904, 531);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Size = new System.Drawing.Size(44, 23);
            this.btnReturn.TabIndex = 41;
            this.btnReturn.Text = "Close";
            this.btnReturn.UseVisualStyleBackColor = true;
            this.btnReturn.Visible = false;
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // comboChoice
            // 
            this.comboChoice.AccessibleDescription = "Show detail records of 10 digit commodity or all commodities for a select country" +
                " or district.";
            this.comboChoice.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.comboChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboChoice.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.comboChoice.Location = new System.Drawing.Point(10, 32);
            this.comboChoice.Name = "comboChoice";
            this.comboChoice.Size = new System.Drawing.Size(148, 21);
            this.comboChoice.TabIndex = 7;
            this.comboChoice.Visible = false;
            this.comboChoice.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.comboChoice_PreviewKeyDown);
            this.comboChoice.SelectionChangeCommitted += new System.EventHandler(this.comboChoice_SelectionChangeCommitted);
            this.comboChoice.SelectedValueChanged += new System.EventHandler(this.comboChoice_SelectedValueChanged);
            // 
            // comboArea
            // 
            this.comboArea.AccessibleDescription = "List of country or district";
            this.comboArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboArea.FormattingEnabled = true;
            this.comboArea.Location = new System.Drawing.Point(164, 32);
            this.comboArea.Name = "comboArea";
            this.comboArea.Size = new System.Drawing.Size(191, 21);
            this.comboArea.TabIndex = 18;
            this.comboArea.Visible = false;
            this.comboArea.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.comboArea_PreviewKeyDown);
            this.comboArea.SelectionChangeCommitted += new System.EventHandler(this.comboArea_SelectionChangeCommitted);
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new System.Drawing.Point(7, 86);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(941, 439);
            this.webBrowser1.TabIndex = 30;
            // 
            // lblSelectedComm
            // 
            this.lblSelectedComm.AutoSize = true;
            this.lblSelectedComm.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblSelectedComm.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.lblSelectedComm.Location = new System.Drawing.Point(642, 14);
            this.lblSelectedComm.Name = "lblSelectedComm";
            this.lblSelectedComm.Size = new System.Drawing.Size(88, 13);
            this.lblSelectedComm.TabIndex = 164;
            this.lblSelectedComm.Text = "lblSelectedComm";
            this.lblSelectedComm.Visible = false;
            // 
            // lblSummCom
            // 
            this.lblSummCom.AutoSize = true;
            this.lblSummCom.BackColor = System.Drawing.SystemColors.Control;
            this.lblSummCom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSummCom.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.lblSummCom.Location = new System.Drawing.Point(570, 14);
            this.lblSummCom.Name = "lblSummCom";
            this.lblSummCom.Size = new System.Drawing.Size(66, 15);
            this.lblSummCom.TabIndex = 165;
            this.lblSummCom.Text = "lblsummm";
            this.lblSummCom.Visible = false;
            // 
            // lblCategory
            // 
            this.lblCategory.AccessibleDescription = "";
            this.lblCategory.AutoSize = true;
            this.lblCategory.Location = new System.Drawing.Point(9, 16);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Size = new System.Drawing.Size(91, 13);
            this.lblCategory.TabIndex = 23;
            this.lblCategory.Text = "Category code list";
            // 
            // comboConLists
            // 
            this.comboConLists.AccessibleDescription = "Commodity and description list";
            this.comboConLists.AllowDrop = true;
            this.comboConLists.Cursor = System.Windows.Forms.Cursors.Default;
            this.comboConLists.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboConLists.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.comboConLists.Location = new System.Drawing.Point(10, 59);
            this.comboConLists.Name = "comboConLists";
            this.comboConLists.Size = new System.Drawing.Size(889, 21);
            this.comboConLists.TabIndex = 25;
            this.comboConLists.SelectionChangeCommitted += new System.EventHandler(this.comboConList_SelectionChangeCommitted);
            // 
            // btnSelectArea
            // 
            this.btnSelectArea.AccessibleDescription = "Select button";
            this.btnSelectArea.Location = new System.Drawing.Point(367, 30);
            this.btnSelectArea.Name = "btnSelectArea";
            this.btnSelectArea.Size = new System.Drawing.Size(43, 23);
            this.btnSelectArea.TabIndex = 19;
            this.btnSelectArea.Text = "Go";
            this.btnSelectArea.UseVisualStyleBackColor = true;
            this.btnSelectArea.Visible = false;
            this.btnSelectArea.Click += new System.EventHandler(this.btnSelectArea_Click);
            // 
            // comboCTYDIST
            // 
            this.comboCTYDIST.AccessibleDescription = "Show detail records of 10 digit commodity or all commodities for a select country" +
                " or district.";
            this.comboCTYDIST.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.comboCTYDIST.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboCTYDIST.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboCTYDIST.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.comboCTYDIST.Location = new System.Drawing.Point(9, 59);
            this.comboCTYDIST.Name = "comboCTYDIST";
            this.comboCTYDIST.Size = new System.Drawing.Size(449, 23);
            this.comboCTYDIST.TabIndex = 166;
            this.comboCTYDIST.Visible = false;
            this.comboCTYDIST.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.comboCTYDIST_PreviewKeyDown);
            this.comboCTYDIST.SelectionChangeCommitted += new System.EventHandler(this.comboCTYDIST_SelectionChangeCommitted);
            // 
            // lblArea
            // 
            this.lblArea.AccessibleDescription = "";
            this.lblArea.AutoSize = true;
            this.lblArea.Location = new System.Drawing.Point(165, 15);
            this.lblArea.Name = "lblArea";
            this.lblArea.Size = new System.Drawing.Size(76, 13);
            this.lblArea.TabIndex = 167;
            this.lblArea.Text = "Select an area";
            // 
            // Form1
            // 
            this.AccessibleDescription = "For menu file, click ALT + F.";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(965, 632);
            this.Controls.Add(this.lblArea);
            this.Controls.Add(this.comboCTYDIST);
            this.Controls.Add(this.btnSelectArea);
            this.Controls.Add(this.comboConLists);
            this.Controls.Add(this.lblCategory);
            this.Controls.Add(this.lblSummCom);
            this.Controls.Add(this.lblSelectedComm);
            this.Controls.Add(this.comboArea);
            this.Controls.Add(this.comboChoice);
            this.Controls.Add(this.btnReturn);
            this.Controls.Add(this.btnResetSearch);
            this.Controls.Add(this.textBoxSearch);
            this.Controls.Add(this.comboConcord);
            this.Controls.Add(this.combo10);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.lblSelectedDesc);
            this.Controls.Add(this.btnTotal);
            this.Controls.Add(this.comboCommodity);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.txtDocument);
            this.Controls.Add(this.lblSummComm);
            this.Controls.Add(this.lblSelectedDigit);
            this.Controls.Add(this.lblSelectedFile);
            this.Controls.Add(this.lblCountry);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.richTextBox_Summ);
            this.Controls.Add(this.label1);
            this.Menu = this.mnuMain;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }

    /// <summary>
    /// Holds one drive letter as a string; nothing here checks or normalises it.
    /// </summary>
    internal class cdromdrive
    {
        private string _driveletter;
        /// <summary>
        /// The setter takes any value, including null or empty, so callers must validate the letter
        /// before building paths from it.
        /// </summary>
        public string Driveletter { get { return _driveletter; } set { _driveletter = value; } }
    }
}
