/*
 * Declares policy hooks around module loading: one runs before loading, one receives the loaded
 * module.
 */
using JALNOTIX.Core;

namespace Calvanex.Core.Update {
    public partial interface IUpdatePolicy {
        void BeforeModuleLoaded();
        void AfterModuleLoaded(IModule module);
    }
}
