/*
 * Exposes a settable flag saying whether search synchronization is used.
 */
namespace Calvanex.UI.ViewModels
{
    public interface ISearchSynchronize
    {
        bool IsUseSearchSync { get; set; }
    }
}
