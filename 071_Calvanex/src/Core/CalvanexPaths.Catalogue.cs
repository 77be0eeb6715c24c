/*
 * Adds the node-local folder of excerpts and the addresses of the Calvanex.Stat service. Each
 * address is rebuilt from settings on every read: plain http, the management host and the Stat
 * port, then the route.
 */
using System.IO;
using JALNOTIX.Core;
using Calvanex.Core.Properties;

namespace Calvanex.Core
{
    /// <summary>
    /// What the catalogue (006) reads besides the paths of CalvanexPaths.cs: the node's folder of
    /// normative excerpts (beside courses and normatives) and the routes of the Calvanex.Stat
    /// microservice (user activity and heatmaps).
    /// </summary>
    public partial class CalvanexPaths
    {
        /// <summary>
        /// An instance property, unlike the static addresses below. It gives the root's excerpts
        /// directory as PlatformPaths.GetNodeLocalDirectory resolves it for the current node name.
        /// </summary>
        public string Excerpts
        {
            get { return PlatformPaths.GetNodeLocalDirectory(Path.Combine(PlatformPaths.Root, "excerpts"), PlatformPaths.NodeName); }
        }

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
