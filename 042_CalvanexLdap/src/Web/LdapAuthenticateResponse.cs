using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calvanex.Ldap.Web
{
    /// <summary>
    /// Ответ службы аутентификации на api/ldap/authenticate: Success with the user's claims, or
    /// ErrorCode with ErrorDetails.
    /// </summary>
    [DataContract]
    public class LdapAuthenticateResponse
    {
        [DataMember(Name = "Success")]
        public bool IsAuthenticated { get; set; }

        [DataMember(Name = "Claims")]
        public Dictionary<string, LdapClaim> Claims { get; set; }

        [DataMember(Name = "ErrorCode")]
        public LdapResponseError Error { get; set; }

        [DataMember(Name = "ErrorDetails")]
        public string Message { get; set; }
    }
}
