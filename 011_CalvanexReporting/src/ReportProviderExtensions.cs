/*
 * Reads the GUID from a provider type's own ReportGuidAttribute, ignoring inherited ones; without
 * one it returns Guid.Empty.
 */
using System;
using System.Linq;

namespace Calvanex.Reporting
{
    public static class ReportProviderExtensions
    {
        public static Guid GetGuid(this IReportProvider provider)
        {
            return
                provider.GetType().GetCustomAttributes(typeof (ReportGuidAttribute), false)
                    .OfType<ReportGuidAttribute>().Select(a => a.Guid).FirstOrDefault();
        }
    }
}
