using System.Windows.Forms;

namespace Exports
{
    /// <summary>
    /// The status window shown while Form1 loads or copies records. Show(message) paints the
    /// message at once, before the long work that follows; Hide() takes it away.
    /// </summary>
    public class frmStatus : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblMessage;

        public frmStatus()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmStatus
            // 
            this.ClientSize = new System.Drawing.Size(420, 80);
            this.Controls.Add(this.lblMessage);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmStatus";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Please wait";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        public void Show(string strMsg)
        {
            lblMessage.Text = strMsg;
            Cursor.Current = Cursors.WaitCursor;
            base.Show();
            this.Refresh();
        }
    }
}
