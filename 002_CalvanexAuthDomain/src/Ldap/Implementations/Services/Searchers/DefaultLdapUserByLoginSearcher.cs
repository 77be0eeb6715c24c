/*
 * Looks up one directory entry for a login under a scheme the caller supplies and turns it into a
 * claims dictionary. Unlike the group searcher, it takes the scheme directly, bypasses the claims
 * cache and builds claims without groups.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Exceptions;
using Calvanex.Auth.Domain.Ldap.Factories;
using Calvanex.Auth.Domain.Ldap.Factories.Claims;
using Calvanex.Auth.Domain.Ldap.Factories.Filters;
using Calvanex.Auth.Domain.Ldap.Services.Searchers;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Services.Searchers
{
        public class DefaultLdapUserByLoginSearcher: ILdapUserByLoginSearcher
        {
                private readonly ILdapClaimsFactory _ldapClaimsFactory;
                private readonly ILdapAccessorFactory _ldapAccessorFactory;
                private readonly ILdapLoginFilterFactory _ldapLoginFilterFactory;

                public DefaultLdapUserByLoginSearcher(ILdapClaimsFactory ldapClaimsFactory, 
                        ILdapAccessorFactory ldapAccessorFactory, 
                        ILdapLoginFilterFactory ldapLoginFilterFactory)
                {
                        _ldapClaimsFactory = ldapClaimsFactory;
                        _ldapAccessorFactory = ldapAccessorFactory;
                        _ldapLoginFilterFactory = ldapLoginFilterFactory;
                }

                public async Task<IReadOnlyDictionary<string, LdapClaim>> SearchAsync(string login, LdapAuthScheme scheme)
                {
                        // The accessor lives until the method returns, so the claims are built
                        // from the entry before disposal.
                        using var accessor = await _ldapAccessorFactory.MakeAsync(scheme, true);
                        var entry = await accessor.SearchFirstOrDefaultAsync(_ldapLoginFilterFactory.Make(scheme.LoginField, login, scheme));

                        // A login with no matching entry raises UserInvalidCredentialsException,
                        // with the login in the message.
                        if (entry == null)
                        {
                                throw new UserInvalidCredentialsException("Unknown login [" + login + "]");
                        }
                        // The claims factory needs only the entry and does no further directory
                        // calls through the accessor.
                        return _ldapClaimsFactory.Make(entry);
                }
        }
}
