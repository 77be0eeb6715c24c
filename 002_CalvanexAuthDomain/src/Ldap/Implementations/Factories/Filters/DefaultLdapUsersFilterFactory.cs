/*
 * Builds the user search filter for a virtual search request and reports whether the caller must
 * still filter the results by id. With up to MaxUsersCountByIdFilter ids, the filter is an OR of
 * id matches. With no ids, or more than that limit, it is an AND of the provider's user condition,
 * a login substring match and optional group and name criteria. needToManualIdsFilter is true only
 * in the over-limit case.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Factories;
using Calvanex.Auth.Domain.Ldap.Factories.Filters;
using Calvanex.Auth.Domain.Ldap.Services.Searchers;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Factories.Filters
{
    /// <inheritdoc cref="ILdapUsersFilterFactory" />
    public class DefaultLdapUsersFilterFactory : ILdapUsersFilterFactory
    {
        private readonly ILdapMemberOfFilterFactory _ldapMemberOfFilterFactory;
        private readonly IAuthConfiguration _configuration;

        /// <summary>
        /// </summary>
        /// <param name="ldapMemberOfFilterFactory"></param>
        /// <param name="configuration"></param>
        public DefaultLdapUsersFilterFactory(ILdapMemberOfFilterFactory ldapMemberOfFilterFactory, IAuthConfiguration configuration)
        {
            _ldapMemberOfFilterFactory = ldapMemberOfFilterFactory;
            _configuration = configuration;
        }

        /// <inheritdoc />
        public (string filter, bool needToManualIdsFilter) Make(LdapUsersVirtualSearchRequest request)
        {
            // Without ids, the search uses the text criteria and needToManualIdsFilter is false.
            if (request.Ids == null || request.Ids.Count == 0)
            {
                return (MakeBy(request.Filter, request.Login, request.Name, request.Scheme), false);
            }
            
            // When there are more ids than MaxUsersCountByIdFilter, the ids are left out of the
            // filter. The text criteria are used instead, and needToManualIdsFilter is true.
            if (request.Ids.Count > _configuration.MaxUsersCountByIdFilter)
            {
                return (MakeBy(request.Filter, request.Login, request.Name, request.Scheme), true);
            }
            
            // With a limit of 100, 5 ids give an id filter, while 101 ids give the text filter and
            // true.
            return (MakeBy(request.Ids, request.Scheme), false);
        }

        private string MakeBy(string filter, string login, string name, LdapAuthScheme scheme)
        {
            var strFilter = new StringBuilder();
            strFilter.Append("(&");
            strFilter.Append(scheme.IsFreeIPA() ? _configuration.FreeIPAUserQueryFilterCondition : _configuration.ADUserQueryFilterCondition);
            // A blank login becomes "(login=*)", which matches any value. Otherwise the escaped
            // login is matched as a substring, so "ivan" gives "(uid=*ivan*)".
            strFilter.Append($"({scheme.LoginField}={(string.IsNullOrWhiteSpace(login) ? "*" : "*" + EscapeFilterValue(login) + "*")})");

            if (!string.IsNullOrWhiteSpace(filter))
            {
                // The group filter text goes unescaped to the member-of factory, which hex-escapes
                // it itself.
                strFilter.Append(_ldapMemberOfFilterFactory.Make(filter));
            }

            // When FullNameField is set, the whole name is one substring match on it. The next
            // block runs only when FullNameField is blank, so at most one of the two applies.
            if (!string.IsNullOrWhiteSpace(name) && !string.IsNullOrWhiteSpace(scheme.FullNameField))
            {
                strFilter.Append($"({scheme.FullNameField}=*{EscapeFilterValue(name)}*)");
            }

            // Each space-separated word may match the surname, name or given name, so "Ivan
            // Petrov" gives an OR of six terms, or four without GivenNameField. If SurnameField or
            // NameField is blank, the name criterion is dropped entirely.
            if (string.IsNullOrWhiteSpace(scheme.FullNameField) 
                && !string.IsNullOrWhiteSpace(name)
                && !string.IsNullOrWhiteSpace(scheme.SurnameField)
                && !string.IsNullOrWhiteSpace(scheme.NameField))
            {
                strFilter.Append("(|");
                foreach (var part in name.Split(new [] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    var escapedPart = EscapeFilterValue(part);
                    strFilter.Append($"({scheme.SurnameField}=*{escapedPart}*)");
                    strFilter.Append($"({scheme.NameField}=*{escapedPart}*)");
                    if (!string.IsNullOrWhiteSpace(scheme.GivenNameField))
                    {
                        strFilter.Append($"({scheme.GivenNameField}=*{escapedPart}*)");
                    }
                }
                strFilter.Append(")");
            }
            
            strFilter.Append(")");

            return strFilter.ToString();
        }
        
        private string MakeBy(ICollection<Guid> ids, LdapAuthScheme scheme)
        {
            var strFilter = new StringBuilder();
            strFilter.Append("(|");
            foreach (var id in ids)
            {
                // FreeIPA compares the id's text form, while other providers compare objectGUID
                // against its bytes. ids is never empty here, because Make checks for that first.
                strFilter.Append(scheme.IsFreeIPA()
                    ? $"({_configuration.FreeIPAAuthObjectGuid}={id})"
                    : "(objectGUID=" + BuildFilterOctetString(id.ToByteArray()) + ")");
            }
            
            strFilter.Append(")");

            return strFilter.ToString();
        }
        
        private static string BuildFilterOctetString(byte[] bytes) 
        { 
            StringBuilder sb = new StringBuilder(); 
            
            foreach (byte b in bytes) 
            { 
                // Each byte is written as "\XX", so a 16-byte GUID becomes 48 characters, in the
                // byte order ToByteArray gives.
                sb.AppendFormat("\\{0:X2}", b); 
            } 
            
            return sb.ToString(); 
        }

        private static string EscapeFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            var escaped = new StringBuilder();
            foreach (var c in value)
            {
                switch (c)
                {
                    // This is the same escaping as in the login filter factory: only backslash,
                    // asterisk, parentheses and NUL are replaced.
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(c); break;
                }
            }

            return escaped.ToString();
        }
    }
}
