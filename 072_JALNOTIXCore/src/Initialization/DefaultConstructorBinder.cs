using System.Reflection;

namespace JALNOTIX.Core.Initialization
{
	/// <summary>
	/// A binding with no constructor criterion fills no constructor parameter; it is bound to the
	/// parent through its sub binder instead.
	/// </summary>
	public class DefaultConstructorBinder : IConstructorBinder
	{
		public bool CanBind(ConstructorInfo ctorInfo, ParameterInfo paramInfo)
		{
			return false;
		}
	}
}
