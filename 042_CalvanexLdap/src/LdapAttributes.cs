
/*
 * Names of the LDAP attributes, read once from the default LdapSettings when this class is first
 * used; these static readonly fields do not pick up later changes to the settings.
 */
namespace Calvanex.Ldap
{
    internal static class LdapAttributes
    {
        public static readonly string Member = LdapSettings.Default.LdapAttributesMemberAttrName;
        public static readonly string MemberOf = LdapSettings.Default.LdapAttributesMemberOfAttrName;
        public static readonly string ObjectClass = LdapSettings.Default.LdapAttributesObjectClassAttrName;
        public static readonly string DistinguishedName = LdapSettings.Default.LdapAttributesDNAttrName;
        public static readonly string PrimaryGroupId = LdapSettings.Default.LdapAttributesPrimaryGroupIDAttrName;
        public static readonly string ObjectSid = LdapSettings.Default.LdapAttributesObjectSidAttrName;
    }
}
