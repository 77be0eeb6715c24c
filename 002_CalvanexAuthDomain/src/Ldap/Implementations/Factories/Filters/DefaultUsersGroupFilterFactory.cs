/*
 * Builds the filter for the groups an AD user belongs to. It matches entries that pass
 * GroupQueryFilterCondition and either list the user's DN as a member or have a SID equal to the
 * user's domain SID joined to the primary group id. The DN, SID and group id are read from the
 * entry by ILdapUserEntryBaseAttributesFactory.
 */
using System;
using System.Text;
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.Factories;
using Calvanex.Auth.Domain.Ldap.Factories.Filters;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Factories.Filters
{
    /// <inheritdoc cref="IUsersGroupFilterFactory" />
    public class DefaultUsersGroupFilterFactory : IUsersGroupFilterFactory
    {
        private readonly ILdapUserEntryBaseAttributesFactory _ldapUserEntryBaseAttributesFactory;
        private readonly ILdapMemberFilterFactory _ldapMemberFilterFactory;
        private readonly IAuthConfiguration _configuration;

        /// <summary>
        /// </summary>
        /// <param name="ldapUserEntryBaseAttributesFactory"></param>
        /// <param name="ldapMemberFilterFactory"></param>
        /// <param name="configuration"></param>
        public DefaultUsersGroupFilterFactory(ILdapUserEntryBaseAttributesFactory ldapUserEntryBaseAttributesFactory,  ILdapMemberFilterFactory ldapMemberFilterFactory, IAuthConfiguration configuration)
        {
            _ldapUserEntryBaseAttributesFactory = ldapUserEntryBaseAttributesFactory;
            _ldapMemberFilterFactory = ldapMemberFilterFactory;
            _configuration = configuration;
        }

        /// <inheritdoc />
        public string Make(LdapEntry ldapEntry)
        {
            var entryAttributes = _ldapUserEntryBaseAttributesFactory.Make(ldapEntry);
            var filterBuilder = new StringBuilder();
            filterBuilder.Append("(&");
            filterBuilder.Append(_configuration.GroupQueryFilterCondition);
            filterBuilder.Append($"(|");
            filterBuilder.Append(_ldapMemberFilterFactory.Make(entryAttributes.DN));
            // For example, SID "S-1-5-21-1-2-3-1105" with primary group id 513 gives
            // "(objectSid=S-1-5-21-1-2-3-513)".
            filterBuilder.AppendFormat("(objectSid={0}-{1})", ExtractDomainSid(entryAttributes.ObjectSid), entryAttributes.PrimaryGroupID);
            filterBuilder.Append(")");
            filterBuilder.Append(")");

            return filterBuilder.ToString();
        }

        private static string ExtractDomainSid(string objectSid)
        {
            // Cuts off the last hyphen-separated part of the SID. A SID with no hyphen throws
            // InvalidOperationException.
            var index = objectSid.LastIndexOf("-", StringComparison.Ordinal);
            if (index == -1)
            {
                throw new InvalidOperationException("Invalid object sid format - it should contain hypen-separated characters.");
            }
            
            return objectSid.Substring(0, index);
        }
    }
}
