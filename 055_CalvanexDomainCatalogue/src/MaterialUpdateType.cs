/*
 * Kind of material update: Add is 1 and Replace is 2, so the default value 0 matches no member.
 */
namespace Calvanex.Domain.Catalogue
{
    public enum MaterialUpdateType
    {
        Add = 1,
        Replace = 2
    }
}
