/*
 * Applies an LDAP auth scheme only if it works. It loads the stored scheme for the same scope and
 * node, or starts a new one, and copies the incoming settings onto it. It then test-authenticates
 * with the given credentials and saves the scheme only when that succeeds.
 */
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Repositories;
using Calvanex.Auth.Domain.Ldap.Services;
using Calvanex.Auth.Domain.Ldap.Services.Authenticators;
using System;
using System.Threading.Tasks;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Services
{
        public class DefaultLdapAuthSchemeApplier: ILdapAuthSchemeApplier
        {
                private readonly ILdapAuthSchemeRepository _repository;
                private readonly ILdapAuthenticator _authenticator;

                public DefaultLdapAuthSchemeApplier(ILdapAuthSchemeRepository repository, ILdapAuthenticator authenticator)
                {
                        _repository = repository;
                        _authenticator = authenticator;
                }

                public async Task ApplyAsync(LdapAuthScheme scheme, string testAuthenticationLogin, string testAuthenticationPassword)
                {

                        var previouslyAppliedScheme = await _repository.GetAsync(scheme.Scope, scheme.CalvanexNodeId) ?? new LdapAuthScheme();
                        previouslyAppliedScheme.UpdateFrom(scheme);

                        // If authentication throws, the exception propagates and SaveAsync is
                        // never reached, so the repository keeps the previously saved scheme.
                        await _authenticator.AuthenticateAsync(testAuthenticationLogin, testAuthenticationPassword, previouslyAppliedScheme);

                        await _repository.SaveAsync(previouslyAppliedScheme);
                }
        }
}
