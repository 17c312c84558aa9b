using System.IO;

namespace QUABEVIK.Libewfcs
{
  /// <summary>
  /// Interface for classes to translate segment file names to seekable input streams.
  /// </summary>
  public interface IEWFSegmentStreamProvider
  {
    /// <summary>
    /// Provide a seekable input stream for the given segment file name.
    /// </summary>
    /// <param name="segmentName">Segment file name.</param>
    /// <returns>A seekable readable stream or null.</returns>
    Stream GetStream(string segmentName);

    /// <summary>
    /// Returns whether the given segment name is the first one (.E01).
    /// </summary>
    /// <param name="segmentName">The segment file name to consider.</param>
    /// <returns>Whether the argument segment file name is the first one.</returns>
    bool IsValidFirstSegmentName(string segmentName);

    /// <summary>
    /// Convenience function. EWF (.E??) with knowledge of the previous segment file name, find the next one.
    /// </summary>
    /// <param name="previousSegmentName">Previous segment file name.</param>
    /// <returns>The next expected (EWF) segment file name.</returns>
    string GetNextSegmentName(string previousSegmentName);

    /// <summary>
    /// Closes created resources.
    /// </summary>
    void Close();
  }
}
