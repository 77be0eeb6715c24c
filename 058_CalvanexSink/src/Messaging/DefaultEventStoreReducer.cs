/*
 * Deserializes each payload with Json.NET into the event class of its type and calls the matching
 * service. The request cases then report back through IManualEventStoreProducer. Their anonymous
 * objects become the JSON that readers of the Sink's journal parse, so the property names must
 * stay as they are. Failure handling differs per case: some cases catch failures and report them,
 * while others let them reach the consumer, which logs the failure and still commits the event.
 */
using Newtonsoft.Json;
using Calvanex.Sink.Domain;
using Calvanex.Sink.Domain.Entities;
using Calvanex.Sink.Domain.ValueObjects;

namespace Calvanex.Sink.Messaging;

/// <summary>
/// Carries out the events the web program sends to the Sink and answers each asynchronous
/// operation with its result event. Other event types are ignored.
/// </summary>
public class DefaultEventStoreReducer : IEventStoreReducer
{
    private readonly INotificationServiceFactory _notificationServiceFactory;
    private readonly IHttpFileService _httpFileService;
    private readonly IPushRosMinTrudService _pushRosMinTrudService;
    private readonly IPullRosMinTrudService _pullRosMinTrudService;
    private readonly ISinkConfigurationChangeService _configurationChangeService;
    private readonly IManualEventStoreProducer _producer;

    public DefaultEventStoreReducer(INotificationServiceFactory notificationServiceFactory, IHttpFileService httpFileService,
        IPushRosMinTrudService pushRosMinTrudService, IPullRosMinTrudService pullRosMinTrudService,
        ISinkConfigurationChangeService configurationChangeService, IManualEventStoreProducer producer)
    {
        _notificationServiceFactory = notificationServiceFactory;
        _httpFileService = httpFileService;
        _pushRosMinTrudService = pushRosMinTrudService;
        _pullRosMinTrudService = pullRosMinTrudService;
        _configurationChangeService = configurationChangeService;
        _producer = producer;
    }

    public async Task ReduceAsync(EventType type, string payload, CancellationToken cancellationToken)
    {
        // Types without a case fall through the switch and do nothing, so the consumer commits
        // them as handled.
        switch (type)
        {
            case EventType.SendNotifications:
            {
                // No result event is produced here. A send failure propagates to the consumer and
                // is only logged.
                var batch = JsonConvert.DeserializeObject<EmailNotificationBatch>(payload);
                await _notificationServiceFactory.Make().SendAsync(batch.NotificationSettings, batch.Notifications.ToArray());
                break;
            }
            case EventType.PushTestNotification:
            {
                var batch = JsonConvert.DeserializeObject<AsyncEmailNotificationBatch>(payload);
                // Starts as success. Any exception, cancellation included, turns it into a failure
                // carrying the exception's message, and the result event is produced either way.
                var (success, message) = (true, "");
                try
                {
                    await _notificationServiceFactory.Make().SendAsync(batch.NotificationSettings, batch.Notifications.ToArray());
                }
                catch (Exception e)
                {
                    (success, message) = (false, e.Message);
                }

                await _producer.ProduceAsync(EventType.PushTestNotificationResult,
                    new { batch.AsyncOperationId, Success = success, Message = message, batch.NodeId }, cancellationToken);
                break;
            }
            case EventType.SendFileViaNetwork:
            {
                var e = JsonConvert.DeserializeObject<SendHttpFileViaNetworkEvent>(payload);
                // Status stays Failed if SendAsync throws. Cancellation is excluded from the catch
                // and propagates, so no result event is produced in that case. MessageToLog
                // carries the full exception text beside the short message.
                var (status, description, messageToLog) = (SendHttpFileStatus.Failed, "", "");
                try
                {
                    (status, description) = await _httpFileService.SendAsync(e, cancellationToken);
                }
                catch (Exception exception) when (exception is not OperationCanceledException)
                {
                    (description, messageToLog) = (exception.Message, exception.ToString());
                }

                await _producer.ProduceAsync(EventType.SendFileViaNetworkResult,
                    new { e.AsyncOperationId, Status = status, Message = description, MessageToLog = messageToLog, e.CalvanexNodeName }, cancellationToken);
                break;
            }
            case EventType.PushRosMinTrudPackage:
            {
                var e = JsonConvert.DeserializeObject<PushRosMinTrudPackageEvent>(payload);
                // Exceptions from PushAsync propagate without a result event, unlike the test
                // notification and file cases.
                var (status, description) = await _pushRosMinTrudService.PushAsync(e, cancellationToken);
                await _producer.ProduceAsync(EventType.SendFileViaNetworkResult,
                    new { e.AsyncOperationId, Status = status, Message = description, CalvanexNodeName = e.NodeName }, cancellationToken);
                break;
            }
            case EventType.PullRosMinTrudPackage:
            {
                var e = JsonConvert.DeserializeObject<PullRosMinTrudPackageEvent>(payload);
                // As with the push, an exception skips the result event. The result echoes NodeId
                // and FilePath from the request.
                var (status, description) = await _pullRosMinTrudService.PullAsync(e, cancellationToken);
                await _producer.ProduceAsync(EventType.PullRosMinTrudPackageResult,
                    new { e.AsyncOperationId, e.NodeId, e.FilePath, Status = status, Message = description }, cancellationToken);
                break;
            }
            case EventType.ChangeNetworkProxyServerConfiguration:
            {
                var e = JsonConvert.DeserializeObject<ChangeNetworkProxyServerConfigurationEvent>(payload);
                // A payload of JSON null deserializes to null and is dropped without any result.
                if (e != null)
                {
                    await _configurationChangeService.ChangeAsync(e, cancellationToken);
                }
                break;
            }
        }
    }
}
