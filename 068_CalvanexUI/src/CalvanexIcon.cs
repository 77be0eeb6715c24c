/*
 * Names delete and pencil icons; the disabled names reuse the inactive values.
 */
namespace Calvanex.UI
{
    public enum CalvanexIcon
    {
        DeleteActive,
        DeleteInactive,
        PencilActive,
        PencilInactive,
        DeleteDisabled = DeleteInactive,
        PenDisabled = PencilInactive
    }
}
