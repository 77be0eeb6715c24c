/*
 * Exposes a briefing package read through the document-based base facade. The constructor builds
 * providers for themes and questions over the package's /themes and /questions directories,
 * passing the base cache entry and version.
 */
using Calvanex.Briefing.Stubs;
using Calvanex.Courses;
using Calvanex.Courses.Package;
using System.IO;

namespace Calvanex.Briefing.Briefings
{
    public class EbpBriefingFacade : DocumentBasedFacadeBase, IBriefingFacade
    {
        public EbpBriefingFacade(ICoursePackageReader reader): base(reader)
        {
            // Themes receive this facade typed as IBriefingFacade, while questions only receive it
            // as an IMaterialDirectoryFacade.
            this.Themes = new CourseMemberProvider<IBriefingFacade, BriefingTheme, BriefingThemeStub>(this.MaterialDirectory.GetDirectory("/themes"), this, this.CacheEntry, this.Version);
            this.Questions = new CourseMemberProvider<IMaterialDirectoryFacade, BriefingQuestion, BriefingQuestionStub>(this.MaterialDirectory.GetDirectory("/questions"), this, this.CacheEntry, this.Version);
        }

        public ICourseMemberProvider<BriefingTheme> Themes { get; }

        public ICourseMemberProvider<BriefingQuestion> Questions { get; }

        /// <summary>
        /// Opens the package's '/.streaming-content-zip' file unbuffered and leaves the returned
        /// stream for the caller to dispose.
        /// </summary>
        public Stream GetStreamingContent()
        {
            return this.MaterialDirectory.GetFile("/.streaming-content-zip").OpenUnbuffered();
        }
    }
}
