using System.Security.Cryptography;

namespace Calvanex.Package.Dtos;

/// <summary>
/// STAND-IN. The cipher of encrypted course packages, keyed by the distribution id. The product's
/// own cipher hides its course packages from a reader, so it is not rebuilt here: making a
/// transform always refuses. Packages written without a crypto factory (flag 0x1111) never call it.
/// </summary>
public class CryptoService : ICryptoTransformFactory
{
    private readonly byte[] _distributionId;

    public CryptoService(byte[] distributionId)
    {
        _distributionId = distributionId;
    }

    public ICryptoTransform MakeEncryption() => throw Refusal();

    public ICryptoTransform MakeDecryption() => throw Refusal();

    private static NotSupportedException Refusal() =>
        new("Encrypted course packages are not supported by this build (package cipher not included).");
}
