/*
 * Contract for rendering filtered archive results to a file and opening named files as streams.
 */
namespace Calvanex.Domain.Exam.Archive {
    using System.IO;

    public interface IProtocolTestResultReportRender {
        string RenderToFile(ArchiveResultFilter filter, bool splitResultsByPages);
        Stream OpenSourcesStream(string fileName);

    }
}
