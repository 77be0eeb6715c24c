/*
 * Builds AspNetModule instances and their runners, filling each configurable property from the
 * module assembly's bindings through AssemblyLevelBindingResolver, with the lambda in each call
 * giving the fallback. CreateModule fills the server factory; CreateRunner picks the runner type
 * and then fills the port-retry and server-configuration settings.
 */
using JALNOTIX.Core.Initialization;
using System.Linq.Expressions;

namespace JALNOTIX.Core.Web
{
	public class AspNetModuleFactory : ModuleFactory
	{
		protected virtual System.Web.Hosting.VirtualPathProvider CreateVirtualPathProvider(IModuleContext context, IModuleKernel kernel)
		{
			return new AspNetVirtualPathProvider(null);
		}

		protected override IModule CreateModule(IModuleContext context, IModuleKernel kernel)
		{
			var module = new AspNetModule(context, kernel);
			AssemblyLevelBindingResolver.ResolveFor<AspNetModule>(
				context.Assembly, 
				module, 
				r => r.HttpServerFactory, 
				() => new JALNOTIX.Core.Web.Hosting.PHttp.PHttpServerFactory()
			);
			return module;
		}

		public override IModuleRunner CreateRunner(System.Reflection.Assembly moduleAssembly)
		{
			AspNetModuleRunner runner;
			// A true WithUIManager binding selects the tray-form runner, which also needs a
			// FormFactory; otherwise the plain runner is used.
			var hasUIManager = (bool)AssemblyLevelBindingResolver.ResolveFor<AspNetModuleFactory>(moduleAssembly, "WithUIManager", ()=>false);
			if (hasUIManager)
			{
				var uiRunner = new AspNetUIModuleRunner();
				AssemblyLevelBindingResolver.ResolveFor<AspNetUIModuleRunner>(
					moduleAssembly,
					uiRunner,
					r => r.FormFactory,
					() => new JALNOTIX.Core.Web.Hosting.HttpServerFormFactory()
				);
				runner = uiRunner;
			}
			else
			{
				runner = new AspNetModuleRunner();
			}
			//AutoTryPort
			AssemblyLevelBindingResolver.ResolveFor<AspNetModuleRunner>(
				moduleAssembly,
				runner,
				r => r.AutoTryPort,
				() => false
			);
			// AutoTryAttempts caps how many higher ports the runner tries after a socket error;
			// the fallback of 10 applies only when the assembly binds none.
			AssemblyLevelBindingResolver.ResolveFor<AspNetModuleRunner>(
				moduleAssembly,
				runner,
				r => r.AutoTryAttempts,
				() => 10
			);
			// Resolved on the base runner type, so both runner kinds get a server configuration,
			// DefaultServerConfiguration by default.
			AssemblyLevelBindingResolver.ResolveFor<AspNetModuleRunner>(
				moduleAssembly,
				runner,
				r => r.ServerConfiguration,
				() => new JALNOTIX.Core.Web.Hosting.DefaultServerConfiguration()
			);
			return runner;
		}
	}
}
