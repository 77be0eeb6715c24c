/*
 * Builds a filter for a virtual users search and reports whether ids still need filtering in code.
 */
using Calvanex.Auth.Domain.Ldap.Services.Searchers;

namespace Calvanex.Auth.Domain.Ldap.Factories.Filters;

public interface ILdapUsersFilterFactory
{
	(string filter, bool needToManualIdsFilter) Make(LdapUsersVirtualSearchRequest request);
}
