using System;
using System.IO;
using JALNOTIX.Core.Packing;

namespace JALNOTIX.Core
{
    /// <summary>
    /// The module's resource package: the file &lt;Module&gt;.resources in the module folder, read
    /// through the package provider that a module type supplies (none by default: no reader).
    /// </summary>
    public class PModuleResourcesContext : MarshalByRefObject, IModuleResourcesContext
    {
        private readonly IModule _module;
        private readonly Lazy<IPackageReader> _reader;

        public PModuleResourcesContext(IModule module)
        {
            _module = module;
            _reader = new Lazy<IPackageReader>(() =>
            {
                var provider = CreatePackageProvider();
                return provider == null ? null : provider.Read(ResourceFileName);
            });
        }

        protected virtual IPackageProvider CreatePackageProvider()
        {
            return null;
        }

        public virtual string ResourceFileName
        {
            get { return Path.Combine(_module.Context.Location, _module.Context.Name + ".resources"); }
        }

        public IResourceManager GetManager()
        {
            var reader = GetReader();
            return reader == null ? null : new PResourceManager(reader);
        }

        public IPackageReader GetReader()
        {
            return _reader.Value;
        }
    }
}
