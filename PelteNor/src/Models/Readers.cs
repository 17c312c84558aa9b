/*
 * Lists the source mailbox formats; the first four members carry a Description of four
 * semicolon-separated fields: display name, file pattern, class name and a strong assembly name
 * with version and public key token.
 */
using System;
using System.ComponentModel;

namespace RalteVik.Models
{
    /// <summary>
    /// Enum Declaration for Readers
    /// </summary>
    public enum Readers
    {
        [Description("MBOX;*.*;MboxFactoryClass;MboxEngine, Version=1.0.1.0, Culture=neutral, PublicKeyToken=f2ccbe40778b93da")]
        MBOX,
        [Description("EML;*.eml;EMLFactoryClass;EMLReader, Version=1.0.0.0, Culture=neutral, PublicKeyToken=4328dbdcbb1c1d28")]
        EML,
        [Description("MSG;*.msg;MSGFactoryClass;MSGReader, Version=1.0.0.0, Culture=neutral, PublicKeyToken=0e2e6ef652884f19")]
        MSG,
        [Description("Outlook Express;*.dbx;DbxFactory;DBXReader, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b4ae9ff455da9a0e")]
        DBX,
        /// <summary>
        /// From this member on no Description is set.
        /// </summary>
        DXL,
        OST,
        NSF,
        EDB,
        OLM,
        PFC,
        UNKNOWN
    }
}
