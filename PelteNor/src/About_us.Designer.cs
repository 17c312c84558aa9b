using RalteVik.Properties;
namespace RalteVik
{
    partial class About_us
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region [ Windows Form Designer generated code ]

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About_us));
            this.about_us_panel = new System.Windows.Forms.Panel();
            this.download_completed = new System.Windows.Forms.Label();
            this.Download_status_label = new System.Windows.Forms.Label();
            this.completed = new System.Windows.Forms.PictureBox();
            this.inprogress = new System.Windows.Forms.PictureBox();
            this.report_an_issue_btn = new System.Windows.Forms.PictureBox();
            this.close_btn = new System.Windows.Forms.PictureBox();
            this.download_updated_version_btn = new System.Windows.Forms.PictureBox();
            this.about_us_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.completed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.inprogress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.report_an_issue_btn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.close_btn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.download_updated_version_btn)).BeginInit();
            this.SuspendLayout();
            // 
            // about_us_panel
            // 
            this.about_us_panel.Controls.Add(this.download_completed);
            this.about_us_panel.Controls.Add(this.Download_status_label);
            this.about_us_panel.Controls.Add(this.completed);
            this.about_us_panel.Controls.Add(this.inprogress);
            this.about_us_panel.Controls.Add(this.report_an_issue_btn);
            this.about_us_panel.Controls.Add(this.close_btn);
            this.about_us_panel.Controls.Add(this.download_updated_version_btn);
            this.about_us_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.about_us_panel.Location = new System.Drawing.Point(0, 0);
            this.about_us_panel.Name = "about_us_panel";
            this.about_us_panel.Size = new System.Drawing.Size(359, 348);
            this.about_us_panel.TabIndex = 0;
            // 
            // download_completed
            // 
            this.download_completed.AutoSize = true;
            this.download_completed.BackColor = System.Drawing.Color.Transparent;
            this.download_completed.Font = new System.Drawing.Font("Candara", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.download_completed.ForeColor = System.Drawing.Color.Gray;
            this.download_completed.Location = new System.Drawing.Point(71, 163);
            this.download_completed.Name = "download_completed";
            this.download_completed.Size = new System.Drawing.Size(121, 14);
            this.download_completed.TabIndex = 6;
            this.download_completed.Text = "Download Completed";
            // 
            // Download_status_label
            // 
            this.Download_status_label.AutoSize = true;
            this.Download_status_label.BackColor = System.Drawing.Color.Transparent;
            this.Download_status_label.Font = new System.Drawing.Font("Candara", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Download_status_label.ForeColor = System.Drawing.Color.Gray;
            this.Download_status_label.Location = new System.Drawing.Point(70, 163);
            this.Download_status_label.Name = "Download_status_label";
            this.Download_status_label.Size = new System.Drawing.Size(0, 14);
            this.Download_status_label.TabIndex = 5;
            // 
            // completed
            // 
            this.completed.BackColor = System.Drawing.Color.Transparent;
            this.completed.ErrorImage = null;
            this.completed.Image = global::RalteVik.Properties.Resources.completed;
            this.completed.InitialImage = null;
            this.completed.Location = new System.Drawing.Point(45, 159);
            this.completed.Name = "completed";
            this.completed.Size = new System.Drawing.Size(25, 24);
            this.completed.TabIndex = 4;
            this.completed.TabStop = false;
            this.completed.Visible = false;
            // 
            // inprogress
            // 
            this.inprogress.BackColor = System.Drawing.Color.Transparent;
            this.inprogress.ErrorImage = null;
            this.inprogress.Image = global::RalteVik.Properties.Resources.inprogress;
            this.inprogress.InitialImage = null;
            this.inprogress.Location = new System.Drawing.Point(44, 159);
            this.inprogress.Name = "inprogress";
            this.inprogress.Size = new System.Drawing.Size(24, 24);
            this.inprogress.TabIndex = 3;
            this.inprogress.TabStop = false;
            this.inprogress.Visible = false;
            // 
            // report_an_issue_btn
            // 
            this.report_an_issue_btn.BackColor = System.Drawing.Color.Transparent;
            this.report_an_issue_btn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.report_an_issue_btn.ErrorImage = null;
            this.report_an_issue_btn.InitialImage = null;
            this.report_an_issue_btn.Location = new System.Drawing.Point(21, 302);
            this.report_an_issue_btn.Name = "report_an_issue_btn";
            this.report_an_issue_btn.Size = new System.Drawing.Size(103, 24);
            this.report_an_issue_btn.TabIndex = 1;
            this.report_an_issue_btn.TabStop = false;
            this.report_an_issue_btn.Click += new System.EventHandler(this.report_an_issue_btn_Click);
            // 
            // close_btn
            // 
            this.close_btn.BackColor = System.Drawing.Color.Transparent;
            this.close_btn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.close_btn.ErrorImage = null;
            this.close_btn.InitialImage = null;
            this.close_btn.Location = new System.Drawing.Point(225, 302);
            this.close_btn.Name = "close_btn";
            this.close_btn.Size = new System.Drawing.Size(103, 24);
            this.close_btn.TabIndex = 0;
            this.close_btn.TabStop = false;
            this.close_btn.Click += new System.EventHandler(this.close_btn_Click);
            // 
            // download_updated_version_btn
            // 
            this.download_updated_version_btn.BackColor = System.Drawing.Color.Transparent;
            this.download_updated_version_btn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.download_updated_version_btn.ErrorImage = null;
            this.download_updated_version_btn.InitialImage = null;
            this.download_updated_version_btn.Location = new System.Drawing.Point(184, 134);
            this.download_updated_version_btn.Name = "download_updated_version_btn";
            this.download_updated_version_btn.Size = new System.Drawing.Size(144, 28);
            this.download_updated_version_btn.TabIndex = 2;
            this.download_updated_version_btn.TabStop = false;
            this.download_updated_version_btn.Visible = false;
            this.download_updated_version_btn.Click += new System.EventHandler(this.download_updated_version_btn_Click);
            // 
            // About_us
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(359, 348);
            this.Controls.Add(this.about_us_panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About_us";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About Us";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.About_us_FormClosing);
            this.Load += new System.EventHandler(this.About_us_Load);
            this.about_us_panel.ResumeLayout(false);
            this.about_us_panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.completed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.inprogress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.report_an_issue_btn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.close_btn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.download_updated_version_btn)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region [ Variable Declaration for Form Controls ]

        private System.Windows.Forms.Panel about_us_panel;
        private System.Windows.Forms.PictureBox close_btn;
        private System.Windows.Forms.PictureBox report_an_issue_btn;
        private System.Windows.Forms.PictureBox download_updated_version_btn;
        private System.Windows.Forms.PictureBox inprogress;
        private System.Windows.Forms.PictureBox completed;
        private System.Windows.Forms.Label Download_status_label;
        private System.Windows.Forms.Label download_completed;

        #endregion     
    }
}
