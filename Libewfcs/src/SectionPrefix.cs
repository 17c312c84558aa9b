namespace QUABEVIK.Libewfcs
{
  /// <summary>
  /// One section of a segment file: where its prefix (section descriptor) starts, where the next
  /// section starts and, for a table section, the range of chunks that its chunk table indexes.
  /// </summary>
  internal class SectionPrefix
  {
    /// <summary>
    /// Size of the section descriptor that starts each section.
    /// </summary>
    internal const int PrefixSize = 76;

    /// <summary>
    /// Size of the table header that follows the prefix of a table section.
    /// </summary>
    internal const int TableHeaderSize = 24;

    /// <summary>
    /// Segment file holding the section.
    /// </summary>
    internal readonly string SegmentName;

    /// <summary>
    /// Segment file offset of the section prefix.
    /// </summary>
    internal readonly long FileOffset;

    /// <summary>
    /// Segment file offset of the next section.
    /// </summary>
    internal readonly long NextOffset;

    /// <summary>
    /// First chunk indexed by the section.
    /// </summary>
    internal readonly int ChunkIndex;

    /// <summary>
    /// First chunk after those indexed by the section.
    /// </summary>
    internal readonly int NextChunkIndex;

    /// <summary>
    /// Base offset added to each chunk table entry.
    /// </summary>
    internal readonly long ChunkTableBaseOffset;

    /// <summary>
    /// Constructor.
    /// </summary>
    internal SectionPrefix(string segmentName, long fileOffset, long nextOffset, int chunkIndex, int nextChunkIndex, long chunkTableBaseOffset)
    {
      // Both ranges are half-open, [FileOffset, NextOffset) and [ChunkIndex, NextChunkIndex). A
      // table section holds NextChunkIndex - ChunkIndex entries.
      this.SegmentName = segmentName;
      this.FileOffset = fileOffset;
      this.NextOffset = nextOffset;
      this.ChunkIndex = chunkIndex;
      this.NextChunkIndex = nextChunkIndex;
      this.ChunkTableBaseOffset = chunkTableBaseOffset;
    }

    /// <summary>
    /// Section location for diagnostics.
    /// </summary>
    public override string ToString()
    {
      // For example "a.E01 [13, 1200), chunks [0, 64), base offset 0", matching the half-open
      // ranges.
      return this.SegmentName + " [" + this.FileOffset + ", " + this.NextOffset + "), chunks [" +
        this.ChunkIndex + ", " + this.NextChunkIndex + "), base offset " + this.ChunkTableBaseOffset;
    }
  }
}
