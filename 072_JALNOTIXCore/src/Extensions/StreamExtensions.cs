/*
 * Reads text streams line by line into collections and copies streams through a caller-supplied
 * buffer. The line readers skip blank and whitespace-only lines. Because they dispose their
 * StreamReader, the source stream is closed afterwards and cannot be read again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JALNOTIX.Core.Extensions
{
    public static class StreamExtensions
    {
        #region Method(s)

        /// <summary>
        /// Reads all clean lines of a stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="encoding">Source encoding.</param>
        /// <returns>
        /// The lines keyed by their running index.
        /// </returns>
        public static IDictionary<int, string> GetCsvLines(this Stream stream, Encoding encoding)
        {
            // Keys come from a counter that advances only for kept lines, so they run 0..n-1 with
            // no gaps, whatever blank lines sit between them.
            var lines = new Dictionary<int, string>();
            var index = 0;
            // Disposing the reader at the end of this block also disposes the stream passed in.
            using (var reader = new StreamReader(stream, encoding))
            {
                String line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Whitespace-only lines are dropped and do not consume an index.
                    if (!string.IsNullOrWhiteSpace(line))
                    {
                        lines.Add(index, line);
                        index++;
                    }
                }
            }
            return lines;
        }

        /// <summary>
        /// Copies the stream content to the destination stream using a limited buffer.
        /// </summary>
        /// <param name="source">The source stream.</param>
        /// <param name="destination">The destination stream.</param>
        /// <param name="buffer">Array of bytes as buffer.</param>
        public static void CopyToDestination(this Stream source, Stream destination, byte[] buffer)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            // At least 128 bytes are required, so each Read call moves a useful amount of data.
            if (buffer.Length < 128)
            {
                throw new ArgumentException("Buffer is too small", "buffer");
            }

            var copying = true;

            while (copying)
            {
                // Read may return fewer bytes than the buffer holds; it returns 0 only at end of
                // stream, which ends the loop.
                var bytesRead = source.Read(buffer, 0, buffer.Length);
                if (bytesRead > 0)
                {
                    // Writes only bytesRead bytes, so stale data left in the buffer from an
                    // earlier pass is never copied.
                    destination.Write(buffer, 0, bytesRead);
                }
                else
                {
                    // The destination is flushed once, after the last chunk; neither stream is
                    // closed.
                    destination.Flush();
                    copying = false;
                }
            }
        }

        public static HashSet<string> GetHashedCsvLines(this Stream stream, Encoding encoding)
        {
            // The comparer ignores case, so "Abc" and "ABC" count as one entry and the first one
            // read is kept.
            var lines = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
            using (var reader = new StreamReader(stream, encoding))
            {
                String line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (!string.IsNullOrWhiteSpace(line))
                    {
                        lines.Add(line);
                    }
                }
            }
            return lines;
        }
   
        #endregion Method(s)
    }
}
