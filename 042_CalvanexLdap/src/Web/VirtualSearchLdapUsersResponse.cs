using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calvanex.Ldap.Web
{
    /// <summary>
    /// Ответ на постраничный поиск пользователей: Result (one page of users' claims, the total and
    /// the seed of the search), or ErrorCode with ErrorDetails.
    /// </summary>
    [DataContract]
    public class VirtualSearchLdapUsersResponse
    {
        [DataMember(Name = "Result")]
        public VirtualSearchLdapUsersResult SearchResult { get; set; }

        [DataMember(Name = "ErrorCode")]
        public LdapSearchResponseError Error { get; set; }

        [DataMember(Name = "ErrorDetails")]
        public string Message { get; set; }
    }

    public class VirtualSearchLdapUsersResult
    {
        public List<Dictionary<string, LdapClaim>> UsersClaims { get; set; }

        public int TotalCount { get; set; }

        public string Seed { get; set; }
    }
}
