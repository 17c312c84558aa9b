namespace PrinoVex.Recovery.PfcFileReader
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Globalization;
    using System.IO.Compression;
    using System.Text;
    using System.Data;
    using TORTEZA.Reader;
    using TORTEZA.SysMessagingItems;
    using TORTEZA.MailExaminerCommon;
    using TORTEZA.Reader.Reader2;
    using log4net;
    using log4net.Config;
    using TORTEZA.SysReader2Helper;
    using TORTEZA.MessagingHelper;

    partial class PFCReader : IReader2
    {
        #region Structure

        /// <summary>
        /// Item data structure
        /// </summary>
        internal struct ItemNode
        {
            /// <summary>
            /// Filled in readFolders in on-disk order. Data, Next, Previous, Parent and Child are
            /// positions in m_indexTblOffsetList, not byte offsets.
            /// </summary>
            public int MagicPattern;
            public short ItemType;
            public short MailItemType;
            public short FolderStatus;
            public string FolderName;
            public int Icon_Id;
            public int MailStatus;
            public int Data;
            public int Next;
            public int Previous;
            public int Parent;
            /// <summary>
            /// Set only on the copy passed to raiseFolderFoundEvent. ItemNode is a struct, so the
            /// dictionary entry keeps null.
            /// </summary>
            public string FolderPath;
            /// <summary>
            /// Null when Parent is 0, which marks a top-level node.
            /// </summary>
            public FolderID ParentFolderId;
            public int Child;
        }

        #endregion

        #region Initializing variables

        /// <summary>
        /// Backing field for m_ReaderGuid.
        /// </summary>
        internal Guid m_Guid;

        internal string m_FolderPath;

        internal string m_SrcFilePath;

        internal static ILog m_ObjLog = LogManager.GetLogger("PFC Reader");

        protected bool m_blRest;

        /// <summary>
        /// Set by StopProcess and cleared by Reset. Every long loop checks it and stops early, so
        /// results stay partial.
        /// </summary>
        internal bool m_blStProcess;

        /// <summary>
        /// The three-argument constructor sets this to the reader GUID string, not a full path. It
        /// is handed to MailManipulator as its temporary folder.
        /// </summary>
        internal string m_strTempFolderPath = null;

        /// <summary>
        /// When true, raiseEmailFoundEvent writes an .eml file before raising eGetMail. The
        /// filtered ProcessFolderItems sets it on each call. The unfiltered overload keeps whatever
        /// value was last set.
        /// </summary>
        internal bool blIscreateEml = false;

        /// <summary>
        /// Opened in Scan and kept open. getBuffer and GetMail read from it, so Scan must run
        /// first.
        /// </summary>
        internal FileStream m_objFS = null;

        /// <summary>
        /// Wraps m_objFS, so seeking either one moves the same position.
        /// </summary>
        internal BinaryReader m_objBReader = null;

        internal long m_FileLength = 0;

        /// <summary>
        /// Entry 0 holds the value read as endItemOffset, and items start at entry 1. The list
        /// position is the item id used as the key in m_DicFolder and m_DictMail, and as
        /// ItemNode.Data, Parent and Child.
        /// </summary>
        internal List<long> m_indexTblOffsetList = new List<long>();

        /// <summary>
        /// Folder objects keyed by the folder id string, which is the index as a decimal number.
        /// Hashtable.Add throws on a repeated key; raiseFolderFoundEvent catches and logs it.
        /// </summary>
        internal Hashtable m_pfcFolders = new Hashtable();

        /// <summary>
        /// Records whose Icon_Id is 0.
        /// </summary>
        internal Dictionary<int, ItemNode> m_DicFolder = new Dictionary<int, ItemNode>();

        /// <summary>
        /// Records whose Icon_Id is non-zero. An index appears in only one of the two dictionaries.
        /// </summary>
        internal Dictionary<int, ItemNode> m_DictMail = new Dictionary<int, ItemNode>();

        /// <summary>
        /// Mail nodes grouped by their Parent index.
        /// </summary>
        internal Dictionary<int, List<ItemNode>> m_DictMapFolderIdToMail = new Dictionary<int, List<ItemNode>>();

        /// <summary>
        /// Merged embedded-attachment bytes, one array per chunk id. ProcessAttachments pairs entry
        /// i with embedded name i and clears the list after each mail.
        /// </summary>
        internal List<byte[]> attlistBytes = new List<byte[]>();

        /// <summary>
        /// A folder can be reached from the outer loop of generateFolderPath and again through a
        /// parent's Child. This list stops the outer loop from raising it twice.
        /// </summary>
        internal List<int> m_lstRaisedFolders = new List<int>();

        /// <summary>
        /// Name of the first record read. It becomes the mailbox name, and its hash becomes the
        /// mailbox id.
        /// </summary>
        internal string m_StrFileName = null;

        internal string m_strReaderID = null;

        /// <summary>
        /// Holds the string form of m_StrFileName.GetHashCode(). string.GetHashCode values are not
        /// guaranteed to match across processes or runtime versions, so the id is only meaningful
        /// for this reader instance.
        /// </summary>
        internal string m_strMailBoxID = null;

        internal string m_strMailBoxName = null;

        internal int MailBoxnamecnt = 0;

        /// <summary>
        /// Index of the top-level folder (Parent 0). raiseChildFolderFoundEvent stops walking
        /// upward when it reaches this index.
        /// </summary>
        internal int m_MailboxId = 0;

        #endregion Initializing variables

        #region Events

        /// <summary>
        /// Raised synchronously on the calling thread. A null event is skipped.
        /// </summary>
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

        #endregion

        #region Constructors

        /// <summary>
        /// Will call constructor for InitialiseObject
        /// </summary>
        /// <param name="p_strkey">key for object</param>
        public PFCReader(string p_strkey)
            : base()
        {
            // A null or empty key throws ArgumentNullException. Any other string except the exact
            // GUID text below throws a plain Exception. The comparison is ordinal and
            // case-sensitive.
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }

            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey))
            {
                throw new Exception();
            }

            // Loads the log4net configuration from the application configuration file.
            XmlConfigurator.Configure();
        }

        /// <summary>
        /// Will call constructor for InitialiseObject
        /// </summary>
        /// <param name="p_strkey">key for object</param>
        public PFCReader(string p_strkey, string p_strFilePath, string p_tempStoragePath) : base()
        {
            // Same key rules as the one-argument constructor.
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }

            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey))
            {
                throw new Exception();
            }

            XmlConfigurator.Configure();

            // A new GUID per instance, so reader id and temp folder value differ between readers.
            this.m_ReaderGuid = Guid.NewGuid();
            this.m_strSrcFilePath = p_strFilePath;
            this.m_strDestFolderPath = p_tempStoragePath;
            // Convert.ToString on a Guid gives the 36-character hyphenated form without braces.
            // The same text is used as both the reader id and the temp folder value.
            this.m_strTempFolderPath = this.m_strReaderID = Convert.ToString(this.m_ReaderGuid);

        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// To get and set the m_Guid used as a reference once reader object is created
        /// </summary>
        public Guid m_ReaderGuid
        {
            get
            {
                return m_Guid;
            }
            set
            {
                m_Guid = value;
            }
        }

        /// <summary>
        /// To get and set the folder path of output files
        /// </summary>
        public string m_strDestFolderPath
        {
            get
            {
                return m_FolderPath;
            }
            set
            {
                m_FolderPath = value;
            }
        }

        /// <summary>
        /// To get and set the file path which need to be read
        /// </summary>
        public string m_strSrcFilePath
        {
            get
            {
                return m_SrcFilePath;
            }
            set
            {
                m_SrcFilePath = value;
            }
        }

        #endregion

        #region MailBox\Folder\Mail Operations

        /// <summary>
        /// Scan MailBox Data
        /// </summary>
        /// <param name="p_objParam">Scan Param</param>
        /// <returns>bool</returns>
        public bool Scan(ScanParams p_objParam)
        {
            // Reads the header and collects item offsets. It splits records into folders and
            // mails, then raises the mailbox and folder events. Returns false on a signature
            // mismatch or on any exception, which is logged.
            long folderCount = 0;
            long startFolderOffset = 0;
            long endFolderOffset = 0;
            long endItemOffset = 0;
            // Expected 8-byte little-endian value at offset 0. Any other value returns false
            // without reading further.
            long pstSignature = 3472329520932736833;
            // Expected first Int32 of the index header. When it differs, no records are read, yet
            // Scan still runs the steps below and returns true with empty results.
            long folderPart = 86866;
            bool boolValue = false;
            try
            {
                // FileShare.Read lets others read the file but not write it while this reader
                // holds it open.
                m_objFS = new FileStream(this.m_strSrcFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                m_objBReader = new BinaryReader(m_objFS);
                m_FileLength = m_objFS.Length;
                // BinaryReader reads little-endian.
                long signature = m_objBReader.ReadInt64();
                if (signature == pstSignature)
                {
                    // Offset 16 holds an Int32 giving the position of the index header.
                    // folderCount is reused to carry that position.
                    m_objBReader.BaseStream.Seek(16, SeekOrigin.Begin);
                    folderCount = m_objBReader.ReadInt32();
                    m_objBReader.BaseStream.Seek(folderCount, SeekOrigin.Begin);
                    long headerPacketSize = m_objBReader.ReadInt32();
                    if (headerPacketSize == folderPart)
                    {
                        // Length in bytes of the index region, counted from continuePosition.
                        endFolderOffset = m_objBReader.ReadInt32();
                        // Example: continuePosition 1000 and endFolderOffset 40 end the loop once
                        // the reader sits at 1040. The loop starts at 1012 and moves in 4-byte
                        // steps. endFolderOffset must therefore be a multiple of 4 and at least
                        // 12; otherwise reading runs to end of file and throws.
                        long continuePosition = m_objBReader.BaseStream.Position;
                        startFolderOffset = m_objBReader.ReadInt32();
                        endItemOffset = m_objBReader.ReadInt32();
                        // Entry 0 is endItemOffset. readFolders starts at entry 1, so this entry
                        // is not parsed as a record.
                        m_indexTblOffsetList.Add(endItemOffset);
                        folderCount = m_objBReader.ReadInt32();
                        while (m_objBReader.BaseStream.Position != continuePosition + endFolderOffset)
                        {
                            // Stopping here leaves a partial index that readFolders still
                            // processes.
                            if (this.m_blStProcess)
                            {
                                break;
                            }

                            m_indexTblOffsetList.Add(folderCount);
                            folderCount = m_objBReader.ReadInt32();
                        }

                        this.readFolders(m_objBReader, m_indexTblOffsetList);
                    }

                    //Map MailItems to Folders
                    this.mapMailItemToFolder();

                    // Must follow readFolders, because the mailbox id and name come from
                    // m_StrFileName, which the first record sets.
                    this.raiseMailboxFoundEvent();

                    // Must follow raiseMailboxFoundEvent: top-level folders take m_strMailBoxID as
                    // their parent id, and each Folder's FolderID is built from it.
                    this.generateFolderPath();
                    boolValue = true;
                }
                else
                {
                    boolValue = false;
                }
            }
            catch (Exception ex)
            {
                // Any read past end of file also lands here, so Scan returns false.
                boolValue = false;
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }

            return boolValue;
        }

        /// <summary>
        /// Map Mail Items to Folder Id
        /// </summary>
        private void mapMailItemToFolder()
        {
            ItemNode dataNode;
            List<ItemNode> lstMailItems = null;
            try
            {
                // Groups mails under their Parent index so ProcessFolderItems can look them up by
                // folder id. List order follows m_DictMail enumeration.
                foreach (KeyValuePair<int, ItemNode> pair in m_DictMail)
                {
                    int key = pair.Key;
                    dataNode = pair.Value;

                    if (this.m_blStProcess)
                    {
                        break;
                    }

                    // A Parent value that is not a folder index still gets its own list under that
                    // key.
                    if (m_DictMapFolderIdToMail.TryGetValue(dataNode.Parent, out lstMailItems))
                    {
                        lstMailItems.Add(dataNode);
                    }
                    else
                    {
                        lstMailItems = new List<ItemNode>();
                        lstMailItems.Add(dataNode);
                        m_DictMapFolderIdToMail.Add(dataNode.Parent, lstMailItems);
                    }
                }
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Raise MailBoxFound Results
        /// </summary>
        private void raiseMailboxFoundEvent()
        {
            try
            {
                // Throws NullReferenceException when no record was read and m_StrFileName is null.
                // The exception is caught below, no mailbox event is raised, and m_strMailBoxID
                // stays null.
                this.m_strMailBoxID = Convert.ToString(this.m_StrFileName.GetHashCode());
                this.m_strMailBoxName = m_StrFileName;
                MailboxID objMailboxID = new MailboxID(this.m_strReaderID, this.m_strMailBoxID);
                Mailbox objMailBox = new Mailbox(objMailboxID, this.m_strMailBoxName);
                if (null != this.eGetMailbox)
                {
                   this.eGetMailbox(objMailBox);
                }
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Generate folder path
        /// </summary>
        private void generateFolderPath()
        {
            ItemNode tempNode;
            string parentFolderID = null;

            try
            {
                // Top-level folders are raised here with their own name as path. Every other
                // folder goes through raiseChildFolderFoundEvent, which also recurses into Child.
                foreach (KeyValuePair<int, ItemNode> pair in m_DicFolder)
                {
                    int key = pair.Key;
                    tempNode = pair.Value;

                    if (this.m_blStProcess)
                    {
                        break;
                    }

                    // Skips folders already raised through a parent's Child recursion.
                    if (!m_lstRaisedFolders.Contains(key))
                    {
                        if (tempNode.Parent == 0)
                        {
                            // Top-level folders sit directly under the mailbox.
                            parentFolderID = this.m_strMailBoxID;
                            // With more than one top-level folder, the last one enumerated becomes
                            // m_MailboxId.
                            this.m_MailboxId = key;
                            tempNode.FolderPath = tempNode.FolderName;
                            // The if has no braces, so only the next statement depends on it. A
                            // top-level name containing a backslash is not raised and stays out of
                            // m_lstRaisedFolders.
                            if (!tempNode.FolderPath.Contains("\\"))

                                this.raiseFolderFoundEvent(tempNode, key, parentFolderID);
                        }
                        else
                        {
                            this.raiseChildFolderFoundEvent(key);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Raise Child folder
        /// </summary>
        /// <param name="p_ItemId">item id</param>
        private void raiseChildFolderFoundEvent(int p_ItemId)
        {
            // Builds a path by following Parent links up to m_MailboxId, raises the folder, then
            // recurses into Child. Example: folder 7 named C under folder 4 named B under
            // top-level folder 2 gets the path "<source path>\B\C\".
            ItemNode tempNode, ancestorNode;
            string parentFolderID = null;
            string parentID = null;
            int iAncestorId = p_ItemId;

            try
            {
                string parentFolderPath = null;
                if (m_DicFolder.ContainsKey(p_ItemId))
                {
                    // An index that is not a folder returns without raising. A Child index that
                    // points at a mail also ends here.
                    m_DicFolder.TryGetValue(p_ItemId, out tempNode);
                    ancestorNode = tempNode;
                }
                else
                    return;

                // The FolderID built in readFolders carries the Parent index as a decimal string.
                if (tempNode.ParentFolderId == null)
                    parentFolderID = m_strMailBoxID;
                else
                    parentFolderID = tempNode.ParentFolderId.m_strFolderID;
                string foldPath = null;
                int parent = 0;

                while (m_MailboxId != iAncestorId)
                {
                    // Tests the node fetched on the previous pass, before the next lookup.
                    if (ancestorNode.ParentFolderId == null)
                    {
                        break;
                    }

                    m_DicFolder.TryGetValue(iAncestorId, out ancestorNode);
                    parentID = ancestorNode.ParentFolderId.m_strFolderID;
                    string pathFolder = this.getFolderPath(ancestorNode.Parent);
                    // Converts the parent id string back into the index form used as the
                    // m_DicFolder key.
                    iAncestorId = Convert.ToInt32(parentID);
                    parent = iAncestorId;
                    // Names are prepended, so the walk builds the path from the top down and
                    // leaves a trailing backslash.
                    foldPath = (ancestorNode.FolderName + ("\\")) + foldPath;
                }


                // The source file path takes the place of the top-level folder's name.
                foldPath = this.m_strSrcFilePath + ("\\") + foldPath;

                tempNode.FolderPath = foldPath;
                this.raiseFolderFoundEvent(tempNode, p_ItemId, parentFolderID);

                // Only Child is followed; Next is not. Siblings are still reached by the
                // generateFolderPath loop. If the child was already raised, Hashtable.Add in
                // raiseFolderFoundEvent throws and is logged, so eGetFolder does not fire twice.
                if (tempNode.Child > 0)
                    this.raiseChildFolderFoundEvent(tempNode.Child);
                else
                    return;

            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// to get folder name based on the Parent folder id
        /// </summary>
        /// <param name="f_ParentFolderId">Parent Folder id</param>
        /// <returns>string</returns>
        private string getFolderPath(int f_ParentFolderId)
        {
            // Returns null for an id that is not a folder, because TryGetValue leaves a default
            // struct.
            string folderPath = null;
            try
            {
                ItemNode tmpItemNode;
                this.m_DicFolder.TryGetValue(f_ParentFolderId, out tmpItemNode);
                folderPath = tmpItemNode.FolderName;
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }

            return folderPath;
        }

        /// <summary>
        /// Raise Folder Found Results
        /// </summary>
        /// <param name="f_tempNode">temp node</param>
        /// <param name="f_itemKey">item key</param>
        /// <param name="p_prntFolderId">parent folder id</param>
        private void raiseFolderFoundEvent(ItemNode f_tempNode, int f_itemKey, string p_prntFolderId)
        {
            Folder objFolder = null;

            try
            {
                // Marked as raised before anything can throw, so generateFolderPath does not retry
                // a failed raise.
                m_lstRaisedFolders.Add(f_itemKey);

                // The index as a decimal string. getFolderObject and ProcessFolderItems expect
                // exactly this form.
                string folderId = Convert.ToString(f_itemKey);
                objFolder = new Folder(new FolderID(this.m_strReaderID, this.m_strMailBoxID, folderId), this.m_strMailBoxName, p_prntFolderId, f_tempNode.FolderName);

                objFolder.m_folderPath = f_tempNode.FolderPath;
                // A repeated id throws here. The exception is caught and logged, and eGetFolder is
                // not raised.
                this.m_pfcFolders.Add(folderId, objFolder);
                if (this.eGetFolder != null)
                {
                    this.eGetFolder(objFolder);
                }
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Read all folders block
        /// </summary>
        /// <param name="p_BnryRdr">Binary Reader</param>
        /// <param name="p_indexTblOffsetList">index table offset list</param>
        private void readFolders(BinaryReader p_BnryRdr, List<long> p_indexTblOffsetList)
        {
            // Visits every index entry from 1 onward. Entries without the expected marker are
            // skipped silently. Icon_Id 0 marks a folder; any other value marks a mail.
            int magicPattern = 0;
            int Item_size = 0;
            ItemNode dataNode;
            StringBuilder folderNameBuilder = null;
            int letter = 0;
            try
            {
                for (int count = 1; count < p_indexTblOffsetList.Count; count++)
                {
                    long Offset = p_indexTblOffsetList[count];

                    if (this.m_blStProcess)
                    {
                        break;
                    }

                    p_BnryRdr.BaseStream.Seek(Offset, SeekOrigin.Begin);

                    magicPattern = p_BnryRdr.ReadInt32(); //Magic Number

                    // The marker is compared as a little-endian Int32.
                    if (0x5352 == magicPattern)
                    {
                        dataNode = new ItemNode();
                        folderNameBuilder = new StringBuilder();
                        Item_size = p_BnryRdr.ReadInt32(); // Item size
                        // Fixed layout after the marker and size: Int16 type, Int16 type, Int16
                        // status, Int32 icon id, Int32 pattern and Int32 status. The
                        // zero-terminated name then starts at record offset 26.
                        dataNode.MailItemType = p_BnryRdr.ReadInt16(); // Item Type

                        dataNode.ItemType = p_BnryRdr.ReadInt16();

                        dataNode.FolderStatus = p_BnryRdr.ReadInt16();

                        dataNode.Icon_Id = p_BnryRdr.ReadInt32(); //icon id

                        dataNode.MagicPattern = p_BnryRdr.ReadInt32(); //magic patten
                        dataNode.MailStatus = p_BnryRdr.ReadInt32(); // Mail status

                        letter = p_BnryRdr.ReadByte();

                        // Each byte becomes one character (code point 0 to 255), so multi-byte
                        // UTF-8 names come out as separate characters. A missing terminator reads
                        // to end of file. The exception that follows ends the whole loop and is
                        // logged.
                        for (; letter != 0x00; letter = p_BnryRdr.ReadByte())
                        {
                            if (this.m_blStProcess)
                            {
                                break;
                            }

                            folderNameBuilder.Append(char.ConvertFromUtf32(letter));
                        }

                        dataNode.FolderName = folderNameBuilder.ToString();
                        // Link fields always start at record offset 114, whatever the name length.
                        // The name area spans offsets 26 to 113, which is 88 bytes including the
                        // terminator.
                        p_BnryRdr.BaseStream.Position = Offset + 114;

                        // The first record read names the mailbox.
                        if (string.IsNullOrEmpty(this.m_StrFileName))
                            this.m_StrFileName = dataNode.FolderName;

                        // Five consecutive Int32 index positions at record offsets 114 to 133.
                        dataNode.Data = p_BnryRdr.ReadInt32(); // Dataoffsetindex
                        dataNode.Next = p_BnryRdr.ReadInt32(); // nexteOffsetindex
                        dataNode.Previous = p_BnryRdr.ReadInt32(); // previousOffsetindex
                        dataNode.Parent = p_BnryRdr.ReadInt32(); // parentOffsetindex
                        dataNode.Child = p_BnryRdr.ReadInt32(); // childOffsetindex

                        // Parent 0 leaves ParentFolderId null, which later code treats as top
                        // level. m_strMailBoxID is still null at this point.
                        if (dataNode.Parent > 0)
                            dataNode.ParentFolderId = new FolderID(this.m_strReaderID, this.m_strMailBoxID, Convert.ToString(dataNode.Parent));

                        // Both dictionaries are keyed by the index position. A repeated key throws
                        // ArgumentException, which stops the loop.
                        if (dataNode.Icon_Id == 0)
                            m_DicFolder.Add(count, dataNode);
                        else
                            m_DictMail.Add(count, dataNode);

                        if (p_BnryRdr.BaseStream.Position == m_FileLength && count == p_indexTblOffsetList.Count)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
            finally
            {
                
            }
        }

        /// <summary>
        /// To read all the mail(s) in mailbox when Folder ID is provided
        /// </summary>
        /// <param name="p_objFolderIds">folder IDs</param>
        /// <returns>number of items processed</returns>
        public uint GetFolderItems(FolderID p_objFolderIds)
        {
            // Returns the number of mails ProcessMail reported as handled. ProcessFolderItems logs
            // its own errors, so the completion event still fires with the count reached so far.
            uint p_itemSuccessCount = 0;
            try
            {
                this.ProcessFolderItems(p_objFolderIds, out p_itemSuccessCount);

                // Null when this folder was never raised. raiseFolderCompletionEvent then throws
                // on it, logs the error, and raises no completion event.
                Folder fldr = getFolderObject(p_objFolderIds);
                this.raiseFolderCompletionEvent(fldr, p_itemSuccessCount);
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }

            return p_itemSuccessCount;
        }

        /// <summary>
        /// To read all the mail(s) in mailbox when Folder ID is provided
        /// </summary>
        /// <param name="p_objGetParams">filters</param>
        /// <param name="p_objFolderIds">id of folder</param>
        /// <returns>number of items processed</returns>
        public uint GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderIds)
        {
            // Same as the other overload, with GetParams controlling filtering and EML output.
            uint p_itemSuccessCount = 0;
            try
            {
                this.ProcessFolderItems(p_objGetParams, p_objFolderIds, out p_itemSuccessCount);

                Folder fldr = getFolderObject(p_objFolderIds);
                this.raiseFolderCompletionEvent(fldr, p_itemSuccessCount);
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }

            return p_itemSuccessCount;
        }

        /// <summary>
        /// returns folder object
        /// </summary>
        /// <param name="p_objFolderIds">folder id</param>
        /// <returns>folder object</returns>
        private Folder getFolderObject(FolderID p_objFolderIds)
        {
            Folder fldr = null;
            try
            {
                // Hashtable returns null for a missing key rather than throwing.
                fldr = (Folder)this.m_pfcFolders[p_objFolderIds.m_strFolderID];
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }

            return fldr;
        }

        /// <summary>
        /// Will raise the Folder Completion
        /// </summary>
        /// <param name="p_objFolder">folder object</param>
        /// <param name="f_SuccessCnt">total number of items</param>
        private void raiseFolderCompletionEvent(Folder p_objFolder, uint f_SuccessCnt)
        {
            try
            {
                // p_objFolder must not be null; a null folder throws here and is logged.
                if (null != p_objFolder.m_objFolderID && null != this.eFolderItemsCompletion)
                {
                    ClsFolderCompletion objFolderCompletion = new ClsFolderCompletion();

                    objFolderCompletion.m_objFolderID = p_objFolder.m_objFolderID;
                    objFolderCompletion.m_uiFolderItemsCnt = f_SuccessCnt;

                    this.eFolderItemsCompletion(objFolderCompletion);
                }
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// To process the folder items for filtering
        /// </summary>
        /// <param name="p_objGetParams">param details</param>
        /// <param name="p_objFolderIds">folder id</param>
        /// <param name="p_itemSuccessCount">output item count</param>
        private void ProcessFolderItems(GetParams p_objGetParams, FolderID p_objFolderIds, out uint p_itemSuccessCount)
        {
            p_itemSuccessCount = 0;
            byte[] btBlockRead = null;
            MemoryStream mstmBlock = null;
            BinaryReader brBinaryRead = null;
            DataTable dtDataTable = null;
            List<ItemNode> lstMailNode;
            List<string> attName= new List<string>();
            List<string> embeededAtt = new List<string>();

            try
            {
                // Mode is read on every call, so EML output follows the most recent GetParams.
                if (p_objGetParams.EnumMode == Mode.EML)
                {
                    this.blIscreateEml = true;
                }
                else
                    this.blIscreateEml = false;

                // The folder id must be the decimal index form produced by raiseFolderFoundEvent.
                // Anything else throws FormatException; it is logged and the count stays 0.
                int foldID = Convert.ToInt32(p_objFolderIds.m_strFolderID);

                if (m_DictMapFolderIdToMail.TryGetValue(foldID, out lstMailNode))
                {
                    foreach (ItemNode dataNode in lstMailNode)
                    {
                        dtDataTable = new DataTable();// intialize
                        // Data is a position in the index table, not a byte offset.
                        long blockOffset = m_indexTblOffsetList[dataNode.Data];
                        m_objBReader.BaseStream.Position = blockOffset;
                        int magic1 = m_objBReader.ReadInt32(); //Magic1
                        // Records without the marker are skipped and not counted.
                        if (0x5352 == magic1)
                        {
                            // Block size comes from the file. A negative value makes the
                            // allocation throw, which ends the whole folder.
                            int blocksize = m_objBReader.ReadInt32();
                            btBlockRead = new byte[blocksize];// read the block
                            // Reading starts right after the size field, so the block excludes the
                            // 8-byte record header.
                            if (getBuffer(m_objBReader.BaseStream.Position, blocksize, ref btBlockRead))
                            {
                                mstmBlock = new MemoryStream(btBlockRead);// create memory stream
                                brBinaryRead = new BinaryReader(mstmBlock);
                                int magic = brBinaryRead.ReadInt32();
                                // A block that does not open with this second marker is skipped.
                                if (magic == 0x484C4F41)
                                {
                                    // Length of the first node, counted from the block start and
                                    // including the marker and this field.
                                    int rsBlock = brBinaryRead.ReadInt32();
                                    byte[] firstNodeBlock = new byte[rsBlock];
                                    brBinaryRead.BaseStream.Position = brBinaryRead.BaseStream.Position - 8;
                                    Array.Copy(btBlockRead, firstNodeBlock, rsBlock); // first node. 
                                    // Must run before readSubNodeBlock: it adds the single row
                                    // that readSubNodeBlock then fills through Rows[Count - 1].
                                    this.readFirstNodeRSBlock(firstNodeBlock, ref dtDataTable);
                                    // Example: blocksize 500 and rsBlock 120 send bytes 0 to 119
                                    // to readFirstNodeRSBlock and the remaining 380 to
                                    // readSubNodeBlock.
                                    int subNodeBlockSize = btBlockRead.Length - rsBlock;
                                    byte[] subNodeBlock = new byte[subNodeBlockSize];
                                    Array.Copy(btBlockRead, rsBlock, subNodeBlock, 0, subNodeBlockSize); // remaining node block
                                    // The name lists are filled here, then consumed and cleared by
                                    // ProcessAttachments inside ProcessMail.
                                    this.readSubNodeBlock(subNodeBlock, ref dtDataTable, ref attName, ref embeededAtt);//read subnode block
                                    // The running count doubles as the EML file index. The first
                                    // handled mail in folder 12 gets the name "<reader
                                    // id>_12_0.eml".
                                    if (this.ProcessMail(p_objGetParams, ref dtDataTable, dataNode, p_itemSuccessCount, blocksize, ref attName, ref embeededAtt))
                                        p_itemSuccessCount++;

                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
            finally
            {
                if (null != mstmBlock)
                {
                    mstmBlock.Dispose();
                    mstmBlock = null;
                }

                if (null != brBinaryRead)
                {
                    brBinaryRead = null;
                }
            }
        }

        /// <summary>
        /// To process the list of folder items and send item found
        /// </summary>
        /// <param name="p_objFolderIds">list of folder ids</param>
        /// <param name="p_itemSuccessCount">message counter</param>
        private void ProcessFolderItems(FolderID p_objFolderIds, out uint p_itemSuccessCount)
        {
            // Same block parsing as the filtered overload, without filtering or changing EML mode.
            p_itemSuccessCount = 0;
            byte[] btBlockRead = null;
            MemoryStream mstmBlock = null;
            BinaryReader brBinaryRead = null;
            DataTable dtDataTable = null;
            List<ItemNode> lstMailNode;
            List<string> attName = new List<string>();
            List<string> embeededAtt = new List<string>();

            try
            {
                int foldID = Convert.ToInt32(p_objFolderIds.m_strFolderID);
                if (m_DictMapFolderIdToMail.TryGetValue(foldID, out lstMailNode))
                {
                    foreach (ItemNode dataNode in lstMailNode)
                    {
                        dtDataTable = new DataTable();// intialize
                        long blockOffset = m_indexTblOffsetList[dataNode.Data];
                        m_objBReader.BaseStream.Position = blockOffset;
                        int magic1 = m_objBReader.ReadInt32(); //Magic1
                        if (0x5352 == magic1)
                        {
                            int blocksize = m_objBReader.ReadInt32();
                            btBlockRead = new byte[blocksize];// read the block
                            if (getBuffer(m_objBReader.BaseStream.Position, blocksize, ref btBlockRead))
                            {
                                mstmBlock = new MemoryStream(btBlockRead);// create memory stream
                                brBinaryRead = new BinaryReader(mstmBlock);
                                int magic = brBinaryRead.ReadInt32();
                                if (magic == 0x484C4F41)
                                {
                                    int rsBlock = brBinaryRead.ReadInt32();
                                    byte[] firstNodeBlock = new byte[rsBlock];
                                    brBinaryRead.BaseStream.Position = brBinaryRead.BaseStream.Position - 8;
                                    Array.Copy(btBlockRead, firstNodeBlock, rsBlock); // first node. 
                                    this.readFirstNodeRSBlock(firstNodeBlock, ref dtDataTable);
                                    int subNodeBlockSize = btBlockRead.Length - rsBlock;
                                    byte[] subNodeBlock = new byte[subNodeBlockSize];
                                    Array.Copy(btBlockRead, rsBlock, subNodeBlock, 0, subNodeBlockSize); // remaining node block
                                    this.readSubNodeBlock(subNodeBlock, ref dtDataTable, ref attName, ref embeededAtt);//read subnode block
                                    if (this.ProcessMail(ref dtDataTable, dataNode, p_itemSuccessCount, blocksize, ref attName, ref embeededAtt))
                                        p_itemSuccessCount++;
                                    
                                }

                            }
                        }
                        // Cleared after every mail, including skipped ones, so names do not carry
                        // over to the next mail.
                        attName.Clear();
                        embeededAtt.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
            finally
            {
                if (null != mstmBlock)
                {
                    mstmBlock.Dispose();
                    mstmBlock = null;
                }

                if (null != brBinaryRead)
                {
                    brBinaryRead = null;
                }
            }
        }

        /// <summary>
        /// Process Mail
        /// </summary>
        /// <param name="p_getParam">filter params</param>
        /// <param name="f_dtTable">Datatable from Mail block</param>
        /// <param name="p_node">Item Node</param>
        /// <param name="p_msgCount">message counter</param>
        /// <param name="p_ItemSize">size of the mail</param>
        /// <param name="p_attName">attachment names</param>
        /// <param name="p_embeededAtt">embeded attachment names</param>
        /// <returns>bool</returns>
        private bool ProcessMail(GetParams p_getParam, ref DataTable f_dtTable, ItemNode p_node, uint p_msgCount, int p_ItemSize, ref List<string> p_attName, ref List<string> p_embeededAtt)
        {
            // With an email filter, the result is the filter outcome. Otherwise it reports whether
            // raiseEmailFoundEvent succeeded.
            bool boolValue = false;
            bool blfilter = false;
            SysReader2CommanMethods objSysReader2Common = null;
            
            try
            {
                //Create MailObject from DataTable

                Mail objMail = new Mail();
               
                // Runs before ProcessAttachments, which rewrites HTMLBody; this call sets HTMLBody
                // from Packed_Contents.
                this.SysMapEmailProperties(ref objMail, ref f_dtTable);
                this.ProcessAttachments(ref objMail, ref p_attName, ref p_embeededAtt);
                objMail.Size = p_ItemSize;
                // Without a filter object, the mail is always raised.
                if (p_getParam != null && p_getParam.ObjectFilter != null)
                {
                    try
                    {
                        if (p_getParam != null && p_getParam.ObjectFilter != null && p_getParam.ObjectFilter.bIsEmailFilter)
                        {
                            objSysReader2Common = new SysReader2CommanMethods();
                            objSysReader2Common.applyFilter(ref blfilter, p_getParam, objMail, MailItemType.IPM_NOTE);
                            // Re-applies EML mode so the raise below writes a file when the caller
                            // asked for EML.
                            if (p_getParam.EnumMode == Mode.EML)
                            {
                                this.blIscreateEml = true;
                            }

                            if (blfilter)
                            {
                                if (this.raiseEmailFoundEvent(objMail, p_node, p_msgCount))
                                    boolValue = true;
                            }

                            // Returns the filter result, even when raising the event failed.
                            return blfilter;
                        }
                        else
                        {
                            if (this.raiseEmailFoundEvent(objMail, p_node, p_msgCount))
                                boolValue = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_ObjLog.Error(ex.Message);
                        m_ObjLog.Error(ex.StackTrace.ToString());
                    }
                }
                else
                {
                    if (this.raiseEmailFoundEvent(objMail, p_node, p_msgCount))
                        boolValue = true;
                }
            }
            catch (Exception ex)
            {
                boolValue = false;
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
            

            return boolValue;
        }

        /// <summary>
        /// Process Mail
        /// </summary>
        /// <param name="f_dtTable">Datatable from Mail block</param>
        /// <param name="p_node">Item Node</param>
        /// <param name="p_msgCount">message counter</param>
        /// <param name="p_ItemSize">size of the mail</param>
        /// <param name="p_attName">attachment names</param>
        /// <param name="p_embeededAtt">embeded attachment names</param>
        /// <returns>bool</returns>
        private bool ProcessMail(ref DataTable f_dtTable, ItemNode p_node, uint p_msgCount, int p_ItemSize, ref List<string> p_attName, ref List<string> p_embeededAtt)
        {
            // Unfiltered version: maps properties and attachments, then raises the mail.
            bool boolValue = false;
          
            try
            {
                //Create MailObject from DataTable

                Mail objMail = new Mail();

                // Must run before ProcessAttachments, for the same HTMLBody reason as in the
                // filtered overload.
                this.SysMapEmailProperties(ref objMail, ref f_dtTable);
                this.ProcessAttachments(ref objMail, ref p_attName, ref p_embeededAtt);
                objMail.Size = p_ItemSize;
                if (this.raiseEmailFoundEvent(objMail, p_node, p_msgCount))
                    boolValue = true;
            }
            catch (Exception ex)
            {
                boolValue = false;
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
            

            return boolValue;
        }

        /// <summary>
        /// To raise the object found event for Email
        /// </summary>
        /// <param name="sysEmail">Email Object</param>
        /// <param name="p_Node">Item Node</param>
        /// <param name="p_MsgCount">message counter</param>
        /// <returns>returns status</returns>
        private bool raiseEmailFoundEvent(Mail sysEmail, ItemNode p_Node, uint p_MsgCount)
        {
            bool boolValue = false;
            
            try
            {
                // The Parent index is the folder id, and the Data index is the mail id. GetMail
                // converts m_strMailID back into an index into m_indexTblOffsetList.
                sysEmail.m_objMail_ID = new MailID(this.m_strReaderID, this.m_strMailBoxID, p_Node.Parent.ToString(), p_Node.Data.ToString());
                sysEmail.m_objMail_ID.m_objFolderID.m_FolderType = 4;
                // Folder path stays unset when the folder was never raised.
                Folder objFolder = this.getFolderObject(sysEmail.m_objMail_ID.m_objFolderID);
                if (null != objFolder)
                    sysEmail.m_strFolderPath = objFolder.m_folderPath;
                // The EML is written before eGetMail so handlers see m_strEMLFilePath already set.
                if (this.blIscreateEml)
                {
                    this.createEml(sysEmail, p_MsgCount);
                }

                if (null != this.eGetMail)
                {
                    this.eGetMail(sysEmail);
                }

                // True once the event call returns. A failed EML write inside createEml is logged
                // there and does not change this result.
                boolValue = true;
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
            

            return boolValue;
        }

        /// <summary>
        /// create eml file
        /// </summary>
        /// <param name="sysEmail">email object</param>
        /// <param name="p_MsgCount">message counter</param>
        private void createEml(Mail sysEmail, uint p_MsgCount)
        {
            try
            {
                // The file lands directly in the destination folder. A name repeated from an
                // earlier mail targets the same path.
                string emlFileName = this.getGenericEMLName(sysEmail.m_objMailID, p_MsgCount);
                string strEmlFile = Path.Combine(this.m_strDestFolderPath, emlFileName);
                MailManipulator objMailManip = new MailManipulator();
                // On failure the exception is logged and m_strEMLFilePath stays unset.
                objMailManip.convertEmailItemToEml(ref sysEmail, strEmlFile, this.m_strTempFolderPath);
                objMailManip = null;
                sysEmail.m_strEMLFilePath = strEmlFile;
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// To get generic EML file name using Mail ID and Message Index
        /// </summary>
        /// <param name="p_objMailID">Mail ID</param>
        /// <param name="p_iMessageIndex">Message Index</param>
        /// <returns>Formatted EML file name</returns>
        private string getGenericEMLName(MailID p_objMailID, uint p_iMessageIndex)
        {
            // Example: reader id R, folder 12 and index 3 give "R_12_3.eml". A null mail id
            // returns the reader id alone, with no extension.
            StringBuilder emlFileName = new StringBuilder(this.m_strReaderID);
            const string c_strIdentifier = "_";

            try
            {
                if (null != p_objMailID)
                {
                    emlFileName.Append(c_strIdentifier);
                    emlFileName.Append(p_objMailID.m_objFolderID.m_strFolderID);
                    emlFileName.Append(c_strIdentifier);
                    emlFileName.Append(p_iMessageIndex.ToString());
                    emlFileName.Append(".eml");
                }
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace);
            }

            return emlFileName.ToString();
        }

        /// <summary>
        /// To decipher Mail Item Properties and Map it into Mail Object
        /// </summary>
        /// <param name="sysEmail">Email Object</param>
        /// <param name="f_dtTable">DataTable</param>
        private void SysMapEmailProperties(ref Mail sysEmail, ref DataTable f_dtTable)
        {
            DataRow tmpRow;
            Exception exc = null;
            try
            {
                // Every item from this reader is mapped as a plain note.
                sysEmail.m_objIPMClassType = IPMClassType.IPM_NOTE;
                sysEmail.MessageClass = "IPM.Note";
                // Reads only the last row, which readFirstNodeRSBlock added for this mail. An
                // empty table throws and is logged, leaving only the class set on the mail.
                tmpRow = f_dtTable.Rows[f_dtTable.Rows.Count - 1]; //to get the last row
                foreach (DataColumn dc in tmpRow.Table.Columns)
                {
                    try
                    {
                        if (this.m_blStProcess)
                        {
                            break;
                        }

                        // Columns are created on demand, so an absent or empty value leaves the
                        // Mail property untouched.
                        if (tmpRow[dc.ColumnName] == DBNull.Value || tmpRow[dc.ColumnName].ToString() == null ||
                           tmpRow[dc.ColumnName].ToString() == string.Empty)
                        {
                            continue;
                        }

                        switch (dc.ColumnName)
                        {
                            case "From":
                                sysEmail.SenderEmailAddress = tmpRow[dc].ToString();
                                break;

                            case "To":
                                sysEmail.To = tmpRow[dc].ToString();
                                break;

                            case "CC":
                                sysEmail.CC = tmpRow[dc].ToString();
                                break;

                            case "Bcc":
                                sysEmail.BCC = tmpRow[dc].ToString();
                                break;

                            case "Subject":
                                sysEmail.Subject = tmpRow[dc].ToString();
                                break;

                            case "Header_Of_Mail":
                                sysEmail.TransportMessageHeader = tmpRow[dc].ToString();
                                break;

                            case "Packed_Contents":
                                sysEmail.HTMLBody = tmpRow[dc].ToString();
                                break;

                            case "replyTo":
                                sysEmail.ReplyTo = tmpRow[dc].ToString();
                                break;

                            case "Files_Name_Of_Embeeded_Binary_Data":
                                sysEmail.EmbededFileName = tmpRow[dc].ToString();
                                break;

                            // Date columns are typed DateTime, so the cast matches the stored
                            // value.
                            case "Date_Time":
                                sysEmail.ReceivedDateTime = (DateTime)tmpRow[dc];
                                break;

                            case "Sent_Date":
                                sysEmail.SentOn = (DateTime)tmpRow[dc];
                                break;

                            case "Message_Id":
                                sysEmail.InternetMessageID = tmpRow[dc].ToString();
                                break;

                            default:
                                break;
                        }
                    }
                    catch (Exception exc1)
                    {
                        // Failures are kept per column, so one bad value does not stop the rest.
                        exc = exc1;
                    }
                }
            }
            catch (Exception excep)
            {
                exc = excep;
                m_ObjLog.Error(exc.Message);
                m_ObjLog.Error(exc.StackTrace.ToString());
            }
        }

        /// <summary>
        /// To read each subnode block Attachments and other data table
        /// </summary>
        /// <param name="btSubBlock">byte buffer</param>
        /// <param name="f_dtTable">Datatable from Mail block</param>
        /// <param name="p_attName">attachment name</param>
        /// <param name="p_embeededAtt">embeded attachment name</param>
        private void readSubNodeBlock(byte[] btSubBlock, ref DataTable f_dtTable, ref List<string> p_attName, ref List<string> p_embeededAtt)
        {
            // Walks the sub-records after the first node. Each record opens with the start marker,
            // an Int32 size and an Int16 state. Only state-12 records are decoded, by an item id
            // whose width is given by the next byte.
            MemoryStream mstmBlock = null;
            BinaryReader brBinaryRead = null;
            Dictionary<string, List<byte[]>> AttData = new Dictionary<string, List<byte[]>>();
            try
            {
                DataRow tmpRow;
                Exception exc = null;

                try
                {
                    // Writes into the row added by readFirstNodeRSBlock. With no row, this throws
                    // and nothing in the block is read.
                    tmpRow = f_dtTable.Rows[f_dtTable.Rows.Count - 1];// to get the last row
                    mstmBlock = new MemoryStream(btSubBlock);
                    brBinaryRead = new BinaryReader(mstmBlock);

                    while(brBinaryRead.BaseStream.Position < btSubBlock.Length)
                    {

                        if (this.m_blStProcess)
                        {
                            break;
                        }

                        int magic = brBinaryRead.ReadInt32();

                        // An end marker must be followed by the end of the buffer or by another
                        // start marker. Anything else ends the walk.
                        if (magic == 0x464C4F41) //End Of subnode data
                        {
                            magic = 0;
                            if (btSubBlock.Length == brBinaryRead.BaseStream.Position)
                            {
                                break;
                            }

                                magic = brBinaryRead.ReadInt32();
                                if (!(magic == 0x484C4F41))
                                {
                                    break;
                                }
                            
                        }

                        // A value that is neither marker is passed over. The next Int32 is read,
                        // so scanning moves in 4-byte steps until a marker lines up.
                        if (magic == 0x484C4F41)
                        {
                            
                            int subNodeBlock_Size = brBinaryRead.ReadInt32();
                            short stateitem = brBinaryRead.ReadInt16();

                            short idWidth = 0;
                            int itemId = 0;
                            short ignoreVal = 0;
                            short item = 0;
                            int size = 0;
                            string itemContent = null;
                            MemoryStream embededFile = null;
                            DeflateStream decompressEmbededFile = null;
                            byte[] btItemContent = null;
                   
                            // Records with any other state read nothing further. The walk resumes
                            // at the next Int32, inside that record's payload.
                            if (stateitem == 12)
                            {
                                // Width 1 reads a byte, width 2 or 3 reads an Int16, and width 4
                                // reads an Int32. Any other width leaves itemId at 0, so the
                                // record is decoded as case 0.
                                idWidth = brBinaryRead.ReadByte();
                                if (idWidth == 0x0001)
                                    itemId = brBinaryRead.ReadByte();
                                else if (idWidth == 0x0002 || idWidth == 0x0003)
                                    itemId = brBinaryRead.ReadInt16();
                                else if (idWidth == 0x0004)
                                    itemId = brBinaryRead.ReadInt32();

                                // Most cases read an Int16, a byte, an Int32 size and then the
                                // content. A truncated record throws inside its case and is
                                // swallowed. The walk then continues from wherever reading
                                // stopped.
                                switch (itemId)
                                {
                                    case 0:
                                        { 
                                            {
                                                try
                                                {
                                                    ignoreVal = brBinaryRead.ReadInt16();
                                                    item = brBinaryRead.ReadByte();
                                                    size = brBinaryRead.ReadInt32();
                                                    btItemContent = brBinaryRead.ReadBytes(size);
                                                    itemContent = Encoding.UTF8.GetString(btItemContent);

                                                    if (f_dtTable.Columns.IndexOf("ASCII_Text") == -1)
                                                        f_dtTable.Columns.Add("ASCII_Text", typeof(string));

                                                    // A later record with the same id overwrites the
                                                    // earlier value.
                                                    tmpRow["ASCII_Text"] = itemContent;

                                                }
                                                catch (Exception exc1)
                                                {
                                                    exc = exc1;
                                                }

                                                break;
                                            }
                                        }

                                    case 1:
                                        { 
                                            {
                                                try
                                                {
                                                    ignoreVal = brBinaryRead.ReadInt16();
                                                    item = brBinaryRead.ReadByte();
                                                    size = brBinaryRead.ReadInt32();
                                                    // Case 1 layout: 4 bytes, an Int32 attachment size,
                                                    // 6 bytes, then the name. size counts those 14
                                                    // bytes, so a size of 30 yields a 16-byte name.
                                                    brBinaryRead.BaseStream.Position += 4;
                                                    int attachmentSize = brBinaryRead.ReadInt32();
                                                    brBinaryRead.BaseStream.Position += 6;
                                                    btItemContent = brBinaryRead.ReadBytes(size - 14);
                                                    itemContent = Encoding.UTF8.GetString(btItemContent);
                                                    p_attName.Add(itemContent);
                                                }
                                                catch (Exception exc1)
                                                {
                                                    exc = exc1;
                                                }

                                                break;
                                            }
                                        }

                                    case 5:
                                        { 
                                            {
                                                try
                                                {
                                                    ignoreVal = brBinaryRead.ReadInt16();
                                                    item = brBinaryRead.ReadByte();
                                                    size = brBinaryRead.ReadInt32();
                                                    btItemContent = brBinaryRead.ReadBytes(size);
                                                    itemContent = Encoding.UTF8.GetString(btItemContent);

                                                    if (f_dtTable.Columns.IndexOf("Header_Of_Mail") == -1)
                                                        f_dtTable.Columns.Add("Header_Of_Mail", typeof(string));

                                                    tmpRow["Header_Of_Mail"] = itemContent;

                                                }
                                                catch (Exception exc1)
                                                {
                                                    exc = exc1;
                                                }

                                                try
                                                {
                                                    if (!string.IsNullOrEmpty(itemContent))
                                                    {
                                                        // Takes the text 5 characters after the last "Date",
                                                        // which skips "Date: ". It stops at the first CR or
                                                        // LF and keeps at most 32 characters. If "Date" is
                                                        // absent, LastIndexOf gives -1 and the text from
                                                        // index 4 is used.
                                                        string sentDateV1 = itemContent.Substring(itemContent.LastIndexOf("Date") + 5);
                                                        sentDateV1 = sentDateV1.Split('\r', '\n')[0];
                                                        sentDateV1 = sentDateV1.Substring(0, Math.Min(32, sentDateV1.Length));
                                                        char[] trimChar = { '\u007F' };
                                                        sentDateV1 = sentDateV1.Trim(trimChar);
                                                        DateTime sentDate;
                                                        // DateTime.Parse follows the current culture, so the
                                                        // same header can parse differently on other
                                                        // machines. A failure is swallowed and Sent_Date
                                                        // stays unset.
                                                        sentDate = DateTime.Parse(sentDateV1);
                                                        // Parse already converts a string with an offset to
                                                        // local time; SpecifyKind only relabels the kind.
                                                        sentDate = DateTime.SpecifyKind(sentDate, DateTimeKind.Local);
                                                        if (f_dtTable.Columns.IndexOf("Sent_Date") == -1)
                                                            f_dtTable.Columns.Add("Sent_Date", typeof(DateTime));

                                                        tmpRow["Sent_Date"] = sentDate;
                                                    }
                                                }
                                                catch (Exception exc1)
                                                {
                                                    exc = exc1;
                                                }

                                                try
                                                {
                                                    if (!string.IsNullOrEmpty(itemContent))
                                                    {
                                                        // Adding 12 skips "Message-ID: ", which is ten
                                                        // letters, a colon and a space.
                                                        string messageID = itemContent.Substring(itemContent.IndexOf("Message-ID") + 12);
                                                        // The start is one past '<', and the length is the
                                                        // index of '>' minus 1. Example: "<id.1>" gives
                                                        // start 1 and length 5 - 1 = 4, which yields "id.1".
                                                        messageID = messageID.Substring(messageID.IndexOf('<') + 1, messageID.IndexOf('>') -1);
                                                        if (f_dtTable.Columns.IndexOf("Message_Id") == -1)
                                                            f_dtTable.Columns.Add("Message_Id", typeof(string));

                                                        tmpRow["Message_Id"] = messageID;
                                                    }
                                                }
                                                catch (Exception exc1)
                                                {
                                                    exc = exc1;
                                                }

                                                break;
                                            }
                                        }
                                    case 257:
                                        { 
                                            {
                                                try
                                                {
                                                    ignoreVal = brBinaryRead.ReadInt16();
                                                    item = brBinaryRead.ReadByte();
                                                    size = brBinaryRead.ReadInt32();
                                                    btItemContent = brBinaryRead.ReadBytes(size);
                                                    itemContent = Encoding.UTF8.GetString(btItemContent);

                                                    if (f_dtTable.Columns.IndexOf("Data_For_Version_Before_7") == -1)
                                                        f_dtTable.Columns.Add("Data_For_Version_Before_7", typeof(string));

                                                    tmpRow["Data_For_Version_Before_7"] = itemContent;
                                                }
                                                catch (Exception exc1)
                                                {
                                                    exc = exc1;
                                                }

                                                break;
                                            }
                                        }
                                    case 260:
                                        { 
                                            {
                                                try
                                                {
                                                    ignoreVal = brBinaryRead.ReadInt16();
                                                    item = brBinaryRead.ReadByte();
                                                    size = brBinaryRead.ReadInt32();
                                                    btItemContent = brBinaryRead.ReadBytes(size);
                                                    itemContent = Encoding.UTF8.GetString(btItemContent);

                                                    if (f_dtTable.Columns.IndexOf("End_Of_Data_Version_Before_7") == -1)
                                                        f_dtTable.Columns.Add("End_Of_Data_Version_Before_7", typeof(string));

                                                    tmpRow["End_Of_Data_Version_Before_7"] = itemContent;
                                                }
                                                catch (Exception exc1)
                                                {
                                                    exc = exc1;
                                                }

                                                break;
                                            }
                                        }
                                    case 256:
                                        { 
                                            {
                                                 try
                                                 {
                                                    ignoreVal = brBinaryRead.ReadInt16();
                                                    item = brBinaryRead.ReadByte();

                                                    size = brBinaryRead.ReadInt32();
                                                    btItemContent = brBinaryRead.ReadBytes(size);
                                                    itemContent = Encoding.UTF8.GetString(btItemContent);

                                                    // DeflateStream expects raw deflate data without a
                                                    // zlib header. A header or corrupt data throws, and
                                                    // Packed_Contents stays unset.
                                                    embededFile = new MemoryStream(btItemContent);
                                                    decompressEmbededFile = new DeflateStream(embededFile, CompressionMode.Decompress);

                                                    int EMBEDED_ACTUAL_SIZE = 40056;
                                                    // Only an initial capacity; the stream grows past it
                                                    // as needed.
                                                    MemoryStream decompressedStream = new MemoryStream(EMBEDED_ACTUAL_SIZE);
                                                    decompressEmbededFile.CopyTo(decompressedStream);
                                                    byte[] btDecompressedBytes = decompressedStream.ToArray();
                                                    int decompressedSize = btDecompressedBytes.Length;

                                                    //  utf-8
                                                    itemContent = Encoding.UTF8.GetString(btDecompressedBytes, 0, decompressedSize);
                                                    if (f_dtTable.Columns.IndexOf("Packed_Contents") == -1)
                                                        f_dtTable.Columns.Add("Packed_Contents", typeof(string));

                                                    tmpRow["Packed_Contents"] = itemContent;
                                                }
                                                 catch (Exception exc1)
                                                 {
                                                     exc = exc1;
                                                 }

                                                break;
                                            }
                                        }
                                    case 281:
                                        { 
                                            {
                                                try 
	                                            {	        
                                                    ignoreVal = brBinaryRead.ReadInt16();
                                                    item = brBinaryRead.ReadByte();
                                                    size = brBinaryRead.ReadInt32();
                                                    btItemContent = brBinaryRead.ReadBytes(size);
                                                    // Adds at most one name per record to p_embeededAtt.
                                                    this.getEmbeededFileName(btItemContent, ref p_embeededAtt);
	                                            }
	                                           catch (Exception exc1)
                                                {
	                                                exc = exc1;
	                                            }

                                                break;
                                            }
                                        }
                                    case 273:
                                        { 
                                            {
                                                try
                                                {
                                                    ignoreVal = brBinaryRead.ReadInt16();
                                                    item = brBinaryRead.ReadByte();
                                                    size = brBinaryRead.ReadInt32();
                                                    // Reads a fixed 46-character text header. The chunk
                                                    // data follows it directly.
                                                    btItemContent = brBinaryRead.ReadBytes(46);
                                                    itemContent = Encoding.UTF8.GetString(btItemContent);
                                                    // The id runs from 4 characters after "ID=" up to 2
                                                    // characters before "DATASIZE".
                                                    string strID = itemContent.Substring(itemContent.IndexOf("ID=") + 4, itemContent.IndexOf("DATASIZE") - (itemContent.IndexOf("ID=") + 6));
                                                    // The size text runs from 10 characters after
                                                    // "DATASIZE=" up to the last 2 of the 46 characters.
                                                    // Non-numeric text throws FormatException, and the
                                                    // chunk is dropped.
                                                    string strFinalDataSize = itemContent.Substring(itemContent.IndexOf("DATASIZE=") + 10, itemContent.Length - 1 - (itemContent.IndexOf("DATASIZE=") + 11));
                                                    int finalDataSize = Convert.ToInt32(strFinalDataSize);
                                                    byte[] btEmbeededAttachment = brBinaryRead.ReadBytes(finalDataSize);
                                                    List<byte[]> Att = null;
                                                    // Chunks sharing an id are kept in read order and
                                                    // joined later by mergeAttachmentsByte.
                                                    if (AttData.ContainsKey(strID))
                                                    {
                                                        AttData.TryGetValue(strID, out Att);
                                                        Att.Add(btEmbeededAttachment);
                                                    }
                                                    else
                                                    {
                                                        Att = new List<byte[]>();
                                                        Att.Add(btEmbeededAttachment);
                                                        AttData.Add(strID, Att);
                                                    }
                                                }
                                                catch (Exception exc1)
                                                {
                                                    exc = exc1;
                                                }

                                                break;
                                            }
                                        }
                                    // Ids 258, 259 and unknown ids read nothing more, so their
                                    // payload is scanned 4 bytes at a time for the next marker.
                                    case 258:
                                        { 
                                            {
                                                break;
                                            }
                                        }
                                    case 259:
                                        { 
                                            {
                                                break;
                                            }
                                        }
                                    default:
                                        { 
                                            {
                                                break;
                                            }
                                        }
                                }
                            }
                        } 
                    }

                    // Merged once per block, after all of its chunks have been collected.
                    if (AttData.Count > 0)
                        this.mergeAttachmentsByte(AttData); // merger attachments bytes..
                }
                catch (Exception excep)
                {
                    exc = excep;
                    m_ObjLog.Error(exc.Message);
                    m_ObjLog.Error(exc.StackTrace.ToString());
                }
            }
            finally
            {
                if (null != mstmBlock)
                {
                    mstmBlock.Dispose();
                    mstmBlock = null;
                }

                if (brBinaryRead != null)
                {
                    brBinaryRead = null;
                } 
            }
        }

        /// <summary>
        /// merger attachement bytes
        /// </summary>
        /// <param name="AttData">attacment names</param>
        private void mergeAttachmentsByte(Dictionary<string, List<byte[]>> AttData)
        {
            try
            {

                // Concatenates each id's chunks in arrival order and appends one array per id to
                // attlistBytes. Example: chunks of 10 and 6 bytes become a single 16-byte array.
                foreach (string Id in AttData.Keys)
                {
                    List<byte[]> Att = null;
                    AttData.TryGetValue(Id, out Att);

                    //Get the totalsize required for array
                    int totalsize = 0;
                    for (int i = 0; i < Att.Count; i++)
                    {
                        totalsize = totalsize + Att[i].Length;
                    }

                    //Now create the array of required size
                    byte[] mergedAttachment = new byte[totalsize];

                    int destinationindex = 0;

                    //Now copy the arrays to this new array.
                    foreach (byte[] attachmentPart in Att)
                    {
                        if (attachmentPart != null)
                        {
                            Buffer.BlockCopy(attachmentPart, 0, mergedAttachment, destinationindex, attachmentPart.Length);
                            destinationindex += attachmentPart.Length;
                        }
                    }
                    attlistBytes.Add(mergedAttachment);
                }
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// To read Embeeded file name from the subnode block and send to calling mathod
        /// </summary>
        /// <param name="btByte">byte buffer</param>
        /// <param name="p_embeededAtt">embeded attachment name</param>
        private void getEmbeededFileName(byte[] btByte, ref List<string> p_embeededAtt)
        {
            MemoryStream mstrmEmbededFileName = null;
            BinaryReader bnryRdrEmbededFileName = null;
            string flNameExtension = null;
            try
            {
                mstrmEmbededFileName = new MemoryStream(btByte);
                bnryRdrEmbededFileName = new BinaryReader(mstrmEmbededFileName);

                // Entry layout: one skipped byte, an Int16, a one-byte length (0 to 255), then
                // that many bytes. The first entry not starting with NUL is kept; later ones are
                // only read past.
                while (mstrmEmbededFileName.Position < btByte.Length)
                {
                    bnryRdrEmbededFileName.ReadByte();
                    short stateItem = bnryRdrEmbededFileName.ReadInt16();
                    int size = bnryRdrEmbededFileName.ReadByte();
                    byte[] bt = bnryRdrEmbededFileName.ReadBytes(size);
                    string strItem = Encoding.UTF8.GetString(bt);
                    if (!strItem.StartsWith("\0", StringComparison.Ordinal))
                    {
                        if (string.IsNullOrEmpty(flNameExtension))
                            flNameExtension = strItem;
                    }
                }

                // Nothing is added when every entry started with NUL.
                if (!string.IsNullOrEmpty(flNameExtension))
                    p_embeededAtt.Add(flNameExtension);
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
            finally
            {
                if (null != mstrmEmbededFileName)
                {
                    mstrmEmbededFileName.Dispose();
                    mstrmEmbededFileName = null;
                }

                if (bnryRdrEmbededFileName != null)
                {
                    bnryRdrEmbededFileName = null;
                } 
            }
        }

        /// <summary>
        /// To read the first subnode block and send to calling mathod
        /// </summary>
        /// <param name="btFirstBlock">byte buffer</param>
        /// <param name="f_dtTable">Datatable from Mail block</param>
        private void readFirstNodeRSBlock(byte[] btFirstBlock, ref DataTable f_dtTable)
        {
            MemoryStream mstmBlock = null;
            BinaryReader brBinaryRead = null;
            // The row is created first and added only after the walk. An exception outside the
            // per-case catches leaves the table without a row. Later Rows[Count - 1] calls then
            // fail for this mail.
            DataRow tmpRow = f_dtTable.NewRow(); // create a new row

            try
            {
                short attrKey;
                int attrLength;
                byte[] buffByte;

                Exception exc = null;

                try
                {
                    mstmBlock = new MemoryStream(btFirstBlock);
                    brBinaryRead = new BinaryReader(mstmBlock);
                    // Skips the start marker and node length the caller already read.
                    brBinaryRead.BaseStream.Position += 8;

                    while (brBinaryRead.BaseStream.Position < btFirstBlock.Length)
                    {
                        if (this.m_blStProcess)
                        {
                            break;
                        }

                        // Peeks for the end marker and steps back 4 bytes when it is absent.
                        if (brBinaryRead.ReadInt32() == 0x464C4F41)
                        {
                            break;
                        }
                        else
                        {
                            brBinaryRead.BaseStream.Position -= 4;
                        }

                        // Attribute layout: an Int16 key, then a type byte, then a value. Type 5
                        // means an Int32 length followed by that many bytes, types 2 and 3 carry
                        // an Int16, type 4 an Int32, and types 0 and 1 carry no value.
                        attrKey = brBinaryRead.ReadInt16();
                        attrLength = 0;
                        buffByte = null;
                        switch (attrKey)
                        {

                            case 1:
                                {
                                    //  '0' Item Reading 0 Normal
                                    try
                                    {

                                        // Here the byte is a plain count of bytes to skip.
                                        attrLength = brBinaryRead.ReadByte();
                                        brBinaryRead.ReadBytes(attrLength);
                                    }
                                    catch (Exception exc1)
                                    {
                                        exc = exc1;
                                    }

                                    break;
                                }

                            case 2:
                                {
                                    // '0' Item Reading 0 Normal
                                    try
                                    {

                                        attrLength = brBinaryRead.ReadByte();
                                        // Always reads an Int16, whatever the type byte says.
                                        int itemSubBlock = brBinaryRead.ReadInt16(); //'2' Item Reading 0 item size (The no of items in subnode)

                                        if (f_dtTable.Columns.IndexOf("Number_Of_Subrecords") == -1)
                                            f_dtTable.Columns.Add("Number_Of_Subrecords", typeof(int));

                                        tmpRow["Number_Of_Subrecords"] = itemSubBlock;

                                    }
                                    catch (Exception exc1)
                                    {
                                        exc = exc1;
                                    }

                                    break;

                                }

                            case 3:
                                {
                                    //'4' Item Reading 0 0x0003 
                                    
                                    try
                                    {

                                        attrLength = brBinaryRead.ReadByte();
                                        int isSame = brBinaryRead.ReadInt32();

                                        if (f_dtTable.Columns.IndexOf("Holds_Same_MagicPattern_As_Envelop") == -1) 
                                            f_dtTable.Columns.Add("Holds_Same_MagicPattern_As_Envelop", typeof(int));

                                        tmpRow["Holds_Same_MagicPattern_As_Envelop"] = isSame;

                                    }
                                    catch (Exception exc1)
                                    {
                                        exc = exc1;
                                    }

                                    break;

                                }

                            case 5:
                                {
                                    // '8' Item Reading 22 DateTime replied ,modified or sent
                                    try
                                    {
                                        attrLength = brBinaryRead.ReadByte();
                                        // Only type 5 is read. Any other type leaves its value
                                        // unread, so the next key is read from inside it. The same
                                        // holds for every string case below.
                                        if (attrLength == 5)
                                        {
                                            int strLength = brBinaryRead.ReadInt32();
                                            buffByte = brBinaryRead.ReadBytes(strLength);
                                            string dateTime = this.readDateTimeString(buffByte);

                                            // Month/day/year followed by either a 12-hour time
                                            // with the single-letter designator "t" or a 24-hour
                                            // time. readDateTimeString keeps only the A or P
                                            // letter, which is what "t" matches.
                                            DateTime date = DateTime.ParseExact(dateTime, new string[] { "M/d/yyyy h:m:s t", "M/d/yyyy H:m:s" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
                                            date = DateTime.SpecifyKind(date, DateTimeKind.Local);

                                            // A second Date_Time attribute throws
                                            // DuplicateNameException here. The case catches it and
                                            // the first value stays.
                                            f_dtTable.Columns.Add("Date_Time", typeof(DateTime));
                                            tmpRow["Date_Time"] = date;

                                        }
                                    }
                                    catch (Exception exc1)
                                    {
                                        exc = exc1;
                                    }

                                    break;

                                }

                            case 6:
                                { // '12' Item Reading address of sender (Parnet->Key 1)
                                    try
                                    {

                                        attrLength = brBinaryRead.ReadByte();
                                        if (attrLength == 5)
                                        {
                                            int strLength = brBinaryRead.ReadInt32();
                                            buffByte = brBinaryRead.ReadBytes(strLength);
                                            string from = Encoding.UTF8.GetString(buffByte);

                                            if (f_dtTable.Columns.IndexOf("From") == -1)
                                                f_dtTable.Columns.Add("From", typeof(string));

                                            tmpRow["From"] = from;
                                        }
                                    }
                                    catch (Exception exc1)
                                    {
                                        exc = exc1;
                                    }

                                    break;

                                }

                            case 7:
                                { //'14: Item Reading Recipient of Mail (Child->Key 1)
                                    try
                                    {
                                        attrLength = brBinaryRead.ReadByte();
                                        if (attrLength == 5)
                                        {
                                            int strLength = brBinaryRead.ReadInt32();
                                            buffByte = brBinaryRead.ReadBytes(strLength);
                                            // Newline-separated recipients are joined with commas,
                                            // so "a\nb" becomes "a,b". CC and Bcc do the same.
                                            string to = Encoding.UTF8.GetString(buffByte).Replace('\n', ',');
                                            if (f_dtTable.Columns.IndexOf("To") == -1) 
                                                f_dtTable.Columns.Add("To", typeof(string));

                                            tmpRow["To"] = to;
                                        }
                                    }
                                    catch (Exception exc1)
                                    {
                                        exc = exc1;
                                    }

                                    break;
                                }

                            case 8:
                                { // '16' Item Reading 2 CC
                                    
                                    try
                                    {
                                        attrLength = brBinaryRead.ReadByte();
                                        if (attrLength == 5)
                                        {
                                            int strLength = brBinaryRead.ReadInt32();
                                            buffByte = brBinaryRead.ReadBytes(strLength);
                                            string cc = Encoding.UTF8.GetString(buffByte).Replace('\n', ',');

                                            if (f_dtTable.Columns.IndexOf("CC") == -1) 
                                                f_dtTable.Columns.Add("CC", typeof(string));

                                            tmpRow["CC"] = cc;
                                        }
                                    }
                                    catch (Exception exc1)
                                    {
                                        exc = exc1;
                                    }

                                    break;

                                }

                            case 9:
                                { // '18' Item Sign Reading 2 Bcc
                                    try
                                    {

                                        attrLength = brBinaryRead.ReadByte();
                                        if (attrLength == 5)
                                        {
                                            int strLength = brBinaryRead.ReadInt32();
                                            buffByte = brBinaryRead.ReadBytes(strLength);
                                            string bcc = Encoding.UTF8.GetString(buffByte).Replace('\n', ',');
                                            if (f_dtTable.Columns.IndexOf("Bcc") == -1) 
                                                f_dtTable.Columns.Add("Bcc", typeof(string));

                                            tmpRow["Bcc"] = bcc;
                                        }
                                    }
                                    catch (Exception exc1)
                                    {
                                        exc = exc1;
                                    }

                                    break;

                                }

                            case 10:
                                { // '20' Item Reading Subject (Parent->Key) 

                                    try
                                    {
                                        attrLength = brBinaryRead.ReadByte();
                                        if (attrLength == 5)
                                        {
                                            int strLength = brBinaryRead.ReadInt32();
                                            buffByte = brBinaryRead.ReadBytes(strLength);
                                            string subject = Encoding.UTF8.GetString(buffByte);

                                            if (f_dtTable.Columns.IndexOf("Subject") == -1) 
                                                f_dtTable.Columns.Add("Subject", typeof(string));

                                            tmpRow["Subject"] = subject;
                                        }
                                    }
                                    catch (Exception exc1)
                                    {
                                        exc = exc1;
                                    }

                                    break;

                                }

                            case 15:
                                { 
                                    try
                                    {

                                        attrLength = brBinaryRead.ReadByte();
                                        // Value is read only to advance past it.
                                        if (attrLength == 0x0002 || attrLength == 0x0003)
                                            brBinaryRead.ReadInt16();
                                        else if (attrLength == 0x0004)
                                            brBinaryRead.ReadInt32();
                                    }
                                    catch (Exception exc1)
                                    {
                                        exc = exc1;
                                    }

                                    break;

                                }

                            case 16:
                                {  //'32' Item Reading 5 Reply To Message mail address (Parent->Key1 )
                                    try
                                    {
                                        attrLength = brBinaryRead.ReadByte();
                                        if (attrLength == 5)
                                        {
                                            int strLength = brBinaryRead.ReadInt32();
                                            buffByte = brBinaryRead.ReadBytes(strLength);
                                            string ReplyTo = Encoding.UTF8.GetString(buffByte);

                                            if (f_dtTable.Columns.IndexOf("replyTo") == -1) 
                                                f_dtTable.Columns.Add("replyTo", typeof(string));

                                            tmpRow["replyTo"] = ReplyTo;
                                        }
                                    }
                                    catch (Exception exc1)
                                    {
                                        exc = exc1;
                                    }

                                    break;

                                }

                            case 17:
                                { //'34' item received to mail address(Child -> key1)
                                    
                                    try
                                    {
                                        attrLength = brBinaryRead.ReadByte();
                                        if (attrLength == 5)
                                        {
                                            int strLength = brBinaryRead.ReadInt32();
                                            buffByte = brBinaryRead.ReadBytes(strLength);
                                            string value = Encoding.UTF8.GetString(buffByte);

                                            if (f_dtTable.Columns.IndexOf("Recipient_Of_This_Mail") == -1)
                                                f_dtTable.Columns.Add("Recipient_Of_This_Mail", typeof(string));

                                            tmpRow["Recipient_Of_This_Mail"] = value;
                                        }
                                    }
                                    catch (Exception exc1)
                                    {
                                        exc = exc1;
                                    }
                                    
                                    break;

                                }

                            case 18:
                                { 
                                    try
                                    {
                                        attrLength = brBinaryRead.ReadByte();
                                        if (attrLength == 0x0002 || attrLength == 0x0003)
                                            brBinaryRead.ReadInt16();
                                        else if (attrLength == 0x0004)
                                            brBinaryRead.ReadInt32();
                                    }
                                    catch (Exception exc1)
                                    {
                                        exc = exc1;
                                    }

                                    break;

                                }

                            case 19:
                                { //  '38' Item Reading 1 number of recipient
                                    try
                                    {
                                        attrLength = brBinaryRead.ReadByte();
                                        if (attrLength == 0x0002 || attrLength == 0x0003)
                                        {
                                            int recipientValue = brBinaryRead.ReadInt16();//RECIPENT

                                            if (f_dtTable.Columns.IndexOf("Count_Of_To_Recipient") == -1) 
                                                f_dtTable.Columns.Add("Count_Of_To_Recipient", typeof(int));

                                            tmpRow["Count_Of_To_Recipient"] = recipientValue;
                                        }
                                        else if (attrLength == 0x0004)
                                        {
                                            int recipientValue = brBinaryRead.ReadInt32();

                                            if (f_dtTable.Columns.IndexOf("Count_Of_To_Recipient") == -1) 
                                                f_dtTable.Columns.Add("Count_Of_To_Recipient", typeof(int));

                                            tmpRow["Count_Of_To_Recipient"] = recipientValue;
                                        }
                                    }
                                    catch (Exception exc1)
                                    {
                                        exc = exc1;
                                    }

                                    break;

                                }

                            case 20:
                                {
                                    // '40' (Item Reading 1 CC Recipient)
                                    try
                                    {

                                        attrLength = brBinaryRead.ReadByte();
                                        if (attrLength == 0x0002 || attrLength == 0x0003)
                                        {
                                            int recipientValue = brBinaryRead.ReadInt16();// RECIPENT

                                            if (f_dtTable.Columns.IndexOf("Count_Of_CC_Recipient") == -1) 
                                                f_dtTable.Columns.Add("Count_Of_CC_Recipient", typeof(int));

                                            tmpRow["Count_Of_CC_Recipient"] = recipientValue;
                                        }
                                        else if (attrLength == 0x0004)
                                        {
                                            int recipientValue = brBinaryRead.ReadInt32();

                                            if (f_dtTable.Columns.IndexOf("Count_Of_CC_Recipient") == -1) 
                                                f_dtTable.Columns.Add("Count_Of_CC_Recipient", typeof(int));

                                            tmpRow["Count_Of_CC_Recipient"] = recipientValue;
                                        }
                                    }
                                    catch (Exception exc1)
                                    {
                                        exc = exc1;
                                    }

                                    break;

                                }
                             
                            case 22:
                                { // '44' Item Reading 2 picture embedded in Mail
                                    
                                    try
                                    {
                                        attrLength = brBinaryRead.ReadByte();
                                        if (attrLength == 0x0002 || attrLength == 0x0003)
                                        {
                                            int embededPicture = brBinaryRead.ReadInt16();
                                            if (f_dtTable.Columns.IndexOf("Embedded_Picture") == -1) 
                                                f_dtTable.Columns.Add("Embedded_Picture", typeof(bool));

                                            // Only exactly 1 counts as true.
                                            tmpRow["Embedded_Picture"] = embededPicture == 1 ? true : false;
                                        }
                                        else if (attrLength == 0x0004)
                                        {
                                            int embededPicture = brBinaryRead.ReadInt32();
                                            if (f_dtTable.Columns.IndexOf("Embedded_Picture") == -1) 
                                                f_dtTable.Columns.Add("Embedded_Picture", typeof(bool));

                                            tmpRow["Embedded_Picture"] = embededPicture == 1 ? true : false;
                                        }
                                    }
                                    catch (Exception exc1)
                                    {
                                        exc = exc1;
                                    }
                                    
                                    break;

                                }

                            case 24:
                                { // '48' datetime which encryptes part of date time
                                    
                                    try
                                    {
                                        attrLength = brBinaryRead.ReadByte();
                                        if (attrLength == 4)
                                        {
                                            // The four bytes are stored as UTF-8 text,
                                            // unconverted.
                                            byte[] bytetemp = brBinaryRead.ReadBytes(4);// biasedTime
                                            string strEncryptDate = Encoding.UTF8.GetString(bytetemp);
                                            // A second attribute with this key throws
                                            // DuplicateNameException and is swallowed.
                                            f_dtTable.Columns.Add("Date_Time_Of_Mail", typeof(string));
                                            tmpRow["Date_Time_Of_Mail"] = strEncryptDate;
                                        }
                                    }
                                    catch (Exception exc1)
                                    {
                                        exc = exc1;
                                    }

                                    break;

                                }

                            default:
                                { 
                                    try
                                    {
                                        // Skips an unknown attribute by its type byte. Types 0 and
                                        // 1 carry no value bytes.
                                        attrLength = brBinaryRead.ReadByte();
                                        if (attrLength == 0x0002 || attrLength == 0x0003)
                                            brBinaryRead.ReadInt16();
                                        else if (attrLength == 0x0004)
                                            brBinaryRead.ReadInt32();
                                        else if (attrLength >= 5)
                                        {
                                            int skipLength = brBinaryRead.ReadInt32();
                                            brBinaryRead.ReadBytes(skipLength);
                                        }
                                    }
                                    catch (Exception exc1)
                                    {
                                        exc = exc1;
                                    }

                                    break;

                                }
                        }
                    }

                    // One row per first node; readSubNodeBlock and SysMapEmailProperties both use
                    // it as the last row.
                    f_dtTable.Rows.Add(tmpRow); // to add new row
                }
                catch (Exception excep)
                {
                    exc = excep;
                    m_ObjLog.Error(exc.Message);
                    m_ObjLog.Error(exc.StackTrace.ToString());
                }
            }
            finally
            {
                if (null != mstmBlock)
                {
                    mstmBlock.Dispose();
                    mstmBlock = null;
                }

                if (brBinaryRead != null)
                {
                    brBinaryRead = null;
                } 
            }
        }

        /// <summary>
        /// To read date time string
        /// </summary>
        /// <param name="btByte">byte buffer</param>
        /// <returns>string</returns>
        private string readDateTimeString(byte[] btByte)
        {
            // Splits the bytes on spaces: a date token, a time token, a designator kept only while
            // its letters are A or P, then the rest. Returns date, time and designator; the rest
            // is appended but not returned. Example: "D T PM X" gives "D T P".
            string dateTime = null;
            MemoryStream mstmBlock = null;
            BinaryReader brBinaryRead = null;
            StringBuilder bDate = null;
            try
            {
                bDate = new StringBuilder();
                mstmBlock = new MemoryStream(btByte);
                brBinaryRead = new BinaryReader(mstmBlock);

                byte m = brBinaryRead.ReadByte();
                while (m != 0x20)
                {
                    bDate.Append(Char.ConvertFromUtf32((int)m));
                    m = brBinaryRead.ReadByte();
                }

                bDate.Append(" ");
                m = brBinaryRead.ReadByte();
                while (m != 0x20)
                {
                    bDate.Append(Char.ConvertFromUtf32((int)m));
                    m = brBinaryRead.ReadByte();
                }

                // From here on, a read past the end still returns the date and time. Before this
                // point, null is returned.
                dateTime = bDate.ToString().TrimEnd();
                bDate.Append(" ");
                m = brBinaryRead.ReadByte();
                while (m != 0x20)
                {
                    string item = Char.ConvertFromUtf32((int)m);
                    // Stops at the first letter other than A or P, so "PM" keeps only "P".
                    if (item != "." && (item.Equals("A", StringComparison.OrdinalIgnoreCase) || item.Equals("P", StringComparison.OrdinalIgnoreCase)))
                        bDate.Append(item);
                    else
                    {
                        break;
                    }

                    m = brBinaryRead.ReadByte();
                }

                dateTime = bDate.ToString().TrimEnd();

                bDate.Append(" ");
                m = brBinaryRead.ReadByte();
                while (brBinaryRead.BaseStream.Position < btByte.Length)
                {
                    bDate.Append(Char.ConvertFromUtf32((int)m));
                    m = brBinaryRead.ReadByte();
                }

                bDate.Append(Char.ConvertFromUtf32((int)m));
                
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
            finally
            {
                if (null != mstmBlock)
                {
                    mstmBlock.Dispose();
                    mstmBlock = null;
                }

                if (brBinaryRead != null)
                {
                    brBinaryRead = null;
                } 
            }

            return dateTime;
        }
  
        /// <summary>
        /// Read Buffer
        /// </summary>
        /// <param name="p_Offset">offset</param>
        /// <param name="p_Size">size</param>
        /// <param name="p_BlockBuffer">byte array</param>
        /// <returns>bool</returns>
        public bool getBuffer(long p_Offset, int p_Size, ref byte[] p_BlockBuffer)
        {
            bool boolValue = false;
            try
            {
                // Moves the shared FileStream, so the BinaryReader position moves too.
                m_objFS.Position = p_Offset;
                // Returns true once Read returns, whatever count it reports. Bytes it did not fill
                // keep their earlier value, which is zero in a new array.
                m_objFS.Read(p_BlockBuffer, 0, p_Size);
                boolValue = true;
            }
            catch (Exception ex)
            {
                boolValue = false;
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }

            return boolValue;
        }

        /// <summary>
        /// To Get the Mail based on the MailID Object
        /// </summary>
        /// <param name="p_objGetParams">List of filters</param>
        /// <param name="p_objMailId">Mail ID of the requested item</param>
        /// <returns>Returns the Mail object based on the MailID object</returns>
        public Mail GetMail(GetParams p_objGetParams, MailID p_objMailId)
        {
            Mail objMail = null;
            DataTable dtDataTable = null;
            byte[] btBlockRead = null;
            MemoryStream mstmBlock = null;
            BinaryReader brBinaryRead = null;
            bool retValue = false;
            SysReader2CommanMethods sysReaderCommon = null;
            List<string> attName = new List<string>();
            List<string> embeededAtt = new List<string>();
            try
            {
                dtDataTable = new DataTable(); // intialize
                // The mail id must be the decimal Data index written by raiseEmailFoundEvent; it
                // indexes m_indexTblOffsetList directly. Returns null on a marker mismatch or on
                // any exception.
                int itemIndex = Convert.ToInt32(p_objMailId.m_strMailID);
                
                long blockOffset = m_indexTblOffsetList[itemIndex];
                m_objBReader.BaseStream.Position = blockOffset;
                int magic1 = m_objBReader.ReadInt32(); //Magic1

                if (0x5352 == magic1)
                {
                    int blocksize = m_objBReader.ReadInt32();
                    btBlockRead = new byte[blocksize];// read the block

                    if (getBuffer(m_objBReader.BaseStream.Position, blocksize, ref btBlockRead))
                    {
                        mstmBlock = new MemoryStream(btBlockRead);// create memory stream
                        brBinaryRead = new BinaryReader(mstmBlock);
                        int magic = brBinaryRead.ReadInt32();

                        if (magic == 0x484C4F41)
                        {
                            int rsBlock = brBinaryRead.ReadInt32();
                            byte[] firstNodeBlock = new byte[rsBlock];
                            brBinaryRead.BaseStream.Position = brBinaryRead.BaseStream.Position - 8;
                            Array.Copy(btBlockRead, firstNodeBlock, rsBlock); // first node. 
                            this.readFirstNodeRSBlock(firstNodeBlock, ref dtDataTable);
                            int subNodeBlockSize = btBlockRead.Length - rsBlock;
                            byte[] subNodeBlock = new byte[subNodeBlockSize];
                            Array.Copy(btBlockRead, rsBlock, subNodeBlock, 0, subNodeBlockSize); // remaining node block
                            this.readSubNodeBlock(subNodeBlock, ref dtDataTable, ref attName, ref embeededAtt);//read subnode block
                            // Folder path and id are set before ProcessSingleMail, which may
                            // replace objMail with null through ref.
                            objMail = new Mail();
                            Folder objFolder = this.getFolderObject(p_objMailId.m_objFolderID);
                            if (null != objFolder)
                                objMail.FolderPath = objFolder.m_folderPath;
                            objMail.m_objMailID = p_objMailId;
                            this.ProcessSingleMail(p_objGetParams, dtDataTable, ref objMail, blocksize, ref attName, ref embeededAtt);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
            finally
            {
                if (null != mstmBlock)
                {
                    mstmBlock.Dispose();
                    mstmBlock = null;
                }

                if (brBinaryRead != null)
                {
                    brBinaryRead = null;
                } 
            }

            return objMail;
        }

        /// <summary>
        /// To process a single email, subject to filter criterias
        /// </summary>
        /// <param name="p_GetParam">Get Params</param>
        /// <param name="f_dtTable">DataTable Content of Email Item's Properties and EmbeddedFilesContent</param>
        /// <param name="p_objMail">Mail Object</param>
        /// <param name="p_ItemSize">size of the item</param>
        /// <param name="p_AttachName">List of Attachments</param>
        /// <param name="p_EmbeededAtt">list of Embedded Attachments</param>
        private void ProcessSingleMail(GetParams p_GetParam, DataTable f_dtTable, ref Mail p_objMail, int p_ItemSize, ref List<string> p_AttachName, ref List<string> p_EmbeededAtt)
        {
            Random objRand = null;
            bool blfilter = false;
            SysReader2CommanMethods objSysReader2Common = null;
            try
            {
                // Size is the block size, excluding the 8-byte record header.
                p_objMail.Size = p_ItemSize;
                this.SysMapEmailProperties(ref p_objMail, ref f_dtTable);
                this.ProcessAttachments(ref p_objMail, ref p_AttachName, ref p_EmbeededAtt);
                if (p_GetParam != null && p_GetParam.ObjectFilter != null && p_GetParam.ObjectFilter.bIsEmailFilter)
                {
                    objSysReader2Common = new SysReader2CommanMethods();
                    objSysReader2Common.applyFilter(ref blfilter, p_GetParam, p_objMail, MailItemType.IPM_NOTE);
                    if (!blfilter)
                    {
                        // A rejected mail makes GetMail return null.
                        p_objMail = null;
                    }
                    else
                    {
                        objRand = new Random();
                        // Random.Next returns 0 to Int32.MaxValue minus 1, so the cast to uint
                        // keeps the value.
                        uint msgCount = (uint)objRand.Next();
                        this.createEml(p_objMail, msgCount);
                    }
                }
                else
                {
                    objRand = new Random();
                    uint msgCount = (uint)objRand.Next();
                    this.createEml(p_objMail, msgCount);
                }
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
            finally
            {
                objSysReader2Common = null;
                objRand = null;
            }
        }

        /// <summary>
        /// Process of Attachments of Multiple Messages
        /// </summary>
        /// <param name="p_objMail">Mail Object</param>
        /// <param name="p_AttachName">Collection of Attachments</param>
        /// <param name="p_EmbeededAtt">Collection of Embedded Attachments</param>
        private void ProcessAttachments(ref Mail p_objMail, ref List<string> p_AttachName, ref List<string> p_EmbeededAtt)
        {
            try
            {
                // Replaces any attachment list already on the mail.
                p_objMail.Attachments = new ArrayList();
                int inCounter = 0;
                Attachment attachmentNormal;
                for (; inCounter < p_AttachName.Count; inCounter++)
                {
                    attachmentNormal = new Attachment();
                    attachmentNormal.FileName = p_AttachName[inCounter];
                    p_objMail.Attachments.Add(attachmentNormal);
                }

                for (int embeededAttCounter = 0; embeededAttCounter < p_EmbeededAtt.Count; embeededAttCounter++)
                {
                    attachmentNormal = new Attachment();
                    // Keeps the text after the last '/', so "a/b/c.png" gives "c.png". The full
                    // string becomes ContentID.
                    attachmentNormal.FileName = p_EmbeededAtt[embeededAttCounter].Remove(0, p_EmbeededAtt[embeededAttCounter].LastIndexOf('/') + 1);
                    // Prefixes "CID:" to every occurrence in HTMLBody. A null HTMLBody throws
                    // here, and the lists below stay uncleared.
                    p_objMail.HTMLBody = p_objMail.HTMLBody.Replace(p_EmbeededAtt[embeededAttCounter], "CID:" + p_EmbeededAtt[embeededAttCounter]);
                    // Names and merged arrays are paired by position. Fewer arrays than names
                    // throws ArgumentOutOfRangeException, which is logged.
                    attachmentNormal.AsArray = attlistBytes[embeededAttCounter];
                    attachmentNormal.FileSize = attlistBytes[embeededAttCounter].Length;
                    attachmentNormal.Hidden = true;
                    attachmentNormal.ContentID = p_EmbeededAtt[embeededAttCounter];
                    p_objMail.Attachments.Add(attachmentNormal);
                }

                // Cleared so the next mail starts empty. attlistBytes belongs to the reader, not
                // to one mail.
                p_AttachName.Clear();
                p_EmbeededAtt.Clear();
                attlistBytes.Clear();
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
        }

        #endregion

        #region Miscellaneous

        /// <summary>
        /// To Stop the Process
        /// </summary>
        /// <returns>returns true if the process has been stopped successfully</returns>
        public bool StopProcess()
        {
            // Only sets the flag. Loops stop at their next check, and the flag stays set until
            // Reset.
            raiseStopEvent(true);
            return true;
        }

        /// <summary>
        /// Raises stop event
        /// </summary>
        /// <param name="p_StopProcess">flag value</param>
        private void raiseStopEvent(bool p_StopProcess)
        {
            try
            {
                this.m_blStProcess = p_StopProcess;
            }
            catch (Exception ex)
            {
                m_ObjLog.Error(ex.Message);
                m_ObjLog.Error(ex.StackTrace.ToString());
            }
        }

        #endregion

        public void Reset()
        {
            // Clears only the stop flag. The index list and the dictionaries from an earlier Scan
            // remain, and a second Scan appends to the index list.
            m_blStProcess = false;
            return;
        }
    }
}
