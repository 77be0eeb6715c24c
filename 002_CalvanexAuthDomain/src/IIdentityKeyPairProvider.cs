/*
 * Supplies public and private key bytes; employee token signing uses the private half.
 */
namespace Calvanex.Auth.Domain;

public interface IIdentityKeyPairProvider
{
  (byte[] Public, byte[] Private) FetchIdentityKeyPair();
}
