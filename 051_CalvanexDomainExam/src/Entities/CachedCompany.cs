/*
 * Cached company record whose text form is its name, or empty when the name is null.
 */
namespace Calvanex.Domain.Exam.Entities
{
    public class CachedCompany
    {
        public virtual string Name { get; set; }
        public virtual string INN { get; set; }

        public override string ToString() => Name ?? string.Empty;
    }

}
