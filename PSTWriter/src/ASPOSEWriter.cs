/*
 * Writes items from the source message model into a Unicode PST through Aspose.Email: mail,
 * contacts, distribution lists, appointments, tasks, sticky notes and journal entries. The
 * constructor creates a new store, renaming it to "name (n).pst" if the file exists, or opens an
 * existing one. Each item-adding call then recreates a missing file, moves to a new numbered part
 * once the current one nears the size cap, and hands every item to Add, which picks a saver by the
 * item's class. Each saver resolves or creates the target folder with createAsposeFolder, converts
 * the item into an Aspose MAPI object and adds it, for most types switching the folder's container
 * class only for that add. The open store, the current part path, the reply-to list carried from a
 * loaded message into addByPropertyTag and the temp folder for embedded attachments are fields
 * shared by all these calls; failures are mostly logged and swallowed, and each item's outcome
 * goes out through the success and failure events.
 */
#region NameSpaces
using System;
using System.IO;
using System.Text;
using Aspose.Email;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Calendar;
using Aspose.Email.Mapi;
using Aspose.Email.Calendar.Recurrences;
using Logger;
#endregion

namespace PSTWriter
{
    /// <summary>
    /// Implements the writer contract over one open PersonalStorage at a time. No member takes a
    /// lock, and the add paths read and replace the store and current-path fields, so calls on one
    /// instance are not coordinated with each other. The static recurrence helpers and every
    /// instance share the single static logger.
    /// </summary>
    class ASPOSEWriter : PSTWriter
    {
        #region Private Variables

        /// <summary>
        /// Passed as the class argument of every log call so entries can be traced to this writer.
        /// </summary>
        private const string className = "ASPOSEWriter";
        /// <summary>
        /// Reply-to addresses taken from a loaded .eml file. saveSysEmailToPST clears it at the
        /// start of every mail, fills it while loading the file and removes the same addresses from
        /// the message, and addByPropertyTag then writes each one as a raw property; for mails not
        /// loaded from a .eml file it stays null.
        /// </summary>
        private string[] m_strReplyTo = null;
        /// <summary>
        /// Static, so it is shared by every instance and by the static recurrence helpers; the
        /// constructor and Release each replace it with a new logger, which changes the logger seen
        /// by all other instances too.
        /// </summary>
        public static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("ASPOSEWriter");
        /// <summary>
        /// Size limit in bytes that drives splitting. A value of zero or less turns splitting off,
        /// because SplitPSTIfMaxSizeExceeded checks for a positive limit before comparing sizes.
        /// </summary>
        private double m_PSTMaxFileSize;

        #endregion
        /// <summary>
        /// The currently open store. CreatePST disposes and replaces it when creating a file, so
        /// after a split every later write goes to the new part; Release disposes it and sets it to
        /// null.
        /// </summary>
        PersonalStorage m_ObjPersonalStorage;
        /// <summary>
        /// Path of the part currently being written. Every existence check, size check and split
        /// works on this path, and a split replaces it with the new part's name.
        /// </summary>
        public string m_pstFileName = null;
        /// <summary>
        /// Set only when CreatePST creates a file, to the same name as the current path at that
        /// moment; Add reports it as the saved path for mail and appointment items. Opening an
        /// existing file does not change it.
        /// </summary>
        public string m_pstFileNAME = null;
        /// <summary>
        /// Holds the container class, with its IPF. prefix added, that was last given to the
        /// two-argument CreateFolderIfNotPresent.
        /// </summary>
        public string m_pstCurrentFolderType = null;
        /// <summary>
        /// Folder where CreateEmbeddedAttachment writes temporary MSG files. Only AddItem sets it,
        /// from its CreateParams, so the batch methods use whatever the most recent AddItem call
        /// left, or null.
        /// </summary>
        internal string m_tempStoragePath = null;
        /// <summary>
        /// The path first given to the constructor, before any " (n)" renaming or split; Release
        /// clears it.
        /// </summary>
        public string m_originalPSTFileName = null;
        /// <summary>
        /// Identity of this writer, generated once in the constructor and returned by GetWriterID.
        /// </summary>
        Guid m_guid;
        /// <summary>
        /// Message class that addByPropertyTag substitutes for any class containing this text,
        /// compared without regard to case.
        /// </summary>
        string IPM_CLASS_NOTE = "REPORT.IPM.Note";

        #region Constructor

        /// <summary>
        /// Creates or opens the store at construction, so a writer can take items right after it is
        /// built. Exceptions are logged and swallowed; a failed creation still leaves a constructed
        /// object whose current path is either the name CreatePST chose or, when it chose none, the
        /// requested path, and the add methods try to create that file again before their first
        /// write.
        /// </summary>
        public ASPOSEWriter(TORTEZA.Writer.SysWriterCommon.Mode p_PSTFileMode, string p_filePath, long p_PSTMaxFileSize)
        {
            // Default limit from the shared literal; the argument replaces it near the end of the
            // try, so the default only survives if an exception occurs before that assignment.
            m_PSTMaxFileSize = TORTEZA.PSTWriter.CommonMessageLiterals.PSTMaxFileSizeLimit;
            m_ObjPersonalStorage = null;
            m_pstFileName = null;
            m_pstFileNAME = null;
            m_pstCurrentFolderType = null;
            m_tempStoragePath = null;
            m_originalPSTFileName = null;

            string m_objMethodName = "ASPOSEWriter";

            try
            {
                bool m_blPstFileCreated = false;
                // Replaces the static logger for every instance, not just this one.
                m_objLogFile = new Logger.ExceptionLogger("ASPOSEManager");

                // In CREATE mode this may choose a different file name and store it in the current
                // path field.
                m_blPstFileCreated = CreatePST(p_filePath, p_PSTFileMode);

                if (m_blPstFileCreated)
                    m_objLogFile.LogError(className, m_objMethodName, "PST file " + p_filePath + " created sucessfully. ");
                else
                    m_objLogFile.LogError(className, m_objMethodName, "PST file not created sucessfully. ");

                // Keeps the de-duplicated name CreatePST chose; the requested path is used only
                // when CreatePST left the field null, for example when the path was empty or
                // PersonalStorage.Create threw.
                m_pstFileName = m_pstFileName ?? p_filePath;
                // Recorded as given, so it still names the requested file even when the store was
                // created as "name (1).pst".
                m_originalPSTFileName = p_filePath;
                // Overrides the default; a value of zero or less disables splitting.
                m_PSTMaxFileSize = p_PSTMaxFileSize;
                // New identity per writer, unrelated to the file name.
                m_guid = Guid.NewGuid();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, m_objMethodName, " Error in Constructor due to :- " + ex.Message, ex);
            }
        }

        #endregion

