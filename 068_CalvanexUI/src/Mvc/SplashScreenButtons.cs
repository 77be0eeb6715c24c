namespace Calvanex.UI.Mvc
{
    /// <summary>
    /// Names of buttons on SplashScreen.
    /// </summary>
    public enum SplashscreenButtons
    {
        /// <summary>
        /// Name of "PersonalBriefing" template button in Remote/Splashscreen.cshtml.
        /// </summary>
        PersonalBriefing,

        /// <summary>
        /// Name of "GroupBriefing" template button in Remote/Splashscreen.cshtml.
        /// </summary>
        GroupBriefing,

        /// <summary>
        /// Name of "Prepare" template button in Remote/Splashscreen.cshtml.
        /// </summary>
        Prepare,

        /// <summary>
        /// Name of "ScheduleObserver" template button in Remote/Splashscreen.cshtml.
        /// </summary>
        ScheduleObserver,

        /// <summary>
        /// Name of "AdvertObserver" template button in Remote/Splashscreen.cshtml.
        /// </summary>
        AdvertObserver,

        /// <summary>
        /// Name of "PreshiftBriefingListSelect" template button in Remote/Splashscreen.cshtml.
        /// </summary>
        PreshiftBriefingListSelect,

        /// <summary>
        /// Name of "PreshiftBriefingEnterNumber" template button in Remote/Splashscreen.cshtml.
        /// </summary>
        PreshiftBriefingEnterNumber,

        /// <summary>
        /// Name of the "Default" destination of the authorization views (AuthUser).
        /// </summary>
        Default,

        /// <summary>
        /// Name of the "WorkersWithCards" destination of the authorization views (AuthUser).
        /// </summary>
        WorkersWithCards,

        /// <summary>
        /// Name of the "WorkerStack" destination of the authorization views (AuthUser).
        /// </summary>
        WorkerStack,

        /// <summary>
        /// Name of the "Preshift" destination of the authorization views (AuthUser).
        /// </summary>
        Preshift,

        /// <summary>
        /// Name of the "PreshiftBriefing" destination of the authorization views (AuthUser).
        /// </summary>
        PreshiftBriefing,

        /// <summary>
        /// Name of the "PreshiftBriefingPassageManagmentSelect" destination of the authorization views (AuthUser).
        /// </summary>
        PreshiftBriefingPassageManagmentSelect,

        /// <summary>
        /// Name of the "AdminPanelAppealsByDates" destination of the authorization views (AuthUser).
        /// </summary>
        AdminPanelAppealsByDates,

        /// <summary>
        /// Name of the "ManagerVisitor" destination of the authorization views (AuthUser).
        /// </summary>
        ManagerVisitor,

        /// <summary>
        /// Name of the "ManagerIncognito" destination of the authorization views (AuthUser).
        /// </summary>
        ManagerIncognito
    }
}
