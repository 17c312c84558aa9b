// Stand-in for Aspose.Email (commercial, not available here): the message part that the product calls.
// MailMessage is written as EML through MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Email.Mime;
using MimeKit;

namespace Aspose.Email
{
    public enum MailPriority
    {
        Normal,
        Low,
        High
    }

    public class MailAddress
    {
        public string Address { get; private set; }
        public string DisplayName { get; private set; }

        public MailAddress(string address) : this(address, null, false)
        {
        }

        public MailAddress(string address, bool ignoreSmtpCheck) : this(address, null, ignoreSmtpCheck)
        {
        }

        public MailAddress(string address, string displayName) : this(address, displayName, false)
        {
        }

        /// <summary>
        /// Takes "name &lt;address&gt;" or a bare address; unless ignoreSmtpCheck, an address without '@' is refused.
        /// </summary>
        public MailAddress(string address, string displayName, bool ignoreSmtpCheck)
        {
            MailboxAddress parsed;
            if (!string.IsNullOrEmpty(address) && MailboxAddress.TryParse(address, out parsed) && parsed.Address.Contains("@"))
            {
                Address = parsed.Address;
                DisplayName = string.IsNullOrEmpty(displayName) ? parsed.Name : displayName;
            }
            else if (ignoreSmtpCheck)
            {
                Address = address ?? string.Empty;
                DisplayName = displayName;
            }
            else
                throw new FormatException("The specified string is not in the form required for an e-mail address: " + address);
        }

        internal MailboxAddress ToMailbox()
        {
            return new MailboxAddress(DisplayName ?? string.Empty, Address);
        }

        public override string ToString()
        {
            return ToMailbox().ToString();
        }
    }

    public class MailAddressCollection : List<MailAddress>
    {
        /// <summary>
        /// Adds each address of a list separated by ',' or ';'.
        /// </summary>
        public void Add(string addresses)
        {
            foreach (string address in addresses.Split(',', ';').Where(a => a.Trim().Length > 0))
                Add(new MailAddress(address.Trim()));
        }

        public override string ToString()
        {
            return string.Join(", ", this.Select(a => a.ToString()));
        }
    }

    public class ContentDisposition
    {
        public string FileName { get; set; }
        public bool Inline { get; set; }
        public DateTime CreationDate { get; set; }
        public long Size { get; set; }
    }

    public class Attachment : IDisposable
    {
        public string Name { get; set; }
        public string ContentId { get; set; }
        public ContentDisposition ContentDisposition { get; private set; }
        internal byte[] Data { get; private set; }

        /// <summary>
        /// An attachment with the content of the file, named after it.
        /// </summary>
        public Attachment(string fileName) : this(File.ReadAllBytes(fileName), Path.GetFileName(fileName))
        {
        }

        public Attachment(Stream contentStream, string name) : this(ReadAll(contentStream), name)
        {
        }

        internal Attachment(byte[] data, string name)
        {
            Data = data;
            Name = name;
            ContentDisposition = new ContentDisposition { FileName = name, Size = data.Length };
        }

        private static byte[] ReadAll(Stream stream)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }

