using System;
using System.Collections.Generic;
using System.IO;

namespace Calvanex.Service.Contract.ReportingService
{
    /// <summary>
    /// POST api/reports/generate: the report whose template is ReportFileName, generated from the given
    /// input values, as a file stream (061 ReportingService, 093 ReportingServiceClient).
    /// </summary>
    public interface IReportingService
    {
        Stream Post(GenerateReport request);
    }

    public class GenerateReport
    {
        public string ReportFileName { get; set; }

        public List<ReportInputValue> InputValues { get; set; }

        public Dictionary<string, string> AlternativeProfessionNames { get; set; }

        public List<ReportRenderValue> AdditionalRenderValues { get; set; }
    }

    /// <summary>
    /// One named input of the report program (the ORL model's value of that name).
    /// </summary>
    public class ReportInputValue
    {
        public string Name { get; set; }

        public List<string> Data { get; set; }
    }

    /// <summary>
    /// One row of a schedule rendered into the report.
    /// </summary>
    public class ReportRenderValue
    {
        public string WorkerFullName { get; set; }

        public string WorkerProfession { get; set; }

        public string MaterialName { get; set; }

        public DateTime? LastPassed { get; set; }

        public DateTime NextDate { get; set; }
    }
}
