/*
 * Holds a filter string, a login, a name and an LdapAuthScheme as settable properties.
 */
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Models
{
    public class FetchUsersModel
    {
        public string Filter { get; set; }

        public string Login { get; set; }

        public string Name { get; set; }

        public LdapAuthScheme Scheme { get; set; }
    }
}
