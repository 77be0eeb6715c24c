using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.Security
{
    /// <summary>
    /// Creates a system user with its login, the hash of its password and the global flag; nodes,
    /// roles and the access level are the caller's to add.
    /// </summary>
    public class DefaultUserFactory : IUserFactory
    {
        public User Create(string login, string password, bool isGlobal)
        {
            var user = new User { Login = login, IsGlobal = isGlobal };
            user.ChangePassword(password);
            return user;
        }
    }
}
