/*
 * An immutable holder for the authentication settings. The constructor copies every argument into
 * a get-only property and then derives three LDAP filter fragments from ObjectClass, so the
 * fragments always match the attribute name given at construction. Nothing is validated or
 * defaulted, and each value is stored exactly as passed. The values include LDAP attribute names,
 * a page size, retry and timing values, and CalvanexEdiPath, which DefaultDistributionInfoProvider
 * reads as a file path.
 */
namespace Calvanex.Auth.Domain.Implementations
{
    public class DefaultAuthConfiguration : IAuthConfiguration
    {
        /// <summary>
        /// Arguments are positional and many share a type, so swapping two ints or two strings
        /// still compiles; callers must follow this exact order.
        /// </summary>
        public DefaultAuthConfiguration(int maxRetryCount,
                                        int watchInterval,
                                        int maxLiveInterval,
                                        string objectClass,
                                        string memberOf,
                                        string distinguishedName,
                                        string primaryGroupId,
                                        string objectSid,
                                        string freeIPADistinguishedName,
                                        string freeIPAPrimaryGroupId,
                                        string freeIPAObjectSid,
                                        string freeIPAAuthObjectGuid,
                                        int pageSize,
                                        string member,
                                        string nestedGroupMembershipModifier,
                                        int removeSearchResultsAfterHours,
                                        int removeSearchResultsTake,
                                        int removeSearchResultsChunkSize,
                                        int removeSearchResultsDelayMilliseconds,
                                        int maxUsersCountByIdFilter,
                                        string calvanexEdiPath,
                                        int employeeAccessTokenExpirationInMinutes)
        {
            MaxRetryCount = maxRetryCount;
            WatchInterval = watchInterval;
            MaxLiveInterval = maxLiveInterval;
            ObjectClass = objectClass;
            MemberOf = memberOf;
            DistinguishedName = distinguishedName;
            PrimaryGroupId = primaryGroupId;
            ObjectSid = objectSid;
            FreeIPADistinguishedName = freeIPADistinguishedName;
            FreeIPAPrimaryGroupId = freeIPAPrimaryGroupId;
            FreeIPAObjectSid = freeIPAObjectSid;
            FreeIPAAuthObjectGuid = freeIPAAuthObjectGuid;
            PageSize = pageSize;
            Member = member;
            NestedGroupMembershipModifier = nestedGroupMembershipModifier;
            RemoveSearchResultsAfterHours = removeSearchResultsAfterHours;
            RemoveSearchResultsTake = removeSearchResultsTake;
            RemoveSearchResultsChunkSize = removeSearchResultsChunkSize;
            RemoveSearchResultsDelayMilliseconds = removeSearchResultsDelayMilliseconds;
            MaxUsersCountByIdFilter = maxUsersCountByIdFilter;
            CalvanexEdiPath = calvanexEdiPath;
            EmployeeAccessTokenExpirationInMinutes = employeeAccessTokenExpirationInMinutes;

            // These fragments carry no outer operator, so on their own they are not a complete
            // filter and need wrapping, for example in (&...). With ObjectClass "objectClass" this
            // gives "(objectClass=user)(!(objectClass=computer))", which inside (&...) matches
            // user entries that are not computers. A null ObjectClass formats as empty, giving
            // "(=user)(!(=computer))".
            ADUserQueryFilterCondition = string.Format("({0}=user)(!({0}=computer))", ObjectClass);
            // This has the same shape as the AD fragment but tests for person instead of user, for
            // example "(objectClass=person)(!(objectClass=computer))".
            FreeIPAUserQueryFilterCondition = string.Format("({0}=person)(!({0}=computer))", ObjectClass);
            // This is a single parenthesised test, for example "(objectClass=group)", so unlike
            // the user fragments it is already a valid filter on its own.
            GroupQueryFilterCondition = $"({ObjectClass}=group)";
        }

        public int MaxRetryCount { get; }
        public int WatchInterval { get; }
        public int MaxLiveInterval { get; }
        public string ObjectClass { get; }
        public string MemberOf { get; }
        public string DistinguishedName { get; }
        public string PrimaryGroupId { get; }
        public string ObjectSid { get; }
        public string FreeIPADistinguishedName { get; }
        public string FreeIPAPrimaryGroupId { get; }
        public string FreeIPAObjectSid { get; }
        public string FreeIPAAuthObjectGuid { get; }
        public int PageSize { get; }
        public string Member { get; }
        public string NestedGroupMembershipModifier { get; }
        public string ADUserQueryFilterCondition { get; }
        public string FreeIPAUserQueryFilterCondition { get; }
        public string GroupQueryFilterCondition { get; }
        public int RemoveSearchResultsAfterHours { get; }
        public int RemoveSearchResultsTake { get; }
        public int RemoveSearchResultsChunkSize { get; }
        public int RemoveSearchResultsDelayMilliseconds { get; }
        public int MaxUsersCountByIdFilter { get; }
        /// <summary>
        /// DefaultDistributionInfoProvider reads this as the file that holds the serialized
        /// DistributionInfo.
        /// </summary>
        public string CalvanexEdiPath { get; }
        public int EmployeeAccessTokenExpirationInMinutes { get; }
    }
}
