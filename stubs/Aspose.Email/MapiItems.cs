// Stand-in for Aspose.Email (commercial, not available here): the calendar, contact, task, journal, note and
// distribution-list items that the product fills. Each keeps what is set on it; a folder stores its snapshot.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Aspose.Email.Mapi
{
    public enum MapiCalendarBusyStatus { Free, Tentative, Busy, OutOfOffice }
    public enum MapiContactGender { Unspecified, Female, Male }
    public enum MapiContactPhotoImageFormat { FormatJpg, FormatBmp, FormatGif, FormatTif, FormatWmf }
    public enum ContactSaveFormat { Msg, VCard }
    public enum NoteSaveFormat { Msg }
    public enum NoteColor { Blue, Green, Pink, Yellow, White }
    public enum MapiTaskHistory { NoChange, AcceptanceChanged, Declined, Assigned }
    public enum MapiTaskMode { TaskNotAssigned, TaskEmbeddedInRequest, TaskAccepted, TaskDeclined, TaskEmbeddedInUpdate, TaskAssigned }
    public enum MapiTaskState { NotAssigned = 1, AssigneesCopy, AssignersCopy, AssignersRejectedCopy, Unknown }
    public enum MapiTaskOwnership { NotAssigned, AssignersCopy, AssigneesCopy, DelegatedTask = 1 }
    public enum MapiTaskStatus { NotStarted, InProgress, Completed, Waiting, Deferred }
    public enum MapiJournalDocumentStatus { Unspecified, DocumentPosted, DocumentPrinted, DocumentRouted, DocumentSaved }
    [Flags] public enum MapiJournalFlags { None = 0, HasAttachment = 1 }
    public enum MapiCalendarRecurrenceCalendarType { Default }
    public enum MapiCalendarRecurrenceEndType { EndAfterDate = 0x2021, EndAfterNOccurrences = 0x2022, NeverEnd = 0x2023 }
    public enum MapiCalendarRecurrencePatternType { Day, Week, Month }
    public enum MapiDistributionListEntryIdType { Contact }

    public class MapiCalendarAttendees
    {
        public MapiRecipientCollection AppointmentRecipients { get; private set; } = new MapiRecipientCollection();

        public override string ToString() { return string.Join("; ", AppointmentRecipients); }
    }

    public class MapiCalendar : MapiMessageItemBase
    {
        public string Location { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Organizer { get; set; }
        public MapiCalendarAttendees Attendees { get; set; }
        public MapiCalendarBusyStatus BusyStatus { get; set; }
        public bool IsAllDay { get; set; }
        public bool ReminderSet { get; set; }
        public int ReminderDelta { get; set; }
        public override string MessageClass { get { return "IPM.Appointment"; } }

        public MapiCalendar(string location, string summary, string description, DateTime startDate, DateTime endDate, string organizer, MapiRecipientCollection attendees)
        {
            Location = location;
            Subject = summary;
            Body = description;
            StartDate = startDate;
            EndDate = endDate;
            Organizer = organizer;
            Attendees = new MapiCalendarAttendees();
            Attendees.AppointmentRecipients.AddRange(attendees);
        }
    }

    public class MapiContactNamePropertySet
    {
        public string DisplayName { get; set; }
        public string DisplayNamePrefix { get; set; }
        public string Generation { get; set; }
        public string GivenName { get; set; }
        public string Initials { get; set; }
        public string MiddleName { get; set; }
        public string Nickname { get; set; }
        public string Surname { get; set; }
        public string FileUnder { get; set; }
        public uint FileUnderID { get; set; }
    }

    public class MapiContactPersonalInfoPropertySet
    {
        public string Html { get; set; }
        public string Account { get; set; }
        public string InstantMessagingAddress { get; set; }
        public string FreeBusyLocation { get; set; }
        public string FtpSite { get; set; }
        public string BusinessHomePage { get; set; }
        public string ComputerNetworkName { get; set; }
        public string CustomerId { get; set; }
        public MapiContactGender Gender { get; set; }
        public string GovernmentIdNumber { get; set; }
        public string Hobbies { get; set; }
        public string Language { get; set; }
        public string Location { get; set; }
        public string Notes { get; set; }
        public string OrganizationalIdNumber { get; set; }
        public string PersonalHomePage { get; set; }
        public string ReferredByName { get; set; }
        public string SpouseName { get; set; }
    }

    public class MapiContactProfessionalPropertySet
    {
        public string OfficeLocation { get; set; }
        public string Assistant { get; set; }
        public string CompanyName { get; set; }
        public string DepartmentName { get; set; }
        public string ManagerName { get; set; }
        public string Profession { get; set; }
        public string Title { get; set; }
    }

    public class MapiContactTelephonePropertySet
    {
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string AssistantTelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerTelephoneNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string TelexNumber { get; set; }
        public string TtyTddPhoneNumber { get; set; }
        public string IsdnNumber { get; set; }
    }

    public class MapiContactPhysicalAddress
    {
        public string Address { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string PostalCode { get; set; }
        public string PostOfficeBox { get; set; }
        public string StateOrProvince { get; set; }
        public string Street { get; set; }
    }

    public class MapiContactPhysicalAddressPropertySet
    {
        public MapiContactPhysicalAddress HomeAddress { get; private set; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress WorkAddress { get; private set; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress OtherAddress { get; private set; } = new MapiContactPhysicalAddress();
    }

    public class MapiContactElectronicAddress
    {
        public string EmailAddress { get; set; }
        public string AddressType { get; set; }
        public string DisplayName { get; set; }
        public string OriginalDisplayName { get; set; }
        public string FaxNumber { get; set; }
    }

    public class MapiContactElectronicAddressPropertySet
    {
        public MapiContactElectronicAddress Email1 { get; private set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email2 { get; private set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email3 { get; private set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress DefaultEmailAddress { get; private set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress BusinessFax { get; private set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress HomeFax { get; private set; } = new MapiContactElectronicAddress();
    }

    public class MapiContactEventPropertySet
    {
        public DateTime Birthday { get; set; }
        public DateTime WeddingAnniversary { get; set; }
    }

    public class MapiContactPhoto
    {
        public byte[] Data { get; private set; }
        public MapiContactPhotoImageFormat PhotoImageFormat { get; private set; }

        public MapiContactPhoto(byte[] data, MapiContactPhotoImageFormat format)
        {
            Data = data;
            PhotoImageFormat = format;
        }
    }

    public class MapiContact : MapiMessageItemBase
    {
        public MapiContactNamePropertySet NameInfo { get; set; } = new MapiContactNamePropertySet();
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; private set; } = new MapiContactPersonalInfoPropertySet();
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; private set; } = new MapiContactProfessionalPropertySet();
        public MapiContactTelephonePropertySet Telephones { get; private set; } = new MapiContactTelephonePropertySet();
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; private set; } = new MapiContactPhysicalAddressPropertySet();
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; private set; } = new MapiContactElectronicAddressPropertySet();
        public MapiContactEventPropertySet Events { get; private set; } = new MapiContactEventPropertySet();
        public MapiContactPhoto Photo { get; set; }
        public override string MessageClass { get { return "IPM.Contact"; } }
        public override string Subject { get { return base.Subject ?? NameInfo.DisplayName; } set { base.Subject = value; } }

        public MapiContact()
        {
        }

        public MapiContact(string fullName, string email)
        {
            NameInfo.DisplayName = fullName;
            ElectronicAddresses.Email1.EmailAddress = email;
        }

        /// <summary>
        /// A contact read from a vCard file: FN, N, EMAIL, TEL, ADR, ORG, TITLE and NOTE.
        /// </summary>
        public static MapiContact FromVCard(string filePath)
        {
            List<Calendar.ContentLine> lines = Calendar.ContentLine.Read(File.ReadAllText(filePath));
            if (!lines.Any(l => l.Name == "BEGIN" && l.Value.Equals("VCARD", StringComparison.OrdinalIgnoreCase)))
                throw new FormatException("Not a vCard: " + filePath);
            MapiContact contact = new MapiContact();
            int email = 0;
            foreach (Calendar.ContentLine line in lines)
            {
                string[] parts = line.Value.Split(';');
                switch (line.Name)
                {
                    case "FN": contact.NameInfo.DisplayName = line.Value; break;
                    case "N":
                        contact.NameInfo.Surname = parts[0];
                        if (parts.Length > 1) contact.NameInfo.GivenName = parts[1];
                        if (parts.Length > 2) contact.NameInfo.MiddleName = parts[2];
                        if (parts.Length > 3) contact.NameInfo.DisplayNamePrefix = parts[3];
                        if (parts.Length > 4) contact.NameInfo.Generation = parts[4];
                        break;
                    case "EMAIL":
                        MapiContactElectronicAddress[] emails = { contact.ElectronicAddresses.Email1, contact.ElectronicAddresses.Email2, contact.ElectronicAddresses.Email3 };
                        if (email < emails.Length) emails[email++].EmailAddress = line.Value;
                        break;
                    case "TEL":
                        if (line.HasType("CELL")) contact.Telephones.MobileTelephoneNumber = line.Value;
                        else if (line.HasType("WORK")) contact.Telephones.BusinessTelephoneNumber = line.Value;
                        else if (line.HasType("HOME")) contact.Telephones.HomeTelephoneNumber = line.Value;
                        else contact.Telephones.PrimaryTelephoneNumber = line.Value;
                        break;
                    case "ADR":
                        MapiContactPhysicalAddress address = line.HasType("WORK") ? contact.PhysicalAddresses.WorkAddress : line.HasType("HOME") ? contact.PhysicalAddresses.HomeAddress : contact.PhysicalAddresses.OtherAddress;
                        string[] fields = parts.Concat(Enumerable.Repeat(string.Empty, 7)).ToArray();
                        address.PostOfficeBox = fields[0];
                        address.Street = fields[2];
                        address.City = fields[3];
                        address.StateOrProvince = fields[4];
                        address.PostalCode = fields[5];
                        address.Country = fields[6];
                        break;
                    case "ORG": contact.ProfessionalInfo.CompanyName = parts[0]; if (parts.Length > 1) contact.ProfessionalInfo.DepartmentName = parts[1]; break;
                    case "TITLE": contact.ProfessionalInfo.Title = line.Value; break;
                    case "NOTE": contact.Body = line.Value; break;
                }
            }
            return contact;
        }

        /// <summary>
        /// Writes the contact in the stand-in's own format, which MapiMessage.FromStream reads.
        /// </summary>
        public void Save(Stream stream, ContactSaveFormat format)
        {
            // The format argument is ignored, so ContactSaveFormat.VCard gives the same bytes as
            // Msg here, whereas Aspose.Email writes a vCard for VCard.
            byte[] fields = SaveFields();
            stream.Write(fields, 0, fields.Length);
        }
    }

    public abstract class MapiCalendarRecurrencePattern
    {
        public MapiCalendarRecurrenceCalendarType CalendarType { get; set; }
        public MapiCalendarRecurrenceEndType EndType { get; set; }
        public MapiCalendarRecurrencePatternType PatternType { get; set; }
        public DateTime EndDate { get; set; }
        public uint Period { get; set; }
        public uint OccurrenceCount { get; set; }
        public DayOfWeek WeekStartDay { get; set; }
    }

    public class MapiCalendarDailyRecurrencePattern : MapiCalendarRecurrencePattern { }
    public class MapiCalendarMonthlyRecurrencePattern : MapiCalendarRecurrencePattern { }
    public class MapiCalendarWeeklyRecurrencePattern : MapiCalendarRecurrencePattern { }

    public class MapiElectronicAddress
    {
        public string EmailAddress { get; set; }
        public string AddressType { get; set; }
        public string DisplayName { get; set; }
        public string OriginalDisplayName { get; set; }
    }

    public class MapiTaskUsers
    {
        public string Owner { get; set; }
        public MapiTaskOwnership Ownership { get; set; }
        public MapiElectronicAddress Assigner { get; private set; } = new MapiElectronicAddress();
        public string Delegator { get; set; }
        public MapiRecipientCollection Attendees { get; private set; } = new MapiRecipientCollection();
    }

    public class MapiTask : MapiMessageItemBase
    {
        public int ActualEffort { get; set; }
        public int EstimatedEffort { get; set; }
        public MapiTaskHistory History { get; set; }
        public MapiTaskMode Mode { get; set; }
        public string ReminderFileParameter { get; set; }
        public bool ReminderSet { get; set; }
        public DateTime ReminderTime { get; set; }
        public MapiTaskState State { get; set; }
        public MapiCalendarRecurrencePattern Recurrence { get; set; }
        public int PercentComplete { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime DateCompleted { get; set; }
        public MapiTaskStatus Status { get; set; }
        public MapiTaskUsers Users { get; private set; } = new MapiTaskUsers();
        public override string MessageClass { get { return "IPM.Task"; } }

        public MapiTask()
        {
        }

        public MapiTask(string subject, string body, DateTime startDate, DateTime dueDate)
        {
            Subject = subject;
            Body = body;
            StartDate = startDate;
            DueDate = dueDate;
        }
    }

    public class MapiJournal : MapiMessageItemBase
    {
        public MapiJournalDocumentStatus DocumentStatus { get; set; }
        public string Description { get; set; }
        public MapiJournalFlags Flags { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string[] Companies { get; set; }
        public override string MessageClass { get { return "IPM.Activity"; } }
    }

    public class MapiNote : MapiMessageItemBase
    {
        public DateTime CreationDate { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public NoteColor Color { get; set; }
        public override string MessageClass { get { return "IPM.StickyNote"; } }

        /// <summary>
        /// Writes the note in the stand-in's own format, which MapiMessage.FromStream reads.
        /// </summary>
        public void Save(Stream stream, NoteSaveFormat format)
        {
            byte[] fields = SaveFields();
            stream.Write(fields, 0, fields.Length);
        }
    }

    public class MapiDistributionListMember
    {
        public string DisplayName { get; private set; }
        public string EmailAddress { get; private set; }
        public string AddressType { get; set; }
        public byte[] EntryId { get; set; }
        public MapiDistributionListEntryIdType EntryIdType { get; set; }

        public MapiDistributionListMember(string displayName, string emailAddress)
        {
            DisplayName = displayName;
            EmailAddress = emailAddress;
        }

        public override string ToString() { return DisplayName + " <" + EmailAddress + ">"; }
    }

    public class MapiDistributionListMemberCollection : List<MapiDistributionListMember>
    {
    }

    public class MapiDistributionList : MapiMessageItemBase
    {
        public MapiDistributionListMemberCollection Members { get; private set; }
        public override string MessageClass { get { return "IPM.DistList"; } }

        public MapiDistributionList(string displayName, MapiDistributionListMemberCollection members)
        {
            Subject = displayName;
            Members = members;
        }
    }
}
