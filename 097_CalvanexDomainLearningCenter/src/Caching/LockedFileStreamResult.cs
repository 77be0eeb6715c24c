using System.IO;
using System.Threading;
using System.Web;
using System.Web.Mvc;

namespace Calvanex.Domain.LearningCenter.Caching
{
    public class LockedFileStreamResult : FileStreamResult
    {
        private ReaderWriterLockSlim _fileAccessLock;

        public LockedFileStreamResult(string path, ReaderWriterLockSlim fileAccessLock, string contentType)
            : base(File.OpenRead(path), contentType)
        {
            _fileAccessLock = fileAccessLock;
        }

        protected override void WriteFile(HttpResponseBase response)
        {
            _fileAccessLock.EnterReadLock();
            try
            {
                base.WriteFile(response);
            }
            finally
            {
                _fileAccessLock.ExitReadLock();
            }
        }
    }
}
