/*
 * Builds a synthetic PFC file byte by byte for reader tests. Write lays out a 32-byte header, then
 * all folder nodes, all mail nodes and all mail records back to back, noting each record's start
 * offset. It then appends an index of those offsets and patches the index position into the
 * header. Each node or record's id is its 1-based position in that index, and nodes point at
 * parents and data by these ids. Mail wraps a mail's attribute block, header text, deflated body
 * and optional attachment and picture records between AOLH and AOLF tags.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace PelteNor.Tests.PFCReader
{
    /// <summary>
    /// Writes a small synthetic AOL PFC file in the layout that the reader parses:
    /// root "My PFC" (id 1), "Inbox" (2) with mails A and B, "Sent" (3) with mail C. Mail B has the file
    /// attachment report.txt and the inline image images/pic.gif; mail C's body is LongBody. extraInboxMails adds plain mails to Inbox,
    /// extraFolders adds folders of 11 plain mails each.
    /// </summary>
    public static class PfcFile
    {
        public const string ReaderKey = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
        /// <summary>
        /// Eleven bytes that Mail writes as a 3-byte chunk and an 8-byte chunk under the same
        /// picture ID.
        /// </summary>
        public static readonly byte[] PictureData = Encoding.ASCII.GetBytes("GIF89a-data");
        public static readonly string LongBody = "<p>Body C " + new string('c', 50000) + "</p>";

        private static byte[] I(int v) { return System.BitConverter.GetBytes(v); }
        private static byte[] H(short v) { return System.BitConverter.GetBytes(v); }
        private static byte[] Cat(params byte[][] parts) { return parts.SelectMany(p => p).ToArray(); }
        private static byte[] Zero(int n) { return new byte[n]; }

        private static byte[] Node(string name, int icon, int data = 0, int parent = 0, int child = 0)
        {
            // Fixed prefix of 26 bytes, then the Latin-1 name and a terminating NUL. The 134
            // equals this method's total length: 114 padded bytes plus five 4-byte fields.
            byte[] head = Cat(Encoding.ASCII.GetBytes("RS\0\0"), I(134), H(0), H(0), H(0), I(icon), I(0), I(0), Encoding.GetEncoding("iso-8859-1").GetBytes(name), Zero(1));
            // Padding to 114 allows names of at most 87 bytes; a longer name gives Zero a negative
            // count and the allocation throws. Data is the id of the record the node points at (0
            // for folders), and child is always 0 here.
            return Cat(head, Zero(114 - head.Length), I(data), I(0), I(0), I(parent), I(child));
        }

        private static byte[] Attribute(short key, string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            // The length counts UTF-8 bytes, not characters, so "é" gives 2.
            return Cat(H(key), new byte[] { 5 }, I(bytes.Length), bytes);
        }

        private static byte[] Record(short type, byte[] payload, int size)
        {
            // The 12-byte header is followed by the payload; every caller passes the payload's
            // length as size.
            byte[] body = Cat(H(12), new byte[] { 2 }, H(type), H(0), Zero(1), I(size), payload);
            // The length after AOLH counts the tag, itself and the body but not the closing AOLF.
            // For example, a 10-byte payload gives a 22-byte body and a length of 30.
            return Cat(Encoding.ASCII.GetBytes("AOLH"), I(body.Length + 8), body, Encoding.ASCII.GetBytes("AOLF"));
        }

        private static byte[] Picture(string id, byte[] data)
        {
            string header = string.Format("ID=\"{0}\" DATASIZE=\"{1:D8}\">", id, data.Length);
            // Pads to 46 characters: a leading '<', spaces, then the attribute text ending in '>'.
            // For ID "1" and 3 bytes the text is 27 characters, so 18 spaces are added; text over
            // 45 characters makes the count negative and throws.
            header = "<" + new string(' ', 45 - header.Length) + header;
            return Record(273, Cat(Encoding.ASCII.GetBytes(header), data), 46 + data.Length);
        }

        private static byte[] Deflate(string text)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (DeflateStream deflate = new DeflateStream(output, CompressionMode.Compress))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(text);
                    deflate.Write(bytes, 0, bytes.Length);
                }
                // The DeflateStream is disposed before ToArray so its final block reaches output.
                // The result is raw deflate, with no zlib or gzip header.
                return output.ToArray();
            }
        }

        private static byte[] Mail(string subject, string from, string to, string date, string sent, string messageId, string html, string attachment = null, string picture = null)
        {
            // Version short 1, the byte 120 and 120 zero bytes, then six attributes (from appears
            // twice, under keys 6 and 16), closed by AOLF.
            byte[] first = Cat(H(1), new byte[] { 120 }, Zero(120), Attribute(10, subject), Attribute(6, from), Attribute(7, to),
                Attribute(8, "cc@example.com"), Attribute(16, from), Attribute(5, date), Encoding.ASCII.GetBytes("AOLF"));
            // Unlike Record, the AOLF sits inside first, so the length after AOLH also counts it.
            List<byte> block = new List<byte>(Cat(Encoding.ASCII.GetBytes("AOLH"), I(8 + first.Length), first));
            byte[] headers = Encoding.ASCII.GetBytes(string.Format("From: {0}\r\nDate: {1}\r\nMessage-ID: <{2}>\r\n", from, sent, messageId));
            block.AddRange(Record(5, headers, headers.Length));
            byte[] body = Deflate(html);
            block.AddRange(Record(256, body, body.Length));
            if (attachment != null)
            {
                // Type 1 payload: 4 zero bytes, the int 5, 6 zero bytes, then the UTF-8 name with
                // no length prefix, running to the record's end.
                byte[] payload = Cat(Zero(4), I(5), Zero(6), Encoding.UTF8.GetBytes(attachment));
                block.AddRange(Record(1, payload, payload.Length));
            }
            if (picture != null)
            {
                // The name length is a single byte, so names over 255 characters wrap it.
                byte[] name = Cat(Zero(1), H(0), new byte[] { (byte)picture.Length }, Encoding.ASCII.GetBytes(picture));
                block.AddRange(Record(281, name, name.Length));
                block.AddRange(Picture("1", PictureData.Take(3).ToArray()));
                block.AddRange(Picture("1", PictureData.Skip(3).ToArray()));
            }
            // Mail framing: the RS tag and the byte count of everything after it.
            return Cat(Encoding.ASCII.GetBytes("RS\0\0"), I(block.Count), block.ToArray());
        }

        public static void Write(string path, int extraInboxMails = 0, int extraFolders = 0)
        {
            // Folder nodes come first, so their ids are fixed: root 1, Inbox 2, Sent 3, and extra
            // folder f gets 4 + f.
            List<byte[]> nodes = new List<byte[]> { Node("My PFC", 0), Node("Inbox", 0, parent: 1), Node("Sent", 0, parent: 1) };
            for (int f = 0; f < extraFolders; f++)
                nodes.Add(Node("Folder " + f, 0, parent: 1));
            List<byte[]> mails = new List<byte[]>
            {
                Mail("Hello A", "alice@aol.com", "bob@example.com\ncarol@example.com", "1/2/2003 10:20:30 AM EST", "Wed, 01 Jan 2003 10:00:00 -0500", "a1@example.com", "<html><body>Body A</body></html>"),
                Mail("Hello B", "alice@aol.com", "bob@example.com", "2/3/2004 11:22:33 PM EST", "Tue, 03 Feb 2004 11:22:33 +0000", "b2@example.com",
                    "<html><body>B <img src=\"images/pic.gif\"></body></html>", "report.txt", "images/pic.gif"),
                Mail("Hello C", "bob@example.com", "alice@aol.com", "3/4/2005 9:05:07 AM EST", "Fri, 04 Mar 2005 09:05:07 +0000", "c3@example.com", LongBody)
            };
            // Parent folder id of each mail, in order: A and B in Inbox, C in Sent.
            List<int> parents = new List<int> { 2, 2, 3 };
            for (int i = 0; i < extraInboxMails + 11 * extraFolders; i++)
            {
                mails.Add(Mail("Extra " + i, "alice@aol.com", "bob@example.com", "1/2/2003 10:20:30 AM EST", "Wed, 01 Jan 2003 10:00:00 -0500", "x" + i + "@example.com", "<p>Extra</p>"));
                // The first extraInboxMails extras go to Inbox and the rest fill extra folders 11
                // at a time. With extraInboxMails = 2, extras 2–12 get folder 4 and extras 13–23
                // get folder 5.
                parents.Add(i < extraInboxMails ? 2 : 4 + (i - extraInboxMails) / 11);
            }
            // Mail records follow the folder and mail nodes, so mail i's record has id folders +
            // mails + 1 + i. With no extras this is 7, so nodes 4, 5 and 6 point at records 7, 8
            // and 9.
            int firstData = nodes.Count + mails.Count + 1;
            for (int i = 0; i < mails.Count; i++)
                nodes.Add(Node("m" + i, 1, data: firstData + i, parent: parents[i]));
            nodes.AddRange(mails);

            List<byte> file = new List<byte>(Cat(Encoding.ASCII.GetBytes("AOLVM100"), Zero(24)));
            List<int> offsets = new List<int>();
            foreach (byte[] record in nodes)
            {
                offsets.Add(file.Count);
                file.AddRange(record);
            }
            // Taken before the index is appended, while file.Count still equals the index's start;
            // it is written into header bytes 16–19.
            byte[] indexOffset = I(file.Count);
            for (int i = 0; i < 4; i++)
                file[16 + i] = indexOffset[i];
            // The index head is 86866, then 4 × record count + 12 (48 for the base 9 records),
            // then two zeros; it is followed by the offsets in id order and a closing zero.
            file.AddRange(Cat(I(86866), I(4 * offsets.Count + 12), I(0), I(0)));
            foreach (int offset in offsets)
                file.AddRange(I(offset));
            file.AddRange(I(0));
            File.WriteAllBytes(path, file.ToArray());
        }
    }
}
