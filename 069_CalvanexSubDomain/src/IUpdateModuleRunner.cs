/*
 * Contract that launches the external update module for a queued item, synchronously.
 */
using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain;

public interface IUpdateModuleRunner
{
    void Update(CoursesUpdateQueueItem coursesUpdateQueueItem);
}
