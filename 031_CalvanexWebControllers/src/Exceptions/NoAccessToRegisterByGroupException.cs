/*
 * Signals an HTTP 418 error that carries a message text and an image reference, passing false to
 * its base.
 */
using System.Web;
using Calvanex.Core;

namespace Calvanex.Web.Controllers.Exceptions
{
  public class NoAccessToRegisterByGroupException : HttpExceptionWithImageLink
  {
    public NoAccessToRegisterByGroupException(string text, string imageReference) : base(418, text, imageReference, false) 
    {
    }
  }
}
