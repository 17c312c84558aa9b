/*
 * Shows a fixed-size modal message box with an information icon and an OK button that closes it;
 * ShowPrompt fills in the text and title, then blocks in ShowDialog until the user closes the box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RalteVik
{
    public class Prompt_Messages : Form
    {
        private string product_name = String.Empty;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label TextContent;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.PictureBox alerticon;
        private System.Windows.Forms.Panel base_panel;
        private System.Windows.Forms.Panel icon_panel;
        private System.Windows.Forms.Panel panel1;

        public Prompt_Messages(string p_product_name = null)
        {
            product_name = p_product_name;
            InitializeComponent();
        }

        /// <summary>
        /// Messages under 35 characters, such as REPORT_SUCCESS, move the text panel from x 100 to
        /// 155 and the icon panel from 44 to 100. Clearing product_name after the dialog closes
        /// means a second call on the same instance falls back to the ApplicationSettingInfo title.
        /// </summary>
        public void ShowPrompt(string p_message, System.Windows.Forms.Form parent_form = null)
        {
            this.Text = ApplicationSettingInfo.Company + " " + ApplicationSettingInfo.Product;
            TextContent.Text = p_message;
            if (TextContent.Text.Length < 35)
            {
                panel1.Location = new System.Drawing.Point(155, 23);
                icon_panel.Location = new System.Drawing.Point(100, 18);
            }

            if (!String.IsNullOrEmpty(product_name))
                this.Text = product_name;

            this.ShowDialog(parent_form);
            product_name = null;
        }



        private void button1_Click(object sender, EventArgs e)
        {
            Close();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Prompt_Messages));
            this.TextContent = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.alerticon = new System.Windows.Forms.PictureBox();
            this.base_panel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.icon_panel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.alerticon)).BeginInit();
            this.base_panel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.icon_panel.SuspendLayout();
            this.SuspendLayout();
            // TextContent
            this.TextContent.AutoSize = true;
            this.TextContent.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextContent.Location = new System.Drawing.Point(6, 15);
            this.TextContent.Name = "TextContent";
            this.TextContent.Size = new System.Drawing.Size(64, 14);
            this.TextContent.TabIndex = 0;
            this.TextContent.Text = "Message";
            this.TextContent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // button1
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(219, 79);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(78, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // alerticon
            this.alerticon.ErrorImage = null;
            this.alerticon.Image = global::RalteVik.Properties.Resources.AlertMessageInformation;
            this.alerticon.InitialImage = null;
            this.alerticon.Location = new System.Drawing.Point(12, 12);
            this.alerticon.Name = "alerticon";
            this.alerticon.Size = new System.Drawing.Size(33, 33);
            this.alerticon.TabIndex = 2;
            this.alerticon.TabStop = false;
            // base_panel
            this.base_panel.Controls.Add(this.panel1);
            this.base_panel.Controls.Add(this.icon_panel);
            this.base_panel.Controls.Add(this.button1);
            this.base_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.base_panel.Location = new System.Drawing.Point(0, 0);
            this.base_panel.Name = "base_panel";
            this.base_panel.Size = new System.Drawing.Size(541, 112);
            this.base_panel.TabIndex = 3;
            // panel1
            this.panel1.Controls.Add(this.TextContent);
            this.panel1.Location = new System.Drawing.Point(100, 23);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(403, 45);
            this.panel1.TabIndex = 4;
            // icon_panel
            this.icon_panel.Controls.Add(this.alerticon);
            this.icon_panel.Location = new System.Drawing.Point(44, 19);
            this.icon_panel.Name = "icon_panel";
            this.icon_panel.Size = new System.Drawing.Size(55, 58);
            this.icon_panel.TabIndex = 3;
            // Prompt_Messages
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::RalteVik.Properties.Resources.Message_backgroundimage;
            this.ClientSize = new System.Drawing.Size(541, 112);
            this.Controls.Add(this.base_panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Prompt_Messages";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Message";
            ((System.ComponentModel.ISupportInitialize)(this.alerticon)).EndInit();
            this.base_panel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.icon_panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
