// Stand-in for Aspose.Email (commercial, not available here): the MAPI part that the product calls.
// Each item keeps what is set on it; a folder stores its snapshot. A .msg file is written through MsgKit and read through MsgReader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Aspose.Email.Mime;

namespace Aspose.Email.Mapi
{
    public enum BodyContentType { PlainText = 0, Html = 1, Rtf = 2 }

    [Flags]
    public enum MapiMessageFlags { MSGFLAG_READ = 0x1, MSGFLAG_UNMODIFIED = 0x2, MSGFLAG_SUBMIT = 0x4, MSGFLAG_UNSENT = 0x8, MSGFLAG_HASATTACH = 0x10 }

    public enum MapiRecipientType { MAPI_ORIG = 0, MAPI_TO = 1, MAPI_CC = 2, MAPI_BCC = 3 }

    public enum MapiPropertyType { PT_MV_UNICODE = 0x101F }

    public static class MapiPropertyTag
    {
        public const long PR_ATTACH_METHOD = 0x37050003;
        public const long PR_ATTACH_CONTENT_ID = 0x3712001E;
        public const long PR_ATTACH_CONTENT_ID_W = 0x3712001F;
        public const long PR_CODE_PAGE_ID = 0x66C30003;
        public const long PR_SUBJECT = 0x0037001F;
        public const long PR_IN_REPLY_TO_ID = 0x1042001F;
        public const long PR_CONTACT_EMAIL_ADDRESSES = 0x3A56101F;
        public const long PR_COMPANY_NAME = 0x3A16001F;
        public const long PR_CREATION_TIME = 0x30070040;
        public const long PR_DEFERRED_DELIVERY_TIME = 0x000F0040;
        public const long PR_ENTRYID = 0x0FFF0102;
        public const long PR_EXPIRY_TIME = 0x00150040;
        public const long PR_FLAG_ICON = 0x10950003;
        public const long PR_FLAG_STATUS = 0x10900003;
        public const long PR_LAST_MODIFICATION_TIME = 0x30080040;
        public const long PR_RECEIVED_BY_NAME = 0x0040001F;
        public const long PR_SENT_REPRESENTING_EMAIL_ADDRESS = 0x0065001F;
        public const long PR_SENDER_EMAIL_ADDRESS = 0x0C1F001F;
        public const long PR_SENDER_NAME = 0x0C1A001F;
        public const long PR_SENSITIVITY = 0x00360003;
        public const long PR_HASATTACH = 0x0E1B000B;
        public const long PR_KEYWORD = 0x3A0B001E;
        public const long PR_KEYWORD_W = 0x3A0B001F;
        public const long PR_IMPORTANCE = 0x00170003;
        public const long PR_PRIORITY = 0x00260003;
        internal const long PR_MESSAGE_CLASS = 0x001A001F;
        internal const long PR_ATTACH_FLAGS = 0x37140003;
    }

    public class MapiConversionOptions
    {
        private MapiConversionOptions() { }
        public static MapiConversionOptions UnicodeFormat { get { return new MapiConversionOptions(); } }
    }

    public class MapiProperty
    {
        public long Tag { get; private set; }
        public byte[] Data { get; private set; }

        public MapiProperty(long tag, byte[] data) { Tag = tag; Data = data; }

        /// <summary>
        /// A multi-valued string property: the values are kept NUL-separated.
        /// </summary>
        public MapiProperty(long tag, IList<object> values) : this(tag, Encoding.Unicode.GetBytes(string.Join("\0", values))) { }
    }

    public class MapiPropertyCollection : Dictionary<long, object>
    {
        public bool Contains(long tag) { return ContainsKey(tag); }
    }

    public class MapiNamedPropertyMappingStorage
    {
        private long m_nextId = 0x8000;
        internal readonly Dictionary<long, string> m_names = new Dictionary<long, string>();

        public long GetNextAvailablePropertyId(MapiPropertyType type) { return (m_nextId++ << 16) | (long)type; }

        public void AddNamedPropertyMapping(MapiProperty property, string name, Guid propertySet) { m_names[property.Tag] = propertySet + ":" + name; }
    }

