/*
 * Describes one file stored inside a package by its byte offset and length, and reads it back.
 * Offset and length live either in the int fields or in the long fields, depending on the
 * constructor used; GetOffset and GetLength prefer the long ones when they are non-zero. The
 * package path and the crypto factory are not serialized. They come from a constructor or, after
 * protobuf-net deserialization, from a DeserializationContext. AsObjectAsync needs both to open,
 * decrypt and deserialize the body.
 */
using System.Runtime.Serialization;
using ProtoBuf;
using System.Security.Cryptography;
using Calvanex.Package.Implementation;

namespace Calvanex.Package.Contracts.Packages;

/// <summary>
/// Файл в пакете.
/// </summary>
[ProtoContract]
public class PackageFile : PackageMember
{
    /// <summary>
    /// Filled by the int constructor; the long constructor leaves it zero.
    /// </summary>
    [ProtoMember(3)] private readonly int Offset;
    [ProtoMember(4)] private readonly int Length;
    /// <summary>
    /// Filled by the long constructor. A zero here makes GetOffset fall back to Offset.
    /// </summary>
    [ProtoMember(5)] private readonly long OffsetLong;
    [ProtoMember(6)] private readonly long LengthLong;
    /// <summary>
    /// Null means the body is read as stored, without decryption.
    /// </summary>
    private ICryptoTransformFactory _cryptoTransformFactory;
    private string _packageName;

    private PackageFile()
    {
    }

    public PackageFile(string name, int offset, int length, PackageDirectory directory, ICryptoTransformFactory cryptoTransformFactory, string packageName)
    {
        Name = name;
        Length = length;
        Offset = offset;
        ParentDirectory = directory;
        _packageName = packageName;
        _cryptoTransformFactory = cryptoTransformFactory;
    }

    public PackageFile(string name, long offset, long length, PackageDirectory directory, ICryptoTransformFactory cryptoTransformFactory, string packageName)
    {
        Name = name;
        LengthLong = length;
        OffsetLong = offset;
        ParentDirectory = directory;
        _packageName = packageName;
        _cryptoTransformFactory = cryptoTransformFactory;
    }

    /// <summary>
    /// Goes through the long constructor, so the copy always keeps its range in the long fields
    /// under the new name.
    /// </summary>
    public PackageFile(string name, PackageFile file)
        : this(name, file.GetOffset(), file.GetLength(), file.ParentDirectory, file._cryptoTransformFactory, file._packageName)
    {
    }

    public override PackageMemberType Type => PackageMemberType.File;
    public override string Path => string.Join('/', ParentDirectory == null ? string.Empty : ParentDirectory.Path, Name);

    [OnDeserialized]
    private void OnDeserialized(SerializationContext context)
    {
        // Without a DeserializationContext, the factory and package name stay unset, and
        // AsObjectAsync then has no package to open.
        if (context.Context is not DeserializationContext dc)
            return;

        _cryptoTransformFactory = dc.CryptoTransformFactory;
        _packageName = dc.FileName;
    }

    /// <summary>
    /// Reads the file's body from its package and deserializes it. A file of an encrypted package
    /// is decrypted through the package's crypto factory on the way.
    /// </summary>
    public async Task<T> AsObjectAsync<T>()
    {
        // Each call opens the package anew for shared reading, so several files can be read at the
        // same time.
        await using var package = new FileStream(_packageName, FileMode.Open, FileAccess.Read, FileShare.Read);
        // The body stream is given this file's offset and length inside the package.
        await using var body = new ChildCryptoStream(package, GetOffset(), GetLength());
        await using var source = _cryptoTransformFactory == null
            ? (Stream)body
            : new CryptoStream(body, _cryptoTransformFactory.MakeDecryption(), CryptoStreamMode.Read, true);
        // The whole body is buffered in memory and rewound, so protobuf-net reads from position
        // zero.
        using var ms = new MemoryStream();
        await source.CopyToAsync(ms).ConfigureAwait(false);
        ms.Seek(0, SeekOrigin.Begin);
        return Serializer.Deserialize<T>(ms);
    }

    /// <summary>
    /// Возвращает размер файла.
    /// </summary>
    public long GetLength()
    {
        // A long-constructed file with length zero falls back to Length, which is also zero.
        if (LengthLong != default)
            return LengthLong;

        return Length;
    }

    /// <summary>
    /// Возвращает смещение к настоящему месту в пакете, где файл существует.
    /// </summary>
    public long GetOffset()
    {
        if (OffsetLong != default)
            return OffsetLong;

        return Offset;
    }
}
