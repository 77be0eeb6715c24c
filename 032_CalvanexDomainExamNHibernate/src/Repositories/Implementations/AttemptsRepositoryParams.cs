/*
 * Carries an archive result filter plus Skip and Take counts, a plain paging parameter holder.
 */
using Calvanex.Domain.Exam.Archive;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    public class AttemptsRepositoryParams
    {
        public ArchiveResultFilter Filter { get; set; }
        public int Skip { get; set; }
        public int Take { get; set; }
    }
}
