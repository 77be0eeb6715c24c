/*
 * Typed shape of the auth microservice's appsettings.json, used by the 5.3.6 to 5.3.9 policy to
 * deserialize that file and write it back. Only the properties declared here and in the nested
 * ConnectionStrings, Logging and LogLevel classes survive that round trip.
 */
namespace Calvanex.UpdatePolicies.From_5_3_3_To_5_3_5
{
  public class CalvanexAuthConfig
  {
    /// <summary>
    /// Maps the nested Logging section, and only its LogLevel.Default value is kept.
    /// </summary>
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
    /// <summary>
    /// Only the two named connection strings are kept, so any other entry under ConnectionStrings
    /// is lost when the file is rewritten.
    /// </summary>
    public ConnectionStrings ConnectionStrings { get; set; }
    public string ProctorEduTemplate { get; set; }
    public string ProctorEduJwtSecret { get; set; }
    public int ProctorEduJwtExpirationInMinutes { get; set; }
    public int ProctorEduJwtNotBeforeAndIssuedAtMinutesAgo { get; set; }
  }

  public class ConnectionStrings
  {
    public string DefaultConnection { get; set; }
    public string CalvanexConnection { get; set; }
  }

  /// <summary>
  /// Logging and LogLevel mirror only the Default level, so per-category log levels are not
  /// modelled and do not survive the rewrite.
  /// </summary>
  public class Logging
  {
    public LogLevel LogLevel { get; set; }
  }

  public class LogLevel
  {
    public string Default { get; set; }
  }

}
