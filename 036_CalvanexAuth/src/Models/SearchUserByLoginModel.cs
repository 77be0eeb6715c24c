/*
 * Pairs a login string with an LdapAuthScheme.
 */
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Models
{
    public class SearchUserByLoginModel
    {
        public string Login { get; set; }

        public LdapAuthScheme Scheme { get; set; }
    }
}
