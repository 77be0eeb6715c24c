using System.IO;

namespace JALNOTIX.Core.Web.Hosting.PHttp
{
	/// <summary>
	/// Creates the platform's in-process HTTP server for one ASP.NET application: the application
	/// folder is given relative to the installation root (or under it), its virtual path is "/"
	/// unless named.
	/// </summary>
	public class PHttpServerFactory : IHttpServerFactory
	{
		public IHttpServer CreateServer(string applicationName, string virtualPath)
		{
			var root = PlatformPaths.Default.Root;
			var physicalPath = applicationName.StartsWith(root)
				? applicationName
				: Path.Combine(root, applicationName.TrimStart('/', '\\'));
			return new PHttpServer(physicalPath, string.IsNullOrEmpty(virtualPath) ? "/" : virtualPath);
		}
	}
}
