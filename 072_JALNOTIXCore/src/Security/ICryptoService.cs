/*
 * Obsolete, disposable crypto service. It encrypts byte arrays or files and decrypts into memory
 * streams, either from bytes or from an offset-and-length slice of a stream.
 */
using System;
using System.IO;

namespace JALNOTIX.Core.Security
{
    [Obsolete]
    public interface ICryptoService : IDisposable
    {
        byte[] Encrypt(byte[] bytes);
        byte[] EncryptFile(string fileName);
        MemoryStream DecryptToStream(byte[] bytes);
        MemoryStream DecryptFromStream(Stream stream, int offset, int length);
    }
}
