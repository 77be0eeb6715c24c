/*
 * Reads a whole zip entry into a MemoryStream, rewinds it and deserializes it as T with
 * protobuf-net. The token only affects the copy.
 */
using System.IO.Compression;
using Calvanex.Package.Contracts;

namespace Calvanex.Package.Implementation;

public class PackagePartDeserializerBasedOnProtoBuf : IPackagePartDeserializer
{
    public async Task<T> DeserializeAsync<T>(ZipArchiveEntry zipArchiveEntry, CancellationToken cancellationToken)
    {
        await using var file = zipArchiveEntry.Open();
        await using var ms = new MemoryStream();
        await file.CopyToAsync(ms, cancellationToken).ConfigureAwait(false);
        ms.Seek(0, SeekOrigin.Begin);
        return ProtoBuf.Serializer.Deserialize<T>(ms);
    }
}
