using System;
using System.Reflection;
using JALNOTIX.Core;

namespace Calvanex.Core
{
    /// <summary>
    /// A precompiled view of a module's Views assembly and the virtual path it answers to. The path
    /// comes from names only (the type may be loaded for reflection only):
    /// &lt;Module&gt;.Views.&lt;Folder&gt;.&lt;Name&gt;Page|UserControl|MasterPage maps to
    /// /&lt;Module&gt;/Views/&lt;Folder&gt;/&lt;Name&gt;.aspx|ascx|master, the seeker's first location; views
    /// of the Shared folder map to the global /Views/Shared/&lt;Name&gt;.*.
    /// </summary>
    public class View
    {
        private const string ViewsNamespacePart = ".Views";

        private static readonly string[][] Kinds =
        {
            new[] { "MasterPage", "master" },
            new[] { "UserControl", "ascx" },
            new[] { "Page", "aspx" }
        };

        public View(IModule module, Type type)
            : this(module.Context.Name, type)
        {
        }

        public View(Assembly assembly, Type type)
            : this(assembly.GetName().Name, type)
        {
        }

        protected View(string moduleName, Type type)
        {
            Type = type;
            VirtualPath = GetVirtualPath(moduleName, type);
        }

        public Type Type { get; private set; }

        public string VirtualPath { get; private set; }

        protected static string GetVirtualPath(string moduleName, Type type)
        {
            var ns = type.Namespace ?? string.Empty;
            var folder = string.Empty;
            var index = ns.IndexOf(ViewsNamespacePart + ".", StringComparison.Ordinal);
            if (index >= 0)
                folder = ns.Substring(index + ViewsNamespacePart.Length + 1).Replace('.', '/') + "/";

            var name = type.Name;
            var extension = string.Empty;
            foreach (var kind in Kinds)
            {
                if (name.Length > kind[0].Length && name.EndsWith(kind[0], StringComparison.Ordinal))
                {
                    name = name.Substring(0, name.Length - kind[0].Length);
                    extension = "." + kind[1];
                    break;
                }
            }

            if (folder.Equals("Shared/", StringComparison.OrdinalIgnoreCase))
                return "/Views/Shared/" + name + extension;

            return "/" + moduleName + "/Views/" + folder + name + extension;
        }
    }
}
