/*
 * Exception for an employee trying to run an exam and a preparation at once. It always carries
 * status 418, the message and an image path, and optionally a final flag.
 */
using System.Web;

namespace Calvanex.Web.Controllers.Exceptions
{
    public class CantExamAndPreparationSimultaneouslyException : HttpExceptionWithImageLink
    {
        public CantExamAndPreparationSimultaneouslyException(string text, string imageReference)
            : base(418, text, imageReference)
        {
        }

        public CantExamAndPreparationSimultaneouslyException(string text, string imageReference, bool isFinal)
            : base(418, text, imageReference, isFinal)
        {
        }
    }
}
