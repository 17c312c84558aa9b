using System.IO;

namespace QUABEVIK.Libewfcs
{
  /// <summary>
  /// Validates the signature at the start of an EWF (.E01) segment file.
  /// </summary>
  internal class EWFStreamValidator
  {
    /// <summary>
    /// EWF segment file signature: "EVF" 0x09 0x0d 0x0a 0xff 0x00.
    /// </summary>
    private static readonly byte[] E01Signature = { 0x45, 0x56, 0x46, 0x09, 0x0d, 0x0a, 0xff, 0x00 };

    /// <summary>
    /// Throws unless the argument stream starts with the EWF signature.
    /// </summary>
    /// <param name="segmentName">Segment file name.</param>
    /// <param name="stream">The segment file stream.</param>
    /// <exception cref="EWFIOException">Wrong or missing signature.</exception>
    internal void ValidateE01Signature(string segmentName, Stream stream)
    {
      byte[] signature = new byte[E01Signature.Length];
      // Seeking to the start makes the check independent of the stream's current position, so the
      // stream must be seekable.
      stream.Seek(0, SeekOrigin.Begin);
      int totalRead = stream.Read(signature, 0, signature.Length);
      for (int i = 0; i < E01Signature.Length; ++i)
      {
        // A single Read may return fewer bytes than asked. A short read, including a file shorter
        // than the signature, fails just like a mismatch.
        if (totalRead != E01Signature.Length || signature[i] != E01Signature[i])
        {
          throw new EWFIOException("Invalid EWF signature in segment file " + segmentName,
                                   segmentName, 0, signature, 0, totalRead);
        }
      }
    }
  }
}
