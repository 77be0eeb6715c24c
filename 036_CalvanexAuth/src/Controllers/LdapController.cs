/*
 * Exposes HTTP POST endpoints under api/[controller] that check a JSON body, hand it to one
 * injected LDAP service and turn every outcome into a 200 OK response. Each action runs its work
 * inside one try/catch. Bad input is thrown as an exception, so the same catch logs it and reports
 * it through FetchErrorCodeBy as a numeric ErrorCode together with the exception message. The
 * scheme endpoints and Authenticate also return a Success flag. The groups and user-search
 * endpoints return only their data or ErrorCode/ErrorDetails, so callers must detect failure by
 * the presence of ErrorCode.
 */
using Microsoft.AspNetCore.Mvc;
using Calvanex.Auth.Domain.Extensions;
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Exceptions;
using Calvanex.Auth.Domain.Ldap.Repositories;
using Calvanex.Auth.Domain.Ldap.Services;
using Calvanex.Auth.Domain.Ldap.Services.Authenticators;
using Calvanex.Auth.Domain.Ldap.Services.Searchers;
using Calvanex.Auth.Models;
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace Calvanex.Auth.Controllers
{
    [ApiController]
    [AllowOnlyLocalRequests]
    [Route("api/[controller]")]
    public class LdapController : ControllerBase
    {
        /// <summary>
        /// Each service field is used by exactly one action: applier by Apply, repository by
        /// Remove, authenticator by Authenticate, and each searcher by its matching search action.
        /// </summary>
        private readonly ILdapAuthSchemeApplier _ldapAuthSchemeApplier;
        private readonly ILdapAuthSchemeRepository _ldapAuthSchemeRepository;
        private readonly IScopeAuthenticator _scopeAuthenticator;
        private readonly ILdapGroupsByLoginSearcher _groupsByLoginSearcher;
        private readonly ILdapUsersVirtualSearcher _ldapUsersVirtualSearcher;
        private readonly ILdapUserByLoginSearcher _ldapUserByLoginSearcher;
        private readonly ILogger _log;

        public LdapController(
            ILdapAuthSchemeApplier ldapAuthSchemeApplier,
            ILdapAuthSchemeRepository ldapAuthSchemeRepository,
            IScopeAuthenticator scopeAuthenticator,
            ILdapGroupsByLoginSearcher groupsByLoginSearcher,
            ILdapUsersVirtualSearcher ldapUsersVirtualSearcher,
            ILdapUserByLoginSearcher ldapUserByLoginSearcher,
            ILogger log)
        {
            _ldapAuthSchemeApplier = ldapAuthSchemeApplier;
            _ldapAuthSchemeRepository = ldapAuthSchemeRepository;
            _scopeAuthenticator = scopeAuthenticator;
            _groupsByLoginSearcher = groupsByLoginSearcher;
            _ldapUsersVirtualSearcher = ldapUsersVirtualSearcher;
            _ldapUserByLoginSearcher = ldapUserByLoginSearcher;
            _log = log;
        }

        [HttpPost]
        [Route("schemes/apply")]
        public async Task<IActionResult> Apply([FromBody] ApplyLdapAuthSchemeModel model)
        {
            // Apply does no validation of its own, so whatever the applier throws is what gets
            // reported.
            try
            {
                await _ldapAuthSchemeApplier
                    .ApplyAsync(model.Scheme, model.TestAuthenticationLogin, model.TestAuthenticationPassword);
            }
            catch (Exception ex)
            {
                // The exception is logged first, because the response below keeps only its message
                // and mapped code.
                _log.LogError(ex);

                // Failures still return 200 OK, so the HTTP status never signals an error. For
                // example, an unknown scope yields Success false with ErrorCode 2.
                return Ok(new
                {
                    Success = false,
                    ErrorCode = FetchErrorCodeBy(ex),
                    ErrorDetails = ex.Message
                });
            }

            return Ok(new
            {
                Success = true
            });
        }

        [HttpPost]
        [Route("schemes/remove")]
        public async Task<IActionResult> Remove([FromBody] RemoveLdapAuthSchemeModel model)
        {
            try
            {
                // This check runs before parsing so that a blank scope reports ErrorCode 1 instead
                // of 2. For example, "  " is caught here, while "Foo" falls through to the
                // UnknownScopeException.
                if (string.IsNullOrWhiteSpace(model.Scope))
                {
                    throw new InvalidRequestDataException("Param [scope] is required");
                }

                // Enum.TryParse here is case-sensitive and also accepts a numeric string such as
                // "0", even one not defined in CalvanexScope.
                if (!Enum.TryParse(model.Scope, out CalvanexScope scope))
                {
                    throw new UnknownScopeException(model.Scope);
                }

                // CalvanexNodeId is passed through as received, with no check here.
                await _ldapAuthSchemeRepository.RemoveAsync(scope, model.CalvanexNodeId);
            }
            catch (Exception ex)
            {
                _log.LogError(ex);

                return Ok(new
                {
                    Success = false,
                    ErrorCode = FetchErrorCodeBy(ex),
                    ErrorDetails = ex.Message
                });
            }

            return Ok(new
            {
                Success = true
            });
        }

        [HttpPost]
        [Route("authenticate")]
        public async Task<IActionResult> Authenticate([FromBody] LdapUserCredentials credentials)
        {
            try
            {
                // ArgumentNullException has no case in FetchErrorCodeBy, so a missing body is
                // reported as ErrorCode -1.
                if (credentials == null)
                {
                    throw new ArgumentNullException(nameof(credentials));
                }

                // Login, password and scope are checked in that order, so only the first missing
                // field is named in ErrorDetails.
                if (string.IsNullOrWhiteSpace(credentials.Login))
                {
                    throw new InvalidRequestDataException("Param [login] is required");
                }

                if (string.IsNullOrWhiteSpace(credentials.Password))
                {
                    throw new InvalidRequestDataException("Param [password] is required");
                }

                if (string.IsNullOrWhiteSpace(credentials.Scope))
                {
                    throw new InvalidRequestDataException("Param [scope] is required");
                }

                if (!Enum.TryParse(credentials.Scope, out CalvanexScope scope))
                {
                    throw new UnknownScopeException(credentials.Scope);
                }

                // The claims from the authenticator are returned unchanged alongside Success true.
                var claims = await _scopeAuthenticator
                    .AuthenticateAsync(credentials.Login, credentials.Password, scope, credentials.CalvanexNodeId);

                return Ok(new
                {
                    Success = true,
                    Claims = claims
                });
            }
            catch (Exception ex)
            {
                _log.LogError(ex);

                return Ok(new
                {
                    Success = false,
                    ErrorCode = FetchErrorCodeBy(ex),
                    ErrorDetails = ex.Message
                });
            }
        }

        [HttpPost]
        [Route("groups")]
        public async Task<IActionResult> FetchGroups([FromBody] FetchGroupsModel model)
        {
            try
            {
                if (model == null)
                {
                    throw new ArgumentNullException(nameof(model));
                }

                if (string.IsNullOrWhiteSpace(model.Login))
                {
                    throw new InvalidRequestDataException("Param [login] is required");
                }

                if (string.IsNullOrWhiteSpace(model.Scope))
                {
                    throw new InvalidRequestDataException("Param [scope] is required");
                }

                if (!Enum.TryParse(model.Scope, out CalvanexScope scope))
                {
                    throw new UnknownScopeException(model.Scope);
                }

                var claims = await _groupsByLoginSearcher.SearchAsync(model.Login, scope, model.CalvanexNodeId);

                // Unlike Authenticate, this success response has no Success field, only Claims.
                return Ok(new
                {
                    Claims = claims
                });
            }
            catch (Exception ex)
            {
                _log.LogError(ex);

                return Ok(new
                {
                    ErrorCode = FetchErrorCodeBy(ex),
                    ErrorDetails = ex.Message
                });
            }
        }

        [HttpPost]
        [Route("users/search/virtual")]
        public async Task<IActionResult> VirtualSearchUsers([FromBody] LdapUsersVirtualSearchRequest request)
        {
            try
            {
                if (request == null)
                {
                    throw new ArgumentNullException(nameof(request));
                }

                if (request.Scheme == null)
                {
                    throw new InvalidRequestDataException("Param [scheme] is required");
                }

                // FullNameField alone is enough, and otherwise SurnameField and NameField are both
                // needed. For example, an empty FullNameField with SurnameField "sn" and an empty
                // NameField throws, while a non-blank FullNameField passes whatever the other two
                // hold.
                if (string.IsNullOrWhiteSpace(request.Scheme.FullNameField) &&
                    (string.IsNullOrWhiteSpace(request.Scheme.SurnameField) ||
                     string.IsNullOrWhiteSpace(request.Scheme.NameField)))
                {
                    throw new InvalidRequestDataException(
                        "Param [FullNameField] is required. Alternative required params are: [SurnameField] and [NameField]");
                }

                // The whole request, including its scheme, goes to the searcher, so no scope
                // parsing happens on this path.
                var searchResult = await _ldapUsersVirtualSearcher.SearchAsync(request);

                return Ok(new
                {
                    Result = searchResult
                });
            }
            catch (Exception ex)
            {
                _log.LogError(ex);

                return Ok(new
                {
                    ErrorCode = FetchErrorCodeBy(ex),
                    ErrorDetails = ex.Message
                });
            }
        }

        [HttpPost]
        [Route("users/search/login")]
        public async Task<IActionResult> SearchUserByLogin([FromBody] SearchUserByLoginModel model)
        {
            try
            {
                if (model == null)
                {
                    throw new ArgumentNullException(nameof(model));
                }

                if (string.IsNullOrWhiteSpace(model.Login))
                {
                    throw new InvalidRequestDataException("Param [login] is required");
                }

                if (model.Scheme == null)
                {
                    throw new InvalidRequestDataException("Param [scheme] is required");
                }

                // This search takes an explicit scheme from the body rather than a scope and node
                // id like FetchGroups.
                var claims = await _ldapUserByLoginSearcher.SearchAsync(model.Login, model.Scheme);

                return Ok(new
                {
                    Claims = claims
                });
            }
            catch (Exception ex)
            {
                _log.LogError(ex);

                return Ok(new
                {
                    ErrorCode = FetchErrorCodeBy(ex),
                    ErrorDetails = ex.Message
                });
            }
        }

        /// <summary>
        /// The switch tests type patterns from top to bottom and returns the first match. Codes 1
        /// to 7 cover the listed domain exceptions, and any other exception, including
        /// ArgumentNullException and NullReferenceException, maps to -1.
        /// </summary>
        private static int FetchErrorCodeBy(Exception ex)
        {
            switch (ex)
            {
                case InvalidRequestDataException _: return 1;
                case UnknownScopeException _: return 2;
                case HostUnavailableException _: return 3;
                case AuthSchemeInvalidCredentialsException _: return 4;
                case UserInvalidCredentialsException _: return 5;
                case NotAnyAppliedLdapSchemeException _: return 6;
                case BaseDnNotFoundOrDoesNotContainAnyEntriesException _: return 7;
                default: return -1;
            }
        }
    }
}
