/*
 * Tells whether a manifest exists and returns it as an XML document.
 */
using System.Xml.Linq;

namespace JALNOTIX.Core
{
	public interface IManifestProvider
	{
		bool HasManifest { get; }

		XDocument GetManifest();
	}
}
