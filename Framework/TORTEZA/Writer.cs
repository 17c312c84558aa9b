using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.Writer.SysWriterCommon
{
    /// <summary>
    /// How a writer opens its file: an existing one, or a new one.
    /// </summary>
    public enum Mode
    {
        MODE_NORMAL,
        CREATE
    }

    public enum WriterSubTypes
    {
        UNICODE
    }
}

namespace TORTEZA.Writer
{
    public delegate void ExportDriveFull();

    public enum ItemType
    {
        MailItem,
        ContactItem,
        DistributionItem,
        AppointmentItem,
        TaskItem,
        NoteItem,
        Journal
    }

    /// <summary>
    /// What the program hands a writer factory.
    /// </summary>
    public class CreateWriterParams
    {
        public Mode objMode;
        public string p_strPath;
        public WriterSubTypes objWriterSubTypes;
        public long SizeLimit;
    }

    /// <summary>
    /// One item to write, with where it goes.
    /// </summary>
    public class CreateParams
    {
        public GenericMessageItem objGenericMsgItem;
        public string DestinationFileNameWithoutExtension;
        public string ShortFolderPath;
        public string TempStorageFolderPath;
        public string DestinationFolderPath;
    }

    /// <summary>
    /// The outcome of writing one item.
    /// </summary>
    public class ItemInfo
    {
        public string FolderPath;
        public string ReaderID;
        public string ErrorMsg;
        public string Subject;
        public string EmlPath;
        public string SavedFilePath;
        public ItemType Type;
        public string ExportedEntryID;
        public string MD5;
        public string SHA1;
    }

    /// <summary>
    /// A writer: takes the folders and items that a reader raises.
    /// </summary>
    public interface IWriter
    {
        event ExportDriveFull OnExportDriveFull;

        bool DiskFullContinue { get; set; }

        bool AddFolder(Folder p_objFolder);
        bool AddItem(Folder p_objFolder, CreateParams p_objCreateParams);
        void Release();
    }
}

namespace TORTEZA.PSTWriter
{
    public static class CommonMessageLiterals
    {
        /// <summary>
        /// Default size limit of a PST file, in bytes.
        /// </summary>
        public static double PSTMaxFileSizeLimit = 5000000000;
    }
}
