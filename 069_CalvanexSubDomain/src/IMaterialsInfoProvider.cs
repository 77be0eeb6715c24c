/*
 * Contract that lists material info for an item's generated output; DefaultMaterialsInfoProvider
 * implements it by reading each output file.
 */
using Calvanex.Package.Contracts;
using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain;

public interface IMaterialsInfoProvider
{
    Task<ICollection<MaterialInfo>> FetchAsync(CoursesUpdateQueueItem coursesUpdateQueueItem,
        CancellationToken cancellationToken);
}
