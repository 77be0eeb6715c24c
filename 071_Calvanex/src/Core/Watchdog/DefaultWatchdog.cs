using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

using Calvanex.Core.Cluster.Local;

using log4net;

namespace Calvanex.Core.Watchdog
{
    public class DefaultWatchdog : IWatchdog
    {
        private ILocalNodeControllerService _controllerService;
        private ILog _log;

        private string _watchdogPath;

        private IDictionary<string, int> _nodes;
        private object _lock;

        public DefaultWatchdog(ILocalNodeControllerService controllerService, ILog log, string watchdogPath)
        {
            if (controllerService == null)
                throw new ArgumentNullException("controllerService");
            if (log == null)
                throw new ArgumentNullException("log");
            if (string.IsNullOrWhiteSpace(watchdogPath))
                throw new ArgumentException("watchdogPath");

            _lock = new object();
            _nodes = new Dictionary<string, int>();

            _controllerService = controllerService;
            _log = log;

            if (watchdogPath.StartsWith("/"))
                watchdogPath = watchdogPath.Substring(1);
            _watchdogPath = watchdogPath;
        }

        /// <summary>
        /// GetResponse throws WebException for error statuses such as 404 or 500, so those reach
        /// the catch. The else branch only sees other non-200 replies such as 204. Every failure is
        /// logged at info level and returns false.
        /// </summary>
        protected virtual bool Ping(int port)
        {
            string url = String.Format("http://127.0.0.1:{0}/{1}", port, _watchdogPath);
            WebRequest request = WebRequest.Create(url);
            bool success = false;
            try
            {
                using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                        success = true;
                    else
                        _log.InfoFormat("Ping {0} failed with status code {1}", url, response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                _log.InfoFormat("Ping {0} failed with exception {1}", url, ex);
            }
            return success;
        }

        /// <summary>
        /// Регистрация нового нода в watchdog
        /// </summary>
        public void Register(string name, int port)
        {
            Console.WriteLine("Registered: {0}", name);
            lock (_lock)
            {
                // A name already present keeps its first port, and the console line is still
                // written.
                if (!_nodes.ContainsKey(name))
                    _nodes.Add(name, port);
            }
        }

        public void Unregister(string name)
        {
            lock (_lock)
            {
                _nodes.Remove(name);
            }
        }

        public bool IsRegistered(string name)
        {
            lock (_lock)
            {
                return _nodes.ContainsKey(name);
            }
        }

        public WatchResult Watch()
        {
            var restartNodesResults = new ConcurrentBag<bool>();
            
            // The table is replaced by the running nodes on every pass, so entries added by
            // Register are discarded. Two running nodes with the same name make ToDictionary throw
            // ArgumentException.
            _nodes = _controllerService
                .GetRunningNodes()
                .ToDictionary(n => n.Name, n => n.Port);
            
            lock (_lock)
            {
                // The calling thread holds the lock for the whole parallel loop, so Register,
                // Unregister and IsRegistered block until every ping and restart has finished. The
                // bag is concurrent because worker threads add to it at the same time. Example: of
                // three nodes, one fails its ping, stops and starts again, giving RestartSucceeded
                // true. If all pings pass, it is false.
                Parallel.ForEach(_nodes, (n, state, i) =>
                                             {

                                                 if (!Ping(n.Value))
                                                 {
                                                     bool stopNodeResult = _controllerService.Stop(n.Key).IsSuccessful;
                                                     if (stopNodeResult)
                                                         {
                                                             // запуск синхроннии
                                                             bool startNodeResult = _controllerService.Start(n.Key).IsSuccessful;
                                                             if (!startNodeResult)
                                                                 _log.InfoFormat("Failed to start node {0}", n.Key);
                                                             else
                                                                 restartNodesResults.Add(true);
                                                         }
                                                     else
                                                     {
                                                         _log.InfoFormat("Failed to stop node {0}", n.Key);
                                                     }
                                                 }
                                             });
            }

            return new WatchResult{
                RestartSucceeded = restartNodesResults.Any()
            };
        }
    }
}
