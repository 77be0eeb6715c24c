/*
 * Returns a version string.
 */
namespace Calvanex.Exam.Domain;

public interface IVersionProvider
{
    string Get();
}
