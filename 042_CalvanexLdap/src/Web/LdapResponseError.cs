namespace Calvanex.Ldap.Web
{
    /// <summary>
    /// The authentication service's error codes (its ErrorCode field); None when it sends none.
    /// </summary>
    public enum LdapResponseError
    {
        Unexpected = -1,
        None = 0,
        InvalidRequestData = 1,
        UnknownScope = 2,
        HostUnavailable = 3,
        AuthSchemeInvalidCredentials = 4,
        UserInvalidCredentials = 5,
        NotAnyAppliedLdapScheme = 6,
        BaseDnNotFoundOrDoesNotContainAnyEntries = 7
    }
}
