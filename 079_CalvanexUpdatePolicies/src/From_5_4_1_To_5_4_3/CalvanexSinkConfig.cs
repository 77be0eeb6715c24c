/*
 * Typed shape of the Sink microservice's appsettings.json. The policy reads it, clears the proxy
 * address, login and password, and writes it back. The nested classes mirror the Logging and
 * ConnectionStrings sections.
 */
namespace Calvanex.UpdatePolicies.From_5_4_1_To_5_4_3
{
	public class CalvanexSinkConfig
	{
		public Logging Logging { get; set; }

		public string AllowedHosts { get; set; }

		public string URLS { get; set; }

		public ConnectionStrings ConnectionStrings { get; set; }

		public string ProxyAddress { get; set; }

		public bool BypassProxyOnLocal { get; set; }

		public string ProxyLogin { get; set; }

		public string ProxyPassword { get; set; }
	}

	public class Logging
	{
		public LogLevel LogLevel { get; set; }
	}

	public class LogLevel
	{
		public string Default { get; set; }
	}

	public class ConnectionStrings
	{
		public string DefaultConnection { get; set; }
	}
}
