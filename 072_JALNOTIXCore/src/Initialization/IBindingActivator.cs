/*
 * An activator creates its object, tells whether it fits a given constructor parameter, and binds
 * into a parent object.
 */
using System.Reflection;

namespace JALNOTIX.Core.Initialization
{
	public interface IBindingActivator
	{
		object Activate();
		bool CanBindToCtorParam(ConstructorInfo ctorInfo, ParameterInfo paramInfo);
		void BindToParent(object parentObject);
		ActivationMoment ActivationMoment { get; }
	}
}
