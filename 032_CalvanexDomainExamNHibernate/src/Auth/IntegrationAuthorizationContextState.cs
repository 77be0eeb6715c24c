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
    }
}
