using System.IO;
using JALNOTIX.Core;
using Calvanex.Core.Properties;

namespace Calvanex.Core
{
    /// <summary>
    /// Routes of the local microservices the legacy program calls over CalvanexHttpRequest:
    /// Calvanex.Sub (course and catalogue updates), Calvanex.Auth (LDAP) and Calvanex.Exam (LMS
    /// employee activity), each on the management host and its port setting; and the Sub
    /// service's config file the update policies rewrite.
    /// </summary>
    public partial class CalvanexPaths
    {
        private static string MicroserviceUri(ushort port)
        {
            return "http://" + Settings.Default.CalvanexCoreCalvanexDefaultManagementServiceHost + ":" + port;
        }

        public static string CalvanexSubServiceUri { get { return MicroserviceUri(Settings.Default.CalvanexSubMicroservicePort); } }

        public static string CalvanexAuthServiceUri { get { return MicroserviceUri(Settings.Default.CalvanexAuthMicroservicePort); } }

        public static string CalvanexExamServiceUri { get { return MicroserviceUri(Settings.Default.CalvanexExamMicroservicePort); } }

        public static string CalvanexCatalogUpdateViaInternetUri { get { return CalvanexSubServiceUri + "/api/catalog/update-via-internet"; } }

        public static string CalvanexCoursesStartUpdateViaInternet { get { return CalvanexSubServiceUri + "/api/courses/start-update-via-internet"; } }

        public static string CalvanexCoursesMakeUpdateRequest { get { return CalvanexSubServiceUri + "/api/courses/make-update-request"; } }

        public static string CalvanexCoursesStartUpdateViaZipArchive { get { return CalvanexSubServiceUri + "/api/courses/start-update-via-zip-archive"; } }

        /// <value>Where the proxy (nginx) passes the zip archive upload on: the Sub service takes the file and starts the update.</value>
        public static string CalvanexCoursesStartUpdateViaZipArchiveProxy { get { return CalvanexSubServiceUri + "/api/courses/upload-and-start-update-via-zip-archive"; } }

        public static string CalvanexCheckLaunchedOperations { get { return CalvanexSubServiceUri + "/api/courses/check-launched-operations"; } }

        public static string CalvanexCancelOperationUri { get { return CalvanexSubServiceUri + "/api/courses/cancel"; } }

        public static string CalvanexLdapAuthenticateUri { get { return CalvanexAuthServiceUri + "/api/ldap/authenticate"; } }

        public static string CalvanexSearchLdapUserByLoginUri { get { return CalvanexAuthServiceUri + "/api/ldap/users/search/login"; } }

        public static string CalvanexVirtualSearchLdapUsersUri { get { return CalvanexAuthServiceUri + "/api/ldap/users/search/virtual"; } }

        public static string CalvanexExamChangeUserActivityUri { get { return CalvanexExamServiceUri + "/api/lmsintegration/change-activity"; } }

        public static string CalvanexSubMicroserviceConfigPath { get { return Path.Combine(PlatformPaths.Default.CalvanexSub, "appsettings.json"); } }
    }
}
