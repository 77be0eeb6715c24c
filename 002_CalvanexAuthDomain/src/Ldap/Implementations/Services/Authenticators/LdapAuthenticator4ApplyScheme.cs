/*
 * Checks that a scheme is usable before it is applied. It opens an unpooled connection, so a stale
 * pooled one cannot affect the check. It requires the base DN to hold at least one entry, and for
 * Administration scope it also verifies the given credentials. On success it returns an empty
 * claims dictionary.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Exceptions;
using Calvanex.Auth.Domain.Ldap.Factories;
using Calvanex.Auth.Domain.Ldap.Factories.Filters;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Services.Authenticators;

public class LdapAuthenticator4ApplyScheme : BaseLdapAuthenticator
{
    public LdapAuthenticator4ApplyScheme(
        ILdapAccessorFactory ldapAccessorFactory,
        
        ILdapLoginFilterFactory ldapLoginFilterFactory)
        : base(ldapAccessorFactory, ldapLoginFilterFactory)
    {
    }

    public override async Task<IReadOnlyDictionary<string, LdapClaim>> AuthenticateAsync(
        string login, 
        string password, 
        LdapAuthScheme scheme)
    {
        using LdapAccessor accessor = await _ldapAccessorFactory.MakeAsync(scheme, useConnectionPool: false);

        // An empty or missing base DN fails the check for every scope before any user lookup.
        if (!await accessor.DoesBaseDnContainAtLeastOneEntryAsync())
        {
            throw new BaseDnNotFoundOrDoesNotContainAnyEntriesException();
        }

        // For ExamOrPreparation only the service bind and base DN are checked, so login and
        // password are not used.
        if (scheme.Scope == CalvanexScope.Administration)
        {
            // if possible bind
            await BaseAuthenticateAsync(accessor, login, password, scheme);
        }

        // An empty dictionary means the check passed; failures are reported only through
        // exceptions.
        return new Dictionary<string, LdapClaim>();
    }
}
