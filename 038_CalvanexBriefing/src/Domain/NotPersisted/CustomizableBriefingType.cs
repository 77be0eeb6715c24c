/*
 * Customizable briefing modes None, Period and Schedule, valued 0 to 2 in declaration order.
 */
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.NotPersisted
{
    public enum CustomizableBriefingType
    {
        None,
        Period,
        Schedule
    }
}
