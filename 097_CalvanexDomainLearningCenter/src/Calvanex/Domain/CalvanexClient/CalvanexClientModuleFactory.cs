/*
 * Builds the client module with a PHttp server factory and shows a splash form while the module
 * starts up. A handler on the life cycle monitor closes the splash once the current moment is
 * ModuleInitialized and then unsubscribes itself; the splash sits in a static field, so the
 * handler and RemoveSplash share it. CreateRunner resolves the runner and its form factory from
 * assembly-level bindings, falling back to the defaults given.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

using Calvanex.Configuration;
using Calvanex.Core;
using Calvanex.Core.Services.WebApi;
using Calvanex.UI.Windows;

using JALNOTIX.Core;
using JALNOTIX.Core.Initialization;
using JALNOTIX.Core.Web.Security;
using JALNOTIX.Core.Web.Hosting;
using JALNOTIX.Core.Web.Hosting.RemoteWindows;
using JALNOTIX.Core.Web.Hosting.PHttp;
using JALNOTIX.Core.Web.Hosting.SystemWeb;
using JALNOTIX.Core.Windows.Tools;

namespace Calvanex.Domain.CalvanexClient
{
    public class CalvanexClientModuleFactory : CalvanexModuleFactory {
        protected override IModule CreateModule(IModuleContext context, IModuleKernel kernel) {
            CalvanexClientModule calvanexClientModule = 
                new CalvanexClientModule(context, kernel) {
                    HttpServerFactory = new PHttpServerFactory()
                };
            _splash = new CalvanexClientSplashForm(calvanexClientModule);
            _splash.Show();

		    // Declared as null first so the delegate below can refer to itself when it
		    // unsubscribes.
		    Action<LifeCycleMoment> momentChanged = null;
            momentChanged = delegate(LifeCycleMoment o) {
				if (LifeCycleMonitor.CurrentMoment == LifeCycleMoment.ModuleInitialized) {
					RemoveSplash();
					LifeCycleMonitor.MomentChanged -= momentChanged;
				}
			};
            LifeCycleMonitor.MomentChanged += momentChanged;

            return calvanexClientModule;
        }

        private static CalvanexClientSplashForm _splash;
		/// <summary>
		/// The field is cleared after disposing, so a second call does nothing.
		/// </summary>
		private static void RemoveSplash() {
			if (_splash != null) {
				_splash.Close();
				_splash.Dispose();
				_splash = null;
			}
		}

        public override IModuleRunner CreateRunner(Assembly moduleAssembly) {

            CalvanexClientRunner runner = (CalvanexClientRunner)AssemblyLevelBindingResolver.ResolveFor<CalvanexClientModuleFactory>(
                moduleAssembly,
                "Runner",
                () => new CalvanexClientRunner());

            AssemblyLevelBindingResolver.ResolveFor<CalvanexClientRunner>(
                moduleAssembly,
                runner,
                r => r.FormFactory,
                () => new HttpServerFormFactory());

            return runner;
        }
    }
}
