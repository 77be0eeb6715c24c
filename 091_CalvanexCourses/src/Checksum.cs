/*
 * Computes SHA-256 checksums of files, streams and directories. Several files are combined by
 * hashing the concatenation of their individual 32-byte hashes in the given order, and
 * ChecksumComputer builds the same kind of combined hash incrementally from hashes, hex strings,
 * files or streams. UniqueEqualityComparer compares IUnique items by id and version and, for
 * hashed items, by their hash string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Calvanex.Courses
{
    public static class Checksum
    {
        public static byte[] ComputeForFile(string fileName)
        {
            // FileShare.Read lets other readers keep the file open while it is hashed.
            using (var fs = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return ComputeForStream(fs);
            }
        }

        public static byte[] ComputeForStream(Stream stream)
        {
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(stream);
            }
        }

        public static byte[] ComputeForFiles(params string[] files)
        {
            // Each slot is 32 bytes, the SHA-256 length; with three files the buffer is 96 bytes.
            var hashes = new byte[files.Length*32/*sha256 length*/];
            // Files are hashed in parallel, but each hash is copied to its own index slot, so the
            // result depends only on the array order, not on completion order.
            Parallel.For(0, files.Length, (index, state) =>
            {
                var checksum = ComputeForFile(files[index]);
                Array.Copy(checksum, 0, hashes, index*32, checksum.Length);
            });


            // The concatenated hashes are hashed again; with no files, the empty buffer is hashed.
            using (var ms = new MemoryStream(hashes))
            {
                return ComputeForStream(ms);
            }
        }

        public static byte[] ComputeForDirectory(string directory, params string[] except)
        {
            // Exclusions are relative names joined to the directory and matched case-insensitively
            // against the full paths that GetFiles returns.
            var exceptSet = new HashSet<string>(except.Select(e => Path.Combine(directory, e)),
                StringComparer.OrdinalIgnoreCase);
            // Ordinal sorting fixes the file order, so the same tree gives the same checksum on
            // every run.
            var files = Directory.GetFiles(directory, "*.*", SearchOption.AllDirectories)
                .Where(n => !exceptSet.Contains(n))
                .OrderBy(n => n, StringComparer.Ordinal)
                .ToArray();
            return ComputeForFiles(files);
        }
    }

    public class ChecksumComputer
    {
        /// <summary>
        /// Hashes are kept in insertion order, and that order changes the result.
        /// </summary>
        private readonly LinkedList<byte[]> _hashes;
        public int PartsCount => _hashes.Count;

        public ChecksumComputer()
        {
            _hashes = new LinkedList<byte[]>();
        }

        public void AddChecksum(byte[] checksum)
        {
            _hashes.AddLast(checksum);
        }

        public void AddHexString(string hex)
        {
            // Integer division: a 5-character string gives 2 bytes, 4 differs from 5, and the call
            // throws. An empty string adds nothing.
            var array = new byte[hex.Length/2];
            if (array.Length*2 != hex.Length)
                throw new ArgumentException("Not a hex string");
            for (var i = 0; i < array.Length; i++)
            {
                // Only letters and digits pass this check; Convert.ToByte with base 16 then
                // rejects any non-hex character with its own exception.
                if (!Char.IsLetterOrDigit(hex[i*2]) || !Char.IsLetterOrDigit(hex[i*2 + 1]))
                    throw new ArgumentException("Not a hex string");
                var substr = new string(new[]
                {
                    hex[i*2],
                    hex[i*2 + 1]
                });
                array[i] = Convert.ToByte(substr, 16);
            }
            // Empty input is not added, so it does not change the combined hash.
            if (array.Length != 0)
                _hashes.AddLast(array);
        }

        public void AddFile(string fileName)
        {
            using (var fs = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                AddStream(fs);
            }
        }

        public void AddStream(Stream stream)
        {
            _hashes.AddLast(Checksum.ComputeForStream(stream));
        }

        public byte[] ComputeHash()
        {
            // Concatenates the stored hashes in order and hashes them once. Adding the hashes of
            // the same files in the same order gives the same result as Checksum.ComputeForFiles.
            var bytes = _hashes.SelectMany(b => b).ToArray();
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(bytes);
            }
        }
    }

    public class UniqueEqualityComparer : IEqualityComparer<IUnique>
    {
        public bool Equals(IUnique x, IUnique y)
        {
            // Two nulls are equal; exactly one null is not.
            if (x == null && y == null)
                return true;
            if ((x == null) ^ (y == null))
                return false;

            var xh = x as IHashedUnique;
            var yh = y as IHashedUnique;

            // A hashed item and a non-hashed item are never equal, even with the same id and
            // version.
            if ((xh == null) ^ (yh == null))
                return false;
            if (!Object.Equals(x.Id, y.Id) || !Object.Equals(x.Version, y.Version))
                return false;
            // The hash is compared only when both items are hashed, using ordinal string equality.
            if (xh != null && yh != null && !String.Equals(xh.Hash, yh.Hash))
                return false;

            return true;
        }

        public int GetHashCode(IUnique obj)
        {
            if (obj == null)
                return 0;
            // Combines the same fields that Equals checks, so equal items get equal codes. A null
            // Hash is left out, which matches two hashed items whose hashes are both null.
            var hash = obj.Id.GetHashCode()^obj.Version.GetHashCode();
            var hashed = obj as IHashedUnique;
            if (hashed != null && hashed.Hash != null)
                hash ^= hashed.Hash.GetHashCode();
            return hash;
        }
    }
}
