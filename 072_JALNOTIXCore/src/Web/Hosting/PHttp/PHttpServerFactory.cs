using System.IO;

namespace JALNOTIX.Core.Web.Hosting.PHttp
{
	/// <summary>
	/// Creates the platform's in-process HTTP server for one ASP.NET application: the application
	/// folder is given relative to the installation root (or rooted), its virtual path is "/"
	/// unless named.
	/// </summary>
	public class PHttpServerFactory : IHttpServerFactory
	{
		public IHttpServer CreateServer(string applicationName, string virtualPath)
		{
			var physicalPath = Path.IsPathRooted(applicationName)
				? applicationName
				: Path.Combine(PlatformPaths.Default.Root, applicationName);
			return new PHttpServer(physicalPath, string.IsNullOrEmpty(virtualPath) ? "/" : virtualPath);
		}
	}
}
