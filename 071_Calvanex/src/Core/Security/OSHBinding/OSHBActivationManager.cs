/*
 * Activation manager for the main module that delegates key checks to an
 * IActivationKeyInfoProvider and records outcomes in the module's stored BaseConfiguration. A
 * successful activation resets the attempt counter and stores the key and time. An invalid key
 * increments the counter.
 */
using Calvanex.Configuration;
using JALNOTIX.Core;
using JALNOTIX.Core.Data.NHibernate;
using System;
using System.Security.Cryptography;

namespace Calvanex.Core.Security.OSHBinding
{
    public class OSHBActivationManager : OSHBActivationManagerBase
    {
        IActivationKeyInfoProvider _infoProvider;
        IActivationKeyAccessor _keyAccessor;
        IModule _module;

        public OSHBActivationManager(IActivationKeyAccessor keyAccessor, IActivationKeyInfoProvider infoProvider, IModule module)
            : base(keyAccessor, module.Context)
        {
            _keyAccessor = keyAccessor;
            _module = module;
            _infoProvider = infoProvider;
        }

        protected override bool IsExclusive()
        {
            return _infoProvider.IsExclusive();
        }

        protected override CalvanexActivationKeyInfo GetActivationKeyInfo(string activationKey)
        {
            return _infoProvider.GetActivationKeyInfo(activationKey);
        }

        protected override void OnSuccessfulActivation(string activationKey, CalvanexActivationKeyInfo keyInfo)
        {
            base.OnSuccessfulActivation(activationKey, keyInfo);
            // Requires the module's Database to implement ISessionManagerProvider; otherwise the
            // cast throws.
            var sm = ((ISessionManagerProvider)_module.Database).GetSessionManager();
            var conf = Config.Get<BaseConfiguration>(sm);
            // The counter is reset before logging, so the success message reports attempt #0.
            conf.ActivationAttempt = 0;
            conf.ActivationKey = activationKey;
            // Stored as local time.
            conf.LastActivation = DateTime.Now;
            Config.Set<BaseConfiguration>(conf, sm);
            CalvanexApplication.Logger.InfoFormat("Activation attempt #{0} successed at {1}.", conf.ActivationAttempt, conf.LastActivation);
            CalvanexApplication.Logger.InfoFormat("Activation number: {0}; Users: {1}; License expires: {2}; IsTrial: {3}", keyInfo.ActivationNumber, keyInfo.MaxUsers, keyInfo.LicenceExpires, keyInfo.Flags.HasFlag(CalvanexActivationKeyFlags.IsTrial));
        }

        protected override void OnInvalidKey()
        {
            base.OnInvalidKey();
            var sm = ((ISessionManagerProvider)_module.Database).GetSessionManager();
            var conf = Config.Get<BaseConfiguration>(sm);
            // Logged before the increment: the first failure logs #0 and stores 1.
            CalvanexApplication.Logger.InfoFormat("Activation attempt #{0} failed. Incorrect key.", conf.ActivationAttempt);

            ++conf.ActivationAttempt;
            
            Config.Set<BaseConfiguration>(conf, sm);
        }
    }
}
