/*
 * Direction of a cryptographic operation: Encrypt is zero and Decrypt is one.
 */
namespace JALNOTIX.Core.Security
{
    public enum CryptoDirection
    {
        Encrypt, Decrypt
    }
}
