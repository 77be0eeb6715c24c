/*
 * Holds the login steps that the LDAP authenticators share. BaseAuthenticateAsync runs a search on
 * an accessor the caller already opened, looking for the user with a login filter built from the
 * scheme's LoginField. It then decrypts the supplied password and binds as the found entry's DN.
 * Subclasses choose how to open the accessor and what claims to return from the entry.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Calvanex.Auth.Domain.Ldap.Exceptions;
using Calvanex.Auth.Domain.Ldap.Factories;
using Calvanex.Auth.Domain.Ldap.Factories.Filters;
using Calvanex.Auth.Domain.Ldap.Services.Authenticators;
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Services.Authenticators;

public abstract class BaseLdapAuthenticator : ILdapAuthenticator
{
    protected readonly ILdapAccessorFactory _ldapAccessorFactory;

    protected BaseLdapAuthenticator(
        ILdapAccessorFactory ldapAccessorFactory,
        
        ILdapLoginFilterFactory ldapLoginFilterFactory)
    {
        _ldapAccessorFactory = ldapAccessorFactory;

        _ldapLoginFilterFactory = ldapLoginFilterFactory;
    }

    public abstract Task<IReadOnlyDictionary<string, LdapClaim>> AuthenticateAsync(
        string login,
        string password,
        LdapAuthScheme scheme);

    protected async Task<LdapEntry> BaseAuthenticateAsync(
        LdapAccessor accessor,
        string login,
        string password,
        LdapAuthScheme scheme)
    {
        // The search runs over the accessor's current bind, which the accessor factory made with
        // the scheme's service login.
        LdapEntry userLdapEntry = await accessor.SearchFirstOrDefaultAsync(
            _ldapLoginFilterFactory.Make(scheme.LoginField, login, scheme));

        if (userLdapEntry == null)
        {
            // An unknown login and an empty password both raise the same exception type, so
            // callers handle them as one credentials failure.
            throw new UserInvalidCredentialsException($"Unknown login [{login}]");
        }

        // The password arrives encrypted. An empty result is rejected before binding, because an
        // LDAP simple bind with an empty password counts as an unauthenticated bind and can
        // succeed.
        string decryptedPassword = Security.DecryptPassword(password);

        if (string.IsNullOrEmpty(decryptedPassword))
        {
            throw new UserInvalidCredentialsException($"Empty password for login [{login}]");
        }

        // The user's DN and password are checked by binding through the same accessor. The entry
        // is returned only after this call completes.
        await accessor.BindAsync(userLdapEntry.Dn, decryptedPassword);

        return userLdapEntry;
    }

    private readonly ILdapLoginFilterFactory _ldapLoginFilterFactory;
}
