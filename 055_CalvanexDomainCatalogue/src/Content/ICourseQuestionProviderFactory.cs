/*
 * Creates a question provider bound to a single course.
 */
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.Content
{
    public interface ICourseQuestionProviderFactory
    {
        ICourseQuestionProvider Create(Course course);
    }
}
