/*
 * Runs one export of mailbox source files into PST output inside a progress window, with per-file
 * counts in a grid and a progress bar. StartExporting walks the file list: it finds the reader and
 * writer plugin classes in embedded XML, loads a reader for each file, creates a PST writer (one
 * shared writer in merge mode, one per file otherwise) and calls Scan. The reader then raises
 * folder events, which fill m_poolFolders and add folders to the writer. It also raises item
 * events, which pass through ExportItem to per-type methods that call AddItem and update counters,
 * the grid and the failed-path table. Each item handler waits on pauseevent after its item, so the
 * Pause, Stop, close and drive-full prompts can hold the export thread; grid and bar updates use
 * Invoke, and several act only when StartExporting runs on a worker thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Xml;
using System.Text.RegularExpressions;
using System.Threading;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.Writer;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.ReaderManager;
using TORTEZA.WriterManager;
using RalteVik.Models;
using TORTEZA.Writer.SysWriterCommon;
using TORTEZA.MessagingHelper;
using LOGUI = Logger.ExceptionLogger;
using CreateParams = TORTEZA.Writer.CreateParams;

namespace RalteVik
{
    /// <summary>
    /// The reader kind, writer kind, logger, reader and writer objects and DestinationFileName are
    /// static, so every instance of this form shares one copy of each.
    /// </summary>
    public class ExportProgress : Form
    {
        #region  Global Variable Declaration
        
        /// <summary>
        /// Passed as the class tag in LogError calls made from this form.
        /// </summary>
        const string CLASS_NAME = "Export_Progress";
        /// <summary>
        /// Static so the static helpers can log; set by the constructor. Every catch block calls
        /// it, so a null logger turns a handled error into a NullReferenceException.
        /// </summary>
        static LOGUI m_LogObj = null;
        /// <summary>
        /// Reader and writer kinds taken from the processing attributes; both start as UNKNOWN, and
        /// StartExporting returns false at once while either is still UNKNOWN. Static so static
        /// helpers such as SetPSTExprtParams can branch on the reader kind.
        /// </summary>
        static Readers Reader = Readers.UNKNOWN;
        static Writers Writer = Writers.UNKNOWN;
        /// <summary>
        /// Source paths in processing order; StartExporting sets it to null after the last file, so
        /// a percentage helper that reads files.Count afterwards catches the error and returns -1.
        /// </summary>
        List<string> files = null;
        /// <summary>
        /// The current reader and writer; item, button and drive-full handlers reach them through
        /// these fields, and ReleaseReaderResources and ReleaseWriterResources set them back to
        /// null.
        /// </summary>
        internal static IReader2 m_IReaderObj = null;
        internal static IWriter m_IWriterObj = null;
        /// <summary>
        /// Output folder: the folder part of the destination path in merge mode, otherwise the
        /// destination path itself.
        /// </summary>
        internal string DestinationFolderPath = null;
        /// <summary>
        /// Name of the PST being written. Merge mode takes it from the destination path; per-file
        /// mode starts from the source name cut to 20 characters, and SetPSTExprtParams then
        /// replaces it with the name actually used, including any "(n)" suffix. The export methods
        /// join it into every item's destination folder path.
        /// </summary>
        internal static string DestinationFileName = null;
        /// <summary>
        /// Maps a folder ID string to the Folder built from the reader's folder event. Item exports
        /// look up their folder here, and an item whose folder ID is not pooled is not written.
        /// Cleared at the start of each PFC file and after each Complete-report folder walk.
        /// </summary>
        internal Dictionary<string, Folder> m_poolFolders = null;
        /// <summary>
        /// Per-file working folder: Common.TempFolderPath plus a fresh GUID. The reader gets it as
        /// its destination, the writer and MailManipulator use it for temporary storage, and
        /// ClearTempFiles deletes it.
        /// </summary>
        internal string TempPath = null;
        /// <summary>
        /// Source path being scanned; the folder handler uses it to name EML, MSG and DXL folders,
        /// and the export methods take its folder as the start of the fallback item path kept for
        /// failed items.
        /// </summary>
        string CurrentFile = null;
        string ExportFileExtension = null;
        /// <summary>
        /// Starts signalled. Every item handler calls WaitOne after exporting, so Reset holds the
        /// reader thread after its current item and Set lets it go on.
        /// </summary>
        private ManualResetEvent pauseevent = new ManualResetEvent(true);
        Prompt_Messages message = null;
        /// <summary>
        /// GUID of the grid row being updated, matched against hidden column 0. Complete and
        /// DualTier reports make a new one for each file; SingleTier makes one for the whole run.
        /// </summary>
        string m_UniqueId = string.Empty;
        bool m_isMergePST = false;
        /// <summary>
        /// In merge mode, set once the shared PST writer exists so that later files reuse it.
        /// </summary>
        bool FILE_CREATED = false;
        /// <summary>
        /// Tells the stop, close and drive-full handlers whether the user paused; they call Set on
        /// pauseevent only when it is false, so a paused export stays paused after a cancelled
        /// prompt.
        /// </summary>
        bool PAUSED = false;
        /// <summary>
        /// Set while the stop prompt is open and after a confirmed stop; the finally block of
        /// StartExporting shows the success prompt only when it is false.
        /// </summary>
        bool STOPPED_BUTTON_CLICKED = false;
        private BindingSource bsrc = null;
        /// <summary>
        /// dtbl backs the status grid through bsrc; fail_dtbl holds one row per failed item or
        /// unreadable source path and is written to the "_Failed.csv" report.
        /// </summary>
        private DataTable dtbl = null;
        DataTable fail_dtbl = null;
        /// <summary>
        /// Success (s) and failure (f) counters per item type: mail, calendar, contact, task,
        /// journal and notes. Complete and DualTier reports reset them for each file; SingleTier
        /// never resets them, so its totals cover the whole run.
        /// </summary>
        int sm_counter = 0;
        int fm_counter = 0;
        int scal_counter = 0;
        int fcal_counter = 0;
        int scontc_counter = 0;
        int fcontc_counter = 0;
        int stsk_counter = 0;
        int ftsk_counter = 0;
        int sjournl_counter = 0;
        int fjournl_counter = 0;
        int snotes_counter = 0;
        int fnotes_counter = 0;
        /// <summary>
        /// Every per-file temp folder created during the run is appended here.
        /// </summary>
        internal List<string> TemporaryLocation = new List<string>();
        /// <summary>
        /// Divisor in the branch of CalculatePercentage_Filewise used for readers other than OLM
        /// and PFC; when it is 0 that division throws and the method returns -1, which
        /// UpdateProgressbar ignores.
        /// </summary>
        internal int TotalFilesCount = 0;
        internal Dictionary<FolderID, bool> Folder_items = new Dictionary<FolderID, bool>();
        internal ReaderEvents RdrEvntObj = null; 
        /// <summary>
        /// When true, EML, MSG and DXL folders all map to "\All Mails", PFC mail goes under the
        /// mailbox name, and the folder handler skips AddFolder on the writer.
        /// </summary>
        internal bool isSingleFolder = false;
        /// <summary>
        /// OLM demo state: the folder ID (the folder name for notes, tasks, journals and
        /// distribution lists) last seen, and how many items were written in it. The count restarts
        /// when the folder changes, and items past 10 in one folder are skipped.
        /// </summary>
        string m_strTempFolderId = null;
        int m_DemoCounter = 0;
        int m_tempfolderid = 0;
        /// <summary>
        /// Counts files started in this run; the OLM and PFC progress formula uses it to count
        /// finished files.
        /// </summary>
        int m_TotalSuccessCount = 0;
        int m_ExportedFileCount = 0;
        /// <summary>
        /// Keeps SingleTier reports to a single grid row for the whole run.
        /// </summary>
        private bool SingleRowAdded = false;
        /// <summary>
        /// Mailbox name from the reader's mailbox event; a single-folder PFC export uses it,
        /// without extension, as the folder path.
        /// </summary>
        string m_MailboxName = null;

        /// <summary>
        /// Second set of item counters. The Complete folder walk resets all of them after each
        /// folder (the DualTier walk only the mail pair), so StopExportIfDemo applies the demo
        /// limit per folder for Complete reports.
        /// </summary>
        int DEMO_sm_counter = 0, DEMO_fm_counter = 0, DEMO_scal_counter = 0,
          DEMO_fcal_counter = 0, DEMO_scontc_counter = 0, DEMO_fcontc_counter = 0,
           DEMO_stsk_counter = 0, DEMO_ftsk_counter = 0, DEMO_sjournl_counter = 0,
          DEMO_fjournl_counter = 0, DEMO_snotes_counter = 0, DEMO_fnotes_counter = 0;

        /// <summary>
        /// ExportItem locks on this, so item events arriving on different threads reach the writer
        /// and the counters one at a time.
        /// </summary>
        private object lock_object = new object();
        #endregion
        
        #region  Constructor One to Start and Initialize variable 

        /// <summary>
        /// Pass p_isMerge true with a full PST file path to merge all sources into that one file;
        /// otherwise p_DestinationPath is the output folder. p_Processing_attributes must hold a
        /// Readers value at [0] and a Writers value at [1]; when it is null the previous static
        /// kinds remain. ApplicationSettingInfo.ReportTypeInfo must be set first, because
        /// AddColumnnDatatbl builds the grid columns from it.
        /// </summary>
        public ExportProgress(List<string> p_files, LOGUI p_LogObj, object[] p_Processing_attributes, string p_DestinationPath, bool p_isMerge,bool p_isSingleFolder=false)
        {
            InitializeComponent();
            m_isMergePST = p_isMerge;
            if (p_Processing_attributes != null)
            {
                // Both entries are cast directly to the enum types, so any other object at these
                // positions throws and construction fails.
                Reader = (Readers)p_Processing_attributes[0];
                Writer = (Writers)p_Processing_attributes[1];
            }
            m_LogObj = p_LogObj;
            if (!string.IsNullOrEmpty(p_DestinationPath))
            {
                if (m_isMergePST)
                {
                    // For example "D:\out\all.pst" gives the folder "D:\out" and the file name
                    // "all.pst".
                    DestinationFolderPath = Path.GetDirectoryName(p_DestinationPath);
                    DestinationFileName = Path.GetFileName(p_DestinationPath);
                }
                else DestinationFolderPath = p_DestinationPath;
            }
            files = p_files;
            SettingButtonVisisbilty();
            // The Pause handler is wired here rather than in InitializeComponent; okbtn_Click
            // removes it again.
            pausebtn.Click += new EventHandler(pausebtn_Click);
            PAUSED = false;
            // Must run after InitializeComponent, because it binds the new table to
            // Current_status_grid_1.
            AddColumnnDatatbl();
            isSingleFolder = p_isSingleFolder;
        }

        # endregion

        #region Cotrolbox events and  setting button visibilty

        private void SettingButtonVisisbilty()
        {
            // Running state: only Pause and Stop show; Resume appears after a pause, Save Report
            // and OK after the export ends or is stopped.
            try
            {
                pausebtn.Visible = true;
                resumebtn.Visible = false;
                stopbtn.Visible = true;
                savereportbtn.Visible = false;
                okbtn.Visible = false;
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "SettingButtonVisisbilty", e);
            }
        }


        
        // Picture Compare Functions;
        private static bool CompareImages(Bitmap image1, Bitmap image2)
        {
            // Compares pixel by pixel with GetPixel and returns false at the first differing pixel
            // or when the sizes differ. The report writer uses it to tell which status image a
            // grid cell holds, so the cost grows with image area times the number of rows.
            if (image1.Width == image2.Width && image1.Height == image2.Height)
            {
                for (int i = 0; i < image1.Width; i++)
                {
                    for (int j = 0; j < image1.Height; j++)
                    {
                        if (image1.GetPixel(i, j) != image2.GetPixel(i, j))
                        {
                            return false;

                        }

                    }
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region  Migration

        /// <summary>
        /// Runs the whole export on the calling thread and returns when every file is done, when
        /// the loop breaks on the demo limit, or after a caught exception. Returns false for
        /// unknown reader or writer kinds, a null or empty file list, or any exception; true
        /// otherwise, including after a user stop. Each file gets its own temp folder, reader, row
        /// GUID and, unless merging, writer, all released before the next file.
        /// </summary>
        internal bool StartExporting()
        {
            CreateParam objCreParam = null;
            ReaderScanParam objScanParams = null;
            CreateWriterParams objWriterParams = null;
            object objFileObject = null;
            string ReaderClassName = string.Empty;
            string WriterClassName = string.Empty;
            // A prompt form is made up front; the finally block reuses it for the success message
            // or creates another.
            message = new Prompt_Messages(null);
            DateTime Start_time = default(DateTime);
            DateTime End_time = default(DateTime);
            string Duration_time = string.Empty;
            int ProcessedFileCounter = 0;
            // Becomes true only after the loop and the final release finish without an exception;
            // the finally block shows success only then.
            bool blExportCompleted = false;
            STOPPED_BUTTON_CLICKED = false;
            // Restarts the file count used by the OLM and PFC progress formula.
            m_ExportedFileCount = 0;
            try
            {
                try
                {

                    // Returning here still runs the finally block, which switches the buttons to
                    // OK and Save Report but shows no success message.
                    if(Reader==Readers.UNKNOWN || Writer==Writers.UNKNOWN)
                    return false;

                    if (files == null || files.Count == 0)
                        return false;

                    // Plugin folder: Common.DynamicDllPath with any trailing backslash removed,
                    // then the company and installer version as subfolders.
                    string strDynamicPath = Common.DynamicDllPath.TrimEnd('\\') + "\\" + ApplicationSettingInfo.Company + "\\" + ApplicationSettingInfo.InstallerVersion;
                    // Both lookups write the resolved DLL locations into ApplicationSettingInfo;
                    // ClearTempFiles and the stop, close and drive-full handlers later read
                    // RDll_Path from there.
                    GetClassNameFromReaderXMLFile(out ReaderClassName, out ApplicationSettingInfo.RDll_Path, strDynamicPath);
                    GetClassNameFromWriterXMLFile(out WriterClassName, out ApplicationSettingInfo.WDll_Path, strDynamicPath);

                    string ReaderDllName = ApplicationSettingInfo.RDll_Path;
                    string WriterDllName = ApplicationSettingInfo.WDll_Path;
                    // objReaderParams is filled by CreateScanParams for each file (create params
                    // at [0], a fixed string at [1]); objWriterArgs carries the writer params at
                    // [0].
                    object[] objReaderParams = new object[2];
                    object[] objWriterArgs = new object[1];
                   
                    
                    Start_time = DateTime.Now;

                    // Shows the demo limit prompt once, before any file is processed.
                    if (Common.IsDemoVersion)
                    {
                        GiveDemoLimitationCountInfo();
                    }
                    foreach (string File_Name in files)
                    {
                        
                        // Complete and DualTier reports get one row per source file, so the
                        // per-type counters start from zero for each file.
                        if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete || ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                        {
                            sm_counter = 0;
                            fm_counter = 0;
                            scal_counter = 0;
                            fcal_counter = 0;
                            scontc_counter = 0;
                            fcontc_counter = 0;
                            stsk_counter = 0;
                            ftsk_counter = 0;
                            sjournl_counter = 0;
                            fjournl_counter = 0;
                            snotes_counter = 0;
                            fnotes_counter = 0;
                            // Counted before the reader is loaded, so a file that fails to open
                            // still counts as started.
                            m_ExportedFileCount++;
                            // The new GUID ties this file's row to the updates made by the item
                            // handlers.
                            m_UniqueId = Guid.NewGuid().ToString();
                            AddRowStatus(File_Name, m_UniqueId, ProcessedFileCounter);
                        }
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                        {
                            m_ExportedFileCount++;
                            if (!SingleRowAdded)
                            {
                                m_UniqueId = Guid.NewGuid().ToString();
                                AddRowStatus(File_Name, m_UniqueId, ProcessedFileCounter);
                                SingleRowAdded = true;
                            }
                           
                        }

                         // PFC files empty the folder pool first so folder IDs from the previous
                         // file cannot match items of this one.
                         if (Reader == Readers.PFC)
                        {
                            if (m_poolFolders != null)
                            {
                                m_poolFolders.Clear();
                            }
                        }


                        CurrentFile = File_Name;
                        // A fresh GUID per file keeps the temp folders of successive files apart;
                        // TempPath must be set before CreateScanParams, which hands it to the
                        // reader.
                        Common.AppDir_Guid = Guid.NewGuid().ToString();
                        TempPath = Common.TempFolderPath + Common.AppDir_Guid;
                        if (TemporaryLocation != null)
                            TemporaryLocation.Add(TempPath);
                        if (!Directory.Exists(TempPath))
                            Directory.CreateDirectory(TempPath);

                        // Only the source path is set; the other scan fields are passed on as
                        // null.
                        objScanParams = new ReaderScanParam();
                        objScanParams.FILE_PATH = File_Name;
                        objScanParams.EXTRA_FILE_PATH = null;
                        objScanParams.DESERIALIZE_FILE_PATH = null;
                        objScanParams.READER_TYPE = null;
                        
                        CreateScanParams(objScanParams, ref objCreParam, objFileObject, objReaderParams);
                        

                        ReaderManager objReaderManager = new ReaderManager();
                        // A failed load is logged and the reader set to null; RegisterCntrlEvents
                        // returns at once on null, and the load is tried once more below.
                        try
                        {
                        m_IReaderObj = (IReader2)objReaderManager.GetReader(ReaderDllName, ReaderClassName, objReaderParams);
                        }
                        catch (Exception ex)
                        {
                            m_LogObj.LogError("m_IReaderObj is NULL", "", ex);
                            m_IReaderObj = null;
                        }
                        RdrEvntObj = new ReaderEvents();
                        RegisterCntrlEvents(m_IReaderObj, RdrEvntObj);
                        if (null == m_IReaderObj)
                        {
                            // Second attempt; an exception here is not caught locally and ends the
                            // whole export through the outer catch.
                            m_IReaderObj = (IReader2)objReaderManager.GetReader(ReaderDllName, ReaderClassName, objReaderParams);
                            RegisterCntrlEvents(m_IReaderObj, RdrEvntObj);

                            // Both attempts failed: the file is marked failed, its temp folder is
                            // removed and the loop moves on without creating a writer for it.
                            if (null == m_IReaderObj)
                            {
                                m_LogObj.LogError("", "", "Corrupted Headers");
                                if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)||(ApplicationSettingInfo.ReportTypeInfo==ReportType.Complete))
                                {
                                    Failed(m_UniqueId);
                                }
                                else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                                {
                                    if (Common.IsDemoVersion)
                                    {
                                        int readerCount_demo = sm_counter + fm_counter;
                                        // In a demo run, reaching the 10-item limit here ends the
                                        // whole loop, not just this file.
                                        if (StopExportIfDemo())
                                        {
                                            break;
                                        }
                                        else UpdateColumnStatus(fm_counter, m_UniqueId, 2, File_Name);
                                    }
                                    else
                                        UpdateColumnStatus(fm_counter, m_UniqueId, 2, File_Name);

                                    // The cell receives the failure count before this file is
                                    // added, then the counter rises; the first unreadable file
                                    // writes 0 and leaves fm_counter at 1. Passing column 2 with
                                    // File_Name also puts the path in the failed list.
                                    fm_counter += 1;
                                }
                                ReleaseReaderResources();
                                // The temp folder is removed even though no reader ran for this
                                // file.
                                ClearTempFiles(TempPath, ApplicationSettingInfo.RDll_Path);
                                ProcessedFileCounter++;                                
                                continue;
                            }
                        }
                        else
                        {
                            /** To add only one pst file for each pst files indiviuallu saving**/
                            /* If multiple pst files are added to merge,then only first pst files is being used for export process*/
                            if (m_isMergePST)
                            {
                                // Merge mode: the writer is created by the first file that loads a
                                // reader and kept for every later file; ReleaseWriterResources is
                                // skipped per file and runs only after the loop.
                                if (FILE_CREATED == false)
                                {
                                    if ((Writer == Writers.PST))
                                    {
                                        WriterManager objWriterManager = new WriterManager();
                                        // Merge mode uses the DestinationFileName taken from the
                                        // destination path in the constructor.
                                        objWriterParams = CreateWriterParameters(Writer, DestinationFileName);
                                        objWriterArgs[0] = objWriterParams;
                                        m_IWriterObj = (IWriter)objWriterManager.GetWriter(WriterDllName, WriterClassName, objWriterArgs);
                                        // Lets the writer raise OnExportDriveFull instead of
                                        // failing when the disk fills; the drive-full handler sets
                                        // this to false when the user declines to continue.
                                        m_IWriterObj.DiskFullContinue = true;
                                        FILE_CREATED = true;
                                    }
                                }
                            }

                            /** To add multiple pst files indiviuallu saving**/
                            else
                            {
                                // Per-file mode: a new PST for each source, named from the source
                                // file name cut to 20 characters; "QuarterlyArchiveMailbox.mbox"
                                // becomes "QuarterlyArchiveMail", to which SetPSTExprtParams adds
                                // ".pst".
                                if ((Writer == Writers.PST))
                                {
                                    WriterManager objWriterManager = new WriterManager();
                                    // Overwrites the shared DestinationFileName for each file; the
                                    // export methods read it while this file is scanned.
                                    DestinationFileName = Path.GetFileName(File_Name);
                                    if (DestinationFileName.Length > 20)
                                    {
                                        DestinationFileName = DestinationFileName.Substring(0, 20);
                                    }
                                    objWriterParams = CreateWriterParameters(Writer, DestinationFileName);
                                    objWriterArgs[0] = objWriterParams;
                                    m_IWriterObj = (IWriter)objWriterManager.GetWriter(WriterDllName, WriterClassName, objWriterArgs);
                                    m_IWriterObj.DiskFullContinue = true;
                                }
                            }
                        }
                        if (m_IWriterObj != null)
                        {
                            // Removing before adding keeps a single subscription when the same
                            // merge writer passes here for each file.
                            m_IWriterObj.OnExportDriveFull -= new ExportDriveFull(m_IWriterObj_OnExportDriveFull);
                            m_IWriterObj.OnExportDriveFull += new ExportDriveFull(m_IWriterObj_OnExportDriveFull);
                        }
                      
                        CheckItemType objCheckItemFilter = new CheckItemType();
                        // bChkAll asks the reader for all item types.
                        objCheckItemFilter.bChkAll = true;


                        GetParams objGetParams = new GetParams();
                        objGetParams.AttachFilter = new AttachFilterOptions();
                        // Only NSF readers change these parameters.
                        SetGetParamAccoringToReader(ref objGetParams);

                        ScanParams objScanParam = null;

                      
                        // Scan type: OLM always gets a complete scan. In demo mode Complete and
                        // DualTier reports also get one and other reports a normal scan; outside
                        // demo mode a Complete report gets a normal scan and the others a complete
                        // scan.
                        if (Common.IsDemoVersion)
                        {
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete || ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            {
                                objScanParam = new ScanParams(ScanType.TYPE_COMPLETE_SCAN, 1, TORTEZA.MailExaminerCommon.Mode.MODE_READ, objCheckItemFilter, objGetParams);
                            }
                            else if (Reader == Readers.OLM)
                            {
                                objScanParam = new ScanParams(ScanType.TYPE_COMPLETE_SCAN, 1, TORTEZA.MailExaminerCommon.Mode.MODE_READ, objCheckItemFilter, objGetParams);
                            }
                            else
                                objScanParam = new ScanParams(ScanType.TYPE_NORMAL_SCAN, 1, TORTEZA.MailExaminerCommon.Mode.MODE_READ, objCheckItemFilter, objGetParams);

                        }
                        else
                        {

                            if (Reader == Readers.OLM)
                            {
                                objScanParam = new ScanParams(ScanType.TYPE_COMPLETE_SCAN, 1, TORTEZA.MailExaminerCommon.Mode.MODE_READ, objCheckItemFilter, objGetParams);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                            {
                                objScanParam = new ScanParams(ScanType.TYPE_NORMAL_SCAN, 1, TORTEZA.MailExaminerCommon.Mode.MODE_READ, objCheckItemFilter, objGetParams);
                            }
                            else
                                objScanParam = new ScanParams(ScanType.TYPE_COMPLETE_SCAN, 1, TORTEZA.MailExaminerCommon.Mode.MODE_READ, objCheckItemFilter, objGetParams);
                        }
                        var readerCount = sm_counter + fm_counter;
                        // For readers other than OLM, SingleTier runs check the demo limit before
                        // scanning, so once 10 items are counted no further file is opened.
                        if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                        {
                            if (StopExportIfDemo())
                            {
                                break;
                            }
                        }

                        if (null != m_IReaderObj)
                        {
                            // A false Scan is not treated as a failure for Complete and DualTier:
                            // the row is simply marked complete. For SingleTier outside demo mode
                            // the file counts as one failure and its path goes to the failed list.
                            if (!m_IReaderObj.Scan(objScanParam))
                            {
                                if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete) || (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo))
                                {
                                    Completion(m_UniqueId);
                                }
                                else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                                {
                                    if (!Common.IsDemoVersion)
                                    {
                                        UpdateColumnStatus(fm_counter, m_UniqueId, 2, File_Name);
                                        fm_counter += 1;
                                    }
                                    else
                                    {
                                        if (StopExportIfDemo())
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // For readers other than OLM after a successful scan, Complete and
                                // DualTier reports walk the pooled folders and request each
                                // folder's items, which arrive through the item handlers
                                // registered above.
                                if (Reader != Readers.OLM)
                                {
                                    uint folderCountInfo = 0;

                                    if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                                    {
                                        int loop = 0;
                                        if (m_poolFolders != null)
                                        {
                                            foreach (KeyValuePair<string, Folder> kvp in m_poolFolders)
                                            {

                                                Folder tp = kvp.Value;
                                                if (tp != null)
                                                {
                                                    // Each GetFolderItems call makes the reader report
                                                    // that folder's items; Reset is called on the reader
                                                    // after each folder.
                                                    m_IReaderObj.GetFolderItems(objGetParams, tp.m_objFolderID);
                                                    m_IReaderObj.Reset();
                                                    // Zeroing these after each folder gives the Complete
                                                    // report its 10-items-per-folder demo limit.
                                                    DEMO_sm_counter = 0;
                                                    DEMO_fm_counter = 0;
                                                    DEMO_scal_counter = 0;
                                                    DEMO_fcal_counter = 0;
                                                    DEMO_scontc_counter = 0;
                                                    DEMO_fcontc_counter = 0;
                                                    DEMO_stsk_counter = 0;
                                                    DEMO_ftsk_counter = 0;
                                                    DEMO_sjournl_counter = 0;
                                                    DEMO_fjournl_counter = 0;
                                                    DEMO_snotes_counter = 0;
                                                    DEMO_fnotes_counter = 0;
                                                }
                                                // With a single source file the bar follows folders:
                                                // after folder 3 of 12 it shows 3*100/12 = 25.
                                                if (files.Count == 1)
                                                {
                                                    loop++;
                                                    var percentage = CalculatePercentage_Folderwise(loop, m_poolFolders.Count);
                                                    UpdateProgressbar(percentage);
                                                }
                                            }
                                        }
                                        // The pool is emptied after the walk so the next file
                                        // starts with no folders.
                                        if (m_poolFolders != null)
                                            m_poolFolders.Clear();

                                    }
                                    else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo || ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                                    {
                                        int loop = 0;
                                        foreach (KeyValuePair<string, Folder> kvp in m_poolFolders)
                                        {
                                            Folder tp = kvp.Value;
                                            if (tp != null)
                                            {
                                                m_IReaderObj.GetFolderItems(objGetParams, tp.m_objFolderID);
                                                m_IReaderObj.Reset();
                                                // The DualTier walk resets only the mail pair of
                                                // demo counters; the other types keep counting
                                                // across folders.
                                                DEMO_sm_counter = 0;
                                                DEMO_fm_counter = 0;
                                            }
                                            if (files.Count == 1)
                                            {
                                                loop++;
                                                var percentage = CalculatePercentage_Folderwise(loop, m_poolFolders.Count);
                                                UpdateProgressbar(percentage);
                                            }
                                        }
                                    }


                                }
                                // Puts the completion image in this file's status cell.
                                if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo) || (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                                {
                                    Completion(m_UniqueId);
                                }
                            }
                        }

                        if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo) || (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                        {
                            // With several files, or any DualTier run, the bar follows files:
                            // finishing the 2nd of 4 gives (1+1)*100/4 = 50.
                            if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo) || files.Count > 1)
                            {
                                var percentage = CalculatePercentage_Folderwise(ProcessedFileCounter+1, files.Count);
                                UpdateProgressbar(percentage);
                            }
                        }
                        // Per-file teardown: drop the reader, delete this file's temp folder and
                        // the reader's temp folders, and release the per-file writer.
                        ReleaseReaderResources();
                        ClearTempFiles(TempPath, ApplicationSettingInfo.RDll_Path);
                        ProcessedFileCounter++;
                        if (!m_isMergePST)
                            ReleaseWriterResources();

                        if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete) || (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo))
                        {
                            // Clearing the GUID means the Completion call in the finally block
                            // matches no row for these report types; SingleTier keeps its GUID, so
                            // its single row is marked complete there.
                            m_UniqueId = null;
                        }
                        
                    }
                    End_time = DateTime.Now;
                    // The times pass through ToString and back through Convert.ToDateTime, so the
                    // sub-second part is lost.
                    Duration_time = CalculateDuration(Start_time.ToString(), End_time.ToString());
                    m_LogObj.LogError("", "", "TOTAL TIME REQUIRED FOR EXPORT => " + Duration_time);
                    // 100 passes the range check in UpdateProgressbar and fills the bar.
                    UpdateProgressbar(100);
                    // Releases the merge-mode writer, which was kept open across files.
                    ReleaseWriterResources();

                    files = null;
                    // Reached only when the loop and teardown ran without an exception.
                    blExportCompleted = true;
                }
                catch (Exception ex)
                {
                    m_LogObj.LogError(CLASS_NAME, "StartExporting", ex);
                    return false;
                }
            }
            finally
            {
                // The finally block runs after normal completion, early returns and caught
                // exceptions alike. Its UI part runs only when called off the UI thread: Invoke
                // then shows OK and Save Report and, after a full run without Stop, marks the
                // remaining row complete and shows the success prompt.
                if (this.InvokeRequired)
                {
                    MethodInvoker inv = delegate
                    {
                        UpdateProgressbar(100);
                        if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo) || (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete) || (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier))
                        {
                            if (!STOPPED_BUTTON_CLICKED && blExportCompleted)
                                Completion(m_UniqueId);
                        }

                        stopbtn.Visible = false;
                        resumebtn.Visible = false;
                        pausebtn.Visible = false;
                        savereportbtn.Visible = true;
                        okbtn.Visible = true;
                        if (blExportCompleted && !STOPPED_BUTTON_CLICKED)
                        {
                            Status_Label.Text = "Exporting Completed.";
                            if (message == null)
                                message = new Prompt_Messages(null);

                            message.StartPosition = FormStartPosition.CenterScreen;
                            message.BringToFront();
                            message.ShowPrompt("Exporting completed successfully.", this);
                            // The prompt form is dropped after showing, so the next prompt creates
                            // a new one.
                            message = null;
                        }
                    };
                    this.Invoke(inv);

                }
                // Both release methods do nothing when their field is already null, so repeating
                // them here matters only when the loop ended early.
                ReleaseReaderResources();
                ReleaseWriterResources();
               
            }
            return true;
        }



        // To release reader resourcers
        private static void ReleaseReaderResources()
        {
            // Only drops the reference; unlike the writer, no release call is made on the reader.
            if (m_IReaderObj != null)
            {
                m_IReaderObj = null;
            }
        }

        // To release writer resourcers
        private static void ReleaseWriterResources()
        {
            
            // The writer's Release is called before the reference is dropped; the stop, close and
            // drive-full handlers rely on this to let go of the output PST.
            if (m_IWriterObj != null)
            {
                m_IWriterObj.Release();
                m_IWriterObj = null;
            }
        }

        public int CalculatePercentage_Folderwise(int current_file_counter,int fileCounter)
        {
            // With one source file the result is current_file_counter out of fileCounter; with
            // more files fileCounter is ignored and files.Count is the divisor. Integer division
            // truncates, so 1 of 3 gives 33. A negative counter, a zero divisor or a null file
            // list yields -1, which UpdateProgressbar ignores.
            string strProcName = "CalculatePercentage";
            try
            {
                if (current_file_counter > -1)
                {
                    int percentage_of_current_pst;
                    if (files.Count == 1)
                    {
                        percentage_of_current_pst = (current_file_counter * 100) / fileCounter;
                        return percentage_of_current_pst;
                    }
                    else
                    {
                        percentage_of_current_pst = (current_file_counter * 100) / files.Count;
                        return percentage_of_current_pst;
                    }
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, strProcName, e);
                return -1;
            }
            return -1;
        }

        public int CalculatePercentage_Filewise(int success_count)
        {
            // For OLM and PFC, finished files count fully and the current file adds its share:
            // with 4 files, the 3rd file at 60 gives (3-1)*100/4 = 50 plus 60/4 = 15, so 65. Other
            // readers divide the success count by TotalFilesCount: 7 of 20 gives 35. A count of 0
            // with TotalFilesCount 1 returns 100; negative input returns -1.
            string strProcName = "CalculatePercentage";
            try
            {
                if ((Reader == Readers.OLM) || (Reader == Readers.PFC))
                {
                    var file_counter = (m_ExportedFileCount - 1) * 100 /files.Count;
                    file_counter = file_counter + ((success_count / files.Count));
                     return file_counter;
                }
                else if (success_count > -1)
                {
                   
                    if (success_count == 0 && TotalFilesCount == 1)
                    {
                        return 100;
                    }
                    int percentage_of_success = (success_count * 100) / TotalFilesCount;
                    return percentage_of_success;
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, strProcName, e);
                return -1;
            }
            return -1;
        }


        // To find out time elapsed in migration
        private string CalculateDuration(string Start_Time, string End_Time)
        {
            // Days are folded into hours, so 1 day, 2 h, 5 min and 9 s give "26 hrs: 05 mins: 09
            // Seconds". An empty end time returns an empty string; a parse failure is logged and
            // also gives an empty string.
            string strProcName = "CalculateDuration";
            TimeSpan ObjTmSpan = new TimeSpan();
            string Duration_Time = string.Empty;
            int Hours = 0;

            try
            {
                if (!string.IsNullOrEmpty(End_Time))
                {
                    DateTime ST = Convert.ToDateTime(Start_Time);
                    DateTime ET = Convert.ToDateTime(End_Time);
                    ObjTmSpan = ET - ST;
                    Hours = ObjTmSpan.Hours;
                    if (ObjTmSpan.Days > 0)
                    {
                        Hours = Hours + (ObjTmSpan.Days * 24);
                    }

                    Duration_Time = String.Format("{0:00} hrs: {1:00} mins: {2:00} Seconds",Hours, ObjTmSpan.Minutes, ObjTmSpan.Seconds);
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, strProcName, e);
            }

            return Duration_Time;
        }


        /**** To Calculate File size ****/
        private static double CalculateSize(FileInfo fileinfo)
        {
            // Size in KB with at most two decimals, passed through a string: 1536 bytes gives
            // "1.5", then 1.5. Files under 1024 bytes report 1. A missing file makes Length throw,
            // which is logged and gives 0.
            double intsize = 0;
            string strsize = string.Empty;
            try
            {
                if (fileinfo.Length >= 1024)
                    strsize = string.Format("{0:##.##}", (fileinfo.Length / 1024.0));
                else
                    strsize = string.Format("{0:##.##}", "1");

                if (!string.IsNullOrEmpty(strsize))
                {
                    intsize = Convert.ToDouble(strsize);
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "CalculateSize", e);
            }
            return intsize;
        }

        #endregion

        #region  To release memeory
        /// <summary>
        /// Deletes a per-file temp folder, then any "temp" or "TORTEZA_Temp" folders beside the
        /// reader DLL. Called after each file, after a confirmed stop, after a declined drive-full
        /// prompt and when the form closes.
        /// </summary>
        internal void ClearTempFiles(string p_path, string p_readerPath)
        {
            try
            {
                //To clear temp files.

                if (Directory.Exists(p_path))
                {
                    // Files are deleted one by one so each failure is logged separately; the
                    // recursive delete below then throws if anything is still locked, and the
                    // outer catch also skips the reader-folder part.
                    string[] files = Directory.GetFiles(p_path);
                    for (int i = 0; i < files.Length; i++)
                    {
                        try
                        {
                       if (File.Exists(files[i]))
                         File.Delete(files[i]);
                        }
                        catch (Exception ex)
                        {
                            m_LogObj.LogError(CLASS_NAME, "ClearTempFiles", ex);
                        }
                    }
                }
                if (Directory.Exists(p_path))
                    Directory.Delete(p_path, true);
                // When RDll_Path has no folder part, GetDirectoryName returns an empty string,
                // DirectoryInfo throws, and the error is only logged.
                string directory = Path.GetDirectoryName(p_readerPath);
                DirectoryInfo di = new DirectoryInfo(directory);
                DirectoryInfo[] subDirectories = di.GetDirectories();
                // To delete temp folders present beside the reader library.
                for (int i = 0; i < subDirectories.Length; i++)
                {
                    // Only subfolders named exactly "temp" or "TORTEZA_Temp", case-sensitive, are
                    // removed.
                    if (subDirectories[i].Name.Equals("temp") || subDirectories[i].Name.Equals("TORTEZA_Temp"))
                    {
                        string[] files = Directory.GetFiles(subDirectories[i].FullName);
                        for (int j = 0; j < files.Length; j++)
                        {
                            try
                            {
                            if (File.Exists(files[j]))
                                File.Delete(files[j]);
                            }
                            catch (Exception ex)
                            {
                                m_LogObj.LogError(CLASS_NAME, "ClearTempFiles", ex);
                            }
                        }
                        Directory.Delete(subDirectories[i].FullName, true);
                    }
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "ClearTempFiles", e);
            }
        }

        #endregion

        #region METHODS TO GET CLASS NAME + ASSEMBLY NAME + XML DETAILS

        /// <summary>
        /// Finds the reader plugin's factory class and DLL in the embedded Reader XML, among
        /// elements with the reader tag and Name, ClassName and Dll attributes. With
        /// ApplicationSettingInfo.ReaderName set, the first entry whose Name matches it, ignoring
        /// case, wins; otherwise the first whose Extensions attribute contains "*" plus the first
        /// scan extension. When nothing matches, the class name stays empty.
        /// </summary>
        private static void GetClassNameFromReaderXMLFile(out string p_FactoryClassName, out string p_DllName, string p_DynamicDllPath)
        {
            p_FactoryClassName = string.Empty;
            p_DllName = string.Empty;

            XmlNodeList nodelist = null;
            XmlDocument xmlDoc = null;
            string readerName = string.Empty;
            string strExt = string.Empty;
            string readerCanonicalClassName = string.Empty;
            string ReaderAssemblyInfo = string.Empty;
            try
            {
                // An empty ScanExtensionList throws here; the error is logged and both outputs
                // stay empty.
                strExt = "*" + ApplicationSettingInfo.ScanExtensionList[0].ToString();
                readerName = ApplicationSettingInfo.ReaderName;
                string xml = Properties.Resources.Reader.ToString();

                if (!String.IsNullOrEmpty(xml.ToString()))
                {
                    xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(xml);
                    nodelist = xmlDoc.GetElementsByTagName(Common.ReaderXMLTagName.ToString());

                    if (nodelist != null && nodelist.Count > 0)
                    {
                        foreach (XmlNode node in nodelist)
                        {
                            if (node != null && node.Name.ToLower() == Common.ReaderXMLTagName.ToLower() && node.Attributes["Name"] != null && node.Attributes["ClassName"] != null && null != node.Attributes["Dll"])
                            {
                                if (!string.IsNullOrEmpty(strExt))
                                {
                                    if (!string.IsNullOrEmpty(readerName))
                                    {
                                        if (readerName.ToLower() == node.Attributes["Name"].Value.ToLower())
                                        {
                                            p_FactoryClassName = node.Attributes["ClassName"].Value;
                                            p_DllName = node.Attributes["Dll"].Value;
                                            readerName = node.Attributes["Name"].Value;
                                            // The matching entry must also carry
                                            // ReaderAssemblyInfo; without it this line throws
                                            // after the class name and bare DLL name are set, and
                                            // the path resolution below is skipped.
                                            ReaderAssemblyInfo = node.Attributes["ReaderAssemblyInfo"].Value;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (node.Attributes["Extensions"].Value.ToLower().Contains(strExt.ToLower()))
                                        {
                                            p_FactoryClassName = node.Attributes["ClassName"].Value;
                                            p_DllName = node.Attributes["Dll"].Value;
                                            readerName = node.Attributes["Name"].Value;
                                            ReaderAssemblyInfo = node.Attributes["ReaderAssemblyInfo"].Value;
                                            break;
                                        }
                                    }
                                }
                                else if(!string.IsNullOrEmpty(readerName))
                                {
                                    if (node.Attributes["Name"].Value.ToLower() == readerName.ToLower())
                                    {
                                        p_FactoryClassName = node.Attributes["ClassName"].Value;
                                        p_DllName = node.Attributes["Dll"].Value;
                                        readerName = node.Attributes["Name"].Value;
                                        ReaderAssemblyInfo = node.Attributes["ReaderAssemblyInfo"].Value;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // If the DLL exists in the plugin folder, the output becomes its full path; if not
                // and GacMode is on, the ReaderAssemblyInfo value replaces it; otherwise the bare
                // Dll attribute value is returned.
                if (!File.Exists(p_DynamicDllPath.TrimEnd('\\') + "\\" + p_DllName))
                {
                    if (ApplicationSettingInfo.GacMode)
                        p_DllName = ReaderAssemblyInfo;
                }
                else
                    p_DllName = p_DynamicDllPath.TrimEnd('\\') + "\\" + p_DllName;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "GetClassNameFromReaderXMLFile", ex);
            }
            finally
            {
                xmlDoc = null;
                nodelist = null;
            }
        }

        /// <summary>
        /// Same lookup for the writer, using the embedded Writer XML and matching only by
        /// ApplicationSettingInfo.WriterName, ignoring case. A null WriterName makes the comparison
        /// throw, which is logged.
        /// </summary>
        private static void GetClassNameFromWriterXMLFile(out string p_FactoryClassName, out string p_DllName, string p_DynamicDllPath)
        {
            p_FactoryClassName = string.Empty;
            p_DllName = string.Empty;

            XmlDocument xmlDoc = null;
            XmlNodeList nodelist = null;

            string writerName = string.Empty;
            string strExt = string.Empty;
            string writerCanonicalClassName = string.Empty;
            string writerAssemblyInfo = string.Empty;

            try
            {
                writerName = ApplicationSettingInfo.WriterName;
                string xml = Properties.Resources.Writer.ToString();

                if (!String.IsNullOrEmpty(xml))
                {
                    xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(xml);
                    nodelist = xmlDoc.GetElementsByTagName(Common.WriterXMLTagName);
                    foreach (XmlNode node in nodelist)
                    {
                        if (node != null && node.Name.ToLower() == Common.WriterXMLTagName.ToLower() && node.Attributes["Name"] != null && node.Attributes["Dll"] != null && null != node.Attributes["ClassName"])
                        {
                            if (node.Attributes["Name"].Value.ToLower() == writerName.ToLower())
                            {
                                p_FactoryClassName = node.Attributes["ClassName"].Value;
                                p_DllName = node.Attributes["Dll"].Value;
                                writerAssemblyInfo = node.Attributes["WriterAssemblyInfo"].Value;
                                break;
                            }
                        }
                    }
                }
                // Same resolution as for the reader: the full path when the DLL is in the plugin
                // folder, the WriterAssemblyInfo value in GAC mode, otherwise the bare name.
                if (!File.Exists(p_DynamicDllPath.TrimEnd('\\') + "\\" + p_DllName))
                {
                    if (ApplicationSettingInfo.GacMode)
                        p_DllName = writerAssemblyInfo;
                }
                else
                    p_DllName = p_DynamicDllPath.TrimEnd('\\') + "\\" + p_DllName;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "GetClassNameFromWriterXMLFile", ex);
            }
            finally
            {
                xmlDoc = null;
                nodelist = null;
            }
        }

        #endregion

        #region To get Reader Name And Writer Name and Scaning Extension

        private static object[] GetReaderDetails(Readers p_Reader)
        {
            // Reads the DescriptionAttribute on the enum member and splits it on ';' into its
            // first four parts. A member without the attribute gives an array of four nulls; fewer
            // than four parts throws, which is logged and returns null.
            object[] str = new object[4];
            try
            {
                string Field_Name = p_Reader.ToString();
                FieldInfo field = p_Reader.GetType().GetField(Field_Name);
                DescriptionAttribute[] objAttrs = (DescriptionAttribute[])field.GetCustomAttributes(
                typeof(DescriptionAttribute), false);

                if (objAttrs != null && objAttrs.Length > 0)
                {
                    string[] Description_array = objAttrs[0].Description.ToString().Split(';');

                    str[0] = Description_array[0];
                    str[1] = Description_array[1];
                    str[2] = Description_array[2];
                    str[3] = Description_array[3];
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "GetReaderDetails", e);
                return null;
            }

            return str;
        }

        private static object[] GetWriterDetails(Writers p_Writer)
        {
            // Same as GetReaderDetails, for a Writers member.
            object[] str = new object[4];

            try
            {
                string Field_Name = p_Writer.ToString();
                FieldInfo field = p_Writer.GetType().GetField(Field_Name);


                DescriptionAttribute[] objAttrs = (DescriptionAttribute[])field.GetCustomAttributes(
                typeof(DescriptionAttribute), false);


                if (objAttrs != null && objAttrs.Length > 0)
                {
                    string[] Description_array = objAttrs[0].Description.ToString().Split(';');

                    str[0] = Description_array[0];
                    str[1] = Description_array[1];
                    str[2] = Description_array[2];
                    str[3] = Description_array[3];
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "GetWriterDetails", e);
                return null;
            }
            return str;
        }
        #endregion

        #region To create Reader and  assign reader events to call

        private void CreateScanParams(ReaderScanParam p_objReaderScanParam, ref CreateParam p_objGenCreateParam, object p_objFileObject, object[] p_objParams)
        {
            // Builds the reader's create parameters from the scan parameters: NSF gets an
            // NSFCreateParam, other readers a plain CreateParam. The destination is TempPath,
            // which must already hold the current file's temp folder; the folder is created if
            // absent. The result goes into p_objParams[0] for GetReader.
            try
            {
                if (Reader == Readers.NSF)
                {
                    p_objGenCreateParam = new NSFCreateParam();
                }
                else
                    p_objGenCreateParam = new CreateParam();

                if (p_objGenCreateParam != null)
                {
                    string guid = Guid.NewGuid().ToString();
                    p_objGenCreateParam.m_strSourcePath = p_objReaderScanParam.FILE_PATH;
                    p_objGenCreateParam.m_strDeSerialiseFilePath = p_objReaderScanParam.DESERIALIZE_FILE_PATH;
                    p_objGenCreateParam.m_ExtraFilesPath = p_objReaderScanParam.EXTRA_FILE_PATH;
                    p_objGenCreateParam.m_strFileType = p_objReaderScanParam.READER_TYPE;
                    p_objGenCreateParam.m_strDestinationPath = TempPath;
                }

                if (p_objGenCreateParam != null && !string.IsNullOrEmpty(p_objGenCreateParam.m_strDestinationPath))
                {
                    // CreateDirectory does nothing when the folder already exists.
                    Directory.CreateDirectory(p_objGenCreateParam.m_strDestinationPath);
                }
                p_objParams[0] = p_objGenCreateParam;
                // The second reader argument is this fixed string literal, passed unchanged for
                // every file.
                p_objParams[1] = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "CreateNormalParams", ex);
            }
        }

        #endregion

        #region  To create Writer Factory Parameter and setting parameter

        private CreateWriterParams CreateWriterParameters(Writers Writer, string p_filename)
        {

            // Only PST gets settings; any other writer receives an empty CreateWriterParams. Along
            // the way this sets DestinationFileName through SetPSTExprtParams and
            // ExportFileExtension.
            CreateWriterParams objWriterParams = null;

            try
            {
                objWriterParams = new CreateWriterParams();

                if ((Writer == Writers.PST))
                {
                    SetPSTExprtParams(DestinationFolderPath, p_filename, ref objWriterParams);
                    ExportFileExtension = ".pst";
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "CreateWriterParameters", e);
            }
            return objWriterParams;
        }

        // To set the PST file name and writer parameters
        private static bool SetPSTExprtParams(string p_strDestPath, string File_name, ref CreateWriterParams p_writerParam)
        {
            // Turns a source file name into a PST path in p_strDestPath and stores the final name
            // in the static DestinationFileName. Returns false for null params or on any
            // exception.
            string m_strFileName = string.Empty;
            int index = 0;
            if (null == p_writerParam)
                return false;

            try
            {

                // MBOX: drop everything from the last ".pst"; an empty name becomes a fixed
                // default name.
                if (Reader == Readers.MBOX)
                {
                    if (!string.IsNullOrEmpty(File_name))
                    {
                        if (File_name.Contains(".pst"))
                        {
                            index = File_name.LastIndexOf(".pst");
                            if (index >= 0)
                                File_name = File_name.Substring(0, index);
                        }
                    }
                    else
                        File_name = "CyvaVex";
                }
                else if (Reader == Readers.EML || Reader == Readers.MSG)
                {
                    // EML and MSG: only names containing ".eml" lose their extension.
                    if (!string.IsNullOrEmpty(File_name))
                    {
                        if (File_name.Contains(".eml"))
                        {
                            File_name = Path.GetFileNameWithoutExtension(File_name);
                        }
                    }
                }
                else
                {
                    // Other readers cut at the last dot, so "box.old.olm" becomes "box.old".
                    try
                    {
                        if (File_name.Contains("."))
                        {
                            index = File_name.LastIndexOf(".");
                            if (index >= 0)
                                File_name = File_name.Substring(0, index);
                        }
                    }
                    catch (Exception ex)
                    {
                        File_name = Path.GetFileNameWithoutExtension(File_name);
                    }
                }
                string _file = string.Empty;

                // ".pst" is appended only when the name does not already contain it, so "box"
                // becomes "box.pst".
                if (File_name.Contains(".pst"))
                {
                    _file = Path.Combine(p_strDestPath, File_name);
                }
                else
                    _file = Path.Combine(p_strDestPath, File_name + ".pst");


                // An existing file is never overwritten; a numbered name such as "box(1).pst" is
                // used instead.
                if (File.Exists(_file))
                {
                    _file = GetNewFilePathIfFileAlreadyExists(_file);
                    DestinationFileName = Path.GetFileName(_file);
                }
                else
                {
                    DestinationFileName = Path.GetFileName(_file);
                }
                p_writerParam.objMode = TORTEZA.Writer.SysWriterCommon.Mode.MODE_NORMAL;
                p_writerParam.p_strPath = _file;
                // Output is always a Unicode PST opened in normal mode.
                p_writerParam.objWriterSubTypes = TORTEZA.Writer.SysWriterCommon.WriterSubTypes.UNICODE;

                // When PST_MAX_SIZE is 0, the fixed limit 5000000000 is used instead.
                if (Common.PST_MAX_SIZE != 0)
                    p_writerParam.SizeLimit = Common.PST_MAX_SIZE;
                else
                    p_writerParam.SizeLimit = 5000000000L;
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "SetPSTExprtParams", e);
                return false;
            }
            return true;
        }

        internal static string GetNewFilePathIfFileAlreadyExists(string DestinationFilePath)
        {
            // Returns a free path in the same folder, for example "box(2).pst" when "box.pst" and
            // "box(1).pst" exist. When the new path exceeds 254 characters, the name is shortened
            // by as many characters as the path grew and numbered again. Null or empty input
            // returns null; an error is logged and returns what was built so far.
            string newFilePath = null;
            try
            {
                string filePath = DestinationFilePath;
                if (string.IsNullOrEmpty(DestinationFilePath))
                {
                    return null;
                }
                // GetNewFileName returns a bare file name, which is joined back onto the original
                // folder.
                string newFileName = GetNewFileName(filePath);
                newFilePath = Path.GetDirectoryName(filePath);
                newFilePath = Path.Combine(newFilePath, newFileName);

                if (IsLongFilePath(newFilePath))
                {
                    newFileName = TrimNCharsInFileName(newFileName, newFilePath.Length - filePath.Length);
                    newFilePath = Path.GetDirectoryName(filePath);
                    newFilePath = Path.Combine(newFilePath, newFileName);
                    newFileName = GetNewFileName(newFilePath);
                    newFilePath = Path.GetDirectoryName(filePath);
                    newFilePath = Path.Combine(newFilePath, newFileName);
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "GetNewFilePathIfFileAlreadyExists", e);
            }
            return newFilePath;
        }

        internal static string GetNewFileName(string FilePath)
        {
            // Returns only a file name, never a path: the base name if free, otherwise name(1),
            // name(2) and so on until File.Exists is false. Numbering starts at 1 on every call.
            string result = null;
            int counter = 0;
            try
            {
                string directory = Path.GetDirectoryName(FilePath);
                string fileName = Path.GetFileNameWithoutExtension(FilePath);
                string extension = Path.GetExtension(FilePath);
                if (!string.IsNullOrEmpty(extension))
                {
                    if (!extension.Contains("."))
                    {
                        extension = "." + extension;
                    }
                }
                string candidateName = fileName;
                result = fileName;
                string candidatePath = Path.Combine(directory, candidateName + extension);
                // For example, with "box.pst" and "box(1).pst" present the loop stops at "box(2)".
                while (File.Exists(candidatePath))
                {
                    counter++;
                    candidateName = fileName + "(" + counter + ")";
                    candidatePath = Path.Combine(directory, candidateName + extension);
                }
                result = candidateName + extension;
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "GetNewFileName", e);
            }
            return result;
        }

        internal static bool IsLongFilePath(string DestinationFilePath)
        {
            // True for paths longer than 254 characters; null and empty give false.
            bool result = false;
            try
            {
                if (!string.IsNullOrEmpty(DestinationFilePath))
                {
                    if (DestinationFilePath.Length > 254)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "IsLongFilePath", e);
            }
            return result;
        }

        private static string TrimNCharsInFileName(string FileName, int NumOfCharsToTrim)
        {
            // Removes NumOfCharsToTrim characters from the end of the part before the last dot,
            // keeping the extension: "mailbox(1).pst" trimmed by 3 gives "mailbox.pst". A name
            // without a dot, or shorter than the trim count, throws, which is logged and returns
            // null.
            string result = null;
            try
            {
                if (!string.IsNullOrEmpty(FileName))
                {
                    string extension = FileName.Substring(FileName.LastIndexOf('.'));
                    string nameWithoutExtension = FileName.Substring(0, FileName.LastIndexOf('.'));
                    FileName = nameWithoutExtension.Substring(0, nameWithoutExtension.Length - NumOfCharsToTrim);
                    result = FileName + extension;
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "TrimNCharsInFileName", e);
            }
            return result;
        }
        
        #endregion

        #region To handle events of reader

        private void RegisterCntrlEvents(TORTEZA.Reader.Reader2.IReader2 p_IReaderObj, ReaderEvents p_RdrEvents)
        {
            // Removing each handler before adding it keeps one subscription per handler if the
            // same reader is registered more than once.
            if (null == p_IReaderObj)
                return;
            p_IReaderObj.eGetMail -= new MailFound(p_IReaderObj_eGetMail);
            p_IReaderObj.eventCalendarFound -= new TORTEZA.Reader.Reader2.CalendarFound(p_IReaderObj_eventCalendarFound);
            p_IReaderObj.eventContactFound -= new TORTEZA.Reader.Reader2.ContactFound(p_IReaderObj_eventContactFound);
            p_IReaderObj.eventJournalFound -= new TORTEZA.Reader.Reader2.JournalFound(p_IReaderObj_eventJournalFound);
            p_IReaderObj.eventTaskFound -= new TORTEZA.Reader.Reader2.TaskFound(p_IReaderObj_eventTaskFound);
            p_IReaderObj.eventNoteFound -= new TORTEZA.Reader.Reader2.NoteFound(p_IReaderObj_eventNoteFound);
            p_IReaderObj.eventDistListFound -= new TORTEZA.Reader.Reader2.DistributionListFound(p_IReaderObj_eventDistListFound);
            p_IReaderObj.eGetFolder -= new TORTEZA.Reader.FolderFound(p_IReaderObj_eGetFolder);
            p_IReaderObj.eGetPercentage -= new TORTEZA.Reader.UpdatePercentage(p_IReaderObj_eGetPercentage);
            
            // Every item event goes to a handler that exports the item and then waits on
            // pauseevent; folder, percentage and mailbox events have their own handlers.
            p_IReaderObj.eGetMail += new MailFound(p_IReaderObj_eGetMail);
            p_IReaderObj.eventCalendarFound += new TORTEZA.Reader.Reader2.CalendarFound(p_IReaderObj_eventCalendarFound);
            p_IReaderObj.eventContactFound += new TORTEZA.Reader.Reader2.ContactFound(p_IReaderObj_eventContactFound);
            p_IReaderObj.eventJournalFound += new TORTEZA.Reader.Reader2.JournalFound(p_IReaderObj_eventJournalFound);
            p_IReaderObj.eventTaskFound += new TORTEZA.Reader.Reader2.TaskFound(p_IReaderObj_eventTaskFound);
            p_IReaderObj.eventNoteFound += new TORTEZA.Reader.Reader2.NoteFound(p_IReaderObj_eventNoteFound);
            p_IReaderObj.eventDistListFound += new TORTEZA.Reader.Reader2.DistributionListFound(p_IReaderObj_eventDistListFound);
            
            p_IReaderObj.eGetFolder += new TORTEZA.Reader.FolderFound(p_IReaderObj_eGetFolder);
            p_IReaderObj.eGetPercentage += new TORTEZA.Reader.UpdatePercentage(p_IReaderObj_eGetPercentage);
            p_IReaderObj.eGetMailbox += new MailboxFound(p_IReaderObj_eGetMailbox);
        }

        // To get mailbox name for perfoma mails
        void p_IReaderObj_eGetMailbox(object p_obj)
        {
            // The reader must pass a Mailbox object; any other type throws from this cast, and
            // nothing here catches it.
            var mbObj = (TORTEZA.SysMessagingItems.Mailbox)p_obj;
            m_MailboxName = mbObj.m_strMailboxName;
        }

        void p_IReaderObj_eGetPercentage(int p_iPercentatge)
        {
            // Only OLM progress comes from the reader: with one file its percentage is shown as
            // is, with several it is scaled by CalculatePercentage_Filewise.
            if (Reader == Readers.OLM)
            {
                if (files.Count == 1)
                {
                    UpdateProgressbar(p_iPercentatge);
                }
                else
                {
                    var percentage = CalculatePercentage_Filewise(p_iPercentatge);
                    UpdateProgressbar(percentage);
                }
            }
        }

        void p_IReaderObj_eGetFolder(object p_obj)
        {
            // Handles each folder the reader reports: builds a new Folder from it, normalises its
            // path by reader kind, pools it by folder ID for the item exports and adds it to the
            // writer. Only the first folder seen for an ID is pooled. Complete reports keep the
            // reader's path unchanged.
            string folderName = string.Empty;
            string finalfolderPath = string.Empty;
            Folder mlFolder = null;

            try
            {
                if (null == m_poolFolders)
                    m_poolFolders = new Dictionary<string, Folder>();

                if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                {
                    if (p_obj != null)
                    {
                        Folder tempFolder = (Folder)p_obj;
                        if (mlFolder == null)
                            mlFolder = new Folder();

                        // The pooled entry is a new Folder filled by Clone from the reader's
                        // object, so the path edits below apply to that new object.
                        mlFolder.Clone(tempFolder);

                        if (tempFolder.m_objFolderID != null && !string.IsNullOrEmpty(tempFolder.m_objFolderID.m_strFolderID))
                        {
                            if (!m_poolFolders.ContainsKey(tempFolder.m_objFolderID.m_strFolderID))
                            {
                                // A repeated folder ID keeps the entry pooled first.
                                m_poolFolders.Add(tempFolder.m_objFolderID.m_strFolderID, mlFolder);
                            }
                        }
                    }
                }
                else
                {
                    if (p_obj != null)
                    {
                        Folder tempFolder = (Folder)p_obj;
                        if (mlFolder == null)
                            mlFolder = new Folder();

                        mlFolder.Clone(tempFolder);

                        if (tempFolder.m_objFolderID != null && !string.IsNullOrEmpty(tempFolder.m_objFolderID.m_strFolderID))
                        {

                            // MBOX keeps only the last path segment: "C:\mail\Inbox" becomes
                            // "\Inbox".
                            if (Reader == Readers.MBOX)
                            {
                                if (!string.IsNullOrEmpty(mlFolder.m_folderPath))
                                    folderName = Path.GetFileName(mlFolder.m_folderPath);

                                if (!string.IsNullOrEmpty(folderName))
                                    mlFolder.m_folderPath = "\\" + folderName;
                            }
                            else if (Reader == Readers.EML || Reader == Readers.MSG || Reader==Readers.DXL)
                            {
                                // Single-folder exports put every EML, MSG and DXL folder into
                                // "\All Mails".
                                if (isSingleFolder)
                                {
                                    mlFolder.m_folderPath = "\\All Mails";
                                }
                                else
                                {
                                    // When the source is a file rather than a folder, DXL uses the
                                    // name of the folder holding the source file and EML/MSG the
                                    // last segment of the reader's folder path; an empty name
                                    // falls back to the source's drive root.
                                    if (!Directory.Exists(CurrentFile))
                                    {
                                        if (Reader == Readers.DXL)
                                        {
                                            DirectoryInfo direcInfo = new DirectoryInfo(Path.GetDirectoryName(CurrentFile));
                                            if(string.IsNullOrEmpty(direcInfo.Name))
                                            {
                                                mlFolder.m_folderPath = "\\" + Path.GetPathRoot(CurrentFile);
                                            }
                                            else
                                            {
                                                mlFolder.m_folderPath = "\\" + direcInfo.Name;
                                            }
                                        }
                                        else
                                        {
                                            DirectoryInfo direcInfo = new DirectoryInfo(mlFolder.m_folderPath);
                                            if (string.IsNullOrEmpty(direcInfo.Name))
                                            {
                                                mlFolder.m_folderPath = "\\" + Path.GetPathRoot(CurrentFile);
                                            }
                                            else
                                            {
                                                mlFolder.m_folderPath = "\\" + direcInfo.Name;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // For a source folder, paths containing the mailbox name
                                        // are rebased. DXL appends the folder name's last segment
                                        // to the parent's pooled path, or starts a top folder when
                                        // the parent is not pooled yet; EML and MSG drop the
                                        // "\mailbox\" segment.
                                        if(mlFolder.m_folderPath.Contains(mlFolder.m_strMailboxName))
                                        {
                                            string formattedFolderPath = string.Empty;

                                            if (Reader == Readers.DXL)
                                            {
                                                if (m_poolFolders.ContainsKey(mlFolder.m_parentFolderID))
                                                {
                                                    Folder parentFolderData = null;
                                                    m_poolFolders.TryGetValue(mlFolder.m_parentFolderID, out parentFolderData);
                                                    formattedFolderPath = parentFolderData.m_folderPath;
                                                    // DirectoryInfo serves only to take the last segment
                                                    // of the folder name: "A\B" gives "B".
                                                    DirectoryInfo directoryInfo = new DirectoryInfo(mlFolder.m_strFolderName);
                                                    formattedFolderPath = formattedFolderPath.TrimEnd('\\') + "\\" + directoryInfo.Name;
                                                }
                                                else
                                                {
                                                    DirectoryInfo directoryInfo = new DirectoryInfo(mlFolder.m_strFolderName);
                                                    formattedFolderPath = "\\" + directoryInfo.Name;
                                                }
                                            }
                                            else
                                                formattedFolderPath = ProcessFolderStructure_EML_MSG(mlFolder);

                                            if (!string.IsNullOrEmpty(formattedFolderPath))
                                            {
                                                mlFolder.m_folderPath = formattedFolderPath;
                                            }
                                        }
                                    }
                                }
                            }
                            else if(Reader==Readers.DBX)
                            {
                                // DBX keeps only the first non-empty segment, and keeps the
                                // reader's path when that segment cannot be found.
                                string formattedFolderPath = ProcessFolderStructure_DBX(mlFolder);
                                if(!string.IsNullOrEmpty(formattedFolderPath))
                                {
                                    mlFolder.m_folderPath = formattedFolderPath;
                                }
                            }
                            // Any folder still without a path lands in "\All Mails".
                            if(string.IsNullOrEmpty(mlFolder.m_folderPath))
                            {
                                mlFolder.m_folderPath = "\\All Mails";
                            }
                            if (tempFolder.m_objFolderID != null && !string.IsNullOrEmpty(tempFolder.m_objFolderID.m_strFolderID))
                            {
                                if (!m_poolFolders.ContainsKey(tempFolder.m_objFolderID.m_strFolderID))
                                {
                                    m_poolFolders.Add(tempFolder.m_objFolderID.m_strFolderID, mlFolder);
                                }
                            }
                        }
                    }
                }

                // Single-folder exports never create folders on the writer. If m_IWriterObj is
                // null here, AddFolder throws after the folder was already pooled, and the error
                // is only logged.
                if (!isSingleFolder)
                {
                    m_IWriterObj.AddFolder(mlFolder);
                }
                mlFolder = null;
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetFolder", e);
            }
        }

        void p_IReaderObj_eGetMail(object p_obj)
        {
            // Exports the item, then blocks on pauseevent, so a pause takes effect only after the
            // item in progress is written, with the reader thread waiting inside its own event.
            // The other item handlers below follow the same pattern.
            try
            {
                ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetFolder", e);
            }
        }

        void p_IReaderObj_eventDistListFound(object p_obj)
        {
            try
            {
                ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventDistListFound", e);
            }
        }

        void p_IReaderObj_eventJournalFound(TORTEZA.SysMessagingItems.JournalItem p_obj)
        {
            try
            {
                ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventJournalFound", e);
            }
        }

        void p_IReaderObj_eventNoteFound(TORTEZA.SysMessagingItems.NoteItem p_obj)
        {
            try
            {
                ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventNoteFound", e);
            }
        }

        void p_IReaderObj_eventTaskFound(TORTEZA.SysMessagingItems.TaskItem p_obj)
        {
            try
            {
                ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventTaskFound", e);
            }
        }

        void p_IReaderObj_eventContactFound(TORTEZA.SysMessagingItems.ContactItem p_obj)
        {
            try
            {
                ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventContactFound", e);
            }
        }

        void p_IReaderObj_eventCalendarFound(TORTEZA.SysMessagingItems.AppointmentItem p_obj)
        {
            try
            {
                ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventCalendarFound", e);
            }
        }

        #endregion
        

        #region To Export Item

        private bool ExportItem(object p_ObjectItem)
        {
            // Casts to GenericMessageItem and dispatches on its IPM class type under lock_object,
            // so the export methods never run concurrently through this path. Scheduler, mobile
            // e-mail and sync-issue items are ignored. Returns false only for null; an object that
            // is not a GenericMessageItem throws, is logged, and still returns true.
            try
            {
                if (null == p_ObjectItem)
                    return false;

                GenericMessageItem objGenericItem = (GenericMessageItem)p_ObjectItem;
                IPMClassType itemtype = objGenericItem.m_objIPMClassType;
                lock(lock_object)
                {
                switch (itemtype)
                {
                    case IPMClassType.TYPE_MAIL:
                        {

                            Mail mailObject = (Mail)objGenericItem;
                            ExportMail(mailObject);
                        }
                        break;

                    case IPMClassType.TYPE_APPOINTMENT:
                        {
                            AppointmentItem mailObject = (AppointmentItem)p_ObjectItem;
                            ExportCalender(mailObject);
                        }
                        break;

                    case IPMClassType.TYPE_CONTACT:
                        {
                            ContactItem mailObject = (ContactItem)p_ObjectItem;
                            ExportContact(mailObject);
                        }
                        break;

                    case IPMClassType.TYPE_TASK:
                        {
                            TaskItem mailObject = (TaskItem)objGenericItem;
                            ExportTask(mailObject);
                        }
                        break;

                    case IPMClassType.TYPE_JOURNAL:
                        {
                            JournalItem mailObject = (JournalItem)objGenericItem;
                            ExportJournal(mailObject);
                        }
                        break;

                    case IPMClassType.TYPE_NOTE:
                        {
                            NoteItem mailObject = (NoteItem)objGenericItem;
                            ExportNote(mailObject);
                        }
                        break;

                    case IPMClassType.TYPE_DIST_LIST:
                        {
                            DistListItem mailObject = (DistListItem)objGenericItem;
                            ExportDistList(mailObject);
                        }
                        break;                   
                   
                    case IPMClassType.TYPE_SCHEDULER:
                        break;

                    case IPMClassType.TYPE_EMAIL_MOBILE:
                        break;

                    case IPMClassType.TYPE_SYNC_ISSUES:
                        break;
                }
                }
                
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportItem", e);
            }
            return true;
        }



        private void ExportMail(Mail mailObject)
        {
            // Writes one mail to the PST: finds the mail's pooled folder, builds the destination
            // path, converts the mail to EML where the reader needs it, writes it with AddItem and
            // updates counters, grid and failed list by report type. A mail whose folder is not
            // pooled, or one that arrives once the demo limit is reached, counts as a failure.
            CreateParams objCreParam = null;
            Folder folderData = null;

            try
            {
                objCreParam = new CreateParams();
                objCreParam.objGenericMsgItem = mailObject;

                if (Writer == Writers.PST)
                {
                    // The writer gets the PST base name, the output folder and TempPath with every
                    // item.
                    objCreParam.DestinationFileNameWithoutExtension = Path.GetFileNameWithoutExtension(DestinationFileName);
                    objCreParam.ShortFolderPath = DestinationFolderPath;
                    objCreParam.TempStorageFolderPath = TempPath;

                    if (m_poolFolders != null)
                    {
                        string folderPath = string.Empty;
                        if ((mailObject.m_objMailID != null) && (mailObject.m_objMailID.m_objFolderID != null) && (!string.IsNullOrEmpty(mailObject.m_objMailID.m_objFolderID.m_strFolderID)))
                        {
                            // TryGetValue leaves folderData null when the folder ID is not pooled.
                            m_poolFolders.TryGetValue(mailObject.m_objMailID.m_objFolderID.m_strFolderID, out folderData);
                        }

                        if (folderData != null)
                        {
                            if (Reader != Readers.PFC)
                            {
                                // folderData is the pooled Folder itself, so for readers other
                                // than PFC this replaces its normalised path with the bare folder
                                // name for every later item of that folder, of any type.
                                folderData.m_folderPath = folderData.m_strFolderName;
                            }
                           
                            else
                            {
                                if (isSingleFolder)
                                {
                                  folderData.m_folderPath = Path.GetFileNameWithoutExtension(m_MailboxName);
                                }
                            }
                            // For example "D:\out", "box.pst" and folder "Inbox" give
                            // "D:\out\box.pst\Inbox".
                            objCreParam.DestinationFolderPath = DestinationFolderPath.TrimEnd('\\') + "\\" + DestinationFileName + "\\" + folderData.m_folderPath.TrimEnd('\\');
                        }
                        if (Reader == Readers.OLM)
                        {
                            // OLM demo limit: the count restarts whenever the folder ID changes,
                            // and once 10 items are written in one folder, further mails there
                            // return here uncounted. The finally block still deletes the temp EML.
                            if (Common.IsDemoVersion)
                            {
                                if (m_strTempFolderId == null)
                                {
                                    m_strTempFolderId = mailObject.m_objMailID.m_objFolderID.m_strFolderID;
                                }
                                if (m_strTempFolderId != mailObject.m_objMailID.m_objFolderID.m_strFolderID)
                                {
                                    m_strTempFolderId = mailObject.m_objMailID.m_objFolderID.m_strFolderID;
                                    m_DemoCounter = 0;
                                }

                                if (m_DemoCounter >= 10)
                                {
                                    return;
                                }
                            }
                        }
                        // Readers other than EML, MSG, DBX and NSF get the mail converted to EML
                        // in TempPath first; a failed conversion is logged and the mail is still
                        // written.
                        if (Reader != Readers.EML && Reader != Readers.MSG && Reader != Readers.DBX && Reader != Readers.NSF)
                        {
                            try
                            {
                                MailManipulator hm = new MailManipulator();
                                // mailObject is passed by ref, so the conversion may replace the
                                // object that is written below.
                                hm.convertEmailItemToEml(ref mailObject,mailObject.m_strEMLFilePath,TempPath);
                                hm.release_attachment_Data();
                                hm = null;
                            }
                            catch (Exception ex)
                            {
                                m_LogObj.LogError(CLASS_NAME, "ExportMail", ex);
                            }

                        }
                        // Fallback path for the failed list: the source file's folder, the item's
                        // folder path and its subject, such as "D:\src\Inbox\Hello".
                        if (string.IsNullOrEmpty(mailObject.AbsoluteFilePath))
                        {
                            if (!string.IsNullOrEmpty(CurrentFile))
                            {
                                string temp = Path.GetDirectoryName(CurrentFile);
                                mailObject.AbsoluteFilePath = temp.TrimEnd('\\') + "\\";

                            }
                            if (Reader == Readers.PFC)
                            {
                                mailObject.AbsoluteFilePath = mailObject.AbsoluteFilePath + folderData.m_folderPath.Trim('\\').TrimEnd('\\') + "\\" + mailObject.Subject;
                            }
                            else
                                mailObject.AbsoluteFilePath = mailObject.AbsoluteFilePath + mailObject.FolderPath.Trim('\\').TrimEnd('\\') + "\\" + mailObject.Subject;
                        }

                    }
                }


                {
                    // By reference to source file path, folder data is selcted and written into destination folder
                    if (null != folderData && !StopExportIfDemo())
                    {
                        // A true AddItem counts as a success; false counts as a failure recorded
                        // with the item's path.
                        if (m_IWriterObj.AddItem(folderData, objCreParam))
                        {
                            // sm_counter feeds the report, DEMO_sm_counter the per-folder demo
                            // check, and m_DemoCounter the OLM per-folder limit.
                            sm_counter++;
                            DEMO_sm_counter++;
                            m_DemoCounter++;
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                            {
                                // SingleTier writes the sum of the success counters, notes
                                // excluded, into column 1; DualTier and Complete write the mail
                                // count into column 2, which is Success Count or Mails.
                                var counter = sm_counter + scal_counter + scontc_counter + stsk_counter + sjournl_counter;
                                UpdateColumnStatus(counter, m_UniqueId, 1);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            {
                                
                                    UpdateColumnStatus(sm_counter, m_UniqueId, 2);
                                
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                            {
                                UpdateColumnStatus(sm_counter, m_UniqueId, 2);
                            }

                        }
                        else
                        {
                            fm_counter++;
                            DEMO_fm_counter++;
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                            {
                                var counter = fm_counter + fcal_counter + fcontc_counter + ftsk_counter + fjournl_counter;
                                // SingleTier writes the failure sum into column 2, DualTier the
                                // mail failures into column 3, and Complete passes column 0, which
                                // updates no cell and only records the path in the failed list.
                                UpdateColumnStatus(counter, m_UniqueId, 2, mailObject.AbsoluteFilePath);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                                UpdateColumnStatus(fm_counter, m_UniqueId, 3, mailObject.AbsoluteFilePath);
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                                UpdateColumnStatus(fm_counter, m_UniqueId, 0, mailObject.AbsoluteFilePath);

                        }

                    }
                    else
                    {
                        // Reached when the folder was not pooled or the demo limit is reached;
                        // either way the mail counts as a failure.
                        fm_counter++;
                        DEMO_fm_counter++;
                        if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                        {
                            var counter = fm_counter + fcal_counter + fcontc_counter + ftsk_counter + fjournl_counter;
                            UpdateColumnStatus(counter, m_UniqueId, 2, mailObject.AbsoluteFilePath);
                        }
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            UpdateColumnStatus(fm_counter, m_UniqueId, 3, mailObject.AbsoluteFilePath);
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                            UpdateColumnStatus(fm_counter, m_UniqueId, 0, mailObject.AbsoluteFilePath);

                    }
                }
                if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                {
                    var counter = sm_counter + scal_counter + scontc_counter + stsk_counter + sjournl_counter;
                    // SingleTier progress is recomputed from the success total after every item.
                    var percentage = CalculatePercentage_Filewise(counter);
                    UpdateProgressbar(percentage);
                }
                // Checked again after the write so the reader is told to stop as soon as the limit
                // is reached.
                StopExportIfDemo();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportMail", e);
            }
            finally
            {
                try
                {
                    if (mailObject != null)
                    {
                        // The temp EML made by the conversion is removed whether or not the write
                        // succeeded; errors here are swallowed.
                        if (!string.IsNullOrEmpty(mailObject.m_strEMLFilePath))
                        {
                            if (File.Exists(mailObject.m_strEMLFilePath))
                                File.Delete(mailObject.m_strEMLFilePath);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void ExportCalender(AppointmentItem calendarObject)
        {
            // Same flow as ExportMail for appointments, without the EML conversion and keeping the
            // pooled folder path as it is.
            CreateParams objCreParam = null;
            Folder folderData = null;

            try
            {
                objCreParam = new CreateParams();
                objCreParam.objGenericMsgItem = calendarObject;

                if (Writer == Writers.PST)
                {

                    objCreParam.DestinationFileNameWithoutExtension = Path.GetFileNameWithoutExtension(DestinationFileName);
                    objCreParam.ShortFolderPath = DestinationFolderPath;
                    objCreParam.TempStorageFolderPath = TempPath;

                    if (m_poolFolders != null)
                    {
                        if ((calendarObject.Appointment_ID != null) && (calendarObject.Appointment_ID.m_objFolderID != null) && (!string.IsNullOrEmpty(calendarObject.Appointment_ID.m_objFolderID.m_strFolderID)))
                        {
                            m_poolFolders.TryGetValue(calendarObject.Appointment_ID.m_objFolderID.m_strFolderID, out folderData);
                        }
                        // For example "D:\out", "box.pst" and "\Calendar" give
                        // "D:\out\box.pst\Calendar"; leading backslashes of the folder path are
                        // trimmed.
                        objCreParam.DestinationFolderPath = DestinationFolderPath.TrimEnd('\\') + "\\" + DestinationFileName + "\\" + folderData.m_folderPath.TrimStart('\\');
                    }
                    if (Reader == Readers.OLM)
                    {
                        if (Common.IsDemoVersion)
                        {
                            if (m_strTempFolderId == null)
                            {
                                m_strTempFolderId = calendarObject.Appointment_ID.m_objFolderID.m_strFolderID;
                            }
                            if (m_strTempFolderId != calendarObject.Appointment_ID.m_objFolderID.m_strFolderID)
                            {
                                m_strTempFolderId = calendarObject.Appointment_ID.m_objFolderID.m_strFolderID;
                                m_DemoCounter = 0;
                            }

                            if (m_DemoCounter >= 10)
                            {
                                return;
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(calendarObject.AbsoluteFilePath))
                    {
                        if (!string.IsNullOrEmpty(CurrentFile))
                        {
                            string temp = Path.GetDirectoryName(CurrentFile);
                            calendarObject.AbsoluteFilePath = temp.TrimEnd('\\') + "\\";

                        }
                        calendarObject.AbsoluteFilePath = calendarObject.AbsoluteFilePath + calendarObject.FolderPath.TrimStart('\\').TrimEnd('\\') + "\\" + calendarObject.Subject;
                    }
                }

                // Unlike ExportMail, an item arriving once the demo limit is reached is neither
                // written nor counted.
                if (!StopExportIfDemo())
                {
                    // By reference to source file path, folder data is selcted and written into destination folder
                    if (null != folderData)
                    {
                        if (m_IWriterObj.AddItem(folderData, objCreParam))
                        {
                            scal_counter++;
                            DEMO_scal_counter++;
                            m_DemoCounter++;
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                            {
                                var counter = sm_counter + scal_counter + scontc_counter + stsk_counter + sjournl_counter;
                                UpdateColumnStatus(counter, m_UniqueId, 1);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            {
                                
                                    UpdateColumnStatus(scal_counter, m_UniqueId, 2);
                                
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                            {
                                // Column 4 is Calendars in the Complete layout.
                                UpdateColumnStatus(scal_counter, m_UniqueId, 4);
                            }
                        }
                        else
                        {
                            fcal_counter++;
                            DEMO_fcal_counter++;
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                            {
                                var counter = fm_counter + fcal_counter + fcontc_counter + ftsk_counter + fjournl_counter;
                                UpdateColumnStatus(counter, m_UniqueId, 2, calendarObject.AbsoluteFilePath);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                                UpdateColumnStatus(fcal_counter, m_UniqueId, 3, calendarObject.AbsoluteFilePath);
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                                UpdateColumnStatus(fcal_counter, m_UniqueId, 0, calendarObject.AbsoluteFilePath);
                        }

                    }
                    else
                    {
                        fcal_counter++;
                        DEMO_fcal_counter++;
                        if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                        {
                            var counter = fm_counter + fcal_counter + fcontc_counter + ftsk_counter + fjournl_counter;
                            UpdateColumnStatus(counter, m_UniqueId, 2, calendarObject.AbsoluteFilePath);
                        }
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            UpdateColumnStatus(fcal_counter, m_UniqueId, 3, calendarObject.AbsoluteFilePath);
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                            UpdateColumnStatus(fcal_counter, m_UniqueId, 0, calendarObject.AbsoluteFilePath);
                    }
                }
                if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                {
                    var counter = sm_counter + scal_counter + scontc_counter + stsk_counter + sjournl_counter;
                    var percentage = CalculatePercentage_Filewise(counter);
                    UpdateProgressbar(percentage);
                }
                StopExportIfDemo();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportCalender", e);
            }
        }

        private void ExportContact(ContactItem contactObject)
        {
            // Same flow for contacts; the fallback path uses the item's FoldePath property.
            CreateParams objCreParam = null;
            Folder folderData = null;

            try
            {
                objCreParam = new CreateParams();
                objCreParam.objGenericMsgItem = contactObject;

                if (Writer == Writers.PST)
                {

                    objCreParam.DestinationFileNameWithoutExtension = Path.GetFileNameWithoutExtension(DestinationFileName);
                    objCreParam.ShortFolderPath = DestinationFolderPath;
                    objCreParam.TempStorageFolderPath = TempPath;

                    if (m_poolFolders != null)
                    {
                        if ((contactObject.Contact_ID != null) && (contactObject.Contact_ID.m_objFolderID != null) && (!string.IsNullOrEmpty(contactObject.Contact_ID.m_objFolderID.m_strFolderID)))
                        {
                            m_poolFolders.TryGetValue(contactObject.Contact_ID.m_objFolderID.m_strFolderID, out folderData);
                        }
                        objCreParam.DestinationFolderPath = DestinationFolderPath.TrimEnd('\\') + "\\" + DestinationFileName + "\\" + folderData.m_folderPath.TrimStart('\\');
                        if (Reader == Readers.OLM)
                        {
                            if (Common.IsDemoVersion)
                            {
                                if (m_strTempFolderId == null)
                                {
                                    m_strTempFolderId = contactObject.Contact_ID.m_objFolderID.m_strFolderID;
                                }
                                if (m_strTempFolderId != contactObject.Contact_ID.m_objFolderID.m_strFolderID)
                                {
                                    m_strTempFolderId = contactObject.Contact_ID.m_objFolderID.m_strFolderID;
                                    m_DemoCounter = 0;
                                }

                                if (m_DemoCounter >= 10)
                                {
                                    return;
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(contactObject.AbsoluteFilePath))
                        {
                            if (!string.IsNullOrEmpty(CurrentFile))
                            {
                                string temp = Path.GetDirectoryName(CurrentFile);
                                contactObject.AbsoluteFilePath = temp.TrimEnd('\\') + "\\";

                            }
                            contactObject.AbsoluteFilePath = contactObject.AbsoluteFilePath + contactObject.FoldePath.TrimStart('\\').TrimEnd('\\') + "\\" + contactObject.Subject;
                        }
                    }
                }



                if (!StopExportIfDemo())
                {

                    // By reference to source file path, folder data is selcted and written into destination folder
                    if (null != folderData)
                    {
                        if (m_IWriterObj.AddItem(folderData, objCreParam))
                        {
                            scontc_counter++;
                            DEMO_scontc_counter++;
                            m_DemoCounter++;
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                            {
                                var counter = sm_counter + scal_counter + scontc_counter + stsk_counter + sjournl_counter;
                                UpdateColumnStatus(counter, m_UniqueId, 1);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            {
                                
                                    UpdateColumnStatus(scontc_counter, m_UniqueId, 2);
                                
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                            {
                                // Column 3 is Contacts in the Complete layout.
                                UpdateColumnStatus(scontc_counter, m_UniqueId, 3);
                            }
                        }
                        else
                        {
                            fcontc_counter++;
                            DEMO_fcontc_counter++;
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                            {
                                var counter = fm_counter + fcal_counter + fcontc_counter + ftsk_counter + fjournl_counter;
                                UpdateColumnStatus(counter, m_UniqueId, 2, contactObject.AbsoluteFilePath);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                                UpdateColumnStatus(fcontc_counter, m_UniqueId, 3, contactObject.AbsoluteFilePath);
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                                UpdateColumnStatus(fcontc_counter, m_UniqueId, 0, contactObject.AbsoluteFilePath);
                        }

                    }
                    else
                    {
                        fcontc_counter++;
                        if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                        {
                            var counter = fm_counter + fcal_counter + fcontc_counter + ftsk_counter + fjournl_counter;
                            UpdateColumnStatus(counter, m_UniqueId, 2, contactObject.AbsoluteFilePath);
                        }
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            UpdateColumnStatus(fcontc_counter, m_UniqueId, 3, contactObject.AbsoluteFilePath);
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                            UpdateColumnStatus(fcontc_counter, m_UniqueId, 0, contactObject.AbsoluteFilePath);
                    }
                }
                if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                {
                    var counter = sm_counter + scal_counter + scontc_counter + stsk_counter + sjournl_counter;
                    var percentage = CalculatePercentage_Filewise(counter);
                    UpdateProgressbar(percentage);
                }
                StopExportIfDemo();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportContact", e);
            }
        }

        private void ExportNote(NoteItem noteObject)
        {
            // Same flow for notes; the OLM demo check tracks the folder name instead of the folder
            // ID.
            CreateParams objCreParam = null;
            Folder folderData = null;

            try
            {
                objCreParam = new CreateParams();
                objCreParam.objGenericMsgItem = noteObject;

                if (Writer == Writers.PST)
                {

                    objCreParam.DestinationFileNameWithoutExtension = Path.GetFileNameWithoutExtension(DestinationFileName);
                    objCreParam.ShortFolderPath = DestinationFolderPath;
                    objCreParam.TempStorageFolderPath = TempPath;

                    if (m_poolFolders != null)
                    {
                        if ((noteObject.Note_ID != null) && (noteObject.Note_ID.m_objFolderID != null) && (!string.IsNullOrEmpty(noteObject.Note_ID.m_objFolderID.m_strFolderID)))
                        {
                            m_poolFolders.TryGetValue(noteObject.Note_ID.m_objFolderID.m_strFolderID, out folderData);
                        }
                        objCreParam.DestinationFolderPath = DestinationFolderPath.TrimEnd('\\') + "\\" + DestinationFileName + "\\" + folderData.m_folderPath.TrimStart('\\');
                        if (Reader == Readers.OLM)
                        {
                            if (Common.IsDemoVersion)
                            {
                                if (m_strTempFolderId == null)
                                {
                                    m_strTempFolderId = folderData.m_strFolderName;
                                }
                                if (m_strTempFolderId != folderData.m_strFolderName)
                                {
                                    m_strTempFolderId = folderData.m_strFolderName;
                                    m_DemoCounter = 0;
                                }

                                if (m_DemoCounter >= 10)
                                {
                                    return;
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(noteObject.AbsoluteFilePath))
                        {
                            if (!string.IsNullOrEmpty(CurrentFile))
                            {
                                string temp = Path.GetDirectoryName(CurrentFile);
                                noteObject.AbsoluteFilePath = temp.TrimEnd('\\') + "\\";

                            }
                            noteObject.AbsoluteFilePath = noteObject.AbsoluteFilePath + noteObject.FolderPath.TrimStart('\\').TrimEnd('\\') + "\\" + noteObject.Subject;
                        }
                    }
                }



                if (!StopExportIfDemo())
                {

                    // By reference to source file path, folder data is selcted and written into destination folder
                    if (null != folderData)
                    {
                        if (m_IWriterObj.AddItem(folderData, objCreParam))
                        {
                            snotes_counter++;
                            DEMO_snotes_counter++;
                            m_DemoCounter++;
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                            {
                                var counter = sm_counter + scal_counter + scontc_counter + stsk_counter + sjournl_counter;
                                UpdateColumnStatus(counter, m_UniqueId, 1);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            {
                                    UpdateColumnStatus(snotes_counter, m_UniqueId, 2);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                            {
                                // Column 7 is Notes in the Complete layout.
                                UpdateColumnStatus(snotes_counter, m_UniqueId, 7);
                            }
                        }
                        else
                        {
                            fnotes_counter++;
                            DEMO_fnotes_counter++;
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                            {
                                // Unlike the other item types, the SingleTier failure sums here
                                // and in the progress below include the notes counters; the
                                // success sum in column 1 still leaves them out.
                                var counter = fm_counter + fcal_counter + fcontc_counter + ftsk_counter + fjournl_counter + fnotes_counter;
                                UpdateColumnStatus(counter, m_UniqueId, 2, noteObject.AbsoluteFilePath);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                                UpdateColumnStatus(fnotes_counter, m_UniqueId, 3, noteObject.AbsoluteFilePath);
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                                UpdateColumnStatus(fnotes_counter, m_UniqueId, 0, noteObject.AbsoluteFilePath);
                        }

                    }
                    else
                    {
                        fnotes_counter++;
                        DEMO_fnotes_counter++;
                        if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                        {
                            var counter = fm_counter + fcal_counter + fcontc_counter + ftsk_counter + fjournl_counter + fnotes_counter;
                            UpdateColumnStatus(counter, m_UniqueId, 2, noteObject.AbsoluteFilePath);
                        }
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            UpdateColumnStatus(fnotes_counter, m_UniqueId, 3, noteObject.AbsoluteFilePath);
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                            UpdateColumnStatus(fnotes_counter, m_UniqueId, 0, noteObject.AbsoluteFilePath);
                    }
                }
                if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                {
                    var counter = sm_counter + scal_counter + scontc_counter + stsk_counter + sjournl_counter + snotes_counter;
                    var percentage = CalculatePercentage_Filewise(counter);
                    UpdateProgressbar(percentage);
                }
                StopExportIfDemo();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportNote", e);
            }
        }

        private void ExportTask(TaskItem taskObject)
        {
            // Same flow for tasks; the OLM demo check tracks the folder name.
            CreateParams objCreParam = null;
            Folder folderData = null;

            try
            {
                objCreParam = new CreateParams();
                objCreParam.objGenericMsgItem = taskObject;

                if (Writer == Writers.PST)
                {

                    objCreParam.DestinationFileNameWithoutExtension = Path.GetFileNameWithoutExtension(DestinationFileName);
                    objCreParam.ShortFolderPath = DestinationFolderPath;
                    objCreParam.TempStorageFolderPath = TempPath;

                    if (m_poolFolders != null)
                    {
                        if ((taskObject.Task_ID != null) && (taskObject.Task_ID.m_objFolderID != null) && (!string.IsNullOrEmpty(taskObject.Task_ID.m_objFolderID.m_strFolderID)))
                        {
                            m_poolFolders.TryGetValue(taskObject.Task_ID.m_objFolderID.m_strFolderID, out folderData);
                        }
                        objCreParam.DestinationFolderPath = DestinationFolderPath.TrimEnd('\\') + "\\" + DestinationFileName + "\\" + folderData.m_folderPath.TrimStart('\\');
                        if (Reader == Readers.OLM)
                        {
                            if (Common.IsDemoVersion)
                            {
                                if (m_strTempFolderId == null)
                                {
                                    m_strTempFolderId = folderData.m_strFolderName;
                                }
                                if (m_strTempFolderId != folderData.m_strFolderName)
                                {
                                    m_strTempFolderId = folderData.m_strFolderName;
                                    m_DemoCounter = 0;
                                }

                                if (m_DemoCounter >= 10)
                                {
                                    return;
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(taskObject.AbsoluteFilePath))
                        {
                            if (!string.IsNullOrEmpty(CurrentFile))
                            {
                                string temp = Path.GetDirectoryName(CurrentFile);
                                taskObject.AbsoluteFilePath = temp.TrimEnd('\\') + "\\";

                            }
                            taskObject.AbsoluteFilePath = taskObject.AbsoluteFilePath + taskObject.FolderPath.TrimStart('\\').TrimEnd('\\') + "\\" + taskObject.Subject;
                        }
                    }
                }


                if (!StopExportIfDemo())
                {

                    // By reference to source file path, folder data is selcted and written into destination folder
                    if (null != folderData)
                    {
                        if (m_IWriterObj.AddItem(folderData, objCreParam))
                        {
                            stsk_counter++;
                            DEMO_stsk_counter++;
                            m_DemoCounter++;
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                            {
                                var counter = sm_counter + scal_counter + scontc_counter + stsk_counter + sjournl_counter;
                                UpdateColumnStatus(counter, m_UniqueId, 1);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            {
                                UpdateColumnStatus(stsk_counter, m_UniqueId, 2);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                            {
                                // Column 5 is Tasks in the Complete layout.
                                UpdateColumnStatus(stsk_counter, m_UniqueId, 5);
                            }
                        }
                        else
                        {
                            ftsk_counter++;
                            DEMO_ftsk_counter++;
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                            {
                                var counter = fm_counter + fcal_counter + fcontc_counter + ftsk_counter + fjournl_counter;
                                UpdateColumnStatus(counter, m_UniqueId, 2, taskObject.AbsoluteFilePath);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                                UpdateColumnStatus(ftsk_counter, m_UniqueId, 3, taskObject.AbsoluteFilePath);
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                                UpdateColumnStatus(ftsk_counter, m_UniqueId, 0, taskObject.AbsoluteFilePath);
                        }
                    }
                    else
                    {
                        ftsk_counter++;
                        DEMO_ftsk_counter++;
                        if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                        {
                            var counter = fm_counter + fcal_counter + fcontc_counter + ftsk_counter + fjournl_counter;
                            UpdateColumnStatus(counter, m_UniqueId, 2, taskObject.AbsoluteFilePath);
                        }
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            UpdateColumnStatus(ftsk_counter, m_UniqueId, 3, taskObject.AbsoluteFilePath);
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                            UpdateColumnStatus(ftsk_counter, m_UniqueId, 0, taskObject.AbsoluteFilePath);
                    }

                }
                if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                {
                    var counter = sm_counter + scal_counter + scontc_counter + stsk_counter + sjournl_counter;
                    var percentage = CalculatePercentage_Filewise(counter);
                    UpdateProgressbar(percentage);
                }
                StopExportIfDemo();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportTask", e);
            }
        }

        private void ExportJournal(JournalItem journalObject)
        {
            // Same flow for journals; the OLM demo check tracks the folder name.
            CreateParams objCreParam = null;
            Folder folderData = null;
            try
            {
                objCreParam = new CreateParams();
                objCreParam.objGenericMsgItem = journalObject;

                if (Writer == Writers.PST)
                {

                    objCreParam.DestinationFileNameWithoutExtension = Path.GetFileNameWithoutExtension(DestinationFileName);
                    objCreParam.ShortFolderPath = DestinationFolderPath;
                    objCreParam.TempStorageFolderPath = TempPath;

                    if (m_poolFolders != null)
                    {
                        if ((journalObject.Journal_ID != null) && (journalObject.Journal_ID.m_objFolderID != null) && (!string.IsNullOrEmpty(journalObject.Journal_ID.m_objFolderID.m_strFolderID)))
                        {
                            m_poolFolders.TryGetValue(journalObject.Journal_ID.m_objFolderID.m_strFolderID, out folderData);
                        }
                        objCreParam.DestinationFolderPath = DestinationFolderPath.TrimEnd('\\') + "\\" + DestinationFileName + "\\" + folderData.m_folderPath.TrimStart('\\');

                        if (Reader == Readers.OLM)
                        {
                            if (Common.IsDemoVersion)
                            {
                                if (m_strTempFolderId == null)
                                {
                                    m_strTempFolderId = folderData.m_strFolderName;
                                }
                                if (m_strTempFolderId != folderData.m_strFolderName)
                                {
                                    m_strTempFolderId = folderData.m_strFolderName;
                                    m_DemoCounter = 0;
                                }

                                if (m_DemoCounter >= 10)
                                {
                                    return;
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(journalObject.AbsoluteFilePath))
                        {
                            if (!string.IsNullOrEmpty(CurrentFile))
                            {
                                string temp = Path.GetDirectoryName(CurrentFile);
                                journalObject.AbsoluteFilePath = temp.TrimEnd('\\') + "\\";

                            }
                            journalObject.AbsoluteFilePath = journalObject.AbsoluteFilePath + journalObject.FolderPath.TrimStart('\\').TrimEnd('\\') + "\\" + journalObject.Subject;
                        }
                    }
                }
                if (!StopExportIfDemo())
                {
                    // By reference to source file path, folder data is selcted and written into destination folder
                    if (null != folderData)
                    {
                        if (m_IWriterObj.AddItem(folderData, objCreParam))
                        {
                            sjournl_counter++;
                            DEMO_sjournl_counter++;
                            m_DemoCounter++;
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                            {
                                var counter = sm_counter + scal_counter + scontc_counter + stsk_counter + sjournl_counter;
                                UpdateColumnStatus(counter, m_UniqueId, 1);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            {
                                
                                    UpdateColumnStatus(sjournl_counter, m_UniqueId, 2);
                                
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                            {
                                // Column 6 is Journals in the Complete layout.
                                UpdateColumnStatus(sjournl_counter, m_UniqueId, 6);
                            }
                        }
                        else
                        {
                            fjournl_counter++;
                            DEMO_fjournl_counter++;
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                            {
                                var counter = fm_counter + fcal_counter + fcontc_counter + ftsk_counter + fjournl_counter;
                                UpdateColumnStatus(counter, m_UniqueId, 2, journalObject.AbsoluteFilePath);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                                UpdateColumnStatus(fjournl_counter, m_UniqueId, 3, journalObject.AbsoluteFilePath);
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                                UpdateColumnStatus(fjournl_counter, m_UniqueId, 0, journalObject.AbsoluteFilePath);
                        }
                    }
                    else
                    {
                        fjournl_counter++;
                        DEMO_fjournl_counter++;
                        if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                        {
                            var counter = fm_counter + fcal_counter + fcontc_counter + ftsk_counter + fjournl_counter;
                            UpdateColumnStatus(counter, m_UniqueId, 2, journalObject.AbsoluteFilePath);
                        }
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            UpdateColumnStatus(fjournl_counter, m_UniqueId, 3, journalObject.AbsoluteFilePath);
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                            UpdateColumnStatus(fjournl_counter, m_UniqueId, 0, journalObject.AbsoluteFilePath);
                    }
                }

                if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                {
                    var counter = sm_counter + scal_counter + scontc_counter + stsk_counter + sjournl_counter;
                    var percentage = CalculatePercentage_Filewise(counter);
                    UpdateProgressbar(percentage);
                }
                StopExportIfDemo();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportJournal", e);
            }
        }

        private void ExportDistList(DistListItem distlistObject)
        {
            // Same flow for distribution lists, which share the contact counters and column 3
            // (Contacts) in the Complete layout.
            CreateParams objCreParam = null;
            Folder folderData = null;
            try
            {
                objCreParam = new CreateParams();
                objCreParam.objGenericMsgItem = distlistObject;

                if (Writer == Writers.PST)
                {

                    objCreParam.DestinationFileNameWithoutExtension = Path.GetFileNameWithoutExtension(DestinationFileName);
                    objCreParam.ShortFolderPath = DestinationFolderPath;
                    objCreParam.TempStorageFolderPath = TempPath;

                    if (m_poolFolders != null)
                    {
                        if ((distlistObject.DistList_ID != null) && (distlistObject.DistList_ID.m_objFolderID != null) && (!string.IsNullOrEmpty(distlistObject.DistList_ID.m_objFolderID.m_strFolderID)))
                        {
                            m_poolFolders.TryGetValue(distlistObject.DistList_ID.m_objFolderID.m_strFolderID, out folderData);
                        }
                        objCreParam.DestinationFolderPath = DestinationFolderPath.TrimEnd('\\') + "\\" + DestinationFileName + "\\" + folderData.m_folderPath.TrimStart('\\');
                        if (Reader == Readers.OLM)
                        {
                            if (Common.IsDemoVersion)
                            {
                                if (m_strTempFolderId == null)
                                {
                                    m_strTempFolderId = folderData.m_strFolderName;
                                }
                                if (m_strTempFolderId != folderData.m_strFolderName)
                                {
                                    m_strTempFolderId = folderData.m_strFolderName;
                                    m_DemoCounter = 0;
                                }

                                if (m_DemoCounter >= 10)
                                {
                                    return;
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(distlistObject.AbsoluteFilePath))
                        {
                            if (!string.IsNullOrEmpty(CurrentFile))
                            {
                                string temp = Path.GetDirectoryName(CurrentFile);
                                distlistObject.AbsoluteFilePath = temp.TrimEnd('\\') + "\\";

                            }
                            distlistObject.AbsoluteFilePath = distlistObject.AbsoluteFilePath + distlistObject.FolderPath.TrimStart('\\').TrimEnd('\\') + "\\" + distlistObject.Subject;
                        }
                    }
                }


                if (!StopExportIfDemo())
                {

                    // By reference to source file path, folder data is selcted and written into destination folder
                    if (null != folderData)
                    {
                        if (m_IWriterObj.AddItem(folderData, objCreParam))
                        {
                            scontc_counter++;
                            DEMO_scontc_counter++;
                            m_DemoCounter++;
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                            {
                                var counter = sm_counter + scal_counter + scontc_counter + stsk_counter + sjournl_counter;
                                UpdateColumnStatus(counter, m_UniqueId, 1);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            {
                                
                                    UpdateColumnStatus(scontc_counter, m_UniqueId, 2);
                                
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                            {
                                UpdateColumnStatus(scontc_counter, m_UniqueId, 3);
                            }
                        }
                        else
                        {
                            fcontc_counter++;
                            DEMO_fcontc_counter++;
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                            {
                                // The SingleTier failure sum here includes the notes failures.
                                var counter = fm_counter + fcal_counter + fcontc_counter + ftsk_counter + fjournl_counter + fnotes_counter;
                                UpdateColumnStatus(counter, m_UniqueId, 2, distlistObject.AbsoluteFilePath);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                                UpdateColumnStatus(fcontc_counter, m_UniqueId, 3, distlistObject.AbsoluteFilePath);
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                                UpdateColumnStatus(fcontc_counter, m_UniqueId, 0, distlistObject.AbsoluteFilePath);
                        }

                    }
                    else
                    {
                        fcontc_counter++;
                        DEMO_fcontc_counter++;
                        if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                        {
                            var counter = fm_counter + fcal_counter + fcontc_counter + ftsk_counter + fjournl_counter + fnotes_counter;
                            UpdateColumnStatus(counter, m_UniqueId, 2, distlistObject.AbsoluteFilePath);
                        }
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            UpdateColumnStatus(fcontc_counter, m_UniqueId, 3, distlistObject.AbsoluteFilePath);
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                            UpdateColumnStatus(fcontc_counter, m_UniqueId, 0, distlistObject.AbsoluteFilePath);
                    }
                }
                if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                {
                    var counter = sm_counter + scal_counter + scontc_counter + stsk_counter + sjournl_counter + snotes_counter;
                    var percentage = CalculatePercentage_Filewise(counter);
                    UpdateProgressbar(percentage);
                }
                StopExportIfDemo();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportDistList", e);
            }
        }
        #endregion

        #region To create data table and attached it to datagrid

        private void AddColumnnDatatbl()
        {
            // Builds the grid schema for the report type. SingleTier: 0 Guid, 1 Success Count, 2
            // Fail Count, 3 Status. DualTier: 0 Guid, 1 Source Name, 2 Success Count, 3 Fail
            // Count, 4 Size (KB), 5 Status. Complete: 0 Guid, 1 Source Name, 2 Mails, 3 Contacts,
            // 4 Calendars, 5 Tasks, 6 Journals, 7 Notes, 8 Size (KB), 9 Status. The column numbers
            // used by UpdateColumnStatus, Completion, Failed and the report writer depend on this
            // order.
            try
            {

                #region Initializing Datatable and Datagrid Property

                //  Datatable

                if (dtbl == null)
                dtbl = new DataTable();

                dtbl.Columns.Add("Guid".ToString(), typeof(string));

                if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                {
                    dtbl.Columns.Add("Success Count".ToString(), typeof(int));
                    dtbl.Columns.Add("Fail Count".ToString(), typeof(int));
                }
                else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                {
                    dtbl.Columns.Add("Source Name", typeof(string));
                    dtbl.Columns.Add("Success Count".ToString(), typeof(int));
                    dtbl.Columns.Add("Fail Count".ToString(), typeof(int));
                    dtbl.Columns.Add("Size (KB)".ToString(), typeof(double));
                }

                else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                {
                    dtbl.Columns.Add("Source Name", typeof(string));
                    dtbl.Columns.Add("Mails".ToString(), typeof(int));
                    dtbl.Columns.Add("Contacts".ToString(), typeof(int));
                    dtbl.Columns.Add("Calendars".ToString(), typeof(int));
                    dtbl.Columns.Add("Tasks".ToString(), typeof(int));
                    dtbl.Columns.Add("Journals".ToString(), typeof(int));
                    dtbl.Columns.Add("Notes".ToString(), typeof(int));
                    dtbl.Columns.Add("Size (KB)".ToString(), typeof(double));
                }
                // Status holds a Bitmap; the report writer maps it back to text by comparing
                // pixels.
                dtbl.Columns.Add("Status".ToString(), typeof(Bitmap));

                bsrc = new BindingSource();
                bsrc.DataSource = null;
                // The table is bound through bsrc, so rows added to dtbl appear in the grid.
                bsrc.DataSource = dtbl;


                Current_status_grid_1.DataSource = bsrc;



                // Fitting column and adjusting width according to form size 
                Current_status_grid_1.Refresh();
                Current_status_grid_1.Update();
                Current_status_grid_1.ScrollBars = ScrollBars.Both;

                if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                {
                    // Column 0 holds the row GUID used for lookups and stays hidden.
                    Current_status_grid_1.Columns[0].Visible = false;
                    Current_status_grid_1.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Current_status_grid_1.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Current_status_grid_1.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                {
                    Current_status_grid_1.Columns[0].Visible = false;
                    Current_status_grid_1.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Current_status_grid_1.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Current_status_grid_1.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Current_status_grid_1.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Current_status_grid_1.Columns[5].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                {
                    Current_status_grid_1.Columns[0].Visible = false;
                    Current_status_grid_1.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Current_status_grid_1.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Current_status_grid_1.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Current_status_grid_1.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Current_status_grid_1.Columns[5].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Current_status_grid_1.Columns[6].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Current_status_grid_1.Columns[7].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Current_status_grid_1.Columns[8].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Current_status_grid_1.Columns[9].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                
                       //fail_dtbl
                if(fail_dtbl == null)
                fail_dtbl = new DataTable();

                // One text column; each row is a failed item path or an unreadable source path.
                fail_dtbl.Columns.Add("Failed File Path");
                #endregion


            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "updateMailsStatus", e);
            }
        }

        private void UpdateColumnStatus(int counter, string p_guid,int p_Columnno,string p_Failed_file_path=null)
        {
            // Writes counter into column p_Columnno of the row whose hidden GUID equals p_guid,
            // replacing the old value, and adds p_Failed_file_path to the failed list when it is
            // given with column 0, 2 or 3. Column 0 therefore only records a failure. Cell writes
            // go through Invoke and happen only when called off the UI thread, with one Invoke per
            // grid row.
            string strName = string.Empty;
            try
            {
                if (p_Columnno != 0)
                {
                    foreach (DataGridViewRow objGridViewRw in Current_status_grid_1.Rows)
                    {
                        MethodInvoker inv = delegate()
                        {
                            if (objGridViewRw.Cells[0].Value != null)
                            {
                                if (objGridViewRw.Cells[0].Value.ToString() == p_guid)
                                {
                                    objGridViewRw.Cells[p_Columnno].Value = counter;
                                }
                            }
                        };
                        if (this.InvokeRequired)
                        {
                            this.Invoke(inv);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(p_Failed_file_path))
                {
                    // Success calls pass no path, so only failures reach the failed list even
                    // though columns 2 and 3 also take success counts in some report types.
                    if ((p_Columnno == 0) || (p_Columnno == 3) || (p_Columnno == 2))
                    {
                        if(fail_dtbl != null)
                        {
                            if(!string.IsNullOrEmpty(p_Failed_file_path))
                            fail_dtbl.Rows.Add(p_Failed_file_path);
                            p_Failed_file_path = null;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "UpdateColumnStatus", e);
            }
        }

        private void AddRowStatus(string p_filename, string guid, int counter)
        {
            // Adds a row for a source: GUID, file name after the last backslash, zero counts, size
            // in KB for Complete and DualTier, and the Processing_bar image. The row is added only
            // when called off the UI thread; counter appears only in the error log.
            string filename = string.Empty;
            try
            {
                MethodInvoker inv = delegate()
                {
                    Current_status_grid_1.Enabled = false;
                    
                    if (!string.IsNullOrEmpty(p_filename))
                    {
                        if (p_filename.Contains("\\"))
                            filename = p_filename.Substring((p_filename.LastIndexOf('\\')) + 1);
                        else
                            filename = p_filename;
                    }

                    FileInfo Fileinfo = new FileInfo(p_filename);
                    double size = 0;

                    if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                    {
                        size = CalculateSize(Fileinfo);
                        // Values follow the Complete column order: GUID, name, six zero counts,
                        // size, status image.
                        dtbl.Rows.Add(guid, filename, 0, 0, 0, 0, 0, 0, size, Properties.Resources.Processing_bar);
                    }
                    else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                    {
                        size = CalculateSize(Fileinfo);
                        dtbl.Rows.Add(guid, filename, 0, 0, size, Properties.Resources.Processing_bar);
                    }
                    else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                    {
                        dtbl.Rows.Add(guid, 0, 0, Properties.Resources.Processing_bar);
                    }
                    // AcceptChanges marks the new row unchanged.
                    dtbl.AcceptChanges();
                    Current_status_grid_1.Enabled = true;
                    Current_status_grid_1.Refresh();
                    Current_status_grid_1.Update();
                   
                };
                if (this.InvokeRequired)
                {
                    this.Invoke(inv);
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError("", "", "FILE NOT ADDED TO GRID => " + p_filename);
                m_LogObj.LogError("", "", "COUNTER IS  => " + counter);
                m_LogObj.LogError("", "", "GUID  IS  => " + guid);
                m_LogObj.LogError(CLASS_NAME, "AddRowStatus", e);
            }
        }

        private void EnableOrDisableGridView(bool p_Status)
        {
            // Enables or disables the grid from any thread, using Invoke when needed.
            try
            {
            MethodInvoker inv = delegate()
            {
                Current_status_grid_1.Enabled = p_Status;
                Current_status_grid_1.Refresh();
            };
            if (this.InvokeRequired)
            {
                this.Invoke(inv);
            }
            else
            {
                Current_status_grid_1.Enabled = p_Status;
                Current_status_grid_1.Refresh();
            }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "EnableOrDisableGridView", e);
            }
        }

        private void Completion(string guid)
        {
            // Puts the Complete image into the status column (9, 5 or 3 by report type) of the row
            // matching guid, from any thread. A null guid matches no row; a row whose GUID cell is
            // null throws, which is logged.
            string strName = string.Empty;
            try
            {
            MethodInvoker inv = delegate()
            {
               
                foreach (DataGridViewRow objGridViewRw in Current_status_grid_1.Rows)
                {
                    if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                    {
                        if (objGridViewRw.Cells[0].Value.ToString() == guid)
                        {
                            objGridViewRw.Cells[9].Value = Properties.Resources.Complete;
                        }
                    }
                    else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                    {
                        if (objGridViewRw.Cells[0].Value.ToString() == guid)
                        {
                            objGridViewRw.Cells[5].Value = Properties.Resources.Complete;
                        }
                    }
                    else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                    {
                        if (objGridViewRw.Cells[0].Value.ToString() == guid)
                        {
                            objGridViewRw.Cells[3].Value = Properties.Resources.Complete;
                        }
                    }
                }
                 // DoEvents lets the grid repaint before the worker thread continues.
                 Application.DoEvents();
            };
            if (this.InvokeRequired)
            {
                this.Invoke(inv);
            }
            else
            {
                foreach (DataGridViewRow objGridViewRw in Current_status_grid_1.Rows)
                {
                    if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                    {
                        if (objGridViewRw.Cells[0].Value.ToString() == guid)
                        {
                            objGridViewRw.Cells[9].Value = Properties.Resources.Complete;
                        }
                    }
                    else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                    {
                        if (objGridViewRw.Cells[0].Value.ToString() == guid)
                        {
                            objGridViewRw.Cells[5].Value = Properties.Resources.Complete;
                        }
                    }
                    else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                    {
                        if (objGridViewRw.Cells[0].Value.ToString() == guid)
                        {
                            objGridViewRw.Cells[3].Value = Properties.Resources.Complete;
                        }
                    }
                }
            }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "Completion", e);
            }
        }

        private void Failed(string guid)
        {
            // Marks a row failed: Complete zeroes columns 2 to 6 (Mails to Journals) and puts the
            // failed image in 9; DualTier zeroes Success and Fail and puts it in 5. SingleTier
            // rows are not changed here, and nothing happens unless called off the UI thread.
            string strName = string.Empty;
            try
            {
                MethodInvoker inv = delegate()
                {
                    foreach (DataGridViewRow objGridViewRw in Current_status_grid_1.Rows)
                    {
                        if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                        {
                            if (objGridViewRw.Cells[0].Value.ToString() == guid)
                            {
                                objGridViewRw.Cells[2].Value = 0;
                                objGridViewRw.Cells[4].Value = 0;
                                objGridViewRw.Cells[3].Value = 0;
                                objGridViewRw.Cells[5].Value = 0;
                                objGridViewRw.Cells[6].Value = 0;
                                objGridViewRw.Cells[9].Value = Properties.Resources.failed;

                            }
                        }
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                        {
                            if (objGridViewRw.Cells[0].Value.ToString() == guid)
                            {
                                objGridViewRw.Cells[2].Value = 0;
                                objGridViewRw.Cells[3].Value = 0;
                                objGridViewRw.Cells[5].Value = Properties.Resources.failed;
                            }
                        }
                    }
                    Application.DoEvents();
                };
                if (this.InvokeRequired)
                {
                    this.Invoke(inv);
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "Failed", e);
            }
        }

        private void UpdateProgressbar(float percentage)
        {
            // Moves the bar forward only: a value above 0 and up to 100 is applied when larger
            // than the current value, a value above 100 pins the bar at 99, and 0 or negative
            // values such as the -1 error result are ignored. Acts only when called off the UI
            // thread.
            try
            {
            MethodInvoker inv = delegate()
            {
                if(percentage <= 100 && percentage != 0)
                {
                    if (prgBarFinalStatus.Value < percentage)
                    {
                        prgBarFinalStatus.Value = (int)percentage;
                        percentage_progress.Text = percentage.ToString() + " %";
                    }
                }
                else if(percentage >= 100)
                {
                    prgBarFinalStatus.Value = 99;
                    percentage_progress.Text = "99 %";
                }
            };
            if (this.InvokeRequired)
            {
                this.Invoke(inv);
            }
        }
        catch (Exception ex)
        {
            m_LogObj.LogError(CLASS_NAME, "updateProgressbar", ex);
        }
        }

        #endregion

        #region  Control Button Pause,Stop ,Resume, Savereport

        private void pausebtn_Click(object sender, EventArgs e)
        {
            // Reset makes the next item handler block in WaitOne, so the export pauses after the
            // item being written.
            PAUSED = true;
            Status_Label.Text = "Exporting Paused...";
            pausebtn.Visible = false;
            resumebtn.Visible = true;
            pauseevent.Reset();
        }

        private void stopbtn_Click_1(object sender, EventArgs e)
        {
            // Holds the export while asking for confirmation. No or Cancel resumes it unless the
            // user had paused. Yes stops the reader, releases reader and writer, deletes temp
            // files, puts the Stop image in the last grid row and signals pauseevent so the
            // blocked reader thread can return.
            int rowCount = 1;
            try
            {
                // Set before the prompt so the finally block of StartExporting skips the success
                // prompt if the export finishes while the prompt is open.
                STOPPED_BUTTON_CLICKED = true;

                if (!PAUSED)
                    pauseevent.Reset();

                Confirm_prompt confirmDialog = new Confirm_prompt();
                confirmDialog.ShowPrompt("Are you sure you want to stop the export process ?", null);
                if (confirmDialog.DialogResult == DialogResult.No || confirmDialog.DialogResult == DialogResult.Cancel)
                {
                    if (!PAUSED)
                        pauseevent.Set();
                    STOPPED_BUTTON_CLICKED = false;
                    return;
                }
                if (confirmDialog.DialogResult == DialogResult.Yes)
                {
                    // PAUSED is set so later prompts do not signal pauseevent again.
                    PAUSED = true;
                    okbtn.Visible = true;
                    savereportbtn.Visible = true;
                    resumebtn.Visible = false;
                    pausebtn.Visible = false;
                    Status_Label.Text = "Exporting Stopped...";
                    pauseevent.Reset();
                    // StopProcess asks the reader to end its scan before the objects are dropped
                    // below.
                    if (m_IReaderObj != null)
                        m_IReaderObj.StopProcess();
                    // Release reader and writer resources so that the files are unlocked.
                    ReleaseReaderResources();
                    ReleaseWriterResources();

                    ClearTempFiles(TempPath, ApplicationSettingInfo.RDll_Path);
                    
                    foreach (DataGridViewRow orow in Current_status_grid_1.Rows)
                    {
                        // Only the last row, the file in progress, gets the Stop image; the column
                        // is found by its name "Status", which matches the DataTable column.
                        if (rowCount == Current_status_grid_1.Rows.Count)
                        {
                            for (int Column_counter = 0; Column_counter < Current_status_grid_1.Columns.Count; Column_counter++)
                            {
                                if (Current_status_grid_1.Columns[Column_counter].Name.Equals("Status"))
                                {
                                    orow.Cells[Column_counter].Value = Properties.Resources.Stop_process;
                                }
                            }
                        }
                        rowCount += 1;
                    }
                    // The export thread waits on the event: let it see the stop and end.
                    pauseevent.Set();
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "stopbtn_Click_1", ex);
            }
        }

        private void savereportbtn_Click(object sender, EventArgs e)
        {
            // Saves the grid as CSV and, when failures exist, a second "<name>_Failed.csv" beside
            // it. Each row writes columns 1 to the last, skipping hidden GUID column 0, with a
            // comma after every value. The status column is turned back into text by comparing its
            // image with the resources; an image matching none, such as Processing_bar, gives an
            // empty value.
            FileStream fs = null;
            StreamWriter sw = null;
            FileStream ff = null;
            StreamWriter fw = null;
            StringBuilder sb = new StringBuilder();
            int j = 0;

            try
            {
                // With no rows the dialog is not shown and nothing is written.
                if (Current_status_grid_1 != null && Current_status_grid_1.RowCount != 0)
                {

                    SaveFileDialog savefilediallog = new SaveFileDialog();
                    savefilediallog.Filter = "CSV files (*.csv)|*.csv";
                    savefilediallog.FileName = "Report";
                    // The overwrite prompt is off because an existing name is replaced by a
                    // numbered one below, so the Append mode writes a new file.
                    savefilediallog.OverwritePrompt = false;

                    if (savefilediallog.ShowDialog() == DialogResult.OK)
                    {
                        string strFileName = savefilediallog.FileName;

                        // To validate filename
                        string extension = string.Empty;
                        string fileName = string.Empty;
                        string dir = string.Empty;
                        // Normalises the chosen name, so "Report.csv.csv" becomes "Report.csv".
                        ValidateCSVFileName(strFileName, out extension, out fileName, out dir);

                        if (!string.IsNullOrEmpty(extension) && !string.IsNullOrEmpty(fileName) && !string.IsNullOrEmpty(dir))
                        {
                            strFileName = Path.Combine(dir, fileName + extension);
                        }
                        if (File.Exists(strFileName))
                            strFileName = GetNewFilePathIfFileAlreadyExists(strFileName);

                        fs = new System.IO.FileStream(strFileName, System.IO.FileMode.Append, System.IO.FileAccess.Write);
                        sw = new System.IO.StreamWriter(fs,System.Text.Encoding.UTF8);

                        string strCSV_Header_Line = string.Empty;
                        int iDataGridView_Column_Count = 0;
                        string strFileValue = string.Empty;

                        if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                        {
                            strCSV_Header_Line = "Source File Name, Mails, Contacts, Calendars, Tasks, Journals, Notes, Size (KB), Status";
                            // The column count equals the status column index, so j marks where
                            // text replaces the image: 9 for Complete, 5 for DualTier, 3 for
                            // SingleTier.
                            iDataGridView_Column_Count = 9;
                            j = 9;
                        }
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                        {
                            strCSV_Header_Line = "Source File Name, Success Count, Fail Count, Size (KB), Status";
                            iDataGridView_Column_Count = 5;
                            j = 5;
                        }
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                        {
                            strCSV_Header_Line = "Success Count, Fail Count, Status";
                            iDataGridView_Column_Count = 3;
                            j = 3;
                        }
                        //Write headerline
                        sw.WriteLine(strCSV_Header_Line);

                        foreach (DataGridViewRow orow in Current_status_grid_1.Rows)
                        {
                            //File Name
                            strFileValue = string.Empty;
                            #region CSV_Body_line
                            if (sb == null)
                                sb = new StringBuilder();
                            // The bound is inclusive, so the status column itself is written.
                            for (int i = 0; i <= iDataGridView_Column_Count; i++)
                            {

                                strFileValue = "";

                                if (i == 0)
                                {
                                    continue;
                                }
                                else
                                {
                                    if (orow != null)
                                    {
                                        if (!string.IsNullOrEmpty(orow.Cells[i].Value.ToString()))
                                        {

                                            if (i == j)
                                            {
                                                if (CompareImages((Bitmap)orow.Cells[i].Value, Properties.Resources.failed))
                                                {
                                                    strFileValue = validate("Failed");
                                                }
                                                else if (CompareImages((Bitmap)orow.Cells[i].Value, Properties.Resources.Stop_process))
                                                {
                                                    strFileValue = validate("Stopped");
                                                }
                                                else if (CompareImages((Bitmap)orow.Cells[i].Value, Properties.Resources.Complete))
                                                {
                                                    strFileValue = validate("Completed");
                                                }
                                            }
                                            else
                                            {

                                                strFileValue = orow.Cells[i].Value.ToString();
                                                strFileValue = validate(strFileValue);

                                            }
                                        }
                                    }

                                    // Every value, the last included, is followed by a comma.
                                    sb.Append(strFileValue + ",");
                                }
                            }
                            //Write Bodyline
                            sw.WriteLine(sb);
                            // The builder is dropped after each row and created again for the
                            // next, so rows never accumulate.
                            sb = null;
                        }

                        if (sw != null)
                        {
                            sw.Dispose();
                            sw = null;
                        }
                        if (fs != null)
                        {
                            fs.Dispose();
                            fs = null;
                        }
                        #endregion


                        #region Save failed report
                        if (fail_dtbl != null)
                        {
                            if (fail_dtbl.Rows.Count > 0)
                            {
                                string strFolderName = Path.GetDirectoryName(strFileName);
                                string strCsvName = Path.GetFileNameWithoutExtension(strFileName);
                                // For example "D:\rep\Report.csv" gives
                                // "D:\rep\Report_Failed.csv".
                                string strFailedCsvPath = Path.Combine(strFolderName, strCsvName + "_Failed.csv");



                                ff = new FileStream(strFailedCsvPath, FileMode.Append, FileAccess.Write);
                                // This writer uses StreamWriter's default encoding; the main
                                // report uses the explicit UTF-8 encoding.
                                fw = new StreamWriter(ff);

                                fw.WriteLine("Failed File Path,");

                                foreach (DataRow dr in fail_dtbl.Rows)
                                {
                                    if (dr != null)
                                    {
                                        if (dr.ItemArray != null && dr.ItemArray.Length > 0)
                                        {
                                            // Each path is passed through validate and followed by
                                            // a comma, like the header line.
                                            strFileValue = validate(dr.ItemArray[0].ToString());
                                            fw.WriteLine(strFileValue + ",");
                                        }
                                    }
                                }
                            }
                            if (fw != null)
                            {
                                fw.Dispose();
                                fw = null;
                            }
                            if (ff != null)
                            {
                                ff.Dispose();
                                ff = null;
                            }
                        }
                        if (message == null)
                            message = new Prompt_Messages(null);

                        // Shown after both files are written; an exception above skips it and is
                        // only logged.
                        message.ShowPrompt("Report saved successfully.", this);
                        message = null;
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "savereportbtn_Click", ex);
            }
        }

        #endregion

        #region To get Mail Related Work

        private void SetGetParamAccoringToReader(ref GetParams getParams)
        {
            try
            {
                // Only NSF changes the get parameters: it gets a new object filter with bIsHTML
                // set.
                if (Reader == Readers.NSF)
                {
                    getParams.ObjectFilter = new FilterOption();
                    CheckItemType objitemFilter = new CheckItemType();
                    objitemFilter.bCkhCalendar = true;
                    objitemFilter.bCkhContact = true;
                    objitemFilter.bCkhJournal = true;
                    objitemFilter.bCkhMail = true;
                    objitemFilter.bCkhTask = true;
                    objitemFilter.bChkAll = true;
                    getParams.ObjectFilter.bIsHTML = true;
                }

            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "SetGetParamAccoringToReader", ex);
            }
        }




        // To stop the export in the demo version once 10 items are exported
        private bool StopExportIfDemo()
        {
            // Returns true, and tells the reader to stop, only in demo builds once 10 items are
            // counted and a reader exists; it always returns false for OLM, which uses the
            // per-folder check in the export methods. Complete reports and PFC use the second
            // counter set, which the Complete folder walk resets per folder; other cases use the
            // per-file counters, which SingleTier never resets, so its limit covers the run. For
            // example, 6 mails and 4 contacts make 10.
            bool result = false;

            try
            {

                if (Reader != Readers.OLM)
                {
                    if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete) ||(Reader==Readers.PFC))
                    {
                        int readerCount = DEMO_sm_counter + DEMO_fm_counter;
                        int calCount = DEMO_scal_counter + DEMO_fcal_counter;
                        int contCount = DEMO_scontc_counter + DEMO_fcontc_counter;
                        int tskCount = DEMO_stsk_counter + DEMO_ftsk_counter;
                        int jourCount = DEMO_sjournl_counter + DEMO_fjournl_counter;
                        int notesCount = DEMO_snotes_counter + DEMO_fnotes_counter;
                        int totalCount = readerCount + calCount + contCount + tskCount + jourCount + notesCount;

                        if (Common.IsDemoVersion)
                        {
                            if(totalCount >= 10)
                            {
                                if(m_IReaderObj != null)
                                {
                                    m_IReaderObj.StopProcess();
                                    result = true;
                                }
                            }
                        }
                    }
                    else
                    {

                        int readerCount = sm_counter + fm_counter;
                        int calCount =  scal_counter + fcal_counter;
                        int contCount = scontc_counter + fcontc_counter;
                        int tskCount = stsk_counter + ftsk_counter;
                        int jourCount = sjournl_counter + fjournl_counter;
                        int notesCount = snotes_counter + fnotes_counter;
                        int totalCount = readerCount + calCount + contCount + tskCount + jourCount + notesCount;

                                                

                        if (Common.IsDemoVersion)
                        {
                            if (totalCount >= 10)
                            {
                                if (m_IReaderObj != null)
                                {
                                    m_IReaderObj.StopProcess();
                                    result = true;
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "StopExportIfDemo", ex);
            }

            return result;
        }

        #endregion

        #region To export folder path value for DXL
        private string ProcessFolderStructure_DXL(string p_data)
        {
            // Returns the text before the last backslash: "\A\B" gives "\A". Without a backslash
            // Substring throws and the input comes back unchanged.
            try
            {
                string strDateTime = string.Empty;
                int lastIndex = p_data.LastIndexOf('\\');
                strDateTime = p_data.Substring(0, lastIndex);

                return strDateTime;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ProcessFolderStructure_DXL", ex);
                return p_data;
            }
        }
        #endregion

        #region To remove mailbox name from folder data
        private string ProcessFolderStructure_EML_MSG(Folder obj)
        {
            // Replaces "\mailbox\" with a single backslash wherever it appears: "\Box\Inbox" with
            // mailbox "Box" gives "\Inbox". A null path is logged and gives an empty string.
            string result = string.Empty;
            try
            {
                result = obj.m_folderPath.Replace("\\" + obj.m_strMailboxName + "\\","\\");
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ProcessFolderStructure_EML_MSG", ex);                
            }

            return result;
        }

        #endregion

        #region Folder Structure Correction for DBX

        private string ProcessFolderStructure_DBX(Folder obj )
        {
            // First non-empty segment with a leading backslash: "\Local\Inbox" gives "\Local". A
            // path without a backslash gives an empty string, and the caller then keeps its path.
            string result = string.Empty;
            try
            {
                if(obj != null)
                {
                    if(!string.IsNullOrEmpty(obj.m_folderPath))
                    {
                        string[] strArrays = null;
                        if(obj.m_folderPath.Contains("\\"))
                        {
                            strArrays = obj.m_folderPath.Split('\\');
                            if(strArrays.Length > 1)
                            {
                              foreach(string value in strArrays)
                              {
                                  if(!string.IsNullOrEmpty(value))
                                  {
                                      result = "\\" + value;
                                      break;
                                  }
                              }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ProcessFolderStructure_DBX", ex);
            }

            return result;
        }


        #endregion

        #region Demo Count below 10
        private void GiveDemoLimitationCountInfo()
        {
            // Tells demo users the limit before the export starts: "per folder" for Complete and
            // DualTier reports, "only 10 items" for SingleTier. The prompt is shown on the UI
            // thread, through Invoke when called from another thread.
            MethodInvoker inv = delegate()
            {
                if (message == null)
                    message = new Prompt_Messages(null);
                message.StartPosition = FormStartPosition.CenterScreen;
                message.BringToFront();

                if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete || ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                {
                    message.ShowPrompt("Demo version will export 10 items per folder.", this);
                }
                else
                    message.ShowPrompt("Demo version will export only 10 items.", this);

                message = null;
            };
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(inv);
                }
                else
                {
                    if (message == null)
                        message = new Prompt_Messages(null);
                    message.StartPosition = FormStartPosition.CenterScreen;
                    message.BringToFront();

                    if (ApplicationSettingInfo.ReportTypeInfo == ReportType.SingleTier)
                    {
                        message.ShowPrompt("Demo version will export only 10 items.", this);
                    }
                    else
                        message.ShowPrompt("Demo version will export 10 items per folder.", this);

                    message = null;
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "GiveDemoLimitationCountInfo", ex);
            }
        }

        #endregion

        #region Validation 

        private void ValidateCSVFileName(string dest_filename, out string extension, out string file_name, out string directory)
        {
             // Splits the chosen report path into folder, base name and a ".csv" extension. The
             // Contains check is case-sensitive, so "Report.CSV" gets the default ".csv" and
             // becomes "Report.csv". Repeated ".csv" endings are stripped from the base name by
             // extensionRemover.
             extension = string.Empty;
             file_name = string.Empty;
             directory = string.Empty;
            try
            {
                if (dest_filename.Contains(".csv"))
                extension =  dest_filename.Substring(dest_filename.LastIndexOf(".csv",StringComparison.OrdinalIgnoreCase));

                if (string.IsNullOrEmpty(extension))
                {
                    extension = ".csv";
                }

                file_name = Path.GetFileNameWithoutExtension(dest_filename);
               directory = Path.GetDirectoryName(dest_filename);

               file_name = extensionRemover(file_name,extension);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ValidateFileName", ex);
            }
        }

        private string extensionRemover(string file_name,string extension)
        {
            // Strips one extension per call and recurses while the remainder still contains
            // extension: "a.csv.csv" with ".csv" gives "a".
            string result = string.Empty;
            string temp = Path.GetFileNameWithoutExtension(file_name);

            if(temp.Contains(extension))
            {
                result = extensionRemover(Path.GetFileNameWithoutExtension(file_name),extension);
            }
            else
                result = temp;

            return result;
        }

        // To validate the data before exporting into csv file
        private string validate(string p_temp)
        {
             // Makes a value CSV-ready: runs of whitespace, line breaks included, become one
             // space; quotes are doubled; values containing a comma are wrapped in quotes; then
             // "%2F", "%25" and "%5C" turn back into "/", "%" and "\". For example He said "hi",
             // ok becomes "He said ""hi"", ok". A null value throws.
             string returnvalue = p_temp.ToString();
             returnvalue = Regex.Replace(returnvalue, @"\s+", " ");
             returnvalue = Regex.Replace(returnvalue, @"\n+", " ");

             if (returnvalue.Contains("\"") && returnvalue.Contains(","))
             {
                 returnvalue = returnvalue.Replace("\"", "\"\"");
                 returnvalue = "\"" + returnvalue + "\"";
             }
             else
             {
                 if (returnvalue.Contains("\""))
                     returnvalue = returnvalue.Replace("\"", "\"\"");
                 if (returnvalue.Contains(","))
                     returnvalue = "\"" + returnvalue + "\"";
             }

             returnvalue = returnvalue.Replace("%2F", "/");
             returnvalue = returnvalue.Replace("%25", "%");
             returnvalue = returnvalue.Replace("%5C", "\\");

            return returnvalue;
        }
        #endregion
       

        #region To Check File Create Permission
        // To check whether a file can be created in the destination path
        public bool FileCreateCheckPermission(string p_destination_path)
        {
            // Tests write access by creating and deleting "test.txt" in the folder; an existing
            // test.txt there is truncated and then deleted. Any exception, access denial included,
            // returns false, and so does a null or empty path.
            bool result = false;
            try
            {
                if (!string.IsNullOrEmpty(p_destination_path))
                {
                    string temp_file = string.Empty;

                    temp_file = Path.Combine(p_destination_path, "test.txt");

                    FileStream tempFs = null;
                    tempFs = System.IO.File.Create(temp_file);

                    if (tempFs != null)
                    {
                        tempFs.Dispose();
                        tempFs = null;
                    }
                    if (System.IO.File.Exists(temp_file))
                    {
                        result = true;
                        System.IO.File.Delete(temp_file);
                    }
                    else
                        result = false;
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }
        #endregion

        #region Pause and start mail migration

        private void resumebtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears PAUSED and signals pauseevent so the blocked item handler continues.
                PAUSED = false;

                Status_Label.Text = "Exporting In Progress...";
                resumebtn.Visible = false;
                pausebtn.Visible = true;
                pauseevent.Set();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "resumebtn_Click", ex);
            }
        }

        private void okbtn_Click(object sender, EventArgs e)
        {
            // Removes the Pause handler added in the constructor; Close then runs the closing
            // prompt.
            pausebtn.Click -= new System.EventHandler(pausebtn_Click);
            message = null;
            Close();
        }

        #endregion

        #region Clear Resources
        
        // Added to release all the referenced pst file and memory resourses
         private void ExportProgress_FormClosed(object sender, FormClosedEventArgs e)
         {
             // Runs once a close is confirmed: pauseevent is reset so a still-running export
             // blocks at its next item, reader and writer are released and temp files deleted.
             try
             {
                 pauseevent.Reset();
                 ReleaseReaderResources();
                 ReleaseWriterResources();
                 ClearTempFiles(TempPath, ApplicationSettingInfo.RDll_Path);
             }
             catch (Exception ex)
             {
                 m_LogObj.LogError(CLASS_NAME, "ExportProgress_FormClosed", ex);
             }
         }

        private void ExportProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Holds the export while asking; No or Cancel cancels the close and resumes unless
                // the user had paused. Yes lets the close proceed with pauseevent still reset.
                if (!PAUSED)
                    pauseevent.Reset();

                Confirm_prompt Obj_confirm_prompt = new Confirm_prompt();
                Obj_confirm_prompt.ShowPrompt("Do you want to close export window ?", null);
                if (Obj_confirm_prompt.DialogResult == DialogResult.No || Obj_confirm_prompt.DialogResult == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    if (!PAUSED)
                        pauseevent.Set();
                    return;
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportProgress_FormClosing", ex);
            }
        }


        // To handle the export drive full event of the writer
        void m_IWriterObj_OnExportDriveFull()
        {
            // Raised by the writer when the disk fills. The export is held unless already stopped
            // or paused, and the prompt runs on the UI thread, so it appears only when the event
            // comes from another thread. No or Cancel, unless Stop was used, switches the form to
            // the stopped state, sets DiskFullContinue false, marks the last row stopped, releases
            // reader and writer and deletes temp files; pauseevent stays reset. Yes resumes unless
            // the user had paused.
            MethodInvoker inv = delegate()
            {
                Confirm_prompt confirmDialog = new Confirm_prompt();
                confirmDialog.StartPosition = FormStartPosition.CenterScreen;
                confirmDialog.BringToFront();
                confirmDialog.ShowPrompt("Please free up drive space and click YES to continue or NO to cancel export process.", this);
                
                if (confirmDialog.DialogResult == System.Windows.Forms.DialogResult.No || confirmDialog.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    if (!STOPPED_BUTTON_CLICKED)
                    {
                        PAUSED = true;
                        okbtn.Visible = true;
                        savereportbtn.Visible = true;
                        m_IWriterObj.DiskFullContinue = false;
                        resumebtn.Visible = false;
                        pausebtn.Visible = false;
                        Status_Label.Text = "Exporting Stopped...";
                        int rowcount = 1;
                        foreach (DataGridViewRow orow in Current_status_grid_1.Rows)
                        {
                            if (rowcount == Current_status_grid_1.Rows.Count)
                            {
                                for (int Column_counter = 0; Column_counter < Current_status_grid_1.Columns.Count; Column_counter++)
                                {
                                    if (Current_status_grid_1.Columns[Column_counter].Name.Equals("Status"))
                                    {
                                        orow.Cells[Column_counter].Value = Properties.Resources.Stop_process;
                                    }
                                }
                            }
                            rowcount += 1;
                        }
                        pauseevent.Reset();
                        ReleaseReaderResources();
                        ReleaseWriterResources();
                        ClearTempFiles(TempPath, ApplicationSettingInfo.RDll_Path);
                    }
                }
                else if (confirmDialog.DialogResult == System.Windows.Forms.DialogResult.Yes)
                {
                        // Resuming is skipped when the user had paused, so the export waits for
                        // Resume.
                        if(!PAUSED)
                        pauseevent.Set();
                }
            };
            try
            {
                if (!STOPPED_BUTTON_CLICKED)
                {
                    if (!PAUSED)
                        pauseevent.Reset();
                }

                if(message==null)
                message = new Prompt_Messages(null);

                if (this.InvokeRequired)
                {
                    this.Invoke(inv);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "m_IWriterObj_OnExportDriveFull", ex);
            }
        }
        #endregion

        #region  Export Windows Forms Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer dispose: only the component container is disposed here; reader, writer and
            // temp files are released by the close handlers.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportProgress));
            this.Status_Label = new System.Windows.Forms.Label();
            this.prgBarFinalStatus = new System.Windows.Forms.ProgressBar();
            this.Panel_2 = new System.Windows.Forms.Panel();
            this.resumebtn = new System.Windows.Forms.Button();
            this.savereportbtn = new System.Windows.Forms.Button();
            this.okbtn = new System.Windows.Forms.Button();
            this.stopbtn = new System.Windows.Forms.Button();
            this.pausebtn = new System.Windows.Forms.Button();
            this.Current_status_grid_1 = new System.Windows.Forms.DataGridView();
            this.lblTotalProgress = new System.Windows.Forms.Label();
            this.lblCurrectStatus = new System.Windows.Forms.Label();
            this.percentage_progress = new System.Windows.Forms.Label();
            this.Panel_2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Current_status_grid_1)).BeginInit();
            this.SuspendLayout();
            // 
            // Status_Label
            // 
            this.Status_Label.AutoSize = true;
            this.Status_Label.BackColor = System.Drawing.Color.Transparent;
            this.Status_Label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Status_Label.Location = new System.Drawing.Point(1, 429);
            this.Status_Label.Name = "Status_Label";
            this.Status_Label.Size = new System.Drawing.Size(162, 13);
            this.Status_Label.TabIndex = 24;
            this.Status_Label.Text = "Exporting In Progress...";
            // 
            // prgBarFinalStatus
            // 
            this.prgBarFinalStatus.Location = new System.Drawing.Point(98, 364);
            this.prgBarFinalStatus.Margin = new System.Windows.Forms.Padding(0);
            this.prgBarFinalStatus.Name = "prgBarFinalStatus";
            this.prgBarFinalStatus.Size = new System.Drawing.Size(699, 16);
            this.prgBarFinalStatus.TabIndex = 22;
            // 
            // Panel_2
            // 
            this.Panel_2.BackgroundImage = global::RalteVik.Properties.Resources.back3;
            this.Panel_2.Controls.Add(this.resumebtn);
            this.Panel_2.Controls.Add(this.savereportbtn);
            this.Panel_2.Controls.Add(this.okbtn);
            this.Panel_2.Controls.Add(this.stopbtn);
            this.Panel_2.Controls.Add(this.pausebtn);
            this.Panel_2.Location = new System.Drawing.Point(4, 387);
            this.Panel_2.Name = "Panel_2";
            this.Panel_2.Size = new System.Drawing.Size(852, 36);
            this.Panel_2.TabIndex = 21;
            // 
            // resumebtn
            // 
            this.resumebtn.BackColor = System.Drawing.Color.White;
            this.resumebtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.resumebtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resumebtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.resumebtn.Location = new System.Drawing.Point(285, 3);
            this.resumebtn.Name = "resumebtn";
            this.resumebtn.Size = new System.Drawing.Size(115, 29);
            this.resumebtn.TabIndex = 8;
            this.resumebtn.TabStop = false;
            this.resumebtn.Text = "Resume";
            this.resumebtn.UseVisualStyleBackColor = false;
            this.resumebtn.Click += new System.EventHandler(this.resumebtn_Click);
            // 
            // savereportbtn
            // 
            this.savereportbtn.BackColor = System.Drawing.Color.White;
            this.savereportbtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.savereportbtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.savereportbtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.savereportbtn.Location = new System.Drawing.Point(406, 3);
            this.savereportbtn.Name = "savereportbtn";
            this.savereportbtn.Size = new System.Drawing.Size(115, 29);
            this.savereportbtn.TabIndex = 10;
            this.savereportbtn.TabStop = false;
            this.savereportbtn.Text = "Save Report";
            this.savereportbtn.UseVisualStyleBackColor = false;
            this.savereportbtn.Click += new System.EventHandler(this.savereportbtn_Click);
            // 
            // okbtn
            // 
            this.okbtn.BackColor = System.Drawing.Color.White;
            this.okbtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.okbtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.okbtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.okbtn.Location = new System.Drawing.Point(285, 3);
            this.okbtn.Name = "okbtn";
            this.okbtn.Size = new System.Drawing.Size(115, 29);
            this.okbtn.TabIndex = 11;
            this.okbtn.TabStop = false;
            this.okbtn.Text = "OK";
            this.okbtn.UseVisualStyleBackColor = false;
            this.okbtn.Click += new System.EventHandler(this.okbtn_Click);
            // 
            // stopbtn
            // 
            this.stopbtn.BackColor = System.Drawing.Color.White;
            this.stopbtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.stopbtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stopbtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.stopbtn.Location = new System.Drawing.Point(406, 4);
            this.stopbtn.Name = "stopbtn";
            this.stopbtn.Size = new System.Drawing.Size(115, 29);
            this.stopbtn.TabIndex = 9;
            this.stopbtn.TabStop = false;
            this.stopbtn.Text = "Stop";
            this.stopbtn.UseVisualStyleBackColor = false;
            this.stopbtn.Click += new System.EventHandler(this.stopbtn_Click_1);
            // 
            // pausebtn
            // 
            this.pausebtn.BackColor = System.Drawing.Color.White;
            this.pausebtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pausebtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pausebtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.pausebtn.Location = new System.Drawing.Point(285, 4);
            this.pausebtn.Name = "pausebtn";
            this.pausebtn.Size = new System.Drawing.Size(115, 29);
            this.pausebtn.TabIndex = 1;
            this.pausebtn.TabStop = false;
            this.pausebtn.Text = "Pause";
            this.pausebtn.UseVisualStyleBackColor = false;
            // 
            // Current_status_grid_1
            // 
            this.Current_status_grid_1.AllowUserToAddRows = false;
            this.Current_status_grid_1.AllowUserToDeleteRows = false;
            this.Current_status_grid_1.AllowUserToResizeRows = false;
            this.Current_status_grid_1.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Current_status_grid_1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Current_status_grid_1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Current_status_grid_1.DefaultCellStyle = dataGridViewCellStyle2;
            this.Current_status_grid_1.Location = new System.Drawing.Point(4, 26);
            this.Current_status_grid_1.Margin = new System.Windows.Forms.Padding(0);
            this.Current_status_grid_1.MultiSelect = false;
            this.Current_status_grid_1.Name = "Current_status_grid_1";
            this.Current_status_grid_1.ReadOnly = true;
            this.Current_status_grid_1.RowHeadersVisible = false;
            this.Current_status_grid_1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.Current_status_grid_1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Current_status_grid_1.Size = new System.Drawing.Size(852, 331);
            this.Current_status_grid_1.TabIndex = 20;
            // 
            // lblTotalProgress
            // 
            this.lblTotalProgress.AutoSize = true;
            this.lblTotalProgress.BackColor = System.Drawing.Color.Transparent;
            this.lblTotalProgress.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalProgress.Location = new System.Drawing.Point(3, 365);
            this.lblTotalProgress.Name = "lblTotalProgress";
            this.lblTotalProgress.Size = new System.Drawing.Size(73, 13);
            this.lblTotalProgress.TabIndex = 23;
            this.lblTotalProgress.Text = "Progress :";
            // 
            // lblCurrectStatus
            // 
            this.lblCurrectStatus.AutoSize = true;
            this.lblCurrectStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrectStatus.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrectStatus.Location = new System.Drawing.Point(3, 4);
            this.lblCurrectStatus.Name = "lblCurrectStatus";
            this.lblCurrectStatus.Size = new System.Drawing.Size(101, 13);
            this.lblCurrectStatus.TabIndex = 17;
            this.lblCurrectStatus.Text = "Current Status";
            // 
            // percentage_progress
            // 
            this.percentage_progress.AutoSize = true;
            this.percentage_progress.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.percentage_progress.Location = new System.Drawing.Point(807, 365);
            this.percentage_progress.Name = "percentage_progress";
            this.percentage_progress.Size = new System.Drawing.Size(29, 13);
            this.percentage_progress.TabIndex = 25;
            this.percentage_progress.Text = "0%";
            // 
            // ExportProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(860, 447);
            this.Controls.Add(this.Current_status_grid_1);
            this.Controls.Add(this.percentage_progress);
            this.Controls.Add(this.Status_Label);
            this.Controls.Add(this.prgBarFinalStatus);
            this.Controls.Add(this.Panel_2);
            this.Controls.Add(this.lblTotalProgress);
            this.Controls.Add(this.lblCurrectStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Export Progress";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportProgress_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExportProgress_FormClosed);
            this.Panel_2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Current_status_grid_1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Shows the running, paused, stopped and completed texts set by the handlers.
        /// </summary>
        public System.Windows.Forms.Label Status_Label;
        /// <summary>
        /// Its Value only rises, through UpdateProgressbar.
        /// </summary>
        public System.Windows.Forms.ProgressBar prgBarFinalStatus;
        private System.Windows.Forms.Panel Panel_2;
        /// <summary>
        /// Bound to dtbl through bsrc in AddColumnnDatatbl; the column indexes used in this form
        /// follow that table's layout.
        /// </summary>
        public System.Windows.Forms.DataGridView Current_status_grid_1;
        public System.Windows.Forms.Button pausebtn;
        public System.Windows.Forms.Label lblTotalProgress;
        public System.Windows.Forms.Label lblCurrectStatus;
        public System.Windows.Forms.Button resumebtn;
        public System.Windows.Forms.Button savereportbtn;
        public System.Windows.Forms.Button stopbtn;
        public System.Windows.Forms.Button okbtn;
        /// <summary>
        /// Shows the last percentage applied to the bar.
        /// </summary>
        private System.Windows.Forms.Label percentage_progress;

        #endregion
    }
}
