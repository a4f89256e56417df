/*
 * Lets the user switch between the country and district tables and pick one area, handing the pick
 * back through the owner's AreaSelected. The dialog must be shown with a Form1 owner, because
 * OnLoad and OK cast Owner to it.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Exports
{
    /// <summary>
    /// The area dialog of menuItem6_Click: the user chooses Country or District and picks one
    /// "NAME (CODE)" entry. OK hands it to Form1.AreaSelected; Cancel, or OK with nothing picked,
    /// hands "".
    /// </summary>
    public class Form4 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.RadioButton radioCountry;
        private System.Windows.Forms.RadioButton radioDistrict;
        private System.Windows.Forms.ListBox lstArea;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private DataTable ctyTable;
        private DataTable distTable;

        public Form4(DataTable pCtyTable, DataTable pDistTable)
        {
            InitializeComponent();
            ctyTable = pCtyTable;
            distTable = pDistTable;
            // This must come after both tables are stored, since checking Country raises
            // CheckedChanged, whose handler reads ctyTable to fill the list.
            radioCountry.Checked = true;
        }

        private void InitializeComponent()
        {
            this.radioCountry = new System.Windows.Forms.RadioButton();
            this.radioDistrict = new System.Windows.Forms.RadioButton();
            this.lstArea = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radioCountry
            // 
            this.radioCountry.AutoSize = true;
            this.radioCountry.Location = new System.Drawing.Point(12, 12);
            this.radioCountry.Name = "radioCountry";
            this.radioCountry.TabIndex = 0;
            this.radioCountry.Text = "Country";
            this.radioCountry.CheckedChanged += new System.EventHandler(this.radioArea_CheckedChanged);
            // 
            // radioDistrict
            // 
            this.radioDistrict.AutoSize = true;
            this.radioDistrict.Location = new System.Drawing.Point(110, 12);
            this.radioDistrict.Name = "radioDistrict";
            this.radioDistrict.TabIndex = 1;
            this.radioDistrict.Text = "District";
            this.radioDistrict.CheckedChanged += new System.EventHandler(this.radioArea_CheckedChanged);
            // 
            // lstArea
            // 
            this.lstArea.AccessibleDescription = "List of countries or districts";
            this.lstArea.Location = new System.Drawing.Point(12, 40);
            this.lstArea.Name = "lstArea";
            this.lstArea.Size = new System.Drawing.Size(330, 250);
            this.lstArea.Sorted = true;
            this.lstArea.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(186, 300);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(267, 300);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            // 
            // Form4
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(354, 335);
            this.Controls.Add(this.radioCountry);
            this.Controls.Add(this.radioDistrict);
            this.Controls.Add(this.lstArea);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form4";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Download all commodities for a country or district";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Fills the list from the table of the choice, as "NAME (CODE)" with the trimmed name and
        /// the code as it stands in the table.
        /// </summary>
        private void radioArea_CheckedChanged(object sender, System.EventArgs e)
        {
            // A switch raises this event for both buttons, one going off and one going on; only
            // the one turning on refills, so the list is built once.
            if (!((RadioButton)sender).Checked) return;
            DataTable pTable = radioCountry.Checked ? ctyTable : distTable;
            string pCode = radioCountry.Checked ? "CTY_CODE" : "DISTRICT";
            string pName = radioCountry.Checked ? "CTY_NAME" : "DIST_NAME";
            lstArea.Items.Clear();
            // lstArea is sorted, so entries show by name, not table order; a row named " ALPHA "
            // with code "12" lists as "ALPHA (12)".
            for (int i = 0; i < pTable.Rows.Count; i++)
                lstArea.Items.Add(pTable.Rows[i][pName].ToString().Trim() + " (" + pTable.Rows[i][pCode].ToString() + ")");
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            ((Form1)this.Owner).AreaSelected = lstArea.SelectedIndex > -1 ? lstArea.SelectedItem.ToString() : "";
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>Until OK hands a value, closing the dialog in any way hands "".</summary>
        protected override void OnLoad(System.EventArgs e)
        {
            ((Form1)this.Owner).AreaSelected = "";
            base.OnLoad(e);
        }
    }
}
