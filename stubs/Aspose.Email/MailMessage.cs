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
        /// One address makes a collection; an address taken unchecked that lists several becomes each of them.
        /// </summary>
        public static implicit operator MailAddressCollection(MailAddress address)
        {
            MailAddressCollection addresses = new MailAddressCollection();
            foreach (string each in address.Address.Split(',', ';').Where(a => a.Trim().Length > 0))
                addresses.Add(new MailAddress(each.Trim(), address.DisplayName, true));
            return addresses;
        }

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

    public class ContentType
    {
        public string Name { get; internal set; }
    }

    /// <summary>
    /// A part that the HTML body shows inline, by its content id.
    /// </summary>
    public class LinkedResource : IDisposable
    {
        public string ContentId { get; set; }
        public ContentType ContentType { get; private set; }
        internal byte[] Data { get; private set; }

        public LinkedResource(string fileName) : this(File.ReadAllBytes(fileName), Path.GetFileName(fileName))
        {
        }

        internal LinkedResource(byte[] data, string name)
        {
            Data = data;
            ContentType = new ContentType { Name = name };
        }

        public void Dispose()
        {
        }
    }

    public class LinkedResourceCollection : List<LinkedResource>
    {
    }

    public class AlternateView : IDisposable
    {
        public string MediaType { get; private set; }
        internal string Content { get; private set; }

        public static AlternateView CreateAlternateViewFromString(string content, Encoding contentEncoding, string mediaType)
        {
            // The encoding argument is dropped in this stub, while Aspose.Email keeps it as the
            // charset of the view.
            return new AlternateView { Content = content, MediaType = mediaType };
        }

        public void Dispose()
        {
        }
    }

    public class AlternateViewCollection : List<AlternateView>
    {
    }

    public abstract class LoadOptions
    {
    }

    public class EmlLoadOptions : LoadOptions
    {
    }

    public class EmlxLoadOptions : LoadOptions
    {
    }

    public class MsgLoadOptions : LoadOptions
    {
    }

    /// <summary>
    /// The product never sets a licence: the stand-in has no evaluation limits.
    /// </summary>
    public class License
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
        public Encoding SubjectEncoding { get; set; }
        public AttachmentCollection Attachments { get; private set; } = new AttachmentCollection();
        public LinkedResourceCollection LinkedResources { get; private set; } = new LinkedResourceCollection();
        public AlternateViewCollection AlternateViews { get; private set; } = new AlternateViewCollection();
        public MailAddressCollection To { get; set; } = new MailAddressCollection();
        public MailAddressCollection CC { get; set; } = new MailAddressCollection();
        public MailAddressCollection Bcc { get; set; } = new MailAddressCollection();
        public MailAddressCollection ReplyToList { get; set; } = new MailAddressCollection();
        public HeaderCollection Headers { get; private set; } = new HeaderCollection();

        public MailMessage()
        {
            Headers.Add_("MIME-Version", "1.0");
        }

        public void AddAttachment(Attachment attachment)
        {
            Attachments.Add(attachment);
        }

        public void AddAlternateView(AlternateView view)
        {
            AlternateViews.Add(view);
        }

        /// <summary>
        /// Reads an EML, EMLX (an EML after its byte count line) or .msg file.
        /// </summary>
        public static MailMessage Load(string fileName, LoadOptions options)
        {
            if (options is MsgLoadOptions)
                return FromMapi(Mapi.MapiMessage.FromFile(fileName));
            using (Stream stream = File.OpenRead(fileName))
            {
                if (options is EmlxLoadOptions)
                {
                    int length = int.Parse(new StreamReader(stream, Encoding.ASCII).ReadLine().Trim());
                    stream.Position = 0;
                    while (stream.ReadByte() != '\n') { }
                    byte[] eml = new byte[length];
                    stream.Read(eml, 0, length);
                    using (MemoryStream emlStream = new MemoryStream(eml))
                        return FromMime(MimeMessage.Load(emlStream));
                }
                return FromMime(MimeMessage.Load(stream));
            }
        }

        private static MailMessage FromMapi(Mapi.MapiMessage mapi)
        {
            MailMessage message = new MailMessage { Subject = mapi.Subject, Body = mapi.Body, HtmlBody = mapi.BodyHtml, IsBodyHtml = mapi.BodyHtml != null, MessageId = mapi.InternetMessageId, Date = mapi.ClientSubmitTime };
            if (!string.IsNullOrEmpty(mapi.SenderEmailAddress))
                message.From = new MailAddress(mapi.SenderEmailAddress, mapi.SenderName, true);
            foreach (Mapi.MapiRecipient recipient in mapi.Recipients)
            {
                MailAddressCollection addresses = recipient.RecipientType == Mapi.MapiRecipientType.MAPI_CC ? message.CC : recipient.RecipientType == Mapi.MapiRecipientType.MAPI_BCC ? message.Bcc : message.To;
                addresses.Add(new MailAddress(recipient.EmailAddress, recipient.DisplayName, true));
            }
            foreach (Mapi.MapiAttachment attachment in mapi.Attachments)
                message.Attachments.Add(new Attachment(attachment.BinaryData, attachment.LongFileName) { ContentId = attachment.GetPropertyString(Mapi.MapiPropertyTag.PR_ATTACH_CONTENT_ID_W) });
            message.Headers.AddRange(mapi.Headers.Where(h => !message.Headers.Any(m => m.Key == h.Key)));
            return message;
        }

        private static MailMessage FromMime(MimeMessage mime)
        {
            MailMessage message = new MailMessage();
            foreach (Header header in mime.Headers)
                message.Headers.Add_(header.Field, header.Value);
            MailboxAddress from = mime.From.Mailboxes.FirstOrDefault();
            if (from != null)
                message.From = new MailAddress(from.Address, from.Name, true);
            message.To.AddRange(mime.To.Mailboxes.Select(m => new MailAddress(m.Address, m.Name, true)));
            message.CC.AddRange(mime.Cc.Mailboxes.Select(m => new MailAddress(m.Address, m.Name, true)));
            message.Bcc.AddRange(mime.Bcc.Mailboxes.Select(m => new MailAddress(m.Address, m.Name, true)));
            message.ReplyToList.AddRange(mime.ReplyTo.Mailboxes.Select(m => new MailAddress(m.Address, m.Name, true)));
            message.Subject = mime.Subject;
            if (mime.Headers.Contains(HeaderId.Date))
                message.Date = mime.Date.LocalDateTime;
            message.MessageId = mime.MessageId;
            message.Priority = mime.Importance == MessageImportance.High ? MailPriority.High : mime.Importance == MessageImportance.Low ? MailPriority.Low : MailPriority.Normal;
            message.Body = mime.TextBody;
            message.HtmlBody = mime.HtmlBody;
            message.IsBodyHtml = mime.HtmlBody != null;
            foreach (MimeEntity entity in mime.BodyParts)
            {
                MimePart part = entity as MimePart;
                if (part == null || (part is TextPart && !part.IsAttachment && !part.ContentType.IsMimeType("text", "calendar")))
                    continue;
                byte[] data;
                using (MemoryStream content = new MemoryStream())
                {
                    part.Content.DecodeTo(content);
                    data = content.ToArray();
                }
                if (part.ContentType.IsMimeType("text", "calendar") && !part.IsAttachment)
                    message.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(((TextPart)part).Text, null, "text/calendar"));
                else if (!part.IsAttachment && part.ContentId != null)
                    message.LinkedResources.Add(new LinkedResource(data, part.FileName ?? part.ContentId) { ContentId = part.ContentId });
                else
                    message.Attachments.Add(new Attachment(data, part.FileName ?? "attachment") { ContentId = part.ContentId });
            }
            return message;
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
            // Reply-To addresses are never written in this stub, unlike Aspose.Email, which saves
            // ReplyToList as the Reply-To header.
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
            foreach (LinkedResource resource in LinkedResources)
                builder.LinkedResources.Add(resource.ContentType.Name, resource.Data).ContentId = resource.ContentId;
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
