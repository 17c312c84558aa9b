using System;
using System.IO;

namespace QUABEVIK.Libewfcs
{
  /// <summary>
  /// Chunk reader for E01 format.
  /// </summary>
  internal class EWFChunkReader
  {
    /// <summary>
    /// Inner reader.
    /// </summary>
    private readonly EWFSegmentFileReader ewfSegmentFileReader;

    /// <summary>
    /// Index of each section section reference by order in segment files.
    /// </summary>
    private readonly System.Collections.Generic.List<SectionPrefix> sectionPrefixArray;

    /// <summary>
    /// Most recently used section.
    /// </summary>
    private SectionPrefix cachedChunkIndexedSectionPrefix;

    /// <summary>
    /// For reading chunk tables.
    /// </summary>
    private readonly OptimizedChunkTableReader optimizedChunkTableReader;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="ewfSegmentFileReader">The inner reader.</param>
    /// <param name="sectionPrefixArray">The index of E01 section references.</param>
    internal EWFChunkReader(EWFSegmentFileReader ewfSegmentFileReader, System.Collections.Generic.List<SectionPrefix> sectionPrefixArray)
    {
      this.ewfSegmentFileReader = ewfSegmentFileReader;
      this.sectionPrefixArray = sectionPrefixArray;
      this.optimizedChunkTableReader = new OptimizedChunkTableReader(ewfSegmentFileReader);
    }

    /// <summary>
    /// Read bytes from the chunk at argument chunkIndex.
    /// </summary>
    /// <param name="chunkIndex">
    /// The index (zero-based).  This doesn't have to be sequential except in that all read types require it.
    /// </param>
    /// <param name="bytes">Output buffer</param>
    /// <param name="offset">Output buffer offset</param>
    /// <returns>Number of bytes read</returns>
    /// <exception cref="IOException">IO read error.</exception>
    internal int ReadChunk(int chunkIndex, byte[] bytes, int offset)
    {
      // The chunk start comes from that section's table. The chunk end is the next chunk's start,
      // or the end of the enclosing section for the last chunk in the table.
      SectionPrefix chunkIndexedSectionPrefix = this.GetChunkIndexedSectionPrefix(chunkIndex);
      string segmentName = chunkIndexedSectionPrefix.SegmentName;
      long chunkTableBaseOffset = chunkIndexedSectionPrefix.ChunkTableBaseOffset;
      if (0 != chunkTableBaseOffset)
      {
        System.Diagnostics.Trace.TraceInformation(
          "EWFChunkReader.ReadChunk non-zero tableBaseOffset: {0}", chunkTableBaseOffset);
      }

      // Table entries are relative to the section's first chunk. For example, global chunk 130 in
      // a section starting at 100 is entry 30.
      int chunkIndexCorrected = chunkIndex - chunkIndexedSectionPrefix.ChunkIndex;
      long chunkPlusTableBaseOffset =
        this.optimizedChunkTableReader.GetChunkStartOffset(chunkIndexedSectionPrefix, chunkIndexCorrected);
      bool isCompressedChunk =
        this.optimizedChunkTableReader.IsCompressedChunk(chunkIndexedSectionPrefix, chunkIndexCorrected);
      if (!isCompressedChunk)
      {
        System.Diagnostics.Trace.TraceInformation("EWFChunkReader.ReadChunk: No compression at index {0}", chunkIndex.ToString("G"));
      }

      long chunkFileOffset = chunkPlusTableBaseOffset + chunkTableBaseOffset;

      long nextChunkFileOffset = 0;
      if ((chunkIndex + 1) < chunkIndexedSectionPrefix.NextChunkIndex)
      {
        long nextChunkPlusTableBaseOffset =
          this.optimizedChunkTableReader.GetChunkStartOffset(chunkIndexedSectionPrefix, chunkIndexCorrected + 1);
        nextChunkFileOffset = nextChunkPlusTableBaseOffset + chunkTableBaseOffset;
      }
      else
      {
        nextChunkFileOffset = this.GetNextSectionAddress(segmentName, chunkFileOffset);
      }

      long imageReadSizeLong = nextChunkFileOffset - chunkFileOffset;
      // A negative span or one above int.MaxValue means the table offsets are corrupt.
      if (int.MaxValue < imageReadSizeLong || 0 > imageReadSizeLong)
      {
        throw new IOException("Invalid image chunk size at section " + chunkIndexedSectionPrefix.ToString());
      }
      int imageReadSize = (int)imageReadSizeLong;

      if (isCompressedChunk)
      {
        return this.ewfSegmentFileReader.ReadZlib(
          segmentName, chunkFileOffset, imageReadSize, bytes, offset);
      }
      else
      {
        this.ewfSegmentFileReader.ReadAdler32(segmentName, chunkFileOffset, imageReadSize, bytes, offset);
        // An uncompressed chunk ends with a 4-byte Adler-32, so the data length is 4 less. For
        // example, a 32772-byte span returns 32768.
        return imageReadSize - 4;
      }
    }

    /// <summary>
    /// Determine the next section address for the given segment file name and current address.
    /// </summary>
    /// <param name="segmentName">The section's segment file name.</param>
    /// <param name="segmentAddress">The current segment file address.</param>
    /// <returns>The next segment file address.</returns>
    /// <exception cref="IOException">Internal parsing error.</exception>
    private long GetNextSectionAddress(string segmentName, long segmentAddress)
    {
      foreach (SectionPrefix eachChunkIndexedSectionPrefix in this.sectionPrefixArray)
      {
        // The address must lie strictly between the section's start and its next offset. An
        // address exactly on a boundary matches no section.
        if (eachChunkIndexedSectionPrefix.SegmentName == segmentName &&
            eachChunkIndexedSectionPrefix.FileOffset < segmentAddress && eachChunkIndexedSectionPrefix.NextOffset > segmentAddress)
        {
          return eachChunkIndexedSectionPrefix.NextOffset;
        }
      }
      throw new IOException("Section surrounding address " + segmentAddress.ToString("G") + " cannot be found.");
    }

    /// <summary>
    /// Finds the section reference (prefix and next-section offset) for the given section.
    /// </summary>
    /// <param name="chunkIndex">The chunk being considered.</param>
    /// <returns>The section reference.</returns>
    /// <exception cref="IOException">Internal parsing error.</exception>
    private SectionPrefix GetChunkIndexedSectionPrefix(int chunkIndex)
    {
      // Optimization: most recently used
      if (null != this.cachedChunkIndexedSectionPrefix && chunkIndex >= this.cachedChunkIndexedSectionPrefix.ChunkIndex &&
          chunkIndex < this.cachedChunkIndexedSectionPrefix.NextChunkIndex)
      {
        return this.cachedChunkIndexedSectionPrefix;
      }

      foreach (SectionPrefix eachChunkIndexedSectionPrefix in this.sectionPrefixArray)
      {
        if (chunkIndex >= eachChunkIndexedSectionPrefix.ChunkIndex && chunkIndex < eachChunkIndexedSectionPrefix.NextChunkIndex)
        {
          // The first section whose range contains the index wins.
          this.cachedChunkIndexedSectionPrefix = eachChunkIndexedSectionPrefix;
          return this.cachedChunkIndexedSectionPrefix;
        }
      }

      throw new IOException("Section for chunk index " + chunkIndex + " cannot be found.");
    }
  }
}
