using System.Web;

namespace Calvanex.Exceptions
{
    /// <summary>
    /// An error the web program answers with HTTP 500 and shows on the shared error page with its
    /// own code and, where given, instructions for the user.
    /// </summary>
    public class CalvanexHttpException : HttpException
    {
        public CalvanexHttpException(ReturnCodes code, string message, string instructions = null)
            : base(500, message)
        {
            CalvanexCode = code.ToString();
            Instructions = instructions;
        }

        public string CalvanexCode { get; private set; }

        public string Instructions { get; private set; }
    }
}
