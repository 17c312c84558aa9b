using System;

using ICSharpCode.SharpZipLib.Zip.Compression;

namespace QUABEVIK.Libewfcs
{
  /// <summary>
  /// Decompress a zlib input byte buffer w/ a output buffer and cache the last representation.
  /// </summary>
  internal class OptimizedInflater
  {
    /// <summary>
    /// The inflater used.
    /// </summary>
    private readonly Inflater inflater;

    /// <summary>
    /// For optimization.
    /// </summary>
    private byte[] cachedCompressedBytes;

    /// <summary>
    /// For optimization.
    /// </summary>
    private int cachedNumCompressedBytes;

    /// <summary>
    /// For optimization.
    /// </summary>
    private byte[] cachedDecompressedBytes;

    /// <summary>
    /// For optimization.
    /// </summary>
    private int cachedNumDecompressedBytes;

    /// <summary>
    /// Copy the decompressed bytes of the zlib formatted argument byte array to the output byte buffer.
    /// </summary>
    /// <param name="compressedBytes">The zlib formatted source byte array.</param>
    /// <param name="numCompressedBytes">The number of of bytes in the source array.</param>
    /// <param name="bytes">The resulting bytes.</param>
    /// <param name="offset">The offset in the bytes array at which to start writing.</param>
    /// <returns>Number of bytes decompressed.</returns>
    internal int GetDecompressedBytes(byte[] compressedBytes, int numCompressedBytes, byte[] bytes, int offset)
    {
      // A byte-by-byte comparison costs one pass over the input. Repeated reads of the same chunk
      // skip inflation.
      if (!this.CompressionMatches(compressedBytes, numCompressedBytes))
      {
        this.Decompress(compressedBytes, numCompressedBytes);
      }

      // The caller's buffer must have room for the whole decompressed chunk from offset on, or
      // Array.Copy throws.
      Array.Copy(this.cachedDecompressedBytes, 0, bytes, offset, this.cachedNumDecompressedBytes);

      return this.cachedNumDecompressedBytes;
    }

    /// <summary>
    /// Sets the buffer sizes.
    /// </summary>
    /// <param name="cacheSize">Buffer size.</param>
    internal void SetCacheSize(int cacheSize)
    {
      this.cachedCompressedBytes = new byte[cacheSize];
      // After a resize nothing is cached, because no non-empty input matches a zero count.
      this.cachedNumCompressedBytes = 0;
      this.cachedDecompressedBytes = new byte[cacheSize + 1]; // need a little extra space at times
      this.cachedNumDecompressedBytes = 0;
    }

    /// <summary>
    /// Compare the argument with the most recently cached decompression source bytes.
    /// </summary>
    /// <param name="compressedBytes">The zlib formatted source byte array to test.</param>
    /// <param name="numCompressedBytes">The number of of bytes in the test validation array.</param>
    /// <returns>Whether the arguments match the internal cache, if any.</returns>
    private bool CompressionMatches(byte[] compressedBytes, int numCompressedBytes)
    {
      if (numCompressedBytes != this.cachedNumCompressedBytes)
      {
        return false;
      }
      for (int i = 0; i < numCompressedBytes; ++i)
      {
        if (compressedBytes[i] != this.cachedCompressedBytes[i])
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Decompress, store and cache the results.
    /// </summary>
    /// <param name="compressedBytes">Source array.</param>
    /// <param name="numCompressedBytes">Number of bytes decompressed.</param>
    private void Decompress(byte[] compressedBytes, int numCompressedBytes)
    {
      // Each chunk is a separate zlib stream, so the inflater starts fresh for every one.
      this.inflater.Reset();
      this.inflater.SetInput(compressedBytes);
      // numCompressedBytes must not exceed the cache size, or Array.Copy throws.
      Array.Copy(compressedBytes, 0, this.cachedCompressedBytes, 0, numCompressedBytes);
      // The count is zeroed before inflating. If Inflate or the finish check throws, no non-empty
      // input matches the half-updated cache, and the next call inflates again.
      this.cachedNumCompressedBytes = 0;
      this.cachedNumDecompressedBytes = this.inflater.Inflate(this.cachedDecompressedBytes, 0, this.cachedDecompressedBytes.Length);
      // Output that does not end within the buffer, whether too large or cut short, throws instead
      // of returning a partial chunk.
      if (!this.inflater.IsFinished)
      {
        throw new ApplicationException("Inflater not finished: " +
          this.inflater.TotalIn + " in, " + this.inflater.TotalOut + " out, " + this.inflater.RemainingInput +
          " remaining.  Needs input = " + this.inflater.IsNeedingInput);
      }
      // The input counts as cached only once inflation completed.
      this.cachedNumCompressedBytes = numCompressedBytes;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public OptimizedInflater()
    {
      this.inflater = new Inflater();
      // These are the default sizes; SetCacheSize replaces both buffers.
      this.cachedCompressedBytes = new byte[EWFSegmentFileReader.DefaultChunkSize];
      this.cachedNumCompressedBytes = 0;
      this.cachedDecompressedBytes = new byte[EWFSegmentFileReader.DefaultChunkSize + 1];
      this.cachedNumDecompressedBytes = 0;
    }
  }
}
