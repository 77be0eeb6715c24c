/*
 * Turns a claims dictionary into a search result record. The record holds the claims as compact
 * JSON without null values, the login, a full name, and a flag saying whether a surname and a name
 * were found. Missing claims and blank field names read as empty strings, so a record is always
 * produced.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Factories;
using Calvanex.Auth.Domain.Ldap.Services.Searchers;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Factories
{
    /// <inheritdoc cref="ILdapUserSearchResultRecordFactory"/>
    public class DefaultLdapUserSearchResultRecordFactory : ILdapUserSearchResultRecordFactory
    {
        /// <inheritdoc />
        public LdapUserSearchResultRecord Make(string requestHash, IReadOnlyDictionary<string, LdapClaim> claims, LdapAuthScheme scheme)
        {
            var result = new LdapUserSearchResultRecord
            {
                RequestHash = requestHash,
                Claims = SerializeClaims(claims),
                Login = FetchClaimValue(claims, scheme.LoginField),
            };
            
            InitFullNameAndIsIncorrectFields(claims, scheme, result);

            return result;
        }

        private static string SerializeClaims(IReadOnlyDictionary<string, LdapClaim> claims)
        {
            return JsonConvert.SerializeObject(
                claims,
                Formatting.None, 
                new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }

        /// <summary>
        /// Returns "" for a blank claim name, an absent claim or a null StringValue; it never
        /// returns null.
        /// </summary>
        private static string FetchClaimValue(IReadOnlyDictionary<string, LdapClaim> claims, string claimName)
        {
            if (string.IsNullOrWhiteSpace(claimName) || !claims.ContainsKey(claimName))
            {
                return "";
            }
            
            return claims[claimName].StringValue ?? "";
        }

        private static void InitFullNameAndIsIncorrectFields(IReadOnlyDictionary<string, LdapClaim> claims, LdapAuthScheme scheme, LdapUserSearchResultRecord record)
        {
            if (string.IsNullOrWhiteSpace(scheme.FullNameField))
            {
                var nameValue = FetchClaimValue(claims, scheme.NameField);
                var surnameValue = FetchClaimValue(claims, scheme.SurnameField);
                var givenNameValue = FetchClaimValue(claims, scheme.GivenNameField);

                // The parts are joined as surname, name, given name with single spaces, so empty
                // parts leave extra spaces: a missing given name gives "Petrov Ivan ". The record
                // is incorrect when the surname or the name is blank; the given name is optional.
                record.FullName = string.Join(" ", surnameValue, nameValue, givenNameValue);
                record.IsIncorrect = string.IsNullOrWhiteSpace(nameValue) || string.IsNullOrWhiteSpace(surnameValue);
                return;
            }
            
            record.FullName = FetchClaimValue(claims, scheme.FullNameField);

            var surname = "";
            var name = "";
            if (!string.IsNullOrWhiteSpace(record.FullName))
            {
                // The full name is split on spaces; the first word is taken as the surname and the
                // second as the name. "Petrov Ivan Sergeevich" passes, while "Petrov" alone is
                // marked incorrect.
                var parts = record.FullName.Split(new [] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length > 0)
                {
                    surname = parts[0];
                }

                if (parts.Length > 1)
                {
                    name = parts[1];
                }
            }
            
            record.IsIncorrect = string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(surname);
        }
    }
}
