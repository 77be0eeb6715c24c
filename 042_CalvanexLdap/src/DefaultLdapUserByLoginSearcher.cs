/*
 * Looks up one employee by login. It loads the auth scheme by id and posts a search request
 * carrying the login and that scheme to the LDAP search endpoint. The returned claims are then
 * mapped into an Employee by a mapper built for the same scheme.
 */
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Core;
using Calvanex.Core.Web;
using Calvanex.Domain.Catalogue.Ldap;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Ldap.Auth;
using Calvanex.Ldap.Web;
using System;

namespace Calvanex.Ldap
{
    public class DefaultLdapUserByLoginSearcher : ILdapUserByLoginSearcher
    {
        private readonly ILdapAuthSchemeRepository _authSchemesRepository;

        public DefaultLdapUserByLoginSearcher(ILdapAuthSchemeRepository authSchemesRepository)
        {
            _authSchemesRepository = authSchemesRepository;
        }


        public Employee Search(int authSchemeId, string login)
        {
            var scheme = _authSchemesRepository.GetById(authSchemeId);
            // An unknown scheme id throws, while every later failure returns null instead.
            if (scheme == null)
            {
                throw new Exception();
            }

            var request = new SearchLdapUserByLoginRequest
            {
                Login = login,
                Scheme = new LdapAuthSchemeRequest(scheme, CalvanexScope.WebModule)
            };
            var response = CalvanexHttpRequest.PostJson<SearchLdapUserByLoginRequest, SearchLdapUserByLoginResponse>(CalvanexPaths.CalvanexSearchLdapUserByLoginUri, request);
            // A missing response, an error code, or an empty claim set all yield null, so callers
            // cannot tell these cases apart.
            if (response == null)
            {
                return null;
            }

            if (response.Error != LdapSearchResponseError.NoError)
            {
                return null;
            }

            if (response.Claims == null || response.Claims.Count == 0)
            {
                return null;
            }

            // The mapper is created from the loaded scheme, so the claims are read with that
            // scheme's settings.
            return new LdapEmployeeConverter().EmployeeMapper.CreateLdapEntryMapper(scheme).Map(response.Claims);
        }
    }
}
