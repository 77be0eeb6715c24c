/*
 * Briefing module that plugs into the host kernel, supplying a BriefingModuleDatabaseContext for
 * its persistence and, through IUpdatableModule, a BriefingModuleUpdater bound to itself.
 */
using Calvanex.Core;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain
{
    public class BriefingModule : CalvanexModule, IUpdatableModule
    {
        public BriefingModule(IModuleContext context, IModuleKernel kernel) : base(context, kernel) { }

        protected override IModuleDatabaseContext CreateDatabaseContext()
        {
            return new BriefingModuleDatabaseContext(this);
        }

        public IModuleUpdater GetUpdater()
        {
            return new BriefingModuleUpdater(this);
        }
    }
}
