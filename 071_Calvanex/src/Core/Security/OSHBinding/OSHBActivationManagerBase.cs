/*
 * Template for key-based activation. Subclasses decide whether the installation is exclusive and
 * how a key decodes into CalvanexActivationKeyInfo, and they may hook the success and invalid-key
 * events. EnsureActivation classifies the stored key. TryActivate normalizes a new key, validates
 * it, and stores it through the key accessor before calling the success hook.
 */
using Calvanex.I18N;
using JALNOTIX.Core;
using System;
using System.Linq;

namespace Calvanex.Core.Security.OSHBinding
{
    public abstract class OSHBActivationManagerBase : IActivationManager
    {
        IActivationKeyAccessor _keyAccessor;
        IModuleContext _moduleContext;

        /// <summary>
        /// An exclusive installation skips all key checks.
        /// </summary>
        protected abstract bool IsExclusive();
        /// <summary>
        /// Expected to return null for a key that does not decode or validate, which both callers
        /// below treat as invalid.
        /// </summary>
        protected abstract CalvanexActivationKeyInfo GetActivationKeyInfo(string activationKey);

        protected OSHBActivationManagerBase(IActivationKeyAccessor keyAccessor, IModuleContext context)
        {
            if (keyAccessor == null)
                throw new ArgumentNullException(nameof(keyAccessor));

            if (context == null)
                throw new ArgumentNullException(nameof(context));

            _keyAccessor = keyAccessor;
            _moduleContext = context;
        }

        /// <summary>
        /// Called after the key has already been saved.
        /// </summary>
        protected virtual void OnSuccessfulActivation(string activationKey, CalvanexActivationKeyInfo keyInfo)
        {
        }

        /// <summary>
        /// Called only when a non-empty normalized key fails validation, not for null or
        /// symbol-only input.
        /// </summary>
        protected virtual void OnInvalidKey()
        {
        }

        /// <summary>
        /// Ensures activation state.
        /// </summary>
        /// <returns>Returns OK if module activated successfully and licence is not expired.</returns>
        public virtual ActivationState EnsureActivation()
        {
            CalvanexApplication.Logger.Info("Ensuring activation. Read internal data.");

            if (IsExclusive())
            {
                CalvanexApplication.Logger.Info("Activation is EXCLUSIVE.");
                return ActivationState.Exclusive;
            }

            // get activation information
            var key = _keyAccessor.Get();

            if (string.IsNullOrEmpty(key))
            {
                CalvanexApplication.Logger.Info("Not activated.");
                return ActivationState.NotActivated;
            }

            // check activation information
            CalvanexApplication.Logger.Info("Activation data exists. Checking key.");

            // The stored key is decoded on every call; nothing is cached here.
            var keyInfo = GetActivationKeyInfo(key);

            if (keyInfo == null)
            {
                CalvanexApplication.Logger.Info("Activation data incorrect or corrupted.");
                return ActivationState.InvalidActivation;
            }

            CalvanexApplication.Logger.Info("Activation is OK.");

            // Trial is checked before subscription when both flags are set; the expiry day still
            // counts as valid, so expiry on the 10th is OK on the 10th and expired on the 11th.
            if (keyInfo.Flags.HasFlag(CalvanexActivationKeyFlags.IsTrial))
                return keyInfo.LicenceExpires >= SystemTimer.Now.Date ? ActivationState.OK : ActivationState.TrialExpired;

            if (keyInfo.Flags.HasFlag(CalvanexActivationKeyFlags.IsSubscription))
                return keyInfo.LicenceExpires >= SystemTimer.Now.Date ? ActivationState.OK : ActivationState.HostingExpired;

            // Keys with neither flag never expire.
            return ActivationState.OK;
        }

        public virtual bool TryActivate(string activationKey)
        {
            CalvanexApplication.Logger.Info("Attempting activation.");

            // Simple checks
            if (activationKey == null)
            {
                CalvanexApplication.Logger.Info("Activation failed. Key is null");
                return false;
            }

            // Keeps only letters and digits, so "AB-12 cd" becomes "AB12cd"; case is preserved.
            activationKey = new string(activationKey.Where(c => char.IsLetterOrDigit(c)).ToArray());

            if(activationKey == string.Empty)
            {
                CalvanexApplication.Logger.Info("Activation failed. Key doesn't contains meaningful symbols.");
                return false;
            }

            var keyInfo = GetActivationKeyInfo(activationKey);

            if (keyInfo == null)
            {
                OnInvalidKey();
                return false;
            }

            // save activation
            _keyAccessor.Set(activationKey);
            // The key is persisted before the hook runs.
            OnSuccessfulActivation(activationKey, keyInfo);
            return true;
        }
    }
}
