using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.Ldap
{
    /// <summary>
    /// The LDAP authentication scheme in use on a node, kept in the node's global configuration:
    /// one for system users and one for employees (OrmLiteLdapAuthSchemeRepository reads and sets
    /// them).
    /// </summary>
    public abstract class LdapConfiguration
    {
        public LdapAuthScheme AuthScheme { get; set; }
    }

    public class LdapSystemUserConfiguration : LdapConfiguration
    {
    }

    public class LdapEmployeeConfiguration : LdapConfiguration
    {
    }
}
