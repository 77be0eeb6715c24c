/*
 * Builds a filter of the form (member attribute + modifier = value). The attribute name and
 * modifier come from configuration, and the value, usually a DN, is written fully hex-escaped.
 */
using System;
using System.Text;
using Calvanex.Auth.Domain.Ldap.Factories.Filters;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Factories.Filters
{
    /// <inheritdoc cref="ILdapMemberFilterFactory" />
    public class DefaultLdapMemberFilterFactory : ILdapMemberFilterFactory
    {
        private readonly IAuthConfiguration _configuration;

        /// <summary>
        /// </summary>
        /// <param name="configuration"></param>
        public DefaultLdapMemberFilterFactory(IAuthConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <inheritdoc />
        public string Make(string filter)
        {
            return $"({_configuration.Member}{_configuration.NestedGroupMembershipModifier}={EncodeFilterValue(filter)})";
        }
        
        /// <summary>
        /// Every UTF-8 byte becomes a backslash plus two hex digits, so "ab" (bytes 61-62) becomes
        /// "\61\62".
        /// </summary>
        private static string EncodeFilterValue(string filter) 
            => "\\" + BitConverter.ToString(Encoding.UTF8.GetBytes(filter)).Replace('-', '\\');
    }
}
