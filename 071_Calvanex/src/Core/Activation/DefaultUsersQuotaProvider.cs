/*
 * Gives a node's users quota as the MaxUsers of its own key info. The protected GetMaxUsers lets a
 * subclass read other nodes' quotas too; DefaultNodeUsersQuotaProvider does this to subtract them
 * from the default node's quota.
 */
using System;
using Calvanex.Core.Security;

namespace Calvanex.Core.Activation
{
    /// <summary>
    /// A node's users quota: what its own activation key grants; none without a readable key.
    /// </summary>
    public class DefaultUsersQuotaProvider : IUsersQuotaProvider
    {
        private readonly string _nodeName;
        private readonly IActivationKeyProvider _keyProvider;
        private readonly CalvanexActivationKeyInfoProviderFactory _infoProviderFactory;

        public DefaultUsersQuotaProvider(string nodeName, IActivationKeyProvider keyProvider, CalvanexActivationKeyInfoProviderFactory infoProviderFactory)
        {
            if (keyProvider == null)
                throw new ArgumentNullException(nameof(keyProvider));
            if (infoProviderFactory == null)
                throw new ArgumentNullException(nameof(infoProviderFactory));

            _nodeName = nodeName;
            _keyProvider = keyProvider;
            _infoProviderFactory = infoProviderFactory;
        }

        public virtual int MaxUsers
        {
            // Virtual, so a subclass can adjust the node's own figure while still reusing
            // GetMaxUsers.
            get { return GetMaxUsers(_nodeName); }
        }

        protected int GetMaxUsers(string nodeName)
        {
            // Builds a fresh info provider for the named node on each call and feeds it that
            // node's key; no info means 0 users.
            var info = _infoProviderFactory.Create(nodeName).GetActivationKeyInfo(_keyProvider.GetActivationKey(nodeName));
            return info == null ? 0 : info.MaxUsers;
        }
    }
}
