/*
 * Writes course package content as plain files under a base folder. The Course partition goes into
 * a "course" subfolder and every other partition into "tickets". Each write maps its target path
 * through GetPath, which by default puts a seven-digit running number before the file name, so the
 * names on disk record the order of writes. The counter is shared by all write methods, so
 * numbering depends on call order, and HasFile finds a file whatever its number is. Parent folders
 * are created on demand; Dispose, FinalizePartition and Close do nothing.
 */
using System;
using System.IO;
using System.Linq;

using ProtoBuf;

namespace Calvanex.Courses.Package
{
	public class EcpCourseFolderWriter : ICoursePackageWriter
	{
		private string _baseFolder;
		/// <summary>
		/// Running number for the order prefix; it is incremented before use, so the first entry
		/// written gets 0000001.
		/// </summary>
		private int _order;


		public EcpCourseFolderWriter(string baseFolder)
		{
			_baseFolder = baseFolder;
			_order = 0;
		}


		public void Dispose()
		{
		}


		/// <summary>
		/// Turns a package-relative path into a full path under the base folder. Example:
		/// targetPath "/a/b.bin", the Course partition and _order at 4 trim to "a\b.bin" on
		/// Windows, and the result is base\course\a\0000005_b.bin. With no separator, index is -1
		/// and the prefix goes at the front of the whole name.
		/// </summary>
		private string GetPath(PackagePartitionType partition, string targetPath, bool incrementOrder)
		{
			var part = partition == PackagePartitionType.Course ? "course" : "tickets";
			targetPath = targetPath.Trim(new[] { '/' }).Replace('/', Path.DirectorySeparatorChar);
			var index = targetPath.LastIndexOf(Path.DirectorySeparatorChar);
			// The fixed width of seven keeps the numbers in the same order as the names sort, up
			// to 9999999.
			if(incrementOrder)
				targetPath = targetPath.Substring(0, index + 1) + (++_order).ToString().PadLeft(7, '0') + "_" + targetPath.Substring(index + 1);
			return Path.Combine(_baseFolder, part, targetPath);
		}


		/// <summary>
		/// GetPath runs without incrementing, so the counter is untouched. The "???????_" pattern
		/// matches any seven characters before the underscore. The folder must already exist, since
		/// Directory.GetFiles throws otherwise.
		/// </summary>
		public bool HasFile(PackagePartitionType partition, string targetPath)
		{
			var pathTmp = GetPath(partition, targetPath, false);
			var index = pathTmp.LastIndexOf(Path.DirectorySeparatorChar);
			var name = pathTmp.Substring(index + 1);
			var path = pathTmp.Substring(0, index);
			return Directory.GetFiles(path, "???????_" + name).Any();
		}


		/// <summary>
		/// Serializes obj with protobuf-net into a new numbered file; File.Create replaces a file
		/// of the same name.
		/// </summary>
		public void WriteObject<T>(PackagePartitionType partition, string targetPath, T obj)
		{
			var path = GetPath(partition, targetPath, true);
			var dir = Path.GetDirectoryName(path);
			if(!Directory.Exists(dir))
				Directory.CreateDirectory(dir);
			using(var stream = File.Create(path))
			{
				Serializer.Serialize(stream, obj);
			}
		}


		public void WriteFile(PackagePartitionType partition, string filePath, string targetPath)
		{
			var path = GetPath(partition, targetPath, true);
			var dir = Path.GetDirectoryName(path);
			if(!Directory.Exists(dir))
				Directory.CreateDirectory(dir);
			// File.Copy without the overwrite flag throws if the destination exists.
			File.Copy(filePath, path);
		}


		/// <summary>
		/// Only the target folder gets the order prefix; the files copied into it keep their
		/// relative paths. The Substring skips directoryPath plus one separator, so directoryPath
		/// must not end with a separator.
		/// </summary>
		public void WriteDirectory(PackagePartitionType partition, string directoryPath, string targetPath)
		{
			var path = GetPath(partition, targetPath, true);
			if(!Directory.Exists(path))
				Directory.CreateDirectory(path);
			foreach(var file in Directory.GetFiles(directoryPath, "*.*", SearchOption.AllDirectories))
			{
				var destination = Path.Combine(path, file.Substring(directoryPath.Length + 1));
				var dir = Path.GetDirectoryName(destination);
				if(!Directory.Exists(dir))
					Directory.CreateDirectory(dir);
				File.Copy(file, destination);
			}
		}


		public void WriteBytes(PackagePartitionType partition, byte[] bytes, string targetPath)
		{
			var path = GetPath(partition, targetPath, true);
			var dir = Path.GetDirectoryName(path);
			if(!Directory.Exists(dir))
				Directory.CreateDirectory(dir);
			File.WriteAllBytes(path, bytes);
		}


		/// <summary>
		/// Copies from the input's current position to its end and leaves the input stream open for
		/// the caller.
		/// </summary>
		public void WriteStream(PackagePartitionType partition, Stream stream, string targetPath)
		{
			var path = GetPath(partition, targetPath, true);
			var dir = Path.GetDirectoryName(path);
			if(!Directory.Exists(dir))
				Directory.CreateDirectory(dir);
			using(var outputStream = File.Create(path))
			{
				stream.CopyTo(outputStream);
			}
		}


		public void WritePureStream(PackagePartitionType partition, Stream stream, string targetPath)
		{
			throw new NotSupportedException();
		}


		public void WriteText(PackagePartitionType partition, string text, string targetPath)
		{
			var path = GetPath(partition, targetPath, true);
			var dir = Path.GetDirectoryName(path);
			if(!Directory.Exists(dir))
				Directory.CreateDirectory(dir);
			File.WriteAllText(path, text);
		}


		public void WriteSymlink(PackagePartitionType partition, string fileName, string aliasTo)
		{
			throw new NotSupportedException();
		}


		public void FinalizePartition(PackagePartitionType partition)
		{
		}


		public void Close()
		{
		}
	}


	// StreamExtensions (CopyTo/CopyToWithLengthPrefix) is built once, from 091's Package/StreamExtensions.cs.
}
