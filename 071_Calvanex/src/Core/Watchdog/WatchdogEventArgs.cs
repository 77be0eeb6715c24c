/*
 * Event data naming a node with its IP address and port. All three values are fixed by the
 * constructor and read-only to other code.
 */
using System;
using System.Net;

namespace Calvanex.Core.Watchdog
{
    public class WatchdogEventArgs : EventArgs
    {
        public string Name
        {
            get; 
            private set;
        }

        public IPAddress IP
        {
            get;
            private set;
        }

        public int Port
        {
            get;
            private set;
        }

        public WatchdogEventArgs(string name, IPAddress ip, int port)
        {
            Name = name;
            IP = ip;
            Port = port;
        }
    }
}
