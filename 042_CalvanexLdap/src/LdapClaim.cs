/*
 * Holds one LDAP attribute value as text, a text array or bytes. The helpers read a claim's text
 * and turn a missing name, claim or value into an empty string.
 */
using JALNOTIX.Core.Extensions;
using System.Collections.Generic;

namespace Calvanex.Ldap
{
    public class LdapClaim
    {
        public static string Groups = "Groups";

        public string StringValue { get; set; }

        public string[] StringValueArray { get; set; }

        public byte[] ByteValue { get; set; }

        public static string FetchValue(LdapClaim claim)
        {
            return claim == null ? string.Empty : claim.StringValue ?? string.Empty;
        }

        public static string FetchClaimValue(IReadOnlyDictionary<string, LdapClaim> claims, string claimName)
        {
            // A null or whitespace claim name returns an empty string without looking in the
            // dictionary.
            return string.IsNullOrWhiteSpace(claimName) ? string.Empty : FetchValue(claims.GetValueOrDefault(claimName));
        }
    }
}
