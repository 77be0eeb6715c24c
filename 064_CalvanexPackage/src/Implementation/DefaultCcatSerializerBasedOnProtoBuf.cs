using Calvanex.Package.Contracts.Ccat;

namespace Calvanex.Package.Implementation;

/// <summary>
/// Stores the course catalogue (ccat.scc) as a protobuf SccCatalogueDto.
/// </summary>
public class DefaultCcatSerializerBasedOnProtoBuf : ICcatSerializer
{
    public async Task SerializeAsync(SccCatalogueDto ccat, string ccatPath, CancellationToken cancellationToken)
    {
        await using var ms = new MemoryStream();
        ProtoBuf.Serializer.Serialize(ms, ccat);
        ms.Seek(0, SeekOrigin.Begin);
        await using var file = File.Create(ccatPath);
        await ms.CopyToAsync(file, cancellationToken).ConfigureAwait(false);
    }

    public async Task<SccCatalogueDto> DeserializeAsync(string ccatPath, CancellationToken cancellationToken)
    {
        await using var file = File.OpenRead(ccatPath);
        await using var ms = new MemoryStream();
        await file.CopyToAsync(ms, cancellationToken).ConfigureAwait(false);
        ms.Seek(0, SeekOrigin.Begin);
        return ProtoBuf.Serializer.Deserialize<SccCatalogueDto>(ms);
    }
}
