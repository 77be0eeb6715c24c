/*
 * Carries an LdapAuthScheme plus a test login and password as settable properties.
 */
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Models
{
    public class ApplyLdapAuthSchemeModel
    {
        public string TestAuthenticationLogin { get; set; }

        public string TestAuthenticationPassword { get; set; }

        public LdapAuthScheme Scheme { get; set; }
    }
}
