/*
 * HttpException subtype thrown by AllowByGroupAttribute.MakeException, carrying status 418 and the
 * denial message.
 */
using System.Web;

namespace Calvanex.Web.Controllers.Users
{
    public class GroupIsDisabledForExamOrPreparationException : HttpException
    {
        public GroupIsDisabledForExamOrPreparationException(int httpCode, string message)
            : base(httpCode, message)
        {
        }
    }
}
