/*
 * Defines the event type codes and the stored Event record, whose factories build catalog-update
 * and restart-request events as text.
 */
using Newtonsoft.Json;

namespace Calvanex.Sub.Domain.Entities;

public enum EventType
{
    AddEmployee,
    AddAttempt,
    AcceptAnswer,
    FinishAttempt,
    FinalizeProfile,
    RemoveAttempt,
    ChangeProxyServerSettings,
    ChangeDefaultNodeCSSStyleEvent,
    PushTestNotification,
    PushTestNotificationResult,
    SendFileViaNetwork,
    SendFileViaNetworkResult,
    SendNotifications,
    MarkNotificationsAsSentOnce,
    TryUpdateEmployee,
    RemoveProfileTag,
    SendNotificationBackupFailed,
    RenameProfileTag,
    DeleteCourse,
    UpdateCatalogueFile,
    FinishCoursesUpdate,
    ErrorCoursesUpdate,
    SendNotificationBackupSuccess,
    StartNotify,
    ChangeNetworkProxyServerConfiguration,
    RestartRequest,
    SendRosMinTrudPackage,
    PullRosMinTrudPackage,
    PullRosMinTrudPackageResult,
    FlushAbsenceOfEmployeeMark,
    FinishProfilesAfterProctoringResultHasBeenReceived,
    FinishTimeOutAttemptsAndProfiles
}

public class Event : Entity<int>
{
    public string Content { get; set; }
    public long Seq { get; set; }

    public static Event MakeUpdateCatalogEvent(string catalogFileName)
    {
        // Only the file name is kept, so /cat/x.ccat becomes x.ccat.
        return Create(EventType.UpdateCatalogueFile, new {FileName = Path.GetFileName(catalogFileName)});
    }

    public static Event MakeRestartRequestEvent()
    {
        return Create(EventType.RestartRequest, new {AppName = "Calvanex.Sub (microservice)"});
    }

    private static Event Create<T>(EventType type, T entity)
    {
        // Content is the numeric type code, the literal separator text, then the JSON body. For
        // example, UpdateCatalogueFile is 19, which gives
        // 19event-type-separator{"FileName":"x.ccat"}. Reordering EventType members changes these
        // codes. Seq comes from EventQueueSequence.Increment at creation.
        return new Event
        {
            Timestamp = DateTime.UtcNow,
            Seq = EventQueueSequence.Increment(),
            Content = $"{(int) type}event-type-separator{JsonConvert.SerializeObject(entity)}"
        };
    }
}
