namespace Calvanex.Ldap.Web
{
    /// <summary>
    /// Запрос на применение схемы LDAP-аутентификации.
    /// </summary>
    public class ApplyLdapAuthSchemeRequest
    {
        /// <summary>
        /// Логин тестового аккаунта.
        /// </summary>
        public string TestAuthenticationLogin { get; set; }

        /// <summary>
        /// Пароль тестового аккаунта.
        /// </summary>
        public string TestAuthenticationPassword { get; set; }

        /// <summary>
        /// Тестируемая схема аутентификации.
        /// </summary>
        public LdapAuthSchemeRequest Scheme { get; set; }
    }
}
