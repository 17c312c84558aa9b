/*
 * Modal form that asks for a folder path. Browse fills the text box from a folder picker, and OK
 * closes the form with DialogResult.OK. Callers in the assembly read the path from
 * txt_LotusNotesPath after the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalteVik
{
    /// <summary>
    /// Asks for the Lotus Notes program folder (NSF product).
    /// </summary>
    public class LotusNotesPath : Form
    {
        /// <summary>
        /// The text can also be typed by hand, so it may hold any string, not just a folder picked
        /// with Browse.
        /// </summary>
        internal System.Windows.Forms.TextBox txt_LotusNotesPath;
        private System.Windows.Forms.Button browse_btn;
        private System.Windows.Forms.Button ok_btn;

        public LotusNotesPath()
        {
            this.txt_LotusNotesPath = new System.Windows.Forms.TextBox { Location = new Point(12, 36), Size = new Size(330, 20) };
            this.browse_btn = new System.Windows.Forms.Button { Text = "Browse", Location = new Point(350, 34), Size = new Size(75, 23) };
            // Because this button has a DialogResult, a click closes a modal form and ShowDialog
            // returns OK. AcceptButton gives Enter the same effect.
            this.ok_btn = new System.Windows.Forms.Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(350, 70), Size = new Size(75, 23) };
            this.browse_btn.Click += new EventHandler(browse_btn_Click);
            this.Controls.Add(new Label { Text = "Lotus Notes folder:", Location = new Point(12, 12), AutoSize = true });
            this.Controls.Add(this.txt_LotusNotesPath);
            this.Controls.Add(this.browse_btn);
            this.Controls.Add(this.ok_btn);
            this.AcceptButton = this.ok_btn;
            this.ClientSize = new Size(437, 105);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Lotus Notes Path";
        }

        private void browse_btn_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folder = new FolderBrowserDialog();
            // The text changes only when the picker returns OK; cancelling keeps what was already
            // in the box.
            if (folder.ShowDialog(this) == DialogResult.OK)
                txt_LotusNotesPath.Text = folder.SelectedPath;
            folder.Dispose();
        }
    }
}
