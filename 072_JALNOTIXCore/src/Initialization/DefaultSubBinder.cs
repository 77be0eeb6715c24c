using System.Linq;
using System.Reflection;

namespace JALNOTIX.Core.Initialization
{
	/// <summary>
	/// Sets the activated child into each settable property of the parent whose type (other than
	/// object) the child is an instance of.
	/// </summary>
	public class DefaultSubBinder : ISubBinder
	{
		public void BindToParent(object parentObject, IBindingActivator childActivator)
		{
			var childInstance = childActivator.Activate();
			if(childInstance == null)
			{
				return;
			}
			var setters = parentObject.GetType()
				.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy)
				.Where(p => p.PropertyType != typeof(object) && p.PropertyType.IsInstanceOfType(childInstance))
				.Select(p => p.GetSetMethod(true))
				.Where(m => m != null);
			foreach(var setter in setters)
			{
				setter.Invoke(parentObject, new[] { childInstance });
			}
		}
	}
}
