/*
 * Container that builds its bindings from an XML manifest or from code and hands out instances by
 * type or by name. Parsing replaces the seeker, activator factory and root binding with ones named
 * on root attributes. It then gives each root child element to whichever top-level handler claims
 * it. Lookups and Bind both go through the root binding, and string keys are lowercased on both
 * sides so that names match regardless of case.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace JALNOTIX.Core.Initialization
{
	public class Initilalizer : MarshalByRefObject, IInitializer
	{
		private IRootBinding _rootBinding;
		private IActivatorFactory _activatorFactory;
		private ISeeker _seeker;
		private IDictionary<object, Action<LifeCycleMoment>> _handlers;

		public Initilalizer(ISeeker assemblies) : this((IActivatorFactory)null, assemblies)
		{ }

		public Initilalizer(IActivatorFactory activatorFactory, ISeeker assemblies)
		{
			if(assemblies == null)
			{
				throw new ArgumentNullException("assemblies");
			}

			this._rootBinding = new RootBinding();
			this._activatorFactory = activatorFactory ?? new DefaultActivatorFactory();
			this._seeker = assemblies;
			this._handlers = new Dictionary<object, Action<LifeCycleMoment>>();
		}

		/// <summary>
		/// This delegates to the two-argument constructor first, so the default factory and empty
		/// root binding exist before Parse may replace them.
		/// </summary>
		public Initilalizer(IManifestProvider provider, ISeeker assemblies) : this((IActivatorFactory)null, assemblies)
		{
			if(provider == null)
			{
				throw new ArgumentNullException("provider");
			}

			if(provider.HasManifest)
			{
				this.Parse(provider.GetManifest());
			}
		}

		internal Initilalizer(Initilalizer initializer)
		{
			this._rootBinding = initializer._rootBinding;
			this._seeker = initializer._seeker;
		}

		/// <summary>
		/// An absent or empty attribute takes the default. Otherwise the value is a type name
		/// created through the current seeker, and an instance not of type T becomes null and then
		/// a TypeLoadException.
		/// </summary>
		private T CreateFromAttributeValue<T>(XDocument doc, string name, Func<T> def) where T : class
		{
			XAttribute attr = doc.Root.Attribute(XName.Get(name));
			T result = null;

			if(attr == null || string.IsNullOrEmpty(attr.Value))
			{
				result = def();
			}
			else
			{
				result = this._seeker.CreateInstance(attr.Value) as T;
			}

			if(result == null)
			{
				throw new System.TypeLoadException(typeof(T).FullName);
			}

			return result;
		}

		private void Parse(XDocument doc)
		{
			var seekerFactory = CreateFromAttributeValue<ISeekerFactory>(doc,
				"seekerFactory", () => new DefaultSeekerFactory());

			// The seeker factory is created by the seeker from the constructor, and its
			// replacement reuses that seeker's resolver, so registered aliases carry over.
			this._seeker = seekerFactory.CreateAssemblySeeker(doc, this._seeker.AssemblyResolver);

			// At first seeker can create assembly list so we can create an other stuff

			this._activatorFactory = CreateFromAttributeValue<IActivatorFactory>(doc,
				"activatorFactory", () => this._activatorFactory);

			// Attributes are read in this order because later factories are built with the new
			// seeker and activator factory.
			var bindingFactoryFactory = CreateFromAttributeValue<IBindingHandlerFactoryFactory>(doc, 
				"bindingHandlerFactoryFactory", () => new DefaultBindingHandlerFactoryFactory());

			var bindingFactory = bindingFactoryFactory.CreateBindingHandlerFactory(this._activatorFactory, this._seeker);

			if(bindingFactory == null)
			{
				throw new InvalidOperationException("IBindingFactoryFactory.CreateBindingFactory shouldn't return null");
			}

			this._rootBinding = CreateFromAttributeValue<IRootBinding>(doc, 
				"rootBinding", () => this._rootBinding);
			
			foreach(XElement element in doc.Root.Elements())
			{
				var handler = bindingFactory.GetTopLevelBindingHandler(element);
				if(handler != null)
				{
					handler.Handle(element, this._rootBinding);
				}
			}
		}

		public Type SeekType(string typeName)
		{
			return this._seeker.SeekType(typeName);
		}

		#region IInitializer implementation with some inherited interface

		public object Resolve(Type type)
		{
			return Resolve(type, null);
		}

		public object Resolve(Type t, string bindingName)
		{
			// Names are lowercased here with the current culture, while NamedBindingHandler
			// lowercases with the invariant culture.
			object step1 = !string.IsNullOrEmpty(bindingName) ? bindingName.ToLower() : (object)t;
			var activator = this._rootBinding.GetActivator(step1);

			if(activator == null)
			{
				return null;
			}

			return activator.Activate();
		}

		public virtual IActivatorFactory ActivatorFactory
		{
			get { return this._activatorFactory; }
		}

		/// <summary>
		/// Example: Bind("Mail", binding, behavior, moment) stores the activator under "mail", so
		/// Resolve(type, "MAIL") finds it. For any moment other than Demand, a single event keyed
		/// by that name is attached to the matching lifecycle moment and activates the binding
		/// then. The enum cast keeps its numeric value.
		/// </summary>
		public virtual IBindingBuilder Bind(object key, IActivatable binding, Behavior behavior, ActivationMoment moment)
		{
			// IMPORTANT!!! If you want to add some feature just about bindings please
			// create a new abstract decorator class

			var activator = this._activatorFactory.GetActivator(behavior, binding, moment, null, null);
			var k = key;

			if(key is string)
			{
				string s = (string)key;

				if(string.IsNullOrEmpty(s))
				{
					throw new ArgumentException("Binding Name is null or empty");
				}

				k = s.ToLower();
			}

			this._rootBinding.SetTopLevelBinding(k, activator);

			if(moment != ActivationMoment.Demand)
			{
				LifeCycleMonitor.AttachSingleEvent((LifeCycleMoment)moment, k, m =>
				{
					activator.Activate();
				});
			}

			return this;
		}

		#endregion
	}
}
