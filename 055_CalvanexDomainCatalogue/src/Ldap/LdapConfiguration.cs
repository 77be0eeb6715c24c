using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.Ldap
{
    /// <summary>
    /// A node's current LDAP scheme, kept in GlobalConfiguration (OrmLiteLdapAuthSchemeRepository);
    /// system users and employees each have their own configuration type.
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
