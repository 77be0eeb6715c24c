/*
 * Starts a module from the command line. Execute resolves the module name from the first argument
 * or the process name, parses /key:value switches into a dictionary kept in PContext, loads the
 * module assembly and passes it to PModule.Run. The class also holds the platform defaults (port,
 * access flags, the default node), the Windows check and the console check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace JALNOTIX.Core
{
    public static class Platform
    {
        public const string AttachConsolePrefixSymbol = "?";
        public const string AllocateConsolePrefixSymbol = "*";
        public const int DefaultPort = 9001;
        public const bool DefaultDenyAccessApi = true;
        public const bool DefaultLimitingAuthenticationAttempts = false;
        /// <summary>
        /// Built once at type initialisation; IsDefaultNodeName and IsDefaultNodeId compare against
        /// its name and id.
        /// </summary>
        public static readonly NodeData DefaultNode = new NodeData();
        public static string DefaultNodeName { get { return DefaultNode.Name; } }
        public static readonly string DefaultServerHost = Properties.Settings.Default.JALNOTIXCorePlatformDefaultServerHost;

        // Served by the native launcher before; a managed start has a console when its input or
        // output is one.
        private static bool IsConsoleSupported()
        {
            return !Console.IsOutputRedirected || !Console.IsInputRedirected;
        }

        public static bool ConsoleSupported
        {
            get { return IsConsoleSupported(); }
        }

        public static bool IsDefaultNodeName(string nodeName)
        {
            return string.Equals(nodeName, DefaultNode.Name, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsDefaultNodeId(Guid id)
        {
            return id.Equals(DefaultNode.Id);
        }

        public static bool IsWindows
        {
            get
            {
                // Any Win32 platform id, including WinCE, counts as Windows.
                var platformId = Environment.OSVersion.Platform;
                return platformId == PlatformID.Win32NT || platformId == PlatformID.Win32Windows || platformId == PlatformID.Win32S || platformId == PlatformID.WinCE;
            }
        }

        public static string[] CommandLineArgs { get; private set; }

        /// <summary>
        /// Prepares a default node specifically for a proxied environment.
        /// </summary>
        public static NodeData DefaultNodeOnProxy(int calvanexPort, int nginxPort)
        {
            // The arguments map to proxy on, the given ports, API access denied and authentication
            // limiting off.
            return new NodeData(true, calvanexPort, nginxPort, true, false);
        }


        /// <summary>
        /// With no arguments, or when the first argument is a switch, the name comes from
        /// FindSingleModule. A name with no matching folder under Modules loses its extension, so
        /// Foo.dll becomes Foo.
        /// </summary>
        private static string GetModuleName(string[] args)
        {
            var name = args.Length < 1 || args[0].StartsWith("/") ? FindSingleModule(System.Diagnostics.Process.GetCurrentProcess().ProcessName) : args[0];
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (!Directory.Exists(Path.Combine(PlatformPaths.Default.Modules, name)))
            {
                name = Path.GetFileNameWithoutExtension(name);
            }
            return name;
        }

        internal static void Execute(string[] args, Action<string> logAction, ConsoleAllocation consoleAllocation)
        {
            CommandLineArgs = args;

            var name = GetModuleName(args);
            // Without a module name nothing runs and the exit code is left unchanged.
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            PContext.ExecutingModuleParams = DictionaryFromArgvArray(name, args);
            PContext.ConsoleAllocation = consoleAllocation;

            var assembly = ModuleFactory.LoadModuleAssembly(name);
            if (assembly == null)
            {
                // Exit code -100 marks a module that could not be loaded; the message goes both to
                // logAction and to the console.
                Environment.ExitCode = -100;
                logAction(string.Format("Module \"{0}\" not found or corrupted.", name));
                Console.WriteLine("Module \"{0}\" not found or corrupted.", name);
            }
            else
            {
                string logArg;
                // Logging stays on unless a /logging:false switch is given, compared ignoring
                // case.
                Logging.Log.Enabled(PContext.ExecutingModuleParams == null || !PContext.ExecutingModuleParams.TryGetValue("logging", out logArg) || !string.Equals(logArg, "false", StringComparison.OrdinalIgnoreCase));
                PModule.Run(assembly, PContext.ExecutingModuleParams);
            }
        }

        /// <summary>
        /// Arguments equal to the module name are dropped, and Except also removes exact
        /// duplicates. Arguments without a leading slash or without a colon are skipped. Only the
        /// first colon splits, so /path:C:\dir keeps C:\dir. A key given with differing values
        /// becomes a list and is then left out. Example: /x:1 /y:2 /x:3 /z gives only y=2, while
        /// /a:1 /a:1 gives a=1.
        /// </summary>
        private static Dictionary<string, string> DictionaryFromArgvArray(string moduleName, string[] argv)
        {
            var args =
               from a in argv.Except(new[] { moduleName })
               where a.StartsWith("/")
               let o = a.Split(new[] { ':' }, 2)
               where o.Length == 2
               select new { Key = o[0].Remove(0, 1), Value = o[1] };

            var multiValuesDct = new Dictionary<string, object>();
            foreach (var arg in args)
            {
                object existingVal;
                if (multiValuesDct.TryGetValue(arg.Key, out existingVal))
                {
                    var existingLst = existingVal as List<string>;
                    if (existingLst == null)
                    {
                        multiValuesDct[arg.Key] = new List<string> { Convert.ToString(existingVal), Convert.ToString(arg.Value) };
                    }
                    else
                    {
                        existingLst.Add(arg.Value);
                    }
                }
                else
                {
                    multiValuesDct.Add(arg.Key, arg.Value);
                }
            }

            return multiValuesDct.Where(p => p.Value is string).ToDictionary(k => k.Key, v => Convert.ToString(v.Value));
        }

        /// <summary>
        /// Loads every top-level dll in the module folder together with its referenced assemblies,
        /// recording each path looked at in searchedPlaces. Returns the assembly whose file name
        /// equals the module name ignoring case, or null when there is no folder or no such file.
        /// </summary>
        private static Assembly LoadModule(string moduleName, IList<string> searchedPlaces)
        {
            Assembly result = null;

            var moduleDirectory = Path.Combine(PlatformPaths.Default.Modules, moduleName);
            searchedPlaces.Add(moduleDirectory);
            if (!Directory.Exists(moduleDirectory))
            {
                return null;
            }

            foreach (var assemblyPath in Directory.GetFiles(moduleDirectory, "*.dll", SearchOption.TopDirectoryOnly))
            {
                searchedPlaces.Add(assemblyPath);
                var isMain = Path.GetFileNameWithoutExtension(assemblyPath).Equals(moduleName, StringComparison.InvariantCultureIgnoreCase);
                var assembly = PModule.LoadEclAssembly(assemblyPath, true);
                if (isMain)
                {
                    result = assembly;
                }
            }

            return result;
        }

        private static string FindSingleModule(string exeName)
        {
            var moduleNames = from d in Directory.EnumerateDirectories(PlatformPaths.Default.Modules)
                     let directory = new DirectoryInfo(d)
                     where File.Exists(Path.Combine(directory.FullName, directory.Name + ".dll"))
                     select directory.Name;

            // Take(2) stops the scan after two modules; when exactly one module is installed, it
            // is chosen whatever the executable name.
            var firstModuleNames = moduleNames.Take(2);
            if (firstModuleNames.Count() == 1)
            {
                return firstModuleNames.First();
            }

            var shortExeName = Path.GetFileNameWithoutExtension(exeName);
            // With several modules, one whose folder name matches the process name, with or
            // without extension and ignoring case, is chosen; null when none matches.
            return moduleNames.Where(d => exeName.Equals(d, StringComparison.InvariantCultureIgnoreCase) || shortExeName.Equals(d, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }

    }
}
