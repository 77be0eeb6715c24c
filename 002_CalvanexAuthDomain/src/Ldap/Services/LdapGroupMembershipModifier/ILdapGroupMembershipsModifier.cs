/*
 * Adds or removes a group member as described by a request, each call returning an integer result
 * asynchronously.
 */
using System.Threading.Tasks;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Services.LdapGroupMembershipModifier;

public interface ILdapGroupMembershipsModifier 
{
	Task<int> AddMemberAsync(LdapGroupMembershipModifierRequest request);

	Task<int> RemoveMemberAsync(LdapGroupMembershipModifierRequest request);
}
