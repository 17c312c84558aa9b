using System;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.WriterManager;

namespace PSTWriter
{
    /// <summary>
    /// Base of the PST writers: the IWriter the program calls, with the outcome of each item raised as an event.
    /// </summary>
    public abstract class PSTWriter : IWriter
    {
        public event ExportDriveFull OnExportDriveFull;

        /// <summary>
        /// Raised with each item written.
        /// </summary>
        public event Action<ItemInfo> OnExportSuccess;

        /// <summary>
        /// Raised with each item that could not be written.
        /// </summary>
        public event Action<ItemInfo> OnExportFailure;

        /// <summary>
        /// Whether to go on writing once the disk is nearly full; the program sets it from the user's answer.
        /// </summary>
        public bool DiskFullContinue { get; set; } = true;

        public abstract bool AddFolder(Folder p_objFolder);
        public abstract bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems);
        public abstract bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams);
        public abstract bool AddItem(Folder p_objFolder, CreateParams p_objParams);
        public abstract Guid GetWriterID();
        public abstract void Release();

        protected void RaiseOnExportSuccess(ItemInfo p_objItemInfo)
        {
            // An event with no handlers attached is null, and invoking it would throw
            // NullReferenceException. The same check guards the failure and drive-full events.
            if (OnExportSuccess != null)
                OnExportSuccess(p_objItemInfo);
        }

        protected void RaiseOnExportFailure(ItemInfo p_objItemInfo)
        {
            if (OnExportFailure != null)
                OnExportFailure(p_objItemInfo);
        }

        protected void RaiseOnExportDriveFull()
        {
            if (OnExportDriveFull != null)
                OnExportDriveFull();
        }
    }

    /// <summary>
    /// The factory that the Writer XML names: builds the ASPOSE writer from the program's CreateWriterParams.
    /// </summary>
    public class PSTWriterFactory : IWriterFactory
    {
        /// <summary>
        /// p_objArgs: the CreateWriterParams (mode, PST path, size limit). A PST that does not exist yet is created,
        /// so that the folders the reader raises reach it before the first item.
        /// </summary>
        public IWriter CreateWriter(object[] p_objArgs)
        {
            // Only the first argument is read. An empty array throws IndexOutOfRangeException, and
            // anything other than a CreateWriterParams throws InvalidCastException.
            CreateWriterParams objParams = (CreateWriterParams)p_objArgs[0];
            // Only a missing file forces CREATE; an existing file keeps the caller's mode, so a
            // CREATE request on an existing path is passed through unchanged.
            TORTEZA.Writer.SysWriterCommon.Mode objMode = System.IO.File.Exists(objParams.p_strPath) ? objParams.objMode : TORTEZA.Writer.SysWriterCommon.Mode.CREATE;
            return new ASPOSEWriter(objMode, objParams.p_strPath, objParams.SizeLimit);
        }
    }
}
