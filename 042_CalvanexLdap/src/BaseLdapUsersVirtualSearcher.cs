/*
 * Searches an authentication service over HTTP for the LDAP users of an auth scheme and maps each
 * returned claim set to TEntity. Subclasses choose only the claims mapper and whether identity is
 * requested. Page overloads send one request for the given skip/take and return that page. Batch
 * overloads route through the private Search, which keeps requesting pages of batchSize until
 * every user is collected. Each call tags its logs with a fresh GUID, and an invalid response
 * comes back as an empty result with a localized Error instead of an exception.
 */
using Calvanex.Auth.Domain.Ldap.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Calvanex.Core.Web;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Core;
using Calvanex.I18N.Ldap;
using Calvanex.Ldap.Auth;
using Calvanex.Ldap.EntryMapping;
using Calvanex.Ldap.Web;
using JALNOTIX.Core.Extensions;
using JALNOTIX.Core.Logging;


namespace Calvanex.Ldap
{
    public abstract class BaseLdapUsersVirtualSearcher<TEntity> : ILdapUsersVirtualSearcher<TEntity> 
        where TEntity : class, new()
    {
        /// <summary>
        /// Because this static field sits in a generic class, each closed TEntity type gets its own
        /// field, but all of them use the same "ldap-search" logger name.
        /// </summary>
        private static readonly ILog _log = Log.CreateLogger("ldap-search");

        /// <summary>
        /// Prefix for every error log line; the operation GUID follows it in brackets.
        /// </summary>
        private const string Error = "Unexpected error occurred while searching";

        /// <summary>
        /// Called after a valid response to build the entry mapper for the scheme, so it decides
        /// which TEntity each claim set becomes.
        /// </summary>
        protected abstract ClaimsMapper<TEntity> FetchClaimsMapper();

        /// <summary>
        /// Copied into the request's TakeIdentity by every overload except the seed/adFilter page
        /// overload, which always sends false.
        /// </summary>
        protected abstract bool TakeIdentity();

        /// <summary>
        /// Single-page search that sends one request and no follow-ups. Filter lookup runs inside
        /// the try, so an unknown filter key or an HTTP exception is logged and returns an empty
        /// result with LdapSchemeSearchingError. An invalid response returns
        /// LdapSchemeSettingsError instead.
        /// </summary>
        public LdapUsersVirtualSearchResult<TEntity> Search(LdapAuthScheme scheme, string schemeFilterKey, string login, string name
            , bool hideIncorrect, int skip, int take, string sortField, bool sortAsc, string seed)
        {
            // One GUID per call links the request log, the response log written by IsValid and any
            // error line.
            var operationIdentity = Guid.NewGuid();

            try
            {
                var request = new VirtualSearchLdapUsersRequest
                {
                    Filter = FetchFilter(schemeFilterKey, scheme),
                    Login = login,
                    Name = name,
                    Seed = seed,
                    Scheme = new LdapAuthSchemeRequest(scheme, default(CalvanexScope)),
                    Skip = skip,
                    Take = take,
                    SortField = sortField,
                    SortAsc = sortAsc,
                    TakeIdentity = TakeIdentity(),
                    HideIncorrect = hideIncorrect
                };

                // Logged before the post, so the parameters are recorded even when the call
                // throws.
                LogDiagnosticInfo(request, scheme, operationIdentity);

                var response = CalvanexHttpRequest.PostJson<VirtualSearchLdapUsersRequest, VirtualSearchLdapUsersResponse>
                        (CalvanexPaths.CalvanexVirtualSearchLdapUsersUri, request);

                if (!IsValid(response, operationIdentity))
                {
                    return MakeEmptyLdapUsersVirtualSearchResult(Messages.LdapSchemeSettingsError);
                }

                // Built only after validation, because Map is applied to UsersClaims, which
                // IsValid has confirmed is non-null.
                var converter = FetchClaimsMapper().CreateLdapEntryMapper(scheme);

                // TotalCount and Seed come from the service response, so TotalCount can exceed the
                // number of users in this page.
                return new LdapUsersVirtualSearchResult<TEntity>
                {
                    Users = response.SearchResult.UsersClaims.Select(converter.Map).ToList(),
                    TotalCount = response.SearchResult.TotalCount,
                    Seed = response.SearchResult.Seed
                };
            }
            catch (Exception e)
            {
                _log.Error($"{Error} [{operationIdentity}]: {e}");
                return MakeEmptyLdapUsersVirtualSearchResult(Messages.LdapSchemeSearchingError);
            }
        }

        public LdapUsersVirtualSearchResult<TEntity> Search(LdapAuthScheme scheme, string schemeFilterKey, int skip, int take, string sortField
            , bool sortAsc, string seed)
        {
            // Same as the full overload with no login or name and hideIncorrect false.
            return Search(scheme, schemeFilterKey, null, null, false, skip, take, sortField, sortAsc, seed);
        }

        /// <summary>
        /// Batch fetch of the users with the given ids, sorted by FullName ascending. Ids are sent
        /// as Guid.ToString text. FetchFilter and ids.Select run before the private Search's try,
        /// so an unknown filter key or null ids throws to the caller.
        /// </summary>
        public LdapUsersVirtualSearchResult<TEntity> Search(LdapAuthScheme scheme, string schemeFilterKey, ICollection<Guid> ids, int batchSize)
        {
            return Search(new VirtualSearchLdapUsersRequest
            {
                Filter = FetchFilter(schemeFilterKey, scheme),
                Scheme = new LdapAuthSchemeRequest(scheme, default(CalvanexScope)),
                Ids = ids.Select(e => e.ToString()).ToList(),
                TakeIdentity = TakeIdentity(),
                SortField = "FullName",
                SortAsc = true,
                Skip = 0,
                Take = batchSize
            }, scheme);
        }

        /// <summary>
        /// Batch fetch of every user under the scheme filter, optionally hiding incorrect entries,
        /// in pages of batchSize.
        /// </summary>
        public LdapUsersVirtualSearchResult<TEntity> Search(LdapAuthScheme scheme, string schemeFilterKey, bool hideIncorrect, int batchSize)
        {
            return Search(
                new VirtualSearchLdapUsersRequest
                {
                    Filter = FetchFilter(schemeFilterKey, scheme),
                    Scheme = new LdapAuthSchemeRequest(scheme, default(CalvanexScope)),
                    TakeIdentity = TakeIdentity(),
                    HideIncorrect = hideIncorrect,
                    SortField = "FullName",
                    SortAsc = true,
                    Skip = 0,
                    Take = batchSize
                }, scheme);
        }

        /// <summary>
        /// Batch fetch narrowed by login and name. As with the other batch overloads, an unknown
        /// filter key throws before any request is sent.
        /// </summary>
        public LdapUsersVirtualSearchResult<TEntity> Search(LdapAuthScheme scheme, string schemeFilterKey, string login, string name, bool hideIncorrect, int batchSize)
        {
            return Search(
                new VirtualSearchLdapUsersRequest
                {
                    Filter = FetchFilter(schemeFilterKey, scheme),
                    Login = login,
                    Name = name,
                    Scheme = new LdapAuthSchemeRequest(scheme, default(CalvanexScope)),
                    TakeIdentity = TakeIdentity(),
                    SortField = "FullName",
                    SortAsc = true,
                    HideIncorrect = hideIncorrect,
                    Skip = 0,
                    Take = batchSize
                }, scheme);
        }

        /// <summary>
        /// No filter key is looked up here, so the request goes out without a Filter value set.
        /// </summary>
        public LdapUsersVirtualSearchResult<TEntity> Search(LdapAuthScheme scheme, ICollection<Guid> ids, int batchSize)
        {
            return Search(new VirtualSearchLdapUsersRequest
            {
                Scheme = new LdapAuthSchemeRequest(scheme, default(CalvanexScope)),
                Ids = ids.Select(e => e.ToString()).ToList(),
                TakeIdentity = TakeIdentity(),
                SortField = "FullName",
                SortAsc = true,
                Skip = 0,
                Take = batchSize
            }, scheme);
        }

        public LdapUsersVirtualSearchResult<TEntity> Search(LdapAuthScheme scheme, bool hideIncorrect, int batchSize)
        {
            return Search(new VirtualSearchLdapUsersRequest
            {
                Scheme = new LdapAuthSchemeRequest(scheme, default(CalvanexScope)),
                TakeIdentity = TakeIdentity(),
                SortField = "FullName",
                HideIncorrect = hideIncorrect,
                SortAsc = true,
                Skip = 0,
                Take = batchSize
            }, scheme);
        }

        /// <summary>
        /// Collects all matching users by sending the request repeatedly, advancing Skip, and
        /// mapping every page with one converter. Unlike the page overload, logging happens before
        /// the try.
        /// </summary>
        private LdapUsersVirtualSearchResult<TEntity> Search(VirtualSearchLdapUsersRequest request, LdapAuthScheme scheme)
        {
            var operationIdentity = Guid.NewGuid();
            LogDiagnosticInfo(request, scheme, operationIdentity);

            try
            {
                // Users starts as a LinkedList so that pages can be appended one by one through
                // ICollection.Add.
                var result = new LdapUsersVirtualSearchResult<TEntity>
                {
                    Users = new LinkedList<TEntity>()
                };

                var response = CalvanexHttpRequest.PostJson<VirtualSearchLdapUsersRequest, VirtualSearchLdapUsersResponse>
                              (CalvanexPaths.CalvanexVirtualSearchLdapUsersUri, request);

                if (!IsValid(response, operationIdentity))
                {
                    return MakeEmptyLdapUsersVirtualSearchResult(Messages.LdapSchemeSettingsError);
                }

                // Follow-up page requests carry the seed that the service returned for the first
                // page.
                request.Seed = response.SearchResult.Seed;

                result.Seed = response.SearchResult.Seed;
                result.TotalCount = response.SearchResult.TotalCount;

                // A zero total returns at once with an empty list, without building a mapper.
                if (result.TotalCount == 0)
                {
                    return result;
                }

                var converter = FetchClaimsMapper().CreateLdapEntryMapper(scheme);

                foreach (var usersClaim in response.SearchResult.UsersClaims.Select(converter.Map))
                {
                    result.Users.Add(usersClaim);
                }

                // The loop continues while users are still missing and the last page was full.
                // Example: TotalCount 250 and Take 100 give pages of 100 at Skip 0, 100 at Skip
                // 100 and 50 at Skip 200, then the loop stops at 250. A short page ends the loop
                // even if TotalCount was not reached.
                while (result.Users.Count < result.TotalCount && response.SearchResult.UsersClaims.Count >= request.Take)
                {
                    // Skip equals the number already collected, so each request starts right after
                    // the last user received.
                    request.Skip = result.Users.Count;

                    response = CalvanexHttpRequest.PostJson<VirtualSearchLdapUsersRequest, VirtualSearchLdapUsersResponse>
                                  (CalvanexPaths.CalvanexVirtualSearchLdapUsersUri, request);
                    // A bad response on any later page discards the users collected so far and
                    // returns an empty result with the settings error.
                    if (!IsValid(response, operationIdentity))
                    {
                        return MakeEmptyLdapUsersVirtualSearchResult(Messages.LdapSchemeSettingsError);
                    }
                    foreach (var usersClaim in response.SearchResult.UsersClaims.Select(converter.Map))
                    {
                        result.Users.Add(usersClaim);
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                _log.Error($"{Error} [{operationIdentity}]: {e}");
                return MakeEmptyLdapUsersVirtualSearchResult(Messages.LdapSchemeSearchingError);
            }
        }

        /// <summary>
        /// A null or whitespace key means no filter and yields an empty string. Otherwise the first
        /// scheme filter whose Key equals the key exactly (case-sensitive) is used. A missing key
        /// throws with the localized LdapFilterNotFound message, and a matching entry with a null
        /// Value yields an empty string.
        /// </summary>
        private static string FetchFilter(string schemeFilterKey, LdapAuthScheme scheme)
        {
            if (string.IsNullOrWhiteSpace(schemeFilterKey)) return string.Empty;
            
            var entry = scheme.GetFilters().FirstOrDefault(f => f.Key == schemeFilterKey);

            if (entry == null)
            {
                throw new Exception(string.Format(Messages.LdapFilterNotFound, schemeFilterKey));
            }

            return entry.Value ?? string.Empty;
        }

        /// <summary>
        /// Checks, in order, for a null response (logged as the service being unavailable), a
        /// non-zero Error, a null SearchResult and null UsersClaims. The first failure is logged
        /// and returns false. On success it logs the page count, total and seed at Info level.
        /// Callers rely on a true result before dereferencing SearchResult.UsersClaims.
        /// </summary>
        private static bool IsValid(VirtualSearchLdapUsersResponse response, Guid operationIdentity)
        {
            if (response == null)
            {
                _log.Error($"{Error} [{operationIdentity}]: authentication service is unavailable.");
                return false;
            }

            if (response.Error != 0)
            {
                _log.Error($"{Error} [{operationIdentity}]: {response.Error}], {response.Message}.");
                return false;
            }

            if (response.SearchResult == null)
            {
                _log.Error($"{Error} [{operationIdentity}]: authentication service returned an invalid result, response.SearchResult is null.");
                return false;
            }

            if (response.SearchResult.UsersClaims == null)
            {
                _log.Error($"{Error} [{operationIdentity}]: authentication service returned an invalid result, response.SearchResult.UsersClaims required.");
                return false;
            }

            var responseMessage = $"Ldap search response [{operationIdentity}]: "
                                  + $"users claims count=[{response.SearchResult.UsersClaims.Count}], "
                                  + $"total count=[{response.SearchResult.TotalCount}], "
                                  + $"seed=[{response.SearchResult.Seed}]";

            _log.Info(responseMessage);

            return true;
        }

        /// <summary>
        /// Only Error and an empty Users list are set, so TotalCount stays 0 and Seed stays null.
        /// </summary>
        private static LdapUsersVirtualSearchResult<TEntity> MakeEmptyLdapUsersVirtualSearchResult(string error)
        {
            return new LdapUsersVirtualSearchResult<TEntity>
            {
                Users = new List<TEntity>(),
                Error = error
            };
        }

        /// <summary>
        /// Logs every request field at Info level together with the scheme id, server, port and
        /// base DN.
        /// </summary>
        private static void LogDiagnosticInfo(VirtualSearchLdapUsersRequest request, LdapAuthScheme scheme, Guid operationIdentity)
        {
            var requestMessage = $"Ldap search by [{operationIdentity}]: "
                                 + $"auth scheme=[{scheme.Id}], "
                                 + $"server=[{scheme.ServerName}], "
                                 + $"port=[{scheme.ServerPort}], "
                                 + $"baseDn=[{scheme.BaseDN}], filter=[{request.Filter}], name=[{request.Name}], login=[{request.Login}], seed=[{request.Seed}], "
                                 + $"skip=[{request.Skip}], "
                                 + $"take=[{request.Take}], "
                                 + $"sort field=[{request.SortField}], "
                                 + $"sort asc=[{request.SortAsc}], "
                                 + $"take identity=[{request.TakeIdentity}], "
                                 + $"hide incorrect=[{request.HideIncorrect}]";

            _log.Info(requestMessage);
        }
        /// <summary>
        /// Page overload with fixed FullName ascending sort, no login or name, and TakeIdentity
        /// false whatever the subclass returns. There is no try/catch, so an unknown filter key or
        /// an HTTP exception reaches the caller, while an invalid response still gives an empty
        /// result with the settings error.
        /// </summary>
        public LdapUsersVirtualSearchResult<TEntity> Search(LdapAuthScheme scheme, string seed, string adFilter, bool hideIncorrect, int skip, int take)
        {
            var operationIdentity = Guid.NewGuid();

            var request = new VirtualSearchLdapUsersRequest
            {
                Filter = FetchFilter(adFilter, scheme),
                Name = null,
                Login = null,
                Seed = seed,
                Skip = skip,
                Take = take,
                SortField = "FullName",
                SortAsc = true,
                TakeIdentity = false,
                HideIncorrect = hideIncorrect,
                Scheme = new LdapAuthSchemeRequest(scheme, default(CalvanexScope))
            };

            LogDiagnosticInfo(request, scheme, operationIdentity);

            var response = CalvanexHttpRequest.PostJson<VirtualSearchLdapUsersRequest, VirtualSearchLdapUsersResponse>
                            (CalvanexPaths.CalvanexVirtualSearchLdapUsersUri, request);

            if (!IsValid(response, operationIdentity))
            {
                return MakeEmptyLdapUsersVirtualSearchResult(Messages.LdapSchemeSettingsError);
            }

            var result = new LdapUsersVirtualSearchResult<TEntity>
            {
                Users = new List<TEntity>()
            };

            var converter = FetchClaimsMapper().CreateLdapEntryMapper(scheme);

            foreach (var usersClaim in response.SearchResult.UsersClaims.Select(converter.Map))
            {
                result.Users.Add(usersClaim);
            }

            // The seed returned here is the caller's argument, not the one in the response.
            result.Seed = seed;
            result.TotalCount = response.SearchResult.TotalCount;

            return result;
        }
    }
}
