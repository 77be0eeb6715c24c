/*
 * Reads a module's XML manifest from a resource embedded in an assembly. The resource is located
 * by name suffix on first use, parsed on the first GetManifest call, and a copy of the parsed
 * document is handed out on every call.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace JALNOTIX.Core
{
    public class AssemblyManifestProvider : IManifestProvider
    {
        private Assembly _assembly;
        private XDocument _manifest;
        private Lazy<string> _resourceName;

        /// <summary>
        /// A subclass can override this; HasManifest and GetManifest both go through it.
        /// </summary>
        protected virtual string ManifestResourceName { get { return _resourceName.Value; } }

        public AssemblyManifestProvider(Assembly assembly)
        {
            _assembly = assembly;
            // Takes the first resource name ending in "Manifest.xml"; null when none, which makes
            // HasManifest false.
            _resourceName = new Lazy<string>(() => _assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("Manifest.xml")));
        }



        public bool HasManifest { get { return !string.IsNullOrWhiteSpace(ManifestResourceName); } }


        public virtual XDocument GetManifest()
        {
            // Parses only on the first call that finds a manifest; later calls reuse _manifest.
            if (_manifest == null)
            {
                if (!HasManifest)
                    throw new ManifestNotFoundException();

                using (var manifestStream = _assembly.GetManifestResourceStream(ManifestResourceName))
                {
                    _manifest = XDocument.Load(manifestStream);
                }
            }

            // Hands out a deep copy so callers can edit the document without altering the cached
            // one.
            return new XDocument(_manifest);
        }
    }

    public class ManifestNotFoundException : Exception
    {
        public ManifestNotFoundException()
            : base("Embedded resource named 'Manifest.xml' wasn't found")
        {

        }
    }
}
