/*
 * Names the kinds of events, from employee, attempt and answer steps to proxy, style,
 * notification, course-update and package exchanges.
 */
namespace Calvanex.Exam.Domain.Entities;

public enum EventType
{
    /// <summary>
    /// No values are given, so members count from 0 in declaration order; inserting or reordering
    /// one changes the number of every later member.
    /// </summary>
    AddEmployee,
    AddAttempt,
    AcceptAnswer,
    FinishAttempt,
    FinalizeProfile,
    RemoveAttempt,
    ChangeProxyServerSettings,
    /// <summary>
    /// Value 7; the alias ChangeDefaultNodeCSSStyle below shares this number, so both names compare
    /// equal.
    /// </summary>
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
    PushRosMinTrudPackage,
    PullRosMinTrudPackage,
    PullRosMinTrudPackageResult,
    FlushAbsenceOfEmployeeMark,
    FinishProfilesAfterProctoringResultHasBeenReceived,
    FinishTimeOutAttemptsAndProfiles,
    /// <summary>
    /// The name the reducer uses; the journal carries the name above.
    /// </summary>
    ChangeDefaultNodeCSSStyle = ChangeDefaultNodeCSSStyleEvent
}
