// Stand-in for MailBee.NET (commercial, not available here): reading an EML message, on MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;
using MimeKit.Utils;

namespace MailBee.Mime
{
    public class EmailAddress
    {
        public string DisplayName { get; private set; }
        public string Email { get; private set; }
        public string AsString { get; private set; }

        internal EmailAddress(MailboxAddress mailbox)
        {
            DisplayName = mailbox.Name ?? string.Empty;
            Email = mailbox.Address;
            AsString = mailbox.ToString();
        }
    }

    public class EmailAddressCollection : List<EmailAddress>
    {
        private readonly InternetAddressList m_list;

        internal EmailAddressCollection(InternetAddressList list)
        {
            m_list = list;
            AddRange(list.Mailboxes.Select(m => new EmailAddress(m)));
        }

        public override string ToString()
        {
            return m_list.ToString();
        }
    }

    public class HeaderCollection
    {
        private readonly HeaderList m_headers;

        internal HeaderCollection(HeaderList headers)
        {
            m_headers = headers;
        }

        /// <summary>
        /// The value of the named header, or null.
        /// </summary>
        public string this[string name]
        {
            get { return m_headers[name]; }
        }
    }

    public class Attachment
    {
        private readonly MimeEntity m_entity;

        internal Attachment(MimeEntity entity)
        {
            m_entity = entity;
        }

        public bool IsMessageInside { get { return m_entity is MessagePart; } }
        public bool IsInline { get { return m_entity.ContentDisposition == null ? m_entity.ContentId != null : !m_entity.ContentDisposition.IsAttachment; } }
        public string ContentID { get { return m_entity.ContentId; } }

        public string Filename
        {
            get
            {
                MimePart part = m_entity as MimePart;
                return part != null ? part.FileName : m_entity.ContentDisposition != null ? m_entity.ContentDisposition.FileName : null;
            }
        }

        public int Size
        {
            get { return GetContent().Length; }
        }

        private byte[] GetContent()
        {
            using (MemoryStream content = new MemoryStream())
            {
                if (m_entity is MessagePart)
                    ((MessagePart)m_entity).Message.WriteTo(content);
                else
                    ((MimePart)m_entity).Content.DecodeTo(content);
                return content.ToArray();
            }
        }

        /// <summary>
        /// Writes the decoded content (an attached message as EML) to the file.
        /// </summary>
        public bool Save(string filename, bool overwrite)
        {
            if (!overwrite && File.Exists(filename))
                return false;
            File.WriteAllBytes(filename, GetContent());
            return true;
        }

        public MailMessage GetEncapsulatedMessage()
        {
            MessagePart part = m_entity as MessagePart;
            return part == null ? null : new MailMessage(part.Message, (int)GetContent().Length);
        }
    }

    public class AttachmentCollection : List<Attachment>
    {
    }

    public class MailMessage : IDisposable
    {
        private MimeMessage m_message;

        public MailMessage()
        {
        }

        internal MailMessage(MimeMessage message, int size)
        {
            m_message = message;
            Size = size;
        }

        /// <summary>
        /// Loads an EML file.
        /// </summary>
        public bool LoadMessage(string filename)
        {
            m_message = MimeMessage.Load(filename);
            Size = (int)new FileInfo(filename).Length;
            return true;
        }

        public int Size { get; private set; }
        public string MessageID { get { return m_message.MessageId; } }
        public string Subject { get { return m_message.Subject; } }
        public string BodyPlainText { get { return m_message.TextBody; } }
        public string BodyHtmlText { get { return m_message.HtmlBody; } }
        public EmailAddressCollection To { get { return new EmailAddressCollection(m_message.To); } }
        public EmailAddressCollection Cc { get { return new EmailAddressCollection(m_message.Cc); } }
        public EmailAddressCollection Bcc { get { return new EmailAddressCollection(m_message.Bcc); } }
        public EmailAddressCollection ReplyTo { get { return new EmailAddressCollection(m_message.ReplyTo); } }
        public HeaderCollection Headers { get { return new HeaderCollection(m_message.Headers); } }

        public EmailAddress From
        {
            get { return m_message.From.Mailboxes.Select(m => new EmailAddress(m)).FirstOrDefault(); }
        }

        public string RawHeader
        {
            get { return string.Concat(m_message.Headers.Select(h => h.Field + ": " + h.Value + "\r\n")); }
        }

        /// <summary>
        /// Charset of the message body.
        /// </summary>
        public string Charset
        {
            get
            {
                TextPart body = m_message.BodyParts.OfType<TextPart>().FirstOrDefault(p => !p.IsAttachment);
                return body == null ? null : body.ContentType.Charset;
            }
        }

        public DateTime Date
        {
            get { return m_message.Headers.Contains(HeaderId.Date) ? m_message.Date.LocalDateTime : DateTime.MinValue; }
        }

        public DateTime DateSent
        {
            get { return Date; }
        }

        /// <summary>
        /// The date of the newest Received header, or DateTime.MinValue.
        /// </summary>
        public DateTime DateReceived
        {
            get
            {
                string received = m_message.Headers[HeaderId.Received];
                DateTimeOffset date;
                if (received != null && received.Contains(";") && DateUtils.TryParse(received.Substring(received.LastIndexOf(';') + 1), out date))
                    return date.LocalDateTime;
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Every part but the message's own text and HTML bodies.
        /// </summary>
        public AttachmentCollection Attachments
        {
            get
            {
                AttachmentCollection attachments = new AttachmentCollection();
                foreach (MimeEntity entity in m_message.BodyParts)
                {
                    if (entity is MessagePart || (entity is MimePart && (!(entity is TextPart) || ((MimePart)entity).IsAttachment)))
                        attachments.Add(new Attachment(entity));
                }
                return attachments;
            }
        }

        public void Dispose()
        {
            if (m_message != null)
                m_message.Dispose();
        }
    }
}
