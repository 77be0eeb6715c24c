/*
 * Async-disposable package writer. It places serialized objects, streams, single zip entries or
 * sets of zip entries under a directory path at target paths inside a chosen partition. Separate
 * calls finalize one partition and flush pending output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Calvanex.Package.Contracts.Packages;

namespace Calvanex.Package;

[PublicAPI]
public interface ICoursePackageWriter : IAsyncDisposable
{
    ValueTask WriteObjectAsync<T>(PackagePartitionType partition, string targetPath, T obj);
    Task WriteStreamAsync(PackagePartitionType partition, Stream stream, string targetPath);
    Task WriteFileAsync(PackagePartitionType partition, ZipArchiveEntry zipArchiveEntry, string targetPath);
    Task WriteDirectoryAsync(PackagePartitionType partition, ICollection<ZipArchiveEntry> zipArchiveEntries, string directoryPath, string targetPath);
    
    ValueTask FinalizePartitionAsync(PackagePartitionType partition);
    Task FlushAsync();
}
