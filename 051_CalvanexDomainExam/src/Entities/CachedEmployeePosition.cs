/*
 * Cached position holding a name and a group chain string. Its text form is the name, or empty.
 */
namespace Calvanex.Domain.Exam.Entities
{
    public class CachedEmployeePosition
    {
        public virtual string Name { get; set; }
        
        public virtual string GroupChain { get; set; }

        public override string ToString() => Name ?? string.Empty;
    }

}
