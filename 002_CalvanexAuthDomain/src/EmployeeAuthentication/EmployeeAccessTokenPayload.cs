/*
 * Holds the employee identifier that an access token is issued for.
 */
using System;

namespace Calvanex.Auth.Domain.EmployeeAuthentication {
    public class EmployeeAccessTokenPayload {
        public Guid EmployeeId { get; set; }
    }
}
