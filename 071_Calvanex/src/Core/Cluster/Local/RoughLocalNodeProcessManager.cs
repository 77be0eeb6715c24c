/*
 * Builds, but does not start, the process for a node: it picks an executable, turns the node's
 * parameters into command-line switches and sets the working directory. Finalize kills the process
 * and waits for its exit.
 */
using JALNOTIX.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Calvanex.Core.Cluster.Local
{

    public class RoughLocalNodeProcessManager : ILocalNodeProcessManager
    {
        protected virtual string JoinParams(NodeInfo node)
        {
            // The parameters are copied, so the node's own Params stay untouched. port and node or
            // externalNode override any same-named keys. For Params {mode:x}, Port 8080 and local
            // node "A", the switches are /mode:x, /port:8080 and /node:A, joined by spaces.
            var parameters = new Dictionary<string, string>(node.Params);
            parameters["port"] = node.Port.ToString();
            if (node is LocalNodeInfo)
                parameters["node"] = node.Name;
            else if (node is ExternalNodeInfo)
                parameters["externalNode"] = node.Name;
            return string.Join(" ",
                from p in parameters select string.Format("/{0}:{1}", p.Key, p.Value));
        }

        protected virtual string GetCurrentExecutableName()
        {
            string name = Process.GetCurrentProcess().ProcessName;
            string root = PlatformPaths.Default.Root;
            if (name.StartsWith(root))
                name = name.Substring(root.Length).Trim(' ', '\\', '/');
            return name;
        }
        public Process CreateProcess(NodeInfo localNodeInfo)
        {
            var externalNode = localNodeInfo as ExternalNodeInfo;

            var executable = PlatformPaths.Default.ExecutablePath;
            var root = PlatformPaths.Default.Root;
            if (externalNode != null)
            {
                // The three candidate names are tried in order under the external node's Path. The
                // first that exists with or without ".exe" wins, and none found raises
                // FileNotFoundException.
                executable = (from n in new[] { GetCurrentExecutableName(), "runner", "olimpoks-briefing" }
                              let f = Path.Combine(externalNode.Path, n)
                              where File.Exists(f) || File.Exists(f + ".exe")
                              select f).FirstOrDefault();
                if (executable == null)
                    throw new FileNotFoundException("Executable not found for path " + externalNode.Path);
                root = externalNode.Path;
            }

            string args = JoinParams(localNodeInfo);
            // When the executable's file name is not "Calvanex" (any case), "Calvanex" becomes the
            // first argument.
            if (!Path.GetFileName(executable).Equals("Calvanex", StringComparison.OrdinalIgnoreCase))
                args = "Calvanex " + args;

            var psi = new ProcessStartInfo(executable, args)
            {
                CreateNoWindow = true,
                UseShellExecute = false,
                WorkingDirectory = root,
            };

            return new Process
            {
                StartInfo = psi
            };
        }

        /// <summary>
        /// Any exception from Kill or WaitForExit, such as for a process that has already exited,
        /// is swallowed.
        /// </summary>
        public void Finalize(NodeInfo localNodeInfo, Process process)
        {
            try
            {
                process.Kill();
                process.WaitForExit();
            }
            catch { }
        }
    }
}
