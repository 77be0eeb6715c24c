/*
 * Fetches exam-required course codes, each without its version part.
 */
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.OrmLite.Content
{
    public interface IExamRequiredCoursesProvider
    {
        ICollection<string> FetchCodesWithoutVersion();
    }
}
