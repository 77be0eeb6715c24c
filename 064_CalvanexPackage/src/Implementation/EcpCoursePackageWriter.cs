/*
 * Builds a package file as a fixed header, then file bodies appended one after another, then one
 * serialized catalogue per partition, whose position is patched back into the header. The
 * constructor writes the header and creates separate root directories for courses and tickets.
 * Every write call appends at the end of the stream and records a PackageFile with that offset and
 * length in the matching catalogue. FinalizePartitionAsync writes a catalogue, and DisposeAsync
 * finalizes whatever is left, so the writer has to be disposed for the package to be complete.
 * Bodies and catalogues pass through the crypto factory when one is given.
 */
using System.IO.Compression;
using System.Security.Cryptography;
using System.Buffers.Binary;
using Calvanex.Package.Contracts.Packages;
using CryptoStream = System.Security.Cryptography.CryptoStream;

namespace Calvanex.Package.Implementation;

public class EcpCoursePackageWriter : ICoursePackageWriter, IAsyncDisposable
{
    /// <summary>
    /// Written into the header when no crypto factory is given; zero is written otherwise.
    /// </summary>
    private const ushort _doNotEncryptFlag = 0x1111;
    /// <summary>
    /// Header position of the courses catalogue offset, right after the 32-byte mark. The tickets
    /// offset follows it at 32 + _posSize = 40.
    /// </summary>
    private readonly int _startPos;
    private readonly int _posSize;
    private readonly string _fileName;
    private readonly Stream _out;
    private readonly ICryptoTransformFactory _cryptoTransformFactory;
    private readonly CancellationToken _cancellationToken;
    private readonly PackageDirectory _coursesCatalogue;
    private readonly PackageDirectory _ticketsCatalogue;
    /// <summary>
    /// Set by FinalizePartitionAsync so that DisposeAsync writes no second catalogue.
    /// </summary>
    private bool _coursesFinalized;
    private bool _ticketsFinalized;

    public EcpCoursePackageWriter(string fileName, int bufferSize, ICryptoTransformFactory cryptoTransformFactory, CancellationToken cancellationToken)
    {
        _fileName = fileName;
        _cryptoTransformFactory = cryptoTransformFactory;
        _cancellationToken = cancellationToken;
        _startPos = 32;
        _posSize = sizeof(long);
        // FileMode.Create truncates an existing file of that name.
        _out = new FileStream(
            fileName,
            FileMode.Create,
            FileAccess.Write,
            FileShare.None,
            bufferSize,
            FileOptions.WriteThrough);
        // Header after these three calls: bytes 0–31 hold the mark, 32–39 and 40–47 hold zero
        // catalogue offsets, and 48–49 hold the encryption flag. The first body therefore starts
        // at offset 50.
        WriteNewFormatMark();
        Write0Offsets();
        WriteEncryptedOrNotFlag();
        _coursesCatalogue = new PackageDirectory("/", null);
        _ticketsCatalogue = new PackageDirectory("/", null);
    }

    public ValueTask WriteObjectAsync<T>(PackagePartitionType partition, string targetPath, T obj)
    {
        // A ticket object is preceded by a single byte 1. The offset is taken after that byte, so
        // the recorded range covers only the serialized object.
        if (partition == PackagePartitionType.Tickets)
            _out.WriteByte((byte) 1);
        var serializedObj = SerializeToBytes(obj);
        // The entry is recorded before the write completes. The returned ValueTask has to be
        // awaited before the next write, because every offset is read from _out.Position.
        AddFile(partition, targetPath, _out.Position, serializedObj.Length);
        return _out.WriteAsync(serializedObj, _cancellationToken);
    }

    public async Task WriteDirectoryAsync(
        PackagePartitionType partition,
        ICollection<ZipArchiveEntry> zipArchiveEntries,
        string directoryPath,
        string targetPath)
    {
        var filesToAdd = GetFileFromDirectory(zipArchiveEntries);
        foreach (var zipArchiveEntry in filesToAdd)
        {
            // Entry names are made relative to directoryPath. With '/' as separator, directoryPath
            // "course", entry "course/a/b.xml" and targetPath "/c/" give "a/b.xml" and then
            // "/c/a/b.xml".
            var fileName = zipArchiveEntry.FullName[directoryPath.Length..].Trim(Path.DirectorySeparatorChar);
            var fileTargetPath = string.Join('/', targetPath.TrimEnd('/'), fileName.Replace(Path.DirectorySeparatorChar, '/'));
            await WriteFileAsync(partition, zipArchiveEntry, fileTargetPath).ConfigureAwait(false);
        }

        // Creates the target directory even when no entries were written.
        CreateDirectory(partition, targetPath);
    }

