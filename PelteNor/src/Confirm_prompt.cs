/*
 * Modal Yes/No question. ShowPrompt sets the title from the company and product names, which
 * replaces the designer's Confirm, and shows the message. Each button closes the form with its
 * DialogResult; Enter answers Yes and Esc answers No.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalteVik
{
    /// <summary>
    /// Yes/No confirmation, in the style of Prompt_Messages; the answer is in DialogResult.
    /// </summary>
    public class Confirm_prompt : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label TextContent;
        private System.Windows.Forms.Button yes_btn;
        private System.Windows.Forms.Button no_btn;
        private System.Windows.Forms.PictureBox alerticon;

        public Confirm_prompt()
        {
            InitializeComponent();
        }

        public void ShowPrompt(string p_message, System.Windows.Forms.Form parent_form = null)
        {
            this.Text = ApplicationSettingInfo.Company + " " + ApplicationSettingInfo.Product;
            TextContent.Text = p_message;
            // Blocks until a button closes the form; when parent_form is null, the dialog has no
            // owner.
            this.ShowDialog(parent_form);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.TextContent = new System.Windows.Forms.Label();
            this.yes_btn = new System.Windows.Forms.Button();
            this.no_btn = new System.Windows.Forms.Button();
            this.alerticon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.alerticon)).BeginInit();
            this.SuspendLayout();
            // TextContent
            this.TextContent.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextContent.Location = new System.Drawing.Point(60, 20);
            this.TextContent.Name = "TextContent";
            this.TextContent.Size = new System.Drawing.Size(460, 45);
            this.TextContent.Text = "Message";
            this.TextContent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // yes_btn
            this.yes_btn.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.yes_btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.yes_btn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.yes_btn.Location = new System.Drawing.Point(180, 79);
            this.yes_btn.Name = "yes_btn";
            this.yes_btn.Size = new System.Drawing.Size(78, 23);
            this.yes_btn.TabIndex = 0;
            this.yes_btn.Text = "Yes";
            // no_btn
            this.no_btn.DialogResult = System.Windows.Forms.DialogResult.No;
            this.no_btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.no_btn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.no_btn.Location = new System.Drawing.Point(283, 79);
            this.no_btn.Name = "no_btn";
            this.no_btn.Size = new System.Drawing.Size(78, 23);
            this.no_btn.TabIndex = 1;
            this.no_btn.Text = "No";
            // alerticon
            this.alerticon.Image = global::RalteVik.Properties.Resources.AlertMessageInformation;
            this.alerticon.Location = new System.Drawing.Point(16, 24);
            this.alerticon.Name = "alerticon";
            this.alerticon.Size = new System.Drawing.Size(33, 33);
            this.alerticon.TabStop = false;
            // Confirm_prompt
            this.AcceptButton = this.yes_btn;
            this.CancelButton = this.no_btn;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::RalteVik.Properties.Resources.Message_backgroundimage;
            this.ClientSize = new System.Drawing.Size(541, 112);
            this.Controls.Add(this.TextContent);
            this.Controls.Add(this.yes_btn);
            this.Controls.Add(this.no_btn);
            this.Controls.Add(this.alerticon);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Confirm_prompt";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Confirm";
            ((System.ComponentModel.ISupportInitialize)(this.alerticon)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
