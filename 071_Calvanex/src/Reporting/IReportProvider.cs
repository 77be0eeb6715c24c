using System;
using System.IO;

namespace Calvanex.Reporting
{
    /// <summary>
    /// Defines an interface of report provider
    /// </summary>
    public interface IReportProvider
    {
        /// <summary>
        /// Gets a report provider instance name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets a rerpot provider type
        /// </summary>
        ReportType ReportType { get; }

        /// <summary>
        /// Gets a presenter object
        /// </summary>
        IReportPresenter Presenter { get; }

        /// <summary>
        /// Gets a report model type
        /// </summary>
        Type ModelType { get; }

        /// <summary>
        /// Generates a report as stream
        /// </summary>
        /// <param name="model">Report model which needs to generate</param>
        /// <param name="stream">Stream the report is written to</param>
        void GenerateToStream( object model, Stream stream );
    }
}
