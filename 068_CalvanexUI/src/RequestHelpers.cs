/*
 * Declares link-group node kinds and the two row-action icon values.
 */
namespace Calvanex.UI
{
    using Calvanex.Domain;

    public enum LinkGroupNodeType
    {
        NewGroup,
        ExtendExistingGroup
    }


    public enum CalvanexIcon
    {
        DeleteActive,
        PencilActive
    }
}
