/*
 * Names the direction of a cryptographic operation: encrypt or decrypt.
 */
namespace Calvanex.Package.Contracts;

public enum CryptographyMode
{
    Encrypt,
    Decrypt
}
