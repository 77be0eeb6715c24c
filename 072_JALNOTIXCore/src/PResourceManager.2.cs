using System;
using System.Drawing;
using System.IO;
using System.Text;
using JALNOTIX.Core.Packing;

namespace JALNOTIX.Core
{
    /// <summary>
    /// An object that is given a specific package file, and is able to return raw or interpreted resources from within it.
    /// </summary>
    public class PResourceManager: MarshalByRefObject, IResourceManager
    {
        private const int BLOCK_SIZE = 32768;// 32K

        private IPackageReader _packageReader;

        public PResourceManager(IPackageReader package)
        {
            _packageReader = package;
        }

        /// <summary>
        /// Returns the raw bytes of the file at the specified path.
        /// </summary>
        /// <returns></returns>
        public byte[] GetBytes(string path)
        {
            Stream stream = _packageReader.UnpackToStream(path);
            if(stream == null)
                return null;
            byte[] bytes = new byte[stream.Length];

            BinaryReader reader = new BinaryReader(stream);
            long position = 0;
            while(true)
            {
                byte[] buffer = reader.ReadBytes(BLOCK_SIZE);
                if(buffer.Length == 0)
                    break;
                Array.Copy(buffer, 0, bytes, position, buffer.Length);
                position += buffer.Length;
            }
            reader.Close();
            stream.Close();
            return bytes;
        }

        /// <summary>
        /// Returns the contents interpreted as a string by using the specified encoding.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="enc"></param>
        /// <returns></returns>
        public string GetString(string path, Encoding enc)
        {
            Stream stream = _packageReader.UnpackToStream(path);
            if(stream == null)
                return null;
            StreamReader reader = new StreamReader(stream, enc);
            string contents = reader.ReadToEnd();
            reader.Close();
            stream.Close();
            return contents;
        }

        /// <summary>
        /// Returns the contents interpreted as a string with default UTF-8 enconding.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string GetString(string path)
        {
            return GetString(path, Encoding.UTF8);
        }

        public Stream GetStream(string path)
        {
            return _packageReader.UnpackToStream(path);
        }

        /// <summary>
        /// Returns the raw contents interpreted as an image.
        /// </summary>
        /// <returns></returns>
        public Image GetImage(string path)
        {
            Stream stream = _packageReader.UnpackToStream(path);
            return stream == null ? null : Image.FromStream(stream);
        }

        /// <summary>
        /// Returns the raw contents interpreted as an icon.
        /// </summary>
        /// <returns></returns>
        public Icon GetIcon(string path)
        {
            Stream stream = _packageReader.UnpackToStream(path);
            return stream == null ? null : new Icon(stream);
        }
    }
}