    public async Task WriteFileAsync(PackagePartitionType partition, ZipArchiveEntry zipArchiveEntry, string targetPath)
    {
        await using var file = zipArchiveEntry.Open();
        await WriteStreamAsync(partition, file, targetPath).ConfigureAwait(false);
    }

    public async Task WriteStreamAsync(PackagePartitionType partition, Stream stream, string targetPath)
    {
        var offset = _out.Position;

        // Seekable input is rewound, so the whole stream is stored even if it was read before.
        if (stream.CanSeek)
            stream.Seek(0, SeekOrigin.Begin);

        await CopyToAsync(stream).ConfigureAwait(false);
        // The length is what actually reached the package, so with a factory it is the encrypted
        // size.
        var len = _out.Position - offset;
        AddFile(partition, targetPath, offset, len);
    }

    public async ValueTask FinalizePartitionAsync(PackagePartitionType partition)
    {
        // A catalogue's offset is the position of its four-byte length prefix, not of the
        // catalogue bytes.
        var catalogueOffsetInFile = _out.Position;

        // Partition values other than Course and Tickets write nothing.
        switch (partition)
        {
            case PackagePartitionType.Course:
                var courseCatalogueBytes = SerializeToBytes(_coursesCatalogue);
                // The block is a little-endian uint length followed by the catalogue bytes,
                // encrypted when a factory is set.
                await WriteUintAsync((uint) courseCatalogueBytes.Length);
                await _out.WriteAsync(courseCatalogueBytes, _cancellationToken).ConfigureAwait(false);
                _out.Seek(_startPos, SeekOrigin.Begin);
                await WriteLongAsync(catalogueOffsetInFile).ConfigureAwait(false);
                _coursesFinalized = true;
                // Seeks back to the end, so later writes append after the catalogue instead of
                // overwriting the header.
                _out.Seek(0, SeekOrigin.End);
                break;
            case PackagePartitionType.Tickets:
                // Same block layout as for courses, but the offset goes into the second header
                // slot.
                var ticketsCatalogueBytes = SerializeToBytes(_ticketsCatalogue);
                await WriteUintAsync((uint) ticketsCatalogueBytes.Length);
                await _out.WriteAsync(ticketsCatalogueBytes, _cancellationToken).ConfigureAwait(false);
                // Returns to the end afterwards, as for courses. DisposeAsync finalizes tickets
                // after courses.
                _out.Seek(_startPos + _posSize, SeekOrigin.Begin);
                await WriteLongAsync(catalogueOffsetInFile).ConfigureAwait(false);
                _ticketsFinalized = true;
                _out.Seek(0, SeekOrigin.End);
                break;
        }
    }

    public Task FlushAsync()
    {
        return _out.FlushAsync(_cancellationToken);
    }

