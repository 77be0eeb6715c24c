using System;

namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    /// <summary>
    /// The result of authorizing an employee by an access token.
    /// </summary>
    public class EmployeeAccessTokenAuthorizationResult
    {
        public Guid EmployeeId { get; set; }

        public bool IsAuthorized { get; set; }

        public string ErrorMessage { get; set; }

        public bool IsItRecommendedToDeleteCookies { get; set; }
    }
}
