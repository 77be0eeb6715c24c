/*
 * Turns <bind> elements of the XML manifest into binding activators. The group handler expands one
 * wildcard element into a top-level binding for each matching exported interface. The interface
 * handler binds a single interface, either at the root or as a child dependency, and the property
 * handler binds a named property of a parent. The latter two build their target through
 * BindingHandlerBase and register the result on an IRootBinding or a parent IBindingContainer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace JALNOTIX.Core.Initialization
{
	public class InterfaceGroupBindingHandler : ITopLevelBindingHandler
	{
		protected IActivatorFactory ActivatorFactory { get; private set; }
		protected ISeeker Assemblies { get; private set; }

		public InterfaceGroupBindingHandler(IActivatorFactory activatorFactory, ISeeker assemblies)
		{
			this.ActivatorFactory = activatorFactory;
			this.Assemblies = assemblies;
		}

		/// <summary>
		/// Turns each numeric placeholder into a named capture, e.g. "App.I{1}Service" becomes
		/// "App.I(?&lt;1&gt;\w+)Service".
		/// </summary>
		private String GetInterfaceSearchPattern(string pattern)
		{
			var r = new Regex(@"{(\d+)}");

			return r.Replace(pattern,
				m => string.Format("(?<{0}>\\w+)", m.Groups[1]));
		}

		/// <summary>
		/// Worked case: interfaceGroup "App.I{1}Service" with set "App.{1}Service" matches the
		/// exported type App.IMailService with group 1 = "Mail". The class name then becomes
		/// "App.MailService", and the pair is yielded only if the seeker finds that type.
		/// Interfaces come from the pattern's assembly part, or from the "module" alias when it has
		/// none.
		/// </summary>
		private IEnumerable<KeyValuePair<Type, Type>> GetMatches(string interfacePattern, string classPattern)
		{
			string interfacePattern2Type = AssemblyNameResolver.GetTypeShortName(interfacePattern);
			string regExInterfacePattern = GetInterfaceSearchPattern(interfacePattern2Type);
			var re = new Regex(regExInterfacePattern);

			string assemblyFrom = AssemblyNameResolver.GetAssemblyNameFromTypeName(interfacePattern) ?? "module";
			var assembly = Assemblies.AssemblyResolver.Resolve(assemblyFrom, true);

			if(assembly == null)
			{
				yield break;
			}

			var interfaces = assembly.GetExportedTypes();

			foreach(var t in interfaces)
			{
				var m = re.Match(t.FullName);

				if(m.Success)
				{
					string typeName = classPattern;

					// Skip(1) drops the whole-match group, so only placeholder groups are
					// substituted.
					foreach(string groupName in re.GetGroupNames().Skip(1))
					{
						typeName = typeName.Replace(string.Format("{{{0}}}", groupName), m.Groups[groupName].Value);
					}

					var classType = Assemblies.SeekType(typeName);

					if(classType != null)
					{
						yield return new KeyValuePair<Type, Type>(t, classType);
					}
				}
			}
		}

		#region ITopLevelBindingHandler Members

		public bool CanHandle(XElement element)
		{
			if(!element.Name.LocalName.Equals("bind"))
			{
				return false;
			}

			// Only a direct child of the document root with no nested elements qualifies, so group
			// bindings cannot carry child bindings.
			if(!element.Parent.Equals(element.Document.Root) || element.HasElements)
			{
				return false;
			}
			
			return element.Attribute(XName.Get("interfaceGroup")) != null
				&& element.Attribute(XName.Get("set")) != null;
		}

		public void Handle(XElement element, IRootBinding rootBinding)
		{
			string interfacePattern = element.Attribute(XName.Get("interfaceGroup")).Value;
			string classPattern = element.Attribute(XName.Get("set")).Value;

			if(string.IsNullOrEmpty(interfacePattern) || string.IsNullOrEmpty(classPattern))
			{
				return;
			}
			
			var moment = ParseHelper.GetActivationMoment(element);

			foreach(var mapping in GetMatches(interfacePattern, classPattern))
			{
				var subBinding = new InterfaceSubBinder(mapping.Key);
				var binding = new TypeBinding(mapping.Value);
				// A null constructor binder is passed; DefaultActivatorFactory replaces it with a
				// DefaultConstructorBinder. Each interface becomes a top-level key and replaces
				// any earlier binding for it.
				var activator = ActivatorFactory.GetDefaultActivator(moment, binding, subBinding, null);

				rootBinding.SetTopLevelBinding(mapping.Key, activator);
			}
		}

		#endregion
	}

	public class InterfaceBindingHandler : BindingHandlerBase, ITopLevelBindingHandler, IChildBindingHandler
	{
		public InterfaceBindingHandler(IBindingHandlerFactory bindingHandlerFactory, IActivatorFactory activatorFactory, ISeeker assemblies)
			: base(bindingHandlerFactory, activatorFactory, assemblies)
		{ }

		protected override IEnumerable<string> RequiredArguments
		{
			get
			{
				return new[] { "interface" };
			}
		}
		
		/// <summary>
		/// The subbinder lets a parent assign this activator's result to its properties of the
		/// interface type.
		/// </summary>
		protected override IBindingActivator GetActivator(XElement element, IActivatable activatable)
		{
			// Get type of interface:
			var interfaceType = GetInterfaceType(element);

			// Create subbinder
			var subBinder = new InterfaceSubBinder(interfaceType);

			// Create constructor binder
			var ctorBinder = new InterfaceConstructorBinder(interfaceType);

			return GetActivator(element, activatable, subBinder, ctorBinder);
		}

		protected virtual Type GetInterfaceType(XElement element)
		{
			string interfaceTypeName = element.Attribute(XName.Get("interface")).Value;
			return Assemblies.SeekType(interfaceTypeName);
		}

		/// <summary>
		/// CreateBinding already throws TypeLoadException if the set type is missing. A missing
		/// interface type makes this skip registration silently.
		/// </summary>
		void ITopLevelBindingHandler.Handle(XElement element, IRootBinding rootBinding)
		{
			var activator = CreateBinding(element);
			var type = this.GetInterfaceType(element);

			if(activator != null && type != null)
			{
				rootBinding.SetTopLevelBinding(type, activator);
			}
		}

		/// <summary>
		/// As a child, the activator is attached to the parent container, which in TypeBinding
		/// either feeds a constructor parameter or sets matching properties.
		/// </summary>
		void IChildBindingHandler.Handle(XElement element, IBindingContainer parentBinding)
		{
			var activator = CreateBinding(element);

			if(activator != null)
			{
				parentBinding.AddSubBinding(activator);
			}
		}
	}

	public class PropertyBindingHandler : BindingHandlerBase, IChildBindingHandler
	{
		public PropertyBindingHandler(IBindingHandlerFactory bindingHandlerFactory, IActivatorFactory activatorFactory, ISeeker assemblies)
			: base(bindingHandlerFactory, activatorFactory, assemblies)
		{ }

		/// <summary>
		/// Property bindings only apply nested under another bind, so root-level elements are
		/// refused before the attribute checks.
		/// </summary>
		public override bool CanHandle(XElement element)
		{
			if(element.Parent.Equals(element.Document.Root))
			{
				return false;
			}

			return base.CanHandle(element);
		}

		protected override IEnumerable<string> RequiredArguments
		{
			get
			{
				return new[] { "property" };
			}
		}
		
		protected override IBindingActivator GetActivator(XElement element, IActivatable activatable)
		{
			string memberName = element.Attribute(XName.Get("property")).Value;

			// An empty property attribute yields null, which Handle treats as nothing to add.
			if(string.IsNullOrEmpty(memberName))
			{
				return null;
			}
			
			// Create subbinder for the property
			var subBinder = new PropertySubBinder(memberName);

			// Activator use the core Behavior.Default and the Moment.Demand.
			// If the code outside this project fill need more accurate activator
			// so they create a new IActivatorFactory implementation
			return ActivatorFactory.GetDefaultActivator(ActivationMoment.Demand, activatable, subBinder, null);
		}

		public void Handle(XElement element, IBindingContainer parentBinding)
		{
			var activator = CreateBinding(element);

			if(activator != null)
			{
				parentBinding.AddSubBinding(activator);
			}
		}
	}
}
