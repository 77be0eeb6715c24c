/*
 * Reads a directory entry's DN, primary group id and binary SID into LdapUserEntryBaseAttributes,
 * converting the SID bytes to the usual "S-1-5-..." text form. The attribute names come from
 * IAuthConfiguration. A missing attribute or a non-numeric primary group id makes Make throw.
 */
using System;
using System.Text;
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Factories;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Factories
{
    /// <inheritdoc cref="ILdapUserEntryBaseAttributesFactory" />
    public class DefaultLdapUserEntryBaseAttributesFactory : ILdapUserEntryBaseAttributesFactory
    {
        private readonly IAuthConfiguration _configuration;

        /// <summary>
        /// </summary>
        /// <param name="configuration"></param>
        public DefaultLdapUserEntryBaseAttributesFactory(IAuthConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <inheritdoc />
        public LdapUserEntryBaseAttributes Make(LdapEntry ldapEntry)
        {
            return new LdapUserEntryBaseAttributes
            {
                DN = ldapEntry.GetAttribute(_configuration.DistinguishedName).StringValue,
                PrimaryGroupID = int.Parse(ldapEntry.GetAttribute(_configuration.PrimaryGroupId).StringValue),
                ObjectSid = ObjectSidToString(ldapEntry.GetAttribute(_configuration.ObjectSid).ByteValue),
            };
        }
        
        private static string ObjectSidToString(byte[] objectSidBytes)
        {
            // Byte 0 is the revision and byte 1 is the count of sub-authorities.
            StringBuilder strSid = new StringBuilder("S-");
            strSid.Append(objectSidBytes[0]).Append('-');

            var strBuilder = new StringBuilder();
            // Bytes 2 to 7 form the identifier authority, read as one big-endian number. For 00 00
            // 00 00 00 05 the hex text is "000005" and the value is 5, so the prefix becomes
            // "S-1-5".
            for (var i = 2; i <= 7; i++)
            {
                string hexVal = Convert.ToString((objectSidBytes[i] & 0xFF), 16);
                strBuilder.Append(hexVal);
            }

            strSid.Append(Convert.ToInt64(strBuilder.ToString(), 16));
            var subAuthorityCount = objectSidBytes[1];
            // Each sub-authority is four bytes starting at offset 8, stored little-endian. Bytes
            // 15 04 00 00 print as "00000415", which is 1045.
            for (var j = 0; j < subAuthorityCount; j++)
            {
                var offset = j * 4;
                strBuilder.Clear();
                strBuilder.Append($"{objectSidBytes[11 + offset] & 0xff:X2}{objectSidBytes[10 + offset] & 0xff:X2}{objectSidBytes[9 + offset] & 0xff:X2}{objectSidBytes[8 + offset] & 0xff:X2}");
                strSid.Append('-').Append(Convert.ToInt64(strBuilder.ToString(), 16));
            }

            return strSid.ToString();
        }
    }
}
