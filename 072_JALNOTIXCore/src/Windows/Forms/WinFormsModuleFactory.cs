/*
 * Runs a module as a Windows Forms application. The factory takes the form from the module
 * assembly's Form binding, and the runner enables visual styles and runs the message loop on it,
 * ignoring the module and its parameters.
 */
using System.Windows.Forms;
using System.Reflection;
using JALNOTIX.Core.Initialization;

namespace JALNOTIX.Core.Windows.Forms
{
	public class WinFormsModuleFactory : ModuleFactory
	{
		public override IModuleRunner CreateRunner(Assembly moduleAssembly)
		{
			// The cast throws InvalidCastException if the bound object is not a Form.
			var form = (Form)AssemblyLevelBindingResolver.ResolveFor<WinFormsModuleRunner>(moduleAssembly, "Form");
			return new WinFormsModuleRunner(form); 
		}
	}

	public class WinFormsModuleRunner : PModuleRunner
	{
		Form _form;
		public WinFormsModuleRunner(Form form)
		{
			_form = form;
		}
		
		public override void Run(IModule moduleContext, System.Collections.Generic.IDictionary<string, string> moduleParams)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(_form);
		}
	}
}
