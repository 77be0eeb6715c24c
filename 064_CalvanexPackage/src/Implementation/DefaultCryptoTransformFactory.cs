namespace Calvanex.Package.Implementation;

/// <summary>
/// The name the course generator and reader factories use for the package cipher keyed by the
/// client (distribution) id: the same class as <see cref="Dtos.CryptoService"/>.
/// </summary>
public class DefaultCryptoTransformFactory : Dtos.CryptoService
{
    public DefaultCryptoTransformFactory(byte[] clientId) : base(clientId)
    {
    }
}
