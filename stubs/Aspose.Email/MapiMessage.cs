// Stand-in for Aspose.Email (commercial, not available here): the MAPI message part that the product calls.
// A .msg file is written through MsgKit and read through MsgReader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Email.Mime;
using MimeKit;

namespace Aspose.Email.Mapi
{
    public enum BodyContentType
    {
        PlainText = 0,
        Html = 1,
        Rtf = 2
    }

    [Flags]
    public enum MapiMessageFlags
    {
        MSGFLAG_READ = 0x1,
        MSGFLAG_UNMODIFIED = 0x2,
        MSGFLAG_SUBMIT = 0x4,
        MSGFLAG_UNSENT = 0x8,
        MSGFLAG_HASATTACH = 0x10
    }

    public static class MapiPropertyTag
    {
        public const long PR_ATTACH_METHOD = 0x37050003;
        public const long PR_ATTACH_CONTENT_ID = 0x3712001E;
        public const long PR_ATTACH_CONTENT_ID_W = 0x3712001F;
        internal const long PR_ATTACH_FLAGS = 0x37140003;
    }

    public class MapiConversionOptions
    {
        private MapiConversionOptions()
        {
        }

        public static MapiConversionOptions UnicodeFormat
        {
            get { return new MapiConversionOptions(); }
        }
    }

    /// <summary>
    /// Properties of an attachment by tag.
    /// </summary>
    public class MapiPropertyCollection : Dictionary<long, object>
    {
        public bool Contains(long tag)
        {
            return ContainsKey(tag);
        }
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

        internal string ContentId
        {
            get { return GetPropertyString(MapiPropertyTag.PR_ATTACH_CONTENT_ID_W); }
        }

        internal bool IsInline
        {
            get { return (GetPropertyLong(MapiPropertyTag.PR_ATTACH_FLAGS) & 4) == 4; }
        }

        public void Save(string fileName)
        {
            File.WriteAllBytes(fileName, BinaryData);
        }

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
    }

    public class MapiMessage : IDisposable
    {
        private readonly List<KeyValuePair<MsgKit.Enums.RecipientType, MailAddress>> m_recipients = new List<KeyValuePair<MsgKit.Enums.RecipientType, MailAddress>>();

        public string Subject { get; private set; }
        public string ConversationTopic { get; private set; }
        public BodyContentType BodyType { get; private set; }
        public string Body { get; private set; }
        public string BodyHtml { get; private set; }
        public string BodyRtf { get; private set; }
        public string SenderEmailAddress { get; private set; }
        public string SenderName { get; private set; }
        public string SenderAddressType { get; private set; }
        public string InternetMessageId { get; private set; }
        public string TransportMessageHeaders { get; private set; }
        public HeaderCollection Headers { get; private set; }
        public MapiAttachmentCollection Attachments { get; private set; }
        public DateTime ClientSubmitTime { get; set; }
        public DateTime DeliveryTime { get; set; }
        public MapiMessageFlags Flags { get; private set; }
        private MailPriority m_priority;

        private MapiMessage()
        {
            Attachments = new MapiAttachmentCollection();
            Headers = new HeaderCollection();
        }

        public string DisplayTo { get { return Display(MsgKit.Enums.RecipientType.To); } }
        public string DisplayCc { get { return Display(MsgKit.Enums.RecipientType.Cc); } }
        public string DisplayBcc { get { return Display(MsgKit.Enums.RecipientType.Bcc); } }

        /// <summary>
        /// Display names (or addresses) of the recipients of one kind, separated by "; " as Outlook shows them.
        /// </summary>
        private string Display(MsgKit.Enums.RecipientType type)
        {
            return string.Join("; ", m_recipients.Where(r => r.Key == type).Select(r => string.IsNullOrEmpty(r.Value.DisplayName) ? r.Value.Address : r.Value.DisplayName));
        }

        public void SetMessageFlags(MapiMessageFlags flags)
        {
            Flags = flags;
        }

        public static MapiMessage FromMailMessage(MailMessage message, MapiConversionOptions options)
        {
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
            mapi.m_recipients.AddRange(message.To.Select(a => new KeyValuePair<MsgKit.Enums.RecipientType, MailAddress>(MsgKit.Enums.RecipientType.To, a)));
            mapi.m_recipients.AddRange(message.CC.Select(a => new KeyValuePair<MsgKit.Enums.RecipientType, MailAddress>(MsgKit.Enums.RecipientType.Cc, a)));
            mapi.m_recipients.AddRange(message.Bcc.Select(a => new KeyValuePair<MsgKit.Enums.RecipientType, MailAddress>(MsgKit.Enums.RecipientType.Bcc, a)));
            foreach (Attachment attachment in message.Attachments)
                mapi.Attachments.Add(new MapiAttachment(attachment.Name, attachment.Data, attachment.ContentId, attachment.ContentDisposition.Inline));
            mapi.Headers.AddRange(message.Headers);
            mapi.InternetMessageId = !string.IsNullOrEmpty(message.MessageId) ? message.MessageId : message.Headers["Message-ID"];
            mapi.TransportMessageHeaders = message.Headers.ToString();
            mapi.ClientSubmitTime = mapi.DeliveryTime = message.Date;
            mapi.m_priority = message.Priority;
            return mapi;
        }

        /// <summary>
        /// Reads a .msg file.
        /// </summary>
        public static MapiMessage FromFile(string fileName)
        {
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
                    MsgKit.Enums.RecipientType type = recipient.Type == MsgReader.Outlook.RecipientType.Cc ? MsgKit.Enums.RecipientType.Cc :
                        recipient.Type == MsgReader.Outlook.RecipientType.Bcc ? MsgKit.Enums.RecipientType.Bcc : MsgKit.Enums.RecipientType.To;
                    mapi.m_recipients.Add(new KeyValuePair<MsgKit.Enums.RecipientType, MailAddress>(type, new MailAddress(recipient.Email, recipient.DisplayName, true)));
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
            MsgKit.Sender sender = new MsgKit.Sender(SenderEmailAddress ?? string.Empty, SenderName ?? string.Empty);
            using (MsgKit.Email email = new MsgKit.Email(sender, Subject ?? string.Empty, (Flags & MapiMessageFlags.MSGFLAG_UNSENT) != 0))
            {
                foreach (KeyValuePair<MsgKit.Enums.RecipientType, MailAddress> recipient in m_recipients)
                    email.Recipients.AddRecipient(recipient.Value.Address, recipient.Value.DisplayName ?? string.Empty, MsgKit.Enums.AddressType.Smtp, recipient.Key);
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

        public void Dispose()
        {
        }
    }
}
