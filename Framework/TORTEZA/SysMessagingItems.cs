/*
 * Defines the plain data that a reader raises and a writer stores: enums for item and folder
 * kinds, nested identity objects, and item classes for mails, appointments, contacts, tasks,
 * journal entries, notes and distribution lists, each derived from GenericMessageItem. Identities
 * nest: a MailboxID sits inside a FolderID, a FolderID inside an ItemID or MailID, and a MailID
 * inside an AttachmentID, and ItemID.GetUniqueID flattens such a chain into one underscore-joined
 * string. The item classes are public fields with no checks, so unset strings and most lists stay
 * null and unset dates stay DateTime.MinValue. A few properties give a second name to a field and
 * share its storage.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Kind of a message item. The names that the reader, the GUI and the writer use for one kind share one value.
    /// </summary>
    public enum IPMClassType
    {
        /// <summary>
        /// The three names are one value, so they compare equal. ToString or Enum.GetName on 0 may
        /// return any of them, so code should compare values rather than names.
        /// </summary>
        TYPE_MAIL = 0, IPM_NOTE = 0, Mail = 0,
        TYPE_APPOINTMENT = 1, Appointment = 1,
        TYPE_CONTACT = 2, Contact = 2,
        TYPE_TASK = 3, Task = 3,
        TYPE_JOURNAL = 4, Journal = 4,
        TYPE_NOTE = 5, stickynote = 5,
        TYPE_DIST_LIST = 6, DistributionList = 6,
        /// <summary>
        /// Values 7 to 9 have only their TYPE_ name, so parsing them from text works only with that
        /// spelling.
        /// </summary>
        TYPE_SCHEDULER = 7,
        TYPE_EMAIL_MOBILE = 8,
        TYPE_SYNC_ISSUES = 9
    }

    /// <summary>
    /// Kind of a folder; its name makes the folder's container class ("IPF." + name).
    /// </summary>
    public enum FolderType
    {
        /// <summary>
        /// Values follow declaration order from Mail = 0 to UNKNOWN = 8, so default(FolderType) is
        /// Mail, not UNKNOWN.
        /// </summary>
        Mail, Appointment, OutlookContactFolder, Contact, Journel, Folder, Note, Task, UNKNOWN
    }

    /// <summary>
    /// Equals is not overridden, so two MailboxID objects with the same strings are different keys
    /// in a dictionary and unequal under ==.
    /// </summary>
    public class MailboxID
    {
        public string m_strReaderID;
        public string m_strMailboxID;

        public MailboxID(string p_strReaderID, string p_strMailboxID)
        {
            m_strReaderID = p_strReaderID;
            m_strMailboxID = p_strMailboxID;
        }
    }

    public class Mailbox
    {
        public MailboxID m_objMailboxID;
        public string m_strMailboxName;

        public Mailbox(MailboxID p_objMailboxID, string p_strMailboxName)
        {
            m_objMailboxID = p_objMailboxID;
            m_strMailboxName = p_strMailboxName;
        }
    }

    public class FolderID
    {
        public MailboxID m_objMailboxId;
        public string m_strFolderID;
        /// <summary>
        /// This is an int and no constructor sets it, so it stays 0 until a caller assigns it.
        /// </summary>
        public int m_FolderType;

        public FolderID(string p_strReaderID, string p_strMailboxID, string p_strFolderID)
        {
            // Each FolderID builds its own MailboxID, so folders of one mailbox hold equal but
            // separate MailboxID objects.
            m_objMailboxId = new MailboxID(p_strReaderID, p_strMailboxID);
            m_strFolderID = p_strFolderID;
        }
    }

    /// <summary>
    /// Identity of an item inside its folder.
    /// </summary>
    public class ItemID
    {
        public FolderID m_objFolderID;
        public string m_strGenericID;

        /// <summary>
        /// Reader, mailbox, folder and item ids joined: unique across every reader.
        /// </summary>
        public string GetUniqueID()
        {
            // Without a folder the bare item id is returned, e.g. "42", with no reader or mailbox
            // prefix.
            if (m_objFolderID == null)
                return m_strGenericID;
            // For reader "R1", mailbox "MB", folder "F7" and item "42" this gives "R1_MB_F7_42". A
            // null part joins as empty, giving "R1__F7_42". m_objMailboxId must not be null here;
            // the FolderID constructor always sets it.
            return string.Join("_", m_objFolderID.m_objMailboxId.m_strReaderID, m_objFolderID.m_objMailboxId.m_strMailboxID, m_objFolderID.m_strFolderID, m_strGenericID);
        }
    }

    /// <summary>
    /// m_strMailID and m_strGenericID start out as the same value. They are separate public fields,
    /// so changing one later does not change the other.
    /// </summary>
    public class MailID : ItemID
    {
        public string m_strMailID;

        public MailID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strMailID)
        {
            m_objFolderID = new FolderID(p_strReaderID, p_strMailboxID, p_strFolderID);
            m_strMailID = p_strMailID;
            // Setting the generic id here lets GetUniqueID include the mail id.
            m_strGenericID = p_strMailID;
        }
    }

    public class AttachmentID
    {
        public ItemID m_objItemID;
        public string m_strAttachmentID;

        /// <summary>
        /// Leaves m_objItemID null, so the attachment has no owning item until a caller assigns
        /// one.
        /// </summary>
        public AttachmentID()
        {
        }

        public AttachmentID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strMailID, string p_strAttachmentID)
        {
            // The owning item is always built as a MailID, so its unique id is the mail's
            // reader_mailbox_folder_mail string.
            m_objItemID = new MailID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID);
            m_strAttachmentID = p_strAttachmentID;
        }
    }

    public class Folder
    {
        public FolderID m_objFolderID;
        public string m_strMailboxName;
        public string m_parentFolderID;
        public string m_strFolderName;
        public string m_folderPath;
        /// <summary>
        /// If a caller never assigns this field, it reads as FolderType.Mail, its default value.
        /// </summary>
        public FolderType m_FolderType;

        /// <summary>
        /// Every field stays null and m_FolderType stays Mail.
        /// </summary>
        public Folder()
        {
        }

        /// <summary>
        /// m_folderPath and m_FolderType are not set here; callers assign them afterwards or use
        /// Clone.
        /// </summary>
        public Folder(FolderID p_objFolderID, string p_strMailboxName, string p_parentFolderID, string p_strFolderName)
        {
            m_objFolderID = p_objFolderID;
            m_strMailboxName = p_strMailboxName;
            m_parentFolderID = p_parentFolderID;
            m_strFolderName = p_strFolderName;
        }

        /// <summary>
        /// Copies every field of the argument folder into this one.
        /// </summary>
        public void Clone(Folder p_objFolder)
        {
            // Fields are copied by reference, so both folders share the same FolderID object, and
            // a change to its fields shows in both. A null argument throws NullReferenceException.
            m_objFolderID = p_objFolder.m_objFolderID;
            m_strMailboxName = p_objFolder.m_strMailboxName;
            m_parentFolderID = p_objFolder.m_parentFolderID;
            m_strFolderName = p_objFolder.m_strFolderName;
            m_folderPath = p_objFolder.m_folderPath;
            m_FolderType = p_objFolder.m_FolderType;
        }
    }

    public class Attachment
    {
        public string FileName;
        public string DisplayName;
        public string Extension;
        public string FileNameLong;
        public string Attachment_Path;
        public string ContentID;
        public bool Hidden;
        public bool IsEmbeded;
        public int FileSize;
        public int AttachmentNo;
        public AttachmentID Attachment_ID;
        public object EmbeddedMessage;
        public byte[] AsArray;
        public DateTime CreationTime;
        public bool AttachmentContactPhoto;
    }

    /// <summary>
    /// Base of every message item that a reader raises and a writer stores.
    /// </summary>
    public class GenericMessageItem
    {
        /// <summary>
        /// The default 0 means TYPE_MAIL, so an item whose reader never sets this field counts as a
        /// mail.
        /// </summary>
        public IPMClassType m_objIPMClassType;
        public string Subject;
        public string AbsoluteFilePath;
        public string FolderPath;
    }

    public class Mail : GenericMessageItem
    {
        public MailID m_objMailID;
        public AttachmentID Attachment_ID;
        public string m_strEMLFilePath;
        public string MessageClass;
        public string SenderEmailAddress;
        public string SenderName;
        public string SenderEmailType;
        public string To;
        public string CC;
        public string BCC;
        public string ReplyTo;
        public string Body;
        public string HTMLBody;
        public string RTFBody;
        public string BodyPrefix;
        public byte[] ByteArrHtmlBody;
        public string TransportMessageHeader;
        public Dictionary<string, ArrayList> m_dictInternetHeaderProps;
        public string InternetMessageID;
        public string ConversationTopic;
        public string EmbededFileName;
        public string XMailer;
        public string MD5;
        public string SHA1;
        public string Categories;
        public string Companies;
        public string Contacts;
        public string ConversationIndex;
        public string EntryID;
        public string IPMClass;
        public string InetAcctID;
        public string InetAcctName;
        public string ReceivedByName;
        public string SentOnBehalfOfEmailAddress;
        /// <summary>
        /// Dates that a reader leaves unset stay DateTime.MinValue, not null.
        /// </summary>
        public DateTime DeferredDeliveryTime;
        public DateTime ExpiryTime;
        public DateTime FlagDueBy;
        public DateTime ReminderTime;
        public int FlagIcon;
        public int FlagStatus;
        public int Sensitivity;
        public bool ReminderSet;
        public bool UnRead;
        public DateTime SentOn;
        public DateTime ReceivedDateTime;
        public DateTime CreationTime;
        public DateTime LastModificationTime;
        public int BodyFormat;
        public int AttachmentCount;
        public long Size;
        /// <summary>0: the platform's default encoding.</summary>
        public int InternetCodepage;
        /// <summary>0 low, 1 normal, 2 high.</summary>
        public int Importance = 1;
        /// <summary>
        /// Null until a reader assigns a list; AttachmentCount is a separate field and is not
        /// derived from this list.
        /// </summary>
        public ArrayList Attachments;

        /// <summary>
        /// The reader's name for m_objMailID.
        /// </summary>
        public MailID m_objMail_ID
        {
            // Reads and writes m_objMailID itself, so a MailID set through either name is seen
            // through both.
            get { return m_objMailID; }
            set { m_objMailID = value; }
        }

        /// <summary>
        /// The reader's name for FolderPath.
        /// </summary>
        public string m_strFolderPath
        {
            // No separate storage: m_strFolderPath = "Inbox" makes FolderPath "Inbox" as well.
            get { return FolderPath; }
            set { FolderPath = value; }
        }
    }

    /// <summary>
    /// Declaration order gives Daily = 0, so a new Recurrence reads as daily until a caller sets
    /// the pattern.
    /// </summary>
    public enum RecType { Daily, Weekly, Monthly, Yearly }

    /// <summary>
    /// First = 0 through Last = 4.
    /// </summary>
    public enum Weeks { First, Second, Third, Fourth, Last }

    public class Daily
    {
        public int Interval;
        public int Occurrence;
    }

    public class Weekly
    {
        public int Interval;
        public int Occurrence;
        public string WeekDays;
    }

    public class Monthly
    {
        public int Interval;
        public int Occurrence;
        public int Week;
        public int WeekDaysInNumber;
        public string Week_Day;
    }

    public class Yearly
    {
        public int Interval;
        public int Occurrence;
        public int WeekDaysInNumber;
        public Weeks WeekEnum;
    }

    /// <summary>
    /// How an appointment or a task repeats.
    /// </summary>
    public class Recurrence
    {
        /// <summary>
        /// All four pattern objects start null, and RecurrencePattern reads as Daily whether or not
        /// DailyRecurrence is set.
        /// </summary>
        public RecType RecurrencePattern;
        public Daily DailyRecurrence;
        public Weekly WeeklyRecurrence;
        public Monthly MonthlyRecurrence;
        public Yearly YearlyRecurrence;
        public DateTime RecurrenceStartDate;
        public DateTime RecurrenceEndDate;
    }

    public class AppointmentItem : GenericMessageItem
    {
        public ItemID Appointment_ID;
        public string ICSPath, Location, Organizer, SenderEmailAddress, To, RequiredAttendees, CC, OptionalAttendees, BCC;
        public string Body, HTMLBody, RTFBody, Categories, StartTimeZone, MD5, SHA1;
        /// <summary>
        /// Unset times stay DateTime.MinValue.
        /// </summary>
        public DateTime Start, End, ReminderTime;
        /// <summary>0 plain text, 1 HTML, 2 RTF.</summary>
        public int BodyFormat;
        /// <summary>0 free, 1 tentative, 2 busy, 3 out of office.</summary>
        public int BusyStatus;
        public bool AllDayEvent, ReminderSet, ReminderPlaySound;
        public ArrayList Attachments;
        public Recurrence RecurrenceObject;
    }

    public class ContactItem : GenericMessageItem
    {
        public ItemID Contact_ID;
        public string FullName, Title, Suffix, FirstName, Initials, MiddleName, NickName, LastName, FileAs, WebPage;
        public string OfficeLocation, AssistantName, CompanyName, Department, ManagerName, Profession, JobTitle;
        public string BusinessTelephoneNumber, Business2TelephoneNumber, AssistantTelephoneNumber, CallbackTelephoneNumber, CarTelephoneNumber,
            CompanyMainTelephoneNumber, HomeTelephoneNumber, Home2TelephoneNumber, MobileTelephoneNumber, OtherTelephoneNumber,
            PrimaryTelephoneNumber, RadioTelephoneNumber, PagerNumber, TelexNumber, TTYTDDTelephoneNumber, ISDNNumber;
        public string HomeAddress, HomeAddressCity, HomeAddressCountry, HomeAddressCountryCode, HomeAddressPostalCode, HomeAddressPostOfficeBox, HomeAddressState, HomeAddressStreet;
        public string BusinessAddress, BusinessAddressCity, BusinessAddressCountry, BusinessAddressPostalCode, BusinessAddressPostOfficeBox, BusinessAddressState, BusinessAddressStreet, WorkAddressCountryCode;
        public string OtherAddress, OtherAddressCity, OtherAddressCountry, OtherAddressCountryCode, OtherAddressPostalCode, OtherAddressPostOfficeBox, OtherAddressState, OtherAddressStreet;
        public string Email1Address, Email1AddressType, Email1DisplayName, Email2Address, Email2AddressType, Email2DisplayName, Email3Address, Email3AddressType, Email3DisplayName;
        public string BusinessFaxNumber, HomeFaxNumber, ContactAccount, IMAddress, InternetFreeBusyAddress, FTPSite, BusinessHomePage, ComputerNetworkName, CustomerID;
        public string GovernmentIDNumber, Hobby, HTMLBody, Language, Location, Body, OrganizationalIDNumber, PersonalHomePage, ReferredBy, Spouse, VCardPath, FlagRequest, Categories;
        public int FileUnderId;
        public int Gender;
        /// <summary>
        /// Birthday and Anniversary stay DateTime.MinValue when the contact has none.
        /// </summary>
        public DateTime Birthday, Anniversary, CreationTime, FlagDueBy, ReminderTime;
        public ArrayList Attachments;

        /// <summary>
        /// The GUI's name for FolderPath.
        /// </summary>
        public string FoldePath
        {
            // Shares storage with FolderPath in the same way as Mail.m_strFolderPath.
            get { return FolderPath; }
            set { FolderPath = value; }
        }
    }

    public class TaskItem : GenericMessageItem
    {
        public ItemID Task_ID;
        public string Body, RTFBody, HTMLBody, ReminderSoundFile, Owner, SenderEmailAddress, SenderEmailType, SenderName, Delegator, To, CC, BCC, Categories;
        public DateTime StartDate, DueDate, DateCompleted, ReminderTime;
        public int ActualWork, TotalWork, TaskHistory, TaskMode, TaskState, RecurrenceType, Importance, Priority, Ownership, PercentComplete;
        public bool ReminderSet, Complete;
        public Aspose.Email.Mapi.MapiTaskStatus Status;
        public Recurrence ObjectRecurrence;
        public ArrayList Attachments;
    }

    public class JournalItem : GenericMessageItem
    {
        public ItemID Journal_ID;
        public string Body, RTFBody, TypeDescription, Type, Companies, Categories;
        public bool DocPosted, DocPrinted, DocRouted, DocSaved;
        public DateTime Start, End;
        /// <summary>Minutes.</summary>
        public int Duration;
        public ArrayList Attachments;
    }

    public class NoteItem : GenericMessageItem
    {
        public ItemID Note_ID;
        public string Body, RTFBody, Categories;
        public DateTime CreationTime;
        public int Height, Width, Color;
    }

    public class DistListEntry
    {
        public string Name;
        public string EmailID;
        public string Type;
        public string EntryID;
    }

    public class DistListItem : GenericMessageItem
    {
        public ItemID DistList_ID;
        public string DLName;
        /// <summary>
        /// Starts as an empty list, unlike the null Attachments lists of the other items, so
        /// members can be added without a null check.
        /// </summary>
        public List<DistListEntry> Members = new List<DistListEntry>();
    }
}
