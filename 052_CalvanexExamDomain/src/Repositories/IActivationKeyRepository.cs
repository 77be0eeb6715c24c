/*
 * Reads the activation key as a string, asynchronously.
 */
namespace Calvanex.Exam.Domain.Repositories;

public interface IActivationKeyRepository
{
    Task<string> GetAsync();
}
