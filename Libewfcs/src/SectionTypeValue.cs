namespace QUABEVIK.Libewfcs
{
  /// <summary>
  /// Signatures at section prefix beginning.
  /// </summary>
  internal enum SectionTypeValue
  {
    /// <summary>
    /// Not really a section.
    /// </summary>
    NotValid = 0,

    /// <summary>
    /// "header", ...
    /// </summary>
    Header = 1,

    /// <summary>
    /// "volume", ...
    /// </summary>
    Volume = 2,

    /// <summary>
    /// "table", ...
    /// </summary>
    Table = 3,

    /// <summary>
    /// Never even observed in the wild, not referenced anywhere, is next one in table, ...
    /// </summary>
    Next = 4,

    /// <summary>
    /// "done", ...
    /// </summary>
    Done = 5,

    /// <summary>
    /// "header2", ...
    /// </summary>
    Header2 = 6,

    /// <summary>
    /// "disk", ...
    /// </summary>
    Disk = 7,

    /// <summary>
    /// "data", ...
    /// </summary>
    Data = 8,

    /// <summary>
    /// "sectors", ...
    /// </summary>
    Sectors = 9,

    /// <summary>
    /// Never seen in the wild, not referenced anywhere.
    /// </summary>
    Table2 = 10,

    /// <summary>
    /// Legacy version of "hash", ...
    /// </summary>
    LTree = 11,

    /// <summary>
    /// 16-byte MD5 hash, 4 spare bytes of zero, 40-byte Adler checksum.
    /// </summary>
    Digest = 12,

    /// <summary>
    /// Extended version of "digest", ...
    /// </summary>
    Hash = 13
  }
}
