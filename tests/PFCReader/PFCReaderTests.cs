/*
 * Tests the PFC reader loaded the way the application loads readers: through ReaderManager, by dll
 * and factory class name. It runs on files produced by PfcFile.Write. Scan reports the mailbox and
 * folders through events. GetFolderItems then reports each mail of a folder, whole, through
 * eGetMail, and GetMail fetches a single index entry by number. The events are subscribed before
 * Scan, so every raised object lands in the test's lists in the order raised. Each instance uses a
 * temporary folder as both source location and destination, deleted by Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.ReaderManager;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace PelteNor.Tests.PFCReader
{
    public class PFCReaderTests : IDisposable
    {
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pfc" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        /// <summary>
        /// Loads the reader as ExportProgress does: by the dll and factory class of the Reader XML.
        /// </summary>
        private IReader2 Load(string pfc)
        {
            // The source is the PFC file, and the destination is the test folder.
            CreateParam createParam = new CreateParam { m_strSourcePath = pfc, m_strDestinationPath = this.folder };
            // The factory receives the create parameters and PfcFile.ReaderKey.
            return (IReader2)new ReaderManager().GetReader("PFCReader.dll", "PFCFactoryClass", new object[] { createParam, PfcFile.ReaderKey });
        }

        private static ScanParams NewScanParams()
        {
            // A complete scan in read mode, with default item checks and get parameters.
            return new ScanParams(ScanType.TYPE_COMPLETE_SCAN, 1, Mode.MODE_READ, new CheckItemType(), new GetParams());
        }

        [Fact]
        public void ScanRaisesFoldersAndGetFolderItemsRaisesWholeMails()
        {
            string pfc = Path.Combine(this.folder, "box.pfc");
            PfcFile.Write(pfc);
            IReader2 reader = this.Load(pfc);
            List<Mailbox> mailboxes = new List<Mailbox>();
            List<Folder> folders = new List<Folder>();
            List<Mail> mails = new List<Mail>();
            reader.eGetMailbox += m => mailboxes.Add((Mailbox)m);
            reader.eGetFolder += f => folders.Add((Folder)f);
            reader.eGetMail += m => mails.Add((Mail)m);

            Assert.True(reader.Scan(NewScanParams()));
            Assert.Equal("My PFC", Assert.Single(mailboxes).m_strMailboxName);
            // The mailbox root comes first as a folder of its own. Its path is just the mailbox
            // name, while subfolders get the PFC path plus a backslash, the folder name and a
            // trailing backslash.
            Assert.Equal(new[] { "My PFC", "Inbox", "Sent" }, folders.Select(f => f.m_strFolderName));
            Assert.Equal(new[] { "My PFC", pfc + "\\Inbox\\", pfc + "\\Sent\\" }, folders.Select(f => f.m_folderPath));

            // folders[1] is Inbox, whose ID the mails below carry as "2".
            reader.GetFolderItems(new GetParams(), folders[1].m_objFolderID);
            Assert.Equal(new[] { "Hello A", "Hello B" }, mails.Select(m => m.Subject));
            Mail a = mails[0];
            Assert.Equal("alice@aol.com", a.SenderEmailAddress);
            // To is joined with commas and no spaces.
            Assert.Equal("bob@example.com,carol@example.com", a.To);
            Assert.Equal("cc@example.com", a.CC);
            Assert.Equal(new DateTime(2003, 1, 2, 10, 20, 30), a.ReceivedDateTime);
            // The received time is compared as stored, while the sent time, written with a −5 hour
            // offset, is expected converted to local time.
            Assert.Equal(new DateTimeOffset(2003, 1, 1, 10, 0, 0, TimeSpan.FromHours(-5)).LocalDateTime, a.SentOn);
            Assert.Equal("<html><body>Body A</body></html>", a.HTMLBody);
            Assert.Contains("a1@example.com", a.InternetMessageID);
            Assert.Equal(IPMClassType.TYPE_MAIL, a.m_objIPMClassType);
            Assert.Equal("2", a.m_objMailID.m_objFolderID.m_strFolderID);

            Mail b = mails[1];
            Assert.Equal(new DateTime(2004, 2, 3, 23, 22, 33), b.ReceivedDateTime);
            // The HTML keeps the image reference with a CID: prefix, and the matching attachment
            // is hidden with that path as its Content-ID.
            Assert.Contains("CID:images/pic.gif", b.HTMLBody);
            Assert.Equal("report.txt", b.Attachments.Cast<TORTEZA.SysMessagingItems.Attachment>().First().FileName);
            TORTEZA.SysMessagingItems.Attachment picture = b.Attachments.Cast<TORTEZA.SysMessagingItems.Attachment>().Single(x => x.Hidden);
            Assert.Equal("pic.gif", picture.FileName);
            Assert.Equal("images/pic.gif", picture.ContentID);
            Assert.Equal(PfcFile.PictureData, picture.AsArray);

            // The reader is stopped and reset before another folder is read, and the collected
            // mails are cleared.
            reader.StopProcess();
            reader.Reset();
            mails.Clear();
            reader.GetFolderItems(new GetParams(), folders[2].m_objFolderID);
            Mail c = Assert.Single(mails);
            Assert.Equal("Hello C", c.Subject);
            // The long body must come back whole, unchanged.
            Assert.Equal(PfcFile.LongBody, c.HTMLBody);
        }

        [Fact]
        public void GetMailReadsAnIndexEntryPast32767()
        {
            string pfc = Path.Combine(this.folder, "big.pfc");
            // 16400 extra Inbox mails push the index past 32767, the largest signed 16-bit value.
            PfcFile.Write(pfc, extraInboxMails: 16400);
            IReader2 reader = this.Load(pfc);
            List<Mail> mails = new List<Mail>();
            reader.eGetMail += m => mails.Add((Mail)m);
            Assert.True(reader.Scan(NewScanParams()));

            // 3 folders, then a node and a record for each of the 16403 mails: the last record is entry 32809.
            Mail last = reader.GetMail(new GetParams { EnumMode = TORTEZA.MailExaminerCommon.Mode.MODE_READ }, new MailID("r", "m", "2", "32809"));
            // Extra mails are numbered from 0, so the last of 16400 is 16399.
            Assert.Equal("Extra 16399", last.Subject);
        }

        [Fact]
        public void ScanRefusesAFileWithoutThePfcSignature()
        {
            string pfc = Path.Combine(this.folder, "other.pfc");
            PfcFile.Write(pfc);
            byte[] bytes = File.ReadAllBytes(pfc);
            // Only the first byte is replaced. Scan must then return false instead of raising
            // folders.
            bytes[0] = (byte)'X';
            File.WriteAllBytes(pfc, bytes);
            Assert.False(this.Load(pfc).Scan(NewScanParams()));
        }
    }
}
