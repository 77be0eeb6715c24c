/*
 * Loads a DistributionInfo from the protobuf-net serialized file at CalvanexEdiPath. It checks
 * that the file exists, copies it whole into memory, rewinds the stream and then deserializes it.
 */
using ProtoBuf;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Calvanex.Auth.Domain.Implementations
{
    public class DefaultDistributionInfoProvider : IDistributionInfoProvider
    {
        private readonly IAuthConfiguration _configuration;

        public DefaultDistributionInfoProvider(IAuthConfiguration configuration)
        {
            _configuration = configuration;
        }

        public async Task<DistributionInfo> FetchAsync(CancellationToken cancellationToken)
        {
            // A missing file raises a FileNotFoundException whose message is just the path.
            if (!File.Exists(_configuration.CalvanexEdiPath))
            {
                throw new FileNotFoundException(_configuration.CalvanexEdiPath);
            }

            using MemoryStream ms = new MemoryStream();
            await using var reader = File.OpenRead(_configuration.CalvanexEdiPath);

            await reader.CopyToAsync(ms, cancellationToken).ConfigureAwait(false);
            // CopyToAsync leaves the position at the end of the stream, so without rewinding,
            // Deserialize would read no bytes.
            ms.Seek(0, SeekOrigin.Begin);

            var result = Serializer.Deserialize<DistributionInfo>(ms);

            return result;
        }
    }
}
