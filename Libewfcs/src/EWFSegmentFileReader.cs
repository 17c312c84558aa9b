using System;
using System.IO;

using ICSharpCode.SharpZipLib.Zip.Compression;

namespace QUABEVIK.Libewfcs
{
  /// <summary>
  /// Used to read various types of data from a specified segment file.
  /// </summary>
  ///
  /// <remarks>
  /// It is assumed that the specified segment files is fully in front of EWF parsing.
  /// </remarks>
  internal class EWFSegmentFileReader
  {
    /// <summary>
    /// Pre-EWF chunk size.
    /// </summary>
    internal const int DefaultChunkSize = 32768;

    /// <summary>
    /// Stream provider.
    /// </summary>
    private readonly IEWFSegmentStreamProvider ewfSegmentStreamProvider;

    /// <summary>
    /// Flag to disable Adler32 checksum validation.
    /// </summary>
    internal bool DisableAdler32Validation;

    /// <summary>
    /// For decompression.
    /// </summary>
    private readonly OptimizedInflater optimizedInflater;

    /// <summary>
    /// Raw data read from segment file prior to decompression.
    /// </summary>
    private byte[] compressedBytes;

    /// <summary>
    /// For Adler32 validation.
    /// </summary>
    private byte[] fourByteBuffer;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="ewfSegmentStreamProvider">Stream provider.</param>
    internal EWFSegmentFileReader(IEWFSegmentStreamProvider ewfSegmentStreamProvider)
    {
      this.DisableAdler32Validation = false;
      this.optimizedInflater = new OptimizedInflater();
      // Compressed chunks larger than this buffer are rejected by ReadZlib until SetCacheSize
      // enlarges it.
      this.compressedBytes = new byte[DefaultChunkSize];
      this.fourByteBuffer = new byte[4];
      this.ewfSegmentStreamProvider = ewfSegmentStreamProvider;
    }

    /// <summary>
    /// Read bytes from the argument ewfFile.
    /// </summary>
    /// <param name="segmentName">Segment file name.</param>
    /// <param name="segmentFileOffset">Byte offset into the segment file.</param>
    /// <param name="imageReadSize">
    /// Number of bytes to read.
    /// </param>
    /// <param name="bytes">Output buffer</param>
    /// <param name="offset">Offset in output buffer.</param>
    /// <exception cref="IOException">IO read error.</exception>
    internal void ReadRaw(string segmentName, long segmentFileOffset, int imageReadSize, byte[] bytes, int offset)
    {
      Stream segmentFileStream = this.ewfSegmentStreamProvider.GetStream(segmentName);
      segmentFileStream.Seek(segmentFileOffset, SeekOrigin.Begin);
      // A single Read call is made, and any short read is reported as an error together with the
      // bytes actually read.
      int totalRead = segmentFileStream.Read(bytes, offset, imageReadSize);
      if (totalRead != imageReadSize)
      {
        throw new EWFIOException("Segment File EOF read error: expected " + imageReadSize + " bytes but read " + totalRead + " bytes",
                                 segmentName, segmentFileOffset, bytes, offset, totalRead);
      }
    }

    /// <summary>
    /// Sets the cache size.
    /// </summary>
    /// <param name="cacheSize">New cache size.</param>
    internal void SetCacheSize(int cacheSize)
    {
      // The buffer is replaced rather than resized, so its old contents are not kept. This size
      // becomes the largest compressed chunk ReadZlib accepts.
      this.compressedBytes = new byte[cacheSize];
      this.optimizedInflater.SetCacheSize(cacheSize);
    }


