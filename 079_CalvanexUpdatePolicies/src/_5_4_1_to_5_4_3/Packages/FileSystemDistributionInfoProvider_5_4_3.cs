/*
 * Locates the .edi file as Modules/<module>/<module>.edi under the platform paths and reads it,
 * returning null when the file does not exist.
 */
using System.IO;
using JALNOTIX.Core;

namespace Calvanex.UpdatePolicies._5_4_1_to_5_4_3.Packages
{
    public class FileSystemDistributionInfoProvider_5_4_3 : IDistributionInfoProvider_5_4_3
    {
        private readonly string _fileName;

        public FileSystemDistributionInfoProvider_5_4_3(string moduleName)
        {
            _fileName = Path.Combine(PlatformPaths.Default.Modules, moduleName, moduleName + ".edi");
        }

        public DistributionInfo_5_4_3 Get()
        {
            if (File.Exists(_fileName)) return LicFile_5_4_3.Read(_fileName);
            return null;
        }
    }
}
