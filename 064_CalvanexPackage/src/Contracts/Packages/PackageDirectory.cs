using System;
using ProtoBuf;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Package.Contracts.Packages;

/// <summary>
/// Директория в пакете.
/// </summary>
[ProtoContract]
public class PackageDirectory : PackageMember
{
    /// <summary>
    /// Names compare case-insensitively, so "A" and "a" cannot both be children.
    /// </summary>
    [ProtoMember(3)] private readonly Dictionary<string, PackageMember> _children;

    public PackageDirectory()
    {
        _children = new Dictionary<string, PackageMember>(StringComparer.OrdinalIgnoreCase);
    }

    public PackageDirectory(string name, PackageDirectory parentDirectory) : this()
    {
        ParentDirectory = parentDirectory;
        Name = name;
    }

    public override PackageMemberType Type => PackageMemberType.Directory;
    public override string Path => string.Join('/', ParentDirectory == null ? string.Empty : ParentDirectory.Path, Name);

    /// <summary>
    /// Добавляет элемент в директорию.
    /// </summary>
    public void Add(PackageMember member)
    {
        // Throws ArgumentException when the name already exists.
        _children.Add(member.Name, member);
    }

    /// <summary>
    /// The files held directly in this directory, without subdirectories and without the package's
    /// own service entries (".info", ".bgen"), i.e. the questions or the tickets.
    /// </summary>
    public PackageFile[] GetOnlyFiles()
    {
        return _children.Values.OfType<PackageFile>().Where(f => !f.Name.StartsWith('.')).ToArray();
    }

    /// <summary>
    /// Возвращает поддиректорию заданного пути.
    /// </summary>
    public PackageDirectory GetDirectory(string path)
    {
        // An empty or "/" path returns this directory. A path that passes through a file returns
        // null.
        var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        var dir = this;
        foreach (var part in parts)
        {
            if (!dir._children.TryGetValue(part, out var child))
                return null;

            dir = child as PackageDirectory;
            if (dir == null)
                return null;
        }

        return dir;
    }

    /// <summary>
    /// Возвращает заданный файл поддиректории по заданному пути.
    /// </summary>
    public PackageFile GetFile(string path)
    {
        // Outer slashes are ignored. "a/b/c" looks up directory "a/b", then file "c". Null is
        // returned when the last name is a directory.
        path = path.Trim('/');
        var end = path.LastIndexOf('/');
        if (end == -1)
            return _children.TryGetValue(path, out var pm) ? pm as PackageFile : null;
        var dirName = path[..end];
        var dir = GetDirectory(dirName);
        if (dir == null)
            return null;
        var file = path[(end + 1)..];
        return dir.GetFile(file);
    }
}
