/*
 * One factory builds the handler factory. The handler factory holds two ordered lists of handlers
 * and, for a manifest element, returns the first handler whose CanHandle accepts it, or null when
 * none does. Handlers that receive the factory itself can ask it for child handlers while they
 * process nested elements.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace JALNOTIX.Core.Initialization
{
	/// <summary>
	/// Creates the factory of the manifest's binding handlers: interface groups, interfaces and
	/// named bindings at the top level, interfaces and properties below.
	/// </summary>
	public class DefaultBindingHandlerFactoryFactory : IBindingHandlerFactoryFactory
	{
		public IBindingHandlerFactory CreateBindingHandlerFactory(IActivatorFactory activatorFactory, ISeeker assemblies)
		{
			return new DefaultBindingHandlerFactory(activatorFactory, assemblies);
		}
	}

	public class DefaultBindingHandlerFactory : IBindingHandlerFactory
	{
		private readonly IList<ITopLevelBindingHandler> _topLevelHandlers;
		private readonly IList<IChildBindingHandler> _childHandlers;

		public DefaultBindingHandlerFactory(IActivatorFactory activatorFactory, ISeeker assemblies)
		{
			// This single instance serves both lists, so top-level and nested interface elements
			// go through the same handler.
			var interfaceHandler = new InterfaceBindingHandler(this, activatorFactory, assemblies);
			// Order matters because FirstOrDefault picks the earliest match: the interface group
			// handler wins over the interface handler, and that handler wins over the named
			// binding handler.
			this._topLevelHandlers = new List<ITopLevelBindingHandler>
			{
				new InterfaceGroupBindingHandler(activatorFactory, assemblies),
				interfaceHandler,
				new NamedBindingHandler(this, activatorFactory, assemblies)
			};
			this._childHandlers = new List<IChildBindingHandler>
			{
				interfaceHandler,
				new PropertyBindingHandler(this, activatorFactory, assemblies)
			};
		}

		/// <summary>
		/// A null result means that no top-level handler accepts the element.
		/// </summary>
		public ITopLevelBindingHandler GetTopLevelBindingHandler(XElement element)
		{
			return this._topLevelHandlers.FirstOrDefault(h => h.CanHandle(element));
		}

		public IChildBindingHandler GetSubBindingHandler(XElement element)
		{
			return this._childHandlers.FirstOrDefault(h => h.CanHandle(element));
		}
	}
}
