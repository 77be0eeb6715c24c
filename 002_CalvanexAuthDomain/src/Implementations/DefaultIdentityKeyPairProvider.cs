namespace Calvanex.Auth.Domain.Implementations
{
    public class DefaultIdentityKeyPairProvider : IIdentityKeyPairProvider
    {
        /// <summary>
        /// Returns the private key first, then the public key.
        /// </summary>
        public (byte[], byte[]) FetchIdentityKeyPair()
        {
            return (Security.PrivateIK, Security.PublicIK);
        }
    }
}
