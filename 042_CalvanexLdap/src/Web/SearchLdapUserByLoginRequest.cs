namespace Calvanex.Ldap.Web
{
    /// <summary>
    /// Запрос на поиск пользователя LDAP по логину (the service's api/ldap/users/search/login).
    /// </summary>
    public class SearchLdapUserByLoginRequest
    {
        public string Login { get; set; }

        public LdapAuthSchemeRequest Scheme { get; set; }
    }
}
