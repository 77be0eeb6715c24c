/*
 * Answers whether a named permission string is granted.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Security
{
    public interface IPermissionChecker
    {
        bool IsPermitted(string permission);
    }
}
