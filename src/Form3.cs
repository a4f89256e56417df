/*
 * Collects a folder path through a text box that the Browse button can fill, and hands it back by
 * writing the owner's PathSelected, not through a return value. The dialog needs a Form1 owner,
 * since both OnLoad and OK cast Owner to Form1. OnLoad runs first and clears the value, so only OK
 * can leave a path there.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Exports
{
    /// <summary>
    /// Asks for the folder of the CD when EXP_COMM.TXT is not in the working folder. OK hands the
    /// folder to Form1.PathSelected, ending in a directory separator; an empty folder or Cancel
    /// hands "".
    /// </summary>
    public class Form3 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblFolder;
        private System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public Form3()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblFolder = new System.Windows.Forms.Label();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFolder
            // 
            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new System.Drawing.Point(12, 15);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Text = "Folder of the exports CD (the one that holds EXP_COMM.TXT):";
            // 
            // txtFolder
            // 
            this.txtFolder.Location = new System.Drawing.Point(12, 40);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new System.Drawing.Size(330, 20);
            this.txtFolder.TabIndex = 0;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(350, 38);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(269, 75);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(350, 75);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // Form3
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(437, 110);
            this.Controls.Add(this.lblFolder);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form3";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select the data folder";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog dlgFolder = new FolderBrowserDialog();
            // The browser opens at whatever is typed, so a typed folder is kept as its starting
            // point.
            dlgFolder.SelectedPath = txtFolder.Text;
            if (dlgFolder.ShowDialog(this) == DialogResult.OK)
                txtFolder.Text = dlgFolder.SelectedPath;
            dlgFolder.Dispose();
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            string folder = txtFolder.Text.Trim();
            // A typed "D:\data" becomes "D:\data\", and one already ending in the separator is
            // left alone; a blank box stays "", so a lone separator is never handed back.
            if (folder != "" && !folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                folder = folder + Path.DirectorySeparatorChar;
            ((Form1)this.Owner).PathSelected = folder;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>Until OK hands a value, closing the dialog in any way hands "".</summary>
        protected override void OnLoad(System.EventArgs e)
        {
            ((Form1)this.Owner).PathSelected = "";
            base.OnLoad(e);
        }
    }
}
