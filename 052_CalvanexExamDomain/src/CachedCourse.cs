/*
 * Plain data holder for a cached course: its error limit, questions per ticket, version, and the
 * package files for tickets and questions.
 */
using Calvanex.Package;

namespace Calvanex.Exam.Domain
{
    public class CachedCourse
    {
        public int MaxErrors { get; set; }
        public int QuestionsInTicket { get; set; }
        public int Version { get; set; }
        public PackageFile[] Tickets { get; set; }
        public PackageFile[] Questions { get; set; }
        public bool? IsQuestionnaire { get; set; }
    }
}
