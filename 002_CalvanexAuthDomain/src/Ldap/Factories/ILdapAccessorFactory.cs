/*
 * Creates an LdapAccessor for a scheme, with connection pooling requested unless the caller passes
 * false.
 */
using System.Threading.Tasks;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Factories;

public interface ILdapAccessorFactory
{
  Task<LdapAccessor> MakeAsync(LdapAuthScheme schema, bool useConnectionPool = true);
}
