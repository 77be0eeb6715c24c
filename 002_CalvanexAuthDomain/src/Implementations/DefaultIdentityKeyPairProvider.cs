namespace Calvanex.Auth.Domain.Implementations
{
    public class DefaultIdentityKeyPairProvider : IIdentityKeyPairProvider
    {
        /// <summary>
        /// Returns the public key first, then the private key.
        /// </summary>
        public (byte[], byte[]) FetchIdentityKeyPair()
        {
            return (Security.PublicIK, Security.PrivateIK);
        }
    }
}
