/*
 * Maps a module name to its distribution file in the platform's modules folder, then deserializes
 * that file with protobuf-net, or returns null when it is absent.
 */
using System.IO;
using ProtoBuf;

namespace JALNOTIX.Core.Security
{
    /// <summary>
    /// Reads a module's distribution info from modules/&lt;Module&gt;/&lt;Module&gt;.edi.
    /// </summary>
    public class FileSystemDistributionInfoProviderFactory : IDistributionInfoProviderFactory
    {
        public IDistributionInfoProvider Create(string moduleName)
        {
            // Module "M" gives <Modules>/M/M.edi; the file is not read until Get is called.
            return new FileSystemDistributionInfoProvider(Path.Combine(PlatformPaths.Default.Modules, moduleName, moduleName + ".edi"));
        }
    }

    public class FileSystemDistributionInfoProvider : IDistributionInfoProvider
    {
        private readonly string _path;

        public FileSystemDistributionInfoProvider(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Null when the module has no distribution file.
        /// </summary>
        public DistributionInfo Get()
        {
            if (!File.Exists(_path))
                return null;
            // Read or deserialize errors reach the caller, and the using closes the stream either
            // way.
            using (var stream = File.OpenRead(_path))
                return Serializer.Deserialize<DistributionInfo>(stream);
        }
    }
}
