/*
 * Stores security events: returns events matching a filter, and checks invalid password entries
 * against a filter and a count, given two prepared events for an authentication failure and for
 * repeated invalid password input.
 */
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Filters;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue
{
    public interface ISecurityEventRepository<T>: IRepository<T, int> where T : SecurityEvent
    {
        SecurityEventCollectionResult GetAll(SecurityEventFilter filter);
        void CheckInvalidPasswordCount(
            SecurityEventFilter filter,
            int invalidPasswordCount,
            SecurityEvent authenticationFailedEvent,
            SecurityEvent multipleInvalidInputPasswordEvent);
    }
}
