/*
 * Builds the file-system layout of one node from its PlatformPaths: data folders under the root
 * resolved per node, the proxy's config, certificate and log paths, and notification template
 * files. It also holds static service and server addresses read once from settings. Instances come
 * from Default, from OfNode (cached per node name) or from OfLocation (new each time). Directory
 * properties with public setters can be changed after construction, and the computed properties
 * read them again on each get.
 */
using System.IO;
using JALNOTIX.Core;
using Calvanex.Core.Properties;
using System.Collections.Concurrent;

namespace Calvanex.Core
{
    public partial class CalvanexPaths
    {
		static CalvanexPaths()
		{
			Default = new CalvanexPaths(PlatformPaths.Default);

			// The template receives the management host as format argument 0 and the port as
			// argument 1.
			CalvanexServiceUri = string.Format(Settings.Default.CalvanexCoreCalvanexDefaultManagementServiceUriTemplate,
				Settings.Default.CalvanexCoreCalvanexDefaultManagementServiceHost,
				Settings.Default.CalvanexCoreCalvanexDefaultManagementServicePort);

            CalvanexClusterServiceName = Settings.Default.CalvanexCoreCalvanexClusterDefaultManagementServicePath;
            // The cluster URI is the service URI with the cluster path appended after a slash.
            CalvanexClusterServiceUri = CalvanexServiceUri + "/" + CalvanexClusterServiceName;

            // A configured host of "(any)" is replaced by the client default host; any other value
            // is used as is.
            ServerHost = Settings.Default.CalvanexConfigurationCalvanexServerHost == "(any)" ?
                Settings.Default.CalvanexCoreCalvanexClientDefaultServerHost : Settings.Default.CalvanexConfigurationCalvanexServerHost;

            CalvanexBaseUri = ServerHost + ":" + Settings.Default.CalvanexConfigurationCalvanexServerPort;
		}

        public static string CalvanexServiceUri { get; private set; }

        public static string CalvanexClusterServiceName { get; private set; }

        public static string CalvanexClusterServiceUri { get; private set; }

        public static string CalvanexBaseUri { get; private set; }

        public static string ServerHost { get; private set; }

        public static CalvanexPaths Default { get; private set; }

		/// <summary>
		/// Cache for OfNode, keyed by node name, so repeated calls for a node share one instance
		/// and any changes made through its setters.
		/// </summary>
		private static ConcurrentDictionary<string, CalvanexPaths> _ofNodes = new ConcurrentDictionary<string, CalvanexPaths>();

		public static CalvanexPaths OfLocation(string location, string nodeName)
		{
			// Unlike OfNode, this builds a fresh uncached instance on every call.
			return new CalvanexPaths(PlatformPaths.OfLocation(location, nodeName));
		}

		public static CalvanexPaths OfExecutingModule()
		{
			// Returns null when no module is executing, so callers must check before using the
			// result.
			if (PContext.ExecutingModule == null) return null;

			return OfNode(PContext.ExecutingModule.Context.NodeName);
		}

		public static CalvanexPaths OfNode(string nodeName)
		{
			return _ofNodes.GetOrAdd(nodeName, name => new CalvanexPaths(PlatformPaths.OfNode(nodeName)));
		}

        public CalvanexPaths(PlatformPaths platformPaths)
        {
            // The data folders are resolved with GetNodeLocalDirectory for this node name, while
            // the proxy paths below are joined directly under the root.
            PlatformPaths = platformPaths;
            Courses = PlatformPaths.GetNodeLocalDirectory(Path.Combine(platformPaths.Root, "courses"), platformPaths.NodeName);
            Normatives = PlatformPaths.GetNodeLocalDirectory(Path.Combine(platformPaths.Root, "normatives"), platformPaths.NodeName);
            Reports = PlatformPaths.GetNodeLocalDirectory(Path.Combine(platformPaths.Root, "reports"), platformPaths.NodeName);
			Backup = PlatformPaths.GetNodeLocalDirectory(Path.Combine(platformPaths.Root, "backup"), platformPaths.NodeName);
			// The catalogue update file sits in the update folder and is not resolved per node.
			CatalogueUpdateFile = Path.Combine(platformPaths.Update, "catalogue.ecc");
			Nginx = Path.Combine(PlatformPaths.Root, "nginx-1.10.0");
			NginxConf = Path.Combine(Nginx, @"conf/nginx.conf");
			NginxConfTemplate = Path.Combine(Nginx, @"conf/nginx-template.conf");
			NginxNodeConfTemplate = Path.Combine(Nginx, @"conf/nginx-node-template.conf");
			NginxLogs = Path.Combine(Nginx, "logs");
			NginxBriefings = Path.Combine(Nginx, "briefings");
			NginxExe = "briefing-nginx";
			// The executable name gets the .exe suffix only on Windows.
			if (Platform.IsWindows) NginxExe += ".exe";
			// The certificate and key both live in conf/cert under the proxy folder, next to
			// PassphraseFile.
			NginxConfCertCatalogue = Path.Combine(Nginx, @"conf/cert");
			SslCertFile = Path.Combine(NginxConfCertCatalogue, @"server.crt");
			PrivateKeyFile = Path.Combine(NginxConfCertCatalogue, @"server.key");
        }

        /// <summary>
        /// The platform layout this instance was built from; the paths are derived from its Root,
        /// Data, Update and NodeName.
        /// </summary>
        public PlatformPaths PlatformPaths { get; private set; }

		///<value>Path to the courses directory</value>
		public string Courses { get; set; }

		///<value>Path to the normatives directory</value>
		public string Normatives { get; set; }

