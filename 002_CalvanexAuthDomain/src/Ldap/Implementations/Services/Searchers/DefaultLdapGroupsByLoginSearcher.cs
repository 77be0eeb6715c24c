/*
 * Resolves a login's claims, including group membership, for a scope and node. It checks the
 * claims cache first and returns a hit without touching the directory. On a miss it loads the
 * applied scheme, opens an accessor, takes the first entry matching the login filter and builds
 * claims with groups from it. No code in this class writes to the cache, so hits only return what
 * other code stored with Set.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Exceptions;
using Calvanex.Auth.Domain.Ldap.Factories;
using Calvanex.Auth.Domain.Ldap.Factories.Claims;
using Calvanex.Auth.Domain.Ldap.Factories.Filters;
using Calvanex.Auth.Domain.Ldap.Repositories;
using Calvanex.Auth.Domain.Ldap.Services.Searchers;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Services.Searchers
{
        public class DefaultLdapGroupsByLoginSearcher: ILdapGroupsByLoginSearcher
        {
                private readonly ILdapAuthSchemeRepository _ldapAuthSchemeRepository;
                private readonly ILdapAccessorFactory _ldapAccessorFactory;
                private readonly ILdapLoginFilterFactory _ldapLoginFilterFactory;
                private readonly ILdapClaimsWithGroupsFactory _ldapClaimsWithGroupsFactory;
                private readonly ILdapClaimsCache _ldapClaimsCache;

                public DefaultLdapGroupsByLoginSearcher(ILdapAuthSchemeRepository ldapAuthSchemeRepository, 
                        ILdapAccessorFactory ldapAccessorFactory, 
                        ILdapLoginFilterFactory ldapLoginFilterFactory,
                        ILdapClaimsWithGroupsFactory ldapClaimsWithGroupsFactory, 
                        ILdapClaimsCache ldapClaimsCache)
                {
                        _ldapAuthSchemeRepository = ldapAuthSchemeRepository;
                        _ldapAccessorFactory = ldapAccessorFactory;
                        _ldapLoginFilterFactory = ldapLoginFilterFactory;
                        _ldapClaimsWithGroupsFactory = ldapClaimsWithGroupsFactory;
                        _ldapClaimsCache = ldapClaimsCache;
                }

                public async Task<IReadOnlyDictionary<string, LdapClaim>> SearchAsync(string login, CalvanexScope scope, Guid calvanexNodeId)
                {
                        var cachedClaims = _ldapClaimsCache.Fetch(login, scope, calvanexNodeId);
                        // A hit returns the stored dictionary instance itself, skipping both the
                        // scheme lookup and the directory.
                        if (cachedClaims != null)
                        {
                                return cachedClaims;
                        }

                        var scheme =  await _ldapAuthSchemeRepository.GetAsync(scope, calvanexNodeId);

                        // A missing scheme is reported as NotAnyAppliedLdapSchemeException
                        // carrying the scope and node id.
                        if (scheme == null)
                        {
                                throw new NotAnyAppliedLdapSchemeException(scope, calvanexNodeId);
                        }

                        // The accessor is disposed only when the method returns, after the claims
                        // factory, which also receives it, has finished its awaited work.
                        using var accessor = await _ldapAccessorFactory.MakeAsync(scheme, true);
                        var entry = await accessor.SearchFirstOrDefaultAsync(_ldapLoginFilterFactory.Make(scheme.LoginField, login, scheme));

                        // An unknown login is reported as UserInvalidCredentialsException, with
                        // the login in the message.
                        if (entry == null)
                        {
                                throw new UserInvalidCredentialsException("Unknown login [" + login + "]");                            
                        }

                        return await _ldapClaimsWithGroupsFactory.MakeAsync(login, entry, accessor, scheme);;
                }
        }
}
