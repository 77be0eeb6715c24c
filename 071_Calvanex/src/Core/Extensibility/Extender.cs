/*
 * Builds extension containers and their extensions from a module's XML manifest. "register"
 * elements map an extension point name, compared case-insensitively, to a container that is
 * created lazily. "extend" elements add lazily created extensions to a point's container.
 * RegisterModule parses points before extensions, so a module can extend its own points, while
 * RegisterExtensions alone relies on points registered earlier.
 */
using System;
using System.Collections.Generic;
using JALNOTIX.Core;
using System.Xml.Linq;
using JALNOTIX.Core.Logging;

namespace Calvanex.Core.Extensibility
{
	public class Extender : IExtender
	{
		private IDictionary<string, Lazy<IExtensionContainer>> _containers;
		private IExtensionContainerFactory _containerFactory;
		private bool _ignoreMissingExtensionPoints;

		public Extender()
			: this(false)
		{
		}

		public Extender(bool ignoreMissingExtensionPoints)
		{
			this._ignoreMissingExtensionPoints = ignoreMissingExtensionPoints;
			_containers = new Dictionary<string, Lazy<IExtensionContainer>>(StringComparer.InvariantCultureIgnoreCase);
			_containerFactory = new ExtensionContainerFactory();
		}

		protected virtual void ParseExtensionPoints(XDocument doc, IModule module)
		{
			foreach (XElement item in doc.Root.Elements(XName.Get("register")))
			{
				string point = item.AttributeValue("extensionPoint");
				string set = item.AttributeValue("set");

				if (string.IsNullOrEmpty(point) || string.IsNullOrEmpty(set))
					continue;
				// A later register for the same point replaces the earlier entry. The container is
				// only built when GetContainer first asks for it.
				_containers[point] = new Lazy<IExtensionContainer>(() => _containerFactory.CreateContainer(module, set));
			}
		}

		protected virtual void RegisterExtension(string point, string with, IModule module, XElement extensionElement)
		{
			// Looking up the container here forces it to be created, while the extension itself
			// stays deferred until the container's items are read.
			IExtensionContainer container = GetContainer(point);
			if (container == null)
			{
				if (!_ignoreMissingExtensionPoints)
					throw new InvalidOperationException("No such extension point: " + point);
			}
			else
				container.Extend(() =>
				{
					object extension = container.CreateExtension(with, module);
					ICustomExtension c = extension as ICustomExtension;
					if (c != null)
						c.Parse(extensionElement);
					return extension;
				});
		}

		protected virtual void ParseExtensions(XDocument doc, IModule module)
		{
			foreach (XElement extend in doc.Root.Elements(XName.Get("extend")))
			{
				string point = extend.AttributeValue("point");

				if (point == null)
					continue;

				string with = extend.AttributeValue("with");

				if (with != null)
				{
					RegisterExtension(point, with, module, extend);
				}
				else
				{
					// With no "with" attribute, every child element becomes one extension of the
					// type named by "withMany", each parsed from its own element.
					string withMany = extend.AttributeValue("withMany");
					foreach (XElement item in extend.Elements())
						RegisterExtension(point, withMany, module, item);
				}
			}
		}

		public void RegisterExtensionPoints(IModule module)
		{
			if (module == null)
				throw new ArgumentNullException("module");
			if (!module.Kernel.ManifestProvider.HasManifest)
				return;
			XDocument manifest = module.Kernel.ManifestProvider.GetManifest();
			ParseExtensionPoints(manifest, module);
		}

		public void RegisterExtensions(IModule module)
		{
			if (module == null)
				throw new ArgumentNullException("module");
			if (!module.Kernel.ManifestProvider.HasManifest)
				return;
			XDocument manifest = module.Kernel.ManifestProvider.GetManifest();
			ParseExtensions(manifest, module);
		}

		public void RegisterModule(IModule module)
		{
			if (module == null)
				throw new ArgumentNullException("module");
			if (!module.Kernel.ManifestProvider.HasManifest)
				return;
			var manifest = module.Kernel.ManifestProvider.GetManifest();
			ParseExtensionPoints(manifest, module);
			ParseExtensions(manifest, module);
		}


		public IExtensionContainer GetContainer(string point)
		{
			Lazy<IExtensionContainer> item;

			if (_containers.TryGetValue(point, out item))
				return item.Value;
			return null;
		}
	}

}
