/*
 * Read-only settings for LDAP searching, paging and cleanup of stored search results, plus the
 * employee token lifetime. The distinguished name, primary group and SID settings each have a
 * separate FreeIPA-prefixed counterpart.
 */
namespace Calvanex.Auth.Domain;

public interface IAuthConfiguration
{
	//ldap
  public  int MaxRetryCount { get; }
  
  public  int WatchInterval { get; }
  
  public  int MaxLiveInterval { get; }
  
  public  string ObjectClass { get; }
  
  public  string MemberOf { get; }
  
  public  string DistinguishedName { get; }
  
  public  string PrimaryGroupId { get; }
  
  public  string ObjectSid { get; }
  
  public string FreeIPADistinguishedName { get; }

  public string FreeIPAPrimaryGroupId { get; }

  public string FreeIPAObjectSid { get; }
  
  public string FreeIPAAuthObjectGuid { get; }
  
  public int PageSize { get; }
  
  public  string Member { get; }
  
  public  string NestedGroupMembershipModifier { get; }
  
  public  string ADUserQueryFilterCondition { get; }
  
  public  string FreeIPAUserQueryFilterCondition { get; }
  
  public  string GroupQueryFilterCondition { get; }
  
  public  int RemoveSearchResultsAfterHours { get; }
  
  public  int RemoveSearchResultsTake { get; }
  
  public  int RemoveSearchResultsChunkSize { get; }
  
  public  int RemoveSearchResultsDelayMilliseconds { get; }
  
  public  int MaxUsersCountByIdFilter { get; }
  
  string CalvanexEdiPath { get; }

  /// <summary>
  /// DefaultEmployeeAccessTokenSigner adds this many minutes to the current UTC time to get each
  /// token's expiry.
  /// </summary>
  public int EmployeeAccessTokenExpirationInMinutes { get; }
}
