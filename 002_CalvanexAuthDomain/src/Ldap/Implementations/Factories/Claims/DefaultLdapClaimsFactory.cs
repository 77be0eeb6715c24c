/*
 * Turns one directory entry into a dictionary of claims keyed by attribute name, plus a DN claim
 * that holds the entry's distinguished name. Each attribute keeps its string forms and also gets
 * Base64 copies of its bytes. The one attribute named by FreeIPAAuthObjectGuid is handled
 * differently: its Base64 forms encode the bytes of the GUID parsed from its text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.Factories.Claims;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Factories.Claims
{
    /// <inheritdoc cref="ILdapClaimsFactory"/>
    public class DefaultLdapClaimsFactory : ILdapClaimsFactory
    {
        private readonly IAuthConfiguration _configuration;

        /// <summary>
        /// </summary>
        /// <param name="configuration"></param>
        public DefaultLdapClaimsFactory(IAuthConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <inheritdoc />
        public IReadOnlyDictionary<string, LdapClaim> Make(LdapEntry entry)
        {
            // The DN claim goes in first. An attribute whose name equals LdapClaim.DN, or any
            // repeated attribute name, makes Add throw ArgumentException.
            var claims = new Dictionary<string, LdapClaim>
            {
                {
                    LdapClaim.DN, new LdapClaim
                    {
                        StringValue = entry.Dn
                    }
                }
            };
            
            foreach (var attr in entry.GetAttributeSet())
            {
                if (attr.Name == _configuration.FreeIPAAuthObjectGuid)
                {
                    // The value must be GUID text, or Guid.Parse throws FormatException.
                    // ToByteArray yields .NET's 16-byte GUID layout, so the Base64 forms encode
                    // those bytes and not the text's characters. The array form has exactly one
                    // element.
                    var guid = Guid.Parse(attr.StringValue);
                    var bytes = guid.ToByteArray();
                    claims.Add(attr.Name, new LdapClaim
                    {
                        StringValue = attr.StringValue,
                        StringValueArray = attr.StringValueArray,
                        ByteValue = Convert.ToBase64String(bytes, 0, bytes.Length),
                        ByteValueArray = (new [] { bytes }).Select(e => Convert.ToBase64String(e, 0, e.Length)).ToArray()
                    });
                    continue;
                }
                
                claims.Add(attr.Name, new LdapClaim
                {
                    StringValue = attr.StringValue,
                    StringValueArray = attr.StringValueArray, 
                    ByteValue = Convert.ToBase64String(attr.ByteValue, 0, attr.ByteValue.Length),  
                    ByteValueArray = attr.ByteValueArray.Select(e => Convert.ToBase64String(e, 0, e.Length)).ToArray()
                });
            }

            return claims;
        }
    }
}
