namespace Calvanex.Domain.Exam.NHibernate.Auth
{
    /// <summary>
    /// Result of checking the integration context, ranging from a missing cookie to a valid
    /// context.
    /// </summary>
    public enum IntegrationAuthorizationContextState
    {
        NoIntegrationCookie = 0,
        NoReferer = 1,
        ContextInvalid = 2,
        InIntegrationContext = 3,
        AttemptCompleted = 4,
        Exited = 5,

        // The names the views give the valid integration context (signed in, authorized,
        // integrated, isolated from the program's own navigation): one state under each name.
        LoggedIn = InIntegrationContext,
        Authorized = InIntegrationContext,
        IntegrationTransaction = InIntegrationContext,
        Integrated = InIntegrationContext,
        IntegratedAndAuthorized = InIntegrationContext,
        isolated = InIntegrationContext,
    }
}
