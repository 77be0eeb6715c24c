/*
 * Wraps another stream for reading and seeking but hides writing: CanWrite reports false, and
 * Write and SetLength do nothing. Dispose is not overridden, so disposing the wrapper leaves the
 * inner stream open for its owner.
 */
using System;
using System.IO;

namespace Calvanex.Courses.Generation.Storage
{
	public class ReadOnlyNotDisposableStream : System.IO.Stream
	{
		/// <summary>
		/// The caller keeps ownership; reads, seeks, position, length and flush are forwarded to
		/// it.
		/// </summary>
		System.IO.Stream _stream;

		public ReadOnlyNotDisposableStream(System.IO.Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");
			_stream = stream;
		}
		public override bool CanRead
		{
			get { return _stream.CanRead; }
		}

		public override bool CanSeek
		{
			get { return _stream.CanSeek; }
		}

		public override bool CanWrite
		{
			get { return false; }
		}

		public override void Flush()
		{
			_stream.Flush();
		}

		public override long Length
		{
			get { return _stream.Length; }
		}

		public override long Position
		{
			get { return _stream.Position; }
			set { _stream.Position = value; }
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			return _stream.Read(buffer, offset, count);
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			return _stream.Seek(offset, origin);
		}

		public override void SetLength(long value)
		{
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
		}
	}
}
