using System;
using System.Collections;
using System.Windows.Forms;

namespace Exports
{
    /// <summary>
    /// The commodity search dialog of menuSearch_Click. It lists the entries it is given and narrows
    /// them as the user types: a leading digit matches the code at the start of an entry, other
    /// text matches words in the description. OK or a double-click hands the picked entry, as it
    /// stands in the list, to Form1.CommoditySelected; Cancel, or OK with nothing picked, hands "".
    /// </summary>
    public class Form2 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblSearch;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.ListBox lstCommodity;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private ArrayList aList;

        /// <summary>
        /// pList is the list to search; pFile names the file ("Summary" or "Detail"), pChoice is
        /// the form's comboChoice index and pArea the area picked, if any.
        /// </summary>
        public Form2(ArrayList pList, string pFile, int pChoice, string pArea)
        {
            InitializeComponent();
            aList = pList;
            this.Text = "Commodity Search - " + pFile + " File";
            if (pChoice > 0 && pArea.Trim() != "")
                this.Text = this.Text + " - " + pArea.Trim();
            fFillList();
        }

        private void InitializeComponent()
        {
            this.lblSearch = new System.Windows.Forms.Label();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.lstCommodity = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSearch
            // 
            this.lblSearch.AutoSize = true;
            this.lblSearch.Location = new System.Drawing.Point(12, 15);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Text = "Code or description:";
            // 
            // txtSearch
            // 
            this.txtSearch.AccessibleDescription = "Type a code or words of the description";
            this.txtSearch.Location = new System.Drawing.Point(130, 12);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(480, 20);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            // 
            // lstCommodity
            // 
            this.lstCommodity.AccessibleDescription = "Commodity list";
            this.lstCommodity.Font = new System.Drawing.Font("Courier New", 9F);
            this.lstCommodity.HorizontalScrollbar = true;
            this.lstCommodity.Location = new System.Drawing.Point(12, 40);
            this.lstCommodity.Name = "lstCommodity";
            this.lstCommodity.Size = new System.Drawing.Size(598, 300);
            this.lstCommodity.TabIndex = 1;
            this.lstCommodity.DoubleClick += new System.EventHandler(this.lstCommodity_DoubleClick);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(454, 350);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(535, 350);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // Form2
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(622, 385);
            this.Controls.Add(this.lblSearch);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.lstCommodity);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Shows the entries that match the search text. The code is the entry's first 10
        /// characters; the description is the rest.
        /// </summary>
        private void fFillList()
        {
            string search = txtSearch.Text.Trim();
            lstCommodity.BeginUpdate();
            lstCommodity.Items.Clear();
            foreach (object item in aList)
            {
                string entry = item.ToString();
                if (search == "" ||
                    ("0123456789".IndexOf(search.Substring(0, 1)) > -1
                        ? entry.StartsWith(search)
                        : entry.Substring(Math.Min(10, entry.Length)).IndexOf(search, StringComparison.OrdinalIgnoreCase) > -1))
                    lstCommodity.Items.Add(entry);
            }
            lstCommodity.EndUpdate();
        }

        private void txtSearch_TextChanged(object sender, System.EventArgs e)
        {
            fFillList();
        }

        private void fPick()
        {
            ((Form1)this.Owner).CommoditySelected = lstCommodity.SelectedIndex > -1 ? lstCommodity.SelectedItem.ToString() : "";
            this.DialogResult = DialogResult.OK;
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            fPick();
        }

        private void lstCommodity_DoubleClick(object sender, System.EventArgs e)
        {
            if (lstCommodity.SelectedIndex > -1) fPick();
        }

        /// <summary>Until OK hands a value, closing the dialog in any way hands "".</summary>
        protected override void OnLoad(System.EventArgs e)
        {
            ((Form1)this.Owner).CommoditySelected = "";
            base.OnLoad(e);
        }
    }
}
