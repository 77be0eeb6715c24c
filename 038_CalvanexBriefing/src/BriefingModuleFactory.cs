/*
 * Builds the briefing module for the module host and gives each new module its own
 * PHttpServerFactory before returning it.
 */
using Calvanex.Briefing.Domain;
using Calvanex.Core;
using JALNOTIX.Core;
using JALNOTIX.Core.Web.Hosting.PHttp;

namespace Calvanex.Briefing
{
    public class BriefingModuleFactory : CalvanexModuleFactory
    {
        protected override IModule CreateModule(IModuleContext context, IModuleKernel kernel)
        {
            var briefingModule = new BriefingModule(context, kernel);
            briefingModule.HttpServerFactory = new PHttpServerFactory();
            return briefingModule;
        }
    }
}
