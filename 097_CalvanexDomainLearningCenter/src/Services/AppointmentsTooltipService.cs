using System.Collections.Generic;
using System.Linq;
using System.Net;
using ServiceStack.Text;

namespace Calvanex.Domain.LearningCenter.Services
{
    /// <summary>
    /// An employee's appointments for display, each with its group chain (the groups the
    /// appointment stands in) as its tooltip. names[i] goes with groupChains[i]; a name without a
    /// chain has no tooltip.
    /// </summary>
    public static class AppointmentsTooltipService
    {
        /// <summary>
        /// HTML markup, ready to insert: the names joined by ", ", each a span whose title is its
        /// group chain. Names and chains are HTML-encoded.
        /// </summary>
        public static string GenerateAppointmentsWithTooltips(string[] names, string[] groupChains)
        {
            return string.Join(", ", Pair(names, groupChains).Select(a => string.IsNullOrEmpty(a.Tooltip)
                ? "<span>" + WebUtility.HtmlEncode(a.Name) + "</span>"
                : "<span title=\"" + WebUtility.HtmlEncode(a.Tooltip) + "\">" + WebUtility.HtmlEncode(a.Name) + "</span>"));
        }

        /// <summary>
        /// The same appointments as a JSON array of { Name, Tooltip } objects, for the page's
        /// script to show.
        /// </summary>
        public static string GenerateAppointmentsWithTooltipsJson(string[] names, string[] groupChains)
        {
            return JsonSerializer.SerializeToString(Pair(names, groupChains));
        }

        private static List<AppointmentWithTooltip> Pair(string[] names, string[] groupChains)
        {
            return (names ?? new string[0])
                .Select((name, i) => new AppointmentWithTooltip
                {
                    Name = name,
                    Tooltip = groupChains != null && i < groupChains.Length ? groupChains[i] : null
                })
                .ToList();
        }

        public class AppointmentWithTooltip
        {
            public string Name { get; set; }

            public string Tooltip { get; set; }
        }
    }
}
