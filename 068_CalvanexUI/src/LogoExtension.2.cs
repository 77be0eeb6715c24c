/*
 * Holds one logo entry parsed from XML. It carries the partial view name, an integer Force that
 * Logo uses to rank competing entries, and the module names the entry applies to, where "*" means
 * every module.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Linq;

using Calvanex.Core.Extensibility;
using JALNOTIX.Core;
using Calvanex.Core;

namespace Calvanex.UI {
    public class LogoExtension:ICustomExtension  {

        public LogoExtension() {
            Modules = new HashSet<string>();
            ApplyToAll = false;
        }
        public HashSet<string> Modules { get; private set; }
        public bool ApplyToAll { get; private set; }
        public int Force { get; set; }
        public string Name { get; set; }

        public void Parse(XElement element) {
            // A missing name attribute makes this line throw, because Value is read from a null
            // attribute.
            Name = element.Attribute(XName.Get("name")).Value;

            XAttribute forceAttribute = element.Attribute(XName.Get("force"));
            int force;
            // An absent or non-integer force attribute leaves Force at its default of 0.
            if(forceAttribute!=null && Int32.TryParse(forceAttribute.Value,out force))
                Force = force;

            XAttribute modsAttribute = element.Attribute(XName.Get("modules"));
           
            if(modsAttribute!=null){
                IEnumerable<string> mods = modsAttribute.Value.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim());
                foreach(string mod in mods) {
                    // Names are trimmed first. Once "*" appears, earlier names are cleared and
                    // later ones ignored: "Sales, *, HR" gives ApplyToAll true and an empty
                    // Modules set.
                    if(mod.Equals("*")){
                        this.ApplyToAll = true;
                        this.Modules.Clear();
                        break;
                    }
                    this.Modules.Add(mod);
                }
            }
        }
    }
}
