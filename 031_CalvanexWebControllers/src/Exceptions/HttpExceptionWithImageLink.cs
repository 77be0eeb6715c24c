using System.Web;

namespace Calvanex.Web.Controllers.Exceptions
{
    public class HttpExceptionWithImageLink : HttpException
    {
        public string ImageReference { get; private set; }

        public HttpExceptionWithImageLink(int httpCode, string text, string imageReference)
            : base(httpCode, text)
        {
            ImageReference = imageReference;
        }

        /// <summary>
        /// The final flag the throwing code gives is kept with the exception.
        /// </summary>
        public HttpExceptionWithImageLink(int httpCode, string text, string imageReference, bool isFinal)
            : this(httpCode, text, imageReference)
        {
            IsFinal = isFinal;
        }

        public bool IsFinal { get; private set; }
    }
}
