/*
 * Async-disposable package reader that fetches a typed info object and opens a named file within
 * one partition as a PackageDirectory.
 */
using System;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Calvanex.Package.Contracts.Packages;

namespace Calvanex.Package;

[PublicAPI]
public interface ICoursePackageReader : IAsyncDisposable
{
    Task<T> FetchInfoAsync<T>() where T : class;

    Task<PackageDirectory> OpenPartitionAsync(string fileName, PackagePartitionType partition);
}
