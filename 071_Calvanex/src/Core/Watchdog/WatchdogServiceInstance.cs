/*
 * Exposes an IWatchdog through a WCF service contract. With InstanceContextMode.Single, one object
 * serves every call. Both operations report the resulting state rather than whether a change
 * happened.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace Calvanex.Core.Watchdog
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class WatchdogServiceInstance : IWatchdogServiceContract
    {
        private IWatchdog _wd;

        public WatchdogServiceInstance(IWatchdog wd)
        {
            if (wd == null)
                throw new ArgumentNullException("wd");

            _wd = wd;
        }

        public bool Register(string name, int port)
        {
            // Returns true when the name was already registered, leaving its port unchanged, or
            // when registration succeeded. Returns false only if Register throws.
            bool exists = _wd.IsRegistered(name);

            try
            {
                if (!exists)
                {
                    _wd.Register(name, port);
                    exists = true;
                }
            }
            catch
            {
                exists = false;
            }
            
            return exists;
        }

        public bool Unregister(string name)
        {
            // Mirrors Register: true when the name was absent or removal succeeded, and false only
            // when Unregister throws.
            bool notExists = !_wd.IsRegistered(name);

            try
            {
                if (!notExists)
                {
                    _wd.Unregister(name);
                    notExists = true;
                }
            }
            catch
            {
                notExists = false;
            }

            return notExists;
        }
    }
}
