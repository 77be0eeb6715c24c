using System.Data.SqlTypes;
using log4net;
using Npgsql;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using ServiceStack.DataAnnotations;
using ServiceStack.OrmLite;
using ServiceStack.Text;
using Calvanex.Core;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.UpdatePolicies.From_5_3_6_To_5_3_9
{
    /// <summary>
    /// Shape of Calvanex.Auth appsettings.json used by this step. It has no FreeIPA attribute
    /// properties. Property names must match the JSON keys, and a key with no property here is lost
    /// when the file is deserialized and written back.
    /// </summary>
    public class CalvanexAuthConfig
    {
        public Logging Logging { get; set; }
        public string AllowedHosts { get; set; }
        public string URLS { get; set; }
        public int WatchLdapConnectionLiveIntervalInMilliseconds { get; set; }
        public int MaxLdapConnectionLiveIntervalInMilliseconds { get; set; }
        public int RetryLdapOperationCount { get; set; }
        public string LdapAttributesObjectClassAttrName { get; set; }
        public string LdapAttributesMemberOfAttrName { get; set; }
        public string LdapAttributesDNAttrName { get; set; }
        public string LdapAttributesPrimaryGroupIDAttrName { get; set; }
        public string LdapAttributesObjectSidAttrName { get; set; }
        public string LdapAttributesMemberAttrName { get; set; }
        public int LdapPageSize { get; set; }
        public string LdapNestedGroupMembershipModifier { get; set; }
        public int RemoveSearchResultsAfterHours { get; set; }
        public int RemoveSearchResultsTake { get; set; }
        public int RemoveSearchResultsChunkSize { get; set; }
        public int RemoveSearchResultsDelayMilliseconds { get; set; }
        public int MaxUsersCountByIdFilter { get; set; }
        public ConnectionStrings ConnectionStrings { get; set; }
        public string ProctorEduTemplate { get; set; }
        public string ProctorEduJwtSecret { get; set; }
        public int ProctorEduJwtExpirationInMinutes { get; set; }
        public int ProctorEduJwtNotBeforeAndIssuedAtMinutesAgo { get; set; }
    }

    /// <summary>
    /// Unlike the 5.4.7 copy, this one also keeps CalvanexConnection.
    /// </summary>
    public class ConnectionStrings
    {
        public string DefaultConnection { get; set; }
        public string CalvanexConnection { get; set; }
    }

    public class Logging
    {
        public LogLevel LogLevel { get; set; }
    }

    public class LogLevel
    {
        public string Default { get; set; }
    }
}
