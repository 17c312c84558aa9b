/*
 * Builds small EWF images byte by byte and checks QUABEVIK.Libewfcs against them: chunk reading
 * through a segment reader and its stream provider, the inflater's behaviour on broken input,
 * segment file naming, and the byte dump used in error messages. WriteImage lays out one segment
 * with a sectors, a table and a done section, and returns the section prefixes that EWFChunkReader
 * is given in place of a parsed index. Each instance gets its own temporary folder, which Dispose
 * deletes with everything in it. Tests close their stream provider so the segment file is released
 * before that delete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip.Compression;
using QUABEVIK.Libewfcs;
using Xunit;

namespace PelteNor.Tests.Libewfcs
{
  public class EWFTests : IDisposable
  {
    private static readonly byte[] Signature = { 0x45, 0x56, 0x46, 0x09, 0x0d, 0x0a, 0xff, 0x00 };
    private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ewf" + Guid.NewGuid().ToString("N"))).FullName;

    public void Dispose()
    {
      Directory.Delete(this.folder, true);
    }

    /// <summary>
    /// Fills a buffer with a repeating, seed-dependent sequence. Each byte is seed + 7 × index,
    /// truncated to a byte, so seed 3 gives 3, 10, 17, … and wraps modulo 256.
    /// </summary>
    private static byte[] Pattern(int length, int seed)
    {
      byte[] bytes = new byte[length];
      for (int i = 0; i < length; ++i)
      {
        bytes[i] = (byte)(seed + i * 7);
      }
      return bytes;
    }

    /// <summary>
    /// Adler-32 over the whole array, modulo 65521, giving the checksum stored after an
    /// uncompressed chunk. For the single byte 0x41: a = 1 + 65 = 66, b = 0 + 66 = 66, result (66
    /// &lt;&lt; 16) | 66.
    /// </summary>
    private static uint Adler32(byte[] bytes)
    {
      uint a = 1, b = 0;
      foreach (byte each in bytes)
      {
        a = (a + each) % 65521;
        b = (b + a) % 65521;
      }
      return (b << 16) | a;
    }

    /// <summary>
    /// Writes one 76-byte section header at the current position: a 16-byte zero-padded type name,
    /// the absolute offset of the next section, the size (next minus this header's start) and 44
    /// zero bytes. The done section passes its own offset, so its size is 0.
    /// </summary>
    private static void WriteSection(BinaryWriter writer, string type, long next)
    {
      long start = writer.BaseStream.Position;
      byte[] name = new byte[16];
      Encoding.ASCII.GetBytes(type).CopyTo(name, 0);
      writer.Write(name);
      writer.Write(next);
      writer.Write(next - start);
      writer.Write(new byte[44]);
    }

    /// <summary>
    /// Writes a one-segment EWF image: a sectors section with a compressed and an uncompressed chunk,
    /// the table indexing them and a done section; returns the sections as the index sees them.
    /// </summary>
    private List<SectionPrefix> WriteImage(string segment, byte[] compressedChunk, byte[] plainChunk, bool wrongAdler32)
    {
      // The compressed chunk is deflated into a 1024-byte buffer, which is then trimmed to the
      // length actually written.
      Deflater deflater = new Deflater();
      deflater.SetInput(compressedChunk);
      deflater.Finish();
      byte[] zlib = new byte[1024];
      Array.Resize(ref zlib, deflater.Deflate(zlib));

      // The file header takes 13 bytes: 8 signature bytes, a byte and two ushorts. So the sectors
      // section starts at 13, and the first chunk starts after its 76-byte header, at 89.
      const long sectors = 13, chunk0 = sectors + 76;
      long chunk1 = chunk0 + zlib.Length;
      // The uncompressed chunk is followed by its 4-byte Adler-32, so the table section starts 4
      // bytes past its end.
      long table = chunk1 + plainChunk.Length + 4;
      // The table is a 76-byte header, a 4-byte entry count plus 20 padding bytes, two 4-byte
      // offsets and a closing 4-byte value.
      long done = table + 76 + 24 + 8 + 4;
      using (BinaryWriter writer = new BinaryWriter(File.Create(segment)))
      {
        writer.Write(Signature);
        writer.Write((byte)1);
        writer.Write((ushort)1);
        writer.Write((ushort)0);
        WriteSection(writer, "sectors", table);
        writer.Write(zlib);
        writer.Write(plainChunk);
        // Adding 1 when wrongAdler32 is set makes the stored checksum disagree with the data.
        writer.Write(Adler32(plainChunk) + (wrongAdler32 ? 1u : 0u));
        WriteSection(writer, "table", done);
        writer.Write(2);
        writer.Write(new byte[20]);
        // The high bit is set on the compressed chunk's offset only; the plain chunk's offset has
        // it clear.
        writer.Write((uint)chunk0 | 0x80000000);
        writer.Write((uint)chunk1);
        writer.Write(0);
        WriteSection(writer, "done", done);
      }
      // Each prefix spans its section's start to the next section's start. The done section spans
      // its own 76-byte header.
      return new List<SectionPrefix>
      {
        new SectionPrefix(segment, sectors, table, 0, 0, 0),
        new SectionPrefix(segment, table, done, 0, 2, 0),
        new SectionPrefix(segment, done, done + 76, 0, 0, 0)
      };
    }

    [Fact]
    public void ChunkReaderReadsCompressedAndUncompressedChunks()
    {
      string segment = Path.Combine(this.folder, "image.E01");
      byte[] compressedChunk = Pattern(4096, 3), plainChunk = Pattern(100, 5);
      EWFSegmentFileStreamProvider provider = new EWFSegmentFileStreamProvider();
      EWFChunkReader reader = new EWFChunkReader(new EWFSegmentFileReader(provider), this.WriteImage(segment, compressedChunk, plainChunk, false));
      // The buffer is larger than any chunk written here.
      byte[] buffer = new byte[32769];

      Assert.Equal(4096, reader.ReadChunk(0, buffer, 0));
      Assert.Equal(compressedChunk, new ArraySegment<byte>(buffer, 0, 4096));
      Assert.Equal(100, reader.ReadChunk(1, buffer, 0));
      Assert.Equal(plainChunk, new ArraySegment<byte>(buffer, 0, 100));
      // The table holds only two entries, so chunk 2 has no entry.
      Assert.Throws<IOException>(() => reader.ReadChunk(2, buffer, 0));
      provider.Close();
    }

    [Fact]
    public void InflaterGivesNoCachedBytesForAChunkThatFailed()
    {
      Deflater deflater = new Deflater();
      deflater.SetInput(Pattern(4096, 3));
      deflater.Finish();
      byte[] good = new byte[1024];
      int length = deflater.Deflate(good);
      // Half of a valid deflate stream, so inflation cannot complete.
      byte[] corrupt = new byte[length / 2];
      Array.Copy(good, corrupt, corrupt.Length);
      OptimizedInflater inflater = new OptimizedInflater();

      Assert.Equal(4096, inflater.GetDecompressedBytes(good, length, new byte[32769], 0));
      Assert.Throws<ApplicationException>(() => inflater.GetDecompressedBytes(corrupt, corrupt.Length, new byte[32769], 0));
      // The same call is repeated so that a second failure, not bytes left over from an earlier
      // call, is what is seen.
      Assert.Throws<ApplicationException>(() => inflater.GetDecompressedBytes(corrupt, corrupt.Length, new byte[32769], 0));
    }

    [Fact]
    public void ChunkReaderRefusesWrongAdler32()
    {
      string segment = Path.Combine(this.folder, "image.E01");
      EWFSegmentFileStreamProvider provider = new EWFSegmentFileStreamProvider();
      EWFChunkReader reader = new EWFChunkReader(new EWFSegmentFileReader(provider), this.WriteImage(segment, Pattern(64, 1), Pattern(100, 5), true));

      EWFIOException error = Assert.Throws<EWFIOException>(() => reader.ReadChunk(1, new byte[32769], 0));
      Assert.Contains("Adler32", error.Message);
      Assert.Equal(segment, error.File);
      provider.Close();
    }

    [Fact]
    public void StreamProviderOpensSegmentAndRefusesWrongSignature()
    {
      string good = Path.Combine(this.folder, "good.E01"), bad = Path.Combine(this.folder, "bad.E01");
      File.WriteAllBytes(good, Signature);
      File.WriteAllBytes(bad, Encoding.ASCII.GetBytes("NOT AN EWF FILE"));
      EWFSegmentFileStreamProvider provider = new EWFSegmentFileStreamProvider();

      // The good segment holds nothing but the signature, so its stream is 8 bytes long.
      Assert.Equal(Signature.Length, provider.GetStream(good).Length);
      EWFIOException error = Assert.Throws<EWFIOException>(() => provider.GetStream(bad));
      Assert.Contains(bad, error.Message);
      Assert.Equal(bad, error.File);
      // The exception carries as many leading bytes of the file as the signature has.
      Assert.Equal(Encoding.ASCII.GetBytes("NOT AN E"), error.Bytes);
      provider.Close();
    }

    [Fact]
    public void SegmentNames()
    {
      EWFSegmentFileStreamProvider provider = new EWFSegmentFileStreamProvider();
      Assert.True(provider.IsValidFirstSegmentName("disk.E01"));
      Assert.False(provider.IsValidFirstSegmentName("disk.E02"));
      Assert.False(provider.IsValidFirstSegmentName("E01"));

      // The last character advances first, through digits then letters. E09 carries to E10, E99
      // rolls over to EAA, and EAZ carries into the middle letter to give EBA.
      Assert.Equal("disk.E02", provider.GetNextSegmentName("disk.E01"));
      Assert.Equal("disk.E10", provider.GetNextSegmentName("disk.E09"));
      Assert.Equal("disk.EAA", provider.GetNextSegmentName("disk.E99"));
      Assert.Equal("disk.EBA", provider.GetNextSegmentName("disk.EAZ"));
      Assert.Throws<IOException>(() => provider.GetNextSegmentName("E01"));
    }

    [Fact]
    public void DumpBytesShowsPrintableCharactersAndHex()
    {
      // Only the first 3 of the 4 bytes are dumped. 0x0a and 0x7f print as dots in the character
      // line, and each hex value is followed by a space.
      string dump = EWFIOException.DumpBytes("read failed", new byte[] { 0x41, 0x0a, 0x7f, 0x42 }, 3);
      Assert.Equal("read failed, size: 4" + Environment.NewLine + "A..\n41 0a 7f \n", dump);
    }
  }
}
