/*
 * Finds the satellite assembly that holds localized resources for a module assembly, chosen by UI
 * culture. The module must live at modules/<name>/<name>.dll under the default platform root; any
 * other assembly is returned unchanged. For a module, candidate files named
 * <name>.local_I18N.<culture>.dll are tried from the most specific culture up through its parents
 * to the culture-neutral file, and the first one that loads wins.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;

using log4net;

namespace JALNOTIX.Core
{
    internal static class Assemblies
    {
        private static IDictionary<Assembly, Assembly> _cache;

        static Assemblies()
        {
            _cache = new Dictionary<Assembly, Assembly>();
        }

        public static Assembly GetI18NAssemblyFor(Assembly assembly, CultureInfo ci = null)
        {
            // A null culture falls back to the calling thread's UI culture.
            var culture = ci ?? Thread.CurrentThread.CurrentUICulture;
            var name = assembly.GetName().Name;
            var path = Path.Combine(PlatformPaths.Default.Modules, name, name + ".dll");

            if (File.Exists(path) == false)
                return assembly;

            var dir = Path.GetDirectoryName(path);
            var i18nFile = Path.Combine(dir, name + ".local_I18N");
            Assembly i18nAssembly = null;

            // Example: for fr-CA the candidates are .fr-CA.dll, then .fr.dll, then plain .dll; the
            // invariant culture has an empty name and ends the walk.
            while (true)
            {
                var aPath = i18nFile;

                if (string.IsNullOrEmpty(culture.Name) == false)
                {
                    aPath += "." + culture.Name;
                }

                aPath += ".dll";

                if (File.Exists(aPath))
                {
                    try
                    {
                        // Assembly.Load takes an assembly name, not a path, and any load error is
                        // swallowed so the next parent culture is tried.
                        i18nAssembly = Assembly.Load(Path.GetFileNameWithoutExtension(aPath));
                    }
                    catch
                    {
                    }
                }

                if (i18nAssembly is Assembly)
                    return i18nAssembly;

                if (string.IsNullOrEmpty(culture.Name))
                    break;

                culture = culture.Parent;
            }

            // Null means the module folder exists but no culture in the chain had a loadable
            // localized assembly.
            return null;
        }

        public static Assembly GetI18NAssembly(Type t, CultureInfo ci = null)
        {
            return GetI18NAssemblyFor(t.Assembly, ci);
        }

        public static Assembly GetI18NAssemblyOf<T>()
        {
            return GetI18NAssemblyFor(typeof(T).Assembly, null);
        }
    }
}
