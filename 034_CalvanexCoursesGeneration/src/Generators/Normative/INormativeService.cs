/*
 * One method, GenerateNormative, that takes an open MySQL connection, a URL prefix, course
 * information and an output path.
 */
using Calvanex.Domain.Catalogue;
using MySql.Data.MySqlClient;

namespace Calvanex.Courses.Generation.Generators.Normative
{
    public interface INormativeService
    {
        void GenerateNormative(MySqlConnection conn, string urlPrefix, CourseInfo info, string output);
    }
}
