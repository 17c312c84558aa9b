using System.IO;

namespace QUABEVIK.Libewfcs
{
  /// <summary>
  /// Represents a thread's state with respect to stream reads using .NET Framework Stream class and File.OpenRead.
  /// </summary>
  public sealed class EWFSegmentFileStreamProvider : IEWFSegmentStreamProvider
  {
    /// <summary>
    /// For signature validation.
    /// </summary>
    private readonly EWFStreamValidator ewfStreamValidator;

    /// <summary>
    /// If given the same name multiple times, re-open only once.
    /// </summary>
    private string cachedSegmentName;

    /// <summary>
    /// If given the same name multiple times, re-open only once.
    /// </summary>
    private Stream cachedStream;

    /// <summary>
    /// Constructor.
    /// </summary>
    public EWFSegmentFileStreamProvider()
    {
      this.ewfStreamValidator = new EWFStreamValidator();
      this.cachedSegmentName = null;
      this.cachedStream = null;
    }

    /// <summary>
    /// Provide a seekable input stream for the given segment file name.
    /// </summary>
    /// <param name="segmentName">Segment file name.</param>
    /// <returns>A seekable readable stream or null.</returns>
    public Stream GetStream(string segmentName)
    {
      // Only a change of name reopens. The same name returns the open stream as it is, and its
      // position is not reset here.
      if (segmentName != this.cachedSegmentName)
      {
        // At most one segment stream is open at a time, so the previous one is disposed before the
        // next is opened.
        this.Close();
        Stream newStream = File.OpenRead(segmentName);
        try
        {
          this.ewfStreamValidator.ValidateE01Signature(segmentName, newStream);
        }
        catch
        {
          // A stream that fails the signature check is disposed and never cached. Its name is not
          // stored either, so the same name is opened and checked again on the next call.
          newStream.Dispose();
          throw;
        }
        // The name is stored only after validation succeeds, together with its stream.
        this.cachedStream = newStream;
        this.cachedSegmentName = segmentName;
      }
      return this.cachedStream;
    }

    /// <summary>
    /// Closes created resources.
    /// </summary>
    public void Close()
    {
      if (null != this.cachedStream)
      {
        this.cachedStream.Dispose();
        this.cachedSegmentName = null;
      }
    }

    /// <summary>
    /// Returns whether the given segment name is the first one (.E01).
    /// </summary>
    /// <param name="segmentName">The segment file name to consider.</param>
    /// <returns>Whether the argument segment file name is the first one.</returns>
    public bool IsValidFirstSegmentName(string segmentName)
    {
      int length = segmentName.Length;
      // The name needs at least four characters, with a '.' fourth from the end. The match is
      // case-sensitive: "a.E01" is a first segment, "a.e01" is not.
      if (4 > length || segmentName[length - 4] != '.')
      {
        return false;
      }
      char[] finalExtension = segmentName.ToCharArray(length - 3, 3);
      if (finalExtension[0] == 'E' && finalExtension[1] == '0' && finalExtension[2] == '1')
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Convenience function. EWF (.E??) with knowledge of the previous segment file name, find the next one.
    /// </summary>
    /// <param name="previousSegmentName">Previous segment file name.</param>
    /// <returns>The next expected (EWF) segment file name.</returns>
    public string GetNextSegmentName(string previousSegmentName)
    {
      // Names run E01..E99, then EAA..EAZ, EBA..EZZ, then FAA onwards. For example "img.E09" gives
      // "img.E10", "img.E99" gives "img.EAA", and "img.EZZ" gives "img.FAA".
      char[] lastNumberedExtension = { 'E', '9', '9' };
      char[] firstLetteredExtension = { 'E', 'A', 'A' };
      int length = previousSegmentName.Length;
      // A name that cannot hold a ".xxx" extension cannot be advanced, so an IOException is
      // thrown.
      if (4 > length || '.' != previousSegmentName[length - 4])
      {
        throw new IOException("Invalid E01 segment name: name too short: " + previousSegmentName);
      }
      string withoutExtension = previousSegmentName.Substring(0, length - 4);
      char[] extension = previousSegmentName.ToCharArray(length - 3, 3);
      if (lastNumberedExtension[0] == extension[0] && lastNumberedExtension[1] == extension[1] && lastNumberedExtension[2] == extension[2])
      {
        extension[0] = firstLetteredExtension[0];
        extension[1] = firstLetteredExtension[1];
        extension[2] = firstLetteredExtension[2];
      }
      else if ('0' <= extension[1] && extension[1] <= '9')
      {
        // Decimal carry: "E19" becomes "E20". "E99" never gets here because it switches to letters
        // above.
        if (extension[2] == '9')
        {
          extension[2] = '0';
          ++extension[1];
        }
        else
        {
          ++extension[2];
        }
      }
      else
      {
        ++extension[2];
        // '[' is the character after 'Z', so reaching it means a letter overflowed and must carry
        // into the position to its left.
        if ('[' == extension[2])
        {
          extension[2] = 'A';
          ++extension[1];
          if ('[' == extension[1])
          {
            extension[1] = 'A';
            ++extension[0];
          }
        }
      }
      return withoutExtension + "." + new string(extension);
    }
  }
}
