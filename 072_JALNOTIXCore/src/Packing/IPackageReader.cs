/*
 * Disposable package reader. It opens an entry by alias as a stream, checks whether a file alias
 * or a directory exists, and lists the file names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mono.Posix;
using Stream = System.IO.Stream;
using NI = Mono.Unix.Native;

namespace JALNOTIX.Core.Packing
{
    public interface IPackageReader : IDisposable
    {
        Stream UnpackToStream(string alias);

        bool FileExists(string alias);

        bool DirectoryExists(string directory);

        IEnumerable<string> FileNames { get; }
    }
}
