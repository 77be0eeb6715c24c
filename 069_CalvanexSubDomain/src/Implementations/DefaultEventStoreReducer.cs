/*
 * Applies stored events to domain state. Finish and error events close the current courses-update
 * queue item with a status and error code, and proxy-configuration events are passed on to the
 * configuration change service. Any other event type matches no case and is ignored.
 */
using Newtonsoft.Json;
using Calvanex.Sub.Domain.Entities;
using Calvanex.Sub.Domain.Repositories;

namespace Calvanex.Sub.Domain.Implementations;

public class DefaultEventStoreReducer : IEventStoreReducer
{
    private readonly IFetchAndUpdateCoursesUpdateQueueItemRepository _coursesUpdateQueueItemsRepository;
    private readonly ISubConfigurationChangeService _configurationChangeService;

    public DefaultEventStoreReducer(
        IFetchAndUpdateCoursesUpdateQueueItemRepository coursesUpdateQueueItemsRepository,
        ISubConfigurationChangeService configurationChangeService)
    {
        _coursesUpdateQueueItemsRepository = coursesUpdateQueueItemsRepository;
        _configurationChangeService = configurationChangeService;
    }

    public async Task ReduceAsync(EventType type, string payload,
        CancellationToken cancellationToken)
    {
        switch (type)
        {
            case EventType.FinishCoursesUpdate:
                await 
                    FinishCoursesUpdateAsync(CoursesUpdateQueueItemStatus.Success, 0, cancellationToken);
                break;

            case EventType.ErrorCoursesUpdate:
                // A non-numeric payload is recorded as -1: "42" gives 42, "abc" gives -1.
                if (!int.TryParse(payload, out var errorCode))
                    errorCode = -1;

                await
                    FinishCoursesUpdateAsync(CoursesUpdateQueueItemStatus.Failed, errorCode, cancellationToken);
                break;

            case EventType.ChangeNetworkProxyServerConfiguration:
                // Malformed JSON throws out of ReduceAsync; a payload that deserializes to null is
                // dropped in ChangeNetworkProxyServerConfigurationAsync.
                var changeConfigurationEvent =
                    JsonConvert.DeserializeObject<ChangeNetworkProxyServerConfigurationEvent>(payload);

                await ChangeNetworkProxyServerConfigurationAsync(changeConfigurationEvent, cancellationToken);
                break;
        }
    }

    private async Task FinishCoursesUpdateAsync(
        CoursesUpdateQueueItemStatus status,
        int errorCode,
        CancellationToken cancellationToken)
    {
        var courseUpdate = await
            _coursesUpdateQueueItemsRepository
            .FetchAsync(cancellationToken)
            .ConfigureAwait(false);

        // No current queue item means there is nothing to finish, so the event has no effect.
        if (courseUpdate is null)
            return;

        courseUpdate.Status = status;
        // Success always records error code 0.
        courseUpdate.Error = errorCode;
        // The archive and working directory are removed before the new status is saved.
        courseUpdate.RemoveZipArchiveAndMainDirectory();
        await _coursesUpdateQueueItemsRepository.UpdateAsync(courseUpdate, cancellationToken).ConfigureAwait(false);
    }

    private async Task ChangeNetworkProxyServerConfigurationAsync(
        ChangeNetworkProxyServerConfigurationEvent? changeConfigurationEvent,
        CancellationToken cancellationToken)
    {
        if (changeConfigurationEvent is null)
            return;

        await _configurationChangeService.ChangeAsync(changeConfigurationEvent, cancellationToken);
    }
}
