using System;
using System.IO;

namespace JALNOTIX.Core.Security
{
    /// <summary>
    /// Passes reads and writes through to an inner stream but leaves it open when it is disposed, so
    /// a CryptoStream written through it can be closed (flushing its final block) while the inner
    /// stream (a package file, a MemoryStream) stays usable.
    /// </summary>
    public class TransitionStream : Stream
    {
        private readonly Stream _inner;

        public TransitionStream(Stream inner)
        {
            if (inner == null)
                throw new ArgumentNullException("inner");

            _inner = inner;
        }

        public override bool CanRead { get { return _inner.CanRead; } }
        public override bool CanSeek { get { return _inner.CanSeek; } }
        public override bool CanWrite { get { return _inner.CanWrite; } }
        public override long Length { get { return _inner.Length; } }

        public override long Position
        {
            get { return _inner.Position; }
            set { _inner.Position = value; }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return _inner.Read(buffer, offset, count);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _inner.Write(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return _inner.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            _inner.SetLength(value);
        }

        public override void Flush()
        {
            _inner.Flush();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _inner.Flush();

            base.Dispose(disposing);
        }
    }
}
