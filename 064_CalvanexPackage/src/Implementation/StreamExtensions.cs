/*
 * Copies a length-prefixed block from a given offset of a seekable stream to another stream, then
 * flushes the target.
 */
namespace Calvanex.Package.Implementation;

internal static class StreamExtensions
{
    /// <summary>
    /// Length starts at zero and is replaced by the four-byte prefix read at srcOffset.
    /// </summary>
    public static Task CopyToWithLengthPrefixAsync(this Stream src, Stream dest, long srcOffset, int bufferSize = 64 * 1024)
    {
        return src.CopyToAsync(dest, srcOffset, 0, bufferSize, true);
    }
    private static async Task CopyToAsync(
        this Stream src,
        Stream dest,
        long srcOffset,
        int length,
        int bufferSize,
        bool withLengthPrefix)
    {
        src.Seek(srcOffset, SeekOrigin.Begin);

        byte[] bytes;
        
        if (withLengthPrefix)
        {
            bytes = new byte[sizeof(uint)];
            await src.ReadAsync(bytes).ConfigureAwait(false);
            // The prefix is read with BitConverter, in the machine's byte order.
            length = (int) BitConverter.ToUInt32(bytes);
        }

        // A prefix of 100000 with a 65536-byte buffer gives reads of 65536 and then 34464 bytes.
        var curBufSize = Math.Min(length, bufferSize);
        var processed = 0;

        do
        {
            bytes = new byte[curBufSize];
            await src.ReadAsync(bytes).ConfigureAwait(false);
            await dest.WriteAsync(bytes).ConfigureAwait(false);
            processed += bytes.Length;
            // The loop ends once the written total equals the prefixed length. With length zero, a
            // single empty read and write happen first.
            if (processed == length)
                break;
            curBufSize = Math.Min(length - processed, bufferSize);
        } while (true);

        await dest.FlushAsync();
    }
}
