/*
 * Reads the <assembly name="…" id="…"> elements under the manifest root and loads each named
 * assembly through the shared resolver without caching it by name. Each one is registered under
 * its id, or under its name when the id is absent or empty. The returned AssemblySeeker holds that
 * same resolver, so it sees every alias added here. An element whose load throws is traced and
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Xml.Linq;

namespace JALNOTIX.Core.Initialization
{
	public class DefaultSeekerFactory : ISeekerFactory
	{
		#region ISeekerFactory implementation

		public ISeeker CreateAssemblySeeker(XDocument doc, IAssembyNameResolver resolver)
		{
			IEnumerable<XElement> elements = doc.Root.Elements("assembly");
			AssemblySeeker seeker = new AssemblySeeker(resolver);

			foreach(var el in elements)
			{
				var name = el.Attribute("name");

				if(name != null && !string.IsNullOrEmpty(name.Value))
				{
					try
					{
						Assembly assembly = resolver.Resolve(name.Value, false);

						if(assembly != null)
						{
							var id = el.Attribute("id");

							if(id != null && !string.IsNullOrEmpty(id.Value))
							{
								resolver.RegisterAlias(id.Value, assembly);
							}
							else
							{
								resolver.RegisterAlias(name.Value, assembly);
							}
						}
					}
					catch(Exception ex)
					{
						Trace.TraceError("Failed to load assembly '{0}': {1}", name.Value, ex);
					}
				}
			}

			return seeker;
		}

		#endregion
	}
}
