/*
 * Holds the fixed set of briefing types treated as non-regular.
 */
namespace Calvanex.Briefing.Domain.NotPersisted
{
    public static class BriefingTypeService
    {
        /// <summary>
        /// Five types: the directed and unscheduled variants, including the instruction-set ones.
        /// Callers test membership against this array.
        /// </summary>
        public static BriefingType[] NonRegularTypes =
        {
            BriefingType.Directed,
            BriefingType.DirectedInstructionSet,
            BriefingType.Unscheduled,
            BriefingType.UnscheduledInstructionSet,
            BriefingType.UnscheduledInstructionSetWithTest
        };
    }
}
