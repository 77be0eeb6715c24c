#region

#endregion

namespace JALNOTIX.Core
{
	/// <summary>
	/// Defines an interface that allows self-handle initialization after module loading
	/// </summary>
	public interface ISelfHandleAttribute
	{
		bool Handle(IModule module);
	}
}
