/*
 * Reads a course package file. Its header gives the positions of a courses directory and a tickets
 * directory and tells whether their contents are encrypted. The file-bound constructor reads that
 * header at once but reads each directory only when first asked. It decrypts the directory block
 * if needed and deserializes it into a PackageDirectory with protobuf. FetchInfoAsync reads the
 * "/.info" file listed in the courses directory. The file-less constructor serves
 * OpenPartitionAsync, which opens a short-lived file-bound reader on each call.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Calvanex.Package.Contracts;
using Calvanex.Package.Contracts.Packages;
using ProtoBuf.Meta;

namespace Calvanex.Package.Implementation;

[UsedImplicitly]
public class EcpCoursePackageReader : ICoursePackageReader, IAsyncDisposable
{
    /// <summary>
    /// A file that starts with these bytes uses the newer header with 64-bit positions. Any other
    /// start is read as the older header with 32-bit positions.
    /// </summary>
    private static readonly byte[] _newFormatMark =
        new byte[]
        {
            0x56, 0x6D, 0x59, 0x71, 0x33, 0x74, 0x36, 0x77,
            0x39, 0x7a, 0x24, 0x43, 0x26, 0x46, 0x29, 0x4a,
            0x40, 0x4e, 0x63, 0x51, 0x66, 0x54, 0x6a, 0x57,
            0x6e, 0x5a, 0x72, 0x34, 0x75, 0x37, 0x78, 0x21
        };

    /// <summary>
    /// The header read, the directory reads and FetchInfoAsync all share this one stream, which is
    /// closed in DisposeAsync.
    /// </summary>
    private readonly Stream _in;
    private readonly BinaryReader _reader;
    private readonly bool _isNewFormat;

    private readonly string _fileName;
    private readonly ICryptoTransformFactory _cryptoTransformFactory;
    private readonly CancellationToken _cancellationToken;

    private readonly long _coursesCatalogueOffsetLong;
    private readonly long _ticketsCatalogueOffsetLong;

    /// <summary>
    /// Set to true unless the 16-bit value right after the positions equals 0x1111.
    /// </summary>
    private readonly bool _isEncrypted;

    /// <summary>
    /// Lazy means each directory is read at most once per reader and only on first use. Every
    /// caller awaits the same task, including any failure.
    /// </summary>
    private readonly Lazy<Task<PackageDirectory>> _coursesPartition;
    private readonly Lazy<Task<PackageDirectory>> _ticketsPartition;

    public EcpCoursePackageReader(string fileName, ICryptoTransformFactory cryptoTransformFactory, int bufferSize, CancellationToken cancellationToken)
    {
        _fileName = fileName;
        _cryptoTransformFactory = cryptoTransformFactory;
        _cancellationToken = cancellationToken;

        _in = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, bufferSize, FileOptions.RandomAccess);
        _reader = new BinaryReader(_in);

        try
        {
            // A file shorter than the mark returns fewer bytes, fails the comparison and is read
            // as the older format.
            var mark = _reader.ReadBytes(_newFormatMark.Length);
            _isNewFormat = mark.SequenceEqual(_newFormatMark);

            if (_isNewFormat)
            {
                // In the new layout, the mark is followed by two 64-bit positions and then the
                // 16-bit flag at byte 48.
                _coursesCatalogueOffsetLong = _reader.ReadInt64();
                _ticketsCatalogueOffsetLong = _reader.ReadInt64();
            }
            else
            {
                // The old layout has no mark, so reading restarts at byte 0: two 32-bit positions,
                // then the flag at byte 8.
                _reader.BaseStream.Seek(0, SeekOrigin.Begin);
                _coursesCatalogueOffsetLong = (int)_reader.ReadUInt32();
                _ticketsCatalogueOffsetLong = (int)_reader.ReadUInt32();
            }

            _isEncrypted = _reader.ReadUInt16() != 0x1111;
        }
        catch
        {
            // The caller never receives an object to dispose, so the file is closed here before
            // the exception is rethrown.
            _in.Dispose();
            throw;
        }

        // The lambdas capture this instance, so a directory can only be read while _in is open.
        _coursesPartition = new Lazy<Task<PackageDirectory>>(() => ReadPartitionAsync(_coursesCatalogueOffsetLong));
        _ticketsPartition = new Lazy<Task<PackageDirectory>>(() => ReadPartitionAsync(_ticketsCatalogueOffsetLong));
    }

    /// <summary>
    /// A reader bound to no file: each <see cref="OpenPartitionAsync"/> opens the package it names.
    /// </summary>
    public EcpCoursePackageReader(ICryptoTransformFactory cryptoTransformFactory)
    {
        // Only the factory is set. This instance's own stream, lazies and positions stay unset.
        _cryptoTransformFactory = cryptoTransformFactory;
    }

    /// <summary>
    /// Reads one partition's directory of the package at fileName. Its files keep the package name
    /// (and the crypto factory of an encrypted package), so they read their bodies on their own.
    /// </summary>
    public async Task<PackageDirectory> OpenPartitionAsync(string fileName, PackagePartitionType partition)
    {
        // The temporary reader uses this instance's factory and token with a 64 KB buffer. It is
        // disposed on return, after the directory has been read fully into memory.
        await using var reader = new EcpCoursePackageReader(fileName, _cryptoTransformFactory, 64 * 1024, _cancellationToken);
        // Any partition value other than Course selects the tickets directory.
        return await (partition == PackagePartitionType.Course ? reader._coursesPartition : reader._ticketsPartition).Value
            .ConfigureAwait(false);
    }

    public async Task<T> FetchInfoAsync<T>() where T : class
    {
        // This loads the courses directory first, then uses the info entry's offset and length
        // inside the package.
        var file = (await _coursesPartition.Value).GetFile("/.info");
        if (file == null)
        {
            throw new Exception();
        }

        using var ms = new MemoryStream();
        // Reads only that slice of the shared stream, decrypting it if needed, and buffers it
        // whole before protobuf deserializes T.
        await using var childStream = new ChildCryptoStream(_in, file.GetOffset(), file.GetLength());
        await using var cs = WrapToCryptoStream2ReadIfNeeded(childStream);

        await cs.CopyToAsync(ms, _cancellationToken).ConfigureAwait(false);
        ms.Seek(0, SeekOrigin.Begin);

        return ProtoBuf.Serializer.Deserialize<T>(ms);
    }

    /// <summary>
    /// Decryption runs in write mode, so plaintext lands in ms as the encrypted block is copied
    /// into the crypto stream.
    /// </summary>
    private async Task<PackageDirectory> ReadPartitionAsync(long offset)
    {
        using var ms = new MemoryStream();
        Stream cs = null;

        try
        {
            cs = WrapToCryptoStream2WriteIfNeeded(ms);

            // Copies the block stored at the given position. Without encryption it goes straight
            // into ms.
            await _in.CopyToWithLengthPrefixAsync(cs, offset).ConfigureAwait(false);
        }
        finally
        {
            // Disposing the crypto stream flushes its final block, so this must finish before ms
            // is read. Unencrypted, cs is ms itself, which stays open to be read.
            if (cs != null && cs != ms)
            {
                await cs.DisposeAsync();
            }
        }

        ms.Seek(0, SeekOrigin.Begin);
        var result = new PackageDirectory();
        // The context passes the package name and, only for encrypted packages, the factory down
        // to the directory's file entries.
        RuntimeTypeModel.Default.Deserialize(ms, result, typeof(PackageDirectory), new ProtoBuf.SerializationContext
        {
            Context = new DeserializationContext
            {
                FileName = _fileName,
                CryptoTransformFactory = _isEncrypted ? _cryptoTransformFactory : null
            }
        });
        return result;
    }

    /// <summary>
    /// The null checks let the file-less instance, which opened nothing, be disposed.
    /// </summary>
    public ValueTask DisposeAsync()
    {
        _reader?.Dispose();
        return _in?.DisposeAsync() ?? ValueTask.CompletedTask;
    }

    /// <summary>
    /// Both wrappers leave the inner stream open when disposed. They return the stream unchanged
    /// when it is unencrypted or no factory is held.
    /// </summary>
    private Stream WrapToCryptoStream2WriteIfNeeded(Stream stream) =>
        _isEncrypted && _cryptoTransformFactory != null
            ? new CryptoStream(stream, _cryptoTransformFactory.MakeDecryption(), CryptoStreamMode.Write, true)
            : stream;


    private Stream WrapToCryptoStream2ReadIfNeeded(Stream stream) =>
        _isEncrypted && _cryptoTransformFactory != null
            ? new CryptoStream(stream, _cryptoTransformFactory.MakeDecryption(), CryptoStreamMode.Read, true)
            : stream;
}
