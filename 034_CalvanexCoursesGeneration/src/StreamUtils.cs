using System.IO;


namespace Calvanex.Courses.Generation
{
	public class StreamUtils
	{
		/// <summary>
		/// Если <paramref name="stream"/>[in] не позволяет позиционирование, то создается новый поток,
		/// полностью в памяти, куда стрим копируется.
		/// </summary>
		public static bool EnsureCanSeek(ref Stream stream)
		{
			if(stream == null)
				throw new System.ArgumentNullException(nameof(stream));
			if(stream.CanSeek)
				return true;
			// Copy to memory stream for seeking
			var ms = new MemoryStream();
			try
			{
				// Copies through a 100 KiB buffer.
				stream.CopyTo(ms, 100 * 1024);
			} catch
			{
				ms.Dispose();
				throw;
			}
			// A false result means the stream was replaced. The original is not disposed, and the
			// copy is left at its end, so callers must rewind it.
			stream = ms;
			return false;
		}
	}
}
