/*
 * Pairs a signed access token string with the time it expires.
 */
using System;

namespace Calvanex.Auth.Domain.EmployeeAuthentication {
    public class EmployeeAccessTokenSignResult {
        public string AccessToken { get; set; }
        public DateTime Expires { get; set; }
    }
}
