
/*
 * Abstract base that holds only the name of a cached additional event.
 */
namespace Calvanex.Domain.Exam.Entities
{
    public abstract class CachedAdditionalEvent
    {
        public virtual string Name { get; set; }
    }
}
