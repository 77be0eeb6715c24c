/*
 * Serves files from a package as bytes, text, streams, images or icons. Each read unpacks the path
 * through the package reader and returns null when that yields no stream. Deriving from
 * MarshalByRefObject lets it be used across application domains through a proxy.
 */
using System;
using System.Drawing;
using System.IO;
using JALNOTIX.Core.Packing;

namespace JALNOTIX.Core
{
    public class PResourceManager : MarshalByRefObject, IResourceManager
    {
        private const int BLOCK_SIZE = 32768;
        private IPackageReader _packageReader;


        public PResourceManager(IPackageReader package)
        {
            this._packageReader = package;
        }


        /// <summary>
        /// Sizes the buffer from stream.Length, so the stream must report its length, then copies
        /// in 32 KiB blocks; e.g. 70000 bytes arrive as 32768, 32768 and 4464, and an empty read
        /// ends the loop.
        /// </summary>
        public byte[] GetBytes(string path)
        {
            var stream = this._packageReader.UnpackToStream(path);

            if (stream == null)
                return null;

            var result = new byte[stream.Length];
            var reader = new BinaryReader(stream);

            Int64 index = 0;

            while (true)
            {
                var bytes = reader.ReadBytes(BLOCK_SIZE);

                if (bytes.Length == 0)
                    break;

                Array.Copy(bytes, 0, result, index, bytes.Length);

                index += bytes.Length;
            }

            reader.Close();
            stream.Close();

            return result;
        }
        public string GetString(string path, System.Text.Encoding enc)
        {
            var stream = this._packageReader.UnpackToStream(path);

            if (stream == null)
                return null;

            // This StreamReader constructor still honours a byte order mark, which takes
            // precedence over enc.
            var reader = new StreamReader(stream, enc);
            var result = reader.ReadToEnd();

            reader.Close();
            stream.Close();

            return result;
        }
        public string GetString(string path) { return GetString(path, System.Text.Encoding.UTF8); }
        /// <summary>
        /// Returns the unpacked stream as is; the caller owns and closes it.
        /// </summary>
        public Stream GetStream(string path) { return _packageReader.UnpackToStream(path); }
        public Image GetImage(string path)
        {
            var stream = this._packageReader.UnpackToStream(path);
            // The stream stays open because Image.FromStream needs it for the image's lifetime.
            return stream == null ? null : Image.FromStream(stream);
        }
        public Icon GetIcon(string path)
        {
            var stream = this._packageReader.UnpackToStream(path);
            if (stream == null)
                return null;
            // Icon reads the data in its constructor, so the stream is disposed right away.
            using (stream)
                return new Icon(stream);
        }


    }
}
