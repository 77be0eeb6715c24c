/*
 * Returns the course names found in an item's zip content and whether that content is valid.
 */
using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain;

public interface ICoursesFromZipProvider
{
    (string[] coursesNames, bool valid) FetchCoursesNamesAndValidContentOrNot(CoursesUpdateQueueItem coursesUpdateQueueItem);
}
