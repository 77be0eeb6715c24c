/*
 * Copies a byte range from one stream to another, using either an explicit length or a length read
 * as a UInt32 prefix at the offset. All public overloads funnel into one private method.
 * NewFormatMark holds the header bytes that identify the new package layout.
 */
using System;
using System.IO;
using System.Text;

namespace Calvanex.UpdatePolicies._5_4_1_to_5_4_3.Packages
{
    static class StreamExtensions_5_4_3
    {
        const int BlockSize = 64 * 1024;

        public static void CopyTo(this Stream src, Stream dest, int srcOffset, int length)
        {
            CopyTo(src, dest, srcOffset, length, BlockSize);
        }

        public static void CopyTo(this Stream src, Stream dest, int srcOffset, int length, int bufferSize)
        {
            CopyTo(src, dest, srcOffset, length, bufferSize, false);
        }

        public static void CopyToWithLengthPrefix(this Stream src, Stream dest, long srcOffset)
        {
            CopyTo(src, dest, srcOffset, 0, BlockSize, true);
        }

        public static void CopyToWithLengthPrefix(this Stream src, Stream dest, int srcOffset, int bufferSize)
        {
            CopyTo(src, dest, srcOffset, 0, bufferSize, true);
        }

        private static void CopyTo(this Stream src, Stream dest, long srcOffset, int length, int bufferSize, bool withLengthPrefix)
        {
            // Locking src keeps the seek and the reads together when threads share one package
            // stream.
            lock (src)
            {
                src.Seek(srcOffset, SeekOrigin.Begin);

                var reader = new BinaryReader(src);
                if (withLengthPrefix)
                {
                    // The prefix is the four bytes at srcOffset.
                    length = (int)reader.ReadUInt32();
                }

                // Reads in chunks of at most bufferSize: 150000 bytes with a 65536 buffer give
                // 65536, 65536, then 18928. An empty read before length is reached throws
                // EndOfStreamException, and a zero length stops at once.
                var toRead = Math.Min(length, bufferSize);
                int read = 0;
                while (true)
                {
                    var block = reader.ReadBytes(toRead);
                    dest.Write(block, 0, block.Length);
                    read += block.Length;

                    if (read == length) break;
                    if (block.Length == 0) throw new EndOfStreamException();

                    toRead = Math.Min(length - read, bufferSize);
                }

                dest.Flush();
            }
        }

        public static byte[] NewFormatMark = Encoding.ASCII.GetBytes(new char[] {
            'V', 'm', 'Y', 'q', '3', 't', '6', 'w',
            '9', 'z', '$', 'C', '&', 'F', ')', 'J',
            '@', 'N', 'c', 'Q', 'f', 'T', 'j', 'W',
            'n', 'Z', 'r', '4', 'u', '7', 'x', '!',
        });
    }
}
