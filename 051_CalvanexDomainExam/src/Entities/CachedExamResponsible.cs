/*
 * Cached record holding one full name, printed as that name, or empty.
 */
namespace Calvanex.Domain.Exam.Entities
{
    public class CachedExamResponsible
    {
        public virtual string FullName { get; set; }

        public override string ToString() => FullName ?? string.Empty;
    }

}
