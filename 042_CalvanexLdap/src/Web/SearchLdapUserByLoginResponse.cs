using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calvanex.Ldap.Web
{
    /// <summary>
    /// Ответ на поиск пользователя по логину: the user's claims, or ErrorCode with ErrorDetails.
    /// </summary>
    [DataContract]
    public class SearchLdapUserByLoginResponse
    {
        [DataMember(Name = "Claims")]
        public Dictionary<string, LdapClaim> Claims { get; set; }

        [DataMember(Name = "ErrorCode")]
        public LdapSearchResponseError Error { get; set; }

        [DataMember(Name = "ErrorDetails")]
        public string Message { get; set; }
    }
}
