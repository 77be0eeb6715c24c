/*
 * Writes the partitions of a course package from objects, files, folders, streams, bytes, text or
 * symlinks, each placed at a target path inside the package. HasFile lets callers test a path
 * before writing to it. FinalizePartition acts on one partition, and Close acts on the whole
 * writer.
 */
using System;
using System.IO;

namespace Calvanex.Courses.Package {
	public interface ICoursePackageWriter : IDisposable {
		bool HasFile(PackagePartitionType partition, string targetPath);

		void WriteObject<T>(PackagePartitionType partition, string targetPath, T obj);

		void WriteFile(PackagePartitionType partition, string filePath, string targetPath);
		void WriteDirectory(PackagePartitionType partition, string directoryPath, string targetPath);
		void WriteStream(PackagePartitionType partition, Stream stream, string targetPath);
		void WritePureStream(PackagePartitionType partition, Stream stream, string targetPath);
		void WriteBytes(PackagePartitionType partition, byte[] bytes, string targetPath);
		void WriteText(PackagePartitionType partition, string text, string targetPath);
		void WriteSymlink(PackagePartitionType partition, string fileName, string aliasTo);

		void FinalizePartition(PackagePartitionType partition);
		void Close();
	}
}
