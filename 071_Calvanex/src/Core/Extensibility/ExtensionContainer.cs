/*
 * Holds a deferred list of extensions of one item type. Extend stores factories, and Items runs
 * each factory on first enumeration, then returns the same instance afterwards. The non-generic
 * interface members forward to the typed ones through a cast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core;
using JALNOTIX.Core.Logging;

namespace Calvanex.Core.Extensibility
{
	public abstract class ExtensionContainer<TItem> : IExtensionContainer<TItem>, IExtensionContainer
		where TItem : class
	{
		private IList<Lazy<TItem>> _items;
		protected ExtensionContainer()
		{
			_items = new List<Lazy<TItem>>();
		}

		public virtual TItem CreateExtension(string alias, IModule module)
		{
			// The kernel resolver maps the alias to a type. An unknown alias raises
			// TypeLoadException carrying the alias, and the type needs a public parameterless
			// constructor.
			Type itemType = module.Kernel.Resolver.SeekType(alias);

			if (itemType == null)
				throw new TypeLoadException(alias);
			return (TItem)Activator.CreateInstance(itemType);
		}

		public virtual IEnumerable<TItem> Items
		{
			get
			{
				return this._items.Select(i => i.Value);
			}
		}
		public virtual void Extend(Func<TItem> item)
		{
			_items.Add(new Lazy<TItem>(item));
		}

		/// <summary>
		/// Drops the registered extensions (a container that caches what it built from them, such
		/// as Navigation, rebuilds it on top of this).
		/// </summary>
		public virtual void Reset()
		{
			_items.Clear();
		}

		object IExtensionContainer.CreateExtension(string alias, IModule module)
		{
			return CreateExtension(alias, module);
		}
		IEnumerable<object> IExtensionContainer.Items
		{
			get
			{
				return Items;
			}
		}

		void IExtensionContainer.Extend(Func<object> item)
		{
			// The cast runs when the item is created, so a wrong type shows up while enumerating
			// Items, not here.
			Extend(() => (TItem)item());
		}
	}

}
