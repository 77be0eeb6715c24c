/*
 * Assigns a child activator's result to properties of a parent object after the parent is built.
 * It targets either every property of an exact interface type or one property by name. Non-public
 * properties and setters are included.
 */
using System;
using System.Linq;
using System.Reflection;

namespace JALNOTIX.Core.Initialization
{
	public class InterfaceSubBinder : ISubBinder
	{
		private Type _propertyType;

		public InterfaceSubBinder(string interfaceTypeName, ISeeker assemblies)
		{
			this._propertyType = assemblies.SeekType(interfaceTypeName);
		}

		public InterfaceSubBinder(Type propertyType)
		{
			this._propertyType = propertyType;
		}

		public void BindToParent(object parentObject, IBindingActivator childActivator)
		{
			var methods = parentObject.GetType()
				.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy)
				.Where(p => p.PropertyType.Equals(this._propertyType))
				.Select(p => p.GetSetMethod(true))
				.Where(m => m != null);

			// Each matching property gets its own Activate call, so a non-singleton child yields a
			// separate instance per property. Properties typed as a subtype or base of the
			// interface do not match.
			foreach(var method in methods)
			{
				var childInstance = childActivator.Activate();
				method.Invoke(parentObject, new[] { childInstance });
			}
		}
	}

	public class PropertySubBinder : ISubBinder
	{
		private string _memberName;

		public PropertySubBinder(string memberName)
		{
			this._memberName = memberName;
		}

		public void BindToParent(object parentObject, IBindingActivator childActivator)
		{
			var prop = parentObject.GetType().GetProperty(this._memberName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
			
			// An unknown property name is ignored, and the child is never activated.
			if(prop != null)
			{
				var childInstance = childActivator.Activate();
				prop.SetValue(parentObject, childInstance, null);
			}
		}
	}

}
