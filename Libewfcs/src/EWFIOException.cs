using System;

namespace QUABEVIK.Libewfcs
{
  /// <summary>
  /// Thrown by low-level byte conversion and reads to report detailed information about the problem.
  /// </summary>
  public class EWFIOException : System.IO.IOException
  {
    /// <summary>
    /// Number of bytes to dump in buffer to string.
    /// </summary>
    private const int MaxBytesDumped = 16;

    /// <summary>
    /// Source file at failure.
    /// </summary>
    public readonly string File;

    /// <summary>
    /// Byte address at failure.
    /// </summary>
    public readonly long Address;

    /// <summary>
    /// Buffer at failure.
    /// </summary>
    public readonly byte[] Bytes;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="message">Description of the failure.</param>
    /// <param name="file">Source file at failure.</param>
    /// <param name="address">Byte address at failure.</param>
    /// <param name="bytes">Buffer at failure.</param>
    /// <param name="offset">Offset of the relevant bytes in the buffer.</param>
    /// <param name="count">Number of relevant bytes in the buffer.</param>
    public EWFIOException(string message, string file, long address, byte[] bytes, int offset, int count)
      : base(message)
    {
      this.File = file;
      this.Address = address;
      // Only the count relevant bytes are kept, so the exception does not hold the caller's whole
      // buffer. A count of 0 gives an empty array.
      this.Bytes = new byte[count];
      Array.Copy(bytes, offset, this.Bytes, 0, count);
    }

    /// <summary>
    /// Diagnostic for dumping buffer to string.
    /// </summary>
    /// <param name="message">Text to precede dump.</param>
    /// <param name="bytes">Source buffer.</param>
    /// <param name="maxCount">Maximum number of bytes to dump.</param>
    /// <returns>A string depicting the argument string and byte buffer dump.</returns>
    public static string DumpBytes(string message, byte[] bytes, int maxCount)
    {
      System.Text.StringBuilder dump = new System.Text.StringBuilder();
      dump.Append(message);
      // The size shown is the whole buffer's length, even when fewer bytes are dumped.
      dump.AppendLine(", size: " + bytes.Length);
      int outIndex;
      byte eachByte;
      // At most maxCount bytes are dumped, and fewer if the buffer is shorter.
      int actualMaxCount = maxCount < bytes.Length ? maxCount : bytes.Length;
      for (outIndex = 0; outIndex < actualMaxCount; ++outIndex)
      {
        eachByte = bytes[outIndex];
        // Only printable ASCII (32 to 126) is shown as a character. Everything else becomes '.',
        // so the text line stays one line.
        if (31 < eachByte && 127 > eachByte)
        {
          dump.Append((char)(eachByte));
        }
        else
        {
          dump.Append(".");
        }
      }
      dump.Append("\n");
      for (outIndex = 0; outIndex < actualMaxCount; ++outIndex)
      {
        eachByte = bytes[outIndex];
        dump.AppendFormat("{0:x2} ", eachByte);
      }
      dump.Append("\n");
      return dump.ToString();
    }
  }
}
