/*
 * Reads a module's manifest from an XML resource embedded in its assembly. The resource name is
 * looked up once, lazily, as the first resource whose name ends in Manifest.xml. The parsed
 * document is cached on first use, and every call returns a fresh copy of it.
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

        public AssemblyManifestProvider(Assembly assembly)
        {
            _assembly = assembly;
            _resourceName = new Lazy<string>(() =>
                {
                    // A suffix match, so a namespaced resource such as Foo.Manifest.xml qualifies;
                    // the result is null when nothing matches.
                    return (from n in _assembly.GetManifestResourceNames()
                            where n.EndsWith("Manifest.xml")
                            select n)
                            .FirstOrDefault();
                });
        }

        protected virtual string ManifestResourceName
        {
            get
            {
                return _resourceName.Value;
            }
        }

        public bool HasManifest
        {
            get
            {
                return string.IsNullOrWhiteSpace(ManifestResourceName) == false;
            }
        }

        public virtual XDocument GetManifest()
        {

            if (_manifest == null)
            {
                if (HasManifest == false)
                {
                    throw new ManifestNotFoundException();
                }

                using (var stream = _assembly.GetManifestResourceStream(ManifestResourceName))
                {
                    _manifest = XDocument.Load(stream);
                }
            }

            // Returning a copy keeps callers from altering the cached document.
            return new XDocument(_manifest);

        }
    }
}
