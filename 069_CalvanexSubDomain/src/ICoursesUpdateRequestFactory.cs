/*
 * Contract that builds a request string from a serialized payload, asynchronously.
 */
using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain;

public interface ICoursesUpdateRequestFactory
{
    Task<string> MakeAsync(string serialized, CancellationToken cancellationToken);
}
