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
    }
}
