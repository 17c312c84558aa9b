using System;

namespace RalteVik.Models
{
    /// <summary>
    /// This is class to maintinas constant for Rdr/Wri Attributes
    /// </summary>
    static class RdrWriXMlAttributes
    {
        /// <summary>
        /// Each value is the literal name matched, so editing a string changes the key, not just
        /// the identifier.
        /// </summary>
        internal const string Name = "Name";
        internal const string Extensions = "Extensions";
        internal const string Dll = "Dll";
        internal const string ClassName = "ClassName";
        internal const string Version = "Version";
        internal const string ReaderAssemblyInfo = "ReaderAssemblyInfo";
        internal const string WriterAssemblyInfo = "WriterAssemblyInfo";
    }
}
