/*
 * Applies event-store events to this service's state: an attempt removal deletes from the
 * repository, and settings events replace the process-wide proxy settings or CSS style in
 * GlobalState. ReduceAsync picks the handler by EventType and deserializes the JSON payload into
 * that event's type. Other event types are ignored.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Calvanex.EventStore;
using Calvanex.Exam.Domain.Entities;
using Calvanex.Exam.Domain.Entities.Events;
using Calvanex.Exam.Domain.Repositories;
using Calvanex.Exam.Domain.ValueObjects;

namespace Calvanex.Exam.Messaging;

public class EventStoreReducer : IEventStoreReducer
{
    public readonly IRepository<Attempt, Guid> _repository;

    public EventStoreReducer(IRepository<Attempt, Guid> repository)
    {
        _repository = repository;
    }

    public async Task ReduceAsync(EventType type, string payload, CancellationToken cancellationToken)
    {
        switch (type)
        {
            case EventType.RemoveAttempt:
                await RemoveAttemptAsync(JsonConvert.DeserializeObject<RemoveAttemptEvent>(payload), cancellationToken);
                break;
            case EventType.ChangeProxyServerSettings:
                ChangeProxyServerSettings(JsonConvert.DeserializeObject<ChangeProxyServerSettingsEvent>(payload));
                break;
            case EventType.ChangeDefaultNodeCSSStyle:
                ChangeDefaultNodeCSSStyle(JsonConvert.DeserializeObject<ChangeDefaultNodeCSSStyleEvent>(payload));
                break;
        }
    }

    private async Task RemoveAttemptAsync(RemoveAttemptEvent removeAttemptEvent, CancellationToken cancellationToken)
    {
        try
        {
            // Deletes through a stub that carries only the Id. A concurrency exception, such as
            // when the attempt is already gone, is swallowed, so replaying a removal is harmless.
            await _repository.DeleteAsync(new Attempt { Id = removeAttemptEvent.AttemptId }, cancellationToken);
        }
        catch (DbUpdateConcurrencyException) { }
    }

    private static void ChangeProxyServerSettings(ChangeProxyServerSettingsEvent e)
    {
        // Older or equal timestamps are dropped, so out-of-order delivery cannot roll the settings
        // back.
        if (GlobalState.ProxyServerSettings.Timestamp < e.Timestamp)
        {
            GlobalState.ProxyServerSettings = new ProxyServerSettings(e);
        }
    }

    private static void ChangeDefaultNodeCSSStyle(ChangeDefaultNodeCSSStyleEvent e)
    {
        // Unlike the proxy settings, there is no timestamp check here, so the last event applied
        // wins.
        GlobalState.CSSStyle = new DefaultNodeCSSStyle(e);
    }
}
