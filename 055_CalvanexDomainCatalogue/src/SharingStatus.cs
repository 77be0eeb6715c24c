/*
 * Sharing state values: not shared, global, shared or owner, fixed from 0 to 3.
 */
namespace Calvanex.Domain.Catalogue
{
    public enum SharingStatus
    {
        NotShared = 0,
        Global = 1,
        Shared = 2,
        Owner = 3
    }
}
