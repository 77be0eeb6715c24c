/*
 * Reads resources by path as bytes, text (optionally in a given encoding), streams, images or
 * icons.
 */
using System.Drawing;
using System.IO;
using JALNOTIX.Core.Properties;

namespace JALNOTIX.Core
{
	/// <summary>
	/// Provides methods to retreive resources
	/// </summary>
	public interface IResourceManager
	{
		byte[] GetBytes(string path);
		string GetString(string path);
		string GetString(string path, System.Text.Encoding enc);
		Stream GetStream(string path);

		Image GetImage(string path);
		Icon GetIcon(string path);
	}
}
