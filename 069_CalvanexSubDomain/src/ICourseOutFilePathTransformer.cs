/*
 * Contract that maps a course path to another path string for output files.
 */
namespace Calvanex.Sub.Domain;

public interface ICourseOutFilePathTransformer
{
    string Transform(string coursePath);
}
