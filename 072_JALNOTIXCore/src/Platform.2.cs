using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using JALNOTIX.Core.Properties;

namespace JALNOTIX.Core
{
    /// <summary>
    /// Exposes methods for modules to start self.
    /// </summary>
    public static class Platform
    {
        internal static ILog Log { get; private set; }

        public static readonly string DefaultNodeName = Settings.Default.JALNOTIXCorePlatformDefaultNodeName;
        public static readonly ushort DefaultPort = Settings.Default.JALNOTIXCorePlatformDefaultServerPort;
        public static readonly string DefaultServerHost = Settings.Default.JALNOTIXCorePlatformDefaultServerHost;

        public static bool IsWindows
        {
            get
            {
                // http://msdn.microsoft.com/en-us/library/system.operatingsystem.platform.aspx
                var platform = Environment.OSVersion.Platform;
                return
                    (platform == PlatformID.Win32NT) ||
                    (platform == PlatformID.Win32Windows) || // Win95/98/ME: not .NET
                    ((int)platform == 0) || // Win32S : not .NET
                    (platform == PlatformID.WinCE); // not .NET
            }
        }

        public static string[] CommandLineArgs
        {
            get; private set;
        }

        /// <summary>
        /// Gets name of the module by given arguments
        ///     if first arg is not module, getting modules name by searching exe which hosted the current module.
        /// </summary>
        /// <param name="args">argument list</param>
        /// <returns>name of the module or null if not defined</returns>
        private static string GetModuleName(string[] args)
        {
            string name = (args.Length < 1 || args[0].StartsWith("/"))
                ? FindSingleModule(Process.GetCurrentProcess().ProcessName)
                : args[0];
            if(string.IsNullOrEmpty(name))
                return null;

            if(!Directory.Exists(Path.Combine(PlatformPaths.Default.Modules, name)))
                name = Path.GetFileNameWithoutExtension(name);
                
            return name;
        }

        /// <summary>
        /// Whenever the process that stands for running the Calvanex launcher (Calvanex.exe) then method calls the launcher boot process.
        /// Else method checks the 1st argument from <paramref name="args"/> to retrieve an assembly short name, that is to be
        /// run as an calvanex module.
        /// </summary>
        /// <param name="args"></param>
        /// <param name="log"></param>
        internal static void Execute(string[] args, ILog log)
        {
            Log = log;
            CommandLineArgs = args;

            string moduleName = GetModuleName(args);
            if(string.IsNullOrEmpty(moduleName))
                return;

            PContext.ExecutingModuleParams = DictionaryFromArgvArray(moduleName, args);

            var assembly = ModuleFactory.LoadModuleAssembly(moduleName);
            if(assembly == null)
            {
                Environment.ExitCode = -100;
                Log.ErrorFormat("Module \"{0}\" not found or corrupted.", moduleName);
                Console.WriteLine("Module \"{0}\" not found or corrupted.", moduleName);
                return;
            }

            string loggingEnabled;
            Logging.Log.Enabled(PContext.ExecutingModuleParams == null ||
                !PContext.ExecutingModuleParams.TryGetValue("logging", out loggingEnabled) ||
                !loggingEnabled.Equals("false", StringComparison.OrdinalIgnoreCase));

            PModule.Run(assembly, PContext.ExecutingModuleParams);
        }

        /// <summary>
        /// Converts list of arguments to dictonary.
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="argv"></param>
        /// <returns></returns>
        private static Dictionary<string, string> DictionaryFromArgvArray(string moduleName, string[] argv)
        {
            // Parse module arguments for nested modules
            var keypairs = from a in argv.Except(new[] { moduleName })
                           // NOTE: it is command line argument
                           where a.StartsWith("/")
                           // NOTE: split arguments into key and value
                           select a.Split(new[] { ':' }, 2) into s
                           where s.Length == 2
                           select new { Key = s[0].Remove(0, 1), Value = s[1] } into o
                           select new KeyValuePair<string, string>(o.Key, o.Value);

            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            foreach (var pair in keypairs)
            {
                // NOTE: retrieves a dictionary value if it exists
                object oValue;
                if(dictionary.TryGetValue(pair.Key, out oValue))
                {
                    // NOTE: check whether a dictionary value is list or not
                    if(!(oValue is List<string>))
                    {
                        // NOTE: dictionary value is not a list, then convert it into the list
                        dictionary[pair.Key] = new List<string>
                                                   {
                                                       Convert.ToString(oValue),
                                                       Convert.ToString(pair.Value)
                                                   };
                        // NOTE: go to the next pair
                        continue;
                    }

                    var list = (List<string>)oValue;
                    // NOTE: add the new pair's value to the dictionary value (= list)
                    list.Add(pair.Value);
                }
                else
                {
                    // NOTE: adding a new pair to the dictionary
                    dictionary.Add(pair.Key, pair.Value);
                }
            }
            // NOTE: returns dictionary with the only string pairs
            return dictionary.Where(p => p.Value is string).ToDictionary(k => k.Key, v => Convert.ToString(v.Value));
        }

        /// <summary>
        /// Loads module accoring the specified moduleName and return actually the assembly inside the module.
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="searchedPlaces"></param>
        /// <returns></returns>
        private static Assembly LoadModule(string moduleName, IList<string> searchedPlaces)
        {
            Assembly execAssembly = null;
            string modulePath = Path.Combine(PlatformPaths.Default.Modules, moduleName);
            searchedPlaces.Add(modulePath);
            if(!Directory.Exists(modulePath))
                // there isn't module with the supplied name
                return null;

            // Load module assemblies (internal/external)
            foreach(string filePath in Directory.GetFiles(modulePath, "*.dll", SearchOption.TopDirectoryOnly))
            {
                searchedPlaces.Add(filePath);
                bool isExecAssembly = Path.GetFileNameWithoutExtension(filePath).Equals(moduleName, StringComparison.InvariantCultureIgnoreCase);
                Assembly assembly = PModule.LoadEclAssembly(filePath, true);
                // NOTE: "execAssembly" have to be loaded after loading CLR assemblies
                if(isExecAssembly)
                    execAssembly = assembly;
            }

            return execAssembly;
        }

        /// <summary>
        /// Finds single module from the <see cref="PlatformPaths.Modules"/>.
        /// </summary>
        /// <param name="exeName"></param>
        /// <returns></returns>
        private static string FindSingleModule(string exeName)
        {
            var modules = from d in Directory.EnumerateDirectories(PlatformPaths.Default.Modules)
                          let i = new DirectoryInfo(d)
                          where File.Exists(Path.Combine(i.FullName, i.Name + ".dll"))
                          select i.Name;

            var possibleModules = modules.Take(2);
            if(possibleModules.Count() == 1)
                return possibleModules.First();

            string shortExeName = Path.GetFileNameWithoutExtension(exeName);
            return modules.Where(d => exeName.Equals(d, StringComparison.InvariantCultureIgnoreCase) || shortExeName.Equals(d, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }
    }
}
