/*
 * Text and color of a circle marker, as provided by selectable worker entries.
 */
using System.Web;

namespace Calvanex.Briefing.Domain.DataServices.PreshiftBriefingScheduler
{
    public interface IButtonWithCircleInfo
    {
        string CircleText { get; }
        string CircleColor { get; }
    }
}