        public void Dispose()
        {
        }
    }

    public class AttachmentCollection : List<Attachment>
    {
    }

    public class MailMessage : IDisposable
    {
        public DateTime Date { get; set; }
        public Encoding BodyEncoding { get; set; }
        public MailAddress From { get; set; }
        public string Subject { get; set; }
        public string HtmlBody { get; set; }
        public bool IsBodyHtml { get; set; }
        public string Body { get; set; }
        public MailPriority Priority { get; set; }
        public string MessageId { get; set; }
        public AttachmentCollection Attachments { get; private set; }
        public MailAddressCollection To { get; private set; }
        public MailAddressCollection CC { get; private set; }
        public MailAddressCollection Bcc { get; private set; }
        public HeaderCollection Headers { get; private set; }

        public MailMessage()
        {
            Attachments = new AttachmentCollection();
            To = new MailAddressCollection();
            CC = new MailAddressCollection();
            Bcc = new MailAddressCollection();
            Headers = new HeaderCollection();
            Headers.Add_("MIME-Version", "1.0");
        }

        /// <summary>
        /// Writes the message as EML.
        /// </summary>
        public void Save(string fileName)
        {
            using (MimeMessage message = ToMime())
                message.WriteTo(fileName);
        }

        internal MimeMessage ToMime()
        {
            MimeMessage message = new MimeMessage();
            foreach (KeyValuePair<string, string> header in Headers)
            {
                if (!HeaderCollection.IsStructural(header.Key))
                    message.Headers.Add(header.Key, header.Value);
            }
            if (From != null)
                message.From.Add(From.ToMailbox());
            message.To.AddRange(To.Select(a => a.ToMailbox()));
            message.Cc.AddRange(CC.Select(a => a.ToMailbox()));
            message.Bcc.AddRange(Bcc.Select(a => a.ToMailbox()));
            message.Subject = Subject ?? string.Empty;
            if (Date != DateTime.MinValue)
                message.Date = Date;
            string messageId = !string.IsNullOrEmpty(MessageId) ? MessageId : Headers["Message-ID"];
            if (!string.IsNullOrEmpty(messageId))
                message.MessageId = messageId.Trim('<', '>');
            message.Importance = Priority == MailPriority.High ? MessageImportance.High : Priority == MailPriority.Low ? MessageImportance.Low : MessageImportance.Normal;

            BodyBuilder builder = new BodyBuilder();
            if (IsBodyHtml || !string.IsNullOrEmpty(HtmlBody))
                builder.HtmlBody = HtmlBody;
            if (!string.IsNullOrEmpty(Body))
                builder.TextBody = Body;
            foreach (Attachment attachment in Attachments)
            {
                bool inline = attachment.ContentDisposition.Inline && !string.IsNullOrEmpty(attachment.ContentId);
                MimeEntity entity = inline ? builder.LinkedResources.Add(attachment.Name, attachment.Data) : builder.Attachments.Add(attachment.Name, attachment.Data);
                if (inline)
                    entity.ContentId = attachment.ContentId;
            }
            message.Body = builder.ToMessageBody();
            if (BodyEncoding != null)
            {
                foreach (TextPart part in message.BodyParts.OfType<TextPart>().Where(p => !p.IsAttachment))
                    part.SetText(BodyEncoding, part.Text);
            }
            return message;
        }

        public void Dispose()
        {
        }
    }
}

namespace Aspose.Email.Mime
{
    /// <summary>
    /// Header fields in order; a name may repeat.
    /// </summary>
    public class HeaderCollection : List<KeyValuePair<string, string>>
    {
        private static readonly string[] StructuralHeaders = { "From", "To", "Cc", "Bcc", "Subject", "Date", "Message-ID", "MIME-Version", "Content-Type", "Content-Transfer-Encoding" };

        internal static bool IsStructural(string name)
        {
            return StructuralHeaders.Contains(name, StringComparer.OrdinalIgnoreCase);
        }

        public void Add_(string name, string value)
        {
            Add(new KeyValuePair<string, string>(name, value));
        }

        /// <summary>
        /// The first value of the named header, or null.
        /// </summary>
        public string this[string name]
        {
            get { return this.Where(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase)).Select(h => h.Value).FirstOrDefault(); }
        }

        /// <summary>
        /// Parses a header block (folded lines are joined).
        /// </summary>
        internal static HeaderCollection Parse(string headers)
        {
            HeaderCollection collection = new HeaderCollection();
            if (string.IsNullOrEmpty(headers))
                return collection;
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(headers.TrimEnd() + "\r\n\r\n")))
            {
                foreach (Header header in HeaderList.Load(stream))
                    collection.Add_(header.Field, header.Value.Trim());
            }
            return collection;
        }

        public override string ToString()
        {
            return string.Concat(this.Select(h => h.Key + ": " + h.Value + "\r\n"));
        }
    }
}
