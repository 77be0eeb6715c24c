/*
 * Holds the module, the key-info provider and the key provider, and resolves each call by the node
 * name read from the module's context, so the key is never cached here. The activation manager it
 * builds reads and writes the key through the same key provider, so a key the manager sets is what
 * ActivationKey returns next. The users-quota and activation-number providers are passed through
 * unchecked and may be null.
 */
using System;
using Calvanex.Core.Security;
using Calvanex.Core.Security.OSHBinding;

namespace Calvanex.Core.Activation
{
    /// <summary>
    /// The activation state of a Calvanex module's node (CalvanexModule.Activation): its key (kept
    /// on the node in the startup registry), what the key grants, the activation manager that
    /// checks it, the users quota and the activation number.
    /// </summary>
    public class CalvanexActivationContext : IModuleActivationContext
    {
        private readonly CalvanexModule _module;
        private readonly IActivationKeyInfoProvider _infoProvider;
        private readonly IActivationKeyProvider _keyProvider;

        public CalvanexActivationContext(CalvanexModule module, IActivationKeyInfoProvider infoProvider, IActivationKeyProvider keyProvider,
            IUsersQuotaProvider usersQuotaProvider, IActivationNumberProvider activationNumberProvider)
        {
            if (module == null)
                throw new ArgumentNullException(nameof(module));
            if (infoProvider == null)
                throw new ArgumentNullException(nameof(infoProvider));
            if (keyProvider == null)
                throw new ArgumentNullException(nameof(keyProvider));

            _module = module;
            _infoProvider = infoProvider;
            _keyProvider = keyProvider;
            UsersQuotaProvider = usersQuotaProvider;
            ActivationNumberProvider = activationNumberProvider;
        }

        private string NodeName
        {
            get { return _module.Context.NodeData.Name; }
        }

        public IUsersQuotaProvider UsersQuotaProvider { get; private set; }

        public IActivationNumberProvider ActivationNumberProvider { get; private set; }

        public string ActivationKey
        {
            get { return _keyProvider.GetActivationKey(NodeName); }
        }

        public IActivationKeyInfoProvider GetKeyInfoProvider()
        {
            return _infoProvider;
        }

        public IBindingKeyGenerator GetBindingKeyGenerator()
        {
            // Returns null when the key-info provider does not also generate binding keys, so
            // callers must handle a null generator.
            return _infoProvider as IBindingKeyGenerator;
        }

        public IActivationManager GetActivationManager()
        {
            // Builds a fresh accessor and manager on each call, and the accessor's reader and
            // writer both go through the key provider under this node's name.
            var keyAccessor = new LocalActivationKeyAccessor(() => ActivationKey, key => _keyProvider.SetActivationKey(NodeName, key));
            return new OSHBActivationManager(keyAccessor, _infoProvider, _module);
        }

        public CalvanexActivationKeyInfo GetActivationKeyInfo()
        {
            // Whatever the info provider answers for the current key is passed through unchanged,
            // with no check here.
            return _infoProvider.GetActivationKeyInfo(ActivationKey);
        }
    }
}