    /// <summary>
    /// Read bytes from the argument ewfFile and validate them as an Adler32.
    /// </summary>
    /// <param name="segmentName">Segment file name.</param>
    /// <param name="segmentFileOffset">Byte offset into the segment file.</param>
    /// <param name="imageReadSize">
    /// Number of bytes to read.
    /// </param>
    /// <param name="bytes">Output buffer</param>
    /// <param name="offset">Offset in output buffer.</param>
    /// <exception cref="IOException">Invalid argument values.</exception>
    /// <exception cref="EWFIOException">IO read error.</exception>
    internal void ReadAdler32(string segmentName, long segmentFileOffset, int imageReadSize, byte[] bytes, int offset)
    {
      if (4 > imageReadSize)
      {
        throw new EWFIOException(
          "Invalid minimum bytes for ReadAdler32: " + imageReadSize,
          segmentName, segmentFileOffset, bytes, 0, 0);
      }
      // The last 4 bytes of the span hold the stored checksum. Only the bytes before them go into
      // the output buffer.
      int compressedReadSize = imageReadSize - 4;
      this.ReadRaw(segmentName, segmentFileOffset, compressedReadSize, bytes, offset);
      // When validation is disabled, the stored checksum is never read.
      if (!this.DisableAdler32Validation)
      {
        uint actualAdler32 = this.GetAdler32Checksum(bytes, offset, compressedReadSize);

        long stampedAdler32FileOffset = segmentFileOffset + compressedReadSize;
        this.ReadRaw(segmentName, stampedAdler32FileOffset, 4, this.fourByteBuffer, 0);
        // The stored checksum is little-endian, like the other integers in the file.
        uint stampedAdler32 = BytesToUInt(this.fourByteBuffer, 0);

        if (actualAdler32 != stampedAdler32)
        {
          throw new EWFIOException(
            "Invalid Adler32 checksum: Calculated value " + actualAdler32.ToString("x") +
            " is not equal to expected value " + stampedAdler32.ToString("x") + ".",
            segmentName, segmentFileOffset, bytes, offset, compressedReadSize);
        }
      }
    }

    /// <summary>
    /// Determines the checksum of the argument bytes.
    /// </summary>
    /// <param name="bytes">The bytes from which to determine the checksum.</param>
    /// <param name="offset">The first element to consider.</param>
    /// <param name="count">The number of elements following the first element to also consider.</param>
    /// <returns>The Adler-32 checksum of the argument bytes.</returns>
    private uint GetAdler32Checksum(byte[] bytes, int offset, int count)
    {
      uint adler1 = 1;
      uint adler2 = 0;

      int i;
      // The unrolled loop takes 16 bytes per pass while at least 16 remain. For example, count 20
      // gives one pass and 4 tail bytes. When count is below 16 this value is negative and only
      // the tail loop runs.
      int unrolledCount = count - 16;

      for (i = offset; i <= (offset + unrolledCount); i += 16)
      {
        adler1 += bytes[i]; // 1
        adler2 += adler1;
        adler1 += bytes[i + 1];
        adler2 += adler1;

        adler1 += bytes[i + 2];
        adler2 += adler1;
        adler1 += bytes[i + 3];
        adler2 += adler1;

        adler1 += bytes[i + 4];
        adler2 += adler1;
        adler1 += bytes[i + 5];
        adler2 += adler1;

        adler1 += bytes[i + 6];
        adler2 += adler1;
        adler1 += bytes[i + 7];
        adler2 += adler1;

        adler1 += bytes[i + 8];
        adler2 += adler1;
        adler1 += bytes[i + 9];
        adler2 += adler1;

        adler1 += bytes[i + 10];
        adler2 += adler1;
        adler1 += bytes[i + 11];
        adler2 += adler1;

        adler1 += bytes[i + 12];
        adler2 += adler1;
        adler1 += bytes[i + 13];
        adler2 += adler1;

        adler1 += bytes[i + 14];
        adler2 += adler1;
        adler1 += bytes[i + 15];
        adler2 += adler1; // 16

        // Bits 4 to 11 of i cycle once every 256 passes, so the sums are reduced every 4096 bytes.
        // That is below the 5552 bytes after which adler2 could overflow a uint.
        if (0 == (i & 0xff0))
        {
          // 65521 is the Adler-32 modulus, the largest prime below 65536.
          adler1 %= 65521;
          adler2 %= 65521;
        }
      }

      for (; i < offset + count; ++i)
      {
        adler1 += bytes[i];
        adler2 += adler1;
      }

      adler1 %= 65521;
      adler2 %= 65521;
      // adler2 goes in the high half and adler1 in the low half. An empty input gives 1.
      return (adler2 << 16) | adler1;
    }

