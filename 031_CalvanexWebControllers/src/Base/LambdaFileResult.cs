using System;
using System.IO;
using System.Web;
using System.Web.Mvc;

namespace Calvanex.Web.Controllers.Base
{
    /// <summary>A file answer whose content the given action writes into the response.</summary>
    public class LambdaFileResult : FileResult
    {
        private readonly Action<Stream> _writeStream;

        public LambdaFileResult(Action<Stream> writeStream, string contentType)
            : base(contentType)
        {
            _writeStream = writeStream;
        }

        protected override void WriteFile(HttpResponseBase response)
        {
            _writeStream(response.OutputStream);
        }
    }
}
