/*
 * Drives the PST writer as the application loads it, through WriterManager and the PAW.dll
 * factory, then reopens the output with PersonalStorage to check it. Tests cover where each item
 * kind lands, splitting into numbered files at a size limit, a writer created over an existing
 * file, per-item success and failure events, and properties copied from the item. Each test calls
 * Release before reading the PST back. Each test instance works in its own temp folder, which
 * Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using TORTEZA.WriterManager;
using Xunit;

namespace PelteNor.Tests.Writer
{
    public class ASPOSEWriterTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh GUID-named folder;
        /// it also serves as the writer's temp storage.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pst" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            // Removes every PST part and temp file the test wrote.
            Directory.Delete(this.folder, true);
        }

        /// <summary>
        /// The writer as ExportProgress gets it: through WriterManager, the Writer XML's dll and factory, and CreateWriterParams.
        /// </summary>
        private IWriter NewWriter(string pst, long sizeLimit, Mode mode = Mode.MODE_NORMAL)
        {
            // Unicode PST with a byte size limit; the mode is MODE_NORMAL unless a test passes
            // CREATE.
            CreateWriterParams writerParams = new CreateWriterParams { objMode = mode, p_strPath = pst, objWriterSubTypes = WriterSubTypes.UNICODE, SizeLimit = sizeLimit };
            // Loads PSTWriterFactory from PAW.dll and hands it the params in an object array.
            return (IWriter)new WriterManager().GetWriter("PAW.dll", "PSTWriterFactory", new object[] { writerParams });
        }

        private static Folder NewFolder(string path, FolderType type)
        {
            // The path is both the ID's folder part and m_folderPath; the assertions expect a
            // backslash path such as Box\Contacts to appear as Contacts nested under Box.
            return new Folder(new FolderID("reader", "mailbox", path), "mailbox", "0", path) { m_folderPath = path, m_FolderType = type };
        }

        private bool Add(IWriter writer, Folder target, GenericMessageItem item)
        {
            // Temp files the writer produces go into the test folder, so Dispose cleans them up.
            return writer.AddItem(target, new CreateParams { objGenericMsgItem = item, TempStorageFolderPath = this.folder });
        }

        private static Mail NewMail(int number)
        {
            // Mails differ only in number and subject. The twelve 307-character bodies alone total
            // 3684 characters, above the 3000-byte limit used by the split tests.
            return new Mail
            {
                m_objMailID = new MailID("reader", "mailbox", "Inbox", number.ToString()),
                Subject = "Mail " + number, SenderEmailAddress = "alice@aol.com", To = "bob@example.com",
                HTMLBody = "<p>" + new string('x', 300) + "</p>", SentOn = new DateTime(2004, 2, 3, 11, 22, 33)
            };
        }

        private static FolderInfo Find(FolderInfo parent, string name)
        {
            // Depth-first search: a direct child with that name wins; otherwise each subfolder is
            // searched in turn and the first hit is returned. The result is null when nothing
            // matches, which relies on GetSubFolder giving null for a missing name.
            return parent.GetSubFolder(name) ?? parent.GetSubFolders().Select(f => Find(f, name)).FirstOrDefault(f => f != null);
        }

        [Fact]
        public void EachItemKindLandsInItsFolder()
        {
            string pst = Path.Combine(this.folder, "items.pst");
            // A limit of 5,000,000,000 bytes keeps everything in one file.
            IWriter writer = NewWriter(pst, 5000000000);
            Folder contacts = NewFolder("Box\\Contacts", FolderType.Contact);
            // Only Contacts is added explicitly; the other folders go straight to AddItem, and the
            // assertions expect them to be created anyway.
            Assert.True(writer.AddFolder(contacts));

            // A distribution list with one SMTP member, written to the same Contacts folder as the
            // contact.
            DistListItem team = new DistListItem { m_objIPMClassType = IPMClassType.DistributionList, DLName = "Team" };
            team.Members.Add(new DistListEntry { Name = "Bob", EmailID = "bob@example.com", Type = "SMTP" });
            Assert.True(Add(writer, contacts, new ContactItem { m_objIPMClassType = IPMClassType.Contact, FullName = "Carol Jones", FirstName = "Carol", LastName = "Jones", Email1Address = "carol@example.com" }));
            Assert.True(Add(writer, contacts, team));
            Assert.True(Add(writer, NewFolder("Box\\Calendar", FolderType.Appointment), new AppointmentItem
            {
                m_objIPMClassType = IPMClassType.Appointment, Subject = "Review", Location = "Room 1", Body = "Agenda",
                Start = new DateTime(2005, 3, 4, 9, 0, 0), End = new DateTime(2005, 3, 4, 10, 0, 0), Appointment_ID = new MailID("reader", "mailbox", "Calendar", "1")
            }));
            Assert.True(Add(writer, NewFolder("Box\\Tasks", FolderType.Task), new TaskItem { m_objIPMClassType = IPMClassType.Task, Subject = "File taxes", StartDate = new DateTime(2005, 1, 1), DueDate = new DateTime(2005, 4, 15) }));
            Assert.True(Add(writer, NewFolder("Box\\Notes", FolderType.Note), new NoteItem { m_objIPMClassType = IPMClassType.stickynote, Subject = "Milk", Body = "Buy milk", Color = 3 }));
            Assert.True(Add(writer, NewFolder("Box\\Journal", FolderType.Journel), new JournalItem { m_objIPMClassType = IPMClassType.Journal, Subject = "Call", Body = "Called Bob", Start = new DateTime(2005, 2, 1, 10, 0, 0), End = new DateTime(2005, 2, 1, 10, 30, 0), Duration = 30 }));
            // Release finishes the file, and only then is it opened with PersonalStorage.
            writer.Release();

            PersonalStorage storage = PersonalStorage.FromFile(pst);
            FolderInfo box = Find(storage.RootFolder, "Box");
            // Maps each Box subfolder's name to "MessageClass:Subject" strings in content order;
            // ToDictionary throws if two subfolders share a name.
            Dictionary<string, string[]> contents = box.GetSubFolders().ToDictionary(f => f.DisplayName, f => f.GetContents().Select(m => m.MessageClass + ":" + m.Subject).ToArray());
            Assert.Equal(new[] { "IPM.Contact:Carol Jones", "IPM.DistList:Team" }, contents["Contacts"]);
            Assert.Equal(new[] { "IPM.Appointment:Review" }, contents["Calendar"]);
            Assert.Equal(new[] { "IPM.Task:File taxes" }, contents["Tasks"]);
            Assert.Equal(new[] { "IPM.StickyNote:Milk" }, contents["Notes"]);
            // Journal items come back with message class IPM.Activity.
            Assert.Equal(new[] { "IPM.Activity:Call" }, contents["Journal"]);
            // The Contacts folder's container class follows its FolderType.Contact.
            Assert.Equal("IPF.Contact", box.GetSubFolder("Contacts").ContainerClass);
        }

        [Fact]
        public void PstSplitsAtTheSizeLimitAndReleaseEndsTheFile()
        {
            string pst = Path.Combine(this.folder, "mails.pst");
            // A 3000-byte limit forces the twelve mails to spread over several files.
            IWriter writer = NewWriter(pst, 3000);
            Folder inbox = NewFolder("Inbox", FolderType.Mail);
            for (int number = 1; number <= 12; number++)
                Assert.True(Add(writer, inbox, NewMail(number)));
            writer.Release();

            List<string> subjects = new List<string>();
            string part = pst;
            // Walks mails.pst, then mails (1).pst, mails (2).pst and so on, stopping at the first
            // missing file; each part must have its own Inbox with 1 to 11 mails.
            for (int count = 1; File.Exists(part); count++)
            {
                FolderInfo written = PersonalStorage.FromFile(part).RootFolder.GetSubFolder("Inbox");
                Assert.InRange(written.ContentCount, 1, 11);
                subjects.AddRange(written.GetContents().Select(m => m.Subject));
                part = Path.Combine(this.folder, "mails (" + count + ").pst");
            }
            Assert.True(File.Exists(Path.Combine(this.folder, "mails (1).pst")));
            // The joined subjects must be Mail 1 to Mail 12 in order, so no mail is lost,
            // duplicated or reordered across parts.
            Assert.Equal(Enumerable.Range(1, 12).Select(n => "Mail " + n), subjects);
        }

        [Fact]
        public void WriterCreatedOverAnExistingFileSplitsItsOwnFile()
        {
            string pst = Path.Combine(this.folder, "box.pst");
            // An empty Unicode PST is created first, so the CREATE-mode writer starts on a file
            // that already exists.
            PersonalStorage.Create(pst, FileFormatVersion.Unicode).Dispose();
            IWriter writer = NewWriter(pst, 3000, Mode.CREATE);
            Folder inbox = NewFolder("Inbox", FolderType.Mail);
            for (int number = 1; number <= 12; number++)
                Assert.True(Add(writer, inbox, NewMail(number)));
            writer.Release();

            // The original file is left with no folders, and the mails land in numbered parts, at
            // least up to box (2).pst.
            Assert.Empty(PersonalStorage.FromFile(pst).RootFolder.GetSubFolders());
            Assert.True(File.Exists(Path.Combine(this.folder, "box (2).pst")));
        }

        [Fact]
        public void EachItemOfAFolderIsReportedAndAReleasedWriterLeavesTheOthersWorking()
        {
            // Cast to the concrete PSTWriter to reach AddFolderItems and the export events.
            PSTWriter.PSTWriter writer = (PSTWriter.PSTWriter)NewWriter(Path.Combine(this.folder, "one.pst"), 5000000000);
            IWriter other = NewWriter(Path.Combine(this.folder, "two.pst"), 5000000000);
            Folder inbox = NewFolder("Inbox", FolderType.Mail);
            int written = 0, failed = 0;
            writer.OnExportSuccess += info => written++;
            writer.OnExportFailure += info => failed++;

            // The mail raises OnExportSuccess once and the null entry raises OnExportFailure once.
            writer.AddFolderItems(inbox, new GenericMessageItem[] { NewMail(1), null });
            Assert.Equal(1, written);
            Assert.Equal(1, failed);

            // Releasing one writer must leave another instance working. two.pst still accepts a
            // mail, and a mail pointing at a nonexistent EML file is rejected with false.
            writer.Release();
            Assert.True(Add(other, inbox, NewMail(2)));
            Assert.False(Add(other, inbox, new Mail { m_objMailID = new MailID("reader", "mailbox", "Inbox", "3"), m_strEMLFilePath = Path.Combine(this.folder, "gone.eml") }));
            other.Release();
        }

        [Fact]
        public void MailPropertiesFollowTheItem()
        {
            string pst = Path.Combine(this.folder, "props.pst");
            IWriter writer = NewWriter(pst, 5000000000);
            Folder inbox = NewFolder("Inbox", FolderType.Mail);
            Mail unread = NewMail(1);
            unread.UnRead = true;
            unread.CreationTime = new DateTime(2004, 2, 3, 11, 0, 0, DateTimeKind.Utc);
            Assert.True(Add(writer, inbox, unread));
            // Two EML-backed mails that differ only in the Reply-To header.
            string replied = Path.Combine(this.folder, "replied.eml"), plain = Path.Combine(this.folder, "plain.eml");
            File.WriteAllText(replied, "From: alice@aol.com\r\nTo: bob@example.com\r\nReply-To: carol@example.com\r\nSubject: Replied\r\n\r\nBody\r\n");
            File.WriteAllText(plain, "From: alice@aol.com\r\nTo: bob@example.com\r\nSubject: Plain\r\n\r\nBody\r\n");
            Assert.True(Add(writer, inbox, new Mail { m_objMailID = new MailID("reader", "mailbox", "Inbox", "2"), m_strEMLFilePath = replied }));
            Assert.True(Add(writer, inbox, new Mail { m_objMailID = new MailID("reader", "mailbox", "Inbox", "3"), m_strEMLFilePath = plain }));
            writer.Release();

            // Fields are read in content order, which matches the order the mails were added.
            List<Dictionary<string, string>> fields = PersonalStorage.FromFile(pst).RootFolder.GetSubFolder("Inbox").GetContents().Select(m => m.Fields).ToList();
            // The unread mail must not carry MSGFLAG_UNSENT.
            Assert.False(((MapiMessageFlags)Enum.Parse(typeof(MapiMessageFlags), fields[0]["Flags"])).HasFlag(MapiMessageFlags.MSGFLAG_UNSENT));
            // 0x30070040 is the MAPI creation time; its Base64 value decodes to an 8-byte FILETIME
            // equal to the item's UTC CreationTime.
            Assert.Equal(unread.CreationTime.ToFileTimeUtc(), BitConverter.ToInt64(Convert.FromBase64String(fields[0]["Property.0x30070040"]), 0));
            // Property 0x8530001F must be absent on the mail built from fields.
            Assert.False(fields[0].ContainsKey("Property.0x8530001F"));
            // 0x1042001F is present only for the EML that has a Reply-To header.
            Assert.True(fields[1].ContainsKey("Property.0x1042001F"));
            Assert.False(fields[2].ContainsKey("Property.0x1042001F"));
        }
    }
}