    /// <summary>
    /// Read bytes from the argument ewfFile, decompress them, and validate them as a zlib compression.
    /// </summary>
    /// <param name="segmentName">Segment file name.</param>
    /// <param name="segmentFileOffset">Byte offset into the segment file.</param>
    /// <param name="imageReadSize">
    /// Number of bytes to read and decompress.
    /// </param>
    /// <param name="bytes">Output buffer</param>
    /// <param name="offset">Offset in output buffer.</param>
    /// <returns>The number of bytes read.</returns>
    /// <exception cref="EWFIOException">IO read error.</exception>
    internal int ReadZlib(string segmentName, long segmentFileOffset, int imageReadSize, byte[] bytes, int offset)
    {
      // Fewer than 2 bytes cannot hold a zlib header.
      if(2 > imageReadSize){
        throw new EWFIOException(
          "Invalid minimum bytes for ReadZlib: " + imageReadSize,
          segmentName, segmentFileOffset, bytes, 0, 0);
      }
      if (imageReadSize > this.compressedBytes.Length)
      {
        throw new EWFIOException(
          "Invalid maximum bytes for ReadZlib: " + imageReadSize + " exceeds buffer size " + this.compressedBytes.Length,
          segmentName, segmentFileOffset, bytes, 0, 0);
      }

      // The compressed data goes into the shared compressedBytes buffer, so concurrent calls on
      // one reader would overwrite each other's data.
      this.ReadRaw(segmentName, segmentFileOffset, imageReadSize, this.compressedBytes, 0);
      int totalBytesDecompressed;
      try
      {
        totalBytesDecompressed = this.optimizedInflater.GetDecompressedBytes(
          this.compressedBytes, imageReadSize, bytes, offset);
      }
      catch (ArgumentOutOfRangeException)
      {
        // Decompressor failures are rethrown as EWFIOException carrying the compressed bytes and
        // the file position.
        throw new EWFIOException("Invalid decompression buffer for compressed bytes: " + imageReadSize,
                                 segmentName, segmentFileOffset, this.compressedBytes, 0, imageReadSize);
      }
      catch (FormatException)
      {
        throw new EWFIOException("Invalid zlib format: " + imageReadSize,
                                 segmentName, segmentFileOffset, this.compressedBytes, 0, imageReadSize);
      }
      catch (ApplicationException)
      {
        throw new EWFIOException("Inflater error",
                                 segmentName, segmentFileOffset, this.compressedBytes, 0, imageReadSize);
      }
      return totalBytesDecompressed;
    }

    /// <summary>
    /// Convert to 64-bit signed integer in the canonical way.
    /// </summary>
    /// <param name="bytes">Source bytes.</param>
    /// <param name="arrayOffset">Offset in source bytes.</param>
    /// <returns>Speced https://github.com/libyal/libewf/blob/master/libewf/uint64.c </returns>
    internal static long BytesToLong(byte[] bytes, int arrayOffset)
    {
      // The value is little-endian. For example, bytes 01 02 00 00 00 00 00 00 give 513. A high
      // bit in the last byte makes the result negative.
      return bytes[arrayOffset] +
        ((long)bytes[arrayOffset + 1] << 8) +
        ((long)bytes[arrayOffset + 2] << 16) +
        ((long)bytes[arrayOffset + 3] << 24) +
        ((long)bytes[arrayOffset + 4] << 32) +
        ((long)bytes[arrayOffset + 5] << 40) +
        ((long)bytes[arrayOffset + 6] << 48) +
        ((long)bytes[arrayOffset + 7] << 56);
    }

    /// <summary>
    /// Convert to unsigned 32-bit integer in the canonical way.
    /// </summary>
    /// <param name="bytes">Source bytes.</param>
    /// <param name="arrayOffset">Offset in source bytes.</param>
    /// <returns>Speced https://github.com/libyal/libewf/blob/master/libewf/uint32.c </returns>
    internal static uint BytesToUInt(byte[] bytes, int arrayOffset)
    {
      return bytes[arrayOffset] +
        ((uint)bytes[arrayOffset + 1] << 8) +
        ((uint)bytes[arrayOffset + 2] << 16) +
        ((uint)bytes[arrayOffset + 3] << 24);
    }

    /// <summary>
    /// Convent string with null termination to a naive string.
    /// </summary>
    /// <param name="bytes">Buffer containing the C string in ASCII.</param>
    /// <param name="arrayOffset">Offset from the argument bytes.</param>
    /// <param name="length">Maximum length of string.</param>
    /// <returns>The resulting naive string.</returns>
    internal static string BytesToString(byte[] bytes, int arrayOffset, int length)
    {
      int stringLength;
      // The string stops at the first zero byte or after length bytes, whichever comes first.
      for (stringLength = 0; stringLength < length; ++stringLength)
      {
        if (0 == bytes[arrayOffset + stringLength])
        {
          break;
        }
      }
      return System.Text.Encoding.UTF8.GetString(bytes, arrayOffset, stringLength);
    }
  }
}
