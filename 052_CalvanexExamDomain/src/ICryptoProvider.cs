/*
 * Returns a RijndaelManaged cipher from System.Security.Cryptography.
 */
using System.Security.Cryptography;

namespace Calvanex.Exam.Domain;

public interface ICryptoProvider
{
    RijndaelManaged Get();
}
