/*
 * Carries the new version, ticket count and file name written after ticket generation.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public class UpdateCreatedCourseAfterTicketsGeneratedDto
    {
        public int Version { get; set; }
        public int CourseTicketsCount { get; set; }
        public string FileName { get; set; }
    }
}
