namespace Calvanex.Ldap.EntryMapping
{
    /// <summary>
    /// Maps one directory entry's claims, keyed by name, to TTargetType.
    /// </summary>
    public interface ILdapClaimsMapper<TTargetType>
    {
        TTargetType Map(System.Collections.Generic.IReadOnlyDictionary<string, LdapClaim> entry);
    }
}
