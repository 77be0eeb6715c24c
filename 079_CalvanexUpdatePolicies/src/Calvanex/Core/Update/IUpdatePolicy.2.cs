using JALNOTIX.Core;

namespace Calvanex.Core.Update {
    public interface IUpdatePolicy {
        void BeforeModuleLoaded();
        void AfterModuleLoaded(IModule module);
    }
}
