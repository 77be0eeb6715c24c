/*
 * Authenticates a user and returns claims built only from the user's own LDAP entry. It takes the
 * accessor from the factory with pooling allowed and disposes it through the using declaration
 * after the claims are built.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Exceptions;
using Calvanex.Auth.Domain.Ldap.Factories;
using Calvanex.Auth.Domain.Ldap.Factories.Claims;
using Calvanex.Auth.Domain.Ldap.Factories.Filters;
using Calvanex.Auth.Domain.Ldap.Services.Authenticators;
using Novell.Directory.Ldap;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Services.Authenticators;

public class DefaultLdapAuthenticator : BaseLdapAuthenticator
{
    public DefaultLdapAuthenticator(
        ILdapAccessorFactory ldapAccessorFactory,
        
        ILdapClaimsFactory ldapClaimsFactory,
        
        ILdapLoginFilterFactory ldapLoginFilterFactory)
        : base(ldapAccessorFactory, ldapLoginFilterFactory)
    {
        _ldapClaimsFactory = ldapClaimsFactory;
    }

    public override async Task<IReadOnlyDictionary<string, LdapClaim>> AuthenticateAsync(
        string login,
        string password,
        LdapAuthScheme scheme)
    {
        using LdapAccessor accessor = await _ldapAccessorFactory.MakeAsync(scheme);

        // Unknown logins and empty passwords raise UserInvalidCredentialsException from the base
        // method before any claims are made.
        LdapEntry userLdapEntry = await BaseAuthenticateAsync(accessor, login, password, scheme);

        // Claims come from the found entry alone, and no further directory queries are made here.
        return _ldapClaimsFactory.Make(userLdapEntry);
    }

    private readonly ILdapClaimsFactory _ldapClaimsFactory;
}
