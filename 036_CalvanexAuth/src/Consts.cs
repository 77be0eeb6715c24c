/*
 * Holds configuration key names, each string identical to its member name, followed by values
 * named as the defaults for those keys. Program reads Urls this way; the other keys and defaults
 * cover LDAP connection timing, LDAP and FreeIPA attribute names, search-result cleanup,
 * ProctorEdu JWT settings and file paths.
 */
namespace Calvanex.Auth
{
    public class Consts
    {
        public const string DefaultConnection = "DefaultConnection";
        /// <summary>
        /// Read by Program from appsettings.json to set the listening URLs; the lookup uses this
        /// string, so changing it changes which setting is read.
        /// </summary>
        public const string Urls = "URLS";
        public const string WatchLdapConnectionLiveIntervalInMilliseconds = "WatchLdapConnectionLiveIntervalInMilliseconds";
        public const string MaxLdapConnectionLiveIntervalInMilliseconds = "MaxLdapConnectionLiveIntervalInMilliseconds";
        public const string RetryLdapOperationCount = "RetryLdapOperationCount";
        public const string LdapAttributesObjectClassAttrName = "LdapAttributesObjectClassAttrName";
        public const string LdapAttributesMemberOfAttrName = "LdapAttributesMemberOfAttrName";
        public const string LdapAttributesDNAttrName = "LdapAttributesDNAttrName";
        public const string LdapAttributesPrimaryGroupIDAttrName = "LdapAttributesPrimaryGroupIDAttrName";
        public const string LdapAttributesObjectSidAttrName = "LdapAttributesObjectSidAttrName";
        public const string FreeIPAAttributesDNAttrName = "FreeIPAAttributesDNAttrName";
        public const string FreeIPAAttributesPrimaryGroupIDAttrName = "FreeIPAAttributesPrimaryGroupIDAttrName";
        public const string FreeIPAAttributesObjectSidAttrName = "FreeIPAAttributesObjectSidAttrName";
        public const string FreeIPAAuthObjectGuid = "FreeIPAAuthObjectGuid";
        public const string LdapPageSize = "LdapPageSize";
        public const string LdapAttributesMemberAttrName = "LdapAttributesMemberAttrName";
        public const string LdapNestedGroupMembershipModifier = "LdapNestedGroupMembershipModifier";
        public const string RemoveSearchResultsAfterHours = "RemoveSearchResultsAfterHours";
        public const string RemoveSearchResultsTake = "RemoveSearchResultsTake";
        public const string RemoveSearchResultsChunkSize = "RemoveSearchResultsChunkSize";
        public const string RemoveSearchResultsDelayMilliseconds = "RemoveSearchResultsDelayMilliseconds";
        public const string MaxUsersCountByIdFilter = "MaxUsersCountByIdFilter";
        public const string ProctorEduTemplate = "ProctorEduTemplate";
        public const string ProctorEduJwtSecret = "ProctorEduJwtSecret";
        public const string ProctorEduJwtExpirationInMinutes = "ProctorEduJwtExpirationInMinutes";
        public const string ProctorEduJwtNotBeforeAndIssuedAtMinutesAgo = "ProctorEduJwtNotBeforeAndIssuedAtMinutesAgo";
        public const string CalvanexEdiPath = "CalvanexEdiPath";
        public const string EmployeeAccessTokenExpirationInMinutes = "EmployeeAccessTokenExpirationInMinutes";

        /// <summary>
        /// 300,000 ms is 5 minutes.
        /// </summary>
        public const int DefaultWatchLdapConnectionLiveIntervalInMilliseconds = 300_000;
        /// <summary>
        /// 3,600,000 ms is one hour, twelve times the watch interval above.
        /// </summary>
        public const int DefaultMaxLdapConnectionLiveIntervalInMilliseconds = 3_600_000;
        public const int DefaultRetryLdapOperationCount = 10;
        /// <summary>
        /// Default attribute names for the generic LDAP keys; the FreeIPA block below gives its own
        /// names for the DN, primary group ID and SID keys, e.g. objectName instead of
        /// distinguishedName.
        /// </summary>
        public const string DefaultLdapAttributesObjectClassAttrName = "objectClass";
        public const string DefaultLdapAttributesMemberOfAttrName = "memberOf";
        public const string DefaultLdapAttributesDNAttrName = "distinguishedName";
        public const string DefaultLdapAttributesPrimaryGroupIDAttrName = "primaryGroupID";
        public const string DefaultLdapAttributesObjectSidAttrName = "objectSid";

        public const string DefaultFreeIPAAttributesDNAttrName = "objectName";
        public const string DefaultFreeIPAAttributesPrimaryGroupIDAttrName = "uidNumber";
        public const string DefaultFreeIPAAttributesObjectSidAttrName = "ipaNTSecurityIdentifier";
        public const string DefaultFreeIPAAuthObjectGuid = "ipaUniqueID";

        public const string DefaultLdapAttributesMemberAttrName = "member";

        /// <summary>
        /// Default for the LdapPageSize key: 1000 entries per page.
        /// </summary>
        public const int DefaultLdapPageSize = 1000;
        /// <summary>
        /// The leading and trailing colons are stored as part of the value.
        /// </summary>
        public const string DefaultLdapNestedGroupMembershipModifier = ":1.2.840.113556.1.4.1941:";
        /// <summary>
        /// Cleanup defaults matching the settings the background service reads: records older than
        /// 2 hours, fetched 100 at a time and deleted in chunks of 10, so up to 10 delete calls per
        /// fetch, with 3,000 ms between drain cycles.
        /// </summary>
        public const int DefaultRemoveSearchResultsAfterHours = 2;
        public const int DefaultRemoveSearchResultsTake = 100;
        public const int DefaultRemoveSearchResultsChunkSize = 10;
        public const int DefaultRemoveSearchResultsDelayMilliseconds = 3_000;
        /// <summary>
        /// Default limit of 2 for the MaxUsersCountByIdFilter key.
        /// </summary>
        public const int DefaultMaxUsersCountByIdFilter = 2;
        public const string DefaultProctorEduTemplate = "default";
        /// <summary>
        /// Named DefaultEduJwtSecret, without the ProctorEdu prefix that its key
        /// ProctorEduJwtSecret has.
        /// </summary>
        public const string DefaultEduJwtSecret = "secret";
        /// <summary>
        /// 180 minutes is 3 hours; the next value, 1 minute, is by its key name used for both the
        /// not-before and issued-at offsets.
        /// </summary>
        public const int DefaultProctorEduJwtExpirationInMinutes = 180;
        public const int DefaultProctorEduJwtNotBeforeAndIssuedAtMinutesAgo = 1;
        /// <summary>
        /// Relative path; file APIs resolve it against the current working directory, like
        /// Program's appsettings lookup.
        /// </summary>
        public const string DefaultCalvanexEdiPath = "./../../modules/Calvanex/Calvanex.edi";
        /// <summary>
        /// 240 minutes is 4 hours.
        /// </summary>
        public const int DefaultEmployeeAccessTokenExpirationInMinutes = 240;
    }
}
