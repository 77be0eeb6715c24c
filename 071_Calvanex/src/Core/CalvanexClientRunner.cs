/*
 * Starts the client edition of the server. It forces the address to the client defaults, runs a
 * pending update first, then either hands the server to a form or starts it directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using System.Diagnostics;
using JALNOTIX.Core;
using JALNOTIX.Core.Data.NHibernate;
using System.Windows.Forms;
using Calvanex.Core.Win32Service;
using Calvanex.Core.Properties;
using JALNOTIX.Core.Web.Hosting;

namespace Calvanex.Core
{
    public class CalvanexClientRunner : CalvanexRunner
    {
        public IServerFormFactory FormFactory { get; set; }

        public override void Run(IModule module, IDictionary<string, string> moduleParams)
        {
            // Both entries are overwritten, so any ip or port the caller put in moduleParams is
            // replaced before base.Run reads them.
            moduleParams["ip"] = Settings.Default.CalvanexCoreCalvanexClientDefaultServerHost;
            moduleParams["port"] = Convert.ToString(Settings.Default.CalvanexCoreCalvanexClientDefaultServerPort);
            base.Run(module, moduleParams);
        }

        protected override void RunServer(IHttpServer server, IPAddress ip, ushort port)
        {
            // Any file at the top of the update folder means an update is pending. The updater is
            // the current executable relaunched from the root folder with an Update command, and
            // the server starts only after it exits.
            if (Directory.GetFiles(PlatformPaths.Default.Update, "*.*", SearchOption.TopDirectoryOnly).Any())
            {
                var updaterFile = Path.Combine(PlatformPaths.Default.Root, Process.GetCurrentProcess().ProcessName);
                var process = Process.Start(updaterFile, "Update /moduleName:CalvanexClient");
                process.WaitForExit();
            }

            // Application.Run blocks on the form's message loop, and in that branch the server is
            // not started here.
            if (FormFactory != null)
            {
                var form = FormFactory.Create(server, new DefaultServerConfiguration { IP = ip, Port = port });
                Application.Run(form);
            }
            else
            {
                server.Start(ip, port);
            }
        }
    }
}
