/*
 * Creates EcpCoursePackageReader instances that use a crypto transform factory built from the
 * client id and the configured buffer size.
 */
using Calvanex.Package;
using Calvanex.Package.Implementation;

namespace Calvanex.Sub.Domain.Implementations;

public class EcpCourseReaderFactory : ICoursePackageReaderFactory
{
    private readonly ISubConfiguration _configuration;

    public EcpCourseReaderFactory(ISubConfiguration configuration)
    {
        _configuration = configuration;
    }

    public ICoursePackageReader Make(string fileName, byte[] clientId, CancellationToken cancellationToken)
    {
        return new EcpCoursePackageReader(fileName, new DefaultCryptoTransformFactory(clientId),
            _configuration.GenerationBufferSize, cancellationToken);
    }
}
