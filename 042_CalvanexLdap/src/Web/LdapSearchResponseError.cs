namespace Calvanex.Ldap.Web
{
    /// <summary>
    /// The authentication service's error codes for searches (its ErrorCode field); NoError when it
    /// sends none.
    /// </summary>
    public enum LdapSearchResponseError
    {
        Unexpected = -1,
        NoError = 0,
        InvalidRequestData = 1,
        UnknownScope = 2,
        HostUnavailable = 3,
        AuthSchemeInvalidCredentials = 4,
        UserInvalidCredentials = 5,
        NotAnyAppliedLdapScheme = 6,
        BaseDnNotFoundOrDoesNotContainAnyEntries = 7
    }
}
