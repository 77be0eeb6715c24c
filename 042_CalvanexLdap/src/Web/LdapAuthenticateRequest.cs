using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Ldap.Web
{
    /// <summary>
    /// Запрос на аутентификацию пользователя через LDAP (the service's api/ldap/authenticate).
    /// </summary>
    public class LdapAuthenticateRequest
    {
        public LdapAuthenticateRequest(string login, string password, CalvanexScope scope)
        {
            Login = login;
            Password = password;
            Scope = scope.ToServiceName();
            // The service looks the applied scheme up by scope and node.
            CalvanexNodeId = JALNOTIX.Core.PContext.ExecutingModule.Context.NodeData.Id.ToString();
        }

        public string Login { get; set; }

        public string Password { get; set; }

        public string Scope { get; set; }

        public string CalvanexNodeId { get; set; }
    }
}
