/*
 * Output formats; only PST has a semicolon-separated Description: name, extension (no leading
 * asterisk), class and assembly name.
 */
using System;
using System.ComponentModel;

namespace RalteVik.Models
{
    /// <summary>
    /// Enum Declaration for Writers
    /// </summary>
    public enum Writers
    {
        MBOX,
        [Description("PST;.pst;PSTWriterFactory;PAW, Version=2.0.0.0, Culture=neutral, PublicKeyToken=009c9b3b4c80f9f0")]
        PST,
        EML,
        UNKNOWN
    }
}