    public class MapiAttachment
    {
        public string LongFileName { get; internal set; }
        public string FileName { get; internal set; }
        public string DisplayName { get; internal set; }
        public string Extension { get { return Path.GetExtension(LongFileName ?? FileName ?? string.Empty); } }
        public byte[] BinaryData { get; internal set; }
        public MapiPropertyCollection Properties { get; private set; }

        internal MapiAttachment(string name, byte[] data, string contentId, bool inline)
        {
            LongFileName = FileName = DisplayName = name;
            BinaryData = data;
            Properties = new MapiPropertyCollection();
            Properties[MapiPropertyTag.PR_ATTACH_METHOD] = 1L;
            Properties[MapiPropertyTag.PR_ATTACH_FLAGS] = inline ? 4L : 0L;
            if (!string.IsNullOrEmpty(contentId))
                Properties[MapiPropertyTag.PR_ATTACH_CONTENT_ID_W] = contentId;
        }

        internal string ContentId { get { return GetPropertyString(MapiPropertyTag.PR_ATTACH_CONTENT_ID_W); } }
        internal bool IsInline { get { return (GetPropertyLong(MapiPropertyTag.PR_ATTACH_FLAGS) & 4) == 4; } }

        public void Save(string fileName) { File.WriteAllBytes(fileName, BinaryData); }

        public string GetPropertyString(long tag)
        {
            object value;
            return Properties.TryGetValue(tag, out value) ? value as string : null;
        }

        public long? GetPropertyLong(long tag)
        {
            object value;
            return Properties.TryGetValue(tag, out value) && value is long ? (long?)value : null;
        }
    }

    public class MapiAttachmentCollection : List<MapiAttachment>
    {
        public void Add(string name, byte[] data) { Add(new MapiAttachment(name, data, null, false)); }
    }

    public class MapiRecipient
    {
        public string EmailAddress { get; internal set; }
        public string DisplayName { get; internal set; }
        public MapiRecipientType RecipientType { get; internal set; }

        public override string ToString()
        {
            return RecipientType + "|" + EmailAddress + "|" + DisplayName;
        }
    }

    public class MapiRecipientCollection : List<MapiRecipient>
    {
        public MapiRecipient Add(string emailAddress, string displayName, MapiRecipientType recipientType)
        {
            MapiRecipient recipient = new MapiRecipient { EmailAddress = emailAddress, DisplayName = displayName, RecipientType = recipientType };
            Add(recipient);
            return recipient;
        }
    }

    public interface IMapiMessageItem
    {
    }

    /// <summary>
    /// Base of every MAPI item: what is set on an item is what a folder stores of it.
    /// </summary>
    public abstract class MapiMessageItemBase : IMapiMessageItem, IDisposable
    {
        internal readonly SortedDictionary<long, byte[]> m_properties = new SortedDictionary<long, byte[]>();

        public virtual string Subject { get; set; }
        public string Body { get; set; }
        public string BodyHtml { get; protected set; }
        public string BodyRtf { get; set; }
        public string[] Categories { get; set; }
        public MapiAttachmentCollection Attachments { get; protected set; } = new MapiAttachmentCollection();

        public virtual string MessageClass { get { return "IPM.Note"; } }

        public void SetProperty(MapiProperty property) { m_properties[property.Tag] = property.Data; }

        public void SetBodyContent(string content, BodyContentType contentType)
        {
            if (contentType == BodyContentType.Html)
                BodyHtml = content;
            else if (contentType == BodyContentType.Rtf)
                BodyRtf = content;
            else
                Body = content;
        }

        /// <summary>
        /// Every public value of the item, nested property sets included, as name/value text; attachments and properties too.
        /// </summary>
        internal Dictionary<string, string> Snapshot()
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            AddValues(fields, "", this);
            fields["MessageClass"] = MessageClass;
            for (int i = 0; i < Attachments.Count; i++)
            {
                fields["Attachment." + i + ".Name"] = Attachments[i].LongFileName ?? string.Empty;
                fields["Attachment." + i + ".Data"] = Convert.ToBase64String(Attachments[i].BinaryData ?? new byte[0]);
                if (Attachments[i].ContentId != null)
                    fields["Attachment." + i + ".ContentId"] = Attachments[i].ContentId;
            }
            foreach (KeyValuePair<long, byte[]> property in m_properties)
                fields["Property.0x" + property.Key.ToString("X8")] = Convert.ToBase64String(property.Value);
            return fields;
        }

