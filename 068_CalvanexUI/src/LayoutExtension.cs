/*
 * Reads a layout extension's partial view name, priority and target modules from an XML element.
 * The Header and Footer containers use these values to pick one extension per request.
 */
using Calvanex.Core.Extensibility;
using JALNOTIX.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Calvanex.UI
{
    public abstract class LayoutExtension : ICustomExtension
    {
        public LayoutExtension()
        {
            Modules = new HashSet<string>();
            ApplyToAll = false;
        }

        /// <summary>
        /// Names of the modules this extension targets. It is empty when ApplyToAll is set.
        /// </summary>
        public HashSet<string> Modules { get; private set; }

        public bool ApplyToAll { get; private set; }

        /// <summary>
        /// Stays 0 unless the element has a "force" attribute that parses as an integer. A higher
        /// value wins when several extensions match.
        /// </summary>
        public int Force { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The "name" attribute must be present.
        /// </summary>
        public void Parse(XElement element)
        {
            Name = element.Attribute(XName.Get("name")).Value;
            var forceAttribute = element.Attribute(XName.Get("force"));
            int force;
            if (forceAttribute != null && Int32.TryParse(forceAttribute.Value, out force))
                Force = force;
            var modulesAttribute = element.Attribute(XName.Get("modules"));
            if (modulesAttribute != null)
            {
                // Entries are split on commas and trimmed, so "Shop, Blog" gives {"Shop", "Blog"}.
                var modulesNames = modulesAttribute.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(n => n.Trim());
                foreach (var moduleName in modulesNames)
                {
                    // A "*" entry makes the extension global and discards the names gathered so
                    // far. Entries after it are never read, so "Shop,*,Blog" ends with ApplyToAll
                    // set and Modules empty.
                    if (moduleName.Equals("*"))
                    {
                        ApplyToAll = true;
                        Modules.Clear();
                        break;
                    }
                    Modules.Add(moduleName);
                }
            }
        }
    }
}
