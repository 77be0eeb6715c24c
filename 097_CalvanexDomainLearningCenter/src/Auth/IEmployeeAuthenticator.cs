using Calvanex.Domain.LearningCenter.DataServices;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Auth
{
    /// <summary>
    /// Аутентификатор сотрудников системы обучения (by login and password; LDAP's is 042's).
    /// </summary>
    public interface IEmployeeAuthenticator
    {
        AuthenticateResult<Employee> Authenticate(string login, string password);
    }
}
