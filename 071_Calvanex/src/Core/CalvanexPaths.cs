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

			CalvanexServiceUri = string.Format(Settings.Default.CalvanexCoreCalvanexDefaultManagementServiceUriTemplate,
				Settings.Default.CalvanexCoreCalvanexDefaultManagementServiceHost,
				Settings.Default.CalvanexCoreCalvanexDefaultManagementServicePort);

            CalvanexClusterServiceName = Settings.Default.CalvanexCoreCalvanexClusterDefaultManagementServicePath;
            CalvanexClusterServiceUri = CalvanexServiceUri + "/" + CalvanexClusterServiceName;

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

		private static ConcurrentDictionary<string, CalvanexPaths> _ofNodes = new ConcurrentDictionary<string, CalvanexPaths>();

		public static CalvanexPaths OfLocation(string location, string nodeName)
		{
			return new CalvanexPaths(PlatformPaths.OfLocation(location, nodeName));
		}

		public static CalvanexPaths OfExecutingModule()
		{
			if (PContext.ExecutingModule == null) return null;

			return OfNode(PContext.ExecutingModule.Context.NodeName);
		}

		public static CalvanexPaths OfNode(string nodeName)
		{
			return _ofNodes.GetOrAdd(nodeName, name => new CalvanexPaths(PlatformPaths.OfNode(nodeName)));
		}

        public CalvanexPaths(PlatformPaths platformPaths)
        {
            PlatformPaths = platformPaths;
            Courses = PlatformPaths.GetNodeLocalDirectory(Path.Combine(platformPaths.Root, "courses"), platformPaths.NodeName);
            Normatives = PlatformPaths.GetNodeLocalDirectory(Path.Combine(platformPaths.Root, "normatives"), platformPaths.NodeName);
            Reports = PlatformPaths.GetNodeLocalDirectory(Path.Combine(platformPaths.Root, "reports"), platformPaths.NodeName);
			Backup = PlatformPaths.GetNodeLocalDirectory(Path.Combine(platformPaths.Root, "backup"), platformPaths.NodeName);
			CatalogueUpdateFile = Path.Combine(platformPaths.Update, "catalogue.ecc");
			Nginx = Path.Combine(PlatformPaths.Root, "nginx-1.10.0");
			NginxConf = Path.Combine(Nginx, @"conf/nginx.conf");
			NginxConfTemplate = Path.Combine(Nginx, @"conf/nginx-template.conf");
			NginxNodeConfTemplate = Path.Combine(Nginx, @"conf/nginx-node-template.conf");
			NginxLogs = Path.Combine(Nginx, "logs");
			NginxBriefings = Path.Combine(Nginx, "briefings");
			NginxExe = "briefing-nginx";
			if (Platform.IsWindows) NginxExe += ".exe";
			NginxConfCertCatalogue = Path.Combine(Nginx, @"conf/cert");
			SslCertFile = Path.Combine(NginxConfCertCatalogue, @"server.crt");
			PrivateKeyFile = Path.Combine(NginxConfCertCatalogue, @"server.key");
        }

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

		public string Nginx { get; private set; }

		public string NginxExe { get; private set; }

		public string NginxConf { get; private set; }

		public string NginxConfTemplate { get; set; }

		public string NginxNodeConfTemplate { get; set; }

		public string NginxLogs { get; set; }

		public string NginxConfCertCatalogue { get; set; }

		public string SslCertFile { get; set; }

		public string PrivateKeyFile { get; set; }

		public string NginxBriefings { get; set; }

		///<value>The nginx private key's passphrase file, beside the key (an update policy copies the configured one here)</value>
		public string PassphraseFile { get { return Path.Combine(NginxConfCertCatalogue, "server.pass"); } }

		///<value>Mail templates of the notifications, one file a kind and language, in the templates directory of the installation</value>
		public string StudyFlowEmployeeNotificationTemplatesRuFilePath { get { return NotificationTemplate("StudyFlowEmployee", "ru"); } }

		public string StudyFlowEmployeeNotificationTemplatesEnFilePath { get { return NotificationTemplate("StudyFlowEmployee", "en"); } }

		public string StudyFlowResponsibleNotificationTemplatesRuFilePath { get { return NotificationTemplate("StudyFlowResponsible", "ru"); } }

		public string StudyFlowResponsibleNotificationTemplatesEnFilePath { get { return NotificationTemplate("StudyFlowResponsible", "en"); } }

		public string SupervisorsNotificationTemplatesRuFilePath { get { return NotificationTemplate("Supervisors", "ru"); } }

		public string SupervisorsNotificationTemplatesEnFilePath { get { return NotificationTemplate("Supervisors", "en"); } }

		private string NotificationTemplate(string kind, string language)
		{
			return Path.Combine(PlatformPaths.Root, "templates", kind + "NotificationTemplates." + language + ".html");
		}
    }
}