        private static void AddValues(Dictionary<string, string> fields, string prefix, object item)
        {
            foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0 || property.Name == "Attachments" || property.Name == "MessageClass" || property.Name == "Headers")
                    continue;
                object value = property.GetValue(item, null);
                if (value == null)
                    continue;
                string name = prefix + property.Name;
                if (value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
                    fields[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
                else if (value is DateTime)
                    fields[name] = ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
                else if (value is byte[])
                    fields[name] = Convert.ToBase64String((byte[])value);
                else if (value is string[])
                    fields[name] = string.Join(";", (string[])value);
                else if (value is IEnumerable)
                    fields[name] = string.Join("; ", ((IEnumerable)value).Cast<object>().Select(v => v.ToString()));
                else if (value.GetType().Namespace.StartsWith("Aspose.Email", StringComparison.Ordinal))
                    AddValues(fields, name + ".", value);
            }
        }

        internal byte[] SaveFields()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    Dictionary<string, string> fields = Snapshot();
                    writer.Write(fields.Count);
                    foreach (KeyValuePair<string, string> field in fields)
                    {
                        writer.Write(field.Key);
                        writer.Write(field.Value);
                    }
                }
                return stream.ToArray();
            }
        }

        public void Dispose() { }
    }

    public class MapiMessage : MapiMessageItemBase
    {
        private MailPriority m_priority;
        private string m_messageClass = "IPM.Note";
        internal string m_calendar;

        public string ConversationTopic { get; private set; }
        public BodyContentType BodyType { get; private set; }
        public string SenderEmailAddress { get; private set; }
        public string SenderName { get; private set; }
        public string SenderAddressType { get; private set; }
        public string InternetMessageId { get; private set; }
        public string TransportMessageHeaders { get; private set; }
        public HeaderCollection Headers { get; private set; } = new HeaderCollection();
        public MapiRecipientCollection Recipients { get; private set; } = new MapiRecipientCollection();
        public DateTime ClientSubmitTime { get; set; }
        public DateTime DeliveryTime { get; set; }
        public MapiMessageFlags Flags { get; private set; }
        public MapiNamedPropertyMappingStorage NamedPropertyMapping { get; private set; } = new MapiNamedPropertyMappingStorage();

        public override string MessageClass
        {
            get
            {
                byte[] messageClass;
                return m_properties.TryGetValue(MapiPropertyTag.PR_MESSAGE_CLASS, out messageClass) ? Encoding.Unicode.GetString(messageClass).TrimEnd('\0') : m_messageClass;
            }
        }

        public string DisplayTo { get { return Display(MapiRecipientType.MAPI_TO); } }
        public string DisplayCc { get { return Display(MapiRecipientType.MAPI_CC); } }
        public string DisplayBcc { get { return Display(MapiRecipientType.MAPI_BCC); } }

        /// <summary>
        /// Display names (or addresses) of the recipients of one kind, separated by "; " as Outlook shows them.
        /// </summary>
        private string Display(MapiRecipientType type)
        {
            return string.Join("; ", Recipients.Where(r => r.RecipientType == type).Select(r => string.IsNullOrEmpty(r.DisplayName) ? r.EmailAddress : r.DisplayName));
        }

        public void SetMessageFlags(MapiMessageFlags flags) { Flags = flags; }

        public static MapiMessage FromMailMessage(MailMessage message)
        {
            return FromMailMessage(message, MapiConversionOptions.UnicodeFormat);
        }

        public static MapiMessage FromMailMessage(MailMessage message, MapiConversionOptions options)
        {
            // The conversion options are ignored in this stub, while Aspose.Email uses them to
            // choose between Unicode and ANSI string properties.
            MapiMessage mapi = new MapiMessage();
            mapi.Subject = mapi.ConversationTopic = message.Subject;
            if (!string.IsNullOrEmpty(message.HtmlBody))
            {
                mapi.BodyType = BodyContentType.Html;
                mapi.BodyHtml = message.HtmlBody;
            }
            mapi.Body = message.Body;
            if (message.From != null)
            {
                mapi.SenderEmailAddress = message.From.Address;
                mapi.SenderName = message.From.DisplayName;
                mapi.SenderAddressType = "SMTP";
            }
            foreach (MailAddress address in message.To)
                mapi.Recipients.Add(address.Address, address.DisplayName, MapiRecipientType.MAPI_TO);
            foreach (MailAddress address in message.CC)
                mapi.Recipients.Add(address.Address, address.DisplayName, MapiRecipientType.MAPI_CC);
            foreach (MailAddress address in message.Bcc)
                mapi.Recipients.Add(address.Address, address.DisplayName, MapiRecipientType.MAPI_BCC);
            foreach (Attachment attachment in message.Attachments)
                mapi.Attachments.Add(new MapiAttachment(attachment.Name, attachment.Data, attachment.ContentId, attachment.ContentDisposition.Inline));
            foreach (LinkedResource resource in message.LinkedResources)
                mapi.Attachments.Add(new MapiAttachment(resource.ContentType.Name, resource.Data, resource.ContentId, true));
            AlternateView calendar = message.AlternateViews.FirstOrDefault(v => v.MediaType == "text/calendar");
            if (calendar != null)
            {
                mapi.m_calendar = calendar.Content;
                mapi.m_messageClass = "IPM.Appointment";
                Calendar.Appointment appointment = Calendar.Appointment.Parse(calendar.Content);
                mapi.Subject = appointment.Summary;
                mapi.Body = appointment.Description;
            }
            mapi.Headers.AddRange(message.Headers);
            mapi.InternetMessageId = !string.IsNullOrEmpty(message.MessageId) ? message.MessageId : message.Headers["Message-ID"];
            mapi.TransportMessageHeaders = message.Headers.ToString();
            mapi.ClientSubmitTime = mapi.DeliveryTime = message.Date;
            mapi.m_priority = message.Priority;
            return mapi;
        }

        /// <summary>
        /// The item that the message holds: a calendar item for an appointment.
        /// </summary>
        public IMapiMessageItem ToMapiMessageItem()
        {
            if (m_calendar == null)
                return this;
            Calendar.Appointment appointment = Calendar.Appointment.Parse(m_calendar);
            return new MapiCalendar(appointment.Location, appointment.Summary, appointment.Description, appointment.StartDate, appointment.EndDate, null, new MapiRecipientCollection());
        }

        /// <summary>
        /// Reads what MapiContact.Save or MapiNote.Save wrote.
        /// </summary>
        public static MapiMessage FromStream(Stream stream)
        {
            // This stub reads only the count-prefixed list of name/value strings that SaveFields
            // writes, unlike Aspose.Email, which reads a .msg stream here.
            Dictionary<string, string> fields = new Dictionary<string, string>();
            BinaryReader reader = new BinaryReader(stream, Encoding.UTF8);
            for (int count = reader.ReadInt32(); count > 0; count--)
                fields[reader.ReadString()] = reader.ReadString();
            return FromFields(fields);
        }

        /// <summary>
        /// The message that a stored snapshot describes.
        /// </summary>
        internal static MapiMessage FromFields(Dictionary<string, string> fields)
        {
            Func<string, string> field = name => { string value; return fields.TryGetValue(name, out value) ? value : null; };
            MapiMessage mapi = new MapiMessage();
            mapi.Subject = field("Subject");
            mapi.m_messageClass = field("MessageClass") ?? "IPM.Note";
            mapi.Body = field("Body");
            mapi.BodyHtml = field("BodyHtml");
            mapi.BodyRtf = field("BodyRtf");
            mapi.BodyType = mapi.BodyHtml != null ? BodyContentType.Html : BodyContentType.PlainText;
            mapi.SenderName = field("SenderName");
            mapi.SenderEmailAddress = field("SenderEmailAddress");
            mapi.InternetMessageId = field("InternetMessageId");
            mapi.TransportMessageHeaders = field("TransportMessageHeaders");
            mapi.Headers = HeaderCollection.Parse(mapi.TransportMessageHeaders);
            DateTime date;
            if (DateTime.TryParse(field("ClientSubmitTime"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out date))
                mapi.ClientSubmitTime = date;
            if (DateTime.TryParse(field("DeliveryTime"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out date))
                mapi.DeliveryTime = date;
            if (field("Categories") != null)
                mapi.Categories = field("Categories").Split(';');
            foreach (string recipient in (field("Recipients") ?? string.Empty).Split(new[] { "; " }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = recipient.Split('|');
                mapi.Recipients.Add(parts[1], parts[2], (MapiRecipientType)Enum.Parse(typeof(MapiRecipientType), parts[0]));
            }
            for (int i = 0; field("Attachment." + i + ".Name") != null; i++)
                mapi.Attachments.Add(new MapiAttachment(field("Attachment." + i + ".Name"), Convert.FromBase64String(field("Attachment." + i + ".Data")), field("Attachment." + i + ".ContentId"), false));
            foreach (KeyValuePair<string, string> property in fields.Where(f => f.Key.StartsWith("Property.0x", StringComparison.Ordinal)))
                mapi.m_properties[long.Parse(property.Key.Substring(11), NumberStyles.HexNumber)] = Convert.FromBase64String(property.Value);
            return mapi;
        }

        /// <summary>
        /// Reads a .msg file.
        /// </summary>
        public static MapiMessage FromFile(string fileName)
        {
            // Properties beyond those copied below are not read in this stub, unlike Aspose.Email,
            // which loads every property of the .msg. Such properties include categories, message
            // flags and custom or named properties.
            using (MsgReader.Outlook.Storage.Message msg = new MsgReader.Outlook.Storage.Message(fileName))
            {
                MapiMessage mapi = new MapiMessage();
                mapi.Subject = msg.Subject;
                mapi.ConversationTopic = msg.ConversationTopic;
                mapi.Body = msg.BodyText;
                mapi.BodyHtml = msg.BodyHtml;
                mapi.BodyRtf = msg.BodyRtf;
                mapi.BodyType = !string.IsNullOrEmpty(mapi.BodyHtml) ? BodyContentType.Html : !string.IsNullOrEmpty(mapi.BodyRtf) && string.IsNullOrEmpty(mapi.Body) ? BodyContentType.Rtf : BodyContentType.PlainText;
                if (msg.Sender != null)
                {
                    mapi.SenderEmailAddress = msg.Sender.Email;
                    mapi.SenderName = msg.Sender.DisplayName;
                    mapi.SenderAddressType = "SMTP";
                }
                foreach (MsgReader.Outlook.Storage.Recipient recipient in msg.Recipients)
                {
                    MapiRecipientType type = recipient.Type == MsgReader.Outlook.RecipientType.Cc ? MapiRecipientType.MAPI_CC :
                        recipient.Type == MsgReader.Outlook.RecipientType.Bcc ? MapiRecipientType.MAPI_BCC : MapiRecipientType.MAPI_TO;
                    mapi.Recipients.Add(recipient.Email, recipient.DisplayName, type);
                }
                foreach (MsgReader.Outlook.Storage.Attachment attachment in msg.Attachments.OfType<MsgReader.Outlook.Storage.Attachment>())
                    mapi.Attachments.Add(new MapiAttachment(attachment.FileName, attachment.Data, attachment.ContentId, attachment.IsInline));
                mapi.TransportMessageHeaders = msg.TransportMessageHeaders;
                mapi.Headers = HeaderCollection.Parse(msg.TransportMessageHeaders);
                mapi.InternetMessageId = msg.Headers != null ? msg.Headers.MessageId : null;
                mapi.ClientSubmitTime = msg.SentOn.HasValue ? msg.SentOn.Value.UtcDateTime : DateTime.MinValue;
                mapi.DeliveryTime = msg.ReceivedOn.HasValue ? msg.ReceivedOn.Value.UtcDateTime : DateTime.MinValue;
                return mapi;
            }
        }

        /// <summary>
        /// Writes the message as a .msg file.
        /// </summary>
        public void Save(string fileName)
        {
            // Properties set through SetProperty, Categories and follow-up flags are not written
            // to the file in this stub, unlike Aspose.Email, which stores them in the .msg. Of the
            // message flags, only the unsent flag is used.
            MsgKit.Sender sender = new MsgKit.Sender(SenderEmailAddress ?? string.Empty, SenderName ?? string.Empty);
            using (MsgKit.Email email = new MsgKit.Email(sender, Subject ?? string.Empty, (Flags & MapiMessageFlags.MSGFLAG_UNSENT) != 0))
            {
                foreach (MapiRecipient recipient in Recipients)
                {
                    MsgKit.Enums.RecipientType type = recipient.RecipientType == MapiRecipientType.MAPI_CC ? MsgKit.Enums.RecipientType.Cc :
                        recipient.RecipientType == MapiRecipientType.MAPI_BCC ? MsgKit.Enums.RecipientType.Bcc : MsgKit.Enums.RecipientType.To;
                    email.Recipients.AddRecipient(recipient.EmailAddress, recipient.DisplayName ?? string.Empty, MsgKit.Enums.AddressType.Smtp, type);
                }
                email.BodyText = Body;
                email.BodyHtml = BodyHtml;
                email.BodyRtf = BodyRtf;
                if (ClientSubmitTime != DateTime.MinValue)
                    email.SentOn = ClientSubmitTime.ToUniversalTime();
                if (DeliveryTime != DateTime.MinValue)
                    email.ReceivedOn = DeliveryTime.ToUniversalTime();
                email.Importance = m_priority == MailPriority.High ? MsgKit.Enums.MessageImportance.IMPORTANCE_HIGH :
                    m_priority == MailPriority.Low ? MsgKit.Enums.MessageImportance.IMPORTANCE_LOW : MsgKit.Enums.MessageImportance.IMPORTANCE_NORMAL;
                if (!string.IsNullOrEmpty(InternetMessageId))
                    email.InternetMessageId = "<" + InternetMessageId.Trim('<', '>') + ">";
                if (!string.IsNullOrEmpty(TransportMessageHeaders))
                    email.TransportMessageHeadersText = TransportMessageHeaders;
                foreach (MapiAttachment attachment in Attachments)
                    email.Attachments.Add(new MemoryStream(attachment.BinaryData), attachment.LongFileName, -1, attachment.IsInline, attachment.ContentId ?? string.Empty);
                email.Save(fileName);
            }
        }
    }

    public class FollowUpOptions
    {
        public string FlagRequest { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime ReminderTime { get; set; }
        public string RecipientsFlagRequest { get; set; }
        public DateTime RecipientsReminderTime { get; set; }

        public FollowUpOptions(string flagRequest, DateTime startDate, DateTime dueDate, DateTime reminderTime)
        {
            FlagRequest = flagRequest;
            StartDate = startDate;
            DueDate = dueDate;
            ReminderTime = reminderTime;
        }
    }

    /// <summary>
    /// Follow-up flags, kept as the message's flag properties.
    /// </summary>
    public static class FollowUpManager
    {
        public static void SetFlag(MapiMessage message, string flagRequest, DateTime startDate, DateTime dueDate)
        {
            SetOptions(message, new FollowUpOptions(flagRequest, startDate, dueDate, DateTime.MinValue));
        }

        public static void SetOptions(MapiMessage message, FollowUpOptions options)
        {
            // StartDate, ReminderTime and the recipients' flag settings are ignored in this stub,
            // unlike Aspose.Email, which stores them with the flag.
            message.SetProperty(new MapiProperty(MapiPropertyTag.PR_FLAG_STATUS, BitConverter.GetBytes(2)));
            message.SetProperty(new MapiProperty(0x8530001F, Encoding.Unicode.GetBytes(options.FlagRequest ?? string.Empty)));
            if (options.DueDate != DateTime.MinValue)
                message.SetProperty(new MapiProperty(0x81050040, BitConverter.GetBytes(options.DueDate.ToFileTimeUtc())));
        }
    }
}
