/*
 * Plain code-and-name pair that Include returns when a course is added.
 */
using System.Linq.Expressions;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public class CreateCourseDto
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
