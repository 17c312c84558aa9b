// Stand-in for Aspose.Email (commercial, not available here): the PST part that the product calls.
// Its container is the stand-in's own plain format, not a real PST: an append-only log written through on each call
// (so the file exists at once and grows with what is added) and replayed by PersonalStorage.FromFile.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion
    {
        /// <summary>
        /// Only Unicode exists in this stub; Aspose.Email's FileFormatVersion also has Ansi.
        /// </summary>
        Unicode
    }

    public enum StandardIpmFolder
    {
        Inbox, Outbox, SentItems, DeletedItems, Drafts, Contacts, Appointments, Tasks, Notes, Journal
    }

    /// <summary>
    /// A message as the folder lists it.
    /// </summary>
    public class MessageInfo
    {
        public string Subject { get; internal set; }
        public string MessageClass { get; internal set; }
        public string EntryIdString { get; internal set; }
        internal Dictionary<string, string> Fields;
    }

    public class MessageStore
    {
        private readonly PersonalStorage m_storage;

        internal MessageStore(PersonalStorage storage)
        {
            m_storage = storage;
        }

        public void ChangeDisplayName(string displayName)
        {
            m_storage.Append(Record.StoreName, w => w.Write(displayName));
        }
    }

    internal enum Record : byte
    {
        StoreName = 1,
        FolderAdd = 2,
        FolderClass = 3,
        MessageAdd = 4
    }

    public class PersonalStorage : IDisposable
    {
        private const string Magic = "ASPOSE.EMAIL STAND-IN PST 1";
        private readonly string m_path;
        private int m_nextFolderId;

        public FolderInfo RootFolder { get; private set; }
        public MessageStore Store { get; private set; }

        private PersonalStorage(string path)
        {
            m_path = path;
            Store = new MessageStore(this);
        }

        /// <summary>
        /// Creates the file with its root folder.
        /// </summary>
        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            // The version argument is ignored in this stub, unlike Aspose.Email, where it chooses
            // between an ANSI and a Unicode PST.
            PersonalStorage storage = new PersonalStorage(path);
            using (BinaryWriter writer = new BinaryWriter(File.Create(path), Encoding.UTF8))
                writer.Write(Magic);
            storage.RootFolder = storage.NewFolder(null, "Top of Personal Folders", "IPF.Note");
            return storage;
        }

        /// <summary>
        /// Opens a file written by Create, with every folder and message added to it.
        /// </summary>
        public static PersonalStorage FromFile(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException("PST file not found", path);
            PersonalStorage storage = new PersonalStorage(path);
            Dictionary<int, FolderInfo> folders = new Dictionary<int, FolderInfo>();
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path), Encoding.UTF8))
            {
                if (reader.ReadString() != Magic)
                    throw new InvalidDataException("Not a PST file of the stand-in: " + path);
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    Record kind = (Record)reader.ReadByte();
                    // A display name set through Store.ChangeDisplayName is read past and dropped
                    // when the file is opened in this stub, whereas Aspose.Email keeps it as the
                    // store's display name.
                    if (kind == Record.StoreName)
                        reader.ReadString();
                    else if (kind == Record.FolderAdd)
                    {
                        int id = reader.ReadInt32(), parent = reader.ReadInt32();
                        FolderInfo folder = new FolderInfo(storage, id, reader.ReadString(), reader.ReadString());
                        folders.Add(id, folder);
                        if (parent < 0)
                            storage.RootFolder = folder;
                        else
                            folders[parent].m_subFolders.Add(folder);
                        storage.m_nextFolderId = Math.Max(storage.m_nextFolderId, id + 1);
                    }
                    else if (kind == Record.FolderClass)
                        folders[reader.ReadInt32()].m_containerClass = reader.ReadString();
                    else if (kind == Record.MessageAdd)
                    {
                        FolderInfo folder = folders[reader.ReadInt32()];
                        string entryId = reader.ReadString();
                        Dictionary<string, string> fields = new Dictionary<string, string>();
                        for (int count = reader.ReadInt32(); count > 0; count--)
                            fields[reader.ReadString()] = reader.ReadString();
                        folder.m_messages.Add(NewInfo(entryId, fields));
                    }
                }
            }
            return storage;
        }

        internal static MessageInfo NewInfo(string entryId, Dictionary<string, string> fields)
        {
            string subject, messageClass;
            fields.TryGetValue("Subject", out subject);
            fields.TryGetValue("MessageClass", out messageClass);
            return new MessageInfo { EntryIdString = entryId, Subject = subject, MessageClass = messageClass, Fields = fields };
        }

        /// <summary>
        /// The message as it was added.
        /// </summary>
        public MapiMessage ExtractMessage(MessageInfo messageInfo)
        {
            return MapiMessage.FromFields(messageInfo.Fields);
        }

        internal void Append(Record kind, Action<BinaryWriter> write)
        {
            using (BinaryWriter writer = new BinaryWriter(new FileStream(m_path, FileMode.Append, FileAccess.Write), Encoding.UTF8))
            {
                writer.Write((byte)kind);
                write(writer);
            }
        }

        internal FolderInfo NewFolder(FolderInfo parent, string name, string containerClass)
        {
            FolderInfo folder = new FolderInfo(this, m_nextFolderId++, name, containerClass);
            Append(Record.FolderAdd, w => { w.Write(folder.m_id); w.Write(parent == null ? -1 : parent.m_id); w.Write(name); w.Write(containerClass); });
            if (parent != null)
                parent.m_subFolders.Add(folder);
            return folder;
        }

        /// <summary>
        /// Adds a standard folder under the root; refused when one of that name exists.
        /// </summary>
        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder defaultFolder)
        {
            string containerClass = defaultFolder == StandardIpmFolder.Contacts ? "IPF.Contact" :
                defaultFolder == StandardIpmFolder.Appointments ? "IPF.Appointment" :
                defaultFolder == StandardIpmFolder.Tasks ? "IPF.Task" :
                defaultFolder == StandardIpmFolder.Notes ? "IPF.StickyNote" :
                defaultFolder == StandardIpmFolder.Journal ? "IPF.Journal" : "IPF.Note";
            return RootFolder.AddSubFolder(name, containerClass);
        }

        /// <summary>
        /// Empty in this stub, as each write opens and closes the file by itself; Aspose.Email's
        /// PersonalStorage releases its open file here.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class FolderInfoCollection : List<FolderInfo>
    {
    }

    public class MessageInfoCollection : List<MessageInfo>
    {
    }

    public class FolderInfo
    {
        private readonly PersonalStorage m_storage;
        internal readonly int m_id;
        internal string m_containerClass;
        internal readonly List<FolderInfo> m_subFolders = new List<FolderInfo>();
        internal readonly List<MessageInfo> m_messages = new List<MessageInfo>();

        internal FolderInfo(PersonalStorage storage, int id, string displayName, string containerClass)
        {
            m_storage = storage;
            m_id = id;
            DisplayName = displayName;
            m_containerClass = containerClass;
        }

        public string DisplayName { get; private set; }
        public string ContainerClass { get { return m_containerClass; } }
        public int ContentCount { get { return m_messages.Count; } }

        public FolderInfo AddSubFolder(string name)
        {
            return AddSubFolder(name, null);
        }

        /// <summary>
        /// Adds a folder; without a class it takes this folder's. Refused for an empty name or one that exists (any case).
        /// </summary>
        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            if (GetSubFolder(name) != null)
                throw new InvalidOperationException("A folder named \"" + name + "\" already exists.");
            return m_storage.NewFolder(this, name, string.IsNullOrEmpty(containerClass) ? m_containerClass : containerClass);
        }

        public FolderInfo GetSubFolder(string name)
        {
            return m_subFolders.FirstOrDefault(f => string.Equals(f.DisplayName, name, StringComparison.OrdinalIgnoreCase));
        }

        public FolderInfoCollection GetSubFolders()
        {
            FolderInfoCollection folders = new FolderInfoCollection();
            folders.AddRange(m_subFolders);
            return folders;
        }

        public MessageInfoCollection GetContents()
        {
            MessageInfoCollection messages = new MessageInfoCollection();
            messages.AddRange(m_messages);
            return messages;
        }

        public void ChangeContainerClass(string containerClass)
        {
            m_storage.Append(Record.FolderClass, w => { w.Write(m_id); w.Write(containerClass ?? string.Empty); });
            m_containerClass = containerClass;
        }

        public string AddMessage(MapiMessage message)
        {
            return AddMapiMessageItem(message);
        }

        /// <summary>
        /// Stores a snapshot of the item; returns its entry id.
        /// </summary>
        public string AddMapiMessageItem(IMapiMessageItem item)
        {
            Dictionary<string, string> fields = ((MapiMessageItemBase)item).Snapshot();
            string entryId = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            m_storage.Append(Record.MessageAdd, w =>
            {
                w.Write(m_id);
                w.Write(entryId);
                w.Write(fields.Count);
                foreach (KeyValuePair<string, string> field in fields)
                {
                    w.Write(field.Key);
                    w.Write(field.Value);
                }
            });
            m_messages.Add(PersonalStorage.NewInfo(entryId, fields));
            return entryId;
        }
    }
}
