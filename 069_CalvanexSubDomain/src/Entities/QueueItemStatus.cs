namespace Calvanex.Sub.Domain.Entities;

/// <summary>
/// The two statuses that end a queue item: an item in neither is still queued or running.
/// </summary>
public static class QueueItemStatus
{
    public const CoursesUpdateQueueItemStatus Done = CoursesUpdateQueueItemStatus.Success;
    public const CoursesUpdateQueueItemStatus Failed = CoursesUpdateQueueItemStatus.Failed;
}
