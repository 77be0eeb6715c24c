/*
 * Supplies ICryptoTransform instances, one method for encryption and one for decryption.
 */
using System.Security.Cryptography;

namespace Calvanex.Package;

public interface ICryptoTransformFactory
{
    ICryptoTransform MakeEncryption();
    ICryptoTransform MakeDecryption();
}
