/*
 * The two concrete searchers differ only in mapper and identity flag. The identity searcher maps
 * claims to IdentityLdapUser and requests identity, while the default one maps to Employee and
 * does not. Each mapper request creates a new LdapEmployeeConverter. LdapUsersVirtualSearchResult
 * is what every search returns.
 */
using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Interfaces;
using Calvanex.Ldap.EntryMapping;

namespace Calvanex.Ldap
{
    public class IdentityLdapUsersVirtualSearcher : BaseLdapUsersVirtualSearcher<IdentityLdapUser>
    {
        protected override ClaimsMapper<IdentityLdapUser> FetchClaimsMapper()
        {
            return new LdapEmployeeConverter().IdentityLdapUserMapper;
        }

        protected override bool TakeIdentity()
        {
            return true;
        }
    }

    public class DefaultLdapUsersVirtualSearcher : BaseLdapUsersVirtualSearcher<Employee>
    {
        protected override ClaimsMapper<Employee> FetchClaimsMapper()
        {
            return new LdapEmployeeConverter().EmployeeMapper;
        }

        protected override bool TakeIdentity()
        {
            return false;
        }
    }

    public class IdentityLdapUser : IName
    {
        public System.Guid Id { get; set; }

        public string FullName { get; set; }

        public string Name { get; set; }

        public string Surname { get; set; }

        public string GivenName { get; set; }

        public string Login { get; set; }

        public bool IsNotCorrect { get; set; }
    }

    /// <summary>
    /// On success Error stays null and Users holds the mapped entries. On failure Users is empty
    /// and Error holds the localized message.
    /// </summary>
    public class LdapUsersVirtualSearchResult<TEntity> where TEntity : class, new()
    {
        public ICollection<TEntity> Users { get; set; }

        public int TotalCount { get; set; }

        public string Seed { get; set; }

        public string Error { get; set; }
    }
}
