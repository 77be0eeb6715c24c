using System.IO;

namespace Calvanex.Briefing.Journal
{
    /// <summary>
    /// Writes a report (journal) to a stream; RenderTemplateResult sends it as a download.
    /// </summary>
    public interface IReportGenerator
    {
        void GenerateToStream(Stream stream);
    }
}
