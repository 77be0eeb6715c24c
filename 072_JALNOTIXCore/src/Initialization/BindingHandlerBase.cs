/*
 * Shared pipeline for XML binding handlers. A handler claims a <bind> element when it carries
 * "set" plus the subclass's required attributes. It then builds a TypeBinding for the set type and
 * lets child handlers attach nested <bind> elements to it, recursively. Finally it wraps the
 * binding in an activator chosen by the element's behavior and activation moment. Subclasses
 * supply RequiredArguments and may override GetActivator to add sub- and constructor binders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace JALNOTIX.Core.Initialization
{
	public abstract class BindingHandlerBase : IBindingHandler
	{
		protected BindingHandlerBase(IBindingHandlerFactory bindingHandlerFactory, IActivatorFactory activatorFactory, ISeeker assemblies)
		{
			this.BindingHandlerFactory = bindingHandlerFactory;
			this.ActivatorFactory = activatorFactory;
			this.Assemblies = assemblies;
		}

		protected IBindingHandlerFactory BindingHandlerFactory { get; private set; }
		protected abstract IEnumerable<string> RequiredArguments { get; }
		protected IActivatorFactory ActivatorFactory { get; private set; }
		protected ISeeker Assemblies { get; private set; }
		
		#region IBindingHandler Implementation
		public virtual bool CanHandle(XElement element)
		{
			if(!element.Name.LocalName.Equals("bind"))
			{
				return false;
			}

			var arguments = RequiredArguments;

			if(arguments == null)
			{
				return false;
			}

			// "set" is always required. If the union has only one entry, the subclass asked for
			// nothing beyond it: { "interface" } gives { "interface", "set" } and passes this
			// check, while an empty list is rejected.
			arguments = arguments.Union(Enumerable.Repeat("set", 1));
			
			if(arguments.Count() == 1)
			{
				return false;
			}

			return arguments.All(a => element.Attributes(XName.Get(a)).Any());
		}
		#endregion

		protected virtual Type GetTargetType(XElement element)
		{
			string type2set = element.Attribute(XName.Get("set")).Value;
			Type typeToSet = this.Assemblies.SeekType(type2set);

			if(typeToSet == null)
			{
				throw new TypeLoadException("Failed to load type: " + type2set);
			}
			
			return typeToSet;
		}

		/// <summary>
		/// Children are attached before the activator is built, so the TypeBinding already holds
		/// every nested binding when it is first activated.
		/// </summary>
		protected virtual IBindingActivator CreateBinding(XElement element)
		{
			var current = new TypeBinding(GetTargetType(element));

			// Bindings
			var childElements = element.Elements(XName.Get("bind"));
			HandleChildBindings(current, childElements);

			return GetActivator(element, current);
		}

		protected virtual void HandleChildBindings(IBindingContainer binding, 
			IEnumerable<XElement> childElements)
		{
			foreach(var elt in childElements)
			{
				// Elements that no registered handler claims are skipped without error.
				var childHandler = BindingHandlerFactory.GetSubBindingHandler(elt);

				if(childHandler != null)
				{
					childHandler.Handle(elt, binding);
				}
			}
		}
		
		protected virtual IBindingActivator GetActivator(XElement element, IActivatable activatable)
		{
			return this.GetActivator(element, activatable, null, null);
		}

		protected virtual IBindingActivator GetActivator(XElement element, IActivatable activatable, ISubBinder subBinder, IConstructorBinder ctorBinder)
		{
			var moment = ParseHelper.GetActivationMoment(element);
			var behaviorAttribute = element.Attribute(XName.Get("behavior"));
			
			// The raw behavior text goes to the factory; without the attribute, the default
			// behavior is used.
			if(behaviorAttribute != null)
			{
                return ActivatorFactory.GetActivator(behaviorAttribute.Value, activatable, moment, subBinder, ctorBinder);
			}
			
			return ActivatorFactory.GetDefaultActivator(moment, activatable, subBinder, ctorBinder);
		}
	   
	}// End class
}
