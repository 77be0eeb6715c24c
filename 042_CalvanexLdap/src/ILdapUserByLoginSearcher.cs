using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Ldap
{
    /// <summary>
    /// Finds the employee for a login within the scheme with this id.
    /// </summary>
    public interface ILdapUserByLoginSearcher
    {
        Employee Search(int authSchemeId, string login);
    }
}
