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

        public ICollection<ReportDto> InputValues { get; set; }

        public Dictionary<string, string> AlternativeProfessionNames { get; set; }

        public ICollection<Calvanex.Reporting.SchedulePartition> AdditionalRenderValues { get; set; }
    }

    /// <summary>
    /// One named input of the report program (the ORL model's value of that name).
    /// </summary>
    public class ReportDto
    {
        public string Name { get; set; }

        public string[] Data { get; set; }
    }
}
