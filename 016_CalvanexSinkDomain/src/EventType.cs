namespace Calvanex.Sink.Domain
{
    /// <summary>
    /// The number of each type is what travels in an event's content ("12event-type-separator{...}"),
    /// the same numbers as the other programs on the event store use; new members go at the end.
    /// </summary>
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
        /// <summary>Restart request, read by the supervisor.</summary>
        РестартСервиса = 25,
        PushRosMinTrudPackage = 26,
        PullRosMinTrudPackage = 27,
        PullRosMinTrudPackageResult = 28,
        FlushAbsenceOfEmployeeMark = 29,
        FinishProfilesAfterProctoringResultHasBeenReceived = 30,
        FinishTimeOutAttemptsAndProfiles = 31
    }
}
