using Calvanex.Core.Properties;

namespace Calvanex.Core
{
    /// <summary>
    /// Routes of the Calvanex.Stat microservice (user activity and heatmaps).
    /// </summary>
    public partial class CalvanexPaths
    {
        public static string CalvanexStatServiceUri
        {
            get { return "http://" + Settings.Default.CalvanexCoreCalvanexDefaultManagementServiceHost + ":" + Settings.Default.CalvanexStatMicroservicePort; }
        }

        public static string CalvanexUserActivityTrackUri { get { return CalvanexStatServiceUri + "/api/useractivity/track"; } }

        public static string CalvanexUserActivityFetchByCoursesUri { get { return CalvanexStatServiceUri + "/api/useractivity/fetch-by-courses"; } }

        public static string CalvanexUserAggregatedActivityFetchByCoursesUri { get { return CalvanexStatServiceUri + "/api/useractivity/fetch-aggregated-by-courses"; } }

        public static string CalvanexUserActivityFetchByCoursesWithIntervalUri { get { return CalvanexStatServiceUri + "/api/useractivity/fetch-by-courses-with-interval"; } }

        public static string CalvanexUserActivityFetchByTopicsUri { get { return CalvanexStatServiceUri + "/api/useractivity/fetch-by-topics"; } }

        public static string CalvanexUserLastVersionCoursesUri { get { return CalvanexStatServiceUri + "/api/useractivity/fetch-last-version-courses"; } }

        public static string CalvanexDemoMouseMovementsHeatmapsBySourceUri { get { return CalvanexStatServiceUri + "/api/heatmaps/demo-mouse-movements-by-source"; } }
    }
}
