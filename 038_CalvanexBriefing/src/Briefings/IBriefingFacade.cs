/*
 * Briefing package contract: a document-based facade with questions that adds a theme provider and
 * the streaming-content stream.
 */
using System.IO;
using Calvanex.Briefing.Stubs;
using Calvanex.Courses;

namespace Calvanex.Briefing.Briefings
{
    public interface IBriefingFacade: IDocumentBasedFacade, IQuestionFacade
    {
        ICourseMemberProvider<BriefingTheme> Themes { get; }

        Stream GetStreamingContent();
    }
}
