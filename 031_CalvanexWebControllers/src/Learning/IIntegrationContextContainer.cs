/*
 * Internal contract exposing an IntegrationAuthorizationContext through a read-only property.
 */
using Calvanex.Domain.Exam.NHibernate.Auth;

namespace Calvanex.Web.Controllers.Learning
{
    internal interface IIntegrationContextContainer
    {
        IntegrationAuthorizationContext IntegrationContext { get; }
    }
}
