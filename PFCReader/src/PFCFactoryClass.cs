namespace PrinoVex.Recovery.PfcFileReader
{
    using TORTEZA.Reader;
    using TORTEZA.Reader.Reader2;
    using TORTEZA.ReaderManager;

    /// <summary>
    /// The factory that the Reader XML names: builds the PFC reader from the program's CreateParam and key.
    /// </summary>
    public class PFCFactoryClass : IReaderFactory
    {
        /// <summary>
        /// p_objArgs: the CreateParam (source file, temporary folder) and the reader key.
        /// </summary>
        public IReader2 CreateReader(object[] p_objArgs)
        {
            // Slot 0 must be a CreateParam and slot 1 the key string. A wrong type throws
            // InvalidCastException, and a shorter array throws IndexOutOfRangeException.
            CreateParam objCreateParam = (CreateParam)p_objArgs[0];
            // The CreateParam destination path becomes the reader's temporary storage path.
            return new PFCReader((string)p_objArgs[1], objCreateParam.m_strSourcePath, objCreateParam.m_strDestinationPath);
        }
    }
}
