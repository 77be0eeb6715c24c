using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.Security
{
    /// <summary>
    /// A new system user with the given login, the hash of the given password and the global flag.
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
