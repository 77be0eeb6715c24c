/*
 * Factory that makes a User from a login, a password and an isGlobal flag.
 */
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.Security
{
    public interface IUserFactory
    {
        User Create(string login, string password, bool isGlobal);
    }
}
