/*
 * An MVC file result that copies a cached file into the response while holding the read side of a
 * shared ReaderWriterLockSlim, so the cache's writer-locked create and delete steps wait until the
 * copy ends.
 */
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Mvc;

namespace Calvanex.Domain.LearningCenter.Caching
{
    public class LockedFileStreamResult : FileResult
    {
        private ReaderWriterLockSlim _fileAccessLock;
        private string _path;

        public LockedFileStreamResult(string path, ReaderWriterLockSlim fileAccessLock, string contentType)
            : base(contentType)
        {
            _fileAccessLock = fileAccessLock;
            _path = path;
        }

        protected override void WriteFile(HttpResponseBase response)
        {
            // The read lock is held for the whole copy, so a large file keeps the writers blocked
            // until it has been sent.
            _fileAccessLock.EnterReadLock();
            try
            {
                using (FileStream fileStream = File.OpenRead(_path))
                {
                    fileStream.CopyTo(response.OutputStream);
                }
            }
            finally
            {
                _fileAccessLock.ExitReadLock();
            }
        }
    }
}
