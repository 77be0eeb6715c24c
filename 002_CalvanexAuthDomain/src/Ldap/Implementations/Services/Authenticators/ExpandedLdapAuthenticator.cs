/*
 * Authenticates a user through the base steps and then builds claims that include group data. It
 * passes the login, the user entry, the still-open accessor and the scheme to
 * ILdapClaimsWithGroupsFactory, so group lookups can use the same connection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Factories;
using Calvanex.Auth.Domain.Ldap.Factories.Claims;
using Calvanex.Auth.Domain.Ldap.Factories.Filters;
using Calvanex.Auth.Domain.Ldap.Services.Authenticators;
using Novell.Directory.Ldap;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Services.Authenticators;

public class ExpandedLdapAuthenticator : BaseLdapAuthenticator
{
    public ExpandedLdapAuthenticator(
        ILdapAccessorFactory ldapAccessorFactory,
        
        ILdapLoginFilterFactory ldapLoginFilterFactory,
        
        ILdapClaimsWithGroupsFactory ldapClaimsWithGroupsFactory)
        : base(ldapAccessorFactory, ldapLoginFilterFactory)
    {
        _ldapClaimsWithGroupsFactory = ldapClaimsWithGroupsFactory;
    }

    public override async Task<IReadOnlyDictionary<string, LdapClaim>> AuthenticateAsync(
        string login,
        string password,
        LdapAuthScheme scheme)
    {
        using LdapAccessor accessor = await _ldapAccessorFactory.MakeAsync(scheme);

        LdapEntry userLdapEntry = await BaseAuthenticateAsync(accessor, login, password, scheme);

        // The claims task is awaited before returning, so the accessor is still undisposed while
        // the factory queries through it. The using declaration disposes it only after this line.
        return await _ldapClaimsWithGroupsFactory.MakeAsync(login, userLdapEntry, accessor, scheme);
    }

    private readonly ILdapClaimsWithGroupsFactory _ldapClaimsWithGroupsFactory;
}
