/*
 * Gathers the application's shared constants and a few mutable static settings, including file
 * extensions, folder and file names, size limits, demo limits, report column positions and
 * headers, and the text shown to the user. Nothing here does more than static field
 * initialisation. The const members are copied into calling code at compile time, while the static
 * fields are read at run time and can be reassigned. ReaderEvents is the only type here with
 * instance state: a set of per-item-type flags.
 */
using System;
using System.Net.NetworkInformation;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Windows.Forms;
using SysLogger;

namespace RalteVik.Models
{
    public class Common
    {
        internal const string DEFAULTFOLDER = "All Mails";
        /// <summary>
        /// Declared as long because the value is larger than the int maximum of 2147483647.
        /// </summary>
        internal const long MAX_SPLIT_LIMIT = 53687091200;
        /// <summary>
        /// Starts at zero and, unlike the const limits, can be reassigned at run time;
        /// PST_MAX_SIZE_DEFAULT holds a separate fixed value.
        /// </summary>
        internal static long PST_MAX_SIZE = 00;
        internal static string AppDir_Guid = String.Empty;
        internal static string AppDirname = "BRASATRO";
        /// <summary>
        /// Static initialisers run in declaration order, so AppDirname must stay above this line;
        /// if it were still null here, Path.Combine would throw while the type initialises.
        /// Example: with ApplicationData at C:\Data\Roaming the result is
        /// C:\Data\Roaming\BRASATRO\Temp\ with the trailing separator appended.
        /// </summary>
        internal static string CommonTempPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppDirname, "Temp") + System.IO.Path.DirectorySeparatorChar;
        /// <summary>
        /// Takes the value CommonTempPath has at type initialisation; reassigning CommonTempPath
        /// later does not change this field.
        /// </summary>
        internal static string TempFolderPath = CommonTempPath;
        internal const long PST_MAX_SIZE_DEFAULT = 5000000000;
        internal const int INITIAL_PERCENTAGE = 10;
        internal const int LAST_LAP_PERCENTAGE = 100;
        internal const string PST_EXTENSION = ".pst";
        internal const string EML_EXTENSION = ".eml";
        internal const string CSV_EXTENSION = ".csv";
        internal const string DEMOVERSIONSTRING = "( Demo Version )";
        internal const string VERSIONSTRING = "v";
        internal const string FULLVERSIONSTRING = "( Full Version )";
        /// <summary>
        /// The demo messages in Messages write the number 10 into their own text, so changing this
        /// count does not change what they say.
        /// </summary>
        internal const int DEMOCOUNT = 10;
        /// <summary>
        /// Starts true, so demo behaviour applies until code sets it to false.
        /// </summary>
        internal static bool IsDemoVersion = true;
        internal const string Uninstaller_exe_name = "unins000.exe";
        internal const string UpdateApplicationExe = "ApplicationUpdate.exe";
        internal const string KEY = "Key";
        internal const string VALUE = "Value";
        internal const string VERSION = "VERSION";
        internal const string PROPERTY = "Property";
        internal const string Initial_Directory = @"C:\";
        internal const string UNKNOWN_FILE = "CyvaVex";
        internal const string FAILED_REPORT_CSV = "Failed.csv";
        internal const string GAC_ON = "ON";
        internal const string LOTUSNOTESKEYNAME = "LotusNotesPath";
        internal const string PREREQUSITEFILE = "Prerequsite.txt";
        internal const string PRINOVEXINTERNAL = "PrinoVexInternal.dll";
        internal const string CHILKATMAILACTX = "ChilkatMail_v7_9.dll";
        internal const string NLSXBE = "nlsxbe.dll";
        internal const string SYSTEM32 = "system32";
        /// <summary>
        /// TrimEnd removes any trailing backslashes, so the stored System folder path does not end
        /// in one, e.g. C:\Windows\system32\ becomes C:\Windows\system32.
        /// </summary>
        internal static string DynamicDllPath = Environment.GetFolderPath(Environment.SpecialFolder.System).TrimEnd('\\');
        internal const string CONTROLLER = "Controller.exe";
        internal const string KICKSTART = "KICKSTARTRESULT";
        internal const string ADVANCE_SETTINGS = "Advance Settings";
        internal static string ReaderXMLTagName = "Reader";
        internal static string WriterXMLTagName = "Writer";
        internal const string TEMP = "temp";
        internal const string TORTEZA_TEMP = "TORTEZA_Temp";
    }

    /// <summary>
    /// Fixed column positions running from GUID at 0 to STATUS at 3; inserting a column means
    /// shifting every later number.
    /// </summary>
    internal class STATUS_UPDATE_COLUMN_NOS_Single_Tier
    {
        internal const int GUID = 0;
        internal const int SUCCESS = 1;
        internal const int FAILED = 2;
        internal const int STATUS = 3;
    }

    /// <summary>
    /// Same scheme with file and size columns added, running from 0 to 5.
    /// </summary>
    internal class STATUS_UPDATE_COLUMN_NOS_Dual_Tier_Info
    {
        internal const int GUID = 0;
        internal const int FILE = 1;
        internal const int SUCCESS = 2;
        internal const int FAILED = 3;
        internal const int SIZE = 4;
        internal const int STATUS = 5;
    }

    /// <summary>
    /// Positions 0 to 9 place one count column per item type between FILE and SIZE.
    /// </summary>
    internal class STATUS_UPDATE_COLUMN_NOS_Complete
    {
        internal const int GUID = 0;
        internal const int FILE = 1;
        internal const int MAIL = 2;
        internal const int CONTACT = 3;
        internal const int CALENDER = 4;
        internal const int TASK = 5;
        internal const int JOURNALS = 6;
        internal const int NOTE = 7;
        internal const int SIZE = 8;
        internal const int STATUS = 9;
        internal const int FAILED = 0;
    }

    /// <summary>
    /// Header text for the columns whose positions are defined above; SIZE carries its unit, KB, in
    /// the header itself.
    /// </summary>
    internal class COLUMN_NAMES
    {
        internal const string FILE = "Source Name";
        internal const string SUCCESS = "Success Count";
        internal const string FAILED = "Fail Count";
        internal const string MAIL = "Mails";
        internal const string CALENDAR = "Calendars";
        internal const string CONTACT = "Contacts";
        internal const string TASK = "Tasks";
        internal const string JOURNAL = "Journals";
        internal const string NOTE = "Notes";
        internal const string SIZE = "Size (KB)";
        internal const string STATUS = "Status";
        internal const string GUID = "Guid";
        internal const string FAIL_FILE = "Failed File Path";
    }

    /// <summary>
    /// User-facing strings; EXPORT_DEMO_LIMITATION_F describes a per-folder cap and
    /// EXPORT_DEMO_LIMITATION_S an overall one.
    /// </summary>
    public class Messages
    {
        internal const string NOFILES = "Please select files to convert.";
        internal const string INVALID_PATH = "Destination directory does not exist.";
        internal const string INVALID_FILE = "Invalid path, please provide path again.";
        internal const string EMPTY_PATH = "Please select destination path to export.";
        internal const string REPORT_SUCCESS = "Report saved successfully.";
        internal const int FAILED_COUNTER = 0;
        internal const string EXPORT_SUCCESS_MESSAGE = "Exporting completed successfully.";
        internal const string EXPORT_DEMO_LIMITATION_F = "Demo version will export 10 items per folder.";
        internal const string EXPORT_DEMO_LIMITATION_S = "Demo version will export only 10 items.";
        internal const string EXPORT_PST_SPLIT_LIMIT = "The specified size to split the PST file is not valid. Please choose an appropriate size and try again.";
        internal const string EXPORT_DRIVE_FULL = "Please free up drive space and click YES to continue or NO to cancel export process.";
        internal const string EXPORTING_STOP_LABEL = "Exporting Stopped...";
        internal const string EXPORTING_PAUSE_LABEL = "Exporting Paused...";
        internal const string EXPORTING_INPROGRESS_LABEL = "Exporting In Progress...";
        internal const string EXPORTING_COMPLETE_LABEL = "Exporting Completed.";
        internal const string CLOSING_APPLICATION_PROMPT = "Do you want to close the application ?";
        internal const string CLOSING_EXPORT_PROMPT = "Do you want to close export window ?";
        internal const string CLOSING_ABOUT_WINDOW = "Do you want to close the about us window, as application update is ongoing ?";
        internal const string STOPING_EXPORTING_PROMPT = "Are you sure you want to stop the export process ?";
        internal const string NO_ACCESS_TO_DRIVE = "Could not access to location due to insufficient privileges.";
        internal const string DIRECTORY_NOT_PRESENT = "Directory not present/could not have access.";
        internal const string APPLICATION_ALREADY_RUNNING = "Another instance of application is already running.";
        internal const string INSTALL_UPDATE_PROMPT = "Do you want to install updates ? If YES Application will get closed for update.";
        internal const string DOWNLOAD_INPROGRESS = "Download InProgress...";
        internal const string DOWNLOAD_COMPLETE = "Download Completed.";
        internal const string LOTUS_NTS_REGISTERED_MSG = "Lotus Notes Apis not able to register.";
        internal const string SELECT_LOTUS_NTS_PATH = "Please select lotus notes path. ";
        internal const string SELECT_PAGE_ORIENTATION = "Please select page orientation";
    }

    /// <summary>
    /// Status words for the report; SUCCESS maps to the text Completed, not Success.
    /// </summary>
    public class Report
    {
        internal const string FAILED = "Failed";
        internal const string SUCCESS = "Completed";
        internal const string STOP = "Stopped";
    }

    public class ReaderEvents
    {
        internal bool Mails;
        internal bool Calendar;
        internal bool Contact;
        internal bool Task;
        internal bool Journal;
        internal bool Notes;
        internal bool DistList;
        internal bool Folder;
        /// <summary>
        /// The constructor sets each flag true, so a fresh instance selects every item type,
        /// including distribution lists and folders.
        /// </summary>
        public ReaderEvents()
        {
            Mails = true;
            Calendar = true;
            Contact = true;
            Task = true;
            Journal = true;
            Notes = true;
            DistList = true;
            Folder = true;
        }
    }
}