        #region CreatePST
        /// <summary>
        /// Returns true when a store is created or opened and false for an empty path or any
        /// exception. CREATE mode picks a free file name, disposes the previous store, creates a
        /// Unicode PST, adds the standard folders and sets the store's display name; any other mode
        /// opens the file as it is. The split logic reuses this method, so calling it also switches
        /// every later write to the new store.
        /// </summary>
        private bool CreatePST(string p_filePath, TORTEZA.Writer.SysWriterCommon.Mode p_PSTFileMode)
        {
            string m_objMethodName = "createPST";
            bool m_booCreated = false;
            try
            {
                // A null or empty path is rejected with false before any file work.
                if (string.IsNullOrEmpty(p_filePath))
                {
                    m_objLogFile.LogError(className, m_objMethodName, " PST file path is empty while creating a file.");
                    return false;
                }

                if (p_PSTFileMode == TORTEZA.Writer.SysWriterCommon.Mode.CREATE)
                {
                    string m_strUniqueFileName;
                    // Change the file path if the same file name is provided more than once,
                    // appending " (n)" so that a different pst file is created each time.

                    m_strUniqueFileName = p_filePath;
                    int msgIndex = 1;

                    // The candidate is rebuilt from the original path on each pass, so the counter
                    // replaces rather than stacks: with box.pst and box (1).pst both present, the
                    // loop tries box (1).pst, then box (2).pst, which is free. Text after the last
                    // dot is always replaced by .pst, and when the file exists and the path has no
                    // dot at all, Substring throws and the general catch returns false.
                    while (File.Exists(m_strUniqueFileName))
                    {
                        m_strUniqueFileName = p_filePath.Substring(0, p_filePath.LastIndexOf('.')) + " (" + msgIndex++ + ").pst";
                    }
                    // Closes the store that was open before, which matters when reached from a
                    // split: the old part is released before the new one becomes current.
                    if (null != m_ObjPersonalStorage)
                        m_ObjPersonalStorage.Dispose();
                    // Always the Unicode format; nothing in this class creates the older format.
                    m_ObjPersonalStorage = PersonalStorage.Create(m_strUniqueFileName, FileFormatVersion.Unicode);
                    m_booCreated = true;
                    m_pstFileName = m_strUniqueFileName;
                    // Both path fields take the chosen name, so reports and later checks see the
                    // de-duplicated file rather than the requested one.
                    m_pstFileNAME = m_strUniqueFileName;
                    #region create predefine folder
                    try
                    {
                        if (null != m_ObjPersonalStorage)
                        {
                            // Each standard folder is created inside its own try, so an exception
                            // on one is logged and the rest are still attempted; the surrounding
                            // try only catches what escapes those.
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + ex.Message);
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Calender", StandardIpmFolder.Appointments);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + ex.Message);
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Tasks", StandardIpmFolder.Tasks);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + ex.Message);
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Notes", StandardIpmFolder.Notes);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + ex.Message);
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Journal", StandardIpmFolder.Journal);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + ex.Message);
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Drafts", StandardIpmFolder.Drafts);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + ex.Message);
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Inbox", StandardIpmFolder.Inbox);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + ex.Message);
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Outbox", StandardIpmFolder.Outbox);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + ex.Message);
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Sent Items", StandardIpmFolder.SentItems);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + ex.Message);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(className, m_objMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + ex.Message);
                    }
                    #endregion

                    m_booCreated = true;
                    m_pstFileName = m_strUniqueFileName;
                    // The display name comes from the requested path, not the chosen file: a
                    // request for box.pst that ends up as box (1).pst still shows box. If this
                    // call throws, the method returns false even though the file and the path
                    // fields were already set.
                    m_ObjPersonalStorage.Store.ChangeDisplayName(Path.GetFileNameWithoutExtension(p_filePath));
                }
                else
                {
                    // Opens the existing file without creating the standard folders and without
                    // touching the path Add reports for saved items.
                    m_ObjPersonalStorage = PersonalStorage.FromFile(p_filePath);
                    m_booCreated = true;
                    m_pstFileName = p_filePath;
                }
            }
            catch (IOException adIOe)
            {
                // Only the low 16 bits of the HResult are compared. When they match either of the
                // two codes handled here, the drive-full event is raised instead of logging; every
                // IOException ends with false.
                if ((adIOe.HResult & 0xFFFF) == 0x70 || (adIOe.HResult & 0xFFFF) == 0x27)
                {
                    RaiseOnExportDriveFull();
                }
                else
                {
                    m_objLogFile.LogError(className, m_objMethodName, " Error while creating file " + p_filePath + " due to :- " + adIOe.Message);
                    m_booCreated = false;
                }
                m_booCreated = false;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, m_objMethodName, " Error while creating file " + p_filePath + " due to :- " + ex.Message);
                m_booCreated = false;
            }
            return m_booCreated;
        }
        #endregion

        #region AddFolder
        /// <summary>
        /// Creates the folder path if needed and reports whether a folder came back. A null folder
        /// returns false without touching the store. Unlike the item methods it does not recreate a
        /// missing file or check the size limit first.
        /// </summary>
        public override bool AddFolder(TORTEZA.SysMessagingItems.Folder p_objFolder)
        {
            string m_objMethodName = "AddFolder";
            bool m_booResult = false;
            FolderInfo m_objAspFolder = null;
            try
            {
                if (null == p_objFolder)
                {
                    return m_booResult;
                }

                try
                {
                    // The folder type's enum name becomes the container class of the last path
                    // segment, with IPF. added in front when it does not already start that way,
                    // so a type named Mail gives IPF.Mail.
                    m_objAspFolder = CreateFolderIfNotPresent(p_objFolder.m_folderPath, p_objFolder.m_FolderType.ToString());
                    if (null != m_objAspFolder)
                    {
                        m_booResult = true;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(className, m_objMethodName, " Exception :" + ex);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, m_objMethodName, ex);
            }
            finally
            {
                m_objAspFolder = null;
                p_objFolder = null;
            }

            return m_booResult;
        }
        #endregion

        #region AddFolderItems
        /// <summary>
        /// Writes a batch of items to one folder, raising one success or failure event per array
        /// element. The return value is the result of the last element only, because the flag is
        /// reset at the start of every pass; an empty array returns false. A null array or folder
        /// throws inside the outer try, which logs it and returns false without raising any event.
        /// </summary>
        public override bool AddFolderItems(TORTEZA.SysMessagingItems.Folder p_objFolder, TORTEZA.SysMessagingItems.GenericMessageItem[] p_objItems)
        {
            string m_objMethodName = "AddFolderItems";
            bool m_booResult = false;
            string m_FolderPath = string.Empty;
            string m_strReaderID = string.Empty;

            try
            {
                // Recreates the current part if its file has gone; CREATE mode keeps the name
                // because nothing exists at that path.
                if (!File.Exists(m_pstFileName))
                {
                    CreatePST(m_pstFileName, TORTEZA.Writer.SysWriterCommon.Mode.CREATE);
                }
                // The size check runs once per call, before any item, so a large batch can carry
                // the current part past the limit; the move to a new part then happens on the next
                // call.
                SplitPSTIfMaxSizeExceeded();
                m_FolderPath = p_objFolder.m_folderPath.ToString();
                foreach (TORTEZA.SysMessagingItems.GenericMessageItem m_objExMsgItem in p_objItems)
                {
                    TORTEZA.Writer.ItemInfo m_objItemInfo = new TORTEZA.Writer.ItemInfo();
                    m_booResult = false;
                    // Read on every pass and outside the per-item try, so a folder without this id
                    // chain throws to the outer catch and the remaining items are neither written
                    // nor reported.
                    m_strReaderID = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                    m_objItemInfo.FolderPath = m_FolderPath;
                    m_objItemInfo.ReaderID = m_strReaderID;
                    try
                    {
                        if (null != m_objExMsgItem)
                        {
                            // Add can rewrite placeholder mail folder names in the path it
                            // receives by reference, so from the second item on both the write and
                            // the FolderPath stored in the item info use the rewritten path.
                            Add(ref m_booResult, ref m_FolderPath, m_objExMsgItem, ref m_objItemInfo);

                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(className, m_objMethodName + " Outer", " Exception :" + ex);
                    }
                    finally
                    {
                        // Runs for every element, including null ones, which report failure
                        // because the flag was never set; an exception inside Add also ends here
                        // as a failure.
                        if (m_booResult)
                        {
                            RaiseOnExportSuccess(m_objItemInfo);
                        }
                        else
                        {
                            m_objItemInfo.ErrorMsg = "Fail To Export";
                            RaiseOnExportFailure(m_objItemInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, m_objMethodName + " Inner", " Exception :" + ex);
            }
            finally
            {
                p_objFolder = null;
            }

            return m_booResult;
        }

        /// <param name="p_objFolder"></param>
        /// <param name="p_objParams"></param>
        /// <returns></returns>
        public override bool AddFolderItems(TORTEZA.SysMessagingItems.Folder p_objFolder, TORTEZA.Writer.CreateParams[] p_objParams)
        {
            // Same loop as the overload that takes message items, but the returned flag starts
            // true and turns false as soon as any element fails, so the result means every element
            // succeeded. A null or empty array returns true with no events, and a null element
            // throws inside the per-item try and is reported as a failure.
            string m_objMethodName = "AddFolderItems";
            bool m_booResult = false;
            string m_FolderPath = string.Empty;
            string m_strReaderID = string.Empty;
            bool m_blFoldersError = true;
            try
            {
                if (!File.Exists(m_pstFileName))
                {
                    CreatePST(m_pstFileName, TORTEZA.Writer.SysWriterCommon.Mode.CREATE);
                }
                SplitPSTIfMaxSizeExceeded();
                m_FolderPath = p_objFolder.m_folderPath.ToString();

                if (p_objParams != null && p_objParams.Length > 0)
                {
                    for (int i = 0; i < p_objParams.Length; i++)
                    {
                        TORTEZA.Writer.ItemInfo m_objItemInfo = new TORTEZA.Writer.ItemInfo();
                        m_booResult = false;
                        m_strReaderID = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                        m_objItemInfo.FolderPath = m_FolderPath;
                        m_objItemInfo.ReaderID = m_strReaderID;
                        try
                        {
                            if (null != p_objParams[i].objGenericMsgItem)
                            {
                                Add(ref m_booResult, ref m_FolderPath, p_objParams[i].objGenericMsgItem, ref m_objItemInfo);

                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(className, m_objMethodName + " Outer", " Exception :" + ex);
                        }
                        finally
                        {
                            if (m_booResult)
                            {
                                RaiseOnExportSuccess(m_objItemInfo);
                            }
                            else
                            {
                                m_blFoldersError = false;
                                m_objItemInfo.ErrorMsg = "Fail To Export";
                                RaiseOnExportFailure(m_objItemInfo);
                            }
                        }
                    }
                }

                
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, m_objMethodName + " Inner", " Exception :" + ex);
            }
            finally
            {
                p_objFolder = null;
            }
            return m_blFoldersError;

        }
        #endregion

        #region AddItem
        /// <summary>
        /// When adding single item
        /// </summary>
        /// <param name="p_objFolder"></param>
        /// <param name="p_objParams"></param>
        /// <returns></returns>
        public override bool AddItem(TORTEZA.SysMessagingItems.Folder p_objFolder, TORTEZA.Writer.CreateParams p_objParams)
        {
            // Stores the temp folder from the parameters for CreateEmbeddedAttachment; this is the
            // only place that field is set.
            m_tempStoragePath = p_objParams.TempStorageFolderPath;
            bool m_booResult = false;
            string m_FolderPath = string.Empty;
            string m_strReaderID = string.Empty;
            // Created before the try so the finally block can always report it, even when the
            // folder or path lookups throw.
            TORTEZA.Writer.ItemInfo m_objItemInfo = new TORTEZA.Writer.ItemInfo();
            try
            {
                if (!File.Exists(m_pstFileName))
                {
                    CreatePST(m_pstFileName, TORTEZA.Writer.SysWriterCommon.Mode.CREATE);
                }
                SplitPSTIfMaxSizeExceeded();
                string m_strFolderPath = p_objFolder.m_folderPath.ToString();
                m_strReaderID = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                m_objItemInfo.FolderPath = m_strFolderPath;
                m_objItemInfo.ReaderID = m_strReaderID;
                // A null item leaves the result false, and the finally block still reports a
                // failure.
                if (null != p_objParams)
                {
                    if (null != p_objParams.objGenericMsgItem)
                    {
                        Add(ref m_booResult, ref m_strFolderPath, p_objParams.objGenericMsgItem, ref m_objItemInfo);
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "AddItem", ex);
            }
            finally
            {
                // Exactly one event per call, success only when Add reported the item written.
                if (m_booResult)
                {
                    RaiseOnExportSuccess(m_objItemInfo);
                }
                else
                {
                    m_objItemInfo.ErrorMsg = "Fail To Export";
                    RaiseOnExportFailure(m_objItemInfo);
                }
            }
            return m_booResult;
        }
        #endregion

        #region GetWriterID
        /// <summary>
        /// Returns the identity created in the constructor, which stays the same for the writer's
        /// lifetime.
        /// </summary>
        public override Guid GetWriterID()
        {
            return m_guid;
        }
        #endregion

        #region Release (Release variables , delete folder )
        /// <summary>
        /// Deletes the Attach folder beside the current part, disposes the store and clears the
        /// store reference and path fields. The static logger is replaced again, which affects
        /// every instance. Any exception is logged and the steps after it are skipped.
        /// </summary>
        public override void Release()
        {
            string m_objMethodName = "Release";
            string AttachmentFolderPath = string.Empty;
            try
            {
                AttachmentFolderPath = Path.GetDirectoryName(m_pstFileName);
                // Attach is resolved next to the current part, which after a split is the
                // directory of the newest file; it is deleted recursively together with everything
                // inside.
                AttachmentFolderPath = AttachmentFolderPath + Path.DirectorySeparatorChar + "Attach";
                if (Directory.Exists(AttachmentFolderPath))
                {
                    Directory.Delete(AttachmentFolderPath, true);
                }
                if (null != m_ObjPersonalStorage)
                {
                    m_ObjPersonalStorage.Dispose();
                }

                m_ObjPersonalStorage = null;
                m_originalPSTFileName = null;
                m_pstFileName = null;
                m_objLogFile = new Logger.ExceptionLogger("ASPOSEWriter");
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, m_objMethodName, ex);
            }

        }
        #endregion
        #region SplitPSTIfMaxSizeExceeded
        /// <summary>
        /// Method to split the PST file
        /// </summary>
        private void SplitPSTIfMaxSizeExceeded()
        {
            // Moves the writer to a new numbered part when the current file is at or above the
            // threshold. Limits of 1 GiB (1073741824 bytes) or more are lowered by a 100 MiB
            // margin (104857600 bytes): a 2 GiB limit of 2147483648 gives 2042626048 bytes, while
            // a 500 MiB limit of 524288000 is used unchanged. The FileInfo is created outside the
            // try, so a null or empty current path throws to the caller.
            long m_GbSize = 0;
            // Create FileInfo to retrieve the length of the PST file
            FileInfo objFileInfo = new FileInfo(m_pstFileName);
            // Makes Length reflect the file on disk now; a file that does not exist throws on
            // Length and is logged by the catch below.
            objFileInfo.Refresh();
            try
            {
                long m_100MBMargin = 104857600;
                /*
                 * If the user is selecting the 2 GB still its going to split into 1.9 GB
                 */
                if (m_PSTMaxFileSize >= 1073741824)
                    m_GbSize = (long)m_PSTMaxFileSize - m_100MBMargin;
                else
                    m_GbSize = (long)m_PSTMaxFileSize;

                // The limit test comes first, so a limit of zero or less skips the comparison and
                // this check never starts a split.
                if (m_PSTMaxFileSize > 0 && objFileInfo.Length >= m_GbSize)  //its in bytes
                {
                    try
                    {
                        // splitNewPST already makes the new part current inside CreatePST; its
                        // return also lands here, and that is the empty string when creation
                        // failed, so later calls then fail on that path.
                        m_pstFileName = splitNewPST(m_pstFileName);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(className, "SplitPSTIfMaxSizeExceeded::: Else Splitting pst ->", " Exception :" + ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "SplitPSTIfMaxSizeExceeded", ex);
            }
            finally
            {
                // Make the object null
                objFileInfo = null;
            }
        }
        #endregion

        #region splitNewPST
        /// <param name="p_pstFileName"></param>
        /// <returns></returns>
        public string splitNewPST(string p_pstFileName)
        {
            // Creates the next free "base (n).pst" beside the given file and makes it the current
            // store. Any existing " (k)" suffix is cut from the base first, so numbering restarts
            // from the base: for box (1).pst it tries box (1).pst, then box (2).pst, and stops at
            // the first free name. Returns the new path, or an empty string when the store could
            // not be created.
            string m_objMethodName = "splitNewPST";
            string msFileName = "";
            try
            {
                msFileName = p_pstFileName;
                int count = 0;
                // The loop starts from the given name, which normally exists, so at least one
                // numbered name is tried.
                while (File.Exists(msFileName))
                {
                    count = count + 1;
                    string temp_str = Path.GetFileNameWithoutExtension(p_pstFileName);
                    // Everything from the last '(' is removed, including brackets that belong to
                    // the original name: a(b).pst gives the base a and the new file a (1).pst.
                    if (temp_str.Contains("("))
                    {
                        temp_str = temp_str.Substring(0, temp_str.LastIndexOf("("));
                    }
                    msFileName = Path.Combine(Path.GetDirectoryName(p_pstFileName), temp_str.Trim() + " (" + count + ").pst");
                }
                // Because the chosen name does not exist yet, CreatePST keeps it as is; it
                // disposes the old store, makes the new one current, updates both path fields and
                // creates the standard folders in the new part.
                bool blOK = CreatePST(msFileName, TORTEZA.Writer.SysWriterCommon.Mode.CREATE);
                if (!blOK)
                {
                    msFileName = "";
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, m_objMethodName + "::: Error while  Splitting pst due to :- ", ex.Message);
            }
            return msFileName;
        }
        #endregion

        #region Add
        /// <summary>
        /// Routes one item to the saver for its class and fills the item info that the caller
        /// reports. Mail and appointments also record subject, source file, saved PST path, source
        /// id and the MD5 and SHA1 values; the other types record only their item type. A class the
        /// switch does not handle leaves the result as the caller set it, which is false.
        /// </summary>
        private void Add(ref bool f_itemCreated, ref string FolderPath, TORTEZA.SysMessagingItems.GenericMessageItem f_messageItem, ref TORTEZA.Writer.ItemInfo f_InfoObj)
        {
            TORTEZA.SysMessagingItems.IPMClassType m_IPMType = f_messageItem.m_objIPMClassType;
            TORTEZA.SysMessagingItems.Mail mailObj = null;
            switch (m_IPMType)
            {
                case TORTEZA.SysMessagingItems.IPMClassType.Mail:
                    mailObj = (TORTEZA.SysMessagingItems.Mail)f_messageItem;
                    String tmpEmlPath = mailObj.m_strEMLFilePath;
                    string NewPsftempFileName = null;
                    if (!String.IsNullOrEmpty(FolderPath))
                    {
                        // Placeholder names for the inbox, sent and drafts folders are replaced by
                        // the names CreatePST gives its standard folders, so ($Sent)\Old becomes
                        // Sent Items\Old. The change is written back through the ref parameter.
                        if (FolderPath.Contains(@"($Inbox)")) FolderPath = FolderPath.Replace(@"($Inbox)", @"Inbox");
                        if (FolderPath.Contains(@"($Sent)")) FolderPath = FolderPath.Replace(@"($Sent)", @"Sent Items");
                        if (FolderPath.Contains(@"($Drafts)")) FolderPath = FolderPath.Replace(@"($Drafts)", @"Drafts");
                    }
                    // The current part path is passed for the free-space check; the out name it
                    // returns is the same path and is not used further.
                    f_itemCreated = saveSysEmailToPST(mailObj, tmpEmlPath, FolderPath, m_pstFileName, out NewPsftempFileName, TORTEZA.SysMessagingItems.FolderType.Mail);
                    TORTEZA.SysMessagingItems.Mail tempObj = (TORTEZA.SysMessagingItems.Mail)f_messageItem;
                    f_InfoObj.Subject = mailObj.Subject;
                    f_InfoObj.Type = TORTEZA.Writer.ItemType.MailItem;
                    f_InfoObj.EmlPath = mailObj.m_strEMLFilePath;
                    // Reports the path CreatePST last created, which after a split names the
                    // newest part and after opening an existing file keeps whatever value it had
                    // before.
                    f_InfoObj.SavedFilePath = m_pstFileNAME;
                    // The id comes from the source message, not from anything the PST assigns.
                    f_InfoObj.ExportedEntryID = tempObj.m_objMailID.GetUniqueID();
                    f_InfoObj.MD5 = tempObj.MD5;
                    f_InfoObj.SHA1 = tempObj.SHA1;
                    f_InfoObj.Subject = tempObj.Subject;
                    tempObj = null;
                    break;
                case TORTEZA.SysMessagingItems.IPMClassType.Contact:
                    // Contacts and distribution lists both resolve their folder as a contact
                    // folder.
                    f_itemCreated = saveContactItemToPST((TORTEZA.SysMessagingItems.ContactItem)f_messageItem, FolderPath, TORTEZA.SysMessagingItems.FolderType.Contact);
                    f_InfoObj.Type = TORTEZA.Writer.ItemType.ContactItem;
                    break;
                case TORTEZA.SysMessagingItems.IPMClassType.DistributionList:
                    f_itemCreated = saveDistLstItemToPST((TORTEZA.SysMessagingItems.DistListItem)f_messageItem, FolderPath, TORTEZA.SysMessagingItems.FolderType.Contact);
                    f_InfoObj.Type = TORTEZA.Writer.ItemType.DistributionItem;
                    break;
                case TORTEZA.SysMessagingItems.IPMClassType.Appointment:
                    // The three-argument overload is used: it stores the ICS file as is when that
                    // file loads, and otherwise builds the appointment from the item's fields.
                    f_itemCreated = saveAppoinmentToPST((TORTEZA.SysMessagingItems.AppointmentItem)f_messageItem, FolderPath, TORTEZA.SysMessagingItems.FolderType.Appointment);
                    TORTEZA.SysMessagingItems.AppointmentItem tempAppointObj = (TORTEZA.SysMessagingItems.AppointmentItem)f_messageItem;
                    f_InfoObj.Subject = ((TORTEZA.SysMessagingItems.AppointmentItem)f_messageItem).Subject;
                    f_InfoObj.Type = TORTEZA.Writer.ItemType.AppointmentItem;
                    f_InfoObj.EmlPath = ((TORTEZA.SysMessagingItems.AppointmentItem)f_messageItem).ICSPath;
                    f_InfoObj.SavedFilePath = m_pstFileNAME;
                    f_InfoObj.ExportedEntryID = tempAppointObj.Appointment_ID.GetUniqueID();
                    f_InfoObj.MD5 = tempAppointObj.MD5;
                    f_InfoObj.SHA1 = tempAppointObj.SHA1;
                    f_InfoObj.Subject = tempAppointObj.Subject;
                    tempAppointObj = null;
                    break;
                case TORTEZA.SysMessagingItems.IPMClassType.Task:
                    f_itemCreated = saveTaskItemToPST((TORTEZA.SysMessagingItems.TaskItem)f_messageItem, FolderPath, TORTEZA.SysMessagingItems.FolderType.Task);
                    f_InfoObj.Type = TORTEZA.Writer.ItemType.TaskItem;
                    break;
                case TORTEZA.SysMessagingItems.IPMClassType.stickynote:
                    f_itemCreated = saveNoteItemToPST((TORTEZA.SysMessagingItems.NoteItem)f_messageItem, FolderPath, TORTEZA.SysMessagingItems.FolderType.Note);
                    f_InfoObj.Type = TORTEZA.Writer.ItemType.NoteItem;
                    break;
                case TORTEZA.SysMessagingItems.IPMClassType.Journal:
                    f_itemCreated = saveJournalItemToPST((TORTEZA.SysMessagingItems.JournalItem)f_messageItem, FolderPath, TORTEZA.SysMessagingItems.FolderType.Journel);
                    f_InfoObj.Type = TORTEZA.Writer.ItemType.Journal;
                    break;
            }

            f_messageItem = null;
        }
        #endregion
        #region saveDistLstItemToPST
        /// <summary>
        /// Builds a distribution list from the members that have an e-mail address and adds it to
        /// the resolved folder. An empty list name is logged and returns false; entries without an
        /// address, or that are not distribution entries, are left out. The folder's container
        /// class is set to IPF.Contact for the add and set back to the saved value afterwards, with
        /// errors from either change ignored. When the folder could not be resolved nothing is
        /// collected and the add throws, so the result is false.
        /// </summary>
        private bool saveDistLstItemToPST(TORTEZA.SysMessagingItems.DistListItem p_objDistListItem, string p_strFolderPath, TORTEZA.SysMessagingItems.FolderType p_FolderType)
        {
            bool booResult = false;
            MapiDistributionList adDistributionItem = null;
            FolderInfo m_objAspFolder = null;
            TORTEZA.SysMessagingItems.DistListEntry m_objDistEntry = null;
            MapiDistributionListMember asMember = null;
            string container = null;
            try
            {
                m_objAspFolder = createAsposeFolder(p_strFolderPath, p_FolderType);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "saveDistLstItemToPST", "Error while reading contact folder from PST file due to :- " + ex.Message, ex);
            }
            try
            {
                // Created outside the folder check, so an unresolved folder still reaches the
                // list-name check with an empty collection.
                MapiDistributionListMemberCollection col = new MapiDistributionListMemberCollection();
                if (null != m_objAspFolder)
                {
                    container = m_objAspFolder.ContainerClass;
                    if (null != p_objDistListItem.Members)
                    {
                        foreach (object obj in p_objDistListItem.Members)
                        {
                            try
                            {
                                // A member of another type fails this cast; the per-member catch
                                // logs it and moves on to the next member.
                                m_objDistEntry = (TORTEZA.SysMessagingItems.DistListEntry)obj;
                                if (!String.IsNullOrEmpty(m_objDistEntry.EmailID))
                                {
                                    asMember = new MapiDistributionListMember(m_objDistEntry.Name, m_objDistEntry.EmailID);
                                    asMember.AddressType = m_objDistEntry.Type;

                                    // The entry id string is stored as its UTF-8 bytes, not
                                    // decoded from any other encoding.
                                    if (null != m_objDistEntry.EntryID) asMember.EntryId = System.Text.Encoding.UTF8.GetBytes(m_objDistEntry.EntryID);
                                    col.Add(asMember);
                                }

                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, "saveDistLstItemToPST", ex);
                            }
                        }
                    }
                }
                m_objDistEntry = null;
                // Only the list name decides whether the item is saved: a named list whose members
                // were all skipped is still created with an empty collection.
                if (!String.IsNullOrEmpty(p_objDistListItem.DLName)) adDistributionItem = new MapiDistributionList(p_objDistListItem.DLName, col);
                else
                {
                    m_objLogFile.LogError(className, "saveDistLstItemToPST", "Distribution List members found empty, can't save item");
                    return booResult;
                }
                try
                {
                    // The class is switched only for the duration of this add; a folder whose
                    // saved class was null gets null passed back, and any error from that is
                    // ignored.
                    m_objAspFolder.ChangeContainerClass("IPF.Contact");
                }
                catch { }
                m_objAspFolder.AddMapiMessageItem(adDistributionItem);
                try
                {
                    m_objAspFolder.ChangeContainerClass(container);
                }
                catch { }

                booResult = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "saveDistLstItemToPST", ex);
            }
            return booResult;
        }
        #endregion
        #region CreatePSTSplit
        /// <param name="p_filePath"></param>
        /// <returns></returns>
        private bool CreatePSTSplit(string p_filePath)
        {
            // Creates a Unicode PST at exactly the given path and makes it current. Unlike
            // CreatePST it does not look for a free name, dispose the previous store, create the
            // standard folders or set the display name; on any exception it logs and returns
            // false.
            string m_objMethodName = "createPST";
            try
            {
                License license = new License();
                m_ObjPersonalStorage = PersonalStorage.Create(p_filePath, FileFormatVersion.Unicode);
                m_pstFileName = p_filePath;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, m_objMethodName, "Error while creating new pst due to :- " + ex.Message);
                return false;
            }
            finally
            {

            }
            return true;
        }
        #endregion

        #region saveSysEmail
        /// <summary>
        /// Writes one mail and returns true only when it was added to the folder. With a resolved
        /// folder and a source file path, the file is loaded by its extension (.eml, .emlx or
        /// .msg), overlaid with the item's own fields, converted to MAPI, given raw properties and
        /// added after a free-space check. Without a file path, or when the folder could not be
        /// resolved, the message is built from the item's fields; with no folder its final add
        /// throws and the result is false. Both messages are disposed in the finally block.
        /// </summary>
        private bool saveSysEmailToPST(TORTEZA.SysMessagingItems.Mail p_sysEmail, string p_tmpEmlPath, string p_folderPath, string p_pstFileName, out string p_NewPstFileName, TORTEZA.SysMessagingItems.FolderType p_FolderType)
        {
            string m_objMethodName = "saveSysEmailToPST";
            // The out path always equals the input path; nothing in this method changes it.
            p_NewPstFileName = p_pstFileName;
            bool m_booResult = false;
            bool m_booAttachmentItem = false;
            MailMessage m_emlMsg = null;
            MapiMessage m_mapiMsg = null;
            FolderInfo m_objAspFolder = null;
            // Reset per mail so reply-to addresses from the previous message cannot be written
            // into this one.
            m_strReplyTo = null;

            try
            {
                try
                {
                    #region Create PST if not present
                    // Repeats the callers' existence and size checks right before the write, so a
                    // missing file is recreated and a full part is left for a new one here too.
                    if (!File.Exists(m_pstFileName))
                    {
                        CreatePST(m_pstFileName, TORTEZA.Writer.SysWriterCommon.Mode.CREATE);
                    }
                    #endregion

                    #region Files>4GB Split in 2-3 PST's (PART ONE)
                    SplitPSTIfMaxSizeExceeded();
                    #endregion
                    #region MAIN_CONVERSION_LOGIC
                    try
                    {
                        string eml_path = p_tmpEmlPath;

                        m_objAspFolder = createAsposeFolder(p_folderPath, p_FolderType);

                        #region Free memory if needed by garbage collector
                        try
                        {
                            // Calculate memory used currently in MB to Call GC
                            if (GC.GetTotalMemory(false) / 1024 / 1024 > 500)
                            {
                                GC.Collect();
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(className, m_objMethodName, "Error while Calculating Memory  " + ex.Message);
                            m_objLogFile.LogError(className, m_objMethodName, ex);
                        }

                        #endregion

                        #region Create Mapi From MailMessage
                        if (null != m_objAspFolder && !string.IsNullOrEmpty(eml_path))
                        {
                            #region MAIL MESSAGE FROM EML Path
                            try
                            {
                                // The extension test ignores case, so .EML matches. A path with
                                // any other extension leaves the message null, the conversion
                                // below throws and the retry finds nothing to convert, so the item
                                // reports false.
                                if (Path.GetExtension(eml_path).ToLower() == ".eml")
                                {
                                    try
                                    {
                                        m_emlMsg = MailMessage.Load(eml_path, new EmlLoadOptions());
                                        // Reply-to addresses are copied into the field and then
                                        // removed from the message, so the conversion does not
                                        // carry them; addByPropertyTag writes them as raw
                                        // properties instead.
                                        if (m_emlMsg.ReplyToList.Count > 0)
                                        {
                                            int i = 0;
                                            m_strReplyTo = new string[m_emlMsg.ReplyToList.Count];
                                            foreach (MailAddress addr in m_emlMsg.ReplyToList)
                                            {
                                                m_strReplyTo[i] = addr.Address.ToString();
                                                i++;
                                            }
                                            m_emlMsg.ReplyToList.Clear();
                                        }
                                    }
                                    catch (System.OutOfMemoryException)
                                    {
                                        // One retry after a full collection; a second
                                        // OutOfMemoryException falls to the general catch further
                                        // down.
                                        GC.Collect();
                                        m_objLogFile.LogError(className, m_objMethodName, "Error while loading file in mapimessage due to outOfMemoryException.");
                                        m_objLogFile.LogError(className, m_objMethodName, "SUBJECT FAILED=>" + p_sysEmail.Subject);
                                        m_emlMsg = MailMessage.Load(eml_path, new EmlLoadOptions());
                                    }
                                }
                                if (Path.GetExtension(eml_path).ToLower() == ".emlx")
                                {
                                    try
                                    {
                                        m_emlMsg = MailMessage.Load(eml_path, new EmlxLoadOptions());
                                    }
                                    catch (OutOfMemoryException)
                                    {
                                        m_objLogFile.LogError(className, m_objMethodName, "Error while loading file in mapimessage due to outOfMemoryException.");
                                        GC.Collect();
                                        m_emlMsg = MailMessage.Load(eml_path, new EmlxLoadOptions());
                                    }
                                }
                                if (Path.GetExtension(eml_path).ToLower() == ".msg")
                                {
                                    try
                                    {
                                        m_emlMsg = MailMessage.Load(eml_path, new MsgLoadOptions());
                                    }
                                    catch (OutOfMemoryException)
                                    {
                                        m_objLogFile.LogError(className, m_objMethodName, "Error while loading file in mapimessage due to outOfMemoryException.");
                                        GC.Collect();
                                        m_emlMsg = MailMessage.Load(eml_path, new MsgLoadOptions());
                                    }
                                }
                                // Runs before the conversion so the item's recipients, subject,
                                // dates, priority and body replace the values read from the file.
                                setpropertyToMailObject(ref m_emlMsg, p_sysEmail);
                                m_mapiMsg = MapiMessage.FromMailMessage(m_emlMsg, MapiConversionOptions.UnicodeFormat);
                                // True marks a loaded file, so the creation, deferred delivery,
                                // expiry, modification and received times from the file are not
                                // overwritten.
                                addByPropertyTag(ref m_mapiMsg, p_sysEmail, true);
                                #region Check If SPACE is full then raise FULL EVENT
                                // May raise the drive-full event when little space is left;
                                // DiskFullContinue then decides whether the add happens. When it
                                // is false the message is disposed without being added and the
                                // result stays false.
                                CheckFreeSpaceIfFull(p_pstFileName);

                                #endregion
                                //Add item only if Space is under control, raised Full event enables cancel button import icon window
                                if (DiskFullContinue)
                                {
                                    m_objAspFolder.AddMessage(m_mapiMsg);
                                    m_booResult = true;
                                }
                                // Disposed and cleared here so the finally block does not dispose
                                // it again.
                                m_mapiMsg.Dispose();
                                m_mapiMsg = null;
                            }
                            #region ERROR_LOG
                            catch (IOException adIOe)
                            {
                                // Same drive-full handling as in CreatePST; in either case the
                                // mail reports false.
                                if ((adIOe.HResult & 0xFFFF) == 0x70 || (adIOe.HResult & 0xFFFF) == 0x27)
                                {
                                    RaiseOnExportDriveFull();
                                }
                                else
                                {
                                    m_objLogFile.LogError(className, m_objMethodName, "Error while loading file in mapimessage due to " + adIOe.Message);
                                    m_objLogFile.LogError(className, m_objMethodName, adIOe);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any other failure gets one more attempt after a full collection:
                                // if the file was loaded, a fresh MAPI message is built from it
                                // and added without the free-space check. If loading itself failed
                                // there is nothing to retry and the result stays false.
                                m_objLogFile.LogError(className, m_objMethodName, "SUBJECT FAILED=>" + p_sysEmail.Subject + "GOING FOR DISPOSE MEMORY AND TRYING AGAIN");
                                m_objLogFile.LogError(className, m_objMethodName, ex);
                                try
                                {
                                    GC.Collect();
                                    #region Create Another Mail Message From base MailMessage Object
                                    if (null != m_emlMsg)
                                    {
                                        m_mapiMsg = MapiMessage.FromMailMessage(m_emlMsg, MapiConversionOptions.UnicodeFormat);
                                        addByPropertyTag(ref m_mapiMsg, p_sysEmail, true);
                                        m_objAspFolder.AddMessage(m_mapiMsg);
                                        m_booResult = true;
                                    }
                                    if (null != m_mapiMsg) m_mapiMsg.Dispose();
                                    m_mapiMsg = null;
                                    #endregion
                                }
                                catch (Exception anotherException)
                                {
                                    m_objLogFile.LogError(className, m_objMethodName, "SUBJECT FAILED=>" + p_sysEmail.Subject);
                                    m_objLogFile.LogError(className, m_objMethodName, "MAIL FAILED");
                                    m_objLogFile.LogError(className, m_objMethodName, anotherException);


                                }
                            }
                            #endregion
                            #endregion
                        }
                        else
                        {
                            #region MAIL MESSAGE FROM OBJECTS
                            // Fallback: the message is built field by field from the item, each
                            // field in its own try so one bad value only loses that field.
                            m_emlMsg = new MailMessage();

                            #region TO
                            try
                            {
                                // An empty To gets a single space as its address; a failure in
                                // either case is only logged.
                                if (!String.IsNullOrEmpty(p_sysEmail.To))
                                    m_emlMsg.To = new MailAddress(p_sysEmail.To, true);
                                else
                                    m_emlMsg.To.Add(" ");
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, ex);
                            }
                            #endregion

                            #region SUBJECT
                            try
                            {
                                if (!String.IsNullOrEmpty(p_sysEmail.Subject))
                                    m_emlMsg.Subject = p_sysEmail.Subject;
                                else
                                    m_emlMsg.Subject = "";
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, ex);
                            }
                            #endregion

                            #region From
                            try
                            {
                                if (!String.IsNullOrEmpty(p_sysEmail.SenderEmailAddress))
                                    m_emlMsg.From = new MailAddress(p_sysEmail.SenderEmailAddress, true);
                                else
                                    m_emlMsg.From = new MailAddress(" ");
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, ex);
                            }
                            #endregion

                            #region BCC
                            try
                            {
                                if (!String.IsNullOrEmpty(p_sysEmail.BCC))
                                    m_emlMsg.Bcc = new MailAddress(p_sysEmail.BCC, true);
                                else
                                    m_emlMsg.Bcc = new MailAddress(String.Empty);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, ex);
                            }
                            #endregion

                            #region CC
                            try
                            {
                                if (!String.IsNullOrEmpty(p_sysEmail.CC))
                                    m_emlMsg.CC = new MailAddress(p_sysEmail.CC, true);
                                else
                                    m_emlMsg.CC = new MailAddress(" ");
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, ex);
                            }
                            #endregion

                            #region Date
                            try
                            {
                                DateTime tempSentDT = p_sysEmail.SentOn;
                                // A SentOn of MinValue is replaced by the FILETIME zero point that
                                // FromFileTimeUtc(0) returns.
                                if (p_sysEmail.SentOn != DateTime.MinValue)
                                    m_emlMsg.Date = p_sysEmail.SentOn;
                                else
                                    m_emlMsg.Date = DateTime.FromFileTimeUtc(0);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, ex);
                            }
                            #endregion

                            #region Importance
                            try
                            {
                                // Only 0, 1 and 2 are mapped, to Low, Normal and High; any other
                                // value leaves the default priority.
                                if (p_sysEmail.Importance >= 0 && p_sysEmail.Importance <= 2) m_emlMsg.Priority = p_sysEmail.Importance == 0 ? MailPriority.Low : p_sysEmail.Importance == 1 ? MailPriority.Normal : MailPriority.High;
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, ex);
                            }
                            #endregion

                            #region ReplytoText
                            try
                            {
                                if (!String.IsNullOrEmpty(p_sysEmail.ReplyTo)) m_emlMsg.ReplyToList = new MailAddress(p_sysEmail.ReplyTo);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, ex);
                            }
                            #endregion

                            #region BODY

                            try
                            {
                                // Plain and HTML bodies are both set when both exist; the HTML
                                // flag is set only with an HTML body.
                                if (!String.IsNullOrEmpty(p_sysEmail.Body))
                                    m_emlMsg.Body = p_sysEmail.Body;
                                if (!String.IsNullOrEmpty(p_sysEmail.HTMLBody))
                                {
                                    m_emlMsg.HtmlBody = p_sysEmail.HTMLBody;
                                    m_emlMsg.IsBodyHtml = true;
                                }

                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, ex);
                            }

                            #endregion

                            #region ATTACHMENT
                            try
                            {
                                if (null != p_sysEmail.Attachments)
                                {
                                    if (p_sysEmail.Attachments.Count > 0)
                                    {
                                        string m_strcid = "";
                                        for (Int16 icount = 0; icount < p_sysEmail.Attachments.Count; icount++)
                                        {
                                            Aspose.Email.Attachment attach = null;
                                            try
                                            {
                                                TORTEZA.SysMessagingItems.Attachment objAttach = (TORTEZA.SysMessagingItems.Attachment)p_sysEmail.Attachments[icount];
                                                // Hidden attachments are treated as inline content:
                                                // each becomes a linked resource and an image tag in
                                                // the cid string. Visible ones are added as ordinary
                                                // attachments read from their file path.
                                                if (objAttach.Hidden)
                                                    m_booAttachmentItem = true;
                                                else
                                                    m_booAttachmentItem = false;
                                                if (null != objAttach && m_booAttachmentItem)
                                                {
                                                    GetCIDString(ref m_emlMsg, objAttach, ref m_strcid);
                                                }
                                                if (!m_booAttachmentItem)
                                                {
                                                    attach = new Aspose.Email.Attachment(objAttach.Attachment_Path);
                                                    m_emlMsg.AddAttachment(attach);
                                                    // Cleared after a successful add so the finally
                                                    // block does not dispose an attachment the message
                                                    // now holds; it is disposed there only when the add
                                                    // failed.
                                                    attach = null;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                m_objLogFile.LogError(className, m_objMethodName, ex);
                                            }
                                            finally
                                            {
                                                if (null != attach) attach.Dispose();
                                                attach = null;
                                            }
                                        }
                                        // Runs whenever the item has attachments, even if none
                                        // were hidden, so in that case the message always gets an
                                        // HTML view and a plain view of its body; the HTML view
                                        // ends with the collected image tags.
                                        AddInlineAttachmentFromCid(ref m_emlMsg, m_strcid);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, ex);
                            }
                            #endregion
                            // Converted before flags, read state, RTF body and raw properties are
                            // applied, so those are set on the MAPI message rather than on the
                            // MailMessage.
                            m_mapiMsg = MapiMessage.FromMailMessage(m_emlMsg, MapiConversionOptions.UnicodeFormat);

                            #region Mapi Message Priorities

                            try
                            {
                                DateTime m_startTime = DateTime.MinValue;
                                DateTime m_reminderTime = DateTime.MinValue;
                                DateTime m_dueTime = DateTime.MinValue;

                                DateTime tempFlag = p_sysEmail.FlagDueBy;
                                // Each date counts only when strictly between MinValue and
                                // MaxValue; otherwise its slot stays MinValue.
                                if (p_sysEmail.FlagDueBy > DateTime.MinValue && p_sysEmail.FlagDueBy < DateTime.MaxValue)
                                    m_startTime = p_sysEmail.FlagDueBy;

                                DateTime tempReminder = p_sysEmail.ReminderTime;
                                if (p_sysEmail.ReminderTime > DateTime.MinValue && p_sysEmail.ReminderTime < DateTime.MaxValue)
                                    m_reminderTime = p_sysEmail.ReminderTime;

                                DateTime tempExpiry = p_sysEmail.ExpiryTime;
                                if (p_sysEmail.ExpiryTime > DateTime.MinValue && p_sysEmail.ExpiryTime < DateTime.MaxValue)
                                    m_dueTime = p_sysEmail.ExpiryTime;

                                // A follow-up flag is set when the item has any flag status or a
                                // valid due date. FlagDueBy goes into the start argument and
                                // ExpiryTime into the due argument of the options.
                                if (p_sysEmail.FlagStatus != 0 || m_startTime != DateTime.MinValue)
                                    FollowUpManager.SetOptions(m_mapiMsg, new FollowUpOptions("Follow Up", m_startTime, m_dueTime, m_reminderTime));
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, ex);
                            }

                            #endregion

                            #region Check If Unread
                            try
                            {
                                // Clears only the read bit and keeps every other flag;
                                // addByPropertyTag does the same again, which has no further
                                // effect.
                                if (p_sysEmail.UnRead) m_mapiMsg.SetMessageFlags(m_mapiMsg.Flags & ~MapiMessageFlags.MSGFLAG_READ);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, ex);
                            }
                            #endregion

                            #region RTFBody
                            try
                            {
                                // Applied after conversion, on the MAPI message itself.
                                if (!String.IsNullOrEmpty(p_sysEmail.RTFBody)) m_mapiMsg.BodyRtf = p_sysEmail.RTFBody;
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, m_objMethodName, ex);
                            }
                            #endregion

                            #region Add Byproperty Tag
                            // False lets the item's time properties be written, because no file
                            // supplied them.
                            addByPropertyTag(ref m_mapiMsg, p_sysEmail, false);
                            #endregion

                            m_objAspFolder.AddMessage(m_mapiMsg);
                            m_booResult = true;
                            #endregion
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(className, m_objMethodName + "::: Creating Mail Outer->", " Exception :" + ex);
                        m_booResult = false;
                        m_objLogFile.LogError(className, m_objMethodName, "SUBJECT FAILED=>" + p_sysEmail.Subject);
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(className, m_objMethodName + "::: Outer loop ->", " Exception :" + ex);
                    m_booResult = false;
                    m_objLogFile.LogError(className, m_objMethodName, "SUBJECT FAILED=>" + p_sysEmail.Subject);
                }
            }
            finally
            {
                m_objAspFolder = null;
                // Disposes whichever messages are still held, whether the write succeeded or
                // failed.
                if (null != m_mapiMsg) m_mapiMsg.Dispose();
                m_mapiMsg = null;
                if (null != m_emlMsg) m_emlMsg.Dispose();
                m_emlMsg = null;
            }
            return m_booResult;
        }
        #endregion

        #region CheckFreeSpaceIfFull
        /// <summary>
        /// Check free space if full then raise EVENT
        /// </summary>
        /// <param name="p_path"></param>
        private void CheckFreeSpaceIfFull(string p_path)
        {
            // Raises the drive-full event when the drive holding the path has 104857600 bytes (100
            // MiB) or less available, for example 80 MiB free. The drive is taken from the root of
            // the path's directory. Any exception, such as a null path or a root that DriveInfo
            // cannot represent, is swallowed and no event is raised.
            try
            {
                FileInfo file = new FileInfo(p_path);
                DriveInfo drive = new DriveInfo(file.Directory.Root.FullName);

                long freespace = drive.AvailableFreeSpace;
                const long maxFreeSpace = 104857600;
                if (freespace <= maxFreeSpace)
                {
                    RaiseOnExportDriveFull();
                }
            }
            catch (Exception)
            { }
        }
        #endregion

        #region setpropertyToMailObject
        /// <summary>
        /// Set property to Message obj
        /// </summary>
        /// <param name="p_Objmailmessage"></param>
        /// <param name="p_Mail"></param>
        private void setpropertyToMailObject(ref MailMessage p_Objmailmessage, TORTEZA.SysMessagingItems.Mail p_Mail)
        {
            // Copies the item's fields onto a message loaded from a file. Each field group has its
            // own try, so a bad value in one group leaves the others intact, and most failures are
            // dropped without logging. Lists are split on ';' when the value contains one and on
            // ',' otherwise: a;b,c gives a and b,c.
            string[] m_arrRecipients = null;
            string[] m_arrCC = null;
            string[] m_arrBCC = null;
            Encoding encoding = null;
            try
            {
                try
                {
                    // An unknown or unsupported code page throws here and is ignored, leaving the
                    // file's encodings.
                    encoding = Encoding.GetEncoding(p_Mail.InternetCodepage);
                    p_Objmailmessage.BodyEncoding = encoding;
                    p_Objmailmessage.SubjectEncoding = encoding;
                }
                catch (Exception)
                { }
                #region Subject
                // Assigned without a check, so an empty item subject clears the subject read from
                // the file.
                p_Objmailmessage.Subject = p_Mail.Subject;
                #endregion
                #region To/ReplyTo
                try
                {
                    // The file's To list is cleared only when the item has its own To. Reply-to
                    // from the item is applied only in the else branch, so it is used only when To
                    // is empty.
                    if (!String.IsNullOrEmpty(p_Mail.To))
                    {
                        if (null != p_Objmailmessage.To && p_Objmailmessage.To.Count > 0) p_Objmailmessage.To.Clear();

                        if (p_Mail.To.Contains(";") || p_Mail.To.Contains(","))
                        {
                            if (p_Mail.To.Contains(";")) m_arrRecipients = p_Mail.To.Split(';');
                            else if (p_Mail.To.Contains(",")) m_arrRecipients = p_Mail.To.Split(',');

                            foreach (string toString in m_arrRecipients)
                            {
                                try
                                {
                                    // Entries with '@' and no CN= use the one-argument
                                    // constructor; all others use the two-argument form with true.
                                    // A failing entry is skipped silently.
                                    if (toString.Contains("@") && !toString.Contains("CN=")) p_Objmailmessage.To.Add(new MailAddress(toString));
                                    else p_Objmailmessage.To.Add(new MailAddress(toString, true));
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        else
                        {
                            // For a single value the test differs from the list case: '@' or CN=
                            // selects the one-argument constructor.
                            if (p_Mail.To.Contains("@") || p_Mail.To.Contains("CN=")) p_Objmailmessage.To.Add(new MailAddress(p_Mail.To));
                            else p_Objmailmessage.To.Add(new MailAddress(p_Mail.To, true));
                        }
                        m_arrRecipients = null;
                    }
                    else if (!String.IsNullOrEmpty(p_Mail.ReplyTo))
                    {
                        if (p_Mail.ReplyTo.Contains(";") || p_Mail.ReplyTo.Contains(","))
                        {
                            if (p_Mail.ReplyTo.Contains(";")) m_arrRecipients = p_Mail.ReplyTo.Split(';');
                            else if (p_Mail.ReplyTo.Contains(","))
                                m_arrRecipients = p_Mail.ReplyTo.Split(',');

                            if (!String.IsNullOrEmpty(p_Mail.ReplyTo))
                            {
                                // The file's reply-to list is emptied before the item's entries
                                // are added.
                                if (p_Objmailmessage.ReplyToList.Count > 0)
                                {
                                    p_Objmailmessage.ReplyToList.Clear();
                                }
                            }

                            foreach (string toString in m_arrRecipients)
                            {
                                try
                                {
                                    if (!String.IsNullOrEmpty(toString))
                                    {
                                        // Spaces are removed only for the emptiness test; the
                                        // entry added keeps its original spacing.
                                        string toStringReplace = toString.Replace(" ", String.Empty);

                                        if (!String.IsNullOrEmpty(toStringReplace))
                                        {
                                            // Entries without '@' use the two-argument form and
                                            // all others the one-argument form.
                                            if (!toString.Contains("@") && (toStringReplace != ">" || toStringReplace != "<"))
                                            {
                                                p_Objmailmessage.ReplyToList.Add(new MailAddress(toString, true));
                                            }
                                            else
                                            {
                                                p_Objmailmessage.ReplyToList.Add(new MailAddress(toString));
                                            }
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        else
                        {
                            if (p_Mail.ReplyTo.Contains("@"))
                            {
                                // A single value replaces the whole reply-to list rather than
                                // adding to it.
                                p_Objmailmessage.ReplyToList = new MailAddress(p_Mail.ReplyTo);
                            }
                            else
                            {
                                p_Objmailmessage.ReplyToList = new MailAddress(p_Mail.ReplyTo, true);
                            }
                        }
                        m_arrRecipients = null;
                    }
                }
                catch (Exception)
                {
                }
                #endregion
                #region CC

                try
                {
                    if (!String.IsNullOrEmpty(p_Mail.CC))
                    {
                        // Unlike To, empty entries are skipped. Entries with '@', or without CN=,
                        // use the one-argument constructor; only CN= entries without '@' use the
                        // two-argument form.
                        if (null != p_Objmailmessage.CC && p_Objmailmessage.CC.Count > 0) p_Objmailmessage.CC.Clear();
                        try
                        {
                            if (p_Mail.CC.Contains(";") || p_Mail.CC.Contains(","))
                            {
                                if (p_Mail.CC.Contains(";")) m_arrCC = p_Mail.CC.Split(';');
                                else if (p_Mail.CC.Contains(",")) m_arrCC = p_Mail.CC.Split(',');

                                foreach (string toString in m_arrCC)
                                {
                                    try
                                    {
                                        if (!String.IsNullOrEmpty(toString))
                                        {
                                            if (toString.Contains("@") || !toString.Contains("CN=")) p_Objmailmessage.CC.Add(new MailAddress(toString));
                                            else p_Objmailmessage.CC.Add(new MailAddress(toString, true));
                                        }

                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                            else
                            {
                                if (p_Mail.CC.Contains("@") || !p_Mail.CC.Contains("CN=")) p_Objmailmessage.CC.Add(new MailAddress(p_Mail.CC));
                                else p_Objmailmessage.CC.Add(new MailAddress(p_Mail.CC, true));
                            }
                            m_arrCC = null;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception)
                {
                }
                #endregion

                #region BCC
                try
                {
                    if (!string.IsNullOrEmpty(p_Mail.BCC))
                    {
                        if (null != p_Objmailmessage.Bcc && p_Objmailmessage.Bcc.Count > 0)
                        {
                            p_Objmailmessage.Bcc.Clear();
                        }
                        if (p_Mail.BCC.Contains(";") || p_Mail.BCC.Contains(","))
                        {
                            // Same address test as CC, but one try covers the whole loop, so the
                            // first BCC entry that throws stops the remaining entries from being
                            // added.
                            try
                            {
                                if (p_Mail.BCC.Contains(";")) m_arrBCC = p_Mail.BCC.Split(';');
                                else if (p_Mail.BCC.Contains(",")) m_arrBCC = p_Mail.BCC.Split(',');

                                foreach (string toString in m_arrBCC)
                                {
                                    if (!String.IsNullOrEmpty(toString))
                                    {
                                        if (toString.Contains("@") || !toString.Contains("CN=")) p_Objmailmessage.Bcc.Add(new MailAddress(toString));
                                        else p_Objmailmessage.Bcc.Add(new MailAddress(toString, true));
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else
                        {
                            if (p_Mail.BCC.Contains("@") || !p_Mail.BCC.Contains("CN=")) p_Objmailmessage.Bcc.Add(new MailAddress(p_Mail.BCC));
                            else p_Objmailmessage.Bcc.Add(new MailAddress(p_Mail.BCC, true));
                        }
                        m_arrBCC = null;
                    }
                }
                catch (Exception)
                {
                }
                #endregion

                #region Importance
                try
                {
                    // Values outside 0 to 2 leave the priority from the file unchanged.
                    switch (p_Mail.Importance)
                    {
                        case 0:
                            p_Objmailmessage.Priority = MailPriority.Low;
                            break;
                        case 1:
                            p_Objmailmessage.Priority = MailPriority.Normal;
                            break;
                        case 2:
                            p_Objmailmessage.Priority = MailPriority.High;
                            break;
                    }
                }
                catch (Exception)
                {
                }
                #endregion

                #region Received Date Time
                // Both dates write the same field and SentOn is applied second, so when both are
                // valid the message date is SentOn.
                if (p_Mail.ReceivedDateTime != DateTime.MinValue && p_Mail.ReceivedDateTime != DateTime.MaxValue)
                {
                    p_Objmailmessage.Date = p_Mail.ReceivedDateTime;
                }
                #endregion

                #region Sent On
                if (p_Mail.SentOn != DateTime.MinValue && p_Mail.SentOn != DateTime.MaxValue)
                {
                    p_Objmailmessage.Date = p_Mail.SentOn;
                }
                #endregion

                #region Body
                if (null != p_Mail)
                {
                    // The plain body replaces the file's; when it is empty the body prefix is used
                    // instead, and when both are empty the file's body stays. The HTML body read
                    // from the file is not touched.
                    if (!String.IsNullOrEmpty(p_Mail.Body))
                    {
                        p_Objmailmessage.Body = p_Mail.Body;
                    }
                    else if (!string.IsNullOrEmpty(p_Mail.BodyPrefix))
                    { //Add Conditionality Check For Body prefix is applicable for Items With Subject Prefix But No Body.
                        p_Objmailmessage.Body = p_Mail.BodyPrefix;
                    }
                }
                #endregion
                #region Attachments
                if (null != p_Mail.Attachments)
                {
                    if (p_Mail.Attachments.Count > 0)
                    {
                        for (int icounter = 0; icounter < p_Mail.Attachments.Count; icounter++)
                        {
                            try
                            {
                                TORTEZA.SysMessagingItems.Attachment m_Attachment = (TORTEZA.SysMessagingItems.Attachment)p_Mail.Attachments[icounter];
                                if (m_Attachment.Hidden)
                                {
                                    // Looks for the first linked resource whose content-type name
                                    // equals the attachment file name, compared with case.
                                    for (int i = 0; i < p_Objmailmessage.LinkedResources.Count; i++)
                                    {
                                        LinkedResource linkedObj = p_Objmailmessage.LinkedResources[i];
                                        if (m_Attachment.FileName.Equals(linkedObj.ContentType.Name))
                                        {
                                            p_Objmailmessage.LinkedResources[i].ContentId = m_Attachment.ContentID;
                                            p_Objmailmessage.LinkedResources[i].ContentId = linkedObj.ContentId;
                                            break;
                                        }
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(className, "setpropertyToMailObject::: Set content id ->", " Exception :" + ex);
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "setpropertyToMailObject", ex);
            }
            finally
            {

            }
        }
        #endregion
        #region ValidateEmailAddress
        /// <summary>
        /// Remove unnecessary characters from email address.
        /// </summary>
        /// <param name="p_emailAddress"></param>
        /// <returns></returns>
        private string ValidateEmailAddress(string p_emailAddress)
        {
            // Normalises a list of addresses separated by ';' or ','. Each entry loses quotes,
            // apostrophes and all spaces, empty entries and a lone '<' or '>' are dropped, an
            // entry with '<' but no '>' gets "> " appended, and every kept entry is followed by ";
            // ". For example "A B" <ab;cd gives AB<ab> ; cd; . A null or empty input returns null,
            // and any exception returns the input unchanged.
            string p_emailAddressTemp = string.Empty;
            string[] emailReceipientList = null;
            try
            {
                if (string.IsNullOrEmpty(p_emailAddress))
                {
                    return null;
                }

                // ';' wins when both separators occur, so a,b;c splits into a,b and c.
                if (p_emailAddress.Contains(";"))
                {
                    emailReceipientList = p_emailAddress.Split(';');
                }
                else if (p_emailAddress.Contains(","))
                {
                    emailReceipientList = p_emailAddress.Split(',');
                }
                else
                    p_emailAddressTemp = p_emailAddress;

                foreach (string email in emailReceipientList)
                {
                    string tempEmail = email;
                    tempEmail = tempEmail.Replace("\"", "");
                    tempEmail = tempEmail.Replace("'", "");
                    tempEmail = tempEmail.Replace(" ", string.Empty);

                    if (!String.IsNullOrEmpty(tempEmail) && tempEmail != ">" && tempEmail != "<")
                    {
                        if (tempEmail.Contains("<") && !tempEmail.Contains(">"))
                        {
                            p_emailAddressTemp = p_emailAddressTemp + tempEmail + "> " + "; ";
                        }
                        else
                        {
                            p_emailAddressTemp = p_emailAddressTemp + tempEmail + "; ";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "ValidateEmailAddress", ex.Message);
                m_objLogFile.LogError(className, "ValidateEmailAddress", ex.StackTrace);
                p_emailAddressTemp = p_emailAddress;
            }
            return p_emailAddressTemp;
        }
        #endregion

        #region addByPropertyTagMapiMessage
        /// <summary>
        /// Add MapiProperty to MapiMessage Object
        /// </summary>
        /// <param name="p_Messageobj"></param>
        /// <param name="p_sysEmail"></param>
        private void addByPropertyTag(ref MapiMessage p_Messageobj, TORTEZA.SysMessagingItems.Mail p_sysEmail, bool IsLoadEml)
        {
            // Writes raw MAPI properties from the item onto the converted message. The whole body
            // is one try, so the first exception, including an unsupported code page, skips every
            // property after it. Strings go in as UTF-16 bytes, except the subject and reply-to
            // values, which use the item's code page. Time properties are written only when
            // IsLoadEml is false, as 8-byte FILETIME values in UTC.
            string m_objMethodName = "addByProperty";
            MapiProperty mapiProperty = null;
            Encoding encoding = null;
            try
            {
                encoding = Encoding.GetEncoding(p_sysEmail.InternetCodepage);

                #region CodePage
                if (!String.IsNullOrEmpty(p_sysEmail.Subject))
                {
                    // The code page is written only when the item has a subject, as the
                    // BitConverter bytes of the value.
                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_CODE_PAGE_ID, BitConverter.GetBytes(p_sysEmail.InternetCodepage));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }
                #endregion
                #region Subject
                try
                {
                    // The item subject is used only if the converted message has none.
                    if (null != p_Messageobj && String.IsNullOrEmpty(p_Messageobj.Subject))
                    {
                        if (!String.IsNullOrEmpty(p_sysEmail.Subject))
                        {
                            mapiProperty = new MapiProperty(MapiPropertyTag.PR_SUBJECT, encoding.GetBytes(p_sysEmail.Subject));
                            p_Messageobj.SetProperty(mapiProperty);
                            mapiProperty = null;
                        }
                    }
                }
                catch (Exception)
                { }
                #endregion
                #region ReplyTo
                // Every address is written under the same tag, one after another.
                if (null != m_strReplyTo && m_strReplyTo.Length > 0)
                {
                    foreach (string repID in m_strReplyTo)
                    {
                        if (!String.IsNullOrEmpty(repID))
                        {
                            mapiProperty = new MapiProperty(MapiPropertyTag.PR_IN_REPLY_TO_ID, encoding.GetBytes(repID));
                            p_Messageobj.SetProperty(mapiProperty);
                            mapiProperty = null;
                        }
                    }
                }
                #endregion

                #region Contacts
                // Contacts and companies are stored under their standard tags as UTF-16 text.
                if (!String.IsNullOrEmpty(p_sysEmail.Contacts))
                {
                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_CONTACT_EMAIL_ADDRESSES, Encoding.Unicode.GetBytes(p_sysEmail.Contacts));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }
                #endregion
                #region Companies
                if (!String.IsNullOrEmpty(p_sysEmail.Companies))
                {
                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_COMPANY_NAME, Encoding.Unicode.GetBytes(p_sysEmail.Companies));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }
                #endregion
                #region ConversationIndex
                // Conversation index and topic are written under raw numeric tags as UTF-16 text.
                if (!string.IsNullOrEmpty(p_sysEmail.ConversationIndex))
                {
                    mapiProperty = new MapiProperty(0x00710102, Encoding.Unicode.GetBytes(p_sysEmail.ConversationIndex));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }
                #endregion
                #region Conversation Topic
                if (!String.IsNullOrEmpty(p_sysEmail.ConversationTopic))
                {
                    mapiProperty = new MapiProperty(0x0070001F, Encoding.Unicode.GetBytes(p_sysEmail.ConversationTopic));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }
                #endregion
                #region Creation Time
                if (!IsLoadEml)
                {
                    if (p_sysEmail.CreationTime != DateTime.MinValue && p_sysEmail.CreationTime != DateTime.MaxValue)
                    {
                        // ToFileTimeUtc converts a Local value to UTC and treats an Unspecified
                        // one as already UTC, so the stored time depends on the DateTime kind the
                        // item supplied.
                        mapiProperty = new MapiProperty(MapiPropertyTag.PR_CREATION_TIME, BitConverter.GetBytes(p_sysEmail.CreationTime.ToFileTimeUtc()));
                        p_Messageobj.SetProperty(mapiProperty);
                        mapiProperty = null;
                    }

                }

                #endregion
                #region Deferred del Time
                if (!IsLoadEml)
                {
                    if (p_sysEmail.DeferredDeliveryTime != DateTime.MinValue && p_sysEmail.DeferredDeliveryTime != DateTime.MaxValue)
                    {
                        mapiProperty = new MapiProperty(MapiPropertyTag.PR_DEFERRED_DELIVERY_TIME, BitConverter.GetBytes(p_sysEmail.DeferredDeliveryTime.ToFileTimeUtc()));
                        p_Messageobj.SetProperty(mapiProperty);
                        mapiProperty = null;
                    }
                }
                #endregion
                #region Entry ID
                if (!string.IsNullOrEmpty(p_sysEmail.EntryID))
                {
                    // The entry id is written as the UTF-16 bytes of its text.
                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_ENTRYID, Encoding.Unicode.GetBytes(p_sysEmail.EntryID));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }
                #endregion
                #region Expiry Time
                if (!IsLoadEml)
                {
                    if (p_sysEmail.ExpiryTime != DateTime.MinValue && p_sysEmail.ExpiryTime != DateTime.MaxValue)
                    {
                        mapiProperty = new MapiProperty(MapiPropertyTag.PR_EXPIRY_TIME, BitConverter.GetBytes(p_sysEmail.ExpiryTime.ToFileTimeUtc()));
                        p_Messageobj.SetProperty(mapiProperty);
                        mapiProperty = null;
                    }
                }

                #endregion
                #region Flag Icon
                // Flag icon and status are written on every call, even when they are zero.
                mapiProperty = new MapiProperty(MapiPropertyTag.PR_FLAG_ICON, BitConverter.GetBytes(p_sysEmail.FlagIcon));
                p_Messageobj.SetProperty(mapiProperty);
                mapiProperty = null;
                #endregion
                #region FlagStatus
                mapiProperty = new MapiProperty(MapiPropertyTag.PR_FLAG_STATUS, BitConverter.GetBytes(p_sysEmail.FlagStatus));
                p_Messageobj.SetProperty(mapiProperty);
                mapiProperty = null;
                #endregion
                #region InetAccID
                if (!string.IsNullOrEmpty(p_sysEmail.InetAcctID))
                {
                    // Account id, account name and internet message id use raw numeric tags with
                    // UTF-16 text.
                    mapiProperty = new MapiProperty(0x801B001F, Encoding.Unicode.GetBytes(p_sysEmail.InetAcctID));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }
                #endregion
                #region InetAcctName
                if (!string.IsNullOrEmpty(p_sysEmail.InetAcctName))
                {
                    mapiProperty = new MapiProperty(0x801A001F, Encoding.Unicode.GetBytes(p_sysEmail.InetAcctName));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }
                #endregion
                #region InternetMsgID
                if (!string.IsNullOrEmpty(p_sysEmail.InternetMessageID))
                {
                    mapiProperty = new MapiProperty(0x1035001F, Encoding.Unicode.GetBytes(p_sysEmail.InternetMessageID.ToString()));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }
                #endregion
                #region IPMClass

                if (!String.IsNullOrEmpty(p_sysEmail.IPMClass))
                {
                    // Any class that contains the note-report text, ignoring case, is replaced by
                    // it exactly, so report.ipm.note.xyz becomes REPORT.IPM.Note; the replacement
                    // is also written back to the item object.
                    if (p_sysEmail.IPMClass.ToLower().Contains(IPM_CLASS_NOTE.ToLower()))
                    {
                        p_sysEmail.IPMClass = IPM_CLASS_NOTE;
                    }
                    mapiProperty = new MapiProperty(0x001A001F, Encoding.Unicode.GetBytes(p_sysEmail.IPMClass));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }

                #endregion
                #region LastModified Time
                if (!IsLoadEml)
                {
                    if (p_sysEmail.LastModificationTime != DateTime.MinValue && p_sysEmail.LastModificationTime != DateTime.MaxValue)
                    {
                        mapiProperty = new MapiProperty(MapiPropertyTag.PR_LAST_MODIFICATION_TIME, BitConverter.GetBytes(p_sysEmail.LastModificationTime.ToFileTimeUtc()));
                        p_Messageobj.SetProperty(mapiProperty);
                        mapiProperty = null;
                    }

                }
                #endregion
                #region Received By Name
                // Received-by name, sent-on-behalf address and sender address go in as UTF-16 text
                // under their standard tags.
                if (!string.IsNullOrEmpty(p_sysEmail.ReceivedByName))
                {
                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_RECEIVED_BY_NAME, Encoding.Unicode.GetBytes(p_sysEmail.ReceivedByName));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }
                #endregion
                #region ReminderSet
                if (p_sysEmail.ReminderSet)
                {
                    // A reminder writes two raw properties: a flag value of 1 and the reminder
                    // time as text formatted by the current culture.
                    mapiProperty = new MapiProperty(0x801C000B, BitConverter.GetBytes((Int32)1));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;

                    mapiProperty = new MapiProperty(0x801F0003, Encoding.Unicode.GetBytes(p_sysEmail.ReminderTime.ToString()));
                    p_Messageobj.SetProperty(mapiProperty);

                    mapiProperty = null;
                }
                #endregion
                #region SentOnBehalfof
                if (!string.IsNullOrEmpty(p_sysEmail.SentOnBehalfOfEmailAddress))
                {
                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_SENT_REPRESENTING_EMAIL_ADDRESS, Encoding.Unicode.GetBytes(p_sysEmail.SentOnBehalfOfEmailAddress));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }
                #endregion
                #region Sender Email Address
                if (!string.IsNullOrEmpty(p_sysEmail.SenderEmailAddress))
                {
                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_SENDER_EMAIL_ADDRESS, Encoding.Unicode.GetBytes(p_sysEmail.SenderEmailAddress));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }
                #endregion
                #region Sender Name
                // When the item has no sender name, the sender address is written as the name.
                if (!string.IsNullOrEmpty(p_sysEmail.SenderName))
                {
                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_SENDER_NAME, Encoding.Unicode.GetBytes(p_sysEmail.SenderName));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }
                else if (!string.IsNullOrEmpty(p_sysEmail.SenderEmailAddress))
                {
                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_SENDER_NAME, Encoding.Unicode.GetBytes(p_sysEmail.SenderEmailAddress));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }
                #endregion
                #region Senitivity
                // Sensitivity is written on every call, as the BitConverter bytes of the item
                // value.
                mapiProperty = new MapiProperty(MapiPropertyTag.PR_SENSITIVITY, BitConverter.GetBytes(p_sysEmail.Sensitivity));
                p_Messageobj.SetProperty(mapiProperty);
                mapiProperty = null;
                #endregion
                #region Transport Message Headers
                // Transport headers go under a raw tag as UTF-16 text.
                if (!string.IsNullOrEmpty(p_sysEmail.TransportMessageHeader))
                {
                    mapiProperty = new MapiProperty(0x007D001F, Encoding.Unicode.GetBytes(p_sysEmail.TransportMessageHeader));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }
                #endregion
                #region PR_HAS_ATTACH

                // Set only when the item has attachments; a flag already on the message is never
                // cleared here.
                if (p_sysEmail.Attachments != null && p_sysEmail.Attachments.Count > 0)
                {
                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_HASATTACH, BitConverter.GetBytes(1));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }

                #endregion
                #region Check if Unread
                // Read state follows UnRead in one direction only: unread clears the read bit,
                // while read leaves the flags as converted.
                if (p_sysEmail.UnRead) p_Messageobj.SetMessageFlags(p_Messageobj.Flags & ~MapiMessageFlags.MSGFLAG_READ);
                #endregion
                #region Category
                if (!string.IsNullOrEmpty(p_sysEmail.Categories))
                {
                    mapiProperty = new MapiProperty(0x800F101F, Encoding.Unicode.GetBytes(p_sysEmail.Categories));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }
                #endregion
                #region Categories 2

                if (!string.IsNullOrEmpty(p_sysEmail.Categories))
                {
                    // Categories also go into a named multi-valued property called Keywords in the
                    // fixed property set, split only on ';' and not trimmed: "Red; Blue" gives Red
                    // and " Blue" with its leading space. GetNextAvailablePropertyId picks a free
                    // id for that named property.
                    MapiNamedPropertyMappingStorage mapping = p_Messageobj.NamedPropertyMapping;
                    Guid guid = new Guid("{00020329-0000-0000-C000-000000000046}");
                    long id = mapping.GetNextAvailablePropertyId(MapiPropertyType.PT_MV_UNICODE);
                    string[] splitArray = p_sysEmail.Categories.Split(';');
                    MapiProperty taskProp = new MapiProperty(id, splitArray);
                    p_Messageobj.SetProperty(taskProp);
                    mapping.AddNamedPropertyMapping(taskProp, "Keywords", guid);
                    taskProp = null;
                    mapping = null;


                    mapiProperty = new MapiProperty(0x800F101F, Encoding.Unicode.GetBytes(p_sysEmail.Categories));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;

                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_KEYWORD, Encoding.Unicode.GetBytes(p_sysEmail.Categories));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;

                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_KEYWORD, Encoding.Unicode.GetBytes(p_sysEmail.Categories));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;

                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_KEYWORD_W, Encoding.Unicode.GetBytes(p_sysEmail.Categories));
                    p_Messageobj.SetProperty(mapiProperty);
                    mapiProperty = null;
                }

                #endregion
                #region Recivied Time
                if (!IsLoadEml)
                {
                    if (p_sysEmail.ReceivedDateTime != DateTime.MinValue && p_sysEmail.ReceivedDateTime != DateTime.MaxValue)
                    {
                        // The received time uses a raw numeric tag with the same FILETIME encoding
                        // as the other times.
                        mapiProperty = new MapiProperty(0x0E060040, BitConverter.GetBytes(p_sysEmail.ReceivedDateTime.ToFileTimeUtc()));
                        p_Messageobj.SetProperty(mapiProperty);
                        mapiProperty = null;
                    }

                }
                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, m_objMethodName + "::: Creating Mail Outer->", " Exception :" + ex);
            }
            finally
            {

            }
        }
        #endregion

        #region GetCIDString
        /// <param name="f_ObjMailMessage"></param>
        /// <param name="f_objAttach"></param>
        /// <param name="strcid"></param>
        private void GetCIDString(ref MailMessage f_ObjMailMessage, TORTEZA.SysMessagingItems.Attachment f_objAttach, ref string strcid)
        {
            // Adds one hidden attachment as a linked resource and appends an image tag for it to
            // strcid. With content ids c1 and c2 the string becomes <img src=cid:c1>  <br>
            // <br><img src=cid:c2>  <br> <br>. The tag is appended before the resource is built,
            // so if the file cannot be read the HTML still refers to a content id with no
            // resource.
            string m_objMethodName = "GetCIDString";
            Aspose.Email.LinkedResource linked = null;
            try
            {
                strcid = strcid + "<img src=cid:" + f_objAttach.ContentID + ">  <br> <br>";
                linked = new LinkedResource(f_objAttach.Attachment_Path);
                linked.ContentId = f_objAttach.ContentID;
                f_ObjMailMessage.LinkedResources.Add(linked);
                // Cleared once the message holds it, so the finally block disposes it only when
                // adding failed.
                linked = null;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, m_objMethodName + "::: Outer loop ->", " Exception :" + ex);
            }
            finally
            {
                if (null != linked) linked.Dispose();
                linked = null;
            }
        }

        #endregion
        #region  createfolder (Create Folder)
        /// <summary>
        /// To create the folder in the PST file
        /// </summary>
        private FolderInfo CreateFolder(string p_strSourceFolderPath)
        {
            // Splits the path on backslashes, skips empty segments, decodes %2F, %5C and %25 in
            // that order and adds each segment under the root folder. When adding throws, a
            // subfolder of the root whose display name matches the undecoded segment, ignoring
            // case, is used instead. A null or empty path leaves the segment array null, so the
            // loop throws and null is returned after logging.
            FolderInfo m_objAspFolder = null;
            FolderInfo m_SubFolderResult = null;
            string[] path_Level = null;
            string PST_Folder_Name = null;
            string temp_str = null;
            try
            {
                FolderInfoCollection m_objAspFolderCollection = null;
                if (!String.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    path_Level = p_strSourceFolderPath.Split('\\');
                    m_objAspFolder = m_ObjPersonalStorage.RootFolder;
                }

                if (m_SubFolderResult == null)
                {
                    for (int i = 0; i < path_Level.Length; i++)
                    {
                        try
                        {
                            if (path_Level[i].Length == 0)
                            {
                                continue;
                            }
                            PST_Folder_Name = temp_str = path_Level[i];
                            // %25 is decoded last so an escaped percent stays literal: %252F
                            // becomes %2F, not /.
                            temp_str = temp_str.Replace("%2F", "/").Replace("%5C", @"\").Replace("%25", "%");
                            m_SubFolderResult = m_ObjPersonalStorage.RootFolder.AddSubFolder(temp_str);
                        }
                        catch (Exception)
                        {
                            m_objAspFolderCollection = m_ObjPersonalStorage.RootFolder.GetSubFolders();
                            foreach (FolderInfo folder in m_objAspFolderCollection)
                            {
                                try
                                {
                                    if (folder.DisplayName.ToLower() == PST_Folder_Name.ToLower())
                                    {
                                        m_objAspFolder = folder;
                                        m_SubFolderResult = m_objAspFolder;
                                        break;
                                    }
                                }
                                catch (Exception adex)
                                {
                                    m_objLogFile.LogError(className, "CreateFolder", " iterating folders:" + adex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "CreateFolder", ex);
            }
            return m_SubFolderResult;
        }
        #endregion
        #region RemoveInvalidCharsFromFileName
        /// <summary>
        /// Remove Invalid Char From FolderName
        /// </summary>
        /// <param name="folderename"></param>
        /// <returns></returns>
        public string RemoveInvalidCharsFromFileName(String folderename)
        {
            // Replaces every character Path.GetInvalidFileNameChars reports with '_', except
            // backslash and colon, which are kept. On Windows a/b?c becomes a_b_c. Callers run
            // this before their %-decoding, so a %2F in a segment can still yield '/'.
            string m_strFolderName = folderename;
            try
            {
                foreach (char Invalid_Char in Path.GetInvalidFileNameChars())
                {
                    if (Invalid_Char == '\\' || Invalid_Char == ':')
                    {

                    }
                    else
                    {
                        m_strFolderName = m_strFolderName.Replace(Invalid_Char, '_');
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "RemoveInvalidCharsFromFileName", ex);
            }
            return m_strFolderName;
        }
        #endregion

        #region AddInlineAttachmentFromCid
        /// <param name="p_ObjMailMessage"></param>
        /// <param name="strCid"></param>
        public void AddInlineAttachmentFromCid(ref MailMessage p_ObjMailMessage, string strCid)
        {
            // Adds two alternate views built from the plain Body: an HTML view with the image tags
            // appended and a plain-text view of the same text. The views are cleared after being
            // added so the finally block disposes them only when adding failed.
            AlternateView htmlView = null;
            AlternateView plainTextView = null;
            try
            {
                htmlView = AlternateView.CreateAlternateViewFromString(p_ObjMailMessage.Body + strCid, null, "text/html");
                plainTextView = AlternateView.CreateAlternateViewFromString(p_ObjMailMessage.Body, null, "text/plain");

                p_ObjMailMessage.AlternateViews.Add(htmlView);
                p_ObjMailMessage.AlternateViews.Add(plainTextView);
                htmlView = null;
                plainTextView = null;
            }
            catch (Exception ex)
            { m_objLogFile.LogError(className, "AddEmbededAttachment", ex); }
            finally
            {
                if (null != htmlView) htmlView.Dispose();
                htmlView = null;
                if (null != plainTextView) plainTextView.Dispose();
                plainTextView = null;
            }
        }
        #endregion

        #region ObjectToByteArray
        /// <param name="obj"></param>
        /// <returns></returns>
        private byte[] ObjectToByteArray(Object obj)
        {
            // Serialises a DataContract-compatible object to XML bytes; null returns null, and a
            // type the serializer rejects throws to the caller.
            if (obj == null)
                return null;

            System.Runtime.Serialization.DataContractSerializer serializer = new System.Runtime.Serialization.DataContractSerializer(obj.GetType());
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.WriteObject(ms, obj);
                return ms.ToArray();
            }
        }

        #endregion

        #region IsOtherEmbeddedItemsPresent
        /// <param name="p_objMail"></param>
        /// <returns></returns>
        private bool IsOtherEmbeddedItemsPresent(TORTEZA.SysMessagingItems.Mail p_objMail)
        {
            // Returns true as soon as one attachment carries an embedded item whose runtime type
            // name is not exactly the mail type, so a subclass of the mail type also counts as
            // other. Per-attachment exceptions, such as an embedded object of an unrelated type
            // failing the cast, are logged and the scan continues. A null mail, null attachments
            // or an empty list give false.
            bool m_blMsgFound = false;
            string m_objMethodName = "IsOtherEmbeddedItemsPresent";
            try
            {
                if (null == p_objMail || null == p_objMail.Attachments || 0 == p_objMail.Attachments.Count) return m_blMsgFound;

                int attachmentCount = p_objMail.Attachments.Count;
                for (Int16 i = 0; i < attachmentCount; i++)
                {
                    try
                    {
                        TORTEZA.SysMessagingItems.Attachment attachment = (TORTEZA.SysMessagingItems.Attachment)p_objMail.Attachments[i];
                        TORTEZA.SysMessagingItems.GenericMessageItem msgItem = (TORTEZA.SysMessagingItems.GenericMessageItem)attachment.EmbeddedMessage;
                        if (null != msgItem)
                        {
                            if (!msgItem.GetType().ToString().ToLower().Equals("torteza.sysmessagingitems.mail"))
                            {
                                m_blMsgFound = true;
                                break;
                            }
                        }
                    }
                    catch (Exception ex1)
                    {
                        m_objLogFile.LogInformation("In loop");
                        m_objLogFile.LogError(className, m_objMethodName, ex1);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, m_objMethodName, ex);
            }
            return m_blMsgFound;
        }

        #endregion

        #region CreateFolderIfNotPresent (Create Folder )
        /// <summary>
        /// To create the folder in the PST file
        /// </summary>
        private FolderInfo CreateFolderIfNotPresent(string p_strSourceFolderPath)
        {
            // Walks the path segment by segment from the root, each folder becoming the parent of
            // the next, so Top\Sub yields Sub inside Top. Each segment has invalid characters
            // replaced and %-escapes decoded before AddSubFolder; if that throws, the parent's
            // subfolders are searched for the same name ignoring case. Empty segments, such as the
            // one before a leading backslash, are skipped. Returns the folder for the last segment
            // reached.
            FolderInfo m_objAspFolder = null;
            FolderInfo m_SubFolderResult = null;
            string[] path_Level = null;
            string temp_str = null;
            try
            {
                FolderInfoCollection m_objAspFolderCollection = null;
                if (!String.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    path_Level = p_strSourceFolderPath.Split('\\');
                    m_objAspFolder = m_ObjPersonalStorage.RootFolder;
                }
                if (!String.IsNullOrEmpty(p_strSourceFolderPath))
                {

                    if (null != m_objAspFolder)
                    {
                        p_strSourceFolderPath = p_strSourceFolderPath.Replace("%2F", "/").Replace("%5C", @"\").Replace("%25", "%");
                        if (m_SubFolderResult == null)
                        {
                            for (int i = 0; i < path_Level.Length; i++)
                            {
                                try
                                {
                                    if (path_Level[i].Length == 0)
                                    {
                                        continue;
                                    }
                                    temp_str = path_Level[i];
                                    //Remove Invalid Chars From FolderName
                                    temp_str = RemoveInvalidCharsFromFileName(temp_str);
                                    temp_str = temp_str.Replace("%2F", "/").Replace("%5C", @"\").Replace("%25", "%");
                                    // Added under the folder reached so far; a segment that cannot
                                    // be added goes to the name search in the catch.
                                    m_SubFolderResult = m_objAspFolder.AddSubFolder(temp_str);
                                }
                                catch (Exception)
                                {
                                    m_objAspFolderCollection = m_objAspFolder.GetSubFolders();
                                    foreach (FolderInfo currentFolder in m_objAspFolderCollection)
                                    {
                                        try
                                        {
                                            if (currentFolder.DisplayName.ToLower() == temp_str.ToLower())
                                            {
                                                m_objAspFolder = currentFolder;
                                                m_SubFolderResult = m_objAspFolder;
                                                break;
                                            }
                                        }
                                        catch (Exception adex)
                                        {
                                            m_objLogFile.LogError(className, "CreateFolderIfNotPresent", " iteratung folders:" + adex);
                                        }
                                    }
                                }
                                if (null != temp_str)
                                    m_objAspFolder = m_SubFolderResult;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "CreateFolderIfNotPresent", ex);
            }
            return m_SubFolderResult;
        }
        #endregion

        #region CreateFolderIfNotPresent (Create Folder)

        /// <summary>
        /// To create the folder in the PST file
        /// </summary>
        private FolderInfo CreateFolderIfNotPresent(string p_strSourceFolderPath, string p_strFolderType)
        {
            // Same walk as the one-argument overload, but the last array element is created with a
            // container class: the given type, prefixed with IPF. unless it already starts with
            // IPF in any case, so Mail gives IPF.Mail and ipf.Task stays. Intermediate segments
            // get no class, a folder found by name keeps its own, and segments are not %-decoded
            // here. A trailing backslash makes the last element empty and skipped, so Top\Sub\
            // creates Sub with no class.
            FolderInfo m_objAspFolder = null;
            FolderInfo m_SubFolderResult = null;
            string[] path_Level = null;
            string PST_Folder_Name = null;
            try
            {
                FolderInfoCollection m_objAspFolderCollection = null;
                if (!String.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    path_Level = p_strSourceFolderPath.Split('\\');
                    m_objAspFolder = m_ObjPersonalStorage.RootFolder;
                }
                if (!String.IsNullOrEmpty(p_strFolderType))
                {
                    if (!p_strFolderType.StartsWith("IPF", StringComparison.OrdinalIgnoreCase))
                        p_strFolderType = "IPF." + p_strFolderType;
                }
                m_pstCurrentFolderType = p_strFolderType;
                if (!String.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    if (null != m_objAspFolder)
                    {
                        p_strSourceFolderPath = p_strSourceFolderPath.Replace("%2F", "/").Replace("%5C", @"\").Replace("%25", "%");
                        if (m_SubFolderResult == null)
                        {
                            for (int i = 0; i < path_Level.Length; i++)
                            {
                                try
                                {
                                    if (path_Level[i].Length == 0)
                                    {
                                        continue;
                                    }
                                    PST_Folder_Name = path_Level[i];

                                    //Remove Invalid Chars From FolderName
                                    PST_Folder_Name = RemoveInvalidCharsFromFileName(PST_Folder_Name);
                                    if (i + 1 == path_Level.Length)
                                        m_SubFolderResult = m_objAspFolder.AddSubFolder(PST_Folder_Name, p_strFolderType);
                                    else
                                        m_SubFolderResult = m_objAspFolder.AddSubFolder(PST_Folder_Name);
                                }
                                catch (Exception)
                                {
                                    m_objAspFolderCollection = m_objAspFolder.GetSubFolders();
                                    foreach (FolderInfo folder in m_objAspFolderCollection)
                                    {
                                        try
                                        {
                                            if (folder.DisplayName.ToLower() == PST_Folder_Name.ToLower())
                                            {
                                                m_objAspFolder = folder;
                                                m_SubFolderResult = m_objAspFolder;
                                                break;
                                            }
                                        }
                                        catch (Exception adex)
                                        {
                                            m_objLogFile.LogError(className, "CreateFolderIfNotPresent", " iteratung folders:" + adex);
                                        }
                                    }
                                }
                                if (null != PST_Folder_Name)
                                    m_objAspFolder = m_SubFolderResult;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "CreateFolderIfNotPresent", ex);
            }
            finally
            {
                m_objAspFolder = null;
            }
            return m_SubFolderResult;
        }



        #endregion

        #region saveNoteItemToPST
        /// <summary>
        /// Saves a sticky note into the resolved folder, switching its container class to
        /// IPF.StickyNote only for the add. Returns false only when an exception escapes, including
        /// the add on a folder that could not be resolved.
        /// </summary>
        private bool saveNoteItemToPST(TORTEZA.SysMessagingItems.NoteItem noteItem, string FolderPath, TORTEZA.SysMessagingItems.FolderType folderType)
        {
            string container = null;
            FolderInfo m_objAspFolder;
            try
            {
                m_objAspFolder = null;
                try
                {
                    m_objAspFolder = createAsposeFolder(FolderPath, folderType);
                    if (null != m_objAspFolder)
                        container = m_objAspFolder.ContainerClass;
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(className, "saveNoteItemToPST", " Error while getting Note folder from PST file due to :- " + ex.Message, ex);
                }

                MapiNote mapinote = new MapiNote();

                try
                {
                    // The plain body wins; the RTF body is used only when there is no plain text.
                    if (!string.IsNullOrEmpty(noteItem.Body))
                    {
                        mapinote.Body = noteItem.Body;
                    }
                    else if (!String.IsNullOrEmpty(noteItem.RTFBody))
                    {
                        mapinote.BodyRtf = noteItem.RTFBody;
                    }

                    mapinote.CreationDate = noteItem.CreationTime;
                    mapinote.Height = noteItem.Height;
                    mapinote.Subject = noteItem.Subject;
                    mapinote.Width = noteItem.Width;
                    // The item color is cast straight to the note color enum without a range
                    // check.
                    mapinote.Color = (NoteColor)noteItem.Color;
                    mapinote.Height = noteItem.Height;
                    mapinote.Width = noteItem.Width;
                }
                catch (Exception)
                {
                    // If any assignment above throws, the basic fields are set again without the
                    // creation date or RTF body, so the note is still saved.
                    mapinote.Subject = noteItem.Subject;
                    mapinote.Body = noteItem.Body;
                    mapinote.Color = (NoteColor)noteItem.Color;
                    mapinote.Height = noteItem.Height;
                    mapinote.Width = noteItem.Width;
                }
                char[] seperators;
                string[] tempcategory;

                try
                {
                    if (!string.IsNullOrEmpty(noteItem.Categories))
                    {
                        seperators = new char[] { ',', ';' };
                        // Categories split on commas and semicolons with empty entries dropped but
                        // spaces kept: Red, Blue;;Green gives Red, " Blue" and Green.
                        tempcategory = noteItem.Categories.Split(seperators, StringSplitOptions.RemoveEmptyEntries);
                        mapinote.Categories = tempcategory;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(className, "saveNoteItemToPST", "Error while adding categories to Note :- " + ex.Message);
                }

                MemoryStream msg_stream = new MemoryStream();
                mapinote.Save(msg_stream, NoteSaveFormat.Msg);

                try
                {
                    // Switched only around the add and restored from the saved class; errors from
                    // either switch are ignored.
                    m_objAspFolder.ChangeContainerClass("IPF.StickyNote");
                }
                catch { }
                m_objAspFolder.AddMapiMessageItem(mapinote);
                try
                {
                    m_objAspFolder.ChangeContainerClass(container);
                }
                catch { }

            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }


        #endregion

        #region saveAppoinmentToPST to PST
        /// <param name="p_AppointmentObj"></param>
        /// <param name="p_FolderPath"></param>
        /// <param name="p_FolderType"></param>
        /// <returns></returns>
        private bool saveAppoinmentToPST(TORTEZA.SysMessagingItems.AppointmentItem p_AppointmentObj, string p_FolderPath, TORTEZA.SysMessagingItems.FolderType p_FolderType)
        {
            // Stores one appointment and returns false only when an exception escapes. When the
            // ICS path loads, that file alone is turned into a request message and added, ignoring
            // the item's other fields. Otherwise an appointment with the item's times and location
            // is converted into a MapiCalendar, then given subject, attendees, body, categories,
            // busy status, all-day and reminder flags and attachments before being added under
            // IPF.Appointment.
            string location = string.Empty;
            string description = string.Empty;
            string strOrganizer = string.Empty;
            string strFlags = string.Empty;

            DateTime startDateTime = DateTime.MinValue;
            DateTime endDateTime = DateTime.MaxValue;
            String m_calendarFile = null;
            MapiCalendar m_mapiMsg = null;
            FolderInfo m_objAspFolder = null;
            Aspose.Email.Calendar.Appointment objAppointment = null;
            MapiRecipientCollection recipientCollection = new MapiRecipientCollection();
            MailAddressCollection mailAddressList = new MailAddressCollection();
            MailMessage msgObj = null;
            MapiMessage mapiMessage = null;
            MailAddressCollection mailAddressList1 = null;
            TORTEZA.MessagingHelper.MailManipulator mailConvertor = null;
            String OutputEmailFilePath = null;

            bool m_booICSAppointment = false;

            String container = null;

            try
            {
                m_objAspFolder = createAsposeFolder(p_FolderPath, p_FolderType);
                if (p_AppointmentObj != null && null != m_objAspFolder)
                {
                    container = m_objAspFolder.ContainerClass;
                    #region If ICS appointment
                    // The ICS file is parsed here and, when it loads, again below, so it is read
                    // twice.
                    m_booICSAppointment = checkForICSFile(p_AppointmentObj);
                    if (m_booICSAppointment)
                    {
                        m_calendarFile = p_AppointmentObj.ICSPath;
                        Aspose.Email.Calendar.Appointment appointment = Aspose.Email.Calendar.Appointment.Load(m_calendarFile);
                        MailMessage message = new MailMessage();
                        message.AddAlternateView(appointment.RequestApointment());
                        MapiMessage emailMessage = MapiMessage.FromMailMessage(message);
                        // Added without switching the folder's container class, unlike the
                        // field-built branch.
                        m_objAspFolder.AddMessage(emailMessage);
                    }
                    #endregion
                    else
                    {
                        #region If Other Type of Appointment
                        // Start defaults to MinValue and end to MaxValue when the item has no
                        // usable value.
                        if (p_AppointmentObj.Start != DateTime.MaxValue && p_AppointmentObj.Start != DateTime.MinValue)
                        {
                            startDateTime = p_AppointmentObj.Start;
                        }
                        if (p_AppointmentObj.End != DateTime.MaxValue && p_AppointmentObj.End != DateTime.MinValue)
                        {
                            endDateTime = p_AppointmentObj.End;
                        }
                        if (!string.IsNullOrEmpty(p_AppointmentObj.Location))
                        {
                            location = p_AppointmentObj.Location;
                        }
                        // Created with an empty description, no organizer and no attendees; those
                        // come from the item after conversion.
                        objAppointment = new Aspose.Email.Calendar.Appointment(location, null, description, startDateTime, endDateTime, null, mailAddressList);
                        objAppointment.Flags = AppointmentFlags.Unsent;
                        msgObj = new MailMessage();
                        msgObj.AddAlternateView(objAppointment.RequestApointment());
                        mapiMessage = MapiMessage.FromMailMessage(msgObj);
                        // A converted item that is not a calendar fails this cast and the whole
                        // appointment reports false.
                        m_mapiMsg = (MapiCalendar)mapiMessage.ToMapiMessageItem();

                        m_mapiMsg.Subject = p_AppointmentObj.Subject;


                        try
                        {
                            // Attendees are gathered in a fixed order with fallbacks: organizer or
                            // else sender as originator, To or else required attendees, CC or else
                            // optional attendees, then BCC. The collection is created on first
                            // use, so with no addresses at all null is assigned.
                            MapiCalendarAttendees pCalendrAttendees = null;
                            if (!String.IsNullOrEmpty(p_AppointmentObj.Organizer))
                            {
                                getCalendarAttendees(p_AppointmentObj.Organizer, MapiRecipientType.MAPI_ORIG, ref pCalendrAttendees);
                            }
                            else if (!String.IsNullOrEmpty(p_AppointmentObj.SenderEmailAddress))
                            {
                                getCalendarAttendees(p_AppointmentObj.SenderEmailAddress, MapiRecipientType.MAPI_ORIG, ref pCalendrAttendees);
                            }
                            if (!String.IsNullOrEmpty(p_AppointmentObj.To))
                            {
                                getCalendarAttendees(p_AppointmentObj.To, MapiRecipientType.MAPI_TO, ref pCalendrAttendees);
                            }
                            else if (!String.IsNullOrEmpty(p_AppointmentObj.RequiredAttendees))
                            {
                                getCalendarAttendees(p_AppointmentObj.RequiredAttendees, MapiRecipientType.MAPI_TO, ref pCalendrAttendees);
                            }
                            if (!String.IsNullOrEmpty(p_AppointmentObj.CC))
                            {
                                getCalendarAttendees(p_AppointmentObj.CC, MapiRecipientType.MAPI_CC, ref pCalendrAttendees);
                            }
                            else if (!string.IsNullOrEmpty(p_AppointmentObj.OptionalAttendees))
                            {
                                getCalendarAttendees(p_AppointmentObj.OptionalAttendees, MapiRecipientType.MAPI_CC, ref pCalendrAttendees);
                            }
                            if (!String.IsNullOrEmpty(p_AppointmentObj.BCC))
                            {
                                getCalendarAttendees(p_AppointmentObj.BCC, MapiRecipientType.MAPI_BCC, ref pCalendrAttendees);
                            }
                            m_mapiMsg.Attendees = pCalendrAttendees;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(className, "saveAppoinmentToPST ==> calendar attendees ", ex);
                        }

                        try
                        {
                            // BodyFormat 0 is plain, 1 is HTML and 2 is RTF converted to HTML.
                            if (p_AppointmentObj.BodyFormat == 0)
                            {
                                m_mapiMsg.Body = p_AppointmentObj.Body;
                            }
                            if (p_AppointmentObj.BodyFormat == 1)
                            {
                                m_mapiMsg.SetBodyContent(p_AppointmentObj.HTMLBody, BodyContentType.Html);
                            }
                            if (p_AppointmentObj.BodyFormat == 2)
                            {
                                mailConvertor = new TORTEZA.MessagingHelper.MailManipulator();
                                m_mapiMsg.SetBodyContent(mailConvertor.convertRTF_To_HTML(p_AppointmentObj.RTFBody), BodyContentType.Html);
                            }
                        }
                        catch (Exception)
                        {

                        }

                        try
                        {
                            // description is never changed in this method, so this block always
                            // runs and its choice replaces the one above: HTML first, then plain,
                            // then RTF converted to HTML.
                            if (string.IsNullOrEmpty(description))
                            {
                                if (!string.IsNullOrEmpty(p_AppointmentObj.HTMLBody))
                                    m_mapiMsg.SetBodyContent(p_AppointmentObj.HTMLBody, BodyContentType.Html);
                                else if (!string.IsNullOrEmpty(p_AppointmentObj.Body))
                                    m_mapiMsg.SetBodyContent(p_AppointmentObj.Body, BodyContentType.PlainText);
                                else if (!String.IsNullOrEmpty(p_AppointmentObj.RTFBody))
                                {
                                    mailConvertor = new TORTEZA.MessagingHelper.MailManipulator();
                                    m_mapiMsg.SetBodyContent(mailConvertor.convertRTF_To_HTML(p_AppointmentObj.RTFBody), BodyContentType.Html);
                                }
                            }

                        }
                        catch (Exception)
                        {

                        }
                        // Location is empty text when the item has none.
                        m_mapiMsg.Location = location;

                        try
                        {
                            if (!string.IsNullOrEmpty(p_AppointmentObj.Categories))
                            {
                                // Categories split on ';' and trimmed; empty pieces are kept, so
                                // "Red ; Blue;" gives Red, Blue and an empty string.
                                if (p_AppointmentObj.Categories.Contains(";"))
                                {
                                    string[] strCategories = p_AppointmentObj.Categories.Split(';');
                                    string[] Categories = new string[strCategories.Length];
                                    for (int i = 0; i < strCategories.Length; i++)
                                    {
                                        try
                                        {
                                            Categories[i] = strCategories[i].Trim();
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                    m_mapiMsg.Categories = Categories;
                                }
                                else
                                {
                                    m_mapiMsg.Categories = new string[] { p_AppointmentObj.Categories };
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(className, "saveAppoinmentToPST", ex);
                        }


                        try
                        {
                            #region BUSY STATUS
                            // Values 0 to 3 map to Free, Tentative, Busy and OutOfOffice; anything
                            // else keeps the converted default.
                            switch (p_AppointmentObj.BusyStatus)
                            {
                                case 0:
                                    m_mapiMsg.BusyStatus = MapiCalendarBusyStatus.Free;
                                    break;
                                case 1:
                                    m_mapiMsg.BusyStatus = MapiCalendarBusyStatus.Tentative;
                                    break;
                                case 2:
                                    m_mapiMsg.BusyStatus = MapiCalendarBusyStatus.Busy;
                                    break;
                                case 3:
                                    m_mapiMsg.BusyStatus = MapiCalendarBusyStatus.OutOfOffice;
                                    break;

                            }
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(className, "saveAppoinmentToPST", ex);
                        }

                        try
                        {
                            m_mapiMsg.IsAllDay = p_AppointmentObj.AllDayEvent;
                            m_mapiMsg.ReminderSet = p_AppointmentObj.ReminderSet;
                            m_mapiMsg.ReminderDelta = p_AppointmentObj.ReminderTime.Day * 60;
                        }
                        catch (Exception)
                        {
                        }

                        if (null != p_AppointmentObj.Attachments)
                        {
                            foreach (TORTEZA.SysMessagingItems.Attachment attach in p_AppointmentObj.Attachments)
                            {
                                try
                                {
                                    #region Add Attachment
                                    // Attachments with bytes are added directly. An embedded item
                                    // without bytes is written as a temporary MSG by
                                    // CreateEmbeddedAttachment, read back, added under its file
                                    // name and deleted. Any failure skips only that attachment.
                                    if (null != attach.AsArray) m_mapiMsg.Attachments.Add(attach.FileName, attach.AsArray);
                                    else if (attach.AsArray == null && attach.IsEmbeded)
                                    {
                                        OutputEmailFilePath = CreateEmbeddedAttachment(OutputEmailFilePath, attach);

                                        string aName = Path.GetFileName(OutputEmailFilePath);
                                        m_mapiMsg.Attachments.Add(aName, File.ReadAllBytes(OutputEmailFilePath));
                                        File.Delete(OutputEmailFilePath);
                                    }
                                    #endregion
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(className, "saveAppoinmentToPST", ex);
                                }

                            }
                        }

                        try
                        {
                            // Container class is switched only for the add and restored after;
                            // errors from either switch are ignored.
                            m_objAspFolder.ChangeContainerClass("IPF.Appointment");
                        }
                        catch { }

                        m_objAspFolder.AddMapiMessageItem(m_mapiMsg);
                        try
                        {
                            m_objAspFolder.ChangeContainerClass(container);
                        }
                        catch { }
                        #endregion
                    }

                }
            }
            catch (Exception ex)
            {
                // Disposes the half-built calendar before logging, then reports false.
                if (null != m_mapiMsg) m_mapiMsg.Dispose();
                m_mapiMsg = null;
                GC.Collect();
                m_objLogFile.LogError(className, "saveAppoinmentToPST", ex);
                return false;
            }
            return true;
        }
        #endregion
        #region checkForICSFile
        /// <param name="p_AppointmentObj"></param>
        /// <returns></returns>
        private bool checkForICSFile(TORTEZA.SysMessagingItems.AppointmentItem p_AppointmentObj)
        {
            // Returns true only when the ICS path loads as an appointment. A null, empty or
            // missing path throws and is logged, so every appointment without an ICS file writes
            // an error entry here before the field-based save runs.
            string m_objMethodName = "checkForICSFile";
            bool m_booICSAppointment = false;
            try
            {
                Aspose.Email.Calendar.Appointment appointment = Aspose.Email.Calendar.Appointment.Load(p_AppointmentObj.ICSPath);
                m_booICSAppointment = true;
            }
            catch (Exception ex)
            {
                m_booICSAppointment = false;
                m_objLogFile.LogError(className, m_objMethodName, ex);
            }
            return m_booICSAppointment;
        }
        #endregion
        #region saveAppoinmentToPST
        /// <param name="p_AppointmentObj"></param>
        /// <param name="p_FolderPath"></param>
        /// <param name="p_FolderType"></param>
        /// <param name="p_blNew"></param>
        /// <returns></returns>
        private bool saveAppoinmentToPST(TORTEZA.SysMessagingItems.AppointmentItem p_AppointmentObj, string p_FolderPath, TORTEZA.SysMessagingItems.FolderType p_FolderType, bool p_blNew)
        {
            // Builds an Aspose appointment from the item's times, location, body and recipients,
            // saves it as an ICS file in the current working directory, reloads it as a request
            // message, adds byte attachments and stores that message. Add uses the three-argument
            // overload, not this one. Returns false only when an exception escapes the outer try;
            // failures inside the ICS save are swallowed.
            string location = string.Empty;
            string description = string.Empty;
            string strOrganizer = string.Empty;
            string strFlags = string.Empty;

            DateTime startTime = DateTime.MinValue;
            DateTime endTime = DateTime.MaxValue;
            String m_calendarFile = null;
            String l_strfilename = null;
            MapiCalendar m_mapiMsg = null;
            Aspose.Email.Calendar.Appointment objAppointment = null;
            FolderInfo m_objAspFolder = null;
            MapiRecipientCollection recipientCollection = new MapiRecipientCollection();
            MailAddressCollection mailAddressList = new MailAddressCollection();
            try
            {
                m_objAspFolder = createAsposeFolder(p_FolderPath, p_FolderType);
                if (p_AppointmentObj != null && null != m_objAspFolder)
                {
                    if (p_AppointmentObj.Start != DateTime.MaxValue && p_AppointmentObj.Start != DateTime.MinValue)
                    {
                        startTime = p_AppointmentObj.Start;
                    }

                    if (p_AppointmentObj.End != DateTime.MaxValue && p_AppointmentObj.End != DateTime.MinValue)
                    {
                        endTime = p_AppointmentObj.End;
                    }
                    #region DESCRIPTION
                    // Description follows BodyFormat; RTF is passed through as raw RTF text.
                    if (p_AppointmentObj.BodyFormat == 0)
                    {
                        description = p_AppointmentObj.Body;
                    }
                    if (p_AppointmentObj.BodyFormat == 1)
                    {
                        description = p_AppointmentObj.HTMLBody;
                    }
                    if (p_AppointmentObj.BodyFormat == 2)
                    {
                        description = p_AppointmentObj.RTFBody;
                    }

                    #endregion
                    #region TO
                    if (!String.IsNullOrEmpty(p_AppointmentObj.To))
                    {
                        // Each recipient field fills both the address list used by the appointment
                        // and the recipient collection used by the calendar.
                        getMailAddressCollection(p_AppointmentObj.To, String.Empty, MapiRecipientType.MAPI_TO, ref mailAddressList);
                        getRecipientCollection(p_AppointmentObj.To, String.Empty, MapiRecipientType.MAPI_TO, ref recipientCollection);
                    }
                    #endregion
                    #region CC

                    if (!String.IsNullOrEmpty(p_AppointmentObj.CC))
                    {
                        getMailAddressCollection(p_AppointmentObj.CC, String.Empty, MapiRecipientType.MAPI_CC, ref mailAddressList);
                        getRecipientCollection(p_AppointmentObj.CC, String.Empty, MapiRecipientType.MAPI_CC, ref recipientCollection);
                    }
                    #endregion
                    #region BCC -WE NEED ONLY TO add only those bcc who are not senders
                    if (!String.IsNullOrEmpty(p_AppointmentObj.BCC))
                    {
                        getMailAddressCollection(p_AppointmentObj.BCC, String.Empty, MapiRecipientType.MAPI_BCC, ref mailAddressList);
                        getRecipientCollection(p_AppointmentObj.BCC, String.Empty, MapiRecipientType.MAPI_BCC, ref recipientCollection);
                    }
                    #endregion
                    #region Location
                    if (!String.IsNullOrEmpty(p_AppointmentObj.Location))
                    {
                        location = p_AppointmentObj.Location;
                    }
                    #endregion
                    #region Organizer
                    if (!String.IsNullOrEmpty(p_AppointmentObj.Organizer))
                    {
                        // Only an organizer containing '@' is kept; otherwise it stays empty and
                        // the appointment is built without one.
                        if (p_AppointmentObj.Organizer.Contains("@"))
                            strOrganizer = p_AppointmentObj.Organizer;
                    }
                    #endregion
                    // location and strOrganizer start as empty strings and are never set to null,
                    // so only a null subject skips the build.
                    if (null != location && null != p_AppointmentObj.Subject && null != strOrganizer)
                    {
                        m_mapiMsg = new MapiCalendar(location, p_AppointmentObj.Subject, description, startTime, endTime, strOrganizer, recipientCollection);
                        if (!String.IsNullOrEmpty(strOrganizer)) objAppointment = new Aspose.Email.Calendar.Appointment(location, p_AppointmentObj.Subject, description, startTime, endTime, new MailAddress(strOrganizer), mailAddressList);
                        else objAppointment = new Aspose.Email.Calendar.Appointment(location, p_AppointmentObj.Subject, description, startTime, endTime, null, mailAddressList);

                        objAppointment.Flags = AppointmentFlags.Unsent;
                        mailAddressList = null;
                        #region OPTIONAL ATTENDIES
                        getMailAddressCollection(p_AppointmentObj.OptionalAttendees, string.Empty, unchecked((MapiRecipientType)(-1)), ref mailAddressList);
                        if (!(null == p_AppointmentObj.OptionalAttendees))
                        {
                            string[] optionalAttendees = p_AppointmentObj.OptionalAttendees.Split(';');
                            // Optional attendees are split on ';' and added one by one without
                            // trimming.
                            foreach (string emailaddress in optionalAttendees) objAppointment.OptionalAttendees.Add(emailaddress);
                        }
                        #endregion

                        #region Recurence
                        if (!(null == p_AppointmentObj.RecurrenceObject))
                        {
                            AssignRecurrence(p_AppointmentObj, ref objAppointment);

                        }
                        #endregion
                        #region Set Reminder
                        if (p_AppointmentObj.ReminderSet)
                        {
                            AppointmentReminder reminder = new AppointmentReminder();
                            // The reminder action is audio when the item plays a sound and e-mail
                            // otherwise.
                            if (p_AppointmentObj.ReminderPlaySound) reminder.Action = ReminderAction.Audio;
                            else reminder.Action = ReminderAction.Email;
                            objAppointment.Reminders.Add(reminder);
                        }
                        #endregion
                        #region Timezone
                        objAppointment.StartTimeZone = p_AppointmentObj.StartTimeZone;
                        objAppointment.Summary = p_AppointmentObj.Subject;
                        #endregion
                        #region Add Attachment
                        try
                        {
                            // The ICS file name is the subject with invalid file-name characters
                            // replaced by '_', without an extension, so Q1: plan? becomes Q1_
                            // plan_; an empty subject gives No Subject.ics. The path is relative,
                            // so the file lands in the current working directory.
                            if (string.IsNullOrEmpty(p_AppointmentObj.Subject)) l_strfilename = "No Subject.ics";
                            else
                            {
                                l_strfilename = p_AppointmentObj.Subject;
                                foreach (char c in Path.GetInvalidFileNameChars())
                                {
                                    l_strfilename = l_strfilename.Replace(c, '_');
                                }
                            }
                            // The ICS round trip turns the appointment into a request message, the
                            // same form the ICS branch of the other overload stores.
                            objAppointment.Save(l_strfilename, AppointmentSaveFormat.Ics);
                            Aspose.Email.Calendar.Appointment appointment = Aspose.Email.Calendar.Appointment.Load(l_strfilename);
                            MailMessage message = new MailMessage();
                            message.AddAlternateView(appointment.RequestApointment());
                            MapiMessage emailMessage = MapiMessage.FromMailMessage(message);
                            if (null != p_AppointmentObj.Attachments)
                            {
                                foreach (TORTEZA.SysMessagingItems.Attachment attach in p_AppointmentObj.Attachments)
                                {
                                    try
                                    {
                                        if (null == attach.AsArray)
                                            continue;

                                        emailMessage.Attachments.Add(attach.FileName, attach.AsArray);
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                            }
                            m_objAspFolder.AddMessage(emailMessage);
                        }
                        catch (Exception)
                        {

                        }
                        try
                        {
                            // Removes the temporary file whether or not the save and reload
                            // succeeded.
                            if (File.Exists(l_strfilename)) File.Delete(l_strfilename);
                        }
                        catch
                        { }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "saveAppoinmentToPST", ex);
                return false;
            }
            return true;
        }
        #endregion

        #region AssignRecurrence
        /// <param name="p_AppointmentObj"></param>
        /// <param name="p_objAppointment"></param>
        private static void AssignRecurrence(TORTEZA.SysMessagingItems.AppointmentItem p_AppointmentObj, ref Aspose.Email.Calendar.Appointment p_objAppointment)
        {
            // Applies the pattern for daily, weekly, monthly or yearly recurrence; any other value
            // leaves the appointment without one. Each helper swallows its own errors, so a bad
            // pattern also leaves no recurrence instead of failing the save.
            try
            {
                switch (p_AppointmentObj.RecurrenceObject.RecurrencePattern)
                {
                    case TORTEZA.SysMessagingItems.RecType.Daily:
                        AssignDailyRec(p_AppointmentObj, ref p_objAppointment);
                        break;
                    case TORTEZA.SysMessagingItems.RecType.Weekly:
                        AssignWeeklyRec(p_AppointmentObj, ref p_objAppointment);
                        break;
                    case TORTEZA.SysMessagingItems.RecType.Monthly:
                        AssignMonthlyRec(p_AppointmentObj, ref p_objAppointment);
                        break;
                    case TORTEZA.SysMessagingItems.RecType.Yearly:
                        AssignYearlyRec(p_AppointmentObj, ref p_objAppointment);
                        break;
                }
            }
            catch (Exception adex)
            {
                m_objLogFile.LogError(className, "AssignRecurrence", adex);
            }
        }



        #region AssignYearlyRec
        /// <param name="p_AppointmentObj"></param>
        /// <param name="p_objAppointment"></param>
        private static void AssignYearlyRec(TORTEZA.SysMessagingItems.AppointmentItem p_AppointmentObj, ref Aspose.Email.Calendar.Appointment p_objAppointment)
        {
            // Copies end date, interval and occurrence count from the yearly data, with day and
            // month taken from the recurrence start date.
            try
            {
                TORTEZA.SysMessagingItems.Yearly YearlyRec = p_AppointmentObj.RecurrenceObject.YearlyRecurrence;
                YearlyRecurrencePattern objYearlyRec = new YearlyRecurrencePattern();
                objYearlyRec.EndDate = p_AppointmentObj.RecurrenceObject.RecurrenceEndDate;
                objYearlyRec.Interval = YearlyRec.Interval;
                objYearlyRec.Occurs = YearlyRec.Occurrence;
                objYearlyRec.StartDay = (CalendarDay)p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.Day;
                objYearlyRec.StartMonth = (CalendarMonth)p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.Month;
                objYearlyRec.StartOffset = YearlyRec.WeekDaysInNumber;
                // Week ordinals First to Fourth and Last map to the matching positions; any other
                // value gives DayPosition.None.
                switch (YearlyRec.WeekEnum)
                {
                    case TORTEZA.SysMessagingItems.Weeks.First:
                        objYearlyRec.StartPosition = DayPosition.First;
                        break;
                    case TORTEZA.SysMessagingItems.Weeks.Second:
                        objYearlyRec.StartPosition = DayPosition.Second;
                        break;
                    case TORTEZA.SysMessagingItems.Weeks.Third:
                        objYearlyRec.StartPosition = DayPosition.Third;
                        break;
                    case TORTEZA.SysMessagingItems.Weeks.Fourth:
                        objYearlyRec.StartPosition = DayPosition.Fourth;
                        break;
                    case TORTEZA.SysMessagingItems.Weeks.Last:
                        objYearlyRec.StartPosition = DayPosition.Last;
                        break;
                    default:
                        objYearlyRec.StartPosition = DayPosition.None;
                        break;
                }
                objYearlyRec.WeekStart = (CalendarDay)p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.DayOfWeek;
                p_objAppointment.Recurrence = objYearlyRec;
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region AssignMonthlyRec
        /// <param name="p_AppointmentObj"></param>
        /// <param name="p_objAppointment"></param>
        private static void AssignMonthlyRec(TORTEZA.SysMessagingItems.AppointmentItem p_AppointmentObj, ref Aspose.Email.Calendar.Appointment p_objAppointment)
        {
            // Copies end date, interval, occurrence count and week offset from the monthly data;
            // any exception leaves the appointment without recurrence.
            try
            {
                TORTEZA.SysMessagingItems.Monthly MonthlyRec = p_AppointmentObj.RecurrenceObject.MonthlyRecurrence;
                MonthlyRecurrencePattern objMonthlyRec = new MonthlyRecurrencePattern();
                objMonthlyRec.EndDate = p_AppointmentObj.RecurrenceObject.RecurrenceEndDate;
                objMonthlyRec.Interval = MonthlyRec.Interval;
                objMonthlyRec.Occurs = MonthlyRec.Occurrence;
                objMonthlyRec.StartDay = (CalendarDay)p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.Day;
                objMonthlyRec.StartOffset = MonthlyRec.Week;
                switch (MonthlyRec.Week_Day)
                {
                    case "Monday":
                        objMonthlyRec.StartPosition = DayPosition.First;
                        break;
                    case "Tuesday":
                        objMonthlyRec.StartPosition = DayPosition.Second;
                        break;
                    case "Wednesday":
                        objMonthlyRec.StartPosition = DayPosition.Third;
                        break;
                    case "Thursday":
                        objMonthlyRec.StartPosition = DayPosition.Fourth;
                        break;
                    case "Friday":
                        objMonthlyRec.StartPosition = DayPosition.Last;
                        break;
                    default:
                        objMonthlyRec.StartPosition = DayPosition.None;
                        break;
                }
                objMonthlyRec.WeekStart = (CalendarDay)MonthlyRec.WeekDaysInNumber;
                p_objAppointment.Recurrence = objMonthlyRec;
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region AssignWeeklyRec
        /// <param name="p_AppointmentObj"></param>
        /// <param name="p_objAppointment"></param>
        private static void AssignWeeklyRec(TORTEZA.SysMessagingItems.AppointmentItem p_AppointmentObj, ref Aspose.Email.Calendar.Appointment p_objAppointment)
        {
            // Builds a weekly pattern from end date and interval and maps day names split on ','.
            // Names must match exactly, so "Monday, Tuesday" leaves the second slot, " Tuesday"
            // with its space, at the enum's default value.
            try
            {
                TORTEZA.SysMessagingItems.Weekly WeeklyRec = p_AppointmentObj.RecurrenceObject.WeeklyRecurrence;

                WeeklyRecurrencePattern objWeekRec = new WeeklyRecurrencePattern(p_AppointmentObj.RecurrenceObject.RecurrenceEndDate, WeeklyRec.Interval);
                objWeekRec.Occurs = WeeklyRec.Occurrence;

                string[] strWeekDays = WeeklyRec.WeekDays.Split(',');
                CalendarDay[] dayArr = new CalendarDay[strWeekDays.Length];
                for (int arrCtr = 0; arrCtr < strWeekDays.Length; arrCtr++)
                {
                    switch (strWeekDays[arrCtr])
                    {
                        case "Monday":
                            dayArr[arrCtr] = CalendarDay.Monday;
                            break;
                        case "Tuesday":
                            dayArr[arrCtr] = CalendarDay.Tuesday;
                            break;
                        case "Wednesday":
                            dayArr[arrCtr] = CalendarDay.Wednesday;
                            break;
                        case "Thursday":
                            dayArr[arrCtr] = CalendarDay.Thursday;
                            break;
                        case "Friday":
                            dayArr[arrCtr] = CalendarDay.Friday;
                            break;
                        case "Saturday":
                            dayArr[arrCtr] = CalendarDay.Saturday;
                            break;
                        case "Sunday":
                            dayArr[arrCtr] = CalendarDay.Sunday;
                            break;
                    }
                }
                objWeekRec.StartDays = dayArr;
                objWeekRec.WeekStart = (CalendarDay)p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.Day;
                p_objAppointment.Recurrence = objWeekRec;
            }
            catch (Exception) { }
        }
        #endregion

        #region AssignWeeklyRec_task
        /// <param name="p_TaskObj"></param>
        /// <param name="f_objWeekly"></param>
        private void AssignWeeklyRec_task(TORTEZA.SysMessagingItems.TaskItem p_TaskObj, ref MapiCalendarWeeklyRecurrencePattern f_objWeekly)
        {
            // Copies end date, interval and occurrence count into the task's weekly pattern. The
            // uint casts run in the default unchecked context, so an interval of -1 becomes
            // 4294967295.
            try
            {
                TORTEZA.SysMessagingItems.Weekly WeeklyRec = p_TaskObj.ObjectRecurrence.WeeklyRecurrence;
                f_objWeekly.EndDate = p_TaskObj.ObjectRecurrence.RecurrenceEndDate;
                f_objWeekly.Period = (uint)WeeklyRec.Interval;
                f_objWeekly.OccurrenceCount = (uint)WeeklyRec.Occurrence;
                f_objWeekly.WeekStartDay = (System.DayOfWeek)p_TaskObj.ObjectRecurrence.RecurrenceStartDate.Day;
            }
            catch (Exception) { }
        }
        #endregion

        #region AssignDailyRec
        /// <param name="p_AppointmentObj"></param>
        /// <param name="p_objAppointment"></param>
        private static void AssignDailyRec(TORTEZA.SysMessagingItems.AppointmentItem p_AppointmentObj, ref Aspose.Email.Calendar.Appointment p_objAppointment)
        {
            // Builds a daily pattern from end date and interval plus the occurrence count; any
            // exception leaves the appointment without recurrence.
            try
            {
                TORTEZA.SysMessagingItems.Daily DailyRec = p_AppointmentObj.RecurrenceObject.DailyRecurrence;
                DailyRecurrencePattern objDayRec = new DailyRecurrencePattern(p_AppointmentObj.RecurrenceObject.RecurrenceEndDate, DailyRec.Interval);
                objDayRec.Occurs = DailyRec.Occurrence;
                objDayRec.WeekStart = (CalendarDay)p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.Day;
                p_objAppointment.Recurrence = objDayRec;
            }
            catch (Exception) { }
        }
        #endregion



        #endregion
        #region getRecipientCollection
        /// <param name="p_Recipent"></param>
        /// <param name="p_RecName"></param>
        /// <param name="p_RecipentType"></param>
        /// <param name="p_RecList"></param>
        private void getRecipientCollection(string p_Recipent, string p_RecName, MapiRecipientType p_RecipentType, ref MapiRecipientCollection p_RecList)
        {
            // Adds each ';'-separated piece as a recipient with an empty display name. Pieces
            // containing Required, required, optional or resource are skipped, with case as
            // written, so Optional is kept. Empty pieces are not removed, so x;;y adds an empty
            // recipient between x and y.
            String[] Seperator = null;
            String[] _To = null;
            int Count = 0;
            try
            {
                // Created when the caller passed null; the ref parameter hands it back.
                if (null == p_RecList) p_RecList = new MapiRecipientCollection();

                Seperator = new String[] { ";" };
                _To = p_Recipent.Split(Seperator, StringSplitOptions.None);
                Count = _To.Length;
                for (int i = 0; i < Count; i++)
                {
                    if (_To[i].Contains("Required") || _To[i].Contains("optional") || _To[i].Contains("resource") || _To[i].Contains("required"))
                    {

                    }
                    else p_RecList.Add(_To[i] ?? "", "", p_RecipentType);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "getRecipientCollection", ex);
            }
        }
        #endregion
        #region getMailAddressCollection
        /// <param name="p_Recipent"></param>
        /// <param name="p_RecName"></param>
        /// <param name="p_RecipentType"></param>
        /// <param name="p_MailAddressList"></param>
        private void getMailAddressCollection(string p_Recipent, string p_RecName, MapiRecipientType p_RecipentType, ref MailAddressCollection p_MailAddressList)
        {
            // Adds each ';'-separated piece as a parsed address, skipping pieces that contain
            // lower-case optional. A piece the MailAddress constructor rejects is skipped
            // silently; the list is created if the caller passed null.
            String[] Seperator = null;
            String[] _To = null;
            int Count = 0;
            try
            {
                if (null == p_MailAddressList) p_MailAddressList = new MailAddressCollection();

                Seperator = new String[] { ";" };
                _To = p_Recipent.Split(Seperator, StringSplitOptions.None);
                Count = _To.Length;
                for (int i = 0; i < Count; i++)
                {
                    try
                    {
                        if (_To[i].Contains("optional")) continue;
                        p_MailAddressList.Add(new MailAddress(_To[i]));

                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "getRecipientCollection", ex);
            }
        }
        #endregion

        #region GetCalendarAttendees
        /// <param name="p_Recipent"></param>
        /// <param name="p_RecipentType"></param>
        /// <param name="pCalendrAttendees"></param>
        private void getCalendarAttendees(string p_Recipent, MapiRecipientType p_RecipentType, ref MapiCalendarAttendees pCalendrAttendees)
        {
            // Creates the attendee set only when the first call needs it, then adds each
            // ';'-separated piece with an empty display name for the given recipient type. Pieces
            // containing lower-case optional are skipped, and a piece that fails to add is
            // ignored.
            String[] Seperator = null;
            String[] _To = null;
            int Count = 0;
            try
            {
                if (null == pCalendrAttendees) pCalendrAttendees = new MapiCalendarAttendees();

                Seperator = new String[] { ";" };
                _To = p_Recipent.Split(Seperator, StringSplitOptions.None);
                Count = _To.Length;
                for (int i = 0; i < Count; i++)
                {
                    try
                    {
                        if (_To[i].Contains("optional")) continue;
                        pCalendrAttendees.AppointmentRecipients.Add(_To[i], "", p_RecipentType);
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "getRecipientCollection", ex);
            }
        }
        #endregion

        #region AddTaskRecipients
        /// <param name="p_Recipent"></param>
        /// <param name="p_RecipentType"></param>
        /// <param name="p_objTask"></param>
        private void AddTaskRecipients(string p_Recipent, MapiRecipientType p_RecipentType, ref MapiTask p_objTask)
        {
            // Adds only pieces that contain '@', using the text before the first '@' as the
            // display name. Pieces are not trimmed, so a space after a ';' stays in both address
            // and name.
            String[] Seperator = null;
            String[] _To = null;
            int Count = 0;
            try
            {
                Seperator = new String[] { ";" };
                _To = p_Recipent.Split(Seperator, StringSplitOptions.None);
                Count = _To.Length;
                for (int i = 0; i < Count; i++)
                {
                    try
                    {
                        if (_To[i].Contains("@")) p_objTask.Users.Attendees.Add(_To[i], _To[i].Substring(0, _To[i].IndexOf('@')), p_RecipentType);
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "AddTaskRecipients", ex);
            }
        }
        #endregion

        #region saveContactItemToPST
        /// <param name="p_ContactItemObj"></param>
        /// <param name="p_FolderPath"></param>
        /// <param name="p_FolderType"></param>
        /// <returns></returns>
        private bool saveContactItemToPST(TORTEZA.SysMessagingItems.ContactItem p_ContactItemObj, string p_FolderPath, TORTEZA.SysMessagingItems.FolderType p_FolderType)
        {
            // Saves one contact. With a vCard path the card is imported and added as is, without
            // the container-class switch; otherwise the contact is built group by group, each
            // group in its own try so a failure loses only that group, then added under
            // IPF.Contact. Returns false for a null item or when an exception escapes, such as the
            // add on a folder that could not be resolved.
            MapiContact mapi = new MapiContact();
            string m_strBodyContent = null;
            string m_strItemFilePath = string.Empty;
            FolderInfo m_objAspFolder = null;
            string container = null;
            try
            {
                m_objAspFolder = createAsposeFolder(p_FolderPath, p_FolderType);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "saveContactItemToPST", "Error while reading contact folder from PST file due to :- " + ex.Message, ex);
            }
            try
            {
                if (p_ContactItemObj == null)
                {
                    return(false);
                }
                // Read before the contact is built so the folder's class can be restored after the
                // add; a null folder throws here and the method returns false.
                container = m_objAspFolder.ContainerClass;
                m_strItemFilePath = p_ContactItemObj.VCardPath;
                if (!string.IsNullOrEmpty(m_strItemFilePath))
                {
                    // The imported card replaces the empty contact created at the start.
                    mapi = MapiContact.FromVCard(m_strItemFilePath);
                    m_objAspFolder.AddMapiMessageItem(mapi);
                }
                else
                {
                    #region NAME

                    try
                    {
                        mapi.NameInfo = new MapiContactNamePropertySet();
                        if (!string.IsNullOrEmpty(p_ContactItemObj.FullName)) mapi.NameInfo.DisplayName = p_ContactItemObj.FullName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Title)) mapi.NameInfo.DisplayNamePrefix = p_ContactItemObj.Title;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Suffix)) mapi.NameInfo.Generation = p_ContactItemObj.Suffix;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.FullName)) mapi.NameInfo.GivenName = p_ContactItemObj.FirstName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Initials)) mapi.NameInfo.Initials = p_ContactItemObj.Initials;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.MiddleName)) mapi.NameInfo.MiddleName = p_ContactItemObj.MiddleName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.NickName)) mapi.NameInfo.Nickname = p_ContactItemObj.NickName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.LastName)) mapi.NameInfo.Surname = p_ContactItemObj.LastName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.FileAs)) mapi.NameInfo.FileUnder = p_ContactItemObj.FileAs;
                        // The file-under id is cast to uint, so a negative value wraps in the
                        // default unchecked context.
                        mapi.NameInfo.FileUnderID = (uint)p_ContactItemObj.FileUnderId;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(className, "saveContactItemToPST", "Error while adding Name values due to :- " + ex.Message);
                    }
                    #endregion
                    #region PERSONAL INFORMATION
                    try
                    {
                        // Web page and, later, the HTML body write the same field; when both exist
                        // the HTML body wins.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.WebPage)) mapi.PersonalInfo.Html = p_ContactItemObj.WebPage;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OfficeLocation)) mapi.ProfessionalInfo.OfficeLocation = p_ContactItemObj.OfficeLocation;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.AssistantName)) mapi.ProfessionalInfo.Assistant = p_ContactItemObj.AssistantName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.CompanyName)) mapi.ProfessionalInfo.CompanyName = p_ContactItemObj.CompanyName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Department)) mapi.ProfessionalInfo.DepartmentName = p_ContactItemObj.Department;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.ManagerName)) mapi.ProfessionalInfo.ManagerName = p_ContactItemObj.ManagerName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Profession)) mapi.ProfessionalInfo.Profession = p_ContactItemObj.Profession;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.JobTitle)) mapi.ProfessionalInfo.Title = p_ContactItemObj.JobTitle;

                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(className, "saveContactItemToPST", "Error while adding PersonalInfo  due to :- " + ex.Message);
                    }
                    #endregion
                    #region TELEPHONE
                    try
                    {
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessTelephoneNumber)) mapi.Telephones.BusinessTelephoneNumber = p_ContactItemObj.BusinessTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Business2TelephoneNumber)) mapi.Telephones.Business2TelephoneNumber = p_ContactItemObj.Business2TelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.AssistantTelephoneNumber)) mapi.Telephones.AssistantTelephoneNumber = p_ContactItemObj.AssistantTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.CallbackTelephoneNumber)) mapi.Telephones.CallbackTelephoneNumber = p_ContactItemObj.CallbackTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.CarTelephoneNumber)) mapi.Telephones.CarTelephoneNumber = p_ContactItemObj.CarTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.CompanyMainTelephoneNumber)) mapi.Telephones.CompanyMainTelephoneNumber = p_ContactItemObj.CompanyMainTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeTelephoneNumber)) mapi.Telephones.HomeTelephoneNumber = p_ContactItemObj.HomeTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Home2TelephoneNumber)) mapi.Telephones.Home2TelephoneNumber = p_ContactItemObj.Home2TelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.MobileTelephoneNumber)) mapi.Telephones.MobileTelephoneNumber = p_ContactItemObj.MobileTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherTelephoneNumber)) mapi.Telephones.OtherTelephoneNumber = p_ContactItemObj.OtherTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.PagerNumber)) mapi.Telephones.PagerTelephoneNumber = p_ContactItemObj.PagerNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.PrimaryTelephoneNumber)) mapi.Telephones.PrimaryTelephoneNumber = p_ContactItemObj.PrimaryTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.RadioTelephoneNumber)) mapi.Telephones.RadioTelephoneNumber = p_ContactItemObj.RadioTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.TelexNumber)) mapi.Telephones.TelexNumber = p_ContactItemObj.TelexNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.TTYTDDTelephoneNumber)) mapi.Telephones.TtyTddPhoneNumber = p_ContactItemObj.TTYTDDTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.ISDNNumber)) mapi.Telephones.IsdnNumber = p_ContactItemObj.ISDNNumber;

                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(className, "saveContactItemToPST", "Error while adding Telephone  due to :- " + ex.Message);
                    }
                    #endregion
                    #region HomeAdress
                    try
                    {
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddress)) mapi.PhysicalAddresses.HomeAddress.Address = p_ContactItemObj.HomeAddress;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCity)) mapi.PhysicalAddresses.HomeAddress.City = p_ContactItemObj.HomeAddressCity;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCountry)) mapi.PhysicalAddresses.HomeAddress.Country = p_ContactItemObj.HomeAddressCountry;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCountryCode)) mapi.PhysicalAddresses.HomeAddress.CountryCode = p_ContactItemObj.HomeAddressCountryCode;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressPostalCode)) mapi.PhysicalAddresses.HomeAddress.PostalCode = p_ContactItemObj.HomeAddressPostalCode;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressPostOfficeBox)) mapi.PhysicalAddresses.HomeAddress.PostOfficeBox = p_ContactItemObj.HomeAddressPostOfficeBox;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressState)) mapi.PhysicalAddresses.HomeAddress.StateOrProvince = p_ContactItemObj.HomeAddressState;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressStreet)) mapi.PhysicalAddresses.HomeAddress.Street = p_ContactItemObj.HomeAddressStreet;

                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(className, "saveContactItemToPST", "Error while adding HomeAddress  due to :- " + ex.Message);
                    }
                    #endregion
                    #region BUSINESS Address
                    try
                    {
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddress)) mapi.PhysicalAddresses.WorkAddress.Address = p_ContactItemObj.BusinessAddress;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressCity)) mapi.PhysicalAddresses.WorkAddress.City = p_ContactItemObj.BusinessAddressCity;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressCountry)) mapi.PhysicalAddresses.WorkAddress.Country = p_ContactItemObj.BusinessAddressCountry;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.WorkAddressCountryCode)) mapi.PhysicalAddresses.WorkAddress.CountryCode = p_ContactItemObj.WorkAddressCountryCode;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressPostalCode)) mapi.PhysicalAddresses.WorkAddress.PostalCode = p_ContactItemObj.BusinessAddressPostalCode;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressPostOfficeBox)) mapi.PhysicalAddresses.WorkAddress.PostOfficeBox = p_ContactItemObj.BusinessAddressPostOfficeBox;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressState)) mapi.PhysicalAddresses.WorkAddress.StateOrProvince = p_ContactItemObj.BusinessAddressState;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressStreet)) mapi.PhysicalAddresses.WorkAddress.Street = p_ContactItemObj.BusinessAddressStreet;

                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(className, "saveContactItemToPST", "Error while adding WorkAddress  due to :- " + ex.Message);
                    }
                    #endregion
                    #region Other Address
                    try
                    {
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddress)) mapi.PhysicalAddresses.OtherAddress.Address = p_ContactItemObj.OtherAddress;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCity)) mapi.PhysicalAddresses.OtherAddress.City = p_ContactItemObj.OtherAddressCity;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCountry)) mapi.PhysicalAddresses.OtherAddress.Country = p_ContactItemObj.OtherAddressCountry;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCountryCode)) mapi.PhysicalAddresses.OtherAddress.CountryCode = p_ContactItemObj.OtherAddressCountryCode;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressPostalCode)) mapi.PhysicalAddresses.OtherAddress.PostalCode = p_ContactItemObj.OtherAddressPostalCode;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressPostOfficeBox)) mapi.PhysicalAddresses.OtherAddress.PostOfficeBox = p_ContactItemObj.OtherAddressPostOfficeBox;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressState)) mapi.PhysicalAddresses.OtherAddress.StateOrProvince = p_ContactItemObj.OtherAddressState;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressStreet)) mapi.PhysicalAddresses.OtherAddress.Street = p_ContactItemObj.OtherAddressStreet;

                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(className, "saveContactItemToPST", "Error while adding OtherAddress  due to :- " + ex.Message);
                    }
                    #endregion
                    #region ELECTRONIC_ADDRESSES
                    try
                    {

                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email1Address))
                        {
                            mapi.ElectronicAddresses.Email1.EmailAddress = p_ContactItemObj.Email1Address;
                            // The first e-mail address, type and display name are also copied into
                            // the default address.
                            mapi.ElectronicAddresses.DefaultEmailAddress.EmailAddress = p_ContactItemObj.Email1Address;

                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email1AddressType))
                        {
                            mapi.ElectronicAddresses.Email1.AddressType = p_ContactItemObj.Email1AddressType;
                            mapi.ElectronicAddresses.DefaultEmailAddress.AddressType = p_ContactItemObj.Email1AddressType;
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email1DisplayName))
                        {
                            mapi.ElectronicAddresses.Email1.DisplayName = p_ContactItemObj.Email1DisplayName;
                            mapi.ElectronicAddresses.DefaultEmailAddress.DisplayName = p_ContactItemObj.Email1DisplayName;
                            mapi.ElectronicAddresses.DefaultEmailAddress.OriginalDisplayName = p_ContactItemObj.Email2DisplayName;
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email2Address)) mapi.ElectronicAddresses.Email2.EmailAddress = p_ContactItemObj.Email2Address;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email2AddressType)) mapi.ElectronicAddresses.Email2.AddressType = p_ContactItemObj.Email2AddressType;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email2DisplayName)) mapi.ElectronicAddresses.Email2.DisplayName = p_ContactItemObj.Email2DisplayName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email3Address)) mapi.ElectronicAddresses.Email3.EmailAddress = p_ContactItemObj.Email3Address;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email3AddressType)) mapi.ElectronicAddresses.Email3.AddressType = p_ContactItemObj.Email3AddressType;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email3DisplayName)) mapi.ElectronicAddresses.Email3.DisplayName = p_ContactItemObj.Email3DisplayName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessFaxNumber)) mapi.ElectronicAddresses.BusinessFax.FaxNumber = p_ContactItemObj.BusinessFaxNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeFaxNumber)) mapi.ElectronicAddresses.HomeFax.FaxNumber = p_ContactItemObj.HomeFaxNumber;

                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(className, "saveContactItemToPST", "Error while adding adding Email address due to :- " + ex.Message);
                    }


                    #endregion
                    #region PersonalInformation
                    try
                    {
                        if (!string.IsNullOrEmpty(p_ContactItemObj.ContactAccount)) mapi.PersonalInfo.Account = p_ContactItemObj.ContactAccount;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.IMAddress)) mapi.PersonalInfo.InstantMessagingAddress = p_ContactItemObj.IMAddress;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.InternetFreeBusyAddress)) mapi.PersonalInfo.FreeBusyLocation = p_ContactItemObj.InternetFreeBusyAddress;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.FTPSite)) mapi.PersonalInfo.FtpSite = p_ContactItemObj.FTPSite;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessHomePage)) mapi.PersonalInfo.BusinessHomePage = p_ContactItemObj.BusinessHomePage;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.ComputerNetworkName)) mapi.PersonalInfo.ComputerNetworkName = p_ContactItemObj.ComputerNetworkName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.CustomerID)) mapi.PersonalInfo.CustomerId = p_ContactItemObj.CustomerID;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Gender.ToString())) mapi.PersonalInfo.Gender = (MapiContactGender)p_ContactItemObj.Gender;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.GovernmentIDNumber)) mapi.PersonalInfo.GovernmentIdNumber = p_ContactItemObj.GovernmentIDNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Hobby)) mapi.PersonalInfo.Hobbies = p_ContactItemObj.Hobby;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HTMLBody)) mapi.PersonalInfo.Html = p_ContactItemObj.HTMLBody;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Language)) mapi.PersonalInfo.Language = p_ContactItemObj.Language;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Location)) mapi.PersonalInfo.Location = p_ContactItemObj.Location;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Body)) mapi.PersonalInfo.Notes = p_ContactItemObj.Body;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OrganizationalIDNumber)) mapi.PersonalInfo.OrganizationalIdNumber = p_ContactItemObj.OrganizationalIDNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.PersonalHomePage)) mapi.PersonalInfo.PersonalHomePage = p_ContactItemObj.PersonalHomePage;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.ReferredBy)) mapi.PersonalInfo.ReferredByName = p_ContactItemObj.ReferredBy;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Spouse)) mapi.PersonalInfo.SpouseName = p_ContactItemObj.Spouse;
                        // Birthday and anniversary are DateTime values whose text is never empty,
                        // so both are always copied, MinValue included.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Birthday.ToString())) mapi.Events.Birthday = p_ContactItemObj.Birthday;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Anniversary.ToString())) mapi.Events.WeddingAnniversary = p_ContactItemObj.Anniversary;

                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(className, "saveContactItemToPST", "Error while adding personal imformation due to :- " + ex.Message);
                    }
                    #endregion
                    #region Attachments
                    try
                    {
                        if (!(null == p_ContactItemObj.Attachments))
                        {
                            foreach (TORTEZA.SysMessagingItems.Attachment attach in p_ContactItemObj.Attachments)
                            {
                                try
                                {
                                    if (attach.AttachmentContactPhoto)
                                    {
                                        String extension = null;
                                        // The photo format comes from the Extension property or,
                                        // failing that, the file name suffix, and must include the
                                        // leading dot. Only jpg, jpeg, bmp, gif, tiff and wmf are
                                        // recognised, ignoring case, so .tif or .png gives no
                                        // photo and the attachment is not added at all. With no
                                        // extension at all Equals throws and that attachment is
                                        // skipped.
                                        if (!string.IsNullOrEmpty(attach.Extension))
                                            extension = attach.Extension;
                                        else if (!string.IsNullOrEmpty(attach.FileName) && attach.FileName.Contains("."))
                                            extension = attach.FileName.Substring(attach.FileName.LastIndexOf('.'));
                                        MapiContactPhoto objContactPhoto = null;

                                        if (extension.Equals(".jpg", StringComparison.OrdinalIgnoreCase) || extension.Equals(".jpeg", StringComparison.OrdinalIgnoreCase)) objContactPhoto = new MapiContactPhoto(attach.AsArray, MapiContactPhotoImageFormat.FormatJpg);
                                        else if (extension.Equals(".bmp", StringComparison.OrdinalIgnoreCase)) objContactPhoto = new MapiContactPhoto(attach.AsArray, MapiContactPhotoImageFormat.FormatBmp);
                                        else if (extension.Equals(".gif", StringComparison.OrdinalIgnoreCase)) objContactPhoto = new MapiContactPhoto(attach.AsArray, MapiContactPhotoImageFormat.FormatGif);
                                        else if (extension.Equals(".tiff", StringComparison.OrdinalIgnoreCase)) objContactPhoto = new MapiContactPhoto(attach.AsArray, MapiContactPhotoImageFormat.FormatTif);
                                        else if (extension.Equals(".wmf", StringComparison.OrdinalIgnoreCase)) objContactPhoto = new MapiContactPhoto(attach.AsArray, MapiContactPhotoImageFormat.FormatWmf);

                                        if (null != objContactPhoto) mapi.Photo = objContactPhoto;
                                    }
                                    else if (attach.AsArray != null) mapi.Attachments.Add(attach.FileName, attach.AsArray);
                                    else if (attach.AsArray == null && attach.IsEmbeded)
                                    {
                                        m_strItemFilePath = CreateEmbeddedAttachment(m_strItemFilePath, attach);
                                        string aName = Path.GetFileName(m_strItemFilePath);
                                        mapi.Attachments.Add(aName, File.ReadAllBytes(m_strItemFilePath));
                                        File.Delete(m_strItemFilePath);
                                    }

                                }
                                catch { }
                            }
                        }
                    }
                    catch { }
                    #endregion
                    #region ContactOptions


                    try
                    {
                        // If saving or reloading the MSG copy throws, the empty catch skips
                        // everything after it in this block, including the categories set on the
                        // contact.
                        MemoryStream msg_stream = new MemoryStream();
                        mapi.Save(msg_stream, ContactSaveFormat.Msg);

                        msg_stream.Position = 0;
                        MapiMessage m_mapiMsg = MapiMessage.FromStream(msg_stream);

                        FollowUpOptions options = new FollowUpOptions(p_ContactItemObj.FlagRequest, p_ContactItemObj.CreationTime, p_ContactItemObj.FlagDueBy, p_ContactItemObj.ReminderTime);
                        options.RecipientsFlagRequest = p_ContactItemObj.FlagRequest;
                        options.RecipientsReminderTime = p_ContactItemObj.ReminderTime;

                        try
                        {
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Categories))
                            {
                                char[] seperators = new char[] { ',', ';' };
                                string[] tempcategory = p_ContactItemObj.Categories.Split(seperators, StringSplitOptions.RemoveEmptyEntries);
                                // Categories are split on ',' and ';' with empty entries dropped,
                                // and they go onto the contact that is added below.
                                mapi.Categories = tempcategory;
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(className, "saveContactItemToPST", "Error while adding categories to Contacts :- " + ex.Message);
                        }

                        FollowUpManager.SetOptions(m_mapiMsg, options);
                    }
                    catch
                    { }

                    #endregion
                    try
                    {
                        // Switched only around the add and restored from the saved class; errors
                        // from either switch are ignored.
                        m_objAspFolder.ChangeContainerClass("IPF.Contact");
                    }
                    catch { }

                    m_objAspFolder.AddMapiMessageItem(mapi);
                    try
                    {
                        m_objAspFolder.ChangeContainerClass(container);
                    }
                    catch { }

                }
                // Removes a file with this fixed name from the current working directory if one
                // exists.
                if (File.Exists("MapiContactWithOptions.msg"))
                {
                    File.Delete("MapiContactWithOptions.msg");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "saveContactItemToPST", "Error while adding personal imformation due to :- " + ex.Message);
                return false;
            }
            finally
            {
                mapi = null;
            }
            return true;
        }
        #endregion

        #region saveTaskItemToPST
        /// <param name="p_objTaskItem"></param>
        /// <param name="p_FolderPath"></param>
        /// <param name="p_FolderType"></param>
        /// <returns></returns>
        private bool saveTaskItemToPST(TORTEZA.SysMessagingItems.TaskItem p_objTaskItem, string p_FolderPath, TORTEZA.SysMessagingItems.FolderType p_FolderType)
        {
            // Saves one task. A task with both subject and body is created with those and its
            // start and due dates, otherwise empty and filled field by field. History and
            // ownership are forced to Assigned and DelegatedTask just before the add, whatever the
            // item held. A null item throws before any try and reaches the caller; a failed add
            // returns false.
            String attachmentPath = null;
            FolderInfo m_objAspFolder = null;
            MapiTask task = null;
            string container = null;
            try
            {
                m_objAspFolder = createAsposeFolder(p_FolderPath, p_FolderType);
                if (null != m_objAspFolder)
                    container = m_objAspFolder.ContainerClass;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "AddTaskItem", "Error while getiing Task folder from pst file due to :- " + ex.Message, ex);
            }
            if (!string.IsNullOrEmpty(p_objTaskItem.Subject) && !string.IsNullOrEmpty(p_objTaskItem.Body)) task = new MapiTask(p_objTaskItem.Subject, p_objTaskItem.Body, p_objTaskItem.StartDate, p_objTaskItem.DueDate);
            else task = new MapiTask();
            try
            {
                try
                {
                    #region Mapi object Task Assignment
                    try
                    {

                        task.ActualEffort = p_objTaskItem.ActualWork;
                        task.EstimatedEffort = p_objTaskItem.TotalWork;
                        task.History = (MapiTaskHistory)p_objTaskItem.TaskHistory;
                        task.Mode = (MapiTaskMode)p_objTaskItem.TaskMode;
                        task.ReminderFileParameter = p_objTaskItem.ReminderSoundFile;
                        task.ReminderSet = p_objTaskItem.ReminderSet;
                        task.ReminderTime = p_objTaskItem.ReminderTime;
                        // Only states 0 to 4 are cast; other values keep the default.
                        if (p_objTaskItem.TaskState >= 0 && p_objTaskItem.TaskState <= 4)
                            task.State = (MapiTaskState)p_objTaskItem.TaskState;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(className, "AddTaskItem", ex);
                    }
                    #endregion
                    #region Recurrence
                    try
                    {
                        MapiCalendarRecurrencePattern rPattern = null;
                        // RecurrenceType 0, 1 and 2 give daily, weekly and monthly patterns; 3 or
                        // any other value leaves the pattern null, which is then assigned and so
                        // clears any recurrence.
                        switch (p_objTaskItem.RecurrenceType)
                        {

                            case 0:
                                rPattern = new MapiCalendarDailyRecurrencePattern();
                                rPattern.CalendarType = MapiCalendarRecurrenceCalendarType.Default;
                                rPattern.EndType = (MapiCalendarRecurrenceEndType)p_objTaskItem.RecurrenceType;
                                rPattern.PatternType = MapiCalendarRecurrencePatternType.Day;
                                break;
                            case 2:
                                rPattern = new MapiCalendarMonthlyRecurrencePattern();
                                rPattern.CalendarType = MapiCalendarRecurrenceCalendarType.Default;
                                rPattern.EndType = (MapiCalendarRecurrenceEndType)p_objTaskItem.RecurrenceType;
                                rPattern.PatternType = MapiCalendarRecurrencePatternType.Month;
                                break;
                            case 1:
                                MapiCalendarWeeklyRecurrencePattern objWeekly1 = new MapiCalendarWeeklyRecurrencePattern();
                                objWeekly1.CalendarType = MapiCalendarRecurrenceCalendarType.Default;
                                objWeekly1.EndType = (MapiCalendarRecurrenceEndType)p_objTaskItem.RecurrenceType;
                                objWeekly1.PatternType = MapiCalendarRecurrencePatternType.Week;

                                AssignWeeklyRec_task(p_objTaskItem, ref objWeekly1);
                                rPattern = objWeekly1;
                                break;
                            case 3:
                                break;
                        }
                        task.Recurrence = rPattern;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(className, "AddTaskItem", "Error While set Recurrence : " + ex);
                    }
                    #endregion

                    #region Importance
                    try
                    {
                        // Importance and priority are written as the BitConverter bytes of their
                        // item values under the standard tags.
                        MapiProperty mapiProperty = new MapiProperty(MapiPropertyTag.PR_IMPORTANCE, BitConverter.GetBytes(p_objTaskItem.Importance));
                        task.SetProperty(mapiProperty);
                        mapiProperty = null;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(className, "AddTaskItem", ex);
                    }
                    #endregion
                    #region Priority
                    try
                    {
                        MapiProperty mapiProperty = new MapiProperty(MapiPropertyTag.PR_PRIORITY, BitConverter.GetBytes(p_objTaskItem.Priority));
                        task.SetProperty(mapiProperty);
                        mapiProperty = null;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(className, "AddTaskItem", ex);
                    }
                    #endregion

                    if (!string.IsNullOrEmpty(p_objTaskItem.Owner)) task.Users.Owner = p_objTaskItem.Owner;
                    // Overwritten with DelegatedTask before the add.
                    task.Users.Ownership = (MapiTaskOwnership)p_objTaskItem.Ownership;
                    if (!string.IsNullOrEmpty(p_objTaskItem.SenderEmailAddress)) task.Users.Assigner.EmailAddress = p_objTaskItem.SenderEmailAddress;
                    if (!string.IsNullOrEmpty(p_objTaskItem.SenderEmailType)) task.Users.Assigner.AddressType = p_objTaskItem.SenderEmailType;
                    // The sender name fills both the display name and the original display name of
                    // the assigner.
                    if (!string.IsNullOrEmpty(p_objTaskItem.SenderName)) task.Users.Assigner.DisplayName = task.Users.Assigner.OriginalDisplayName = p_objTaskItem.SenderName;
                    if (!string.IsNullOrEmpty(p_objTaskItem.Delegator)) task.Users.Delegator = p_objTaskItem.Delegator;

                    #region RECIPIENTS
                    // Each recipient list contributes only the pieces that contain '@'.
                    if (!String.IsNullOrEmpty(p_objTaskItem.To))
                    {
                        AddTaskRecipients(p_objTaskItem.To, MapiRecipientType.MAPI_TO, ref task);
                    }
                    if (!String.IsNullOrEmpty(p_objTaskItem.CC))
                    {
                        AddTaskRecipients(p_objTaskItem.CC, MapiRecipientType.MAPI_CC, ref task);
                    }
                    if (!String.IsNullOrEmpty(p_objTaskItem.BCC))
                    {
                        AddTaskRecipients(p_objTaskItem.BCC, MapiRecipientType.MAPI_BCC, ref task);
                    }
                    #endregion
                    #region Compalted Date
                    // Only 1 to 100 is copied; zero or out-of-range values leave the default.
                    if (p_objTaskItem.PercentComplete > 0 && p_objTaskItem.PercentComplete <= 100)
                        task.PercentComplete = p_objTaskItem.PercentComplete;
                    #endregion
                    #region Subject
                    if (!string.IsNullOrEmpty(p_objTaskItem.Subject)) task.Subject = p_objTaskItem.Subject;
                    #endregion
                    #region Start Date
                    try
                    {
                        // A start date equal to the fixed parsed date, MinValue or MaxValue is
                        // replaced by the due date minus 24 hours, so a due of 10:00 on one day
                        // gives a start of 10:00 the day before. A MinValue due date makes
                        // Subtract throw, and the start stays as the constructor left it.
                        if (p_objTaskItem.StartDate != DateTime.Parse("1/1/4500 12:00:00 AM") && p_objTaskItem.StartDate != DateTime.MinValue && p_objTaskItem.StartDate != DateTime.MaxValue)
                            task.StartDate = p_objTaskItem.StartDate;
                        else
                        {
                            TimeSpan subTime = new TimeSpan(24, 00, 00);
                            task.StartDate = p_objTaskItem.DueDate.Subtract(subTime);
                        }
                    }
                    catch (Exception)
                    { }
                    #endregion
                    #region DueDate
                    try
                    {
                        // The due date is copied only when it is not the fixed parsed date,
                        // MinValue or MaxValue.
                        if (p_objTaskItem.DueDate != DateTime.Parse("1/1/4500 12:00:00 AM") && p_objTaskItem.DueDate != DateTime.MaxValue && p_objTaskItem.DueDate != DateTime.MinValue) task.DueDate = p_objTaskItem.DueDate;
                    }
                    catch (Exception)
                    { }
                    #endregion
                    #region DateCompleted
                    try
                    {
                        if (p_objTaskItem.DateCompleted != DateTime.Parse("1/1/4500 12:00:00 AM") && p_objTaskItem.DateCompleted != DateTime.MinValue && p_objTaskItem.DateCompleted != DateTime.MaxValue)
                            task.DateCompleted = p_objTaskItem.DateCompleted;
                    }
                    catch (Exception)
                    { }
                    #endregion
                    #region Status
                    try
                    {
                        // Any non-zero status is copied, and the Complete flag then overrides it
                        // with Completed.
                        if ((int)p_objTaskItem.Status > 0) task.Status = p_objTaskItem.Status;
                        if (p_objTaskItem.Complete) task.Status = MapiTaskStatus.Completed;
                    }
                    catch (Exception)
                    { }

                    #endregion
                    #region Body

                    try
                    {
                        // Plain, RTF and HTML bodies are applied in that order, so the last one
                        // present decides the body content.
                        if (!string.IsNullOrEmpty(p_objTaskItem.Body)) task.Body = p_objTaskItem.Body;
                        if (!String.IsNullOrEmpty(p_objTaskItem.RTFBody))
                        {
                            task.SetBodyContent(p_objTaskItem.RTFBody, BodyContentType.Rtf);
                        }
                        if (!String.IsNullOrEmpty(p_objTaskItem.HTMLBody))
                        {
                            task.SetBodyContent(p_objTaskItem.HTMLBody, BodyContentType.Html);
                        }

                    }
                    catch (Exception)
                    { }

                    #endregion

                    #region AttachMents
                    if (!(null == p_objTaskItem.Attachments))
                    {
                        foreach (TORTEZA.SysMessagingItems.Attachment attach in p_objTaskItem.Attachments)
                        {
                            try
                            {
                                // Attachments with bytes are added directly; embedded items
                                // without bytes go through a temporary MSG that is read back and
                                // deleted.
                                if (null != attach.AsArray) task.Attachments.Add(attach.FileName, attach.AsArray);
                                else if (attach.AsArray == null && attach.IsEmbeded)
                                {
                                    attachmentPath = CreateEmbeddedAttachment(attachmentPath, attach);
                                    string aName = Path.GetFileName(attachmentPath);
                                    task.Attachments.Add(aName, File.ReadAllBytes(attachmentPath));
                                    File.Delete(attachmentPath);

                                }
                            }
                            catch { }

                        }
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    String errorMessage = "Erroe while assigning Task property due to :- " + ex.Message + System.Environment.NewLine;
                    m_objLogFile.LogError(className, "AddTaskItem", errorMessage);
                }
                try
                {
                    char[] seperators;
                    string[] tempcategory;

                    if (!string.IsNullOrEmpty(p_objTaskItem.Categories))
                    {
                        seperators = new char[] { ',', ';' };
                        tempcategory = p_objTaskItem.Categories.Split(seperators, StringSplitOptions.RemoveEmptyEntries);
                        task.Categories = tempcategory;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(className, "AddTaskItem", "Error while adding categories to Task :- " + ex.Message);
                }
                try
                {
                    // Applied after all other mapping, so these values replace whatever the item
                    // supplied.
                    task.History = MapiTaskHistory.Assigned;
                    task.Users.Ownership = MapiTaskOwnership.DelegatedTask;

                    try
                    {
                        // Switched only around the add and restored from the saved class; errors
                        // from either switch are ignored.
                        m_objAspFolder.ChangeContainerClass("IPF.Task");
                    }
                    catch { }

                    // A folder that could not be resolved makes this add throw, which returns
                    // false.
                    m_objAspFolder.AddMapiMessageItem(task);
                    try
                    {
                        m_objAspFolder.ChangeContainerClass(container);
                    }
                    catch { }
                }
                catch (Exception ex)
                {
                    String errorMessage = "Error while adding Task object to task folder due to :- " + ex.Message + System.Environment.NewLine;
                    m_objLogFile.LogError(className, "AddTaskItem", errorMessage);
                    return false;
                }
            }
            catch (Exception ex)
            {
                String errorMessage = "Erroe while adding task details due to :- " + ex.Message + System.Environment.NewLine;
                m_objLogFile.LogError(className, "AddTaskItem", errorMessage);
                return false;
            }
            return true;
        }
        #endregion

        #region CreateEmbeddedAttachment
        /// <summary>
        /// Writes an embedded mail to a temporary MSG file and returns its path; callers read and
        /// delete it. The attachment's FileName is sanitised in place, so the source object keeps
        /// the new name. The path is the temp folder plus the name, with the Extension appended
        /// when the name has none, or .msg appended when it already has one: report with .msg gives
        /// report.msg, report.eml with .eml gives report.eml.msg, and note with no Extension stays
        /// note. An embedded item that is not a mail fails the cast and throws to the caller.
        /// </summary>
        private string CreateEmbeddedAttachment(string f_msgFilePath, TORTEZA.SysMessagingItems.Attachment attach)
        {

            TORTEZA.SysMessagingItems.Mail E_msg = (TORTEZA.SysMessagingItems.Mail)attach.EmbeddedMessage;
            char[] cInvalidChars = System.IO.Path.GetInvalidFileNameChars();
            foreach (char c in cInvalidChars)
            {
                attach.FileName = attach.FileName.Replace(c, '_');
            }
            if (string.IsNullOrEmpty(attach.Extension))
            {
                f_msgFilePath = m_tempStoragePath + "\\" + attach.FileName;
            }
            else
            {
                if (string.IsNullOrEmpty(Path.GetExtension(attach.FileName)))
                {
                    f_msgFilePath = m_tempStoragePath + "\\" + attach.FileName + attach.Extension;
                }
                else
                    f_msgFilePath = m_tempStoragePath + "\\" + attach.FileName + ".msg";
            }

            TORTEZA.MessagingHelper.MailManipulator mailConvertor = new TORTEZA.MessagingHelper.MailManipulator();

            mailConvertor.convertEmailItemToMsg(ref E_msg, f_msgFilePath, m_tempStoragePath);
            return f_msgFilePath;
        }

        #endregion

        #region saveJournalItemToPST
        /// <param name="JrnlItem"></param>
        /// <param name="p_FolderPath"></param>
        /// <param name="p_FolderType"></param>
        /// <returns></returns>
        private bool saveJournalItemToPST(TORTEZA.SysMessagingItems.JournalItem JrnlItem, string p_FolderPath, TORTEZA.SysMessagingItems.FolderType p_FolderType)
        {
            // Saves one journal entry under IPF.Journal. Mapping failures are logged and the entry
            // is still added with the fields set so far; only a failure of the add itself, for
            // example on a folder that could not be resolved, returns false.
            MapiJournal journal = new MapiJournal();
            FolderInfo m_objAspFolder = null;
            String tmpEmlPath = null;
            string container = null;
            try
            {
                try
                {
                    m_objAspFolder = createAsposeFolder(p_FolderPath, p_FolderType);
                    if (null != m_objAspFolder)
                        container = m_objAspFolder.ContainerClass;
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(className, "CreateJournals", " Error while getting journal folder from PST file due to :- " + ex.Message, ex);
                }
                try
                {
                    //Set Properties of Mapi Message Object        
                    #region MAP DATA TO MAPI_MESSAGE
                    if (!String.IsNullOrEmpty(JrnlItem.Body)) journal.Body = JrnlItem.Body;

                    #region DocumentStatus
                    // Posted takes priority over printed, routed and saved, in that order; none
                    // set gives Unspecified.
                    if (JrnlItem.DocPosted) journal.DocumentStatus = MapiJournalDocumentStatus.DocumentPosted;
                    else if (JrnlItem.DocPrinted) journal.DocumentStatus = MapiJournalDocumentStatus.DocumentPrinted;
                    else if (JrnlItem.DocRouted) journal.DocumentStatus = MapiJournalDocumentStatus.DocumentRouted;
                    else if (JrnlItem.DocSaved) journal.DocumentStatus = MapiJournalDocumentStatus.DocumentSaved;
                    else journal.DocumentStatus = MapiJournalDocumentStatus.Unspecified;
                    #endregion
                    #region Description
                    // Set from the type description here and replaced by the Type text further
                    // down when that is present.
                    if (!string.IsNullOrEmpty(JrnlItem.TypeDescription)) journal.Description = JrnlItem.TypeDescription;
                    #endregion
                    #region Has_Attachments
                    // HasAttachment is set from the count alone, before the attachments themselves
                    // are added.
                    if (JrnlItem.Attachments != null && JrnlItem.Attachments.Count > 0) journal.Flags = MapiJournalFlags.HasAttachment;
                    else journal.Flags = MapiJournalFlags.None;
                    #endregion                    
                    #region Start Time
                    // A start equal to the fixed parsed date is not copied, leaving the journal's
                    // default start.
                    if (JrnlItem.Start != DateTime.Parse("1/1/4500 12:00:00 AM")) journal.StartTime = JrnlItem.Start;
                    #endregion
                    #region End Time
                    // Without a usable end, the end is the start plus Duration minutes: a start at
                    // 09:00 with Duration 45 ends at 09:45.
                    if (JrnlItem.End != DateTime.Parse("1/1/4500 12:00:00 AM") && JrnlItem.End != DateTime.MinValue) journal.EndTime = JrnlItem.End;
                    else
                    {
                        journal.EndTime = journal.StartTime.Add(new TimeSpan(0, JrnlItem.Duration, 0));
                    }
                    #endregion
                    #region Subject
                    if (!string.IsNullOrEmpty(JrnlItem.Subject)) journal.Subject = JrnlItem.Subject;
                    #endregion
                    #region Type Description
                    if (!string.IsNullOrEmpty(JrnlItem.Type)) journal.Description = JrnlItem.Type;
                    #endregion
                    #region Journal Companies
                    // Companies are split on ';' without trimming or removing empty entries.
                    if (!string.IsNullOrEmpty(JrnlItem.Companies)) journal.Companies = JrnlItem.Companies.Split(';');
                    #endregion
                    #region Journal Categories
                    if (!string.IsNullOrEmpty(JrnlItem.Categories))
                    {
                        char[] seperators = new char[] { ',', ';' };
                        string[] tempcategory = JrnlItem.Categories.Split(seperators, StringSplitOptions.RemoveEmptyEntries);
                        journal.Categories = tempcategory;
                    }
                    #endregion
                    #region   Journal RTF BODY
                    // An RTF body is converted to plain text through a WinForms RichTextBox and
                    // replaces the plain body set above.
                    if (!string.IsNullOrEmpty(JrnlItem.RTFBody))
                    {
                        using (System.Windows.Forms.RichTextBox rtfBox = new System.Windows.Forms.RichTextBox())
                        {
                            rtfBox.Rtf = JrnlItem.RTFBody;
                            journal.Body = rtfBox.Text;
                        }
                    }
                    #endregion
                    #region Attachments
                    if (!(null == JrnlItem.Attachments))
                    {
                        foreach (TORTEZA.SysMessagingItems.Attachment attach in JrnlItem.Attachments)
                        {
                            try
                            {
                                if (attach.AsArray != null) journal.Attachments.Add(attach.FileName, attach.AsArray);
                                else if (attach.AsArray == null && attach.IsEmbeded)
                                {
                                    tmpEmlPath = CreateEmbeddedAttachment(tmpEmlPath, attach);
                                    string aName = Path.GetFileName(tmpEmlPath);
                                    journal.Attachments.Add(aName, File.ReadAllBytes(tmpEmlPath));
                                    File.Delete(tmpEmlPath);
                                }
                            }
                            catch { }
                        }
                    }
                    #endregion
                    #endregion
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(className, "CreateJournals", "Error while adding categories to journal :- " + ex.Message);
                }
                #region Add Journal In PST
                try
                {
                    // Switched only around the add and restored from the saved class; errors from
                    // either switch are ignored.
                    m_objAspFolder.ChangeContainerClass("IPF.Journal");
                }
                catch { }

                m_objAspFolder.AddMapiMessageItem(journal);
                try
                {
                    m_objAspFolder.ChangeContainerClass(container);
                }
                catch { }

                #endregion
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, "CreateJournals", " Error while adding journals item due to :- " + ex.Message);
                return false;
            }
            finally
            {
            }

        }
        #endregion

        #region createAsposeFolder
        /// <param name="p_FolderPath"></param>
        /// <param name="p_FolderType"></param>
        /// <returns></returns>
        private FolderInfo createAsposeFolder(string p_FolderPath, TORTEZA.SysMessagingItems.FolderType p_FolderType)
        {
            // Resolves the folder path from the root, creating missing segments. Every segment is
            // first cleaned of invalid characters and looked up; if absent it is %-decoded and
            // looked up again, and only then added with the container class mapped from the folder
            // type. Every created segment, intermediate ones included, gets that class, so
            // Archive\People for a contact type creates two contact folders. A null or empty path
            // returns the root.
            string m_objMethodName = "createAsposeFolder";

            string[] strFolderPath = null;
            int count = 0;
            FolderInfo objStorageFolder = null;
            FolderInfo outputFolder = null;
            string strFolderType = string.Empty;
            try
            {
                #region Folder Type
                // Folder, UNKNOWN and any type without a case give an empty container class.
                switch (p_FolderType)
                {
                    case TORTEZA.SysMessagingItems.FolderType.Appointment:
                        strFolderType = "IPF.Appointment";
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.OutlookContactFolder:
                        strFolderType = "IPF.Contact";
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.Contact:
                        strFolderType = "IPF.Contact";
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.Journel:
                        strFolderType = "IPF.Journal";
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.Mail:
                        strFolderType = "IPF.Mail";
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.Folder:
                        strFolderType = "";
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.Note:
                        strFolderType = "IPF.StickyNote";
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.Task:
                        strFolderType = "IPF.Task";
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.UNKNOWN:
                        strFolderType = "";
                        break;
                }
                #endregion

                objStorageFolder = m_ObjPersonalStorage.RootFolder;
                if (!String.IsNullOrEmpty(p_FolderPath))
                {
                    // Empty pieces are removed, so leading, trailing or doubled backslashes do not
                    // create folders.
                    strFolderPath = p_FolderPath.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                }
                // A null or empty path, or one made only of backslashes, gives zero segments and
                // the root is returned.
                count = (null == strFolderPath) ? 0 : strFolderPath.Length;
                if (0 == count)
                {
                    outputFolder = objStorageFolder;
                }
                else
                {
                    for (int i = 0; i < count; i++)
                    {
                        try
                        {
                            outputFolder = null;
                            if (null != objStorageFolder)
                            {
                                // The cleaned name is written back into the array, so the catch
                                // path compares against the cleaned text.
                                strFolderPath[i] = RemoveInvalidCharsFromFileName(strFolderPath[i]);
                                outputFolder = objStorageFolder.GetSubFolder(strFolderPath[i]);
                                if (null == outputFolder)
                                {
                                    // The second lookup uses the decoded name, so a folder created
                                    // from an escaped segment is found again on the next item.
                                    String folderpath = strFolderPath[i].Replace("%2F", "/").Replace("%5C", @"\").Replace("%25", "%");
                                    outputFolder = objStorageFolder.GetSubFolder(folderpath);
                                    if (null == outputFolder)
                                    {
                                        // Created with the decoded name and the mapped container
                                        // class.
                                        outputFolder = objStorageFolder.AddSubFolder(folderpath, strFolderType);
                                    }
                                }
                                objStorageFolder = outputFolder;
                            }
                            else
                            {
                                break;
                            }
                        }
                        catch (Exception)
                        {
                            // When lookup or creation throws, the current parent's subfolders are
                            // searched by cleaned name ignoring case. With no match the parent
                            // stays the same and the result for this segment is null, so a failure
                            // on the last segment returns null.
                            var m_objAspFolderCollection = objStorageFolder.GetSubFolders();
                            foreach (FolderInfo folder in m_objAspFolderCollection)
                            {
                                try
                                {
                                    if (folder.DisplayName.ToLower() == strFolderPath[i].ToLower())
                                    {
                                        objStorageFolder = folder;
                                        outputFolder = objStorageFolder;
                                        break;
                                    }
                                }
                                catch (Exception adex)
                                {
                                    m_objLogFile.LogError(className, m_objMethodName, " iterating folders:" + adex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(className, m_objMethodName, ex);
            }

            return outputFolder;
        }
        #endregion

        #region CreateDistributionList
        /// <summary>
        /// Pst Method to create distribution list
        /// </summary>
        public void CreateDistributionList()
        {
            // Creates two separate PST files under a fixed directory, named from the current date
            // and time down to the second, each with a contacts folder and one distribution list.
            // Any exception is swallowed.
            try
            {

                String pstFilePath = @"C:\Users\sampleuser\Desktop\EMAIL_11111\contact_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + ".pst";
                String fullName1 = "Alex Sample";
                String email1 = "AlexSample@mail.example";
                String fullName2 = "Jamie Example";
                String email2 = "JamieExample@mail.example";

                String entryId1;
                String entryId2;

                // The using block disposes each store when it ends, closing the file.
                using (PersonalStorage pst = PersonalStorage.Create(pstFilePath, FileFormatVersion.Unicode))
                {
                    //Create dist list
                    FolderInfo contacts = pst.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);

                    //add contact 1
                    entryId1 = contacts.AddMapiMessageItem(new MapiContact(fullName1, email1));

                    //add contact 2
                    entryId2 = contacts.AddMapiMessageItem(new MapiContact(fullName2, email2));

                    MapiContact mc = new MapiContact();

                    //create distribution list
                    MapiDistributionListMember member1 = new MapiDistributionListMember(fullName1, email1);

                    //set contact entryId
                    member1.EntryIdType = MapiDistributionListEntryIdType.Contact;
                    // AddMapiMessageItem returns the new contact's entry id as a Base64 string; it
                    // is decoded back to bytes so the list member links to that contact.
                    member1.EntryId = Convert.FromBase64String(entryId1);

                    MapiDistributionListMember member2 = new MapiDistributionListMember(fullName2, email2);

                    //set contact entryId
                    member2.EntryIdType = MapiDistributionListEntryIdType.Contact;
                    member2.EntryId = Convert.FromBase64String(entryId2);

                    MapiDistributionListMemberCollection members = new MapiDistributionListMemberCollection();
                    members.Add(member1);
                    members.Add(member2);
                    // This list links its members to the stored contacts; the second list below
                    // holds members by name and address only.
                    MapiDistributionList distList = new MapiDistributionList("Contact list", members);

                    contacts.AddMapiMessageItem(distList);
                }

                pstFilePath = @"C:\Users\sampleuser\Desktop\EMAIL_11111\contact_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + ".pst";
                //Create empty pst
                using (PersonalStorage pst = PersonalStorage.Create(pstFilePath, FileFormatVersion.Unicode))
                {
                    //Create dist list and empty MAPIMessage
                    FolderInfo contacts = pst.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);

                    //Create messages
                    MapiDistributionListMemberCollection members = new MapiDistributionListMemberCollection();
                    // Members added here carry no entry id, so they are not linked to any stored
                    // contact.
                    members.Add(new MapiDistributionListMember("Casey Demo", "CaseyDemo@mail.example"));
                    members.Add(new MapiDistributionListMember("Robin Test", "RobinTest@mail.example"));

                    //Create dist list
                    MapiDistributionList distList = new MapiDistributionList("Simple list", members);

                    //save dist list
                    contacts.AddMapiMessageItem(distList);
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion
    }
}
