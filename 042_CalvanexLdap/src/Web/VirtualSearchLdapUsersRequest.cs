/*
 * Describes one page of the virtual user search: Filter, Login, Name and Ids narrow the users,
 * SortField and SortAsc order them, and Seed mirrors the value the response returns.
 */
using System.Collections.Generic;

namespace Calvanex.Ldap.Web
{
    /// <summary>
    /// Запрос на постраничный поиск пользователей LDAP (the service's api/ldap/users/search/virtual).
    /// </summary>
    public class VirtualSearchLdapUsersRequest
    {
        public string Filter { get; set; }

        public string Login { get; set; }

        public string Name { get; set; }

        public string Seed { get; set; }

        public List<string> Ids { get; set; }

        public LdapAuthSchemeRequest Scheme { get; set; }

        /// <summary>
        /// Skip and Take count entries: with 20 entries a page, the third page is Skip 40, Take 20.
        /// </summary>
        public int Skip { get; set; }

        public int Take { get; set; }

        public string SortField { get; set; }

        public bool SortAsc { get; set; }

        public bool HideIncorrect { get; set; }

        public bool TakeIdentity { get; set; }
    }
}
