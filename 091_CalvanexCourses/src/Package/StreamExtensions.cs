/*
 * Stream helpers for reading CSV text lines and for copying a region of one stream to another. The
 * region has either a given length or a length read from a 4-byte prefix at the offset. All the
 * copy overloads funnel into one private routine with a 64 KB default block size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using JALNOTIX.Core;

namespace Calvanex.Courses.Package
{
    public static class StreamExtensions
    {
        private const int BlockSize = 65536;

        /// <summary>
        /// Whitespace-only lines are skipped but truly empty lines are kept, and keys count kept
        /// lines from 0: lines 'a', '  ', '', 'b' give {0:'a', 1:'', 2:'b'}. Disposing the reader
        /// also closes stream.
        /// </summary>
        public static IDictionary<int, string> GetCsvLines(this Stream stream, Encoding encoding)
        {
            Dictionary<int, string> csvLines = new Dictionary<int, string>();
            using (var reader = new StreamReader(stream, encoding))
            {
                string line;
                int index = 0;
                while ((line = reader.ReadLine()) != null)
                {
                    if (String.IsNullOrWhiteSpace(line) && line.Length != 0) continue;

                    csvLines.Add(index, line);

                    index++;
                }
            }
            return csvLines;
        }

        public static void CopyTo(this Stream src, Stream dest, int srcOffset, int length)
        {
            src.CopyTo(dest, srcOffset, length, BlockSize);
        }

        public static void CopyTo(this Stream src, Stream dest, int srcOffset, int length, int bufferSize)
        {
            src.CopyTo(dest, srcOffset, length, bufferSize, false);
            
        }

        public static void CopyToWithLengthPrefix(this Stream src, Stream dest, int srcOffset)
        {
            src.CopyToWithLengthPrefix(dest, srcOffset, BlockSize);
        }

        public static void CopyToWithLengthPrefix(this Stream src, Stream dest, int srcOffset, int bufferSize)
        {
            // Length 0 is a placeholder; the real length is read from the prefix.
            src.CopyTo(dest, srcOffset, 0, bufferSize, true);
        }

        private static void CopyTo(this Stream src, Stream dest, int srcOffset, int length, int bufferSize, bool withLengthPrefix)
        {
            // Locking on src keeps concurrent copies from the same stream object from interleaving
            // their seeks and reads.
            lock (src)
            {
                src.Seek(srcOffset, SeekOrigin.Begin); //go to offset
                // The reader is not disposed; disposing it would close src.
                var reader = new BinaryReader(src);
                if (withLengthPrefix) length = (int)reader.ReadUInt32();

                //read file data
                int currentBlockSize = Math.Min(length, bufferSize);
                int bytesRead = 0;
                while (true)
                {
                    var data = reader.ReadBytes(currentBlockSize);
                    dest.Write(data, 0, data.Length);

                    bytesRead += data.Length;
                    if (bytesRead == length || data.Length == 0)
                        break;

                    currentBlockSize = Math.Min(length - bytesRead, bufferSize);
                }

                dest.Flush();
            }
        }
    }
}
