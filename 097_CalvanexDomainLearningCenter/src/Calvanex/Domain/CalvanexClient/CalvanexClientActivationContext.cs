/*
 * Supplies the client module's activation pieces to the shared activation base: a hardware id read
 * from a USB volume, an activation manager built on that id, and a key info provider of the
 * client's own. GetActivationManager asks CreateHardwareIdProvider for a fresh provider on each
 * call and passes it along with the module kept by the constructor.
 */
using System.Security.Cryptography;

using NHibernate;
using NHibernate.Criterion;

using Calvanex.Configuration;
using Calvanex.Core.Security;
using Calvanex.Core.Security.OSHBinding;
using Calvanex.Domain.LearningCenter.Entities;

using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

using JALNOTIX.Core.Security;


namespace Calvanex.Domain.CalvanexClient
{
    public class CalvanexClientActivationContext : CalvanexModuleActivationContext {
        /// <summary>
        /// Kept only so GetActivationManager can hand it to the USB volume activation manager.
        /// </summary>
        IModule _module;
        public CalvanexClientActivationContext(IModule module, JALNOTIX.Core.Data.IConnectionStringProviderFactory connectionStringProviderFactory)
            : base(module, connectionStringProviderFactory) {
                _module = module;
        }


        protected override IHardwareIdProvider CreateHardwareIdProvider() { 
            return new UsbVolumeHardwareIdProvider();
        }
        protected override IActivationManager GetActivationManager(IActivationKeyAccessor keyAccessor ) {
            return new UsbVolumeActivationManager(keyAccessor, 
                                                    CreateHardwareIdProvider(),
                                                    _module);
 
        }
        public override IActivationKeyInfoProvider GetKeyInfoProvider() {
            return new CalvanexClientActivationKeyInfoProvider();
        }

    }
}
