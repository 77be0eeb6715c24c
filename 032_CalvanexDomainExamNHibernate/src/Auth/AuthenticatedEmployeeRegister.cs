using System;
using System.Collections.Concurrent;

namespace Calvanex.Domain.Exam.NHibernate.Auth
{
    /// <summary>
    /// The workplace (token) each signed-in employee works from. With the group's
    /// "block exam from different workplaces" an employee stays bound to the first workplace
    /// until Logout unregisters them; otherwise the latest workplace takes the place.
    /// </summary>
    public static class AuthenticatedEmployeeRegister
    {
        private static readonly ConcurrentDictionary<Guid, Guid> _workPlaceTokens = new ConcurrentDictionary<Guid, Guid>();

        public static bool IsRegistered(Guid employeeId, Guid workPlaceToken, bool blockRegisterFromAnotherWorkplace)
        {
            var registeredToken = _workPlaceTokens.GetOrAdd(employeeId, workPlaceToken);
            if (registeredToken == workPlaceToken)
            {
                return true;
            }
            if (blockRegisterFromAnotherWorkplace)
            {
                return false;
            }
            _workPlaceTokens[employeeId] = workPlaceToken;
            return true;
        }

        public static void Unregister(Guid employeeId)
        {
            _workPlaceTokens.TryRemove(employeeId, out _);
        }
    }
}
