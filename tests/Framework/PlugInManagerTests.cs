/*
 * Checks that ReaderManager and WriterManager load a factory by assembly file and type name and
 * return what that factory creates, using recording doubles from this test assembly. Each factory
 * takes the first element of the argument array: the reader copies the source path and the writer
 * keeps the whole parameter object. That lets the tests see what the managers handed through. Each
 * failure to get a reader or writer ends in null, not an exception.
 */
using System;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.ReaderManager;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.WriterManager;
using Xunit;

namespace PelteNor.Tests.Framework
{
    public class RecordingReaderFactory : IReaderFactory
    {
        public IReader2 CreateReader(object[] p_objArgs)
        {
            // Only the first argument is read, as a CreateParam; further elements, such as the key
            // string in the test, are ignored.
            return new RecordingReader { m_strSrcFilePath = ((CreateParam)p_objArgs[0]).m_strSourcePath };
        }
    }

    public class ThrowingWriterFactory : IWriterFactory
    {
        public IWriter CreateWriter(object[] p_objArgs)
        {
            throw new InvalidOperationException("refused");
        }
    }

    public class RecordingWriterFactory : IWriterFactory
    {
        public IWriter CreateWriter(object[] p_objArgs)
        {
            // Keeps the very instance passed, so Assert.Same can show the manager hands the
            // caller's object through unchanged.
            return new RecordingWriter { Params = (CreateWriterParams)p_objArgs[0] };
        }
    }

    public class RecordingWriter : IWriter
    {
        public CreateWriterParams Params;
        public event ExportDriveFull OnExportDriveFull;
        public bool DiskFullContinue { get; set; }
        public bool AddFolder(Folder p_objFolder) { return true; }
        public bool AddItem(Folder p_objFolder, CreateParams p_objCreateParams) { return true; }
        public void Release() { }
    }

    /// <summary>
    /// Every member is a no-op or returns a fixed value, and no event is ever raised; the class
    /// only has to be created and carry the source path.
    /// </summary>
    public class RecordingReader : IReader2
    {
        public event FolderItemsCompletion eFolderItemsCompletion;
        public event AttachmentFound eGetAttachment;
        public event FolderFound eGetFolder;
        public event MailFound eGetMail;
        public event MailboxFound eGetMailbox;
        public event UpdatePercentage eGetPercentage;
        public event CalendarFound eventCalendarFound;
        public event ContactFound eventContactFound;
        public event DistributionListFound eventDistListFound;
        public event JournalFound eventJournalFound;
        public event NoteFound eventNoteFound;
        public event TaskFound eventTaskFound;
        public Guid m_ReaderGuid { get; set; }
        public string m_strDestFolderPath { get; set; }
        public string m_strSrcFilePath { get; set; }
        public bool Scan(ScanParams p_objScanParams) { return true; }
        public uint GetFolderItems(FolderID p_objFolderID) { return 0; }
        public uint GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderID) { return 0; }
        public Mail GetMail(GetParams p_objGetParams, MailID p_objMailID) { return null; }
        public bool StopProcess() { return true; }
        public void Reset() { }
    }

    public class PlugInManagerTests
    {
        [Fact]
        public void ManagersCreateThroughTheFactoryOfAnAssemblyInTheProgramFolder()
        {
            IReader2 reader = (IReader2)new ReaderManager().GetReader("PelteNor.Tests.dll", "PelteNor.Tests.Framework.RecordingReaderFactory",
                new object[] { new CreateParam { m_strSourcePath = "a.pfc" }, "key" });
            Assert.Equal("a.pfc", reader.m_strSrcFilePath);

            CreateWriterParams writerParams = new CreateWriterParams { p_strPath = "out.pst" };
            // The writer factory is named without its namespace, and the manager still finds it.
            RecordingWriter writer = Assert.IsType<RecordingWriter>(new WriterManager().GetWriter("PelteNor.Tests.dll", "RecordingWriterFactory", new object[] { writerParams }));
            Assert.Same(writerParams, writer.Params);
        }

        [Fact]
        public void ManagersGiveNullForWhatCannotBeHad()
        {
            object[] args = { new CreateWriterParams() };
            // Four ways to fail, one per line: a missing assembly, a missing type, a factory that
            // throws, and a writer factory asked for a reader.
            Assert.Null(new ReaderManager().GetReader("NoSuchReader.dll", "RecordingReaderFactory", args));
            Assert.Null(new WriterManager().GetWriter("PelteNor.Tests.dll", "NoSuchFactory", args));
            Assert.Null(new WriterManager().GetWriter("PelteNor.Tests.dll", "ThrowingWriterFactory", args));
            Assert.Null(new ReaderManager().GetReader("PelteNor.Tests.dll", "RecordingWriterFactory", args));
        }
    }
}
