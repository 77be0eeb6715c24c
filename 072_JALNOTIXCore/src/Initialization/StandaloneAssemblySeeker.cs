using System.Reflection;

namespace JALNOTIX.Core.Initialization
{
	/*
	 * This is just a conveinence class to use when an ISeeker is needed, but
	 * we do not have an xml configuration file to feed it.
	 */
	public class StandaloneAssemblySeeker : AssemblySeeker
	{
		public StandaloneAssemblySeeker(Assembly assembly) : base(new AssemblyNameResolver(assembly))
		{ }
	}
}
