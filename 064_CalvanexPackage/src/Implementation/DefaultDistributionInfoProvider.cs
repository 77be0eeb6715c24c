using Calvanex.Package.Contracts;

namespace Calvanex.Package.Implementation;

/// <summary>
/// Reads the distribution info (Calvanex.edi: a protobuf DistributionInfo) from a file path. No
/// file gives null: the services then run as an installation without distribution info.
/// </summary>
public class DefaultDistributionInfoProvider : IDistributionInfoProvider
{
    private readonly string _ediPath;

    public DefaultDistributionInfoProvider(string ediPath)
    {
        _ediPath = ediPath;
    }

    public async Task<DistributionInfo> FetchAsync(CancellationToken cancellationToken)
    {
        if (!File.Exists(_ediPath))
            return null;

        await using var file = File.OpenRead(_ediPath);
        using var ms = new MemoryStream();
        await file.CopyToAsync(ms, cancellationToken).ConfigureAwait(false);
        ms.Seek(0, SeekOrigin.Begin);
        return ProtoBuf.Serializer.Deserialize<DistributionInfo>(ms);
    }
}
