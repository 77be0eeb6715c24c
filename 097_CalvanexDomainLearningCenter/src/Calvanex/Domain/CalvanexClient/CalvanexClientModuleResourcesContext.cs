/*
 * Resources context for the client that adds the Calvanex module's resource file to its own
 * package reader. When the base reader is a mount point and that file exists, a
 * CryptoPackageReader for the file is mounted into it; in every other case the base reader is
 * returned unchanged.
 */
using System.IO;
using System.Web;


using JALNOTIX.Core;
using JALNOTIX.Core.Packing;
using JALNOTIX.Core.Web;
using Calvanex.Core;
using JALNOTIX.Core.Modularity;

namespace Calvanex.Domain.CalvanexClient
{
    public class CalvanexClientModuleResourcesContext : CalvanexModuleResourcesContext
    {
        private IModule _calvanexModule;
        public CalvanexClientModuleResourcesContext(IModule module, IModule calvanexModule)
            : base(module)
        {
            _calvanexModule = calvanexModule;
        }

        protected override IPackageReader CreatePackageReader() {
            IPackageReader resultReader = base.CreatePackageReader();

            IMountPoint mountPoint = resultReader as IMountPoint;
            if (mountPoint != null && File.Exists(_calvanexModule.Resources.ResourceFileName)) {
                CryptoPackageReader targetResourceReader = new CryptoPackageReader(_calvanexModule.Resources.ResourceFileName);
                mountPoint.Mount(targetResourceReader);
            }

            return resultReader;
        }
    }
}
