using JALNOTIX.Core.Packing;
using JALNOTIX.Core.Properties;

namespace JALNOTIX.Core
{
	/// <summary>
	/// Describes a rule of constructing storage for module resources (such as compressed files)
	/// </summary>
	public interface IModuleResourcesContext
	{
		/// <summary>
		/// Gets all resource file name
		/// </summary>
		string ResourceFileName { get; }

		/// <summary>
		/// Gets resource manager, that can be used to retreive resources
		/// </summary>
		/// <returns>Resource manager</returns>
		IResourceManager GetManager();

		/// <summary>
		/// Gets package storage reader, that is allows to get any registered paths from target stream
		/// </summary>
		/// <returns></returns>
		IPackageReader GetReader();
	}
}
