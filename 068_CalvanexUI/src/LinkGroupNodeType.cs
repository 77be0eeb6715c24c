/*
 * Chooses whether a link group node starts a new group or extends an existing one.
 */
namespace Calvanex.UI
{
    public enum LinkGroupNodeType
    {
        NewGroup,
        ExtendExistingGroup
    }
}
