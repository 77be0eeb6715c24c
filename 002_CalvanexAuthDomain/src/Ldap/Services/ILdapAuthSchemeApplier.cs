/*
 * Applies an LDAP scheme, taking a test login and password to authenticate with.
 */
using System.Threading.Tasks;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Services;

public interface ILdapAuthSchemeApplier
{
  public Task ApplyAsync(LdapAuthScheme scheme, string testAuthenticationLogin, string testAuthenticationPassword);
}
