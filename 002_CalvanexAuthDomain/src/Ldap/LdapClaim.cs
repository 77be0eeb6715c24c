/*
 * Holds one LDAP attribute value as a claim, either as text or as Base64 text of raw bytes. Static
 * factory methods read the attribute from an entry.
 */
using System;
using Novell.Directory.Ldap;

namespace Calvanex.Auth.Domain.Ldap
{
        public class LdapClaim
        {
            public string StringValue {get; set;}
            public string[] StringValueArray {get; set;}
            public string ByteValue {get; set;}
            public string[] ByteValueArray {get; set;}

            /// <summary>
            /// Claim keys for the entry's DN and its groups. These are mutable static fields, not
            /// constants.
            /// </summary>
            public static string DN = "DN";
            public static string Groups = "Groups";

            public static LdapClaim MakeAsString(LdapEntry entry, string field)
            {
                return new LdapClaim { StringValue = entry.GetAttribute(field).StringValue };
            }

            public static LdapClaim MakeAsByte(LdapEntry entry, string field)
            {
                var attribute = entry.GetAttribute(field);
                // The bytes are Base64-encoded, so ByteValue holds text rather than raw bytes.
                return new LdapClaim { ByteValue = Convert.ToBase64String(attribute.ByteValue, 0, attribute.ByteValue.Length) };
            }

            /// <summary>
            /// Parses the attribute text as a GUID and stores its ToByteArray form in Base64. That
            /// form writes the first three groups little-endian, so "00112233-4455-6677-..." starts
            /// with bytes 33 22 11 00 55 44 77 66. Text that is not a GUID makes Guid.Parse throw
            /// FormatException.
            /// </summary>
            public static LdapClaim MakeFreeIPAUniqueID(LdapEntry entry, string field)
            {
                var uniqueID = Guid.Parse(entry.GetAttribute(field).StringValue);
                var cookedUniqueIDbytes = uniqueID.ToByteArray();

                return new LdapClaim { ByteValue = Convert.ToBase64String(cookedUniqueIDbytes, 0, cookedUniqueIDbytes.Length) };
            }
        }
}
