namespace JALNOTIX.Core
{
	/// <summary>
	/// Do not use this IF u can !
	/// </summary>
	public interface IGlobalKernelProvider
	{
		Initialization.IInitializer GlobalKernel { get; }
	}
}
