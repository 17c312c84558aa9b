/*
 * Hosts the main screen of a mail-file conversion wizard and drives the whole job from settings to
 * export. The constructor reads the app settings, sets the Reader, Writer, file-dialog filters and
 * report type from the configured product name, and builds the list of accepted extensions. Files
 * come from the file dialog, the folder dialog or a drag-and-drop, and are checked and collected
 * by a worker thread while the Update_prompt dialog is shown. Convert_Box_Click asks for a
 * destination, then runs ExportProgress on a BackgroundWorker that waits for the progress dialog
 * to appear. The file lists are emptied when an export finishes or its dialog closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Resources;
using System.Reflection;
using System.ComponentModel;
using System.Collections;

using log4net;
using SysFramework.Tools.SysPrerequesite;
using RalteVik.Properties;
using RalteVik.Models;
using Logger;
using SysFramework.Tools;
using log4net.Config;

namespace RalteVik
{
    public partial class Main_UI : UserControl
    {
        /// <summary>
        /// Class name passed to every LogError call so log entries show where they came from.
        /// </summary>
        private const string CLASS_NAME = "Main_UI";

        #region Class Level variables
        /// <summary>
        /// Static logger shared by all instances; set in the constructor from the common structure
        /// and used by every catch block, so no method that logs may run before the constructor has
        /// assigned it.
        /// </summary>
        private static ExceptionLogger m_LogObj = null;


        /// <summary>
        /// Shared common-structure instance from GetInstance; it is only used here to obtain the
        /// logger.
        /// </summary>
        private CyvaVexComponentCommonStructure m_objCommonStruct = null;
        /// <summary>
        /// Modal dialog that lists the files being added; its Shown event starts ProcessUpdate, so
        /// each time it is shown a new scan of the current batch begins.
        /// </summary>
        private Update_prompt m_update_prompt = null;
        /// <summary>
        /// Source paths queued for conversion and handed to ExportProgress. In non-SingleTier modes
        /// it holds single files found on disk; in SingleTier mode it holds both single files and
        /// whole folder paths.
        /// </summary>
        private List<string> m_list_of_files = null;
        /// <summary>
        /// Used only in SingleTier mode: every matching file counted so far, including files found
        /// inside queued folders, which drives the displayed total and
        /// ExportProgress.TotalFilesCount.
        /// </summary>
        private List<string> m_email_files = null;
        /// <summary>
        /// The batch now being loaded. It is filled by a dialog or by Start_Processing_Files and
        /// read by ProcessUpdate on another thread.
        /// </summary>
        private string[] files = null;
        /// <summary>
        /// Open-file dialog filter and title for the source format, set by SettingThemes from the
        /// product name; they stay null if the product matches no case.
        /// </summary>
        private string RFilters = null;
        private string RFilter_Name = null;
        /// <summary>
        /// Save filter and title for the target format, passed to DestinationForm when the writer
        /// is PST.
        /// </summary>
        private string WFilters = null;
        private string WFilter_Name = null;
        /// <summary>
        /// Source and target formats chosen in SettingThemes; they stay UNKNOWN for an unrecognised
        /// product and are passed to ExportProgress as an object array.
        /// </summary>
        private Readers Reader = Readers.UNKNOWN;
        private Writers Writer = Writers.UNKNOWN;
        /// <summary>
        /// The export dialog for the running conversion; null between conversions, and reset to
        /// null when its form closes.
        /// </summary>
        private ExportProgress process = null;
        /// <summary>
        /// The form that hosts this control, used for its title text, for Close on Exit, and for
        /// the closing confirmation.
        /// </summary>
        private Form ParentForm = null;
        private DestinationForm destinationForm = null;
        /// <summary>
        /// Starts unsignalled; process_Shown sets it and bg_DoWork waits on it, so exporting begins
        /// only after the progress dialog is on screen. bg_DoWork resets it after each run.
        /// </summary>
        private ManualResetEvent eventProcessDialogShown = new ManualResetEvent(false);
        /// <summary>
        /// Hand-off between the two drag-drop threads: Start_Processing_Files stores the dropped
        /// paths and sets it, while LoadingFilesDetails(null) waits on it and then resets it.
        /// </summary>
        private ManualResetEvent waitForFiles = new ManualResetEvent(false);
        /// <summary>
        /// Balloon tooltip on the count label; ShowTotalCount disposes it and replaces it each time
        /// it refreshes the count.
        /// </summary>
        private ToolTip m_tltip = null;
        /// <summary>
        /// Path of Prerequsite.txt next to the executing assembly, set in SettingThemes; for the
        /// NSF product its absence triggers the path prompt.
        /// </summary>
        private string PrerequisiteFile = string.Empty;
#endregion
        /// <summary>
        /// Setup order matters here: controls must exist before ParentForm is used, the logger must
        /// be set before ReadConfigFile can log, and the settings must be read before SettingThemes
        /// uses them.
        /// </summary>
        public Main_UI(Form p_parentform)
        {
            // Configures log4net from the application config before anything else logs.
            Logger();
            // Hard-coded to demo mode, so SettingThemes always takes the Demo Version title and
            // shows the Buy menu item.
            Common.IsDemoVersion = true;
            // Initialize Controls first
            InitializeComponent();
            // Set RunTime properties
            this.ParentForm = p_parentform;
           
          
            //To Hide it
            checkPrerequisiteToolStripMenuItem.Visible = false;
            // Every close of the host form goes through the confirmation handler, including the
            // one raised by the Exit menu item.
            p_parentform.FormClosing += new FormClosingEventHandler(p_parentform_FormClosing);
           
            // The shared logger is fetched here; ReadConfigFile and LogMachineDetails both write
            // through it.
            m_objCommonStruct = CyvaVexComponentCommonStructure.GetInstance();
            // Assigns the static logger, so later catch blocks in every instance log through this
            // object.
            m_LogObj = m_objCommonStruct.GetLoggerInstance();

            // Fills ApplicationSettingInfo; the product name it reads decides the Reader chosen in
            // SettingThemes.
            ReadConfigFile();
            // Writes the machine details and a product banner using the Company, Product and
            // Version values just read.
            LogMachineDetails();
            // Must run after ReadConfigFile because it switches on ApplicationSettingInfo.Product
            // and sets the title from Company, Product and Version.
            SettingThemes();

            //To show Pre requisite menu item
            if (Reader == Readers.NSF)
            {
                // The prerequisite menu item stays hidden unless SettingThemes picked the NSF
                // reader, so this test must follow that call.
                checkPrerequisiteToolStripMenuItem.Visible = true;
            }

            // Lets files be dropped on the control; EnableOrDisableUI switches this off while a
            // dropped batch loads.
            this.AllowDrop = true;
            // Both lists start empty, so Convert_Box_Click shows its "select files" prompt until
            // something is added.
            m_list_of_files = new List<string>();
            m_email_files = new List<string>();
            // One Update_prompt instance is reused for every batch; its Shown handler starts the
            // background scan of the files field.
            m_update_prompt = new Update_prompt(m_LogObj);
            // Subscribing here means each ShowDialog of the prompt starts a fresh ProcessUpdate
            // thread.
            m_update_prompt.Shown += new EventHandler(m_update_prompt_Shown);
            m_update_prompt.BringToFront();

            // The tooltip is created once here and later replaced by ShowTotalCount.
            if (m_tltip == null)
                m_tltip = new ToolTip();
            
        }
        /// <summary>
        /// Reads the log4net settings from the application configuration through XmlConfigurator.
        /// </summary>
        private void Logger()
        {
            // Gets a logger with an empty name before configuring, so the catch has a logger to
            // report a configuration failure to.
            ILog log = null;
            try
            {
                log = LogManager.GetLogger("");
                XmlConfigurator.Configure();
            }
            catch (Exception e)
            {
                 log.Error("Logger", e);
            }
        }
        /// <summary>
        /// Turns the configured product name into a format setup: themes, window title,
        /// prerequisite file path, the Reader/Writer pair, dialog filters, report type and the list
        /// of accepted extensions.
        /// </summary>
        private void SettingThemes()
        {
            // Any failure in the outer body is logged and leaves the fields not yet set at their
            // defaults, such as UNKNOWN formats and null filters.
            try
            {
                //To Setup title strip and theme to main form
                if (!string.IsNullOrEmpty(ApplicationSettingInfo.Product))
                {
                    // Spaces are removed and the name lowercased before matching, so a configured
                    // "MBOX To PST Wizard" becomes "mboxtopstwizard" and matches the first case.
                    string product = ApplicationSettingInfo.Product.ToString().Replace(" ", "").ToLower();
                    // The inner try keeps a theme or title failure from stopping the format
                    // selection below; such a failure is only logged.
                    try
                    {
                        //To set up the Themes according to Product
                        MainPanel.BackgroundImage = Resources.Main_Image;
                        // Images for the two items of the file/folder drop-down.
                        Select_Files_Dropdown_box_Clicked_panel_files.BackgroundImage = Resources.Select_Files;
                        // Both items start hidden in the designer and become visible only when the
                        // drop-down arrow is clicked.
                        Select_Files_Dropdown_box_Clicked_panel_folder.BackgroundImage = Resources.Select_Folder;
                        // Picks the title suffix and whether the Buy item shows; the constructor
                        // sets IsDemoVersion to true before this runs.
                        if (Common.IsDemoVersion)
                        {
                            // Example: Company "Acme", Product "MBOX to PST Wizard" and Version
                            // "2.1" give the title "Acme MBOX to PST Wizard v2.1 ( Demo Version
                            // )".
                            this.ParentForm.Text = ApplicationSettingInfo.Company + " " + ApplicationSettingInfo.Product + " v" + ApplicationSettingInfo.Version + " ( Demo Version )";
                            buymenuitem.Visible = true;
                        }
                        else
                        {
							this.ParentForm.Text = ApplicationSettingInfo.Company + " " + ApplicationSettingInfo.Product + " v" + ApplicationSettingInfo.Version + " ( Full Version )";
                            buymenuitem.Visible = false;
                        }
                        // Trailing backslashes are trimmed before one is added, so the path always
                        // has exactly one separator before the file name.
                        this.PrerequisiteFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).TrimEnd('\\') + "\\Prerequsite.txt";
                        

                    }
                    catch (Exception e)
                    {
                        // Logs a fixed message without the exception details.
                        m_LogObj.LogError(CLASS_NAME, "SettingThemes", "Problem in Setting themes");
                    }
                    // Strips "system32" from the DLL path, e.g. "C:\Windows\system32" becomes
                    // "C:\Windows\" and then "C:\Windows". Replace removes every occurrence of the
                    // text, not only the trailing one.
                    if (Common.DynamicDllPath.EndsWith("system32"))
                    {
                        Common.DynamicDllPath = Common.DynamicDllPath.Replace("system32", "").TrimEnd('\\');
                    }
                    // Each case fixes the Reader, the Writer, both dialog filter pairs and the
                    // report type. An unmatched name leaves all of them at their defaults.
                    switch (product)
                    {
                        
                        // The MBOX reader also changes how empty entries are treated in
                        // ReadAllExtensionFromConfig, which runs below once Reader is set.
                        case "mboxtopstwizard":
                            RFilters = Resources.MBOX_Reader_Filters;
                            RFilter_Name = Resources.MBOX_Reader_Filter_Name;
                            WFilters = Resources.PSTWriter_Filters;
                            WFilter_Name = Resources.PSTWriter_Filter_Name;
                            Reader = Readers.MBOX;
                            Writer = Writers.PST;
                            // The report type chosen in each case decides how ProcessUpdate queues
                            // folders and whether Convert_Box_Click counts single email files.
                            ApplicationSettingInfo.ReportTypeInfo = ReportType.DualTierInfo;
                            break;

                        // EML and MSG use SingleTier, so dropped folders are queued whole and
                        // their files are counted into m_email_files.
                        case "emltopstwizard":
                            RFilters = Resources.EML_Reader_Filters;
                            RFilter_Name = Resources.EML_Reader_Filter_Name;
                            WFilters = Resources.PSTWriter_Filters;
                            WFilter_Name = Resources.PSTWriter_Filter_Name;
                            Reader = Readers.EML;
                            Writer = Writers.PST;
                            ApplicationSettingInfo.ReportTypeInfo = ReportType.SingleTier;
                            break;

                        case "msgtopstwizard":
                            RFilters = Resources.MSG_Reader_Filters;
                            RFilter_Name = Resources.MSG_Reader_Filter_Name;
                            WFilters = Resources.PSTWriter_Filters;
                            WFilter_Name = Resources.PSTWriter_Filter_Name;
                            Reader = Readers.MSG;
                            Writer = Writers.PST;
                            ApplicationSettingInfo.ReportTypeInfo = ReportType.SingleTier;
                            break;

                        // DBX shares the DualTierInfo report type with MBOX and PFC.
                        case "dbxtopstwizard":
                            RFilters = Resources.DBX_Reader_Filters;
                            RFilter_Name = Resources.DBX_Reader_Filter_Name;
                            WFilters = Resources.PSTWriter_Filters;
                            WFilter_Name = Resources.PSTWriter_Filter_Name;
                            Reader = Readers.DBX;
                            Writer = Writers.PST;
                            ApplicationSettingInfo.ReportTypeInfo = ReportType.DualTierInfo;
                            break;

                        case "dxltopstwizard":
                            RFilters = Resources.DXL_Reader_Filters;
                            RFilter_Name = Resources.DXL_Reader_Filter_Name;
                            WFilters = Resources.PSTWriter_Filters;
                            WFilter_Name = Resources.PSTWriter_Filter_Name;
                            Reader = Readers.DXL;
                            Writer = Writers.PST;
                            ApplicationSettingInfo.ReportTypeInfo = ReportType.SingleTier;
                            break;

                        // OST, NSF and EDB use the Complete report type.
                        case "osttopstwizard":
                            RFilters = Resources.OST_Reader_Filters;
                            RFilter_Name = Resources.OST_Reader_Filter_Name;
                            WFilters = Resources.PSTWriter_Filters;
                            WFilter_Name = Resources.PSTWriter_Filter_Name;
                            Reader = Readers.OST;
                            Writer = Writers.PST;
                            ApplicationSettingInfo.ReportTypeInfo = ReportType.Complete;
                            break;

                        // Only the NSF reader runs the prerequisite flow, and it also makes the
                        // Check Prerequisite menu item visible.
                        case "nsftopstwizard":
                            RFilters = Resources.NSF_Reader_Filters;
                            RFilter_Name = Resources.NSF_Reader_Filter_Name;
                            WFilters = Resources.PSTWriter_Filters;
                            WFilter_Name = Resources.PSTWriter_Filter_Name;
                            Reader = Readers.NSF;
                            Writer = Writers.PST;
                            // The path prompt below runs only when Prerequsite.txt is missing next
                            // to the assembly.
                            ApplicationSettingInfo.ReportTypeInfo = ReportType.Complete;
                            //to set the path of lotusntoes.
                            if (!File.Exists(PrerequisiteFile))
                            {
                                // Modal prompt for a folder path; its text box value is stored
                                // even if the user leaves it empty.
                                LotusNotesPath path = new LotusNotesPath();
                                path.ShowDialog();
                                // The stored setting is kept only if checkPrerequisite passes;
                                // otherwise it is removed, so the prompt appears again on the next
                                // start.
                                Settings.AddKeyValueinAppSetting("LotusNotesPath", path.txt_LotusNotesPath.Text);
                                if(!checkPrerequisite(true))
                                {
                                    // Runs when checkPrerequisite returns false, including when it
                                    // throws and logs.
                                    Settings.RemoveKeyinAppSetting("LotusNotesPath");
                                }
                            }
                            break;

                        // EDB and PFC only differ from the others in their filters, Reader and
                        // report type.
                        case "edbtopstwizard":
                            RFilters = Resources.EDB_Reader_Filters;
                            RFilter_Name = Resources.EDB_Reader_Filter_Name;
                            WFilters = Resources.PSTWriter_Filters;
                            WFilter_Name = Resources.PSTWriter_Filter_Name;
                            Reader = Readers.EDB;
                            Writer = Writers.PST;
                            ApplicationSettingInfo.ReportTypeInfo = ReportType.Complete;
                            break;

                        case "pfctopstwizard":
                            RFilters = Resources.PFC_Reader_Filters;
                            RFilter_Name = Resources.PFC_Reader_Filter_Name;
                            WFilters = Resources.PSTWriter_Filters;
                            WFilter_Name = Resources.PSTWriter_Filter_Name;
                            Reader = Readers.PFC;
                            Writer = Writers.PST;
                            ApplicationSettingInfo.ReportTypeInfo = ReportType.DualTierInfo;
                            break;
                    }
                    // The extension list is built after the switch because its handling of empty
                    // entries depends on the Reader chosen above.
                    if (!String.IsNullOrEmpty(ApplicationSettingInfo.ScanFileExt))
                    {
                        // The result is what CheckForFileExtensionAccordingtoReader compares file
                        // extensions against.
                        ApplicationSettingInfo.ScanExtensionList = ReadAllExtensionFromConfig(ApplicationSettingInfo.ScanFileExt);
                    }
                }
            }
            catch (Exception e)
            {
                // Also catches the case where Product was set but something before the switch
                // threw.
                m_LogObj.LogError(CLASS_NAME, "SettingThemes", e);
            }
        }
        /// <summary>
        /// Copies settings into the static ApplicationSettingInfo and Common fields. An exception
        /// at any read skips all reads after it in this method.
        /// </summary>
        private void ReadConfigFile()
        {
            // Settings.GetSettingValue reads the application settings by key.
            try
            {
                // Company, Product and Version are used later for the window title and the log
                // banner.
                ApplicationSettingInfo.Company = Settings.GetSettingValue("Company");
                ApplicationSettingInfo.Product = Settings.GetSettingValue("Product");
                ApplicationSettingInfo.BuyWebsite = Settings.GetSettingValue("BuyWebsite");

                ApplicationSettingInfo.ContactSupportWebsite = Settings.GetSettingValue("ContactSupportWebsite");
                ApplicationSettingInfo.HelpWebsite = Settings.GetSettingValue("HelpWebsite");
                ApplicationSettingInfo.ProductExeName = Settings.GetSettingValue("ProductExeName");
                ApplicationSettingInfo.ProductWebsite = Settings.GetSettingValue("ProductWebsite");

                // ScanFileExt is turned into ScanExtensionList by SettingThemes.
                ApplicationSettingInfo.ReaderName = Settings.GetSettingValue("ReaderName");
                ApplicationSettingInfo.WriterName = Settings.GetSettingValue("WriterName");
                ApplicationSettingInfo.ScanFileExt = Settings.GetSettingValue("ScanFileExt");

                ApplicationSettingInfo.Version = Settings.GetSettingValue("Version");
                ApplicationSettingInfo.VersionSequence = Settings.GetSettingValue("VersionSequence");

                ApplicationSettingInfo.ProductFacebookLink = Settings.GetSettingValue("ProductFacebookLink");
                ApplicationSettingInfo.ProductGoogleplusLink = Settings.GetSettingValue("ProductGoogleplusLink");
                ApplicationSettingInfo.ProductTwitterLink = Settings.GetSettingValue("ProductTwitterLink");
                ApplicationSettingInfo.ProductYoutubeLink = Settings.GetSettingValue("ProductYoutubeLink");
                // Parsed as a 64-bit integer. A missing or non-numeric value throws here, so
                // UpdateLink and the settings after it stay unread.
                Common.PST_MAX_SIZE = Convert.ToInt64(Settings.GetSettingValue("MaxPSTSize").ToString());
                ApplicationSettingInfo.UpdateLink = Settings.GetSettingValue("UpdateVersionLink");
                ApplicationSettingInfo.TempPathForDownloadUpdate = Settings.GetSettingValue("TempUpdateDowloadedInstallerPath");
                ApplicationSettingInfo.ReportIssueLink = Settings.GetSettingValue("ReportIssueLink");
                ApplicationSettingInfo.HelpContent = Settings.GetSettingValue("HelpContent");
                ApplicationSettingInfo.InstallerVersion = Settings.GetSettingValue("InstallerVersion");
                // GacMode is changed only when the setting is present: "ON" in any letter case
                // gives true, any other non-empty value gives false, and an empty value leaves the
                // previous value.
                if (!string.IsNullOrEmpty(Settings.GetSettingValue("GacMode")))
                {
                    if (Settings.GetSettingValue("GacMode").ToUpper() == "ON")
                    {
                        ApplicationSettingInfo.GacMode = true;
                    }
                    else
                        ApplicationSettingInfo.GacMode = false;
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "ReadConfigFile", e);
            }
        }
        /// <summary>
        /// Turns a comma-separated pattern list into extensions by removing "*". For example
        /// "*.eml,*.emlx" gives [".eml", ".emlx"], which match the value Path.GetExtension returns
        /// for a file.
        /// </summary>
        private ArrayList ReadAllExtensionFromConfig(String p_scanextension)
        {
            // Returned even when an exception occurs, holding whatever entries were added before
            // it.
            ArrayList extensionList = new ArrayList();
            try
            { 
                // With no comma the whole string is one entry; see the else branch.
                if (p_scanextension.Contains(","))
                {
                    string[] extensions = p_scanextension.Split(',');
                    foreach (string s in extensions)
                    {
                        // Entries keep their spaces and letter case, while the lookup lowercases
                        // the file's extension, so only lowercase entries with no spaces ever
                        // match.
                        String extension = s;
                        if (extension.Contains("*"))
                        {
                            extension = extension.Replace("*", "");
                        }
                        // For MBOX, empty entries are kept. For example "*.mbox,*" gives [".mbox",
                        // ""], and the empty entry matches files without an extension, since
                        // Path.GetExtension returns "" for them.
                        if (Reader == Readers.MBOX)
                        {
                            extensionList.Add(extension);
                        }
                        else
                        {
                            // For other readers an empty entry, such as one left by a trailing
                            // comma, is dropped.
                            if(!string.IsNullOrEmpty(extension))
                            extensionList.Add(extension);
                        }
                    }
                }
                else
                {
                    // A single entry is added even if it is empty after removing "*".
                    String extension = p_scanextension;
                    if (extension.Contains("*"))
                    {
                        extension = extension.Replace("*", "");
                    }
                    extensionList.Add(extension);
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "ReadAllExtensionFromConfig", e);
            }
            return extensionList;
        }
        /// <summary>
        /// The main Select Files button behaves the same as File &gt; Add File(s).
        /// </summary>
        private void Select_Files_box_Click(object sender, EventArgs e)
        {
            openFilesToolStripMenuItem_Click_1(sender, e);
        }
        /// <summary>
        /// Toggles the file/folder drop-down: the background box and its two clickable items are
        /// always shown or hidden together.
        /// </summary>
        private void Select_Files_Dropdown_box_Click(object sender, EventArgs e)
        {
            if (!Select_Files_Dropdown_box_Clicked_panel.Visible)
            {
                Select_Files_Dropdown_box_Clicked_panel.Visible = true;
                Select_Files_Dropdown_box_Clicked_panel_files.Visible = true;
                Select_Files_Dropdown_box_Clicked_panel_folder.Visible = true;
            }
            else
            {
                Select_Files_Dropdown_box_Clicked_panel.Visible = false;
                Select_Files_Dropdown_box_Clicked_panel_files.Visible = false;
                Select_Files_Dropdown_box_Clicked_panel_folder.Visible = false;
            }
        }
        /// <summary>
        /// Shows a multi-select open dialog using the reader's filter and title, then sends the
        /// chosen paths to LoadingFilesDetails.
        /// </summary>
        private void openFilesToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // Recreates the list if it was set to null.
            if (m_list_of_files == null)
                m_list_of_files = new List<string>();

            // RFilters and RFilter_Name are null for an unrecognised product.
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                InitialDirectory = "C:\\",
                Title = RFilter_Name,
                Filter = RFilters,

                Multiselect = true
            };
            // Shown with this control as owner; Cancel adds nothing.
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // A non-empty array is taken as the batch directly, with no wait on waitForFiles.
                LoadingFilesDetails(openFileDialog.FileNames);
            }
        }
        /// <summary>
        /// Runs the file dialog first, then hides the drop-down after the dialog returns.
        /// </summary>
        private void Select_Files_Dropdown_box_Clicked_panel_files_Click(object sender, EventArgs e)
        {
            openFilesToolStripMenuItem_Click_1(sender, e);
            Select_Files_Dropdown_box_Clicked_panel.Visible = false;
            Select_Files_Dropdown_box_Clicked_panel_files.Visible = false;
            Select_Files_Dropdown_box_Clicked_panel_folder.Visible = false;
        }
        /// <summary>
        /// Same as the files item, but for folder selection.
        /// </summary>
        private void Select_Files_Dropdown_box_Clicked_panel_folder_Click(object sender, EventArgs e)
        {
            openFolderToolStripMenuItem_Click(sender, e);
            Select_Files_Dropdown_box_Clicked_panel.Visible = false;
            Select_Files_Dropdown_box_Clicked_panel_files.Visible = false;
            Select_Files_Dropdown_box_Clicked_panel_folder.Visible = false;
        }
        /// <summary>
        /// Starts a conversion of the queued files: it asks for a destination, creates
        /// ExportProgress, checks write access, then runs the export on a BackgroundWorker while
        /// the progress dialog is shown modally.
        /// </summary>
        private void Convert_Box_Click(object sender, EventArgs e)
        {
            // Stays null unless a message is shown; a non-null prompt later means "do not
            // continue".
            Prompt_Messages prompt = null; ;
            try
            {
                // Closes the drop-down so it does not stay open behind the dialogs.
                if (Select_Files_Dropdown_box_Clicked_panel.Visible)
                {
                    Select_Files_Dropdown_box_Clicked_panel.Visible = false;
                    Select_Files_Dropdown_box_Clicked_panel_files.Visible = false;
                    Select_Files_Dropdown_box_Clicked_panel_folder.Visible = false;
                }
                // An empty queue goes to the else branch and its "select files" message.
                if (m_list_of_files != null && m_list_of_files.Count > 0)
                {
                    // In SingleTier mode at least one email file must have been counted. For
                    // example, a dropped folder with no matching files is queued in
                    // m_list_of_files but adds nothing to m_email_files, so this message is shown
                    // and no destination is asked for.
                    if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier) && ((m_list_of_files.Count == 0) || (m_email_files.Count == 0)))
                    {
                        prompt = new Prompt_Messages(null);
                        prompt.StartPosition = FormStartPosition.CenterScreen;
                        prompt.ShowPrompt("Please select files to convert.", process);
                    }
                    // Reached with prompt null only when the checks above passed.
                    if (prompt == null)
                    {
                        // Created again for every conversion and given the current writer.
                        destinationForm = new DestinationForm(m_LogObj,Writer);
                        destinationForm.isSingleFolder = false;
                        // SingleTier offers a choice between the folder hierarchy and a single
                        // folder, with merge pre-checked; other modes only show the merge
                        // checkbox.
                        if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                        {
                            destinationForm.rbtnfolderhierarchy.Visible = true;
                            destinationForm.rbtnsinglefolder.Visible = true;
                            destinationForm.merge_chckbox.Checked = true;
                        }
                        else
                            destinationForm.merge_chckbox.Visible = true;

                        // The PST save filter and title are passed so the destination dialog can
                        // offer them.
                        if(Writer == Writers.PST)
                        {
                            destinationForm.filter_name = WFilter_Name;
                            destinationForm.filters = WFilters;
                        }
                        
                        destinationForm.ShowDialog();
                        // Continues only if the dialog reports PASS with a non-empty destination;
                        // otherwise nothing happens.
                        if (destinationForm != null && destinationForm.PASS && !string.IsNullOrEmpty(destinationForm.Destination_Path))
                        {
                            string path = destinationForm.Destination_Path;
                            bool isMerge = destinationForm.isMerge;
                            
                            // Reader and Writer are passed together in an object array, together
                            // with the merge and single-folder choices read from the dialog.
                            process = new ExportProgress(m_list_of_files, m_LogObj, new object[] { Reader, Writer }, path, isMerge, destinationForm.isSingleFolder);
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                            {
                                // In SingleTier mode the total is the number of counted email
                                // files, not the number of queued entries, which may be folders.
                                process.TotalFilesCount = m_email_files.Count;
                            }
                            if (process != null)
                            {
                                // The export runs only if a file can be created in the destination
                                // folder.
                                if (process.FileCreateCheckPermission(process.DestinationFolderPath))
                                {
                                    // Shown sets eventProcessDialogShown, which releases
                                    // bg_DoWork; FormClosed deletes the temporary folders and
                                    // empties the queues.
                                    process.Shown += new EventHandler(process_Shown);
                                    process.FormClosed += new FormClosedEventHandler(process_FormClosed);
                                    BackgroundWorker bg = new BackgroundWorker();
                                    bg.DoWork += new DoWorkEventHandler(bg_DoWork);
                                    bg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bg_RunWorkerCompleted);
                                    // The worker starts before ShowDialog, but it blocks in
                                    // bg_DoWork until the Shown handler fires, so the export never
                                    // runs ahead of its dialog.
                                    bg.RunWorkerAsync();
                                    process.StartPosition = FormStartPosition.CenterScreen;
                                    // Blocks this handler until the progress dialog closes.
                                    process.ShowDialog();
                                }
                                else
                                {
                                    prompt = new Prompt_Messages(null);
                                    prompt.StartPosition = FormStartPosition.CenterScreen;
                                    if(process != null)
                                    {
                                        if(!string.IsNullOrEmpty(process.DestinationFolderPath))
                                        {
                                            // The access message is shown only when a destination
                                            // path was set.
                                            prompt.ShowPrompt("Could not access to location due to insufficient privileges.", null);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Shown when nothing is queued or the list is null.
                    prompt = new Prompt_Messages(null);
                    prompt.StartPosition = FormStartPosition.CenterScreen;
                    prompt.ShowPrompt("Please select files to convert.", process);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Convert_Box_Click", ex);
            }

            // The prompt reference is cleared when the handler ends, whichever branch ran.
            prompt = null;
        }
        /// <summary>
        /// Releases the waiting bg_DoWork once the progress dialog is on screen.
        /// </summary>
        private void process_Shown(object sender, EventArgs e)
        {
            eventProcessDialogShown.Set();
        }
        /// <summary>
        /// Cleanup after the progress dialog closes: deletes its temporary folders, clears the
        /// grid, both queues, the label and the pool folders, then drops the reference so the next
        /// conversion starts fresh.
        /// </summary>
        private void process_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (process != null)
                {
                    // The directories are deleted first, then the list of them is emptied.
                    clear_TempDirectory(process.TemporaryLocation);
                    process.TemporaryLocation.Clear();
                }
                if (m_update_prompt != null)
                    m_update_prompt.ClearGrid();
                destinationForm = null;
                if (m_list_of_files != null)
                    m_list_of_files.Clear();
                if (m_email_files != null)
                    m_email_files.Clear();
                count_status_label.Text = "";
                if (process != null)
                {
                    if (process.m_poolFolders != null)
                        process.m_poolFolders.Clear();
                }
                // Setting process to null also makes Convert_Box_Click create a new ExportProgress
                // next time.
                process = null;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "process_FormClosed", ex);
            }
        }
        /// <summary>
        /// Deletes each listed directory that still exists, including all of its contents. The try
        /// encloses the loop, so one failed delete leaves the directories after it in place.
        /// </summary>
        private void clear_TempDirectory(List<string> p_list_temp_dir)
        {
            try
            {
                if (p_list_temp_dir != null)
                {
                    foreach (string v in p_list_temp_dir)
                    {
                        if (Directory.Exists(v))
                        {
                            Directory.Delete(v, true);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "clear_TempDirectory", e);
            }
        }
        /// <summary>
        /// Runs when the export worker ends, whether it succeeded or failed, and resets the queues
        /// and the count label so the next batch starts empty.
        /// </summary>
        private void bg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                destinationForm = null;
                // The lists are cleared here and again in process_FormClosed; clearing an already
                // empty list has no further effect.
                m_email_files.Clear();
                m_list_of_files.Clear();
                count_status_label.Text = "";
                if (process != null)
                {
                    if (process.m_poolFolders != null)
                        process.m_poolFolders.Clear();
                }
                // The grid is cleared on the UI thread whichever thread raised this event.
                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate()
                    {
                        if (m_update_prompt != null)
                            m_update_prompt.ClearGrid();
                    });
                }
                else
                {
                    if (m_update_prompt != null)
                        m_update_prompt.ClearGrid();
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "bg_RunWorkerCompleted", ex);
            }
        }
        /// <summary>
        /// Runs on a BackgroundWorker thread: it waits until the progress dialog has been shown,
        /// runs the export, then resets the event for the next conversion.
        /// </summary>
        private void bg_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Blocks until process_Shown sets the event.
                eventProcessDialogShown.WaitOne();
                process.StartExporting();
                // Without this reset the next conversion would start exporting before its own
                // dialog appeared.
                eventProcessDialogShown.Reset();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "bg_DoWork", ex);
                // Also reset on failure so later conversions still wait for their dialog.
                eventProcessDialogShown.Reset();
                try
                {
                    // The failure path repeats the queue cleanup, and the label and grid changes
                    // go to the UI thread.
                    destinationForm = null;
                    if (m_email_files != null)
                        m_email_files.Clear();
                    if (m_list_of_files != null)
                        m_list_of_files.Clear();
                    if (this.InvokeRequired)
                    {
                        this.Invoke((MethodInvoker)delegate()
                        {
                            count_status_label.Text = "";
                            if (m_update_prompt != null)
                                m_update_prompt.ClearGrid();
                        });
                    }
                    else
                    {
                        count_status_label.Text = "";
                        if (m_update_prompt != null)
                            m_update_prompt.ClearGrid();
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Each link handler starts the process named iexplore with a configured address as its
        /// argument, and starts nothing when that setting is empty.
        /// </summary>
        private void Website_link_box_Click(object sender, EventArgs e)
        {
            try
            {
                // The process object is built first; Start is called only when the address setting
                // is non-empty.
                System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
                myProcess.StartInfo.FileName = "iexplore";
                myProcess.StartInfo.Arguments = ApplicationSettingInfo.CyvaVexWebsite;
                if (!string.IsNullOrEmpty(ApplicationSettingInfo.CyvaVexWebsite))
                {
                    myProcess.Start();
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Website_link_box_Click", ex);
            }
        }
        /// <summary>
        /// Same pattern as the website link, using the configured Facebook link.
        /// </summary>
        private void Facebook_box_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
                myProcess.StartInfo.FileName = "iexplore";
                myProcess.StartInfo.Arguments = ApplicationSettingInfo.ProductFacebookLink;
                if (!string.IsNullOrEmpty(ApplicationSettingInfo.ProductFacebookLink))
                {
                    myProcess.Start();
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Facebook_box_Click", ex);
            }
        }
        /// <summary>
        /// Same pattern, using the configured Twitter link.
        /// </summary>
        private void Twitter_Box_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
                myProcess.StartInfo.FileName = "iexplore";
                myProcess.StartInfo.Arguments = ApplicationSettingInfo.ProductTwitterLink;
                if (!string.IsNullOrEmpty(ApplicationSettingInfo.ProductTwitterLink))
                {
                    myProcess.Start();
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Twitter_Box_Click", ex);
            }
        }
        /// <summary>
        /// Same pattern, using the configured Google Plus link.
        /// </summary>
        private void Google_plus_box_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
                myProcess.StartInfo.FileName = "iexplore";
                myProcess.StartInfo.Arguments = ApplicationSettingInfo.ProductGoogleplusLink;
                if (!string.IsNullOrEmpty(ApplicationSettingInfo.ProductGoogleplusLink))
                {
                    myProcess.Start();
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Google_plus_box_Click", ex);
            }
        }
        /// <summary>
        /// Same pattern, using the configured YouTube link.
        /// </summary>
        private void Youtube_box_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
                myProcess.StartInfo.FileName = "iexplore";
                myProcess.StartInfo.Arguments = ApplicationSettingInfo.ProductYoutubeLink;
                if (!string.IsNullOrEmpty(ApplicationSettingInfo.ProductYoutubeLink))
                {
                    myProcess.Start();
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Youtube_box_Click", ex);
            }
        }
        /// <summary>
        /// Same pattern, using the configured support address.
        /// </summary>
        private void Contact_Support_Box_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
                myProcess.StartInfo.FileName = "iexplore";
                myProcess.StartInfo.Arguments = ApplicationSettingInfo.ContactSupportWebsite;
                if (!string.IsNullOrEmpty(ApplicationSettingInfo.ContactSupportWebsite))
                {
                    myProcess.Start();
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Contact_Support_Box_Click", ex);
            }
        }
        /// <summary>
        /// Closing the host form raises p_parentform_FormClosing, so Exit also asks for
        /// confirmation.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ParentForm.Close();
        }
        /// <summary>
        /// Sends the chosen folder to LoadingFilesDetails as a one-element batch; ProcessUpdate
        /// then sees it as a directory and scans or counts it.
        /// </summary>
        private void openFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folder = new FolderBrowserDialog();
            // The dialog cannot create a new folder.
            folder.ShowNewFolderButton = false;
            if (folder.ShowDialog() == DialogResult.OK)
            {
                String[] files = { folder.SelectedPath };
                LoadingFilesDetails(files);
            }
        }
        /// <summary>
        /// Accepts a drop only inside the drop box. It disables the UI and starts two threads: one
        /// waits for the batch and shows the loading dialog, the other stores the dropped paths and
        /// signals.
        /// </summary>
        private void Main_UI_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                int dropX, dropY;
                // The drop point comes in screen coordinates and is converted to this control's
                // client coordinates.
                dropX = this.PointToClient(new Point(e.X, e.Y)).X;
                dropY = this.PointToClient(new Point(e.X, e.Y)).Y;
                // The edges count as inside. With the box at (23, 226) and size 754x192, X runs
                // from 23 to 777 and Y from 226 to 418.
                if ((dropX >= Drag_and_Drop_files_box.Location.X && dropX <= (Drag_and_Drop_files_box.Location.X + Drag_and_Drop_files_box.Width)) && (dropY >= Drag_and_Drop_files_box.Location.Y && dropY <= (Drag_and_Drop_files_box.Location.Y + Drag_and_Drop_files_box.Height)))
                {
                    // Disabled until ProcessUpdate ends, which calls EnableOrDisableUI(true).
                    EnableOrDisableUI(false);
                    // GetData with FileDrop gives the dropped paths; data that is not a file drop
                    // gives no array.
                    string[] droppedFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                    // Passing null makes LoadingFilesDetails wait on waitForFiles instead of
                    // taking an array.
                    Thread loadingThread = new Thread(() => LoadingFilesDetails(null));
                    loadingThread.Start();
                    // This thread supplies the batch and releases the waiting thread, so the two
                    // can start in either order.
                    Thread processingThread = new Thread(() => Start_Processing_Files(droppedFiles));
                    processingThread.Start();
                }
            }
            catch(Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Main_UI_DragDrop", ex);
            }
            finally
            {
                // The effect is reset whether the drop was accepted or not.
                e.Effect = DragDropEffects.None;
            }
        }
        /// <summary>
        /// Runs on a worker thread: it shows the loading text, publishes the dropped paths in the
        /// files field, then signals waitForFiles to release LoadingFilesDetails.
        /// </summary>
        private void Start_Processing_Files(string[] p_droppedFiles)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate()
                    {
                        // The label is set only from a non-UI thread; when called on the UI thread
                        // this step is skipped.
                        count_status_label.Text = "Loading, Please Wait ...";
                    });
                }
                // files must be assigned before Set, because the released thread goes on to read
                // it.
                files = p_droppedFiles;
                waitForFiles.Set();
            }
            catch(Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Start_Processing_Files", ex);
            }
            
        }
        /// <summary>
        /// Turns the selection controls, Convert, the menu and drop acceptance on or off together,
        /// from any thread.
        /// </summary>
        internal void EnableOrDisableUI(bool p_value)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate()
                    {
                        Select_Files_box.Enabled = p_value;
                        Select_Files_Dropdown_box.Enabled = p_value;
                        Select_Files_Dropdown_box_Clicked_panel.Enabled = p_value;
                        Convert_Box.Enabled = p_value;
                        menuStrip1.Enabled = p_value;
                        // Switching AllowDrop off keeps a second drop from starting while a batch
                        // loads.
                        this.AllowDrop = p_value;
                    });
                }
                else
                {
                    Select_Files_box.Enabled = p_value;
                    Select_Files_Dropdown_box.Enabled = p_value;
                    Select_Files_Dropdown_box_Clicked_panel.Enabled = p_value;
                    Convert_Box.Enabled = p_value;
                    menuStrip1.Enabled = p_value;
                    this.AllowDrop = p_value;
                }
            }
            catch(Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "EnableOrDisableUI",ex);
            }
        }
        /// <summary>
        /// Every drag over the control shows the Move effect; the drop box position and the data
        /// are checked only in Main_UI_DragDrop.
        /// </summary>
        private void Main_UI_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }
        /// <summary>
        /// Takes a batch from the caller or, when given none, waits for the drag-drop hand-off. It
        /// then shows the loading dialog on another thread, and that dialog's Shown event starts
        /// ProcessUpdate.
        /// </summary>
        private void LoadingFilesDetails(String[] p_files)
        {
            try
            {
                // The dialog is hidden on the UI thread before it is shown modally again.
                if (this.InvokeRequired)
                    this.Invoke((MethodInvoker)delegate() { m_update_prompt.Visible = false; });
                else
                    m_update_prompt.Visible = false;

                //Filling logic
                if (p_files != null && p_files.Length != 0)
                {
                    // A non-empty array becomes the batch at once and no wait is made.
                    if (m_list_of_files == null)
                        m_list_of_files = new List<string>();
                    files = p_files;
                }
                else
                {
                    // A null or empty argument waits for Start_Processing_Files to signal, then
                    // resets the event for the next drop.
                    waitForFiles.WaitOne();
                    waitForFiles.Reset();
                }
                Thread pThread = null;
                // The dialog is opened from a new thread; LoadProcessingImage sends the ShowDialog
                // call back to the UI thread, so this call returns without waiting for it.
                pThread = new Thread(() => LoadProcessingImage());
                pThread.Start();

            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "LoadingFilesDetails", e);
            }
        }
        /// <summary>
        /// Updates the count label and its tooltip. SingleTier modes count m_email_files and the
        /// others count m_list_of_files; the label shows 0 when m_list_of_files is empty.
        /// </summary>
        public void ShowTotalCount()
        {
            string count = string.Empty;
            try
            {
                // SingleTier counts single email files because its queue may hold whole folders.
                if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier))
                {
                    count = m_email_files.Count.ToString();
                }
                else
                    count = m_list_of_files.Count.ToString();
                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate()
                    {
                        if (m_list_of_files != null && m_list_of_files.Count > 0)
                        {
                            // Counts longer than seven digits are shortened: "12345678" is shown
                            // as "12345..." and the tooltip shows the full value.
                            if (count.Length > 7)
                            {
                                string val = count.Substring(0, 5);
                                val += "...";
                                count_status_label.Text = "Total File(s) : " + val;
                            }
                            else
                                count_status_label.Text = "Total File(s) : " + count;
                        }
                        else
                            count_status_label.Text = "Total File(s) : 0";
                        if(m_tltip != null)
                        {
                            // The old tooltip is disposed and a new one made each refresh, so an
                            // earlier balloon text does not remain.
                            m_tltip.Dispose();
                            m_tltip = new ToolTip();
                        }
                        m_tltip.ToolTipIcon = ToolTipIcon.None;
                        m_tltip.IsBalloon = true;
                        m_tltip.ShowAlways = true;
                        try
                        {
                            // Formats with thousands separators, for example 12345678 becomes
                            // "12,345,678"; if the count cannot be parsed, the catch shows it
                            // unformatted.
                            m_tltip.SetToolTip(this.count_status_label, "Total File(s) : " + string.Format("{0:#,##0}", Convert.ToInt64(count)));
                        }
                        catch (Exception)
                        {
                            m_tltip.SetToolTip(this.count_status_label, "Total File(s) : " + count);
                        }
                        
                    });
                }
                else
                {
                    // On the UI thread the label is set without shortening the count or setting
                    // the tooltip.
                    if (m_list_of_files != null && m_list_of_files.Count > 0)
                        count_status_label.Text = "Total File(s) : " + count;
                    else
                        count_status_label.Text = "Total File(s) : 0";
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "ShowTotalCount", e);
            }
        }
        /// <summary>
        /// Starts ProcessUpdate on a new thread so the modal dialog keeps its UI responsive while
        /// files are checked.
        /// </summary>
        private void m_update_prompt_Shown(object sender, EventArgs e)
        {
            Thread p = null;
            p = new Thread(() => ProcessUpdate());
            p.Start();
        }
        /// <summary>
        /// Checks each path in the current batch and queues what matches the reader's extensions,
        /// adding rows to the dialog grid. It then shows the total and, if the dialog does not
        /// report completion, closes it. The UI is re-enabled at the end in every case.
        /// </summary>
        private void ProcessUpdate()
        {
            bool blProcessCompleted = false;
            try
            {
                // A null batch or a missing path throws here; the catch logs it, and the paths
                // after it are skipped.
                foreach (string file in files)
                {
                    FileAttributes attr = File.GetAttributes(file);
                    //detect whether its a directory or file
                    if ((ApplicationSettingInfo.ReportTypeInfo != ReportType.SingleTier))
                    {
                        if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            SearchFiles(file, true);
                        }
                        else
                        {
                            // Skips paths already queued; a file is added only if its extension
                            // matches and the grid accepts it.
                            if (!m_list_of_files.Contains(file))
                            {
                                if (CheckForFileExtensionAccordingtoReader(Reader, file))
                                {
                                    if (m_update_prompt.ShowDataonGrid(file))
                                        m_list_of_files.Add(file);
                                }
                            }
                        }
                    }
                    else
                    {
                        // SingleTier queues a folder as one entry and counts its matching files
                        // into m_email_files through TotalFilesCount.
                        if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            m_update_prompt.ShowWaitProgressBar(true);
                            // Counts before the Contains test; TotalFilesCount itself returns
                            // early for a folder already queued.
                            TotalFilesCount(file);
                            if (!m_list_of_files.Contains(file))
                            {
                                if (m_update_prompt.ShowDataonGrid(file))
                                {
                                    m_list_of_files.Add(file);
                                    m_update_prompt.ShowWaitProgressBar(false);
                                }
                            }
                            // The wait bar is hidden whether or not the folder was accepted.
                            m_update_prompt.ShowWaitProgressBar(false);
                        }
                        else
                        {
                            // Single files go into both lists, so they are counted and converted
                            // the same way.
                            if (!m_list_of_files.Contains(file))
                            {
                                if (CheckForFileExtensionAccordingtoReader(Reader, file))
                                {
                                    if (m_update_prompt.ShowDataonGrid(file))
                                    {
                                        m_email_files.Add(file);
                                        m_list_of_files.Add(file);
                                    }
                                }
                            }
                        }
                    }
                }
                // Its result decides whether the dialog is closed in the finally block below.
                blProcessCompleted = m_update_prompt.ProcessCompleted();
                ShowTotalCount();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "ProcessUpdate", e);
            }
            finally
            {
                try
                {
                    {
                        // The dialog is closed only when ProcessCompleted returned false or was
                        // never reached because of an exception.
                        if (!blProcessCompleted)
                        {
                            if (this.InvokeRequired)
                            {
                                this.Invoke((MethodInvoker)delegate()
                                {
                                    m_update_prompt.Close();
                                });
                            }
                            else
                                m_update_prompt.Close();
                        }
                    }
                }
                catch(Exception e)
                {
                    m_LogObj.LogError(CLASS_NAME, "ProcessUpdate", e);
                }
            }
            // Reached after both the normal and the failing path, which ends the UI lock set by
            // Main_UI_DragDrop.
            EnableOrDisableUI(true);
        }
        /// <summary>
        /// Returns true only when the lowercased extension of the path, dot included, is in
        /// ScanExtensionList. For example "D:\Mail\A.EML" gives ".eml", which matches an entry
        /// ".eml". The Reader parameter is not read here.
        /// </summary>
        private bool CheckForFileExtensionAccordingtoReader(Readers Reader,String p_file)
        {
            bool retVal = false;
            string fileExt = string.Empty;
            try
            {
                // A null or empty path is rejected before any lookup.
                if (string.IsNullOrEmpty(p_file))
                    return false;
                // With no list built, because ScanFileExt was empty, every file is rejected.
                if (ApplicationSettingInfo.ScanExtensionList != null)
                {
                    fileExt = Path.GetExtension(p_file);
                    if (ApplicationSettingInfo.ScanExtensionList.Contains(fileExt.ToLower()) )
                    {
                        return true;
                    }
                    
                }
                
            }
            catch(Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "CheckForFileExtensionAccordingtoReader", e);
            }
            return retVal;
        }
        /// <summary>
        /// Shows the update dialog modally on the UI thread with this control as owner; when called
        /// from a worker thread the call blocks until the dialog closes.
        /// </summary>
        private void LoadProcessingImage()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate()
                    {
                        if (m_update_prompt != null)
                        {
                            m_update_prompt.ShowDialog(this);
                        }
                    });
                }
                else
                {
                    m_update_prompt.ShowDialog(this);
                }
            }
            catch(Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "LoadProcessingImage", e);
                try
                {
                    // Only when the dialog is already shown modally is it closed and shown again;
                    // any other failure is only logged.
                    if (e.Message.Contains("Form that is already displayed modally cannot be displayed as a modal dialog box. Close the form before calling showDialog"))
                    {
                        m_update_prompt.Close();
                        m_update_prompt.ShowDialog(this);
                    }
                }
                catch(Exception)
                {
                    m_LogObj.LogError(CLASS_NAME, "LoadProcessingImage", e);
                }
            }
        }
        /// <summary>
        /// Walks a folder and all its subfolders and queues each matching file not yet queued,
        /// adding grid rows when show_files is true. A folder that cannot be read is logged and
        /// skipped, while the caller's loop goes on with its siblings.
        /// </summary>
        private bool SearchFiles(string p_path,bool show_files)
        {
            try
            {
                string[] files = Directory.GetFiles(p_path);
                foreach (string file in files)
                {
                    // Files already queued are skipped, so dropping the same folder again adds
                    // nothing.
                    if (!m_list_of_files.Contains(file))
                    {
                        if (CheckForFileExtensionAccordingtoReader(Reader, file))
                        {
                            // Grid updates are sent to the UI thread; the file is queued whatever
                            // ShowDataonGrid returns, unlike the single-file path in
                            // ProcessUpdate.
                            if (this.InvokeRequired)
                            {
                                this.Invoke((MethodInvoker)delegate()
                                {
                                    if (show_files)
                                        m_update_prompt.ShowDataonGrid(file);
                                });
                            }
                            else
                            {
                                if (show_files)
                                    m_update_prompt.ShowDataonGrid(file);
                            }
                            m_list_of_files.Add(file);
                        }
                    }
                }
                // Subfolders are walked after the files at this level.
                files = Directory.GetDirectories(p_path);
                foreach (string file in files)
                {
                    SearchFiles(file, show_files);
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "LoadingFilesDetails", e);
            }
            // Returns true in every case, including after an error.
            return true;
        }
        /// <summary>
        /// Used in SingleTier mode: adds every matching file under a folder and its subfolders to
        /// m_email_files. It returns false at once for a folder that is already queued, so the same
        /// folder is not counted twice.
        /// </summary>
        private bool TotalFilesCount(string p_path)
        {
            try
            {
                if (Directory.Exists(p_path))
                {
                    // Only the folder path is checked for duplicates; the files themselves are
                    // added without checking m_email_files.
                    if (m_list_of_files.Contains(p_path))
                        return false;
                }
                string[] files = Directory.GetFiles(p_path);
                foreach (string file in files)
                {
                        if (CheckForFileExtensionAccordingtoReader(Reader, file))
                        {
                            m_email_files.Add(file);
                        }

                }
                files = Directory.GetDirectories(p_path);
                foreach (string file in files)
                {
                    // Recurses into each subfolder, whose result is ignored.
                    TotalFilesCount(file);
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "TotalFilesCount", e);
                // Returns true after an error as well, so callers cannot tell success from
                // failure.
                return true;

            }
            return true;
        }
        /// <summary>
        /// Reports whether a path is already in m_email_files; on an exception it is logged and the
        /// result stays false.
        /// </summary>
        private bool CheckForExisting(string file)
        {
            bool retval = false;
            try
            {
                if (m_email_files.Contains(file))
                {
                    retval = true;
                }
                else
                    retval = false;
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "CheckForExsistance", e);
            }
            return retval;
        }
        /// <summary>
        /// Writes the machine details, then the product line between two banner lines.
        /// </summary>
        private void LogMachineDetails()
        {
            Exception ex = new Exception();
            try
            {
                m_LogObj.LogMachineDetails();
                
                m_LogObj.LogProductDetails("************************Product Details**************************");
                m_LogObj.LogProductDetails(ApplicationSettingInfo.Company + " " + ApplicationSettingInfo.Product + " " + ApplicationSettingInfo.Version);
                m_LogObj.LogProductDetails("****************************************************************");
            }
            catch(Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "LogMachineDetails", e);
            }
        }
        /// <summary>
        /// Disposes the designer's component container, which holds the image list, when the
        /// control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Shows the About dialog modally, owned by this control.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                About_us us = new About_us(m_LogObj);
                us.ShowDialog(this);
                us = null;
            }
            catch(Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "aboutToolStripMenuItem_Click", ex);
            }
        }
        /// <summary>
        /// Asks for confirmation before the host closes. No or Cancel keeps it open; otherwise the
        /// current process is ended at once.
        /// </summary>
        private void p_parentform_FormClosing(Object sender, FormClosingEventArgs e)
        {
            try
            {
                Confirm_prompt prompt = new Confirm_prompt();
                prompt.ShowPrompt("Do you want to close the application ?", null);
                // Any other dialog result lets the close go on to KillProcess.
                if (prompt.DialogResult == DialogResult.No || prompt.DialogResult == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                // Process.Kill on the current process ends it right away, so nothing after this
                // call and no later closing or dispose code runs.
                KillProcess();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "p_parentform_FormClosing", ex);
            }
        }
        /// <summary>
        /// Ends the current process; a failure is only logged, and the normal close then continues.
        /// </summary>
        private void KillProcess()
        {
            try
            {
                Process process;
                process = Process.GetCurrentProcess();
                if (process != null)
                    process.Kill();
            }
            catch(Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "KillProcess", ex);
            }
        }
        /// <summary>
        /// Opens the configured purchase address in the same way as the link boxes; the item is
        /// shown only in demo mode.
        /// </summary>
        private void buymenuitem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
                myProcess.StartInfo.FileName = "iexplore";
                myProcess.StartInfo.Arguments = ApplicationSettingInfo.BuyWebsite;
                if (!string.IsNullOrEmpty(ApplicationSettingInfo.BuyWebsite))
                {
                    myProcess.Start();
                }
            }
            catch(Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "buymenuitem_Click", ex);
            }
        }
        /// <summary>
        /// Opens the configured help address in the same way.
        /// </summary>
        private void helpContentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
                myProcess.StartInfo.FileName = "iexplore";
                myProcess.StartInfo.Arguments = ApplicationSettingInfo.HelpContent;
                if (!string.IsNullOrEmpty(ApplicationSettingInfo.HelpContent))
                {
                    myProcess.Start();
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "helpContentToolStripMenuItem_Click", ex);
            }
        }
        /// <summary>
        /// A click on the menu strip closes the file/folder drop-down if it is open.
        /// </summary>
        private void menuStrip1_Click(object sender, EventArgs e)
        {
            if (Select_Files_Dropdown_box_Clicked_panel.Visible)
            {
                Select_Files_Dropdown_box_Clicked_panel.Visible = false;
                Select_Files_Dropdown_box_Clicked_panel_files.Visible = false;
                Select_Files_Dropdown_box_Clicked_panel_folder.Visible = false;
            }
        }
        /// <summary>
        /// Registration check run at start-up for the NSF reader: it clears a result setting, runs
        /// Controller.exe with argument "1" next to the assembly and waits for it, then reads the
        /// result back. It returns true only for "PASS" and after SysUtil.CheckPrerequisite
        /// completes.
        /// </summary>
        private bool checkPrerequisite(bool CheckOnce)
        {

            try
            {
                
                // Requests checks of both the LotusNotes and NLSXBE items.
                Requisite pRequisite = new Requisite();
                pRequisite.LotusNotes = true;
                pRequisite.NLSXBE = true;

                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);

                bool IsKickResult = false;

                string AssemblyPath = Assembly.GetExecutingAssembly().Location;
                string Dir = System.IO.Path.GetDirectoryName(AssemblyPath);
                string AppPath = Dir.TrimEnd('\\') + @"\" + "Controller.exe";
                // Clearing the result first means a value left from an earlier run cannot be read
                // as this run's result.
                Settings.AddKeyValueinAppSetting("KICKSTARTRESULT", ""); //To initialize it

                Process p1 = new Process();
                p1.StartInfo.FileName = AppPath;
                p1.StartInfo.Arguments = "1";
                p1.Start();
                // Waits for the helper to exit so its result has been written before it is read.
                p1.WaitForExit();
                string strIsKickResult = Settings.GetSettingValue("KICKSTARTRESULT");
                // Only spaces are trimmed, so " PASS " counts as a pass while any other value,
                // such as "pass", fails.
                strIsKickResult = strIsKickResult.Trim(' ');

                if (strIsKickResult == "PASS")
                    IsKickResult = true;
                else
                    IsKickResult = false;

                // A failed result shows a message and returns false, which makes SettingThemes
                // remove the stored path.
                if (!IsKickResult)
                {
                    Prompt_Messages prompt = null;
                    prompt = new Prompt_Messages(null);
                    prompt.ShowPrompt("Lotus Notes Apis not able to register.", null);
                    prompt = null;
                    return false;
                }

                SysUtil.CheckPrerequisite(pRequisite, true);

            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "checkPrerequisite", e);
                // Any exception, such as Controller.exe missing, counts as a failure.
                return false;
            }
            return true;

        }
        /// <summary>
        /// Menu action shown only for the NSF reader: it runs the prerequisite check on a Requisite
        /// object and then shows the Prerequesite dialog built with that same object.
        /// </summary>
        private void checkPrerequisiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Requisite pRequisite = new Requisite();
            pRequisite.LotusNotes = true;
            pRequisite.NLSXBE = true;
            Prerequesite prerequesite = new Prerequesite(pRequisite);
            SysUtil.CheckPrerequisite(pRequisite, true);
            prerequesite.ShowDialog();
        }
        /// <summary>
        /// A click on the empty panel closes the drop-down if it is open, in the same way as a menu
        /// strip click.
        /// </summary>
        private void MainPanel_MouseClick(object sender, MouseEventArgs e)
        {
            if (Select_Files_Dropdown_box_Clicked_panel.Visible)
            {
                Select_Files_Dropdown_box_Clicked_panel.Visible = false;
                Select_Files_Dropdown_box_Clicked_panel_files.Visible = false;
                Select_Files_Dropdown_box_Clicked_panel_folder.Visible = false;
            }
        }
    }
}
