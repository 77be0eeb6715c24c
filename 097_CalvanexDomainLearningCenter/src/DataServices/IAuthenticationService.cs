using System;

namespace Calvanex.Domain.LearningCenter.DataServices
{
    /// <summary>
    /// Whether an employee is signed in from a workplace (in exclusive mode: only from that one),
    /// and their sign-out.
    /// </summary>
    public interface IAuthenticationService
    {
        bool IsAuthenticated(Guid employeeId, Guid workPlaceToken, bool exclusiveEmployeeMode);

        void Logout(Guid employeeId);
    }
}
