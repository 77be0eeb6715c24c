/*
 * Lists a module's plugin folders: subdirectories of the modules folder named with the module name
 * and a dot, skipping those starting with the module name followed by ".Utils". For module
 * Calvanex, Calvanex.Reports is kept and Calvanex.Utils.Io is skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALNOTIX.Core;

namespace Calvanex.Core
{
    public class CalvanexPluginCollector : PluginCollector
    {
        public override IEnumerable<string> EnumeratePluginNames(IModuleContext moduleContext)
        {
            var prefix = moduleContext.Name + ".";
            var skip = prefix + "Utils";
            return Directory.EnumerateDirectories(PlatformPaths.Default.Modules)
                .Select(p => new DirectoryInfo(p))
                .Where(d => d.Name.StartsWith(prefix) && !d.Name.StartsWith(skip))
                .Select(d => d.Name);
        }
    }
}
