#region

using JALNOTIX.Core.Initialization;

#endregion

namespace JALNOTIX.Core
{
	/// <summary>
	/// Wraps IInitializer object and provides loose-coupling between Jalnotix core and Ioc
	/// </summary>
	public interface IModuleKernel
	{
		IManifestProvider ManifestProvider { get; }
		IInitializer Resolver { get; }
		IBindingBuilder Binder { get; }
	}
}
