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
        PreshiftBriefingEnterNumber
    }
}
