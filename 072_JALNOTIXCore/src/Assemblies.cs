/*
 * Finds the satellite assembly holding localized resources for a module assembly. It first
 * requires the module's own file to sit at modules/<name>/<name>.dll under the platform root,
 * returning the input assembly when it does not. It then probes for files named
 * <name>.local_I18N.<culture>.dll, walking from the requested UI culture up through its parent
 * cultures to the invariant one, and loads the first that exists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;

namespace JALNOTIX.Core
{
    internal static class Assemblies
    {
        private static IDictionary<Assembly, Assembly> _cache;

        static Assemblies()
        {
            _cache = new Dictionary<Assembly, Assembly>();
        }

        /// <summary>
        /// Returns the given assembly unchanged when its module file is absent, the first
        /// localization assembly found otherwise, and null when no culture in the chain has one;
        /// the culture defaults to the current thread's UI culture.
        /// </summary>
        public static Assembly GetI18NAssemblyFor(Assembly assembly, CultureInfo ci = null)
        {
            var cultureInfo = ci ?? Thread.CurrentThread.CurrentUICulture;
            var assemblyName = assembly.GetName().Name;
            var filePath = Path.Combine(PlatformPaths.Default.Modules, assemblyName, assemblyName + ".dll");

            if (!File.Exists(filePath))
                return assembly;

            var dir = Path.GetDirectoryName(filePath);

            var localizationDir = Path.Combine(dir, assemblyName + ".local_I18N");

            Assembly localizationAssembly = null;

            while (true)
            {
                var potential = localizationDir;

                // Example for culture "de-AT" and module "Foo": probes Foo.local_I18N.de-AT.dll,
                // then Foo.local_I18N.de.dll, then Foo.local_I18N.dll for the invariant culture.
                if (!string.IsNullOrEmpty(cultureInfo.Name))
                    potential += "." + cultureInfo.Name;

                potential += ".dll";

                if (File.Exists(potential))
                {
                    try
                    {
                        // Loads by name (the probed file name without ".dll"), not by path; any
                        // load failure is swallowed and the probe moves on to the parent culture.
                        localizationAssembly = Assembly.Load(Path.GetFileNameWithoutExtension(potential));
                    }
                    catch
                    {
                    }
                }

                if (localizationAssembly != null)
                    return localizationAssembly;

                // The invariant culture has an empty name and is its own parent, so this break is
                // what ends the loop.
                if (string.IsNullOrEmpty(cultureInfo.Name))
                    break;

                cultureInfo = cultureInfo.Parent;
            }

            return null;
        }

        public static Assembly GetI18NAssembly(Type t, CultureInfo ci = null)
        {
            return GetI18NAssemblyFor(t.Assembly, ci);
        }

        /// <summary>
        /// Always probes with the current thread's UI culture.
        /// </summary>
        public static Assembly GetI18NAssemblyOf<T>()
        {
            return GetI18NAssemblyFor(typeof(T).Assembly);
        }
    }
}
