/*
 * Registers a template from a stream under a report type and resolves a report provider by Guid or
 * by Report.
 */
using System;
using System.IO;
using Calvanex.Reporting.Entities;

namespace Calvanex.Reporting
{
    public interface IReportEngine
    {
        Report TryAddNewTemplate(Stream reportStream, ReportType reportType);
        IReportProvider GetReportProvider(Guid guid);
        IReportProvider GetReportProvider(Report report);
    }
}