		///<value>Path to the reports directory</value>
		public string Reports { get; set; }

		///<value>Path to the backup directory</value>
		public string Backup { get; set; }

		///<value>Path to the catalogue update file</value>
		public string CatalogueUpdateFile { get; private set; }

		/// <summary>
		/// Root of the bundled proxy folder; the other proxy paths and the certificate paths are
		/// derived from it in the constructor.
		/// </summary>
		public string Nginx { get; private set; }

		public string NginxExe { get; private set; }

		public string NginxConf { get; private set; }

		/// <summary>
		/// Templates for the main and the per-node proxy configuration; both have public setters
		/// and can be pointed elsewhere.
		/// </summary>
		public string NginxConfTemplate { get; set; }

		public string NginxNodeConfTemplate { get; set; }

		public string NginxLogs { get; set; }

		public string NginxConfCertCatalogue { get; set; }

		public string SslCertFile { get; set; }

		public string PrivateKeyFile { get; set; }

		public string NginxBriefings { get; set; }

		///<value>Folder of the stored exam protocols; the results name their protocol by a path relative to it</value>
		public string ProtocolsStoreDir { get { return PlatformPaths.GetNodeLocalDirectory(Path.Combine(PlatformPaths.Root, "protocols"), PlatformPaths.NodeName); } }

		///<value>Name of the courses catalogue file in a materials source (update)</value>
		public string CoursesCatalogueUpdateFileName { get { return "courses.xml"; } }

		///<value>Name of the normatives catalogue file in a materials source (update)</value>
		public string NormativesCatalogueUpdateFileName { get { return "normatives.xml"; } }

		///<value>Name of the JSON catalogue file in a materials source; the catalogue service reads it under the data folder</value>
		public string CatalogJsonUpdateFileName { get { return "catalog.json"; } }

		///<value>The courses catalogue last applied, read again when the schema is initialized</value>
		public string CoursesCatalogueInitFile { get { return Path.Combine(Courses, CoursesCatalogueUpdateFileName); } }

		///<value>The normatives catalogue last applied, read again when the schema is initialized</value>
		public string NormativesCatalogueInitFile { get { return Path.Combine(Normatives, NormativesCatalogueUpdateFileName); } }

		///<value>The JSON catalogue last applied (data folder, where the catalogue service loads it from)</value>
		public string CatalogJsonInitFile { get { return Path.Combine(PlatformPaths.Data, CatalogJsonUpdateFileName); } }

		///<value>List of exam areas (XML)</value>
		public string ExamAreasListFile { get { return Path.Combine(Courses, "examareas.xml"); } }

		///<value>List of predefined profiles (XML)</value>
		public string ProfileListFile { get { return Path.Combine(PlatformPaths.Data, "profiles.xml"); } }

		///<value>The proxy's key passphrase file, named by the nginx templates as cert/passphrase</value>
		public string PassphraseFile { get { return Path.Combine(NginxConfCertCatalogue, "passphrase"); } }

		///<value>Folder of the e-mail notification templates</value>
		public string NotificationTemplates { get { return Path.Combine(PlatformPaths.Data, "notifications"); } }

		/// <summary>
		/// The notification templates come in pairs of ru-RU and en-US text files under the data
		/// folder's notifications directory, one pair per kind of notice.
		/// </summary>
		public string EmployeeNotificationTemplatesRuFilePath { get { return Path.Combine(NotificationTemplates, "employee.ru-RU.txt"); } }

		public string EmployeeNotificationTemplatesEnFilePath { get { return Path.Combine(NotificationTemplates, "employee.en-US.txt"); } }

		public string SupervisorsNotificationTemplatesRuFilePath { get { return Path.Combine(NotificationTemplates, "supervisors.ru-RU.txt"); } }

		public string SupervisorsNotificationTemplatesEnFilePath { get { return Path.Combine(NotificationTemplates, "supervisors.en-US.txt"); } }

		/// <summary>
		/// Study-flow templates are split by recipient: the employee and the responsible person
		/// each get a ru-RU and an en-US file.
		/// </summary>
		public string StudyFlowEmployeeNotificationTemplatesRuFilePath { get { return Path.Combine(NotificationTemplates, "studyflow-employee.ru-RU.txt"); } }

		public string StudyFlowEmployeeNotificationTemplatesEnFilePath { get { return Path.Combine(NotificationTemplates, "studyflow-employee.en-US.txt"); } }

		public string StudyFlowResponsibleNotificationTemplatesRuFilePath { get { return Path.Combine(NotificationTemplates, "studyflow-responsible.ru-RU.txt"); } }

		public string StudyFlowResponsibleNotificationTemplatesEnFilePath { get { return Path.Combine(NotificationTemplates, "studyflow-responsible.en-US.txt"); } }

		/// <summary>
		/// Backup templates come as a success pair and, below, a failure pair, each in ru-RU and
		/// en-US.
		/// </summary>
		public string SuccessBackupNotificationTemplatesRuFilePath { get { return Path.Combine(NotificationTemplates, "backup-success.ru-RU.txt"); } }

		public string SuccessBackupNotificationTemplatesEnFilePath { get { return Path.Combine(NotificationTemplates, "backup-success.en-US.txt"); } }

		public string FailedBackupNotificationTemplatesRuFilePath { get { return Path.Combine(NotificationTemplates, "backup-failed.ru-RU.txt"); } }

		public string FailedBackupNotificationTemplatesEnFilePath { get { return Path.Combine(NotificationTemplates, "backup-failed.en-US.txt"); } }
    }
}
