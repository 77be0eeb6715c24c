namespace Calvanex.Auth.Domain.Ldap.Entities
{
    /// <summary>
    /// Request of ILdapGroupMembershipsModifier (add or remove a group member). Nothing implements
    /// or calls that interface yet, so the request carries no members.
    /// </summary>
    public class LdapGroupMembershipModifierRequest
    {
    }
}
