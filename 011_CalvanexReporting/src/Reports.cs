/*
 * Static entry point over a single ReportEngine, built for the executing module when the class is
 * first used. Each call resolves the provider by GUID, and returns null or does nothing when none
 * is found.
 */
using System;
using System.IO;
using JALNOTIX.Core;

namespace Calvanex.Reporting
{
    public static class Reports
    {
        static Reports()
        {
            Engine = new ReportEngine(PContext.ExecutingModule);
        }

        public static IReportEngine Engine { get; private set; }

        public static IReportProvider Provider(Guid guid)
        {
            return Engine.GetReportProvider(guid);
        }

        public static void Generate(Guid guid, object model, Stream stream)
        {
            var report = Provider(guid);
            if (report == null)
                return;

            report.GenerateToStream(model, stream);
        }

        public static IReportPresenter Presenter(Guid guid)
        {
            var report = Provider(guid);
            return report != null ? report.Presenter : null;
        }

        public static bool HasModel(Guid guid)
        {
            // A report counts as having a model when it resolves and its presenter is not null.
            return Presenter(guid) != null;
        }
    }
}
