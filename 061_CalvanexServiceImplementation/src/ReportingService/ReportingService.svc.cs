/*
 * Renders a stored report into a binary stream. The request's file name selects a Report row by
 * its template path inside a short unit of work. The injected engine then supplies a provider for
 * that report. The request's input values and optional schedule rows are packed into an OrlModel,
 * which the provider writes into an in-memory stream that is rewound for the caller.
 */
using System;
using System.IO;
using System.Linq;
using Calvanex.Reporting;
using Calvanex.Reporting.Entities;
using Calvanex.Reporting.Orl;
using Calvanex.Service.Contract.ReportingService;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.ServiceStack.Service;
using ServiceStack.ServiceInterface;

namespace Calvanex.Service.Implementation.ReportingService
{
    public class ReportingService : DataServiceBase, IReportingService
    {
        private readonly IReportEngine _reportEngine;

        public ReportingService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory, IReportEngine reportEngine) : base(
            unitOfWorkFactory, repositoryFactory)
        {
            if (reportEngine == null)
                throw new ArgumentNullException(nameof(reportEngine));
            _reportEngine = reportEngine;
        }

        [AddHeader(ContentType = "application/octet-stream")]
        public Stream Post(GenerateReport request)
        {
            Report report;
            using (UnitOfWork.Create())
            {
                // Only this lookup runs inside the unit of work; provider resolution and rendering
                // happen after it is disposed.
                report = RepositoryFactory.CreateFor<Report, int>().FirstOrDefault(r => r.TemplatePath == request.ReportFileName);
            }
            if (report == null)
                throw new InvalidOperationException($"Report {request.ReportFileName} not found");
            var provider = _reportEngine.GetReportProvider(report);
            if (provider == null)
                throw new InvalidOperationException($"Invalid report {request.ReportFileName}");

            // Each input becomes a name-to-array entry. Duplicate input names make ToDictionary
            // throw an ArgumentException, and a null InputValues throws before any rendering
            // starts.
            var orlModel = new OrlModel(request.InputValues.ToDictionary(k => k.Name, v => (object)v.Data.ToArray()));

            var scheduleModel = new ScheduleModel
            {
                AlternativeProfessionNames = request.AlternativeProfessionNames
            };
            // Partitions are assigned only when extra render values exist; otherwise
            // SchedulePartitions keeps whatever value ScheduleModel gives it by default.
            if (request.AdditionalRenderValues != null && request.AdditionalRenderValues.Count > 0)
            {
                scheduleModel.SchedulePartitions = request.AdditionalRenderValues.Select(e => new Calvanex.Reporting.SchedulePartition()
                    {
                        WorkerFullName = e.WorkerFullName,
                        WorkerProfession = e.WorkerProfession,
                        MaterialName = e.MaterialName,
                        LastPassed = e.LastPassed,
                        NextDate = e.NextDate
                    }).ToList();
            }

            orlModel.ScheduleModel = scheduleModel;

            var stream = new MemoryStream();
            provider.GenerateToStream(orlModel, stream);
            // Writing leaves the position at the end of the stream, so without rewinding the
            // caller would read no bytes.
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }
    }
}
