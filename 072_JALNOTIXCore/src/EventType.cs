/*
 * Numbers the event kinds that are handed, together with a string payload, to
 * IEventStoreReducer.Reduce. The values are explicit and run without gaps from 0 to 32. If these
 * numbers are stored, existing members must keep their values, and new kinds belong at the end.
 * Several members pair a request with a matching Result member, such as PushTestNotification and
 * PushTestNotificationResult.
 */
namespace JALNOTIX.Core
{
    public enum EventType
    {
        AddEmployee = 0,
        AddAttempt = 1,
        AcceptAnswer = 2,
        FinishAttempt = 3,
        FinalizeProfile = 4,
        RemoveAttempt = 5,
        ChangeProxyServerSettings = 6,
        ChangeDefaultNodeCSSStyleEvent = 7,
        PushTestNotification = 8,
        PushTestNotificationResult = 9,
        SendFileViaNetwork = 10,
        SendFileViaNetworkResult = 11,
        SendNotifications = 12,
        MarkNotificationsAsSentOnce = 13,
        TryUpdateEmployee = 14,
        RemoveProfileTag = 15,
        SendNotificationBackupFailed = 16,
        RenameProfileTag = 17,
        DeleteCourse = 18,
        UpdateCatalogueFile = 19,
        FinishCoursesUpdate = 20,
        ErrorCoursesUpdate = 21,
        SendNotificationBackupSuccess = 22,
        StartNotify = 23,
        ChangeNetworkProxyServerConfiguration = 24,
        RestartRequest = 25,
        PushRosMinTrudPackage = 26,
        PullRosMinTrudPackage = 27,
        PullRosMinTrudPackageResult = 28,
        FlushAbsenceOfEmployeeMark = 29,
        FinishProfilesAfterProctoringResultHasBeenReceived = 30,
        FinishTimeOutAttemptsAndProfiles = 31,
        NotificationEmailBatchScheduled = 32
    }
}
