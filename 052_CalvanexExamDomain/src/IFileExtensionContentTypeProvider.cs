/*
 * Returns a content type string for a file path.
 */
namespace Calvanex.Exam.Domain;

public interface IFileExtensionContentTypeProvider
{
    string Get(string path);
}
