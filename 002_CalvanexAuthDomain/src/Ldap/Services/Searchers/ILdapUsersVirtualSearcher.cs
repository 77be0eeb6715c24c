/*
 * Runs a virtual users search request and returns its response asynchronously.
 */
using System.Threading.Tasks;

namespace Calvanex.Auth.Domain.Ldap.Services.Searchers;

public interface ILdapUsersVirtualSearcher
{
  Task<LdapUsersVirtualSearchResponse> SearchAsync(LdapUsersVirtualSearchRequest request);
}
