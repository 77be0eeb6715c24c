/*
 * Describes a report generator: its type, presenter, expected model type, format check, and output
 * written into a stream.
 */
using System;
using System.IO;

namespace Calvanex.Reporting
{
    public interface IReportProvider
    {
        bool CheckFormatConsistency();

        ReportType ReportType { get; }

        IReportPresenter Presenter { get; }

        Type ModelType { get; }

        void GenerateToStream(object model, Stream stream);

    }
}
