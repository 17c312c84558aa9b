using System;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Reader
{
    public delegate void FolderFound(object p_objFolder);
    public delegate void UpdatePercentage(int p_iPercentage);
    public delegate void MailFound(object p_objMail);
    public delegate void MailboxFound(object p_objMailbox);
    public delegate void FolderItemsCompletion(ClsFolderCompletion p_objFolderCompletion);
    public delegate void AttachmentFound(object p_objAttachment);

    /// <summary>
    /// Raised once all the items of a folder have been raised.
    /// </summary>
    public class ClsFolderCompletion
    {
        public FolderID m_objFolderID;
        public uint m_uiFolderItemsCnt;
    }

    /// <summary>
    /// What the program hands a reader factory: the source file and the reader's temporary folder.
    /// </summary>
    public class CreateParam
    {
        public string m_strSourcePath;
        public string m_strDeSerialiseFilePath;
        public string m_ExtraFilesPath;
        public string m_strFileType;
        public string m_strDestinationPath;
    }

    public class NSFCreateParam : CreateParam
    {
    }

    public class ReaderScanParam
    {
        public string FILE_PATH;
        public string EXTRA_FILE_PATH;
        public string DESERIALIZE_FILE_PATH;
        public string READER_TYPE;
    }
}

namespace TORTEZA.Reader.Reader2
{
    public delegate void CalendarFound(AppointmentItem p_objAppointment);
    public delegate void ContactFound(ContactItem p_objContact);
    public delegate void DistributionListFound(object p_objDistList);
    public delegate void JournalFound(JournalItem p_objJournal);
    public delegate void NoteFound(NoteItem p_objNote);
    public delegate void TaskFound(TaskItem p_objTask);

    /// <summary>
    /// A reader: scans a source for its mailbox and folders, then raises each folder's items.
    /// </summary>
    public interface IReader2
    {
        event FolderItemsCompletion eFolderItemsCompletion;
        event AttachmentFound eGetAttachment;
        event FolderFound eGetFolder;
        event MailFound eGetMail;
        event MailboxFound eGetMailbox;
        event UpdatePercentage eGetPercentage;
        event CalendarFound eventCalendarFound;
        event ContactFound eventContactFound;
        event DistributionListFound eventDistListFound;
        event JournalFound eventJournalFound;
        event NoteFound eventNoteFound;
        event TaskFound eventTaskFound;

        Guid m_ReaderGuid { get; set; }
        string m_strDestFolderPath { get; set; }
        string m_strSrcFilePath { get; set; }

        bool Scan(ScanParams p_objScanParams);
        uint GetFolderItems(FolderID p_objFolderID);
        uint GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderID);
        Mail GetMail(GetParams p_objGetParams, MailID p_objMailID);
        bool StopProcess();
        void Reset();
    }
}

namespace TORTEZA.SysReader2Helper
{
    public class SysReader2CommanMethods
    {
        /// <summary>
        /// Sets p_blPass to whether the item passes the object filter of the get parameters:
        /// an e-mail filter keeps only mails, and with bIsHTML only mails with an HTML body.
        /// </summary>
        public bool applyFilter(ref bool p_blPass, GetParams p_objGetParams, GenericMessageItem p_objItem, MailItemType p_objItemType)
        {
            p_blPass = p_objItem != null;
            FilterOption objFilter = p_objGetParams == null ? null : p_objGetParams.ObjectFilter;
            if (p_blPass && objFilter != null && objFilter.bIsEmailFilter)
            {
                Mail objMail = p_objItem as Mail;
                if (p_objItemType == MailItemType.IPM_NOTE && objMail == null)
                    p_blPass = false;
                else if (objFilter.bIsHTML && (objMail == null || string.IsNullOrEmpty(objMail.HTMLBody)))
                    p_blPass = false;
            }
            return p_blPass;
        }
    }
}
