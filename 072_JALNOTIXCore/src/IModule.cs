/*
 * Describes a loaded module: a string-keyed object data store plus four contexts, for metadata,
 * database, resources and kernel. GetOrSetData takes a value factory instead of a ready value. The
 * kernel groups the manifest provider, the resolver and the binder. The resources context names a
 * resource file and gives a resource manager and a package reader.
 */
using System;
using System.Xml.Linq;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Packing;
using JALNOTIX.Core.Security;
using JALNOTIX.Core.Initialization;

namespace JALNOTIX.Core
{
    public interface IModule
    {
        object GetData(string key);
        void SetData(string key, object value);
        object GetOrSetData(string key, Func<object> valueFactory);
        
        IModuleContext Context { get; }
        IModuleDatabaseContext Database { get; }
        IModuleResourcesContext Resources { get; }
        IModuleKernel Kernel { get; }
    }

    public interface IModuleKernel
    {
        IManifestProvider ManifestProvider { get; }
        IInitializer Resolver { get; }
        IBindingBuilder Binder { get; }
    }

    public interface IManifestProvider
    {
        bool HasManifest { get; }
        XDocument GetManifest();
    }

    public interface IModuleResourcesContext
    {
        string ResourceFileName { get; }

        IResourceManager GetManager();
        IPackageReader GetReader();
    }
}
