using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace SysApplicationUpdater
{
    public delegate void DownloadComplete(object sender, AsyncCompletedEventArgs e);
    public delegate void DownloadInProgress(object sender, DownloadProgressChangedEventArgs e);

    /// <summary>
    /// Reads the update manifest at the update link and downloads the newest installer. The manifest:
    /// &lt;Updates&gt;&lt;Product Name="..." Version="..." DemoInstaller="url" FullInstaller="url"/&gt;&lt;/Updates&gt;
    /// </summary>
    public class ApplicationUpdater
    {
        private readonly string m_strUpdateLink;
        private XElement m_objProduct;
        private WebClient m_objDownloader;

        /// <summary>
        /// Both events are raised from the WebClient handlers at the time each event occurs.
        /// Handlers added after DownloadingInstaller starts are still called.
        /// </summary>
        public event DownloadComplete eventDownloadComplete;
        public event DownloadInProgress eventDownloadInProgress;

        public ApplicationUpdater(string p_strUpdateLink)
        {
            m_strUpdateLink = p_strUpdateLink;
        }

        /// <summary>
        /// Reads the manifest; whether the server answered with an entry for the product.
        /// </summary>
        public bool Load(string p_strProduct)
        {
            try
            {
                using (WebClient objClient = new WebClient())
                {
                    XDocument objManifest = XDocument.Parse(objClient.DownloadString(m_strUpdateLink));
                    // The product name match is case-insensitive, and the first matching entry
                    // wins.
                    m_objProduct = objManifest.Root.Elements("Product").FirstOrDefault(p => string.Equals((string)p.Attribute("Name"), p_strProduct, StringComparison.OrdinalIgnoreCase));
                }
            }
            catch (Exception)
            {
                // Network, parse and missing-root failures all count as no entry.
                m_objProduct = null;
            }
            return m_objProduct != null;
        }

        public string RetrieveUpdatedVersion()
        {
            // Returns null before a successful Load, or when the entry has no Version attribute.
            return m_objProduct == null ? null : (string)m_objProduct.Attribute("Version");
        }

        public string RetrieveUpdatedInstallerLink(bool p_blIsDemo)
        {
            return m_objProduct == null ? null : (string)m_objProduct.Attribute(p_blIsDemo ? "DemoInstaller" : "FullInstaller");
        }

        /// <summary>
        /// Starts downloading the installer into the folder; returns the file it is written to.
        /// </summary>
        public string DownloadingInstaller(string p_strLink, string p_strTempPath)
        {
            Directory.CreateDirectory(p_strTempPath);
            string strInstallerPath = Path.Combine(p_strTempPath, Path.GetFileName(new Uri(p_strLink).LocalPath));
            // Replaces the downloader from any earlier call.
            if (m_objDownloader != null)
                m_objDownloader.Dispose();
            m_objDownloader = new WebClient();
            m_objDownloader.DownloadProgressChanged += (sender, e) => { if (eventDownloadInProgress != null) eventDownloadInProgress(sender, e); };
            m_objDownloader.DownloadFileCompleted += (sender, e) => { if (eventDownloadComplete != null) eventDownloadComplete(sender, e); };
            // Returns the destination path immediately. The file is complete only once
            // eventDownloadComplete reports no error and no cancellation.
            m_objDownloader.DownloadFileAsync(new Uri(p_strLink), strInstallerPath);
            return strInstallerPath;
        }

        public void StopDownload()
        {
            if (m_objDownloader != null)
                m_objDownloader.CancelAsync();
        }

        /// <summary>
        /// Runs the downloaded installer, which replaces the installed version, and ends the program.
        /// Off Windows the installer is a script: the shell runs it, as it has no execute permission once downloaded.
        /// </summary>
        public void ApplyUpdatesAndUninstallOldVersion(string p_strInstallerPath, string p_strArguments)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start(new ProcessStartInfo("/bin/sh", "\"" + p_strInstallerPath + "\" " + p_strArguments) { UseShellExecute = false });
            else
                Process.Start(new ProcessStartInfo(p_strInstallerPath, p_strArguments ?? string.Empty) { UseShellExecute = false });
            // The process exits without waiting for the installer.
            Environment.Exit(0);
        }
    }
}
