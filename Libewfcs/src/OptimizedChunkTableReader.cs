namespace QUABEVIK.Libewfcs
{
  /// <summary>
  /// Reads the 4-byte entries of a table section's chunk table (high bit: compressed; the rest: offset)
  /// and caches the most recently read table.
  /// </summary>
  internal class OptimizedChunkTableReader
  {
    /// <summary>
    /// Flag of a compressed chunk in a chunk table entry.
    /// </summary>
    private const uint CompressedFlag = 0x80000000;

    /// <summary>
    /// Reader of the segment files.
    /// </summary>
    private readonly EWFSegmentFileReader ewfSegmentFileReader;

    /// <summary>
    /// Section of the cached table.
    /// </summary>
    private SectionPrefix cachedSectionPrefix;

    /// <summary>
    /// Raw entries of the cached table.
    /// </summary>
    private byte[] cachedEntries;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="ewfSegmentFileReader">Reader of the segment files.</param>
    internal OptimizedChunkTableReader(EWFSegmentFileReader ewfSegmentFileReader)
    {
      this.ewfSegmentFileReader = ewfSegmentFileReader;
    }

    /// <summary>
    /// Offset of the chunk, before the table base offset is added.
    /// </summary>
    /// <param name="sectionPrefix">The table section.</param>
    /// <param name="index">Chunk index within the table.</param>
    internal long GetChunkStartOffset(SectionPrefix sectionPrefix, int index)
    {
      // Clearing the high bit leaves a 31-bit offset. Entry 0x80001000 gives offset 4096, and the
      // chunk is compressed.
      return this.GetEntry(sectionPrefix, index) & ~CompressedFlag;
    }

    /// <summary>
    /// Whether the chunk is zlib compressed.
    /// </summary>
    /// <param name="sectionPrefix">The table section.</param>
    /// <param name="index">Chunk index within the table.</param>
    internal bool IsCompressedChunk(SectionPrefix sectionPrefix, int index)
    {
      return 0 != (this.GetEntry(sectionPrefix, index) & CompressedFlag);
    }

    /// <summary>
    /// Reads the table of the section once, then gives its entries.
    /// </summary>
    private uint GetEntry(SectionPrefix sectionPrefix, int index)
    {
      // SectionPrefix does not override equality, so this compares references. Another instance
      // describing the same section reads the table again.
      if (sectionPrefix != this.cachedSectionPrefix)
      {
        // One 4-byte entry per chunk in [ChunkIndex, NextChunkIndex). Chunks [100, 164) give 64
        // entries, or 256 bytes.
        int count = sectionPrefix.NextChunkIndex - sectionPrefix.ChunkIndex;
        byte[] entries = new byte[4 * count];
        // Entries follow the 76-byte prefix and the 24-byte table header, so they start at
        // FileOffset + 100.
        this.ewfSegmentFileReader.ReadRaw(sectionPrefix.SegmentName,
          sectionPrefix.FileOffset + SectionPrefix.PrefixSize + SectionPrefix.TableHeaderSize, entries.Length, entries, 0);
        // The cache is replaced only after the read returns, so a failed read leaves the previous
        // table in place.
        this.cachedEntries = entries;
        this.cachedSectionPrefix = sectionPrefix;
      }
      // index is relative to the section's ChunkIndex and must lie in [0, count).
      return EWFSegmentFileReader.BytesToUInt(this.cachedEntries, 4 * index);
    }
  }
}
