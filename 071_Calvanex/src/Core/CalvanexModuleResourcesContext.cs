/*
 * Supplies a module resources context whose package provider is a CalvanexPackageProvider;
 * everything else comes from the base context.
 */
using JALNOTIX.Core;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Configuration;
using JALNOTIX.Core.Packing;
using Calvanex.Core.Packing;

namespace Calvanex.Core
{
    public class CalvanexModuleResourcesContext : PModuleResourcesContext
    {
        public CalvanexModuleResourcesContext(IModule module) : base(module) { }

        protected override IPackageProvider CreatePackageProvider()
        {
            return new CalvanexPackageProvider();
        }
    }
}
