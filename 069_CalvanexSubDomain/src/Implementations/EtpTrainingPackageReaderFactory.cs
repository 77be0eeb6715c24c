/*
 * Creates the same EcpCoursePackageReader type as the course factory, but with
 * NoEncryptionCryptoService, so the clientId argument goes unused.
 */
using Calvanex.Package;
using Calvanex.Package.Implementation;

namespace Calvanex.Sub.Domain.Implementations;

public class EtpTrainingPackageReaderFactory : ITrainingPackageReaderFactory
{
    private readonly ISubConfiguration _configuration;

    public EtpTrainingPackageReaderFactory(ISubConfiguration configuration)
    {
        _configuration = configuration;
    }

    public ICoursePackageReader Make(string fileName, byte[] clientId, CancellationToken cancellationToken)
    {
        return new EcpCoursePackageReader(fileName, new NoEncryptionCryptoService(),
            _configuration.GenerationBufferSize, cancellationToken);
    }
}
