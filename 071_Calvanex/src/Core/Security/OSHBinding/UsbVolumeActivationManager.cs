/*
 * Activation manager tying a key to this machine: the valid key is the Base64 SHA-256 of the
 * hardware id followed by the distribution id bytes. EnsureActivation compares the stored key with
 * it. TryActivate normalizes the input, compares it, writes a new BaseConfiguration and then saves
 * the key.
 */
using Calvanex.Configuration;
using JALNOTIX.Core;
using JALNOTIX.Core.Data.NHibernate;
using System;
using System.Linq;
using System.Security.Cryptography;

namespace Calvanex.Core.Security.OSHBinding
{
    public class UsbVolumeActivationManager : IActivationManager
    {
        IHardwareIdProvider _hardwareIdProvider;
        IActivationKeyAccessor _keyAccessor;
        IModule _module;

        /// <summary>
        /// No null checks; a null dependency fails on first use.
        /// </summary>
        public UsbVolumeActivationManager(IActivationKeyAccessor keyAccessor, IHardwareIdProvider hardwareIdProvider, IModule module)
        {
            _hardwareIdProvider = hardwareIdProvider;
            _keyAccessor = keyAccessor;
            _module = module;
        }

        /// <summary>
        /// Recomputed on every call, so a change of hardware id or distribution id invalidates a
        /// stored key.
        /// </summary>
        protected virtual bool TryActivationKey(string key)
        {
            var hwid = _hardwareIdProvider.GetHardwareId();
            var dist = _module.Context.DistributionInfo.GetDistributionIdBytes();
            var src = hwid.Concat(dist).ToArray();

            var arr = SHA256.Create().ComputeHash(src);

            // A 32-byte hash gives a 44-character Base64 string.
            var realKey = Convert.ToBase64String(arr);

            // Ordinal, case-sensitive comparison.
            return key.Equals(realKey);
        }


        /// <summary>
        /// Ensures activation state.
        /// </summary>
        /// <returns>Returns OK if module activated successfully.</returns>
        public ActivationState EnsureActivation()
        {
            CalvanexApplication.Logger.Info("Ensuring activation. Read internal data.");

            // get activation information
            var key = _keyAccessor.Get();

            if (string.IsNullOrEmpty(key))
            {
                CalvanexApplication.Logger.Info("Not activated.");
                return ActivationState.NotActivated;
            }

            // check activation information
            CalvanexApplication.Logger.Info("Activation data exists. Checking key.");

            if (!TryActivationKey(key))
            {
                CalvanexApplication.Logger.Info("Activation data incorrect or corrupted.");
                return ActivationState.InvalidActivation;
            }

            CalvanexApplication.Logger.Info("Activation is OK.");
            return ActivationState.OK;
        }

        public bool TryActivate(string activationKey)
        {
            CalvanexApplication.Logger.Info("Attempting activation.");

            if (activationKey == null)
            {
                CalvanexApplication.Logger.Info("Activation failed. Key is null");
                return false;
            }

            // Keeps only letters and digits.
            activationKey = new string(activationKey.Where(c => char.IsLetterOrDigit(c)).ToArray());

            if(activationKey == string.Empty)
            {
                CalvanexApplication.Logger.Info("Activation failed. Key doesn't contains meaningful symbols.");
                return false;
            }

            if(!TryActivationKey(activationKey))
            {
                CalvanexApplication.Logger.InfoFormat("Activation attempt failed. Incorrect key.");
                return false;
            }

            // A new BaseConfiguration is built rather than loaded, so fields not set here keep
            // their defaults when passed to Config.Set.
            var conf = new BaseConfiguration();
            conf.ActivationAttempt = 0;
            conf.ActivationNumber = 1;
            conf.ActivationKey = activationKey;
            conf.LastActivation = DateTime.Now;
            Config.Set<BaseConfiguration>(conf, ((ISessionManagerProvider)_module.Database).GetSessionManager());

            // The key is stored only after the configuration write.
            _keyAccessor.Set(activationKey);
            CalvanexApplication.Logger.InfoFormat("Activation successed");
            return true;
        }
    }
}
