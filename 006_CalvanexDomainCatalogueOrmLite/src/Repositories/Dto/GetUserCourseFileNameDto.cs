/*
 * Projects Materials rows down to their file name column alone.
 */
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Materials")]
    public class GetUserCourseFileNameDto
    {
        public string FileName { get; set; }
    }
}
