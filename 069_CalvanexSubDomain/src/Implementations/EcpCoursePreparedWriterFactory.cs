/*
 * Creates EcpCoursePreparedWriter instances that use the configured buffer size and a crypto
 * transform factory built from the client id bytes.
 */
using Calvanex.Package;
using Calvanex.Package.Implementation;

namespace Calvanex.Sub.Domain.Implementations;

public class EcpCoursePreparedWriterFactory : ICoursePackageWriterFactory
{
    private readonly ISubConfiguration _configuration;

    public EcpCoursePreparedWriterFactory(ISubConfiguration configuration)
    {
        _configuration = configuration;
    }

    public ICoursePackageWriter Make(string fileName, byte[] clientId, CancellationToken cancellationToken)
    {
        // The argument order differs from the reader factory: here the buffer size comes before
        // the crypto factory.
        return new EcpCoursePreparedWriter(fileName, _configuration.GenerationBufferSize,
            new DefaultCryptoTransformFactory(clientId), cancellationToken);
    }
}
