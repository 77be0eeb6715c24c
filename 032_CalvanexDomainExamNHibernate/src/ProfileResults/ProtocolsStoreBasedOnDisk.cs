/*
 * Saves protocol files on disk under the configured protocols root, in year and month subfolders.
 * Add writes a stream to a uniquely named file and returns its path relative to the root.
 * OpenSourcesStream and Remove take that relative path and resolve it against the same root.
 */
using Calvanex.Core;
using System;
using System.IO;
using Calvanex.Domain.Exam.ProfileResults;

namespace Calvanex.Domain.Exam.NHibernate.ProfileResults
{
    /// <summary>
    /// Хранилище файлов протоколов на диске.
    /// </summary>
    public class ProtocolsStoreBasedOnDisk : IProtocolsStore
    {
        /// <summary>
        /// The lock is static, so every instance shares it. It guards only the directory creation.
        /// </summary>
        private static readonly object _lock = new object();

        public ProtocolsStoreAddResult Add(Stream stream, int length, string fileExtension)
        {
            if (stream == null) throw new ArgumentException("stream");
            if (length <= 0) throw new ArgumentException("length");

            // The extension is appended to the name unchanged, so it must carry its own leading
            // dot.
            if (string.IsNullOrWhiteSpace(fileExtension)) fileExtension = "";

            // Uses local time, which sets both the subfolders and the timestamp in the file name.
            var dt = DateTime.Now;
            var relPath = Path.Combine(dt.ToString("yyyy"), dt.ToString("MM"));
            // The GUID keeps names unique when two files are saved within the same second.
            var relFileName = string.Format("{0:dd.MM.yyyy__HH.mm.ss}__{1}{2}", dt, Guid.NewGuid(), fileExtension);
            var absPath = Path.Combine(CalvanexPaths.Default.ProtocolsStoreDir, relPath);
            lock (_lock)
            {
                if (!Directory.Exists(CalvanexPaths.Default.ProtocolsStoreDir)) Directory.CreateDirectory(CalvanexPaths.Default.ProtocolsStoreDir);
                if (!Directory.Exists(absPath)) Directory.CreateDirectory(absPath);
            }

            // Disposes the caller's stream, so the caller must not use it after Add. Copying
            // starts at the stream's current position.
            using (var s = stream)
            using (var fs = File.OpenWrite(Path.Combine(absPath, relFileName)))
            {
                s.CopyTo(fs, 16 * 1024);
            }

            return new ProtocolsStoreAddResult()
            {
                Path = Path.Combine(relPath, relFileName)
            };
        }

        public Stream OpenSourcesStream(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) throw new ArgumentException("path");
            var absPath = Path.Combine(CalvanexPaths.Default.ProtocolsStoreDir, path);
            // A missing file throws here, whereas Remove ignores a missing file.
            if (!File.Exists(absPath)) throw new FileNotFoundException("File not found in protocols store", path);
            return File.Open(absPath, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        public void Remove(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) throw new ArgumentException("path");
            var absPath = Path.Combine(CalvanexPaths.Default.ProtocolsStoreDir, path);
            if (File.Exists(absPath)) File.Delete(absPath);
        }
    }
}
