/*
 * Tests MailManipulator's conversions of Mail objects to EML and MSG files, and its mapping of
 * those files back into Mail objects. Also covered are a hand-written multipart EML with an inline
 * image and an attached message, an attachment that cannot be saved, and RTF-to-HTML conversion.
 * NewMail builds one sample mail, and AssertSameMail checks the fields that must survive a write
 * and read-back. Each instance works in its own temporary folder, deleted by Dispose. Several
 * tests check that, after mapping, the folder holds only the file they wrote, so no working files
 * are left behind.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using TORTEZA.MailExaminerCommon;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace PelteNor.Tests.MessagingHelper
{
    public class MailManipulatorTests : IDisposable
    {
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mm" + Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// A fixed local time, compared exactly after each round trip.
        /// </summary>
        private static readonly DateTime SentOn = new DateTime(2004, 2, 3, 11, 22, 33, DateTimeKind.Local);

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        /// <summary>
        /// A mail with two semicolon-separated To recipients, one CC, an HTML body and one small
        /// attachment.
        /// </summary>
        private static Mail NewMail()
        {
            Mail mail = new Mail();
            mail.m_objMailID = new MailID("reader", "mailbox", "2", "8");
            mail.Subject = "Quarterly report";
            mail.SenderEmailAddress = "alice@aol.com";
            mail.SenderName = "Alice";
            mail.To = "bob@example.com;carol@example.com";
            mail.CC = "dave@example.com";
            mail.SentOn = SentOn;
            mail.InternetMessageID = "q1@example.com";
            mail.HTMLBody = "<html><body><p>See the report</p></body></html>";
            mail.Attachments = new ArrayList { new TORTEZA.SysMessagingItems.Attachment { FileName = "report.txt", AsArray = Encoding.ASCII.GetBytes("numbers") } };
            return mail;
        }

        /// <summary>
        /// Recipient fields are checked by containment, so separators and display names written by
        /// the converters may differ from NewMail's input.
        /// </summary>
        private static void AssertSameMail(Mail mail)
        {
            Assert.Equal("Quarterly report", mail.Subject);
            Assert.Equal("alice@aol.com", mail.SenderEmailAddress);
            Assert.Contains("bob@example.com", mail.To);
            Assert.Contains("carol@example.com", mail.To);
            Assert.Contains("dave@example.com", mail.CC);
            Assert.Equal(SentOn, mail.SentOn);
            Assert.Contains("See the report", mail.HTMLBody);
            TORTEZA.SysMessagingItems.Attachment attachment = Assert.Single(mail.Attachments.Cast<TORTEZA.SysMessagingItems.Attachment>());
            Assert.Equal("report.txt", attachment.FileName);
            Assert.Equal("numbers", Encoding.ASCII.GetString(attachment.AsArray));
        }

        [Fact]
        public void MailWrittenToEmlReadsBack()
        {
            string eml = Path.Combine(this.folder, "mail.eml");
            Mail mail = NewMail();
            // The test folder is passed as the working folder. The check below requires it to end
            // up holding only the EML.
            Assert.True(new MailManipulator().convertEmailItemToEml(ref mail, eml, this.folder));

            MailManipulator reader = new MailManipulator();
            // The reading manipulator's mail gets its own ID before mapping.
            reader.m_objMail.m_objMailID = new MailID("reader", "mailbox", "2", "9");
            Assert.True(reader.MailHeaderPropertiesMapping(eml, "Inbox", this.folder, null));
            AssertSameMail(reader.m_objMail);
            Assert.Equal("q1@example.com", reader.m_objMail.InternetMessageID);
            Assert.Equal(IPMClassType.TYPE_MAIL, reader.m_objMail.m_objIPMClassType);
            Assert.Equal(new[] { "mail.eml" }, Directory.GetFiles(this.folder).Select(Path.GetFileName));

            // Recipients named "last, first" are separated by semicolons.
            mail = NewMail();
            // Display names containing commas must still come out as two separate addresses. The
            // expected header quotes each name and joins the addresses with a comma.
            mail.To = "Doe, Bob <bob@example.com>; Roe, Carol <carol@example.com>";
            Assert.True(new MailManipulator().convertEmailItemToEml(ref mail, eml, this.folder));
            Assert.Contains("To: \"Doe, Bob\" <bob@example.com>, \"Roe, Carol\" <carol@example.com>", File.ReadAllText(eml));

            // A file that can't be loaded is no success.
            File.WriteAllText(eml, string.Empty);
            // The same reader is reused, and an empty file makes mapping return false.
            Assert.False(reader.MailHeaderPropertiesMapping(eml, "Inbox", this.folder, null));
        }

        [Fact]
        public void MailWrittenToMsgReadsBack()
        {
            string msg = Path.Combine(this.folder, "mail.msg");
            Mail mail = NewMail();
            Assert.True(new MailManipulator().convertEmailItemToMsg(ref mail, msg, this.folder));

            Mail read = new Mail();
            read.m_objMailID = new MailID("reader", "mailbox", "2", "9");
            // The MSG mapping fills the Mail passed by ref instead of the manipulator's own
            // m_objMail.
            Assert.True(new MailManipulator().MailHeaderPropertyMapping_MSG(msg, "Inbox", this.folder, new AttachFilterOptions(), ref read));
            AssertSameMail(read);
            // SenderName is checked only on this path; the EML test leaves it out.
            Assert.Equal("Alice", read.SenderName);
            Assert.Equal(new[] { "mail.msg" }, Directory.GetFiles(this.folder).Select(Path.GetFileName));

            // A long path that can't be copied is no success.
            string missing = Path.Combine(this.folder, new string('d', 200), new string('m', 60) + ".msg");
            Assert.False(new MailManipulator().MailHeaderPropertyMapping_MSG(missing, "Inbox", this.folder, new AttachFilterOptions(), ref read));

            // A mail with an RTF body that doesn't become HTML keeps its text.
            mail = NewMail();
            mail.HTMLBody = null;
            // The RTF body holds a picture group, with no HTML body set. Only containment of the
            // plain text in Body is required afterwards.
            mail.RTFBody = @"{\rtf1 {\pict\wmetafile8 zz} Only the RTF body}";
            Assert.True(new MailManipulator().convertEmailItemToMsg(ref mail, msg, this.folder));
            read = new Mail();
            read.m_objMailID = new MailID("reader", "mailbox", "2", "9");
            Assert.True(new MailManipulator().MailHeaderPropertyMapping_MSG(msg, "Inbox", this.folder, new AttachFilterOptions(), ref read));
            Assert.Contains("Only the RTF body", read.Body);
        }

        [Fact]
        public void EmlWithInlineImageAndEmbeddedMailMapsIntoMail()
        {
            string eml = Path.Combine(this.folder, "in.eml");
            // The file is written in ISO-8859-1, so \xe9 is stored as a single byte. The mixed
            // part holds a related part (HTML that refers to cid:pic1, plus the GIF with that
            // Content-ID) and an attached message/rfc822 mail.
            File.WriteAllText(eml,
                "From: Bob <bob@example.com>\r\nTo: alice@aol.com\r\nSubject: Fwd: lunch\r\nDate: Fri, 04 Mar 2005 09:05:07 +0000\r\n" +
                "Message-ID: <f1@example.com>\r\nX-Priority: 1\r\nX-Mailer: AOL 9.0\r\nMIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"b1\"\r\n\r\n" +
                "--b1\r\nContent-Type: multipart/related; boundary=\"b2\"\r\n\r\n" +
                "--b2\r\nContent-Type: text/html; charset=iso-8859-1\r\n\r\n<p>Caf\xe9 <img src=\"cid:pic1\"></p>\r\n" +
                "--b2\r\nContent-Type: image/gif\r\nContent-ID: <pic1>\r\nContent-Disposition: inline; filename=\"pic.gif\"\r\nContent-Transfer-Encoding: base64\r\n\r\nR0lGODlh\r\n--b2--\r\n" +
                "--b1\r\nContent-Type: message/rfc822\r\nContent-Disposition: attachment; filename=\"lunch.eml\"\r\n\r\n" +
                "From: carol@example.com\r\nTo: bob@example.com\r\nSubject: lunch\r\nDate: Thu, 03 Mar 2005 12:00:00 +0000\r\n\r\nNoon?\r\n--b1--\r\n",
                Encoding.GetEncoding("iso-8859-1"));

            MailManipulator manipulator = new MailManipulator();
            manipulator.m_objMail.m_objMailID = new MailID("reader", "mailbox", "2", "5");
            int raised = 0;
            // Counts the attachments reported through the callback. The assertion below expects
            // two: the inline picture and the embedded mail.
            manipulator.m_attachmentMapped = attachment => raised++;
            manipulator.MailHeaderPropertiesMapping(eml, "Inbox", this.folder, null);

            Mail mail = manipulator.m_objMail;
            Assert.Equal("Fwd: lunch", mail.Subject);
            Assert.Equal("Bob", mail.SenderName);
            // X-Priority 1 is expected to map to Importance 2.
            Assert.Equal(2, mail.Importance);
            Assert.Equal("AOL 9.0", mail.XMailer);
            // 28591 is the Windows code page number for ISO-8859-1, taken from the HTML part's
            // charset.
            Assert.Equal(28591, mail.InternetCodepage);
            Assert.Contains("Café", mail.HTMLBody);
            // The header time is at +0000, so the expected value is that UTC instant in local
            // time.
            Assert.Equal(new DateTime(2005, 3, 4, 9, 5, 7, DateTimeKind.Utc).ToLocalTime(), mail.SentOn);
            Assert.Equal(2, raised);
            // The inline picture is the one attachment not flagged as embedded. It is hidden, and
            // its Content-ID is stored without angle brackets.
            TORTEZA.SysMessagingItems.Attachment inline = mail.Attachments.Cast<TORTEZA.SysMessagingItems.Attachment>().Single(a => !a.IsEmbeded);
            Assert.True(inline.Hidden);
            Assert.Equal("pic1", inline.ContentID);
            // The base64 content is decoded into AsArray, whose first four bytes are checked.
            Assert.Equal("GIF8", Encoding.ASCII.GetString(inline.AsArray, 0, 4));
            TORTEZA.SysMessagingItems.Attachment embedded = mail.Attachments.Cast<TORTEZA.SysMessagingItems.Attachment>().Single(a => a.IsEmbeded);
            // The message/rfc822 part becomes a full Mail on the attachment, with its own subject
            // and plain body.
            Mail lunch = Assert.IsType<Mail>(embedded.EmbeddedMessage);
            Assert.Equal("lunch", lunch.Subject);
            Assert.Contains("Noon?", lunch.Body);
            Assert.Equal(new[] { "in.eml" }, Directory.GetFiles(this.folder).Select(Path.GetFileName));
        }

        [Fact]
        public void EmlAttachmentThatCannotBeSavedLeavesTheOthers()
        {
            string eml = Path.Combine(this.folder, "two.eml");
            // The first attachment has a 304-character file name (300 letters plus ".txt"), the
            // second a short one.
            File.WriteAllText(eml,
                "From: bob@example.com\r\nTo: alice@aol.com\r\nSubject: files\r\nMIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"b1\"\r\n\r\n" +
                "--b1\r\nContent-Type: text/plain\r\n\r\nTwo files\r\n" +
                "--b1\r\nContent-Type: text/plain\r\nContent-Disposition: attachment; filename=\"" + new string('n', 300) + ".txt\"\r\n\r\nlong\r\n" +
                "--b1\r\nContent-Type: text/plain\r\nContent-Disposition: attachment; filename=\"short.txt\"\r\n\r\nshort\r\n--b1--\r\n");

            MailManipulator manipulator = new MailManipulator();
            manipulator.m_objMail.m_objMailID = new MailID("reader", "mailbox", "2", "6");
            // Mapping still succeeds when one attachment cannot be saved.
            Assert.True(manipulator.MailHeaderPropertiesMapping(eml, "Inbox", this.folder, null));

            // Both attachments stay on the mail, and the later one keeps its content.
            Assert.Equal(2, manipulator.m_objMail.Attachments.Count);
            TORTEZA.SysMessagingItems.Attachment saved = manipulator.m_objMail.Attachments.Cast<TORTEZA.SysMessagingItems.Attachment>().Last();
            Assert.Equal("short", Encoding.ASCII.GetString(saved.AsArray).Trim());
        }

        [Fact]
        public void RtfBecomesHtml()
        {
            // \'e9 in code page 1252 must come out as é, and the \b group as a strong element.
            string html = new MailManipulator().convertRTF_To_HTML(@"{\rtf1\ansi\ansicpg1252{\fonttbl{\f0 Arial;}}\f0 Caf\'e9 {\b bold} text\par}");
            Assert.Contains("Café", html);
            Assert.Contains("<strong>bold</strong>", html);
            // Input that is not RTF gives an empty string.
            Assert.Equal(string.Empty, new MailManipulator().convertRTF_To_HTML("plain text, not RTF"));
        }
    }
}
