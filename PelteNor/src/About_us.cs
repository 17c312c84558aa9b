/*
 * Checks for a newer release of the application, downloads its installer on request, and offers to
 * install it when the window closes. About_us_Load creates the ApplicationUpdater, attaches its
 * progress and completion handlers, and shows the download button when the remote version differs
 * from the current one. The button click stores the installer path that DownloadingInstaller
 * returns. The progress and completion handlers change which icons and labels are visible, running
 * on the UI thread. About_us_FormClosing reads the stored path and the visibility of those labels
 * to decide between prompting to install, deleting the file, stopping the download or cancelling
 * the close.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Net;
using System.IO;
using System.Diagnostics;
using SysApplicationUpdater;
using Logger;
using RalteVik.Properties;
using RalteVik.Models;

namespace RalteVik
{
    public partial class About_us : Form
    {
        #region [variable declaration]

        /// <summary>
        /// Passed as the class name to each LogError call in this class.
        /// </summary>
        private const string CLASS_NAME = "About_us";
        /// <summary>
        /// Logger supplied by the caller; it is used only inside catch blocks.
        /// </summary>
        private ExceptionLogger m_LogObj;
        /// <summary>
        /// Stays empty until the download click receives a path back; FormClosing treats an empty
        /// path as "nothing was downloaded".
        /// </summary>
        string downloaded_installer_file_path = string.Empty;
        /// <summary>
        /// Created in About_us_Load; the download button that leads to its other uses starts hidden
        /// and is only shown by Load.
        /// </summary>
        ApplicationUpdater m_appsUpdate = null;
        bool download_success;

        #endregion

        #region [Constructor]

        public About_us(ExceptionLogger p_LogObj)
        {
            InitializeComponent();
            // These controls start hidden: Load can reveal the download button, and the download
            // click reveals the status label.
            download_updated_version_btn.Visible = false;
            Download_status_label.Visible = false;
            download_completed.Visible = false;
            // Every branch of About_us_Load assigns one of two background images, so the panel
            // never keeps this null after loading.
            this.about_us_panel.BackgroundImage = null;
            m_LogObj = p_LogObj;
        }

        #endregion

        #region [ About_us_Load ]

        private void About_us_Load(object sender, EventArgs e)
        {
            m_appsUpdate = new ApplicationUpdater(ApplicationSettingInfo.UpdateLink);

            // The result decides whether the update path runs at all; when it is false, no
            // handlers are attached and the up-to-date background is shown.
            bool inet_avail = m_appsUpdate.Load(ApplicationSettingInfo.Product);
            if (inet_avail)
            {
                // Handlers are attached only here, on the only path where the download button can
                // become visible.
                m_appsUpdate.eventDownloadComplete += new DownloadComplete(m_appsUpdate_eventDownloadComplete);
                m_appsUpdate.eventDownloadInProgress += new DownloadInProgress(m_appsUpdate_eventDownloadInProgress);

                string upgradedVersion;
                upgradedVersion = m_appsUpdate.RetrieveUpdatedVersion();
                string oldVersion = ApplicationSettingInfo.Version;
                // Any difference between the two strings counts as an update, so no ordering is
                // used: "1.2" against "1.10" also shows the button.
                if (oldVersion != upgradedVersion)
                {
                    download_updated_version_btn.Visible = true;
                    this.about_us_panel.BackgroundImage = Resources.About_us_old_version;
                }
                else
                {
                    this.about_us_panel.BackgroundImage = Resources.About_us_updated_version;
                }
            }
            else
            {
                this.about_us_panel.BackgroundImage = Resources.About_us_updated_version;
            }
        }

        #endregion

        #region [ m_appsUpdate_eventDownloadInProgress ]

        /// <summary>
        /// May be raised off the UI thread, so InvokeRequired sends the same control changes
        /// through Invoke; every progress event repeats them.
        /// </summary>
        private void m_appsUpdate_eventDownloadInProgress(object sender, DownloadProgressChangedEventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    MethodInvoker mi = delegate()
                    {
                        download_updated_version_btn.BackgroundImage = Resources.Blank_image;
                        // Disabling the button stops a second download from being started while
                        // this one runs.
                        download_updated_version_btn.Enabled = false;
                        download_updated_version_btn.BackColor = System.Drawing.Color.White;
                        // Moves the button behind the other panel controls, so the in-progress
                        // icon at nearly the same spot is drawn above it.
                        download_updated_version_btn.SendToBack();
                        inprogress.Visible = true;
                        System.Windows.Forms.Application.DoEvents();
                        // This label was made visible by the download click, and FormClosing uses
                        // its visibility as the sign that a download is running.
                        Download_status_label.Text = "Download InProgress...";
                    };

                    this.Invoke(mi);
                }
                else
                {
                    download_updated_version_btn.BackgroundImage = Resources.Blank_image;
                    download_updated_version_btn.Enabled = false;
                    download_updated_version_btn.BackColor = System.Drawing.Color.White;
                    download_updated_version_btn.SendToBack();
                    inprogress.Visible = true;
                    System.Windows.Forms.Application.DoEvents();
                    Download_status_label.Text = "Download InProgress...";
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "m_appsUpdate_eventDownloadInProgress", ex);
            }
        }

        #endregion

        #region [ m_appsUpdate_eventDownloadComplete ]
        
        /// <summary>
        /// Marks success only when the download had no error and was not cancelled; the completed
        /// icon and label follow that flag.
        /// </summary>
        private void m_appsUpdate_eventDownloadComplete(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    MethodInvoker mi = delegate()
                    {
                        Download_status_label.Visible = false;
                        // A cancelled or failed download leaves this hidden, so FormClosing later
                        // skips the install prompt.
                        download_completed.Visible = e.Error == null && !e.Cancelled;
                        inprogress.Visible = false;
                        completed.Visible = download_completed.Visible;
                        System.Windows.Forms.Application.DoEvents();
                    };

                    this.Invoke(mi);
                }
                else
                {
                    Download_status_label.Visible = false;
                    download_completed.Visible = e.Error == null && !e.Cancelled;
                    inprogress.Visible = false;
                    completed.Visible = download_completed.Visible;
                    // Closing here raises About_us_FormClosing, which sees the stored path and the
                    // visible completed label and asks whether to install.
                    this.Close();
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "m_appsUpdate_eventDownloadComplete", ex);
            }
        }

        #endregion

        #region [ close_btn_Click ]

        /// <summary>
        /// Closing runs About_us_FormClosing, which may prompt or cancel the close.
        /// </summary>
        private void close_btn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region [ report_an_issue_btn_Click ]

        private void report_an_issue_btn_Click(object sender, EventArgs e)
        {
            try
            {
                Process processObj = new Process();
                processObj.StartInfo.FileName = "iexplore";
                processObj.StartInfo.Arguments = ApplicationSettingInfo.ReportIssueLink;
                // StartInfo is filled in first, but the process is started only when the link is
                // non-empty.
                if (!string.IsNullOrEmpty(ApplicationSettingInfo.ReportIssueLink))
                {
                    processObj.Start();
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "report_an_issue_btn_Click", ex);
            }
        }

        #endregion

        #region [ download_updated_version_btn_Click ]

        private void download_updated_version_btn_Click(object sender, EventArgs e)
        {
            string downloadInstallerFileLink = null;
            // The demo flag selects which installer link is requested.
            downloadInstallerFileLink = m_appsUpdate.RetrieveUpdatedInstallerLink(Common.IsDemoVersion);
            Download_status_label.Visible = true;

            // When no link comes back, the status label stays visible with an empty path, so
            // closing goes to the "update is ongoing" prompt.
            if (!string.IsNullOrEmpty(downloadInstallerFileLink))
                downloaded_installer_file_path = m_appsUpdate.DownloadingInstaller(downloadInstallerFileLink, ApplicationSettingInfo.TempPathForDownloadUpdate);
        }

        #endregion

        #region [ About_us_FormClosing ]

        private void About_us_FormClosing(object sender, FormClosingEventArgs e)
        {
            Confirm_prompt confirm_prompt = null;
            // Needs both a returned installer path and a successful completion from the completion
            // handler.
            if (!string.IsNullOrEmpty(downloaded_installer_file_path) && download_completed.Visible)
            {
                //Application closing triggered by this Form close event.
                confirm_prompt = new Confirm_prompt();
                // Shown with this form as owner; DialogResult is read after the call returns.
                confirm_prompt.ShowPrompt("Do you want to install updates ? If YES Application will get closed for update.", this);
                if (confirm_prompt.DialogResult == DialogResult.Yes)
                {
                    //Install and replace old version
                    m_appsUpdate.ApplyUpdatesAndUninstallOldVersion(downloaded_installer_file_path, null);
                }
                else
                {
                    try
                    {
                        // Errors here are ignored so that the form still closes when the declined
                        // installer cannot be deleted.
                        if (File.Exists(downloaded_installer_file_path))
                            File.Delete(downloaded_installer_file_path);
                    }
                    catch (Exception)
                    {
                        //Ignore
                    }
                }
            }
            else if (Download_status_label.Visible)
            {
                //This condition will get occur if downloaded is running on background and user tries to close the About us form.

                confirm_prompt = new Confirm_prompt();
                confirm_prompt.ShowPrompt("Do you want to close the about us window, as application update is ongoing ?", this);
                // No or Cancel keeps the form open; any other result except Yes lets it close
                // without stopping the download.
                if (confirm_prompt.DialogResult == DialogResult.No || confirm_prompt.DialogResult == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
                else if (confirm_prompt.DialogResult == DialogResult.Yes)
                {
                    //Stop the download in background.
                    m_appsUpdate.StopDownload();
                    try
                    {
                        // File.Exists is false for an empty path, so nothing is deleted when no
                        // installer path was returned.
                        if (File.Exists(downloaded_installer_file_path))
                            File.Delete(downloaded_installer_file_path);
                    }
                    catch (Exception)
                    {
                        //Ignore
                    }
                }
            }
        }
        #endregion
    }
}
