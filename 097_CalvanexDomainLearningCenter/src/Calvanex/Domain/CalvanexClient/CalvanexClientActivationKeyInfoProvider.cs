/*
 * Key info provider for the client that ignores the key string, returns the same key info with
 * fixed values on every call and reports itself as not exclusive.
 */
using Calvanex.Core.Security;

namespace Calvanex.Domain.CalvanexClient
{
    public class CalvanexClientActivationKeyInfoProvider : IActivationKeyInfoProvider
    {
        public bool IsExclusive()
        {
            return false;
        }

        public CalvanexActivationKeyInfo GetActivationKeyInfo(string activationKey)
        {
            return (CalvanexActivationKeyInfo)new CalvanexActivationKeyInfo(1, 182500, 1, CalvanexActivationKeyFlags.None,0);
        }
    }
}
