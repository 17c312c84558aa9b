/*
 * Shows files in a three-column grid (name, full path, size in KB) as a worker reports them, then
 * shows a total and enables OK. Every public method passes its work to OnUIThread. That uses the
 * blocking Control.Invoke, so a flag set inside the delegate is final when the method returns. On
 * showing, the dialog disables OK and runs a marquee bar; ProcessCompleted hides the bar and
 * enables OK again. Exceptions are logged and swallowed, including those thrown inside the
 * delegate, which Invoke rethrows to the caller, so callers just see false or nothing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Logger;

namespace RalteVik
{
    /// <summary>
    /// Lists the files being added while Main_UI searches them on a worker thread; its methods may be called from any thread.
    /// </summary>
    public class Update_prompt : Form
    {
        private const string CLASS_NAME = "Update_prompt";
        private ExceptionLogger m_LogObj;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label status_label;
        private System.Windows.Forms.ProgressBar wait_progressbar;
        private System.Windows.Forms.DataGridView files_grid;
        private System.Windows.Forms.Button ok_btn;

        public Update_prompt(ExceptionLogger p_LogObj)
        {
            m_LogObj = p_LogObj;
            InitializeComponent();
        }

        /// <summary>
        /// Runs the action on the dialog's thread.
        /// </summary>
        private void OnUIThread(MethodInvoker p_action)
        {
            // InvokeRequired is false on the dialog's own thread, and also before its handle
            // exists; in that case the action runs directly on the calling thread.
            if (this.InvokeRequired)
                this.Invoke(p_action);
            else
                p_action();
        }

        /// <summary>
        /// Adds a row for the file; whether it was added.
        /// </summary>
        public bool ShowDataonGrid(string p_filePath)
        {
            bool added = false;
            try
            {
                OnUIThread(delegate()
                {
                    // Whole kilobytes by integer division: 2,500 bytes gives 2, and anything under
                    // 1,024 gives 0. A path that no longer exists also shows 0 instead of failing.
                    long size = File.Exists(p_filePath) ? new FileInfo(p_filePath).Length / 1024 : 0;
                    files_grid.Rows.Add(Path.GetFileName(p_filePath), p_filePath, size);
                    // AllowUserToAddRows is false, so Rows.Count has no placeholder row and equals
                    // the number of files added.
                    status_label.Text = "Adding file(s) : " + files_grid.Rows.Count;
                    // Reached only when Rows.Add succeeded. A failure propagates out of Invoke to
                    // the catch, leaving added false.
                    added = true;
                });
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ShowDataonGrid", ex);
            }
            return added;
        }

        public void ShowWaitProgressBar(bool p_show)
        {
            try
            {
                OnUIThread(delegate() { wait_progressbar.Visible = p_show; });
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ShowWaitProgressBar", ex);
            }
        }

        /// <summary>
        /// Ends the search: the dialog stays open on the list of files when there is one; false when there is none, so it can be closed.
        /// </summary>
        public bool ProcessCompleted()
        {
            bool hasFiles = false;
            try
            {
                OnUIThread(delegate()
                {
                    wait_progressbar.Visible = false;
                    // Read on the UI thread; the captured flag is returned once Invoke has
                    // completed.
                    hasFiles = files_grid.Rows.Count > 0;
                    status_label.Text = "Total File(s) : " + files_grid.Rows.Count;
                    ok_btn.Enabled = true;
                });
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ProcessCompleted", ex);
            }
            return hasFiles;
        }

        public void ClearGrid()
        {
            try
            {
                OnUIThread(delegate() { files_grid.Rows.Clear(); });
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ClearGrid", ex);
            }
        }

        /// <summary>
        /// Wired to Shown in InitializeComponent. Keeps OK disabled, and the dialog open, until
        /// ProcessCompleted enables it; ok_btn closes the dialog with DialogResult.OK.
        /// </summary>
        private void Update_prompt_Shown(object sender, EventArgs e)
        {
            ok_btn.Enabled = false;
            wait_progressbar.Visible = true;
            status_label.Text = "Loading, Please Wait ...";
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
            this.status_label = new System.Windows.Forms.Label();
            this.wait_progressbar = new System.Windows.Forms.ProgressBar();
            this.files_grid = new System.Windows.Forms.DataGridView();
            this.ok_btn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.files_grid)).BeginInit();
            this.SuspendLayout();
            // status_label
            this.status_label.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.status_label.Location = new System.Drawing.Point(12, 12);
            this.status_label.Name = "status_label";
            this.status_label.Size = new System.Drawing.Size(300, 20);
            // wait_progressbar
            this.wait_progressbar.Location = new System.Drawing.Point(330, 12);
            this.wait_progressbar.Name = "wait_progressbar";
            this.wait_progressbar.Size = new System.Drawing.Size(238, 18);
            this.wait_progressbar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // files_grid
            this.files_grid.AllowUserToAddRows = false;
            this.files_grid.AllowUserToDeleteRows = false;
            this.files_grid.ReadOnly = true;
            this.files_grid.RowHeadersVisible = false;
            this.files_grid.BackgroundColor = System.Drawing.Color.White;
            this.files_grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.files_grid.Columns.Add("FileName", "File Name");
            this.files_grid.Columns.Add("FilePath", "File Path");
            this.files_grid.Columns.Add("Size", "Size (KB)");
            this.files_grid.Location = new System.Drawing.Point(12, 40);
            this.files_grid.Name = "files_grid";
            this.files_grid.Size = new System.Drawing.Size(556, 230);
            // ok_btn
            this.ok_btn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok_btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ok_btn.Location = new System.Drawing.Point(490, 280);
            this.ok_btn.Name = "ok_btn";
            this.ok_btn.Size = new System.Drawing.Size(78, 23);
            this.ok_btn.Text = "OK";
            // Update_prompt
            this.AcceptButton = this.ok_btn;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(580, 314);
            this.Controls.Add(this.status_label);
            this.Controls.Add(this.wait_progressbar);
            this.Controls.Add(this.files_grid);
            this.Controls.Add(this.ok_btn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Update_prompt";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add File(s)";
            this.Shown += new System.EventHandler(this.Update_prompt_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.files_grid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
