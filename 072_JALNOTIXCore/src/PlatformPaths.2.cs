/*
 * Computes the platform's directory layout from a root folder and a node name. The root of Default
 * is the folder holding the running process's executable. Other nodes share that root but get
 * their own data, logs, cache and temp subfolders, while modules, tools and similar folders stay
 * shared. Per-node instances are cached, instances made from an explicit location are not, and
 * constructing any instance creates the temp and update folders if they are missing.
 */
using System;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.IO;
using System.Diagnostics;

namespace JALNOTIX.Core
{
    public class PlatformPaths
    {
        private static ConcurrentDictionary<string, PlatformPaths> _ofNodes;
        private static string _processName;

        static PlatformPaths()
        {
            var process = Process.GetCurrentProcess();

            var location = Path.GetDirectoryName(process.MainModule.FileName);
            // Must be set before Default is built below, because the constructor combines it into
            // ExecutablePath.
            _processName = process.ProcessName;
            _ofNodes = new ConcurrentDictionary<string, PlatformPaths>();

            Default = new PlatformPaths(location, Platform.DefaultNodeName);
        }

        public static PlatformPaths Default { get; private set; }

        public static PlatformPaths OfExecutingModule()
        {
            return PContext.ExecutingModule == null
                ? null
                : OfNode(PContext.ExecutingModule.Context.NodeName);
        }

        public static PlatformPaths OfLocation(string location, string nodeName)
        {
            return new PlatformPaths(location, nodeName);
        }

        public static PlatformPaths OfNode(string nodeName)
        {
            // One instance per node name is kept; GetOrAdd may run the factory more than once
            // under contention, but only one result is stored.
            return _ofNodes.GetOrAdd(nodeName, (name) =>
            {
                return new PlatformPaths(Default.Root, name);
            });
        }

        public static string GetNodeLocalDirectory(string globalDirectory, string nodeName)
        {
            // nodeName must not be null. For example, data with node east becomes data/east, while
            // the default node keeps data itself.
            if (nodeName.Equals(Platform.DefaultNodeName) == false)
            {
                return Path.Combine(globalDirectory, nodeName);
            }
            return globalDirectory;
        }

        public PlatformPaths(string root, string nodeName)
        {
            NodeName = nodeName;

            Root = root;
            // Root plus the process name, with no file extension added.
            ExecutablePath = Path.Combine(root, _processName);
            GAC = Path.Combine(root, "lib", "mono", "gac");
            EAC = Path.Combine(root, "lib", "mono", "eac");
            Modules = Path.Combine(root, "modules");
            PostgreSQL = Path.Combine(root, "Briefing-PostgreSQL");

            // For example, with root /opt/app and node east, Data is /opt/app/data/east and PgData
            // is /opt/app/data/east/postgres.
            Data = GetNodeLocalDirectory(Path.Combine(root, "data"), nodeName);
            PgData = Path.Combine(Data, "postgres");
            Logs = GetNodeLocalDirectory(Path.Combine(root, "logs"), nodeName);
            Cache = GetNodeLocalDirectory(Path.Combine(root, "cache"), nodeName);
            Tools = Path.Combine(root, "tools");
            // Only the shared temp folder is created; the node's subfolder under it is not.
            Temp = GetNodeLocalDirectory(CreateRootBasedDirectory("temp"), nodeName);
            // Update is shared by all nodes.
            Update = CreateRootBasedDirectory("update");
        }

        /// <summary>
        /// Reads Root, so it must be called after Root is assigned.
        /// </summary>
        private string CreateRootBasedDirectory(string name)
        {
            var path = Path.Combine(Root, name);

            if (Directory.Exists(path) == false)
            {
                Directory.CreateDirectory(path);
            }

            return path;
        }

        public string NodeName { get; private set; }

        public string Root { get; private set; }

        public string ExecutablePath { get; private set; }

        public string GAC { get; private set; }

        public string EAC { get; private set; }

        public string Modules { get; private set; }

        public string Data { get; private set; }

        public string PgData { get; private set; }

        public string Logs { get; private set; }

        public string Cache { get; private set; }

        public string Temp { get; private set; }

        public string Tools { get; private set; }

        public string Update { get; private set; }

        public string PostgreSQL { get; private set; }

        /// <summary>
        /// A fixed relative name, not combined with Root.
        /// </summary>
        public string WWW
        {
            get
            {
                return "www";
            }
        }

        public string GetTempFileName()
        {
            // Uses the system temp folder, not Temp; only the path is built, and no file is
            // created.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".tmp");
        }
    }
}
