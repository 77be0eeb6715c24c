/*
 * Routes a login to an authenticator by scope. It loads the LDAP scheme applied to the given scope
 * and node from the repository, then passes login, password and scheme to the authenticator for
 * that scope. An unsupported scope raises UnknownScopeException. A missing scheme raises
 * NotAnyAppliedLdapSchemeException.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Exceptions;
using Calvanex.Auth.Domain.Ldap.Repositories;
using Calvanex.Auth.Domain.Ldap.Services.Authenticators;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Services.Authenticators;

public class DefaultScopeAuthenticator : IScopeAuthenticator
{
    /// <summary>
    /// Both authenticators have the same interface type, so only parameter order tells them apart:
    /// the first serves ExamOrPreparation and the second serves Administration. Swapping the
    /// registrations would swap behaviour without any error.
    /// </summary>
    public DefaultScopeAuthenticator(
        ILdapAuthenticator examOrPrepareScopeAuthenticator,
        ILdapAuthenticator administrationScopeAuthenticator,
        ILdapAuthSchemeRepository ldapAuthSchemeRepository)
    {
        _examOrPrepareScopeAuthenticator = examOrPrepareScopeAuthenticator;
        _administrationScopeAuthenticator = administrationScopeAuthenticator;

        _ldapAuthSchemeRepository = ldapAuthSchemeRepository;
    }

    public async Task<IReadOnlyDictionary<string, LdapClaim>> AuthenticateAsync(
        string login,
        string password,
        CalvanexScope scope, 
        Guid nodeId)
    {
        // The scheme is fetched inside the matching arm, so an unknown scope throws without
        // touching the repository.
        return scope switch
        {
            CalvanexScope.Administration => await _administrationScopeAuthenticator.AuthenticateAsync(login, password, await FetchLdapAuthScheme(scope, nodeId)),
            CalvanexScope.ExamOrPreparation => await _examOrPrepareScopeAuthenticator.AuthenticateAsync(login, password, await FetchLdapAuthScheme(scope, nodeId)),
            _ => throw new UnknownScopeException(scope)
        };
    }

    /// <summary>
    /// A null result from the repository becomes an exception, so authenticators never receive a
    /// null scheme.
    /// </summary>
    private async Task<LdapAuthScheme> FetchLdapAuthScheme(CalvanexScope scope, Guid nodeId)
    {
        var ldapAuthScheme = await _ldapAuthSchemeRepository.GetAsync(scope, nodeId);
        if (ldapAuthScheme is null)
        {
            throw new NotAnyAppliedLdapSchemeException(scope, nodeId);
        }

        return ldapAuthScheme;
    }

    private readonly ILdapAuthenticator _examOrPrepareScopeAuthenticator;
    private readonly ILdapAuthenticator _administrationScopeAuthenticator;

    private readonly ILdapAuthSchemeRepository _ldapAuthSchemeRepository;
}
