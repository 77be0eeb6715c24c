using System;

namespace Calvanex.Core.Security
{
    /// <summary>
    /// What an employee's access token says: the employee it was signed for, or why it was refused
    /// (and whether the browser's token cookie had better be dropped).
    /// </summary>
    public class EmployeeAccessTokenAuthorizationResult
    {
        private EmployeeAccessTokenAuthorizationResult(Guid employeeId, bool isAuthorized, string errorMessage, bool isItRecommendedToDeleteCookies)
        {
            EmployeeId = employeeId;
            IsAuthorized = isAuthorized;
            ErrorMessage = errorMessage;
            IsItRecommendedToDeleteCookies = isItRecommendedToDeleteCookies;
        }

        public Guid EmployeeId { get; private set; }

        public bool IsAuthorized { get; private set; }

        public string ErrorMessage { get; private set; }

        public bool IsItRecommendedToDeleteCookies { get; private set; }

        public static EmployeeAccessTokenAuthorizationResult AsAuthorized(Guid employeeId)
        {
            return new EmployeeAccessTokenAuthorizationResult(employeeId, true, null, false);
        }

        public static EmployeeAccessTokenAuthorizationResult AsUnauthorized(string error, bool isItRecommendedToDeleteCookies)
        {
            return new EmployeeAccessTokenAuthorizationResult(Guid.Empty, false, error, isItRecommendedToDeleteCookies);
        }
    }
}