    public async ValueTask DisposeAsync()
    {
        // An empty partition still gets a catalogue holding only its root directory.
        if (!_coursesFinalized)
            await FinalizePartitionAsync(PackagePartitionType.Course);

        if (!_ticketsFinalized)
            await FinalizePartitionAsync(PackagePartitionType.Tickets);

        await FlushAsync();
        await _out.DisposeAsync();
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Subclass hooks; by default entries and names pass unchanged.
    /// </summary>
    protected virtual ICollection<ZipArchiveEntry> GetFileFromDirectory(ICollection<ZipArchiveEntry> zipArchiveEntries) => zipArchiveEntries;
    protected virtual string PreprocessPackageFileName(string name) => name;

    private async Task CopyToAsync(Stream stream)
    {
        if (_cryptoTransformFactory == null)
        {
            await stream.CopyToAsync(_out, _cancellationToken).ConfigureAwait(false);
            return;
        }
        // Each body gets its own encryptor, and disposing it writes the final block without
        // closing _out, so every file can be decrypted on its own.
        await using var cs = WrapToCryptoStreamIfNeeded(_out);
        await stream.CopyToAsync(cs, _cancellationToken).ConfigureAwait(false);
    }

    private PackageDirectory CreateDirectory(PackagePartitionType partition, string targetPath)
    {
        var path = targetPath.Split('/', StringSplitOptions.RemoveEmptyEntries);
        var currentDirectory = partition == PackagePartitionType.Course ? _coursesCatalogue : _ticketsCatalogue;
        foreach (var directory in path)
        {
            // Lookups ignore case, so "Dir" and "dir" share a directory. If a file already holds
            // the name, Add throws on the duplicate key.
            var dir = currentDirectory.GetDirectory(directory);

            if (dir == null)
            {
                dir = new PackageDirectory(directory, currentDirectory);
                currentDirectory.Add(dir);
            }

            currentDirectory = dir;
        }

        return currentDirectory;
    }

    private PackageFile CreateFile(PackagePartitionType partition, string targetPath, long offset, long length)
    {
        // "/a/b/c.bin" gives directory "a/b" and name "c.bin". An empty path makes Last throw.
        var fileFullPath = targetPath.Split('/', StringSplitOptions.RemoveEmptyEntries);
        var pathToFile = string.Join("/", fileFullPath.Take(fileFullPath.Length - 1));
        var dir = CreateDirectory(partition, pathToFile);

        return new PackageFile(
            PreprocessPackageFileName(fileFullPath.Last()),
            offset,
            length,
            dir,
            _cryptoTransformFactory,
            _fileName);
    }

    private void WriteNewFormatMark()
    {
        // The 32-byte mark that opens the package, so its length equals _startPos.
        Span<byte> fileMark = stackalloc byte[32];
        fileMark[0] = 0x56; // V
        fileMark[1] = 0x6D; // m
        fileMark[2] = 0x59; // Y
        fileMark[3] = 0x71; // q
        fileMark[4] = 0x33; // 3
        fileMark[5] = 0x74; // t
        fileMark[6] = 0x36; // 6
        fileMark[7] = 0x77; // w
        fileMark[8] = 0x39; // 9
        fileMark[9] = 0x7A; // z
        fileMark[10] = 0x24; // $
        fileMark[11] = 0x43; // C
        fileMark[12] = 0x26; // &
        fileMark[13] = 0x46; // F
        fileMark[14] = 0x29; // )
        fileMark[15] = 0x4A; // J
        fileMark[16] = 0x40; // @
        fileMark[17] = 0x4E; // N
        fileMark[18] = 0x63; // c
        fileMark[19] = 0x51; // Q
        fileMark[20] = 0x66; // f
        fileMark[21] = 0x54; // T
        fileMark[22] = 0x6A; // j
        fileMark[23] = 0x57; // W
        fileMark[24] = 0x6E; // n
        fileMark[25] = 0x5A; // Z
        fileMark[26] = 0x72; // r
        fileMark[27] = 0x34; // 4
        fileMark[28] = 0x75; // u
        fileMark[29] = 0x37; // 7
        fileMark[30] = 0x78; // x
        fileMark[31] = 0x21; // !
        _out.Write(fileMark);
    }

    private void Write0Offsets()
    {
        // The two zero placeholders are overwritten when each partition is finalized.
        Span<byte> offset = stackalloc byte[8];
        BinaryPrimitives.WriteInt64LittleEndian(offset, 0);
        _out.Write(offset);
        _out.Write(offset);
    }

    private void WriteEncryptedOrNotFlag()
    {
        Span<byte> encryptedFlag = stackalloc byte[2];
        BinaryPrimitives.WriteUInt16LittleEndian(encryptedFlag,
                                                 _cryptoTransformFactory == null ? _doNotEncryptFlag : (ushort) 0);
        _out.Write(encryptedFlag);
    }

    private ValueTask WriteUintAsync(uint value)
    {
        // Little-endian, like the header fields.
        var buffer = new byte[sizeof(uint)];
        BinaryPrimitives.WriteUInt32LittleEndian(buffer, value);
        return _out.WriteAsync(buffer, _cancellationToken);
    }

    private ValueTask WriteLongAsync(long value)
    {
        var buffer = new byte[sizeof(long)];
        BinaryPrimitives.WriteInt64LittleEndian(buffer, value);
        return _out.WriteAsync(buffer, _cancellationToken);
    }

    private void AddFile(PackagePartitionType partition, string targetPath, long offset, long length)
    {
        var file = CreateFile(partition, targetPath, offset, length);
        // A second file with the same name in one directory makes Add throw.
        file.ParentDirectory?.Add(file);
    }

    private Stream WrapToCryptoStreamIfNeeded(Stream stream)
    {
        if (_cryptoTransformFactory == null) return stream;
        var transform = _cryptoTransformFactory.MakeEncryption();
        // leaveOpen is true, so disposing the CryptoStream keeps the wrapped stream usable.
        return new CryptoStream(stream, transform, CryptoStreamMode.Write, true);
    }

    private byte[] SerializeToBytes<T>(T obj)
    {
        using var ms = new MemoryStream();
        // The crypto stream is disposed before ToArray, so its final block is in the buffer.
        // Without a factory, ms itself is disposed here, and ToArray still works on a closed
        // MemoryStream.
        using (var cs = WrapToCryptoStreamIfNeeded(ms))
        {
            ProtoBuf.Serializer.Serialize(cs, obj);
        }
        return ms.ToArray();
    }
}
