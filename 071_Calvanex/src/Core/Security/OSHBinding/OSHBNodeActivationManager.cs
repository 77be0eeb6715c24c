/*
 * Activation manager that uses the base class flow unchanged and forwards both the exclusivity
 * check and key decoding to the supplied IActivationKeyInfoProvider, with no side effects on
 * success or failure.
 */
using Calvanex.I18N;
using JALNOTIX.Core;
using System;
using System.Security.Cryptography;

namespace Calvanex.Core.Security.OSHBinding
{
    public class OSHBNodeActivationManager : OSHBActivationManagerBase
    {
        IActivationKeyInfoProvider _keyProvider;

        public OSHBNodeActivationManager(IActivationKeyAccessor keyAccessor, IActivationKeyInfoProvider keyProvider, IModuleContext context)
            : base(keyAccessor, context)
        {
            // The key accessor and context are checked by the base constructor; the provider is
            // checked here.
            if (keyProvider == null)
                throw new ArgumentNullException(nameof(keyProvider));

            _keyProvider = keyProvider;
        }

        protected override bool IsExclusive()
        {
            return _keyProvider.IsExclusive();
        }

        protected override CalvanexActivationKeyInfo GetActivationKeyInfo(string activationKey)
        {
            return _keyProvider.GetActivationKeyInfo(activationKey);
        }
    }
}
