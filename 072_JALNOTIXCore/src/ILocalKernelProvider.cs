/*
 * Exposes the initializer that serves as this module's local kernel.
 */
namespace JALNOTIX.Core
{
	public interface ILocalKernelProvider
	{
		Initialization.IInitializer LocalKernel { get; }
	}
}
