/*
 * Computes SHA-256 digests of a file, a stream, a list of files or a folder tree. For several
 * files, each file's 32-byte digest is placed at that file's index in one buffer, and the buffer
 * is hashed again, so the result depends on file order as well as content. ComputeForDirectory
 * fixes that order by sorting paths ordinally after dropping excluded ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Calvanex.Courses.Generation
{
	public static class Checksum
	{
		public static byte[] ComputeForFile(string fileName)
		{
			using(var stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				return ComputeForStream(stream);
			}
		}


		public static byte[] ComputeForStream(Stream stream)
		{
			using(var sha = SHA256.Create())
			{
				return sha.ComputeHash(stream);
			}
		}


		public static byte[] ComputeForFiles(params string[] files)
		{
			// Each parallel worker writes only its own 32-byte slot, so the result does not depend
			// on which file finishes first. An empty list hashes an empty buffer.
			byte[] buffer = new byte[files.Length * 32];
			Parallel.For(0, files.Length, (index, state) =>
			{
				byte[] fileHash = ComputeForFile(files[index]);
				Array.Copy(fileHash, 0, buffer, index * 32, fileHash.Length);
			});
			using(var stream = new MemoryStream(buffer))
			{
				return ComputeForStream(stream);
			}
		}


		public static byte[] ComputeForDirectory(string directory, params string[] except)
		{
			// Exclusions are relative to directory and are compared, ignoring case, with the full
			// paths GetFiles returns.
			var excepted = new HashSet<string>(except.Select(e => Path.Combine(directory, e)), StringComparer.OrdinalIgnoreCase);
			return ComputeForFiles(Directory.GetFiles(directory, "*.*", SearchOption.AllDirectories)
				.Where(n => !excepted.Contains(n)).OrderBy(n => n, StringComparer.Ordinal).ToArray());
		}
	}
}
