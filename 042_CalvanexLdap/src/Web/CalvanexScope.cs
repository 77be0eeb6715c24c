namespace Calvanex.Auth.Domain.Ldap.Entities
{
    /// <summary>
    /// Область применения схемы LDAP-аутентификации (names of this program's side). The
    /// authentication service knows the same two scopes under its own names and numbers
    /// (Administration = 0, ExamOrPreparation = 1): the web module is the administration side, the
    /// learning system's employees sign in for exam or preparation.
    /// </summary>
    public enum CalvanexScope
    {
        WebModule = 0,
        Educational = 1
    }

    public static class CalvanexScopeExtensions
    {
        /// <summary>
        /// The scope's name as the authentication service reads it.
        /// </summary>
        public static string ToServiceName(this CalvanexScope scope)
        {
            return scope == CalvanexScope.Educational ? "ExamOrPreparation" : "Administration";
        }
    }
}
