/*
 * Encrypts and decrypts whole byte arrays.
 */
namespace JALNOTIX.Core.Security
{
    public interface IEncryptor
    {
        byte[] Encrypt(byte[] data);
        byte[] Decrypt(byte[] data);
    }
}
