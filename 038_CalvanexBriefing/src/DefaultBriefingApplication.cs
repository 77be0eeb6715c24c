/*
 * Exposes a default briefing period of 3. It is set once in the static constructor and cannot be
 * changed from outside.
 */
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing
{
    public static class DefaultBriefingApplication
    {
        static DefaultBriefingApplication()
        {
            DefaultBriefingPeriod = 3;
        }

        public static int DefaultBriefingPeriod { get; private set; }
    }
}
