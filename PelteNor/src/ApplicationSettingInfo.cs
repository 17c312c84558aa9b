using System;
using System.Linq;
using System.Collections;
using System.Windows.Forms;

namespace RalteVik
{
    /// <summary>
    /// This stores application setting.
    /// </summary>
    internal class ApplicationSettingInfo
    {
        /// <summary>
        /// Name of Company.
        /// </summary>
        internal static string Company = "";

        /// <summary>
        /// Name of Product.
        /// </summary>
        internal static string Product = "";

        /// <summary>
        /// Name of product exe.
        /// </summary>
        internal static string ProductExeName = "";

        /// <summary>
        /// Version of Product.
        /// </summary>
        internal static string Version = "";

        /// <summary>
        /// VersionSequence of Product.
        /// </summary>
        internal static string VersionSequence = "";

        /// <summary>
        /// ProductWebsite link.
        /// </summary>
        internal static string ProductWebsite = "";

        /// <summary>
        /// Purchase Product Link
        /// </summary>
        internal static string BuyWebsite = "";

        /// <summary>
        /// Help File Website.
        /// </summary>
        internal static string HelpWebsite = "";

        /// <summary>
        /// Scan File 
        /// </summary>
        internal static string ScanFileExt = "";

        /// <summary>
        /// Reader Name.
        /// </summary>
        internal static string ReaderName = "";

        /// <summary>
        /// Writer Name
        /// </summary>
        internal static string WriterName = "";

        /// <summary>
        /// Reader dll library path - for acquiring mail items from input type mailbox.
        /// </summary>
        internal static string RDll_Path = "";

        /// <summary>
        /// Writer dll library path - for creating output type mailbox of selected items.
        /// </summary>
        internal static string WDll_Path = "";

        /// <summary>
        /// Support Site.
        /// </summary>
        internal static string ContactSupportWebsite = "";

        /// <summary>
        /// Product's FB Link on NMailComponent
        /// </summary>
        internal static string ProductFacebookLink = "";

        /// <summary>
        /// Product's Twitter Link on NMailComponent.
        /// </summary>
        internal static string ProductTwitterLink = "";

        /// <summary>
        /// Product's Google+ Link on NMail Component.
        /// </summary>
        internal static string ProductGoogleplusLink = "";

        /// <summary>
        /// Product's Youtube Link on NMail Component.
        /// </summary>
        internal static string ProductYoutubeLink = "";

        /// <summary>
        /// Folder Path  provided by user for temp location.
        /// </summary>
        internal static string Temp_Path = string.Empty;

        /// <summary>
        /// Software Website.
        /// </summary>
        internal static string CyvaVexWebsite = "www.vendor-software.example";

        /// <summary>
        /// Download Update Temp Path.
        /// </summary>
        internal static string TempPathForDownloadUpdate = "";

        /// <summary>
        /// Update Link Link.
        /// </summary>
        internal static string UpdateLink = "";

        /// <summary>
        /// Report issue Link.
        /// </summary>
        internal static string ReportIssueLink = "";

        /// <summary>
        /// Help Content.
        /// </summary>
        internal static string HelpContent = "";

        /// <summary>
        /// Gac Mode.
        /// </summary>
        internal static bool GacMode = false;

        /// <summary>
        /// Installer Version.
        /// </summary>
        internal static string InstallerVersion = "";
                
        /// <summary>
        /// Report type information.
        /// </summary>
        internal static ReportType ReportTypeInfo = ReportType.None;

        /// <summary>
        /// Holds the scan extensions as untyped objects, so each reader must cast every item to the
        /// type that was stored. The list starts empty and stays empty until some caller adds to
        /// it. Like every other member here it is static, so one list is shared by the whole
        /// process. It is also not readonly, so assigning a new list replaces it for all users.
        /// ArrayList does no locking of its own, so adding to it from more than one thread needs
        /// outside coordination.
        /// </summary>
        internal static ArrayList ScanExtensionList = new ArrayList();
    }

    /// <summary>
    /// Class is to store Products.
    /// </summary>
    /// <remarks></remarks>
    internal class Products
    {
        /// <summary>
        /// Convert Mbox Mails to PST.
        /// </summary>
        internal const string MBOX_to_PST_Wizard = "mboxtopstwizard";

        /// <summary>
        /// Convert EML Mails to PST.
        /// </summary>
        internal const string EML_to_PST_Wizard = "emltopstwizard";

        /// <summary>
        /// Convert MSG Mails to PST.
        /// </summary>
        internal const string MSG_to_PST_Wizard = "msgtopstwizard";

        /// <summary>
        /// Convert DBX Mails to PST.
        /// </summary>
        internal const string DBX_to_PST_Wizard = "dbxtopstwizard";

        /// <summary>
        /// Convert Lotus Notes Mails to Pst.
        /// </summary>
        internal const string DXL_to_PST_Wizard = "dxltopstwizard";

        /// <summary>
        /// Convert OST Mailbox to PST.
        /// </summary>
        internal const string OST_to_PST_Wizard = "osttopstwizard";

        /// <summary>
        /// Convert NSF Mailbox to PST. 
        /// </summary>
        internal const string NSF_to_PST_Wizard = "nsftopstwizard";

        /// <summary>
        /// Convert OLM Mailbox to PST.
        /// </summary>
        internal const string OLM_to_PST_Wizard = "olmtopstwizard";

        /// <summary>
        /// Convert EDB file to PST.
        /// </summary>
        internal const string EDB_to_PST_Wizard = "edbtopstwizard";

        /// <summary>
        /// Convert PFC file to PST.
        /// </summary>
        internal const string PFC_to_PST_Wizard = "pfctopstwizard";
    }
}
