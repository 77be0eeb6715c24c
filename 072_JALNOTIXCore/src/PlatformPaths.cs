/*
 * Computes the directory layout of an installation from one root folder: system folders, modules,
 * data, logs, cache, temp and service folders. Data, cache and temp move into a subfolder for any
 * node other than the default one. The static constructor fixes the root and process name and
 * builds Default for the default node. Other instances come from OfNode, which caches one per
 * module and node name on Default's root, or from OfLocation, which builds a new one each call.
 * Building an instance creates the data, temp and update folders on disk if missing.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;

namespace JALNOTIX.Core
{
    public class PlatformPaths
    {
        /// <summary>
        /// Environment variable that sets the installation root.
        /// </summary>
        public const string RootVariable = "JALNOTIX_ROOT";

        /// <summary>
        /// Built once in the static constructor with no module name, so its Logs folder is
        /// logs/&lt;default node name&gt;.
        /// </summary>
        public static PlatformPaths Default { get; private set; }

        /// <summary>
        /// Cache for OfNode, keyed by module and node name.
        /// </summary>
        private static ConcurrentDictionary<string, PlatformPaths> _ofNodes;
        /// <summary>
        /// Read by every constructor call for ExecutablePath, so it is set before Default is built.
        /// </summary>
        private static string _processName;

        static PlatformPaths()
        {
            var thisProcess = Process.GetCurrentProcess();
            // The root is the folder of the running executable: the one named by JALNOTIX_ROOT if
            // set, else the folder of the managed launcher (under mono the process is mono itself).
            var entry = System.Reflection.Assembly.GetEntryAssembly();
            // A whitespace-only value counts as unset.
            var mainDirPath = Environment.GetEnvironmentVariable(RootVariable);
            if (string.IsNullOrWhiteSpace(mainDirPath))
                mainDirPath = Path.GetDirectoryName(entry != null ? entry.Location : thisProcess.MainModule.FileName);
            _processName = thisProcess.ProcessName;
            _ofNodes = new ConcurrentDictionary<string, PlatformPaths>();

            // Must come after _processName and _ofNodes are assigned, since the constructor reads
            // _processName.
            Default = new PlatformPaths(mainDirPath, null, Platform.DefaultNode.Name);
        }


        public static PlatformPaths OfExecutingModule()
        {
            // Returns null instead of throwing while no module is executing.
            if (PContext.ExecutingModule == null)
                return null;

            return OfContext(PContext.ExecutingModule.Context);
        }
        public static PlatformPaths OfLocation(string location, string nodeName)
        {
            // Unlike OfExecutingModule, this overload and OfNode(nodeName) need
            // PContext.ExecutingModule to be set.
            var currentModuleName = PContext.ExecutingModule.Context.Name;
            return OfLocation(location, currentModuleName, nodeName);
        }
        public static PlatformPaths OfLocation(string location, string moduleName, string nodeName)
        {
            // Not cached: each call builds a new instance and may create folders under location.
            return new PlatformPaths(location, moduleName, nodeName);
        }
        public static PlatformPaths OfNode(string moduleName, string nodeName)
        {
            if (nodeName == null) throw new ArgumentNullException("nodeName");
            // Instances are cached per module and node name and share the root of Default.
            var key = (moduleName ?? string.Empty) + "\0" + nodeName;
            // The NUL separator keeps pairs apart, e.g. ("ab","c") and ("a","bc") get different
            // keys; a null module name shares the key of an empty one.
            return _ofNodes.GetOrAdd(key, (name) => { return new PlatformPaths(Default.Root, moduleName, nodeName); });
        }
        public static PlatformPaths OfNode(string nodeName)
        {
            var currentModuleName = PContext.ExecutingModule.Context.Name;
            return OfNode(currentModuleName, nodeName);
        }
        public static PlatformPaths OfContext(IModuleContext moduleContext)
        {
            if (moduleContext == null) throw new ArgumentNullException("moduleContext");
            // NodeData must be non-null, since its name is read.
            return OfNode(moduleContext.Name, moduleContext.NodeData.Name);
        }


        public static string GetNodeLocalDirectory(string globalDirectory, string nodeName)
        {
            // Example: for node "n2" the data folder becomes <root>/data/n2; for the default node
            // name it stays <root>/data.
            return !Platform.IsDefaultNodeName(nodeName) ? Path.Combine(globalDirectory, nodeName) : globalDirectory;
        }


        public PlatformPaths(string root, string moduleName, string nodeName)
        {
            if (root == null) throw new ArgumentNullException("root");
            if (nodeName == null) throw new ArgumentNullException("nodeName");

            // Trimming happens before any path is built, so " n2 " and "n2" give the same folders.
            root = root.Trim();
            nodeName = nodeName.Trim();

            // A blank module name becomes empty, which Path.Combine skips, so Logs is then
            // logs/<node>.
            if (string.IsNullOrWhiteSpace(moduleName))
                moduleName = string.Empty;

            this.Root = root;
            this.NodeName = nodeName;
            this.ExecutablePath = Path.Combine(root, _processName);

            // System bases paths
            this.GAC = Path.Combine(root, "lib", "mono", "gac");
            this.EAC = Path.Combine(root, "lib", "mono", "eac");
            this.Modules = Path.Combine(root, "modules");
            this.Tools = Path.Combine(root, "tools");
            this.PostgreSQL = Path.Combine(root, "Enterprise-PostgreSQL");
            this.PgDumpExternal = Path.Combine(PostgreSQL, "pg_dump-17");
            this.EdiFile = Path.Combine(Modules, "Calvanex", "Calvanex.edi");

            // Multi-node related
            var globalData = CreateRootBasedDirectory("data");
            // Only the shared <root>/data folder has been created; the node subfolder is not.
            this.Data = GetNodeLocalDirectory(globalData, nodeName);
            this.PgData = Path.Combine(Data, "postgres");
            this.Imports = Path.Combine(Data, "imports");

            // Log paths
            this.LogDirectory = Path.Combine(root, "logs");
            this.LogPgDirectory = Path.Combine(LogDirectory, "postgres");

            // Append module name to logs
            this.Logs = Path.Combine(LogDirectory, moduleName, nodeName);

            this.CalvanexInfoPath = Path.Combine(LogDirectory, "calvanex.info");

            // Multi-node supported paths
            this.Cache = GetNodeLocalDirectory(Path.Combine(root, "cache"), nodeName);
            // Cache above is node-local but not created here; Temp creates only <root>/temp, not
            // its node subfolder.
            this.Temp = GetNodeLocalDirectory(CreateRootBasedDirectory("temp"), nodeName);
            // Shared by all nodes, never node-local.
            this.Update = CreateRootBasedDirectory("update");

            this.CalvanexAuth = Path.Combine(root, "microservices", "Calvanex.Auth");
            this.CalvanexExam = Path.Combine(root, "microservices", "Calvanex.Exam");
            this.CalvanexSink = Path.Combine(root, "microservices", "Calvanex.Sink");
            this.CalvanexSub = Path.Combine(root, "microservices", "Calvanex.Sub");
            this.CalvanexStat = Path.Combine(root, "microservices", "Calvanex.Stat");
            this.Supervisor = Path.Combine(root, "supervisor");

            this.CalvanexVersionPath = Path.Combine(root, "Calvanex.version");

            this.Icons = Path.Combine(root, "Icons");
        }

        /// <summary>
        /// Reads Root, so the constructor assigns Root before its first call; the folder is created
        /// as a side effect when missing.
        /// </summary>
        private string CreateRootBasedDirectory(string name)
        {
            var path = Path.Combine(Root, name);

            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            return path;
        }

        public string NodeName { get; private set; }
        public string Root { get; private set; }
        public string ExecutablePath { get; private set; }
        public string EdiFile { get; private set; }
        public string GAC { get; private set; }
        public string EAC { get; private set; }
        public string Modules { get; private set; }
        public string Data { get; private set; }
        public string PgData { get; private set; }
        public string Logs { get; private set; }
        /// <summary>
        /// This and the next two properties can be reassigned, but Logs, LogPgDirectory and the
        /// info path were computed from the original value in the constructor and do not follow a
        /// change.
        /// </summary>
        public string LogDirectory { get; set; }
        public string LogPgDirectory { get; set; }
        public string CalvanexInfoPath { get; set; }
        public string Cache { get; private set; }
        public string Temp { get; private set; }
        public string Imports { get; private set; }
        public string Update { get; private set; }
        public string Tools { get; private set; }

        public string PostgreSQL { get; private set; }
        public string PgDumpExternal { get; private set; }

        /// <summary>
        /// A relative name, not based on Root.
        /// </summary>
        public string WWW { get { return "www"; } }

        public string CalvanexAuth { get; private set; }
        public string CalvanexExam { get; private set; }
        public string CalvanexSink { get; private set; }
        public string CalvanexSub { get; private set; }
        public string CalvanexStat { get; private set; }
        public string Supervisor { get; private set; }

        public string CalvanexVersionPath { get; private set; }


        public string Icons { get; private set; }


        /// <summary>
        /// Uses the system temp folder rather than the Temp property and creates no file; the GUID
        /// makes each name unique.
        /// </summary>
        public string GetTempFileName()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".tmp");
        }
    }
}
