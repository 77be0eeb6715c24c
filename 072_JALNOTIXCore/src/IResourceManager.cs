/*
 * Reads module resources by path as bytes, text, a stream, an image or an icon; one GetString
 * overload takes an explicit encoding.
 */
using System.Drawing;
using System.IO;
using System.Text;

namespace JALNOTIX.Core
{
    public interface IResourceManager
    {
        byte[] GetBytes(string path);
        string GetString(string path);
        string GetString(string path, Encoding enc);
        Stream GetStream(string path);
        Image GetImage(string path);
        Icon GetIcon(string path);
    }
}
