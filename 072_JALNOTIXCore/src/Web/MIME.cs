using System.Web;

namespace JALNOTIX.Core.Web
{
	/// <summary>
	/// Content type of a file by its name, from the framework's MIME map.
	/// </summary>
	public static class MIME
	{
		public static string ByPath(string path)
		{
			return MimeMapping.GetMimeMapping(path ?? string.Empty);
		}
	}
}
